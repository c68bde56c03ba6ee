namespace SolvaNor
{
    using System;
    using System.Collections.Generic;
    using SolvaNor.Attributes;
    using System.Text;
    using SolvaNor.DataAccess;
    using FenreLix;

    /// <summary>
    /// Defines a CardDefinition Object
    /// </summary>
    public class CardDefinition : CardDefinitionAbstract
    {
        [TableColumn]
        public String carddefinitionDescriptionLink;
        [TableColumn]
        public bool carddefinitionIsTalvivia;
        [TableColumn]
        public String carddefinitionExtraInfo;
        [TableColumn]
        public String carddefinitionKeywords;
        [TableColumn]
        public int carddefinitionRanking;
        [TableColumn]
        public bool carddefinitionHideNumber;
        [TableColumn]
        public bool carddefinitionHideExpirationDate;
        [TableColumn]
        public bool carddefinitionIsHidden;

        /// <summary>
        /// Defines constructor for a SQLite empty record.
        /// </summary>
        public CardDefinition()
        {
            this.carddefinitionDescriptionLink = null;
            this.carddefinitionIsTalvivia = false;
            this.carddefinitionExtraInfo = null;
            this.carddefinitionKeywords = null;
            this.carddefinitionRanking = 0;
            this.carddefinitionHideNumber = false;
            this.carddefinitionHideExpirationDate = false;
            this.carddefinitionIsHidden = false;
        }

        /// <summary>
        /// Defines constructor for a SQLite record.
        /// </summary>
        /// <param name="id">Card Definition's ID</param>
        /// <param name="programName">handler program name (identifier)</param>
        /// <param name="description">Card Definition's description</param>
        /// <param name="countryId">Card Definition's Country's ID. If is null, this means that it it valid for all Countries</param>
        /// <param name="descriptionLink">Link's description in the Web portal</param>
        /// <param name="imageId">Card Definition's Image associated</param>
        /// <param name="merchantName">Program or Merchant name (For example: Starbucks, Media Markt, etc)</param>
        /// <param name="isTalvivia">true if this card definition is associated to Talvivia. Otherwise, this is from a merchant.</param>
        /// <param name="extraInfo">extra information (HTML format)</param>
        /// <param name="keywords">Keywords associated to this card's name</param>
        /// <param name="ranking">Order for showing</param>
        /// <param name="hideNumber">this card number should be shown? true: hide number</param>
        /// <param name="hideExpirationDate">this card expiration date should be shown? true: hide expiration date</param>
        /// <param name="isHidden">If true, this means that this card will not be shown in drop-down lists.</param>
        /// <param name="hasBarcodeNumber">true if this card definition has barcode number associated</param>
        public CardDefinition(long id, String programName, String description, long countryId, 
            String descriptionLink, System.Nullable<long> imageId, String merchantName, 
            bool isTalvivia, String extraInfo, String keywords, int ranking, bool hideNumber, 
            bool hideExpirationDate, bool isHidden, bool hasBarcodeNumber) : 
            base(id, programName, description, countryId, imageId, merchantName, hasBarcodeNumber)
        {
            this.carddefinitionDescriptionLink = descriptionLink;
            this.carddefinitionIsTalvivia = isTalvivia;
            this.carddefinitionExtraInfo = extraInfo;
            this.carddefinitionKeywords = keywords;
            this.carddefinitionRanking = ranking;
            this.carddefinitionHideNumber = hideNumber;
            this.carddefinitionHideExpirationDate = hideExpirationDate;
            this.carddefinitionIsHidden = isHidden;
        }

        /// <summary>
        /// Shared query helper for every read and delete in this class. Any failure, including a
        /// lost connection, is rethrown as a generic exception carrying only the message key
        /// "error.General.STRING", so callers cannot tell one cause from another and the original
        /// exception is dropped.
        /// </summary>
        private static List<CardDefinition> QueryEntity(string sql)
        {
            try
            {
                OrmController dataBase = Util.GetSingletonDataBase();
                return dataBase.Query<CardDefinition>(sql);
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
        /// Get a CardDefinition from SQLite .DB
        /// </summary>
        /// <param name="cardDefinitionId">Defined ID</param>
        /// <returns>CardDefinition object</returns>
        public static CardDefinition GetCardDefinitionById(long cardDefinitionId)
        {
            // The id is concatenated straight into the SQL text. Only the first row is returned
            // when several match, and null comes back when there is no match.
            List<CardDefinition> resultCardDefinitions = QueryEntity("SELECT * FROM CardDefinition WHERE carddefinitionabstractId = " + cardDefinitionId);
            if (resultCardDefinitions != null && resultCardDefinitions.Count > 0)
            {
                return resultCardDefinitions[0];
            }
            return null;
        }

        /// <summary>
        /// Get CardDefinitions from SQLite .DB
        /// </summary>
        /// <param name="cardDefinitionsId">Defined IDs</param>
        /// <returns></returns>
        public static CardDefinition[] GetCardDefinitionsById(long[] cardDefinitionsId)
        {
            // This builds "IN (a,b,c)" from the ids. For the ids 3 and 7 the clause becomes "IN
            // (3,7)". An empty array gives "IN ()".
            StringBuilder sqlQueryBuilder = new StringBuilder("SELECT * FROM CardDefinition WHERE carddefinitionabstractId IN (");
            bool firstTime = true;
            foreach (long cardDefinitionID in cardDefinitionsId)
            {
                if (!firstTime)
                {
                    sqlQueryBuilder.Append(",");
                }
                else
                {
                    firstTime = false;
                }
                sqlQueryBuilder.Append(cardDefinitionID.ToString());
            }
            sqlQueryBuilder.Append(")");
            // The rows come back in whatever order SQLite produces, not in the order of the ids
            // passed in. The method returns null, never an empty array, when nothing matches.
            List<CardDefinition> cardDefinitions = QueryEntity(sqlQueryBuilder.ToString());
            if (cardDefinitions != null && cardDefinitions.Count > 0)
            {
                CardDefinition[] resultsCardDefinitions = new CardDefinition[cardDefinitions.Count];
                for (int i = 0; i < cardDefinitions.Count; i++)
                {
                    resultsCardDefinitions[i] = cardDefinitions[i];
                }
                return resultsCardDefinitions;
            }
            return null;
        }

        /// <summary>
        /// Get all CardDefinitions IDs from SQLite .DB
        /// </summary>
        /// <returns>the array of all CardDefinitions IDs or null</returns>
        public static long[] GetAllCardDefinitionRecordsIDs()
        {
            // Only the id column is selected, so every other field of each returned object stays
            // at its default value. An empty table gives an empty array rather than null.
            List<CardDefinition> resultCardDefinitions = QueryEntity("SELECT carddefinitionabstractId FROM CardDefinition");
            if (resultCardDefinitions != null)
            {
                long[] talviviaIds = new long[resultCardDefinitions.Count];
                for (int i = 0; i < resultCardDefinitions.Count; i++)
                {
                    CardDefinition cardDefNew = resultCardDefinitions[i];
                    if (cardDefNew != null)
                    {
                        // A null row leaves 0 in its slot, so the array always keeps the same
                        // length as the result list.
                        talviviaIds[i] = cardDefNew.carddefinitionabstractId;
                    }
                }
                return talviviaIds;
            }
            return null;
        }

        /// <summary>
        /// Get all card definition IDs for the selected country (field must also be for all countries)
        /// </summary>
        /// <returns>the array of all possible CardDefinition's IDs. Null if there are none.</returns>
        public static long[] GetAllCardDefinitionRecordsIDsForUsersSelectedCountry()
        {
            // Without a selected country the method returns null and does not fall back to all
            // countries.
            Country selectedCountry = User.GetSelectedCountry();
            if (selectedCountry != null)
            {
                // Definitions stored with country id 1 are returned for every country, together
                // with those of the selected country. The parameter docs describe "all countries"
                // as a null country id, but this query matches the literal value 1.
                List<CardDefinition> resultCardDefinitions = QueryEntity("SELECT carddefinitionabstractId FROM CardDefinition WHERE carddefinitionabstractCountryId = 1 OR " +
                    " carddefinitionabstractCountryId = " + selectedCountry.countryId);
                if (resultCardDefinitions != null)
                {
                    long[] talviviaIds = new long[resultCardDefinitions.Count];
                    for (int i = 0; i < resultCardDefinitions.Count; i++)
                    {
                        CardDefinition cardDefNew = resultCardDefinitions[i];
                        if (cardDefNew != null)
                        {
                            talviviaIds[i] = cardDefNew.carddefinitionabstractId;
                        }
                    }
                    return talviviaIds;
                }
            }
            return null;
        }

        //-----------------------------
        /// <summary>
        /// Create a CardDefinition (SQLite .DB)
        /// </summary>
        /// <param name="id">Card Definition's ID</param>
        /// <param name="programName">handler program name (identifier)</param>
        /// <param name="description">Card Definition's description</param>
        /// <param name="countryId">Card Definition's Country's ID. If is null, this means that it it valid for all Countries</param>
        /// <param name="descriptionLink">Link's description in the Web portal</param>
        /// <param name="imageId">Card Definition's Image associated</param>
        /// <param name="merchantName">Program or Merchant name (For example: Starbucks, Media Markt, etc)</param>
        /// <param name="isTalvivia">true if this card definition is associated to Talvivia. Otherwise, this is from a merchant.</param>
        /// <param name="extraInfo">extra information (HTML format)</param>
        /// <param name="keywords">Keywords associated to this card's name</param>
        /// <param name="ranking">Order for showing</param>
        /// <param name="hideNumber">this card number should be shown? true: hide number</param>
        /// <param name="hideExpirationDate">this card expiration date should be shown? true: hide expiration date</param>
        /// <param name="isHidden">If true, this means that this card will not be shown in drop-down lists.</param>
        /// <param name="hasBarcodeNumber">true if this card definition has barcode number associated</param>
        public static void CreateCardDefinition(long id, String programName, String description, long countryId, String descriptionLink, Nullable<long> imageId, String merchantName, 
            bool isTalvivia, String extraInfo, String keywords, int ranking, bool hideNumber, bool hideExpirationDate, bool isHidden, bool hasBarcodeNumber)
        {
            try
            {
                OrmController dataBase = Util.GetSingletonDataBase();
                // The row is written with the caller's id, so that id must not already exist
                // unless Persist handles a duplicate key.
                CardDefinition cardDef = new CardDefinition(id, programName, description, countryId, descriptionLink, imageId, merchantName, isTalvivia,
                 extraInfo, keywords, ranking, hideNumber, hideExpirationDate, isHidden, hasBarcodeNumber);
                dataBase.Persist(cardDef);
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
        /// Create CardDefinition Records
        /// </summary>
        /// <param name="cardDefinitions">CardDefinition Objects to be inserted</param>
        public static void CreateCardDefinitions(CardDefinition[] cardDefinitions)
        {
            try
            {
                OrmController dataBase = Util.GetSingletonDataBase();
                // All definitions are passed to Persist in one call. Any failure surfaces as the
                // same generic exception, and this code does not say which records were saved.
                dataBase.Persist(cardDefinitions);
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
        /// Remove CardDefinition Records in SQLite .DB
        /// </summary>
        /// <param name="cardsDefinitionsIds">CardDefinition IDs to remove</param>
        public static void RemoveCardDefinitions(long?[] cardsDefinitionsIds)
        {
            // objectQuery is pasted into the SQL as written, so it must end with "=" and keep its
            // leading space.
            RemoveCardDefinitionsByObjects(cardsDefinitionsIds, " carddefinitionabstractId = ");
        }

        /// <summary>
        /// Remove CardDefinitions by object IDs
        /// </summary>
        /// <param name="objectIds">objectIds (ids of card definitions, images, etc) in which the card definitions should be removed</param>
        /// <param name="objectQuery">the object query string, such as "carddefinitionabstractId = " or "carddefinitionabstractImage = "</param>
        private static void RemoveCardDefinitionsByObjects(long?[] objectIds, string objectQuery)
        {
            if (objectIds != null && objectIds.Length > 0)
            {
                // This builds a chain of OR conditions, for example "DELETE FROM CardDefinition
                // WHERE  carddefinitionabstractId = 4 OR  carddefinitionabstractId = 9".
                string queryString = "DELETE FROM CardDefinition WHERE ";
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
                bool hasObjectIds = queryBuilder.Length > queryString.Length;
                queryString = queryBuilder.ToString();
                // The DELETE statement is run through the query helper, and whatever rows it
                // returns are ignored. An array holding only nulls runs no statement.
                if (hasObjectIds)
                {
                    QueryEntity(queryString);
                }
            }
        }

        //-----------------------------
        /// <summary>
        /// Update an existing CardDefinition object in the SQLite .DB
        /// </summary>
        /// <param name="cardDefinitionToBeUpdated">CardDefinition object to be updated</param>
        public static void UpdateCardDefinition(CardDefinition cardDefinitionToBeUpdated)
        {
            try
            {
                OrmController dataBase = Util.GetSingletonDataBase();
                // The update targets the record identified by the object's key, so the object must
                // already exist in the table.
                dataBase.Update(cardDefinitionToBeUpdated);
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
        /// Update an existing CardDefinition object in the SQLite .DB
        /// </summary>
        /// <param name="cardDefinitionsToBeUpdated">CardDefinition objects to be updated</param>
        public static void UpdateCardDefinitions(CardDefinition[] cardDefinitionsToBeUpdated)
        {
            try
            {
                OrmController dataBase = Util.GetSingletonDataBase();
                dataBase.Update(cardDefinitionsToBeUpdated);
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
        /// Get all the image IDs from the given card definitions, in order to delete them later
        /// </summary>
        /// <param name="cardDefinitions">CardDefinitions</param>
        /// <returns>the image IDs</returns>
        public static long?[] GetAllImageRecordsIDsByCardDefinitions(long?[] cardDefinitions)
        {
            if (cardDefinitions != null && cardDefinitions.Length > 0)
            {
                // Each row yields carddefinitionabstractImage, which may be null. The result can
                // therefore hold null entries and may repeat an image id that several definitions
                // share.
                string queryString = "SELECT carddefinitionabstractImage FROM CardDefinition WHERE ";
                StringBuilder queryBuilder = new StringBuilder(queryString);
                for (int i = 0; i < cardDefinitions.Length; i++)
                {
                    long? cardDefId = cardDefinitions[i];
                    if (cardDefId.HasValue)
                    {
                        // The OR chain is joined the same way as in
                        // RemoveCardDefinitionsByObjects.
                        string nextCondition = " carddefinitionabstractId = " + cardDefId.Value;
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
                    // Only null ids were given, so there is nothing to look up.
                    return null;
                }
                queryString = queryBuilder.ToString();
                List<CardDefinition> resultCardDefinitions = QueryEntity(queryString);
                if (resultCardDefinitions != null)
                {
                    // The result has one slot per returned row, not one per requested id. Ids that
                    // match nothing are left out, and the order follows the query result.
                    long?[] imageIds = new long?[resultCardDefinitions.Count];
                    for (int i = 0; i < resultCardDefinitions.Count; i++)
                    {
                        CardDefinition cardDefinition = resultCardDefinitions[i];
                        if (cardDefinition != null)
                        {
                            imageIds[i] = cardDefinition.carddefinitionabstractImage;
                        }
                    }
                    return imageIds;
                }
            }
            return null;
        }

        //-------------------------------------------------------------------------
        /// <summary>
        /// For a Card Definition object, check which fields are associated to him.
        /// </summary>
        /// <returns>Array with all Field Definitions</returns>
        public override List<FieldDefinition> GetCardDefinitionFieldDefinitions()
        {
            // Field definitions are not cached here. Each call runs the lookup against the
            // database again.
            return FieldDefinition.GetFieldDefinitionsFromCardDefinition(this);
        }

        //-------------------------------------------------------------------------
        //Getters & Setters

        /// <summary>
        /// Used to get/set this card's extra information HTML content
        /// </summary>
        public override string ExtraInfo
        {
            get { return this.carddefinitionExtraInfo; }
            set { this.carddefinitionExtraInfo = value; }
        }

        /// <summary>
        /// Used to get/set the description link HTML for this entity.
        /// </summary>
        public override string DescriptionLink
        {
            get { return this.carddefinitionDescriptionLink; }
            set { this.carddefinitionDescriptionLink = value; }
        }

        /// <summary>
        /// the card number was generated and cannot be modified? if yes, hide it all so the user doesn't try to modify it manually.
        /// </summary>
        public override bool HideNumber
        {
            get { return this.carddefinitionHideNumber; }
            set { this.carddefinitionHideNumber = value; }
        }

        /// <summary>
        /// the card expiration date number was generated and cannot be modified? if yes, hide it all so the user doesn't try to modify it manually.
        /// </summary>
        public override bool HideExpirationDate
        {
            get { return this.carddefinitionHideExpirationDate; }
            set { this.carddefinitionHideExpirationDate = value; }
        }
    }
}
