namespace SolvaNor
{
    using System;
    using SolvaNor.Attributes;
    using System.Collections.Generic;
    using System.Text;
    using SolvaNor.DataAccess;
    using FenreLix;

    /// <summary>
    /// This class represents the field content on the card page.
    /// </summary>
    public class FieldContent : IOrmEntity
    {
        [TableColumn(IsPrimaryKey = true)]
        public long fieldcontentId;
        [TableColumn]
        public long fieldcontentFieldDefinitionId;
        [TableColumn]
        public Nullable<long> fieldcontentCardId;
        [TableColumn]
        public long fieldcontentUserId;
        [TableColumn]
        public String fieldcontentContentString;
        [TableColumn]
        public bool fieldcontentUpdate;
        [TableColumn]
        public Nullable<DateTime> fieldcontentUpdateDate;
        [TableColumn]
        public Nullable<long> fieldcontentHash;

        /// <summary>
        /// A new record has id 0 and is stamped with the current UTC time.
        /// </summary>
        public FieldContent()
        {
            this.fieldcontentId = 0;
            this.fieldcontentFieldDefinitionId = 0;
            this.fieldcontentCardId = null;
            this.fieldcontentUserId = 0;
            this.fieldcontentContentString = null;
            this.fieldcontentUpdate = false;
            this.fieldcontentUpdateDate = DateTime.Now.ToUniversalTime();
            this.fieldcontentHash = null;
        }

        public string GetContent()
        {
            // Reads the field definition from the database on every call. Pass the definition in
            // directly when it is already loaded.
            FieldDefinition definition = FieldDefinition.GetFieldDefinitionFromFieldContent(this);
            return GetContent(definition);
        }
        
        public string GetContent(FieldDefinition definition)
        {
            int definitionType = definition.fielddefinitionType;
            switch (definitionType)
            {
                case (int)FieldDefinition.FieldTypes.ENUM_SINGLE:
                    if (string.IsNullOrEmpty(this.fieldcontentContentString))
                    {
                        return "";
                    }
                    // ENUM_SINGLE content stores the index of the chosen option as text. If the text is
                    // not a number, int.Parse throws.
                    int optionIndex = int.Parse(this.fieldcontentContentString);
                    return definition.GetOption(optionIndex);
                case (int)FieldDefinition.FieldTypes.ENUM_MULTIPLE:
                    if(string.IsNullOrEmpty(this.fieldcontentContentString)){
                        return "";
                    }
                    StringBuilder levelContentBuilder = new StringBuilder();
                    // ENUM_MULTIPLE content is a list of indexes separated by commas. For "0,2",
                    // options 0 and 2 are joined as "A, C".
                    String[] optionsArray = this.fieldcontentContentString.Split(',');
                    bool firstTime = true;
                    foreach(String index in optionsArray){
                        try{
                            int nextOptionIndex = int.Parse(index);
                            if(!firstTime){
                                levelContentBuilder.Append(", ");
                            }
                            else{
                                firstTime = false;
                            }
                            levelContentBuilder.Append(definition.GetOption(nextOptionIndex));
                        }
                        catch (FormatException){

                        }
                    }
                    return levelContentBuilder.ToString();
                default:
                    return fieldcontentContentString;
            }
        }

        public int GetIndex(FieldDefinition definition)
        {
            int definitionType = definition.fielddefinitionType;
            switch (definitionType)
            {
                case (int)FieldDefinition.FieldTypes.ENUM_SINGLE:
                    if (string.IsNullOrEmpty(this.fieldcontentContentString))
                    {
                        // Empty ENUM_SINGLE content maps to index 0, the first option. It is not
                        // treated as "no selection".
                        return 0;
                    }
                    return int.Parse(this.fieldcontentContentString);
                case (int)FieldDefinition.FieldTypes.ENUM_MULTIPLE:
                    // Only ENUM_SINGLE fields have a single index. Every other type returns -1.
                    return -1;
                default:
                    return -1;
            }
        }

