/*
 * Applies a server field-definition sync to the local database and lists the local field
 * definition ids. SyncLocalDBFieldDefinitionTable runs removals, then updates, then inserts, and
 * turns any exception into false; a null sync object counts as success. Removal deletes field
 * contents and card-definition links for the ids before the definitions themselves. Updates are
 * built as SQL strings and run in one ExecuteNonQuery call, while inserts go through
 * FieldDefinition.CreateFieldDefinitions. Server field types are mapped to local types, with
 * STRING used when no type is specified or the value is not matched.
 */
using System;
using SolvaNor.DataAccess;
using SolvaNor;
using Com.Talvivia.WebService;

namespace Com.Talvivia.BusinessLogic
{
    public static class SyncFieldDefinitionsImplementation
    {
        /// <summary>
        /// Returns null instead of throwing when reading the ids fails, so callers must tell that
        /// case apart from an empty array.
        /// </summary>
        public static Int64[] CreateFieldDefinitionsIdList()
        {
            try
            {
                return FieldDefinition.GetAllFieldDefinitionRecordsIDs();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool SyncLocalDBFieldDefinitionTable(fieldDefinitionSync fieldDefinitionSyncVar)
        {
            try
            {
                // Steps run in this order and stop at the first exception. This method does not
                // roll back earlier steps, so a false result can leave the table partly synced.
                if (fieldDefinitionSyncVar != null)
                {
                    RemoveFieldDefinitions(fieldDefinitionSyncVar.removeFieldDefinition);
                    UpdateFieldDefinitions(fieldDefinitionSyncVar.updateFieldDefinition);
                    InsertNewFieldDefinition(fieldDefinitionSyncVar.createFieldDefinition);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static void InsertNewFieldDefinition(syncFieldDefinition[] newFieldDefinitions)
        {
            if (newFieldDefinitions != null)
            {
                FieldDefinition[] fieldDefinitions = new FieldDefinition[newFieldDefinitions.Length];
                int counter = 0;

                foreach (syncFieldDefinition newFieldDefinition in newFieldDefinitions)
                {
                    FieldDefinition.FieldTypes localFieldType;

                    // Without fieldTypeSpecified the fieldType value is ignored and the entry
                    // falls back to STRING.
                    if (newFieldDefinition.fieldTypeSpecified)
                    {
                        localFieldType = ConvertServerFieldTypesToLocalFieldTypes(newFieldDefinition.fieldType);
                    }
                    else
                    {
                        localFieldType = FieldDefinition.FieldTypes.STRING;
                    }

                    // The counter matches the input position, so the array passed to
                    // CreateFieldDefinitions keeps the server order.
                    fieldDefinitions[counter] = new FieldDefinition(newFieldDefinition.id, 
                        newFieldDefinition.name,
                        localFieldType,
                        newFieldDefinition.options);

                    counter++;
                }

                FieldDefinition.CreateFieldDefinitions(fieldDefinitions);
            }
        }

        private static void RemoveFieldDefinitions(Int64?[] removeFieldDefinitions)
        {
            // A null or empty array skips all three deletes. Contents and card-definition links
            // are removed before the definitions themselves.
            if (removeFieldDefinitions != null && removeFieldDefinitions.Length > 0)
            {
                FieldContent.RemoveFieldContentsByFieldDefinitions(removeFieldDefinitions);
                CardDefinitionFieldDefinition.RemoveCardDefinitionFieldDefinitionsByFieldDefinitions(removeFieldDefinitions);
                FieldDefinition.RemoveFieldDefinitions(removeFieldDefinitions);
            }
        }

        private static void UpdateFieldDefinitions(syncFieldDefinition[] updateFieldDefinitions)
        {
            if (updateFieldDefinitions != null)
            {
                // One statement per entry, in input order. For example, three entries give a
                // three-element array that a single ExecuteNonQuery call runs.
                string[] updateFieldDefinitionSQLStatements = new string[updateFieldDefinitions.Length];
                int counter = 0;
                
                foreach (syncFieldDefinition updateFieldDefinition in updateFieldDefinitions)
                {
                    FieldDefinition.FieldTypes localFieldType;

                    if (updateFieldDefinition.fieldTypeSpecified)
                    {
                        localFieldType = ConvertServerFieldTypesToLocalFieldTypes(updateFieldDefinition.fieldType);
                    }
                    else
                    {
                        localFieldType = FieldDefinition.FieldTypes.STRING;
                    }

                    updateFieldDefinitionSQLStatements[counter] =
                        FieldDefinition.UpdateFieldDefinitionSQL(
                            updateFieldDefinition.id,
                            updateFieldDefinition.name,
                            localFieldType,
                            updateFieldDefinition.options);
                    counter++;
                }

                OrmController orm = SolvaNor.DataAccess.Util.GetSingletonDataBase();
                orm.ExecuteNonQuery(updateFieldDefinitionSQLStatements);
            }
        }

        // Resolves some type mismatches between client and server
        private static FieldDefinition.FieldTypes ConvertServerFieldTypesToLocalFieldTypes(fieldTypeSync type)
        {
            // Each named server type maps to the local type of the same name, and any other value
            // becomes STRING.
            switch (type)
            {
                case fieldTypeSync.BOOLEAN:
                    return FieldDefinition.FieldTypes.BOOLEAN;
                case fieldTypeSync.DATE:
                    return FieldDefinition.FieldTypes.DATE;
                case fieldTypeSync.DOUBLE:
                    return FieldDefinition.FieldTypes.DOUBLE;
                case fieldTypeSync.ENUM_MULTIPLE:
                    return FieldDefinition.FieldTypes.ENUM_MULTIPLE;
                case fieldTypeSync.ENUM_SINGLE:
                    return FieldDefinition.FieldTypes.ENUM_SINGLE;
                case fieldTypeSync.INT:
                    return FieldDefinition.FieldTypes.INT;
                case fieldTypeSync.LONG:
                    return FieldDefinition.FieldTypes.LONG;
                case fieldTypeSync.STRING:
                    return FieldDefinition.FieldTypes.STRING;
                default:
                    return FieldDefinition.FieldTypes.STRING;
            }
        }

    }
}
