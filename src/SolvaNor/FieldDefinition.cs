/*
 * Describes a typed field that card definitions can carry: an id, a name, a type kept as the
 * integer value of FieldTypes, and an optional list of options packed into one string. When
 * written, each option is prefixed with OptionsKeySeparator; GetOptions and GetOption split on
 * that separator when reading back. Static helpers read definitions by field content or by card
 * definition through the CardDefinitionFieldDefinition link table, list all ids, persist new
 * definitions, delete by id, and update one row either directly or by returning the UPDATE text.
 * All SQL runs through one private helper that rethrows any failure as a generic message-key
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Text;

using SolvaNor.Attributes;

namespace SolvaNor
{
    public class FieldDefinition : IOrmEntity
    {
        //-------------------------------------------------------------------------
        // CONSTANTS
        //-------------------------------------------------------------------------

        public const long nameFieldDefinitionId = 494950;
        //-------------------------------------------------------------------------

        /**
         * Options keyword separator in database for a field of ENUM_SINGLE and ENUM_MULTIPLE type:
         * It is used also as a message key to get the message from resource files for that identified key.
         */
        public const String OptionsKeySeparator = "#MESSAGE.";

        /**
	     * Value types for field definition & field content
	     */
        public enum FieldTypes { DATE, STRING, INT, LONG, ENUM_SINGLE, BOOLEAN, DOUBLE, ENUM_MULTIPLE };

        //-------------------------------------------------------------------------
        // INSTANCE VARIABLES
        //-------------------------------------------------------------------------

        [TableColumn(IsPrimaryKey = true)]
        public long fielddefinitionId; // the id of this FieldDefinition

        [TableColumn]
        public String fielddefinitionName; // the name

        /// <summary>
        /// Stores the enum as its integer, so the declared order of FieldTypes fixes the stored
        /// values: DATE is 0 and ENUM_MULTIPLE is 7.
        /// </summary>
        [TableColumn]
        public int fielddefinitionType; // values of FieldTypes

        [TableColumn]
        public String fielddefinitionOptions;


        //-------------------------------------------------------------------------

        public FieldDefinition() : this(0, null, FieldTypes.DATE, null)
        {
        }

        /// <summary>
        /// The parameterless constructor passes DATE, so a blank definition has type 0 and null
        /// name and options.
        /// </summary>
        public FieldDefinition(long id, String name, FieldTypes type, String[] options)
        {
            fielddefinitionId = id;
            this.fielddefinitionName = name;
            this.fielddefinitionType = (int)type;
            fielddefinitionOptions = ConvertOptionsFromArrayToString(options);
        }

        /// <summary>
        /// Prefixes every option with the separator, so {"red", "blue"} becomes
        /// "#MESSAGE.red#MESSAGE.blue". A null or empty array gives null, not an empty string.
        /// </summary>
        private static String ConvertOptionsFromArrayToString(String[] options)
        {
            String optionsStr = null;
            if (options != null && options.Length > 0)
            {
                optionsStr = String.Empty;
                foreach (String str in options)
                {
                    optionsStr += OptionsKeySeparator + str;
                }
            }
            return optionsStr;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, turning it's
        /// into it''s; null stays null.
        /// </summary>
        private static String EscapeSql(String value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /**
         * Retrieves in given index an specific option or null if index does not exist or if current fields has no options
         * @param index
         * @return
         */
        public String GetOption(int index)
        {
            if (index < 0)
            {
                return null;
            }
            // Each call splits the stored string again; nothing is kept between calls.
            String[] options = GetOptions();
            if (options != null && index < options.Length)
            {
                return options[index];
            }
            return null;
        }

        public String[] GetOptions()
        {
            String[] options = null;
		    // A null or empty stored string gives null rather than an empty array, so callers of
		    // GetOptions must check for null.
		    if (!String.IsNullOrEmpty(fielddefinitionOptions))
            {
                options = Com.Talvivia.SQLiteORM.StringUtils.SplitByString(fielddefinitionOptions, OptionsKeySeparator);
            }
            return options;
        }

       

        /* QUERIES */

        private static List<FieldDefinition> QueryEntity(String sql)
        {
            try
            {
                OrmController db = DataAccess.Util.GetSingletonDataBase();

                // Catches connection and other failures alike and rethrows the same message key
                // without the original exception.
                return db.Query<FieldDefinition>(sql); 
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

        public static FieldDefinition GetFieldDefinitionFromFieldContent(FieldContent fieldContent)
        {
            // Takes the first row, so at least one definition must have the content's field
            // definition id; an empty result makes the indexer throw.
            List<FieldDefinition> fieldDefinitions = QueryEntity(@"SELECT * FROM FieldDefinition WHERE fielddefinitionId = " + fieldContent.fieldcontentFieldDefinitionId);
            
            return fieldDefinitions[0];
        }

        public static List<FieldDefinition> GetFieldDefinitionsFromCardDefinition(CardDefinition cardDefinition)
        {
            return GetFieldDefinitionsFromCardDefinition(cardDefinition.carddefinitionabstractId);
        }

        public static List<FieldDefinition> GetFieldDefinitionsFromCardDefinition(long cardDefinitionId)
        {
            // Joins through the link table on the field definition id, so a definition linked
            // twice to the same card definition comes back twice.
            return QueryEntity(
                @"SELECT * FROM FieldDefinition, CardDefinitionFieldDefinition WHERE carddefinitionfielddefinitionFieldDefinitionId = fielddefinitionId and carddefinitionfielddefinitionCardDefinitionId = " + cardDefinitionId
            );
        }

        public static long[] GetAllFieldDefinitionRecordsIDs()
        {
            // Only the id column is selected, so the other fields of each loaded object are not
            // filled from the database.
            List<FieldDefinition> fieldDefinitions = QueryEntity(
                 @"SELECT fielddefinitionId FROM FieldDefinition");

            if (fieldDefinitions != null)
            {
                long[] fieldDefinitionIds = new long[fieldDefinitions.Count];
                for (int i = 0; i < fieldDefinitions.Count; i++)
                {
                    FieldDefinition fieldDef = fieldDefinitions[i];
                    // A null entry leaves 0 at its index, so the array has exactly one slot per
                    // returned row.
                    if (fieldDef != null)
                    {
                        fieldDefinitionIds[i] = fieldDef.fielddefinitionId;
                    }
                }
                return fieldDefinitionIds;
            }

            return null;

        }

        /// <summary>
        /// Goes through the constructor, so options are packed the same way as in
        /// UpdateFieldDefinition; the row is persisted under the caller's id.
        /// </summary>
        public static void CreateFieldDefinition(long id, String name, FieldTypes type, String[] options)
        {
            try
            {
                OrmController db = DataAccess.Util.GetSingletonDataBase();

                FieldDefinition newFieldDefinition = new FieldDefinition(id, name, type, options);

                db.Persist(newFieldDefinition);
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
        /// Hands the whole array to a single Persist call; any failure comes back as the generic
        /// message-key exception.
        /// </summary>
        public static void CreateFieldDefinitions(FieldDefinition[] newFieldDefinitions)
        {
            try
            {
                OrmController db = DataAccess.Util.GetSingletonDataBase();

                db.Persist(newFieldDefinitions);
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
        /// Deletes by id in one OR-joined statement: {3, null, 9} becomes DELETE FROM
        /// FieldDefinition WHERE  fielddefinitionId = 3 OR  fielddefinitionId = 9. An array holding
        /// only nulls runs nothing. Rows in the card definition link table are not touched here.
        /// </summary>
        public static void RemoveFieldDefinitions(long?[] removeFieldDefinitions)
        {
            if (removeFieldDefinitions != null && removeFieldDefinitions.Length > 0)
            {
                bool goAhead = false;

                String sql = @"DELETE FROM FieldDefinition WHERE ";
                StringBuilder query = new StringBuilder(sql);
                for (int i = 0; i < removeFieldDefinitions.Length; i++)
                {

                    long? fieldDefID = removeFieldDefinitions[i];
			        if (fieldDefID != null)
			        {
				        String condition = " fielddefinitionId = " + (long) fieldDefID;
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
        /// Rewrites the name, type and options of one row, with name and options escaped inside
        /// quotes. When options is null or empty, the packed string is null, which concatenates as
        /// nothing. The column then receives an empty string, which GetOptions also reads as no
        /// options.
        /// </summary>
        public static void UpdateFieldDefinition(long id, String name, FieldTypes type, String[] options)
        {
            String optionsStr = ConvertOptionsFromArrayToString(options);

            QueryEntity(
                    @"UPDATE FieldDefinition SET fielddefinitionName = '" + EscapeSql(name) +
                        "', fielddefinitionType = " + (int) type +
                        ", fielddefinitionOptions = '" + EscapeSql(optionsStr) +
                        "' WHERE fielddefinitionId = " + id
                );
        }

        /// <summary>
        /// Builds exactly the same UPDATE text as UpdateFieldDefinition but returns it without
        /// running it, leaving execution to the caller.
        /// </summary>
        public static String UpdateFieldDefinitionSQL(long id, String name, FieldTypes type, String[] options)
        {
            String optionsStr = ConvertOptionsFromArrayToString(options);

            return @"UPDATE FieldDefinition SET fielddefinitionName = '" + EscapeSql(name) +
                        "', fielddefinitionType = " + (int) type +
                        ", fielddefinitionOptions = '" + EscapeSql(optionsStr) +
                        "' WHERE fielddefinitionId = " + id;
        }

        public long Id
        {
            get
            {
                return this.fielddefinitionId;
            }
            set
            {
                this.fielddefinitionId = value;
            }
        }

    }
}
