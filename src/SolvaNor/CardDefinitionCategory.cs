/*
 * Maps the link table between card definitions and categories. Each row pairs one card definition
 * id with one category id and has its own primary key. Static helpers build these rows from a card
 * definition id and an array of nullable category ids, and either persist them at once through the
 * shared database or return them unsaved. Other helpers delete rows in bulk by either side of the
 * link. Deletes run through one private query helper that turns any failure into a generic
 * exception carrying only a message key.
 */
using System;
using System.Collections.Generic;
using System.Text;

using SolvaNor.Attributes;

namespace SolvaNor
{
    public class CardDefinitionCategory : IOrmEntity
    {
        //-------------------------------------------------------------------------
        // INSTANCE VARIABLES
        //-------------------------------------------------------------------------
        /**
           * The id of this Relation
           */
        [TableColumn(IsPrimaryKey = true)]
        public long carddefinitioncategoryId;
        /**
         * The id of this CardDefinition
         */
        [TableColumn]
        public long carddefinitioncategoryCardDefinitionId;
        /**
         * The id of this Category
         */
        [TableColumn]
        public long carddefinitioncategoryCategoryId;
        //-------------------------------------------------------------------------
        public CardDefinitionCategory() : this(0, 0)
        {

        }

        /// <summary>
        /// Leaves the primary key at 0 for a row that has not been stored yet. The parameterless
        /// constructor gives a row with all three ids at 0.
        /// </summary>
        public CardDefinitionCategory(long cardDefinitionId, long categoryId)
        {
            carddefinitioncategoryId = 0;
            carddefinitioncategoryCardDefinitionId = cardDefinitionId;
            carddefinitioncategoryCategoryId = categoryId;
        }

        /// <summary>
        /// Runs any SQL text through the shared database and returns the rows it maps back. The
        /// deletes in this class also run here and ignore the returned list. Both catch blocks
        /// throw the same message key and do not attach the caught exception.
        /// </summary>
        private static List<CardDefinitionCategory> QueryEntity(String sql)
        {
            try
            {
                OrmController db = DataAccess.Util.GetSingletonDataBase();

                return db.Query<CardDefinitionCategory>(sql);
            }
            catch (FenreLix.SQLiteDBConnectionException e)
            {
                throw new System.Exception("error.General.STRING");
            }
            catch (System.Exception e)
            {
                throw new System.Exception("error.General.STRING");
            }
        }

        /// <summary>
        /// The two public removers only choose which column is matched. The text they pass on
        /// starts with a space and ends with '=', so an id can be appended directly.
        /// </summary>
        public static void RemoveCardDefinitionCategoryByCategories(long?[] removeCategories)
        {
            RemoveCardDefinitionCategoriesByObjects(removeCategories, " carddefinitioncategoryCategoryId = ");
        }

        public static void RemoveCardDefinitionCategoryByCardDefinitions(long?[] removeCardDefinitions)
        {
            RemoveCardDefinitionCategoriesByObjects(removeCardDefinitions, " carddefinitioncategoryCardDefinitionId = ");
        }

        /// <summary>
        /// Deletes every row whose chosen column equals any non-null id, in one statement joined by
        /// OR. For example, ids {5, null, 7} with the category column give DELETE FROM
        /// CardDefinitionCategory WHERE  carddefinitioncategoryCategoryId = 5 OR
        /// carddefinitioncategoryCategoryId = 7. A null or empty array, or one holding only nulls,
        /// sends nothing to the database.
        /// </summary>
        private static void RemoveCardDefinitionCategoriesByObjects(long?[] objectIds, String objectQuery)
        {
            if (objectIds != null && objectIds.Length > 0)
            {
                bool goAhead = false;

                String sql = @"DELETE FROM CardDefinitionCategory WHERE ";
                StringBuilder query = new StringBuilder(sql);
                for (int i = 0; i < objectIds.Length; i++)
                {
                    long? objID = objectIds[i];
                    if (objID != null)
                    {
                        String condition = (objectQuery + (long)objID);
                        // goAhead records that a condition is already written, so only later
                        // conditions get the OR joiner; below, it also decides whether any SQL
                        // runs at all.
                        if (!goAhead)
                        {
                            query.Append(condition);
                        }
                        else
                        {
                            query.Append(" OR " + condition);
                        }

                        goAhead = true;
                    }
                }

                if (goAhead)
                {
                    sql = query.ToString();
                    QueryEntity(sql);
                }
            }
        }

        /// <summary>
        /// Persists one link row per non-null category id, each pointing at the same card
        /// definition; a null or empty array does nothing. This method does not remove rows
        /// persisted before a failure, and the failure surfaces as the generic message-key
        /// exception.
        /// </summary>
        public static void CreateCardDefinitionCategories(long cardDefinitionId, long?[] categoriesId)
        {
            if (categoriesId != null && categoriesId.Length > 0)
            {
                try
                {
                    OrmController db = DataAccess.Util.GetSingletonDataBase();

                    foreach (long? catId in categoriesId)
                    {
                        if (catId != null)
                        {
                            CardDefinitionCategory cardDefinitionCategory = new CardDefinitionCategory(cardDefinitionId, catId.Value);

                            db.Persist(cardDefinitionCategory);
                        }
                    }
                }
                catch (FenreLix.SQLiteDBConnectionException e)
                {
                    throw new System.Exception("error.General.STRING");
                }
                catch (System.Exception e)
                {
                    throw new System.Exception("error.General.STRING");
                }
            }

        }

        /// <summary>
        /// Builds the same rows as CreateCardDefinitionCategories without saving them, typed as
        /// IOrmEntity for the caller to persist. Null ids are skipped, so the list can be shorter
        /// than the array whose length sets its capacity. A null or empty array returns a new empty
        /// list.
        /// </summary>
        public static List<IOrmEntity> CreateCardDefinitionCategoriesNonPersist(long cardDefinitionId, long?[] categoriesId)
        {
            List<IOrmEntity> cardDefinitionCategories;
            if (categoriesId != null && categoriesId.Length > 0)
            {
                try
                {
                    cardDefinitionCategories = new List<IOrmEntity>(categoriesId.Length);

                    foreach (long? catId in categoriesId)
                    {
                        if (catId != null)
                        {
                            CardDefinitionCategory cardDefinitionCategory = new CardDefinitionCategory(cardDefinitionId, catId.Value);
                            cardDefinitionCategories.Add(cardDefinitionCategory);
                        }
                    }

                    return cardDefinitionCategories;

                }
                catch (System.Exception e)
                {
                    throw new System.Exception("error.General.STRING");
                }
            }
            return new List<IOrmEntity>(0);
        }


    public long Id
    {
        get
        {
            return this.carddefinitioncategoryId;
        }
        set
        {
            this.carddefinitioncategoryId = value;
        }
    }
}
}
