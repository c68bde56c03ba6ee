/*
 * Maps rows of the Card table to objects through TableColumn attributes and holds static reads,
 * inserts, updates and deletes on that table, all run on the shared database from
 * Util.GetSingletonDataBase. Every database call sits in a try whose catch throws a new Exception
 * with the message "error.General.STRING" in place of the failure. A card points to a
 * CardDefinition row or to a NewLoyalty row, and removing a card deletes its field contents first,
 * then the card row, then the NewLoyalty row of a private card. Sync state comes from the id sign
 * and the cardUpdate flag: ids above zero count as synced, and ids below zero or cardUpdate = 1
 * are picked as new or changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SolvaNor.Attributes;
using SolvaNor.DataAccess;
using FenreLix;
using Com.Talvivia.SQLiteORM;

namespace SolvaNor
{
    /// <summary>
    /// Row type for the Card table; its IOrmEntity Id reads and writes cardId.
    /// </summary>
    public class Card : IOrmEntity
    {
        /// <summary>
        /// Detach codes stored in cardDetachType (0, 1, 2), sent to the server as NONE,
        /// OTHER_NAME and SOMEONE_ELSE.
        /// </summary>
        public enum DetachType { User, Card, UserAndCard }

        /// <summary>
        /// Primary key. The queries in this class treat ids below zero as cards not yet synced and
        /// ids above zero as synced; the constructor leaves it at zero, which counts as neither.
        /// </summary>
        [TableColumn(IsPrimaryKey = true)]
        public long cardId;
        [TableColumn]
        public long? cardCarddefinitionId;
        [TableColumn]
        public long? cardNewLoyaltyId;
        /// <summary>
        /// Foreign key to User.userId; cards of the trial mode carry User.UserIdTrialVersion here
        /// until AssociateTrialCardsWithUser moves them.
        /// </summary>
        [TableColumn(ForeignKey = "User;userId")]
        public long cardUserId;
        [TableColumn]
        public string cardNumber;
        [TableColumn]
        public DateTime? cardExpirationDate;
        [TableColumn]
        public Boolean cardSharedCard;
        [TableColumn]
        public String cardSecondName;
        [TableColumn]
        public Boolean cardReadOnly;
        [TableColumn]
        public Boolean cardSharingCard;
        [TableColumn]
        public long? cardBarCodeImage;
        /// <summary>
        /// Set by the three-argument UpdateCard and UpdateCardNonPersist for ids of zero or above;
        /// the sync queries select rows where it is 1.
        /// </summary>
        [TableColumn]
        public Boolean cardUpdate;
        [TableColumn]
        public int? cardDetachType;
        [TableColumn]
        public DateTime? cardUpdateDate;
        [TableColumn]
        public Boolean cardDetached;
        /// <summary>
        /// Holds the Ticks of cardUpdateDate, written by UpdateCard and UpdateCardNonPersist.
        /// </summary>
        [TableColumn]
        public long? cardHash;
        [TableColumn]
        public string cardBarcodeNumber;
        [TableColumn]
        public Boolean cardHasBarcodeNumber;
        [TableColumn]
        public Boolean cardIsBarcodeNumberCorrect;
        public Card()
        {
            this.cardId = 0;
            this.cardCarddefinitionId = null;
            this.cardNewLoyaltyId = null;
            this.cardUserId = 0;
            this.cardNumber = null;
            this.cardExpirationDate = null;
            this.cardSharedCard = false;
            this.cardSecondName = null;
            this.cardReadOnly = false;
            this.cardSharingCard = false;
            this.cardBarCodeImage = null;
            this.cardUpdate = false;
            this.cardDetachType = null;
            // Starts at the current UTC time, so a new card already has a date that UpdateCard can
            // turn into cardHash.
            this.cardUpdateDate = DateTime.Now.ToUniversalTime();
            this.cardDetached = false;
            this.cardHash = null;
            this.cardBarcodeNumber = null;
            this.cardHasBarcodeNumber = false;
            this.cardIsBarcodeNumberCorrect = true;
        }

        /// <summary>
        /// The definition id is checked first, so when both ids are set the NewLoyalty row is never
        /// read; returns null when neither id is set.
        /// </summary>
        public CardDefinitionAbstract GetCardDefinitionAbstract()
        {
            if (this.cardCarddefinitionId.HasValue)
            {
                return CardDefinition.GetCardDefinitionById(this.cardCarddefinitionId.Value);
            }
            else if (this.cardNewLoyaltyId.HasValue)
            {
                return NewLoyalty.GetNewLoyaltyById(this.cardNewLoyaltyId.Value);
            }

            return null;
        }


        /// <summary>
        /// Runs any SQL and maps the rows to Card; the UPDATE and DELETE callers ignore the list.
        /// Both catch clauses throw the same message and do not attach the caught exception.
        /// </summary>
        private static List<Card> QueryEntity(string sql)
        {
            try
            {
                var db = Util.GetSingletonDataBase();
                return db.Query<Card>(sql);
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



        public static Card GetCardById(long cardId)
        {
            // Returns the first matching row, or null when none matches.
            List<Card> results = QueryEntity("SELECT * FROM Card WHERE cardId = " + cardId);

            if (results != null && results.Count > 0)
            {
                return results[0];
            }
            else
            {
                return null;
            }
        }

        public static void AssociateTrialCardsWithUser(long userId)
        {
            // Moves every card owned by the trial user id to userId in one statement.
            QueryEntity("UPDATE Card SET cardUserID = " + userId + " WHERE cardUserId = " + User.UserIdTrialVersion);
        }

        /// <summary>
        /// A null card writes nothing and raises nothing.
        /// </summary>
        public static void CreateCard(Card newCard)
        {
            try
            {
                if (newCard != null)
                {
                    var db = Util.GetSingletonDataBase();
                    db.Persist(newCard);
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
        /// Same as the three-argument overload with isToMarkAsUpdated set to true.
        /// </summary>
        public static void UpdateCard(Card cardToBeUpdated, bool isToSaveUpdateDate)
        {
            UpdateCard(cardToBeUpdated, isToSaveUpdateDate, true);
        }

        /// <summary>
        /// Refreshes the date, then the update flag, then the hash, and writes the card. The date
        /// must be set before the hash, because the hash is taken from it.
        /// </summary>
        public static void UpdateCard(Card cardToBeUpdated, bool isToSaveUpdateDate, bool isToMarkAsUpdated)
        {
            try
            {
                if (cardToBeUpdated != null)
                {
                    var db = Util.GetSingletonDataBase();
                    if (isToSaveUpdateDate)
                    {
                        cardToBeUpdated.cardUpdateDate = DateTime.Now.ToUniversalTime();
                    }
                    // verify if mark as updated or not
                    if (cardToBeUpdated.cardId >= 0)
                        cardToBeUpdated.cardUpdate = isToMarkAsUpdated;
                    // Example: a card with cardId -5 and cardHash 42 keeps 42, while with cardHash
                    // null it gets the Ticks of its update date; a card with id 0 or above always
                    // gets a fresh hash when it has a date.
                    if (cardToBeUpdated.cardId >= 0 || cardToBeUpdated.cardHash == null)
                    {
                        if (cardToBeUpdated.cardUpdateDate.HasValue)
                            cardToBeUpdated.cardHash = cardToBeUpdated.cardUpdateDate.Value.Ticks;
                    }

                    db.Update(cardToBeUpdated);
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
        /// Writes the card as it is, with no change to date, flag or hash.
        /// </summary>
        public void UpdateCard()
        {
            try
            {
                var db = Util.GetSingletonDataBase();
                db.Update(this);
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
        /// Applies the same date, flag and hash rules as the three-argument UpdateCard but writes
        /// nothing, and returns the same instance; a null card gives null.
        /// </summary>
        public static Card UpdateCardNonPersist(Card cardToBeUpdated, bool isToSaveUpdateDate, bool isToMarkAsUpdated)
        {
            try
            {
                if (cardToBeUpdated != null)
                {
                    if (isToSaveUpdateDate)
                    {
                        cardToBeUpdated.cardUpdateDate = DateTime.Now.ToUniversalTime();
                    }
                    // verify if mark as updated or not
                    if (cardToBeUpdated.cardId >= 0)
                        cardToBeUpdated.cardUpdate = isToMarkAsUpdated;
                    if (cardToBeUpdated.cardId >= 0 || cardToBeUpdated.cardHash == null)
                    {
                        if (cardToBeUpdated.cardUpdateDate.HasValue)
                            cardToBeUpdated.cardHash = cardToBeUpdated.cardUpdateDate.Value.Ticks;
                    }

                    return cardToBeUpdated;
                }
            }
            catch (Exception)
            {
                throw new Exception("error.General.STRING");
            }
            return null;
        }

        /// <summary>
        /// A card counts as private when it has a NewLoyalty id, whatever its definition id holds.
        /// </summary>
        public static bool IsPrivateCard(Card card)
        {
            return card.cardNewLoyaltyId.HasValue;
        }

        public bool IsCardSync()
        {
            return IsCardSync(this);
        }

        /// <summary>
        /// Zero and negative ids both give false.
        /// </summary>
        public static bool IsCardSync(Card card)
        {
            return card.cardId > 0;
        }
        

        /// <summary>
        /// Trial cards that have a definition id and a number that is set and not empty.
        /// </summary>
        public static List<Card> GetAllCardRecordsInTrialModeWithNumber()
        {
            return QueryEntity("SELECT * from Card WHERE cardUserId = " + User.UserIdTrialVersion + " AND cardCardDefinitionId not null " + 
                " AND cardNumber not null AND cardNumber <> \"\"" );
        }

        public static List<Card> GetAllCardRecordsInTrialMode()
        {
            return QueryEntity("SELECT * from Card WHERE cardUserId = " + User.UserIdTrialVersion);
        }
        

        public static List<Card> GetAllCardRecordsFromUser(long userId)
        {
            return QueryEntity("SELECT * from Card WHERE cardUserId = " + userId);
        }

        /// <summary>
        /// Builds one OR query over the non-null ids. Example: [3, null, 7] gives "SELECT cardId
        /// FROM Card WHERE  cardCarddefinitionId = 3 OR  cardCarddefinitionId = 7". A null or empty
        /// array gives null.
        /// </summary>
        public static long?[] GetAllCardRecordsIDsByCardDefinitions(long?[] cardDefinitions)
        {
            long?[] cardIdsArray = null;
            
            if (cardDefinitions != null && cardDefinitions.Length > 0)
            {
                string sql = "SELECT cardId FROM Card WHERE ";
                StringBuilder sqlBuilder = new StringBuilder(sql);
                for (int i = 0; i < cardDefinitions.Length; i++)
                {
                    long? item = cardDefinitions[i];
                    if (item != null)
                    {
                        string query = " cardCarddefinitionId = " + item.Value;
                        // The builder still has the prefix's length only before the first term, so
                        // that term gets no " OR ".
                        if (sqlBuilder.Length == sql.Length)
                        {
                            sqlBuilder.Append(query);
                        }
                        else
                        {
                            sqlBuilder.Append(" OR " + query);
                        }
                    }
                }
                if (sqlBuilder.Length == sql.Length)
                {
                    // Only null ids were given, so there is nothing to look up.
                    return cardIdsArray;
                }
                sql = sqlBuilder.ToString();
                List<Card> cardsList = QueryEntity(sql);
                if (cardsList != null)
                {
                    // Only cardId is selected, so the other fields of these cards keep their
                    // defaults; a null entry in the list leaves null at that slot.
                    cardIdsArray = new long?[cardsList.Count];
                    for (int i = 0; i < cardsList.Count; i++ )
                    {
                        Card card = cardsList[i];
                        if (card != null)
                        {
                            cardIdsArray[i] = card.cardId;
                        }
                    }
                }
            }

            return cardIdsArray;
        }

        /// <summary>
        /// True when the user has at least one card for this definition with cardDetached = 0; a
        /// null definition id gives false without a query.
        /// </summary>
        public static Boolean UserContainsOriginalCardForCardDefinition(long? carddefinitionId, long userId)
        {
            if (!carddefinitionId.HasValue)
            {
                return false;
            }
            List<Card> results = QueryEntity("SELECT * FROM Card WHERE cardCarddefinitionId = "
                + carddefinitionId + " AND cardUserId = " + userId + " AND cardDetached = 0 ");

            if (results != null && results.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void RemoveCard()
        {
            RemoveCard(this);
        }

        /// <summary>
        /// Field contents go first, then the card row; the NewLoyalty row is removed last and only
        /// for a private card.
        /// </summary>
        public static void RemoveCard(Card card)
        {
            //delete field contents
            FieldContent.RemoveFieldContentsByCardId(card.cardId);
            //delete card
            QueryEntity("DELETE FROM Card WHERE cardId = " + card.cardId);
            // if card is private then delete extra info on Newloyalty table
            if (Card.IsPrivateCard(card) )
            {
                NewLoyalty.RemovePrivateCardInfo(card.cardNewLoyaltyId);
            }
            
        }

        /// <summary>
        /// Deletes the card row alone; field contents and NewLoyalty data stay.
        /// </summary>
        public static void RemoveCardByID(long cardId)
        {
            QueryEntity("DELETE FROM Card WHERE cardId = " + cardId);
        }

        /// <summary>
        /// Returns the DELETE text without running it.
        /// </summary>
        public static String RemoveCardByIdSQL(long cardId)
        {
            return "DELETE FROM Card WHERE cardId = " + cardId;
        }

        public static void RemoveCardsByCardIDs(long?[] cardIds)
        {
            RemoveCardsByObjects(cardIds, " cardId = ");
        }

        public static void RemoveCardByCardDefinitions(long?[] cardDefinitionsIds)
        {
            RemoveCardsByObjects(cardDefinitionsIds, " cardCarddefinitionId = ");
        }

        /// <summary>
        /// objectQuery is the column and operator to match. Example: [5, null, 9] with " cardId = "
        /// gives "DELETE FROM Card WHERE  cardId = 5 OR  cardId = 9".
        /// </summary>
        private static void RemoveCardsByObjects(long?[] objectIds, String objectQuery)
        {
            if (objectIds != null && objectIds.Length > 0)
            {
                string sql = "DELETE FROM Card WHERE ";
                StringBuilder sqlBuilder = new StringBuilder(sql);
                for (int i = 0; i < objectIds.Length; i++)
                {
                    long? item = objectIds[i];
                    if (item != null)
                    {
                        string query = objectQuery + item.Value;
                        if (sqlBuilder.Length == sql.Length)
                        {
                            sqlBuilder.Append(query);
                        }
                        else
                        {
                            sqlBuilder.Append(" OR " + query);
                        }
                    }
                }                
                // With only null ids nothing was appended, and "DELETE FROM Card WHERE " alone is
                // not valid SQL, so no statement runs.
                bool hasObjectIds = sqlBuilder.Length > sql.Length;
                sql = sqlBuilder.ToString();
                if (hasObjectIds)
                {
                    QueryEntity(sql);
                }
            }
        }

        /// <summary>
        /// Reads the card with the smallest cardId; an empty table gives null.
        /// </summary>
        public static long? GetMinCardId()
        {
            List<Card> cards = QueryEntity("SELECT * FROM Card WHERE cardId = (SELECT MIN(cardId) FROM Card)");

            if (cards != null && cards.Count == 0)
            {
                return null;
            }
            else
            {
                return cards[0].cardId;
            }
        }

        /// <summary>
        /// Ids of the active user's cards that are unsynced (negative id) or flagged as updated;
        /// null when there is no active user.
        /// </summary>
        public static long[] GetAllNewOrUpdateCardRecordsIDsForActiveUser()
        {
            User user = User.GetActiveUser();
            if (user != null)
            {
                // Only cardId is selected, which is all the loop reads.
                List<Card> cardsList = QueryEntity("SELECT cardId FROM Card WHERE (cardId < 0 OR cardUpdate = 1) AND cardUserId = " + user.Id);
                if (cardsList != null)
                {
                    long[] cardIdsArray = new long[cardsList.Count];
                    for (int i = 0; i < cardsList.Count; i++ )
                    {
                        Card card = cardsList[i];
                        if (card != null)
                        {
                            cardIdsArray[i] = card.cardId;
                        }
                    }

                    return cardIdsArray;
                }
            }
            return null;
        }

        public static List<Card> GetAllNewPublicCardRecordsForActiveUser()
        {
            User user = User.GetActiveUser();
            if (user != null)
            {
                // New public cards: negative id with a definition id.
                return QueryEntity("SELECT * FROM Card WHERE cardId < 0 AND cardCarddefinitionId is not null AND cardUserId = " + user.Id);
            }
            return null;
        }


        public static List<Card> GetAllUpdatedPublicCardRecordsForActiveUser()
        {
            User user = User.GetActiveUser();
            if (user != null)
            {
                return QueryEntity("SELECT * FROM Card WHERE cardUpdate = 1 AND cardCarddefinitionId is not null AND cardUserId = " + user.Id);
            }
            return null;
        }


        public static long[] GetAllUnchangedPublicCardsIdForActiveUser()
        {
            return GetAllUnchangedCardsForActiveUserFilteredByPrivacyType(true);
        }

        public static List<Card> GetAllUpdatedPrivateCardRecordsForActiveUser()
        {
            User user = User.GetActiveUser();
            if (user != null)
            {
                return QueryEntity("SELECT * FROM Card WHERE cardUpdate = 1 AND cardNewLoyaltyId is not null AND cardUserId = " + user.Id);
            }
            return null;
        }

        public static long[] GetAllUnchangedPrivateCardsIdForActiveUser()
        {
            return GetAllUnchangedCardsForActiveUserFilteredByPrivacyType(false);
        }

        /// <summary>
        /// true selects cards with a definition id, false cards with a NewLoyalty id; both need an
        /// id above zero and cardUpdate other than 1. An empty result gives null, not an empty
        /// array.
        /// </summary>
        public static long[] GetAllUnchangedCardsForActiveUserFilteredByPrivacyType(Boolean isPublicCards)
        {
            User user = User.GetActiveUser();
            if (user != null)
            {
                String cardPrivacyTypeColumn = null;
                if (isPublicCards)
                {
                    cardPrivacyTypeColumn = " cardCarddefinitionId ";
                }
                else
                {
                    cardPrivacyTypeColumn = " cardNewLoyaltyId ";
                }
                List<Card> cardsList = QueryEntity("SELECT * FROM Card WHERE cardId > 0 AND cardUpdate <> 1 AND " 
                    + cardPrivacyTypeColumn + " is not null AND cardUserId = " + user.Id);
                if (cardsList != null && cardsList.Count > 0)
                {
                    long[] cardIdsArray = new long[cardsList.Count];
                    for (int i = 0; i < cardsList.Count; i++)
                    {
                        Card card = cardsList[i];
                        cardIdsArray[i] = card.cardId;
                    }

                    return cardIdsArray;
                }
                else
                {
                    return null;
                }
            }
            return null;

        }

        /// <summary>
        /// Stores the image id from the static overload and writes the card as it is, without
        /// touching date or hash.
        /// </summary>
        public void UpdateBarCodeImage(String imageUrl)
        {
            this.cardBarCodeImage = Card.UpdateBarCodeImage(this, imageUrl);
            UpdateCard();
        }

        /// <summary>
        /// Works out the barcode image id without writing the card. A URL with an existing image
        /// row updates that row's URL and keeps the id; a URL with a stale id or no id creates an
        /// image and returns its id; an empty URL with an id removes the image and gives null; an
        /// empty URL with no id gives null.
        /// </summary>
        public static long? UpdateBarCodeImage(Card card, String imageUrl)
        {
            long? result = null;
            Image image = null;
            if (!String.IsNullOrEmpty(imageUrl))
            {
                if (card.cardBarCodeImage != null)
                {
                    //get card image
                    image = Image.GetImageByIdWithoutBlob(card.cardBarCodeImage.Value);
                    if (image != null)
                    {
                        image.imageUrl = imageUrl;

                        //update image
                        Image.UpdateImageAfterSync(image);
                        result = card.cardBarCodeImage;
                    }
                    else
                    {
                        //create new image
                        image = Image.CreateImage(imageUrl);
                        if (image != null)
                        {
                            result = image.Id;
                        }
                    }
                }
                else
                {
                    //create new image
                    image = Image.CreateImage(imageUrl);
                    if (image != null)
                    {
                        result = image.Id;
                    }
                }
            }
            else if (card.cardBarCodeImage != null)
            {
                // remove barcodeImage
                Image.RemoveImage(card.cardBarCodeImage.Value);
                result = null;
            }

            return result;
        }

        // utility method to get all new loyalty cards IDs from an array
        // of cards IDs
        public static long[] GetNewLoyaltyIDsForPrivateCardsIDs(long?[] privateCardsIDs)
        {
            // Example: [4, null, 8] gives "SELECT cardNewLoyaltyId FROM Card WHERE
            // cardNewLoyaltyId is not null AND ( cardId = 4 OR cardId = 8)"; a null or empty array
            // gives null.
            long[] newLoyaltyCardIDsArray = null;
            if (privateCardsIDs != null && privateCardsIDs.Length > 0)
            {
                // query private cards
                StringBuilder newLoyaltyCardIDsBuilder = new StringBuilder("SELECT cardNewLoyaltyId FROM Card WHERE cardNewLoyaltyId is not null AND (");
                Boolean isFirst = true;
                foreach (long? privateCardId in privateCardsIDs)
                {
                    if (privateCardId.HasValue)
                    {
                        if (isFirst)
                        {
                            newLoyaltyCardIDsBuilder.Append(" cardId = " + privateCardId.Value);
                        }
                        else
                        {
                            newLoyaltyCardIDsBuilder.Append(" OR cardId = " + privateCardId.Value);
                            
                        }
                        isFirst = false;
                    }
                }
                // isFirst is still true only when every id was null.
                if (isFirst)
                {
                    // Only null ids were given, so there is nothing to look up.
                    return newLoyaltyCardIDsArray;
                }
                newLoyaltyCardIDsBuilder.Append(")");
                // set result with new number of private card datasets
                List<Card> privateCards = QueryEntity(newLoyaltyCardIDsBuilder.ToString());
                if (privateCards != null && privateCards.Count > 0)
                {
                    // The WHERE clause excludes null NewLoyalty ids, so each row fills one slot in
                    // order.
                    newLoyaltyCardIDsArray = new long[privateCards.Count];
                    int i = 0;
                    foreach (Card card in privateCards)
                    {
                        if(card.cardNewLoyaltyId.HasValue)
                        {
                            newLoyaltyCardIDsArray[i] = card.cardNewLoyaltyId.Value;
                            i++;
                        }
                    }
                }
            }
            return newLoyaltyCardIDsArray;
        }

        #region IOrmEntity Members

        /// <summary>
        /// IOrmEntity identity, mapped straight to cardId.
        /// </summary>
        public long Id
        {
            get
            {
                return this.cardId;
            }
            set
            {
                this.cardId = value;
            }
        }

        #endregion
    }
}