        public bool IsDateFieldType()
        {
            // This also queries the database, once per call.
            FieldDefinition definition = FieldDefinition.GetFieldDefinitionFromFieldContent(this);
            return definition.fielddefinitionType == (int) FieldDefinition.FieldTypes.DATE;
        }
        
        /// <summary>
        /// Works like the helper in CardDefinition: every failure becomes the generic
        /// "error.General.STRING" exception.
        /// </summary>
        private static List<FieldContent> QueryEntity(string sql)
        {
            try
            {
                OrmController dataBase = Util.GetSingletonDataBase();
                return dataBase.Query<FieldContent>(sql);
            }
            catch (SQLiteDBConnectionException)
            {
                throw new Exception("error.General.STRING");
            }
            catch (Exception)
            {
                throw new Exception("error.General.STRING");
            }
        }
        
        //-------------------------------------------------------------------------
        /// <summary>
        /// Update an existing fieldContent record in the local SQLite DB
        /// </summary>
        /// <param name="fieldContentToBeUpdated">field content to be updated</param>
        public static void UpdateFieldContent(FieldContent fieldContentToBeUpdated)
        {
            UpdateFieldContent(fieldContentToBeUpdated, false);
        }

        /// <summary>
        /// Update an existing fieldContent record in the local SQLite DB
        /// </summary>
        /// <param name="fieldContentToBeUpdated">field content to be updated</param>
        /// <param name="isToClearUpdateDate">if the update date set to null should be set (true) or continue as it is (false)</param>
        public static void UpdateFieldContent(FieldContent fieldContentToBeUpdated, bool isToClearUpdateDate)
        {
            try
            {
                if (fieldContentToBeUpdated != null)
                {
                    OrmController dataBase = Util.GetSingletonDataBase();
                    //always update with the current time (check if it is sync or not may be done elsewhere)
                    if (!isToClearUpdateDate)
                    {
                        fieldContentToBeUpdated.fieldcontentUpdateDate = DateTime.Now.ToUniversalTime();
                        // The hash is refreshed from the new timestamp's ticks for records with a
                        // non-negative id, or for records that have no hash yet. A negative id
                        // that already has a hash keeps its old hash.
                        if ((fieldContentToBeUpdated.fieldcontentId >= 0 || !fieldContentToBeUpdated.fieldcontentHash.HasValue) &&
                            fieldContentToBeUpdated.fieldcontentUpdateDate.HasValue)
                        {
                            fieldContentToBeUpdated.fieldcontentHash = fieldContentToBeUpdated.fieldcontentUpdateDate.Value.Ticks;
                        }
                    }else{
                        // Clearing the date instead leaves the hash unchanged.
                        fieldContentToBeUpdated.fieldcontentUpdateDate = null;
                    }
                    dataBase.Update(fieldContentToBeUpdated);
                }
            }

            catch (SQLiteDBConnectionException)
            {
                throw new Exception("error.General.STRING");
            }
            catch (Exception)
            {
                throw new Exception("error.General.STRING");
            }
        }

        /// <summary>
        /// Remove a field content record from the local SQLite DB
        /// </summary>
        public void RemoveFieldContent()
        {
            // The delete is not limited by user here, unlike RemoveFieldContentsByObjects.
            QueryEntity("DELETE FROM FieldContent WHERE fieldcontentId = " + this.fieldcontentId);
        }

        /// <summary>
        /// Remove a field content record by the respective Card ID
        /// </summary>
        /// <param name="cardId">the card id</param>
        public static void RemoveFieldContentsByCardId(long cardId){
            QueryEntity("DELETE FROM FieldContent WHERE fieldcontentCardId = " + cardId);
        }

        /// <summary>
        /// Remove FieldContents Records in SQLite .DB
        /// </summary>
        /// <param name="fieldDefinitionsIDs">Field Definition IDs to remove</param>
        public static void RemoveFieldContentsByFieldDefinitions(long?[] fieldDefinitionsIDs)
        {
            RemoveFieldContentsByObjects(fieldDefinitionsIDs, " fieldcontentFieldDefinitionId = ");
        }

