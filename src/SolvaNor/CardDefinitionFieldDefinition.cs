/*
 * A join entity that links one card definition id to one field definition id. Static helpers
 * delete links that match a list of either id, using a single DELETE with OR-joined conditions.
 * Other helpers create one link per non-null field definition id, either persisting each link
 * through the shared ORM singleton or returning them unsaved. Database errors are rethrown as a
 * plain Exception carrying a fixed message key, and the original exception is not kept.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SolvaNor;
using SolvaNor.Attributes;
using FenreLix;

namespace SolvaNor
{
    /// <summary>
    /// Each row pairs a card definition with one of its field definitions; the same pair can be
    /// stored more than once.
    /// </summary>
    public class CardDefinitionFieldDefinition : IOrmEntity
    {
        [TableColumn(IsPrimaryKey = true)]
        public long carddefinitionfielddefinitionId;

        [TableColumn]
        public long carddefinitionfielddefinitionCardDefinitionId;

        [TableColumn]
        public long carddefinitionfielddefinitionFieldDefinitionId;


        /// <summary>
        /// Query&lt;T&gt; needs this parameterless constructor; it produces ids 0 and 0.
        /// </summary>
        public CardDefinitionFieldDefinition() : this(0, 0) { }
        public CardDefinitionFieldDefinition(long cardDefinitionId, long fieldDefinitionId)
        {
            // An id of 0 makes Persist send NULL, so SQLite assigns the rowid.
            this.carddefinitionfielddefinitionId = 0;
            this.carddefinitionfielddefinitionCardDefinitionId = cardDefinitionId;
            this.carddefinitionfielddefinitionFieldDefinitionId = fieldDefinitionId;
        }

        /// <summary>
        /// Query the database and returns a list of entities.
        /// </summary>
        /// <param name="sql">The SQL query.</param>
        /// <returns>Returns a list of CardDefinitionFieldDefinition.</returns>
        private static List<CardDefinitionFieldDefinition> QueryEntity(String sql)
        {
            // Both catch clauses throw the same general message, so callers cannot tell a
            // connection failure from a query error. DELETE statements also run through this
            // method, and the rows it returns are ignored.
            try
            {
                OrmController dbController = SolvaNor.DataAccess.Util.GetSingletonDataBase();
                return dbController.Query<CardDefinitionFieldDefinition>(sql);
            }
            catch (FenreLix.SQLiteDBConnectionException)
            {
                throw new Exception("error.General.STRING");
            }
            catch (Exception)
            {
                throw new Exception("error.General.STRING");
            }
        }


        /// <summary>
        /// Static methods that removes a group of 
        /// field definitions from the database.
        /// </summary>
        /// <param name="removeFieldDefinitions">
        /// List of ids of the field definitions to be removed.
        /// </param>
        public static void RemoveCardDefinitionFieldDefinitionsByFieldDefinitions(long?[] removeFieldDefinitions)
        {
            // Passes the column condition fragment; the helper appends each id to it.
            RemoveCardDefinitionFieldDefinitionsByObjects(removeFieldDefinitions, " carddefinitionfielddefinitionFieldDefinitionId = ");
        }

        /// <summary>
        /// Static methods that removes a group of 
        /// card definitions from the database.
        /// </summary>
        /// <param name="removeCardDefinitions">
        /// List of ids of the card definitions to be removed.
        /// </param>
        public static void RemoveCardDefinitionFieldDefinitionsByCardDefinitions(long?[] removeCardDefinitions)
        {

            RemoveCardDefinitionFieldDefinitionsByObjects(removeCardDefinitions, " carddefinitionfielddefinitionCardDefinitionId = ");
            
        }


        private static void RemoveCardDefinitionFieldDefinitionsByObjects(long?[] objectIds, String objectQuery) 
        {
            // A null or empty array sends nothing to the database.
            if ((objectIds != null) && (objectIds.Length > 0))
            {
                Boolean createdQuery = false;
                String firstPartQuery = "DELETE FROM CardDefinitionFieldDefinition WHERE ";
                StringBuilder query = new StringBuilder(firstPartQuery);

                // For example, ids {3, null, 7} with the field definition fragment build "DELETE
                // FROM CardDefinitionFieldDefinition WHERE
                // carddefinitionfielddefinitionFieldDefinitionId = 3 OR
                // carddefinitionfielddefinitionFieldDefinitionId = 7", and the null entry is
                // skipped.
                for (int i = 0; i < objectIds.Length; i++)
                {
                    long? value = objectIds[i];
                    if (value != null)
                    {
                        String objectQueryStr = objectQuery + value.Value;
                        // The flag keeps "OR" off the first condition and records that at least
                        // one id was appended.
                        if (createdQuery == false)
                        {
                            query.Append(objectQueryStr);
                        }
                        else
                        {
                            query.Append(" OR " + objectQueryStr);
                        }
                        createdQuery = true;
                    }

                }

                // When every id is null, no statement is sent, because a bare "WHERE " would be
                // invalid SQL.
                if (createdQuery)
                {
                    firstPartQuery = query.ToString();
                    QueryEntity(firstPartQuery);
                }
            }
        }

 

        /// <summary>
        /// Each non-null id gets its own Persist call, and each call runs its own transaction, so
        /// rows stored before an exception stay stored.
        /// </summary>
        public static void CreateCardDefinitionFieldDefinition(long cardDefinitionId, long?[] fieldDefinitionsId)
        {
            // A null or empty array stores nothing and does not touch the database.
            if ((fieldDefinitionsId != null) && (fieldDefinitionsId.Length > 0))
            {
                try
                {
                    OrmController dbController = SolvaNor.DataAccess.Util.GetSingletonDataBase();

                    foreach (long? fieldDefinitionId in fieldDefinitionsId)
                    {
                        if (fieldDefinitionId != null)
                        {
                            CardDefinitionFieldDefinition cardDefinitionFieldDefinition = new CardDefinitionFieldDefinition(cardDefinitionId, (long)fieldDefinitionId);
                            // Persist writes the new rowid back into the object's Id.
                            dbController.Persist(cardDefinitionFieldDefinition);
                        }
                    }
                }
                catch (FenreLix.SQLiteDBConnectionException)
                {
                    throw new Exception("error.General.STRING");
                }
                catch (Exception)
                {
                    throw new Exception("error.General.STRING");
                }
            }
        }


        /// <summary>
        /// Builds the same link objects without saving them. The capacity equals the array length,
        /// but null ids are skipped, so Count can be smaller.
        /// </summary>
        public static List<IOrmEntity> CreateCardDefinitionFieldDefinitionNonPersist(long cardDefinitionId, long?[] fieldDefinitionsId)
        {
            if ((fieldDefinitionsId != null) && (fieldDefinitionsId.Length > 0))
            {
                try
                {
                    List<IOrmEntity> cardDefinitionFieldDefinitions
                        = new List<IOrmEntity>(fieldDefinitionsId.Length);

                    foreach (long? fieldDefinitionId in fieldDefinitionsId)
                    {
                        if (fieldDefinitionId != null)
                        {
                            CardDefinitionFieldDefinition cardDefinitionFieldDefinition = new CardDefinitionFieldDefinition(cardDefinitionId, (long)fieldDefinitionId);
                            cardDefinitionFieldDefinitions.Add(cardDefinitionFieldDefinition);
                        }
                    }

                    return cardDefinitionFieldDefinitions;
                }
                catch (Exception)
                {
                    throw new Exception("error.General.STRING");
                }
            }
                // Null or empty input returns an empty list rather than null, so callers can
                // iterate the result without checking it.
                return new List<IOrmEntity>(0);
            
        }

        #region IOrmEntity implementation

        /// <summary>
        /// The ORM reads this property to decide between NULL and a parameter for the primary key,
        /// and it sets the property after an insert.
        /// </summary>
        public long Id 
        {
            get 
            {
                return this.carddefinitionfielddefinitionId;
            }

            set 
            { 
                this.carddefinitionfielddefinitionId = value; 
            }
        }

        #endregion
    }
}