        /// <summary>
        /// Remove FieldContents Records in SQLite .DB
        /// </summary>
        /// <param name="cardsIds">Card IDs to remove</param>
        public static void RemoveFieldContentsByCards(long?[] cardsIds)
        {
            RemoveFieldContentsByObjects(cardsIds, " fieldcontentCardId = ");
        }

        /// <summary>
        /// Remove FieldContents Records in SQLite .DB
        /// </summary>
        /// <param name="fieldContentsIds">FieldContent IDs to remove</param>
        public static void RemoveFieldContentsByIDs(long?[] fieldContentsIds)
        {
            RemoveFieldContentsByObjects(fieldContentsIds, " fieldcontentId = ");
        }

        /// <summary>
        /// Remove FieldContents by object IDs
        /// </summary>
        /// <param name="objectIds">objectIds (ids of cards, etc) in which the field contents should be removed</param>
        /// <param name="objectQuery">the object query string, such as "fieldcontentFieldDefinitionId = " or "fieldcontentCardId = "</param>
        private static void RemoveFieldContentsByObjects(long?[] objectIds, string objectQuery)
        {
            if (objectIds != null && objectIds.Length > 0)
            {
                // The OR chain is wrapped in parentheses so that the user condition added
                // afterwards applies to every alternative.
                string queryString = "DELETE FROM FieldContent WHERE (";
                StringBuilder queryBuilder = new StringBuilder(queryString);
                for (int i = 0; i < objectIds.Length; i++)
                {
                    long? objectId = objectIds[i];
                    if (objectId.HasValue)
                    {
                        string nextCondition = objectQuery + objectId.Value;
                        // The builder still being the prefix length means no condition has been
                        // written yet.
                        if (queryBuilder.Length == queryString.Length)
                        {
                            queryBuilder.Append(nextCondition);
                        }
                        else
                        {
                            queryBuilder.Append(" OR " + nextCondition);
                        }
                    }
                }
                if (queryBuilder.Length == queryString.Length)
                {
                    // Only null ids were given, so there is nothing to remove.
                    return;
                }

                User user = User.GetActiveUser();
                // With no active user, only rows with user id -1 are deleted.
                String userId = "-1";
                if (user != null)
                {
                    userId = user.Id.ToString();
                }
                queryBuilder.Append(") AND fieldcontentUserId = " + userId);
                queryString = queryBuilder.ToString();
                QueryEntity(queryString);
            }
        }

        /// <summary>
        /// Get the FieldContent by the FieldDefinition and Card to which the content is linked
        /// Generic version
        /// </summary>
        /// <param name="fieldDefinition">Card Field Definition</param>
        /// <param name="card">Card to search for</param>
        /// <returns>the field content</returns>
        public static FieldContent GetFieldContentFromCardFieldDefinition(FieldDefinition fieldDefinition, Card card)
        {
            User activeUser = User.GetActiveUser();
            string userId = "-1";
            if (activeUser != null)
            {
                userId = activeUser.Id.ToString();
            }

        	// First looks for content tied to this specific card.
        	List<FieldContent> resultFieldContentObject = QueryEntity("SELECT * FROM FieldContent, FieldDefinition, Card " +
                " WHERE fieldcontentFieldDefinitionId = fielddefinitionId " +
                " AND fieldcontentCardId = cardId " +
                " AND fieldcontentFieldDefinitionId = " + fieldDefinition.fielddefinitionId +
                " AND fieldcontentCardId = " + card.cardId + " AND fieldcontentUserId = " + userId);

            //if it doesn't find, it must be a autogenerated number. it is different
            if (resultFieldContentObject.Count == 0)
            {
                resultFieldContentObject = QueryEntity("SELECT * FROM FieldContent, FieldDefinition " +
                    " WHERE fieldcontentFieldDefinitionId = fielddefinitionId " +
                    " AND fieldcontentFieldDefinitionId = " + fieldDefinition.fielddefinitionId +
                    " AND fieldcontentCardId is null AND fieldcontentUserId = " + userId);

            }
            
            if (resultFieldContentObject.Count != 0)
            {
                return resultFieldContentObject[0];
            }
            
            return null;
        }

        /// <summary>
        /// Get all FieldContents that are linked to a given Card ID
        /// </summary>
        /// <param name="cardId">Card ID</param>
        /// <returns>the Field Contents List</returns>
        public static List<FieldContent> GetAllFieldContentsForCard(long cardId)
        {
            User user = User.GetActiveUser();
            string userId = "-1";
            if (user != null)
            {
                userId = user.Id.ToString();
            }


            List<FieldContent> resultEntity = QueryEntity("SELECT * FROM Card, CardDefinitionFieldDefinition, FieldDefinition, FieldContent " +
                " WHERE cardCarddefinitionId = carddefinitionfielddefinitionCardDefinitionId AND " +
                " carddefinitionfielddefinitionFieldDefinitionId = fielddefinitionId AND fielddefinitionId = fieldcontentFieldDefinitionId " +
                " AND fieldcontentCardId = cardId AND cardId = " + cardId + 
                " AND fieldcontentUserId = " + userId);

            //checking the field definitions that were already added for which the ids were already defined
            StringBuilder fieldDefinitionsIDsAlreadyAdded = new StringBuilder();
            // Builds a comma-separated list of the field definitions that already have content
            // tied to this card. The fallback query uses it to skip them.
            for (int i = 0; i < resultEntity.Count; i++)
            {
                FieldContent fieldContentAlreadyAdded = resultEntity[i];
                if (i == 0)
                {
                    fieldDefinitionsIDsAlreadyAdded.Append(fieldContentAlreadyAdded.fieldcontentFieldDefinitionId);
                }
                else
                {
                    fieldDefinitionsIDsAlreadyAdded.Append(", " + fieldContentAlreadyAdded.fieldcontentFieldDefinitionId);
                }
            }
            string fieldsAlreadyAddedSql = fieldDefinitionsIDsAlreadyAdded.ToString();
            string whereClauseFieldDefinitionIdNotIn = "";
            if (!string.IsNullOrEmpty(fieldsAlreadyAddedSql))
            {
                whereClauseFieldDefinitionIdNotIn =" AND fieldcontentFieldDefinitionId NOT IN (" + fieldsAlreadyAddedSql + ") ";
            }

            //if the card is null, then it must autogenerate number
            //in this case, it may happen some duplicated records. we do take care of this.
            List<FieldContent> resultFieldContentObject = QueryEntity("SELECT * FROM Card, CardDefinitionFieldDefinition, FieldDefinition, FieldContent " +
                " WHERE cardCarddefinitionId = carddefinitionfielddefinitionCardDefinitionId AND " +
                " carddefinitionfielddefinitionFieldDefinitionId = fielddefinitionId AND fielddefinitionId = fieldcontentFieldDefinitionId " +
                " AND fieldcontentCardId is null " + whereClauseFieldDefinitionIdNotIn + " AND cardId = " + cardId +
                " AND fieldcontentUserId = " + userId);

            resultEntity.AddRange(resultFieldContentObject);

            return resultEntity;
        }

        /// <summary>
        /// Get all FieldContents IDs NOT in the given array for the active user
        /// </summary>
        /// <param name="syncFieldContentsIDs">Field Contents IDs NOT to return</param>
        /// <returns>the array of FieldContents IDs NOT in the given array for the active user</returns>
        public static long[] GetAllFieldContentsIDsNotIn(long[] syncFieldContentsIDs)
        {
            // gets the user
            User user = User.GetActiveUser();
            string userId = "-1";
            if (user != null)
            {
                userId = user.Id.ToString();
            }

            //checking the field contents that were already synchronized
            StringBuilder syncFieldDefinitionsIDsAlreadyAdded = new StringBuilder();
            // An empty array adds no NOT IN clause, so every id of the user is returned. A null
            // array throws.
            for (int i = 0; i < syncFieldContentsIDs.Length; i++)
            {
                if (i == 0)
                {
                    syncFieldDefinitionsIDsAlreadyAdded.Append(syncFieldContentsIDs[i]);
                }
                else
                {
                    syncFieldDefinitionsIDsAlreadyAdded.Append(", " + syncFieldContentsIDs[i]);
                }
            }
            string fieldsAlreadyAddedSql = syncFieldDefinitionsIDsAlreadyAdded.ToString();
            string whereClauseFieldContentIdNotIn = "";
            if (!string.IsNullOrEmpty(fieldsAlreadyAddedSql))
            {
                whereClauseFieldContentIdNotIn = " AND fieldcontentId NOT IN (" + fieldsAlreadyAddedSql + ") ";
            }
            List<FieldContent> resultEntity = QueryEntity("SELECT fieldcontentId FROM FieldContent WHERE fieldcontentUserId = " + 
                userId + whereClauseFieldContentIdNotIn);
            if (resultEntity != null)
            {
                // if the return is not null, build the array
                long[] fieldContentIds = new long[resultEntity.Count];
                for (int i = 0; i < resultEntity.Count; i++)
                {
                    FieldContent content = resultEntity[i];
                    if (content != null)
                    {
                        fieldContentIds[i] = content.fieldcontentId;
                    }
                }
                return fieldContentIds;
            }
            return null;
        }

        /// <summary>
        /// Get the minimum fieldcontentId in the database
        /// </summary>
        /// <returns>the minimum id</returns>
        public static long? GetMinContentId()
        {
            // Only the single row with the lowest id is read. Returns null when the table is
            // empty.
            List<FieldContent> resultEntity = QueryEntity("SELECT * FROM FieldContent WHERE fieldcontentId = (SELECT MIN(fieldcontentId) FROM FieldContent)");
            if (resultEntity.Count == 0)
            {
                return null;
            }
            return resultEntity[0].fieldcontentId;
        }

        public static List<FieldContent> GetAllNewOrUpdatedFieldContents()
        {
            return null;
        }

        /// <summary>
        /// Trial content saved under user id -1 is moved to the real user.
        /// </summary>
        public static void AssociateTrialFieldContentsWithUser(long userId)
        {
            QueryEntity("UPDATE FieldContent SET fieldcontentUserId = " + userId + " WHERE fieldcontentUserId = " + User.UserIdTrialVersion);
        }

        /// <summary>
        /// Checks for content of the one field definition whose id is fixed in the query.
        /// </summary>
        public static bool UserHasNameContent(long userId)
        {
            List<FieldContent> resultFieldContentObject = QueryEntity("SELECT * FROM FieldContent, FieldDefinition " +
                " WHERE fieldcontentFieldDefinitionId = fielddefinitionId and fielddefinitionId = " + FieldDefinition.nameFieldDefinitionId +
                " and fieldcontentUserId = " + userId);

            if (resultFieldContentObject.Count != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get a FieldContent in the local SQLite DB with the provided id
        /// </summary>
        /// <param name="contentId">content id in the local SQLite DB</param>
        /// <returns>null if none</returns>
        public static FieldContent GetFieldContentById(long contentId)
        {
            // The id is used alone, with no filter on the user.
            List<FieldContent> resultEntity = QueryEntity("SELECT * FROM FieldContent WHERE fieldcontentId = " + contentId);
            if (resultEntity.Count == 0)
            {
                return null;
            }
            return resultEntity[0];
        }

        //-------------------------------------------------------------------------
        //Getters & Setters
        public long Id
        {
            get { return this.fieldcontentId; }
            set { this.fieldcontentId = value; }
        }
    }
}
