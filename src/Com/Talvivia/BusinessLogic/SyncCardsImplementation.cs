/*
 * Turns the active user's local card and field-content records into web-service sync objects to
 * send to the backend, and writes the server's cardSync reply back into the local database. The
 * outgoing side reads cards by state (updated, new, unchanged; public or private), converts each
 * into a syncCardIn, syncPrivateCardIn or syncFieldContent, and drops entries that cannot be
 * converted. The incoming side is SyncLocalDBCardTable, which calls the private remove, update and
 * insert helpers in a fixed order. For each card it handles, it first clears the card view's
 * information messages, then either writes the server data or records the server's error message.
 * Every public method except CreateHashTableWithChangedCardsIds catches all exceptions and returns
 * null or false.
 */
using System;
using System.Resources;
using Com.Talvivia.Util;
using Com.Talvivia.WebService;
using SolvaNor;
using System.Collections.Generic;

namespace Com.Talvivia.BusinessLogic
{
    /// <summary>
    /// Class which contains all the functionality needed to prepare data and display relevant information in the user interface
    /// </summary>
    public static class SyncCardsImplementation
    {
        /// <summary>
        /// Retrieve all the cards (and corresponding fields) modified by the user for the currently logged in user
        /// </summary>
        /// <returns>an array of objects representing all the cards with corresponding fields changed by the user or null if there are no cards changed by the user
        /// for the currently logged in user</returns>
        public static syncCardIn[] GetAllUpdatePublicCardsListForActiveUser()
        {
            // Any exception from the query or the conversion is caught and null is returned, the
            // same value GetCardsListForActiveUser gives for an empty list, so null means either
            // no updated cards or a failure.
            try
            {
                List<SolvaNor.Card> cards = SolvaNor.Card.GetAllUpdatedPublicCardRecordsForActiveUser();

                return GetCardsListForActiveUser(cards);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same flow as the updated-cards method, but starts from the active user's new public card
        /// records; null is returned when there are none or on any exception.
        /// </summary>
        public static syncCardIn[] GetAllNewPublicCardsListForActiveUser()
        {
            try
            {
                List<Card> cards = SolvaNor.Card.GetAllNewPublicCardRecordsForActiveUser();

                return GetCardsListForActiveUser(cards);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the ids of the active user's unchanged public cards as the query gives them; any
        /// exception becomes null.
        /// </summary>
        public static long[] GetAllUnchangedPublicCardsIdForActiveUser()
        {
            try
            {
                return SolvaNor.Card.GetAllUnchangedPublicCardsIdForActiveUser();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gives null for a null or empty list, and otherwise an array holding only the cards that
        /// CreateSyncCardInObjectFromPublicCard could convert, so the result can be an empty array
        /// rather than null.
        /// </summary>
        private static syncCardIn[] GetCardsListForActiveUser(List<SolvaNor.Card> cards)
        {
            syncCardIn[] syncCardInVarArray = null;
            if (cards != null && cards.Count > 0)
            {
                // The array is sized to the full card count and cut to the cards added, so cards
                // that are skipped leave no null entries behind.
                syncCardInVarArray = new syncCardIn[cards.Count];
                int objectCount = 0;

                for (int i = 0; i < cards.Count; i++)
                {
                    SolvaNor.Card cardVar = cards[i];
                    syncCardIn syncCardInVar = CreateSyncCardInObjectFromPublicCard(cardVar);
                    if (syncCardInVar != null)
                    {
                        syncCardInVarArray[objectCount] = syncCardInVar;
                        objectCount++;
                    }
                }
                // Example: three cards where the middle one has no card definition id fill slots 0
                // and 1, objectCount ends at 2, and the array is cut from length 3 to length 2.
                Array.Resize(ref syncCardInVarArray, objectCount);
            }
            return syncCardInVarArray;
        }

        /// <summary>
        /// Returns null for a null card or one without a card definition id; this null is the
        /// signal GetCardsListForActiveUser uses to skip the card.
        /// </summary>
        private static syncCardIn CreateSyncCardInObjectFromPublicCard(SolvaNor.Card card)
        {
            if (card != null && card.cardCarddefinitionId.HasValue)
            {
                // The fields below are written onto the syncCard held by the object the factory
                // returns.
                syncCardIn syncCardInVar = SyncCardInFactory.CreateSyncCardIn();

                syncCardInVar.syncCard.cardDefinitionId = card.cardCarddefinitionId.Value;
                syncCardInVar.syncCard.cardNumber = card.cardNumber;
                syncCardInVar.syncCard.barcodeNumber = card.cardBarcodeNumber;

                // Each optional value is paired with a Specified flag taken from HasValue, so a
                // card with no expiration date sends the flag as false and leaves the date field
                // at its default.
                syncCardInVar.syncCard.expirationDateSpecified = card.cardExpirationDate.HasValue;
                if (card.cardExpirationDate.HasValue)
                {
                    syncCardInVar.syncCard.expirationDate = card.cardExpirationDate.Value;
                }
                if (card.cardDetachType.HasValue)
                {
                    syncCardInVar.detachSpecified = true;
                    // The stored detach number is mapped as User to NONE, Card to OTHER_NAME and
                    // UserAndCard to SOMEONE_ELSE; any other number clears detachSpecified, as
                    // does a missing value, so no detach option is marked as set.
                    switch (card.cardDetachType.Value)
                    {
                        case (int)Card.DetachType.User:
                            syncCardInVar.detach = detachOption.NONE;
                            break;
                        case (int)Card.DetachType.Card:
                            syncCardInVar.detach = detachOption.OTHER_NAME;
                            break;
                        case (int)Card.DetachType.UserAndCard:
                            syncCardInVar.detach = detachOption.SOMEONE_ELSE;
                            break;
                        default:
                            syncCardInVar.detachSpecified = false;
                            break;
                    }
                }
                else
                {
                    syncCardInVar.detachSpecified = false;
                }
                syncCardInVar.updateDateSpecified = card.cardUpdateDate.HasValue;
                if (card.cardUpdateDate.HasValue)
                {
                    syncCardInVar.updateDate = card.cardUpdateDate.Value;
                }
                syncCardInVar.syncCard.id = card.cardId;
                syncCardInVar.syncCard.userId = card.cardUserId;

                // The hash flag starts false and is set only when the card has a stored hash, so
                // each object states its own hash presence.
                syncCardInVar.syncHashSpecified = false;
                if (card.cardHash.HasValue)
                {
                    syncCardInVar.syncHashSpecified = true;
                    syncCardInVar.syncHash = card.cardHash.Value;
                }
                
                return syncCardInVar;
            }
            return null;
        }


        /// <summary>
        /// Retrieve all the public field contents (for new and updated cards - isUpdated column set to true) for the currently logged in user
        /// (which must be send to the backend)
        /// </summary>
        /// <returns>an array of objects representing all the NEW or UPDATED field contents or null if there are no NEW or UPDATED field contents for the currently logged in user</returns>
        public static syncFieldContent[] GetNewOrUpdatedFieldContentsForActiveUser()
        {
            // Gathers the field contents of every new or updated card of the active user; returns
            // null when none are found or on any exception, including a failing id or content
            // query.
            try
            {
                syncFieldContent[] syncFieldContentsVarArray = null;

                // Keyed by field content id, so a content reached through more than one card id is
                // added once; the first occurrence wins and later ones are skipped by the
                // ContainsKey test.
                Dictionary<long, syncFieldContent> dictionary = new Dictionary<long, syncFieldContent>();
                long[] cardsIDsForUser = Card.GetAllNewOrUpdateCardRecordsIDsForActiveUser();
                foreach (long idVar in cardsIDsForUser)
                {
                    List<FieldContent> fieldContentsForCard = FieldContent.GetAllFieldContentsForCard(idVar);
                    foreach (FieldContent fieldContent in fieldContentsForCard)
                    {
                        if (!dictionary.ContainsKey(fieldContent.fieldcontentId))
                        {
                            syncFieldContent syncFieldContentsVar = new syncFieldContent();

                            syncFieldContentsVar.id = fieldContent.fieldcontentId;
                            syncFieldContentsVar.content = fieldContent.fieldcontentContentString;
                            syncFieldContentsVar.fieldDefinitionId = fieldContent.fieldcontentFieldDefinitionId;

                            // Card id, hash and update date each get a Specified flag taken from
                            // the local nullable value, as in the card conversion.
                            syncFieldContentsVar.cardIdSpecified = fieldContent.fieldcontentCardId.HasValue;
                            if (fieldContent.fieldcontentCardId.HasValue)
                            {
                                syncFieldContentsVar.cardId = fieldContent.fieldcontentCardId.Value;
                            }
                            syncFieldContentsVar.syncHashSpecified = false;
                            if (fieldContent.fieldcontentHash.HasValue)
                            {
                                syncFieldContentsVar.syncHashSpecified = true;
                                syncFieldContentsVar.syncHash = fieldContent.fieldcontentHash.Value;
                            }

                            syncFieldContentsVar.updateDateSpecified = fieldContent.fieldcontentUpdateDate.HasValue;
                            if (fieldContent.fieldcontentUpdateDate.HasValue)
                            {
                                syncFieldContentsVar.updateDate = fieldContent.fieldcontentUpdateDate.Value;
                            }

                            dictionary.Add(fieldContent.fieldcontentId, syncFieldContentsVar);
                        }
                    }
                }

                //Get the values from dictionary.
                if (dictionary.Count > 0)
                {
                    // The array is sized to the dictionary count and filled in the dictionary's
                    // enumeration order, which callers should not depend on.
                    syncFieldContentsVarArray = new syncFieldContent[dictionary.Count];
                    System.Collections.IDictionaryEnumerator iter = dictionary.GetEnumerator();
                    int count=0;
                    while (iter.MoveNext())
                    {
                        // The non-generic enumerator returns the entry value as object, so it is
                        // cast back to syncFieldContent.
                        syncFieldContentsVarArray[count] = iter.Value as syncFieldContent;
                        count++;
                    }
                    //Null the iterator
                    iter = null;

                    //Clear the dictionary
                    dictionary.Clear();
                    //Null the dictionary
                    dictionary = null;
                }


                return syncFieldContentsVarArray;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Collects the ids of the given contents and passes them to
        /// FieldContent.GetAllFieldContentsIDsNotIn, returning its result; a null or empty input
        /// returns null without any query.
        /// </summary>
        public static long[] GetFieldContentsIdsListNotIn(syncFieldContent[] syncFieldContentsVar)
        {
            try
            {
                if (syncFieldContentsVar != null && syncFieldContentsVar.Length > 0)
                {
                    // One id per input entry, in input order; for input ids 5 and 7 the array
                    // passed on is {5, 7}.
                    long[] applicationServerIds = new long[syncFieldContentsVar.Length];

                    for (int i = 0; i < syncFieldContentsVar.Length; i++)
                    {
                        applicationServerIds[i] = syncFieldContentsVar[i].id;
                    }

                    return FieldContent.GetAllFieldContentsIDsNotIn(applicationServerIds);
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Retrieve all the private cards changed by the user (locally) for the currently logged in user (which must be send to the backend)
        /// </summary>
        /// <returns>an array of objects representing all the cards changed by the user (locally) for the currently logged in user or null if there are no cards changed by 
        /// the user for the currently loged in user</returns>
        public static syncPrivateCardIn[] GetAllUpdatePrivateCardsListForActiveUser()
        {
            // Converts each updated private card into a syncPrivateCardIn with its number, id,
            // barcode number and optional update date; null comes back when there are no such
            // cards or on any exception.
            try
            {
                syncPrivateCardIn[] syncPrivateCardInVarArray = null;

                List<SolvaNor.Card> cards = SolvaNor.Card.GetAllUpdatedPrivateCardRecordsForActiveUser();

                if (cards != null && cards.Count > 0)
                {
                    // Every card yields a new object, so all slots up to cards.Count are filled.
                    syncPrivateCardInVarArray = new syncPrivateCardIn[cards.Count];
                    int objectCount = 0;

                    for (int i = 0; i < cards.Count; i++)
                    {
                        SolvaNor.Card cardVar = cards[i];
                        syncPrivateCardIn syncPrivateCardInVar = new syncPrivateCardIn();
                        syncPrivateCardInVar.cardNumber = cardVar.cardNumber;
                        syncPrivateCardInVar.cardId = cardVar.cardId;
                        syncPrivateCardInVar.barcodeNumber = cardVar.cardBarcodeNumber;

                        // The update date is copied only when the flag derived from HasValue is
                        // true, so reading Value cannot hit a missing date.
                        syncPrivateCardInVar.updateDateSpecified = cardVar.cardUpdateDate.HasValue;
                        if (syncPrivateCardInVar.updateDateSpecified)
                        {
                            syncPrivateCardInVar.updateDate = cardVar.cardUpdateDate.Value;
                        }

                        if (syncPrivateCardInVar != null)
                        {
                            syncPrivateCardInVarArray[objectCount] = syncPrivateCardInVar;
                            objectCount++;
                        }
                    }
                }
                return syncPrivateCardInVarArray;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the ids of the active user's unchanged private cards; any exception becomes
        /// null.
        /// </summary>
        public static long[] GetAllUnchangedPrivateCardsIdForActiveUser()
        {
            try
            {
                return SolvaNor.Card.GetAllUnchangedPrivateCardsIdForActiveUser();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Make all the updates in local database in Card table according to cardSync and sentSyncFieldContentsVarToServer objects
        /// </summary>
        /// <param name="cardSyncVar">reference to the object containing all the updates needed in local database</param>
        /// <param name="sentSyncFieldContentsVarToServer">reference to the array of syncFieldContents which were sent to the backend and should be cleaned from the local database</param>
        /// <returns>true if the database was successfully updated, false otherwise</returns>
        public static bool SyncLocalDBCardTable(cardSync cardSyncVar, syncFieldContent[] sentSyncFieldContentsVarToServer)
        {
            // A null cardSyncVar changes nothing and still returns true; an exception in any step
            // stops the steps after it and returns false.
            try
            {
                if (cardSyncVar != null)
                {
                    // Public cards the server removed go first, then the three update sets
                    // (responses to sent updates, responses to sent new cards, server-side
                    // updates), then cards new on the server.
                    RemovePublicCards(cardSyncVar.serverRemoveCards);

                    UpdatePublicCards(cardSyncVar.responseUpdateCards);
                    UpdatePublicCards(cardSyncVar.responseNewCards);
                    UpdatePublicCards(cardSyncVar.serverUpdateCards);

                    InsertNewPublicCards(cardSyncVar.serverNewCards);

                    // The field contents that were sent are deleted before the server's contents
                    // are written, so a returned content with the same id as a sent one survives
                    // instead of being deleted after its insert.
                    RemoveAllFieldContentsSentToServerFromDB(sentSyncFieldContentsVarToServer);

                    InsertOrUpdateFieldContents(cardSyncVar.fieldContents);

                    // Private cards follow the same order: removals, the two update sets, then new
                    // cards.
                    RemovePrivateCards(cardSyncVar.serverRemoveNewLoyaltyCard);
                    UpdatePrivateCards(cardSyncVar.responseUpdateNewLoyaltyCard);
                    UpdatePrivateCards(cardSyncVar.serverUpdateNewLoyaltyCard);
                    InsertNewPrivateCards(cardSyncVar.serverNewNewLoyaltyCard);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the card-view information messages for the given ids, then the cards' field
        /// contents, then the card rows themselves.
        /// </summary>
        private static void RemovePublicCards(long?[] removeCards)
        {
            if (removeCards != null && removeCards.Length > 0)
            {
                SolvaNor.InformationMessage.DeleteAllMessagesForSpecificViewAndObjects(GlobalApplicationConstants.InformationMessageCardViewID,
                                                                                                  removeCards);
                SolvaNor.FieldContent.RemoveFieldContentsByCards(removeCards);
                SolvaNor.Card.RemoveCardsByCardIDs(removeCards);
            }
        }

        /// <summary>
        /// For each server-side new card, old messages for its id are cleared; without an error
        /// message a barcode image and card row are created, otherwise an error message is recorded
        /// against that card id.
        /// </summary>
        private static void InsertNewPublicCards(syncCardOut[] newCards)
        {
            if (newCards != null && newCards.Length > 0)
            {
                foreach (syncCardOut newCardVar in newCards)
                {
                    SolvaNor.InformationMessage.DeleteAllMessagesForSpecificViewAndObject(GlobalApplicationConstants.InformationMessageCardViewID,
                                                                                                     newCardVar.syncCard.id);
                    if (string.IsNullOrEmpty(newCardVar.errorMessage))
                    {
                        SolvaNor.Image barcodeImage = SolvaNor.Image.CreateImage(newCardVar.urlBarCodeImage);

                        // Stays null when CreateImage returns no image, and the card is then
                        // stored without a barcode image id.
                        long? barcodeImageId = null;
                        if (barcodeImage != null)
                        {
                            barcodeImageId = barcodeImage.Id;
                        }
                        SolvaNor.Card card = CreateOrUpdatePublicCardObjectFromSynCardOut(new SolvaNor.Card(),
                                                                                                     newCardVar, barcodeImageId);
                        SolvaNor.Card.CreateCard(card);
                    }
                    else
                    {
                        CreateNewCardErrorInformationMessage(newCardVar.errorMessage, newCardVar.syncCard.id);
                    }
                }
            }
        }

        /// <summary>
        /// Card rows are collected and written in one db.Update batch, and delete statements for
        /// old ids are collected and run afterwards in one ExecuteNonQuery call.
        /// </summary>
        private static void UpdatePublicCards(syncCardOut[] updateCards)
        {
            if (updateCards != null && updateCards.Length > 0)
            {
                OrmController db = SolvaNor.DataAccess.Util.GetSingletonDataBase();

                List<SolvaNor.Card> cardsList = new List<SolvaNor.Card>(updateCards.Length);
                List<string> cardOldToDeleteIdsList = new List<string>(updateCards.Length);

                foreach (syncCardOut updatedCardOut in updateCards)
                {
                    // Messages and the local card are looked up by originalId, the id the card had
                    // locally before this sync.
                    SolvaNor.InformationMessage.DeleteAllMessagesForSpecificViewAndObject(GlobalApplicationConstants.InformationMessageCardViewID,
                                                                                                    updatedCardOut.originalId);
                    if (string.IsNullOrEmpty(updatedCardOut.errorMessage))
                    {
                        SolvaNor.Card card = SolvaNor.Card.GetCardById(updatedCardOut.originalId);
                        // A response whose original card is not found locally is skipped, without
                        // an update and without an error message.
                        if (card != null)
                        {
                            // A stored barcode image id below zero has its image removed before
                            // UpdateBarCodeImage produces the new barcode image id.
                            if (card.cardBarCodeImage.HasValue && card.cardBarCodeImage.Value < 0)
                            {
                                long barCodeImageId = card.cardBarCodeImage.Value;
                                SolvaNor.Image.RemoveImage(barCodeImageId);
                            }
                            long? cardBarCodeImageId = SolvaNor.Card.UpdateBarCodeImage(card, updatedCardOut.urlBarCodeImage);
                            // This sets cardId to the server's syncCard.id, so the object written
                            // by the batch may carry a different id from the row it was read from.
                            card = CreateOrUpdatePublicCardObjectFromSynCardOut(card, updatedCardOut, cardBarCodeImageId);

                            SolvaNor.Card cardTemp = SolvaNor.Card.UpdateCardNonPersist(card, false, false);
                            if (cardTemp != null)
                            {
                                cardsList.Add(cardTemp);
                            }

                            // Example: originalId 12 and server id 40 produce a card object with
                            // id 40 in the batch, and the delete statement for row 12 runs only
                            // after the batch update.
                            if (updatedCardOut.originalId != updatedCardOut.syncCard.id)
                            {
                                cardOldToDeleteIdsList.Add(SolvaNor.Card.RemoveCardByIdSQL(updatedCardOut.originalId));
                            }
                        }
                    }
                    else
                    {
                        CreateNewCardErrorInformationMessage(updatedCardOut.errorMessage, updatedCardOut.originalId);
                    }
                }
                if (cardsList.Count != 0)
                {
                    db.Update(cardsList.ToArray());
                }
                if (cardOldToDeleteIdsList.Count != 0)
                {
                    db.ExecuteNonQuery(cardOldToDeleteIdsList.ToArray());
                }
            }
        }

        /// <summary>
        /// Overwrites the card with the server values and clears the local sync state (hash, update
        /// flag, update date, new loyalty id), so the stored card counts as in sync; returns null
        /// when either argument is null.
        /// </summary>
        private static SolvaNor.Card CreateOrUpdatePublicCardObjectFromSynCardOut(SolvaNor.Card card, syncCardOut syncCardOutVar, long? barcodeImageId)
        {
            if (syncCardOutVar != null && card != null)
            {
                card.cardId = syncCardOutVar.syncCard.id;
                card.cardCarddefinitionId = syncCardOutVar.syncCard.cardDefinitionId;
                // The expiration date is reset first so that a server card without one clears any
                // local date.
                card.cardExpirationDate = null;
                if (syncCardOutVar.syncCard.expirationDateSpecified)
                {
                    card.cardExpirationDate = syncCardOutVar.syncCard.expirationDate;
                }
                card.cardHash = null;
                card.cardNumber = syncCardOutVar.syncCard.cardNumber;
                card.cardSecondName = syncCardOutVar.cardSecondName;
                card.cardReadOnly = syncCardOutVar.readOnly;
                card.cardNewLoyaltyId = null;
                card.cardSharedCard = syncCardOutVar.sharedCard;
                card.cardSharingCard = syncCardOutVar.sharingCard;
                card.cardUpdate = false;
                card.cardUpdateDate = null;
                card.cardUserId = syncCardOutVar.syncCard.userId;
                card.cardBarCodeImage = barcodeImageId;
                card.cardDetached = syncCardOutVar.isDetached;
                card.cardBarcodeNumber = syncCardOutVar.syncCard.barcodeNumber;
                card.cardHasBarcodeNumber = syncCardOutVar.syncCard.hasBarcodeNumber;

                // The barcode-correct flag is set only when the server sent a barcode image URL;
                // otherwise the card keeps its current value.
                if (!string.IsNullOrEmpty(syncCardOutVar.urlBarCodeImage))
                {
                    card.cardIsBarcodeNumberCorrect = true;
                }
                return card;
            }
            return null;
        }

        /// <summary>
        /// Shows the server's error for the card in the card view, with the error icon and the card
        /// view's display time.
        /// </summary>
        private static void CreateNewCardErrorInformationMessage(string message, long objectId)
        {
            InformationMessage.CreateNewErrorInformationMessage(message,
                                                                "InformationMessage/errorIcon.png",
                                                                GlobalApplicationConstants.InformationMessageCardViewID, objectId, GlobalApplicationConstants.TimeErrorInformationMessagesInMiliSecondsForCardView);
        }

        /// <summary>
        /// Create a hashtable from server ids as keys (cardOut.originalID) and the locally changed ids as values (cardOut.syncCard.id)
        /// </summary>
        /// <param name="responseNewCards">array of objects containing server and locally changed (syncId) card ids</param>
        /// <returns>a hashtable which maps the server ids to the ids changed by the user</returns>
        public static Dictionary<long, long> CreateHashTableWithChangedCardsIds(syncCardOut[] responseNewCards)
        {
            // Maps each response's originalId to its syncCard.id; returns null for a null or empty
            // array, and for duplicate originalIds keeps the first, so responses 3→10 and then
            // 3→11 give {3: 10}.
            Dictionary<long, long> dictionary = null;
            if (responseNewCards != null && responseNewCards.Length > 0)
            {
                dictionary = new Dictionary<long, long>();

                foreach (syncCardOut cardOutVar in responseNewCards)
                {
                    if (!dictionary.ContainsKey(cardOutVar.originalId))
                    {
                        dictionary.Add(cardOutVar.originalId, cardOutVar.syncCard.id);
                    }
                }
            }
            return dictionary;
        }

        private static void RemoveAllFieldContentsSentToServerFromDB(syncFieldContent[] sentSyncFieldContentsVarToServer)
        {
            if (sentSyncFieldContentsVarToServer != null && sentSyncFieldContentsVarToServer.Length > 0)
            {
                // Nullable ids are built because RemoveFieldContentsByIDs takes an Int64? array;
                // each entry takes the id of the matching sent content.
                Int64?[] idsArray = new Int64?[sentSyncFieldContentsVarToServer.Length];
                for (int i = 0; i < sentSyncFieldContentsVarToServer.Length; i++)
                {
                    idsArray[i] = sentSyncFieldContentsVarToServer[i].id;
                }
                SolvaNor.FieldContent.RemoveFieldContentsByIDs(idsArray);
            }
        }

        /// <summary>
        /// Writes each server field content under the active user's id with the update flag off and
        /// no hash, so it is not seen as a local change on the next sync.
        /// </summary>
        private static void InsertOrUpdateFieldContents(syncFieldContent[] syncFieldContents)
        {
            if (syncFieldContents != null && syncFieldContents.Length > 0)
            {
                // Active user may be null if all user accounts are deleted and the program is synced before restarting!
                // In this case no field contents are stored
                User activeUser = User.GetActiveUser();

                if (activeUser != null)
                {
                    foreach (syncFieldContent syncFieldContentVar in syncFieldContents)
                    {
                        FieldContent fieldContent = new FieldContent();
                        fieldContent.Id = syncFieldContentVar.id;
                        fieldContent.fieldcontentCardId = null;
                        if (syncFieldContentVar.cardIdSpecified)
                        {
                            fieldContent.fieldcontentCardId = syncFieldContentVar.cardId;
                        }
                        fieldContent.fieldcontentFieldDefinitionId = syncFieldContentVar.fieldDefinitionId;
                        fieldContent.fieldcontentUpdate = false;
                        fieldContent.fieldcontentUserId = activeUser.userId;
                        fieldContent.fieldcontentHash = null;

                        try
                        {
                            // Non-empty contents of date fields are parsed and re-formatted with
                            // the same DateFormat under the invariant culture, so only contents
                            // matching that format are stored for date fields.
                            if (!string.IsNullOrEmpty(syncFieldContentVar.content) && fieldContent.IsDateFieldType())
                            {
                                System.Globalization.CultureInfo invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
                                DateTime dateTimeVar = DateTime.ParseExact(syncFieldContentVar.content, GlobalApplicationConstants.DateFormat, invariantCulture);
                                fieldContent.fieldcontentContentString = dateTimeVar.ToString(GlobalApplicationConstants.DateFormat, invariantCulture);
                            }
                            else
                            {
                                fieldContent.fieldcontentContentString = syncFieldContentVar.content;
                            }
                        }
                        catch (Exception)
                        {
                            // Invalid data is not an issue, the content is left unset
                        }

                        // This runs even when the parse failed, so the record is still written
                        // with its id, card and definition but without content from the server.
                        FieldContent.UpdateFieldContent(fieldContent, true);
                    }
                }
            }
        }

        /// <summary>
        /// The new loyalty ids are read before the cards are removed, because they are found
        /// through the private card rows; the loyalty records are then removed by those ids.
        /// </summary>
        private static void RemovePrivateCards(long?[] privateCardsIDs)
        {
            if (privateCardsIDs != null && privateCardsIDs.Length > 0)
            {
                long[] newLoyaltysIDs = Card.GetNewLoyaltyIDsForPrivateCardsIDs(privateCardsIDs);
                Card.RemoveCardsByCardIDs(privateCardsIDs);
                NewLoyalty.RemoveNewLoyaltyRecordsByIDs(newLoyaltysIDs);
            }
        }

        /// <summary>
        /// For each updated private card, old messages are cleared; without an error the card and
        /// its new loyalty record are each updated if found, independently of one another,
        /// otherwise an error message is recorded.
        /// </summary>
        private static void UpdatePrivateCards(syncPrivateCardOut[] updatedCards)
        {
            if (updatedCards != null && updatedCards.Length > 0)
            {
                foreach (syncPrivateCardOut syncPrivateCardOutVar in updatedCards)
                {
                    SolvaNor.InformationMessage.DeleteAllMessagesForSpecificViewAndObject(GlobalApplicationConstants.InformationMessageCardViewID,
                                                                                                     syncPrivateCardOutVar.cardId);

                    if (string.IsNullOrEmpty(syncPrivateCardOutVar.errorMessage))
                    {
                        // update card
                        SolvaNor.Card card = SolvaNor.Card.GetCardById(syncPrivateCardOutVar.cardId);
                        if (card != null)
                        {
                            // The barcode image id comes from UpdateBarCodeImage with the server's
                            // barcode URL and is then stored on the card by the mapping below.
                            long? cardBarCodeImageId = SolvaNor.Card.UpdateBarCodeImage(card, syncPrivateCardOutVar.urlBarCodeImage);
                            card = CreateOrUpdatePrivateCardObjectFromSyncPrivateCardOut(card, syncPrivateCardOutVar, cardBarCodeImageId);
                            SolvaNor.Card.UpdateCard(card, false, false);
                        }

                        // update loyalty
                        NewLoyalty newLoyaltyObject = NewLoyalty.GetNewLoyaltyById(syncPrivateCardOutVar.newLoyaltyId);
                        if (newLoyaltyObject != null)
                        {
                            // The loyalty image is updated or created from the server's image URL,
                            // and the resulting id is passed into the loyalty mapping.
                            long? newLoyaltyImageId = SolvaNor.CardDefinitionAbstract.UpdateOrCreateCardDefinitionAbstractImage(newLoyaltyObject, syncPrivateCardOutVar.imageUrl);
                            newLoyaltyObject = CreateOrUpdateNewLoyaltyObjectFromSyncPrivateCardOut(newLoyaltyObject, syncPrivateCardOutVar, newLoyaltyImageId);
                            SolvaNor.NewLoyalty.UpdateNewLoyalty(newLoyaltyObject);
                        }
                    }
                    else
                    {
                        CreateNewCardErrorInformationMessage(syncPrivateCardOutVar.errorMessage, syncPrivateCardOutVar.cardId);
                    }
                }
            }
        }

        /// <summary>
        /// For each new private card without an error, a barcode image and card row are created,
        /// then a loyalty image and new loyalty record; each image id stays null when CreateImage
        /// gives no image.
        /// </summary>
        private static void InsertNewPrivateCards(syncPrivateCardOut[] newCards)
        {
            if (newCards != null && newCards.Length > 0)
            {
                foreach (syncPrivateCardOut syncPrivateCardOutVar in newCards)
                {
                    SolvaNor.InformationMessage.DeleteAllMessagesForSpecificViewAndObject(GlobalApplicationConstants.InformationMessageCardViewID,
                                                                                                    syncPrivateCardOutVar.cardId);
                    if (string.IsNullOrEmpty(syncPrivateCardOutVar.errorMessage))
                    {
                        // insert card
                        SolvaNor.Image cardBarCodeImage = SolvaNor.Image.CreateImage(syncPrivateCardOutVar.urlBarCodeImage);
                        long? cardBarCodeImageId = null;
                        if (cardBarCodeImage != null)
                        {
                            cardBarCodeImageId = cardBarCodeImage.Id;
                        }
                        SolvaNor.Card card = CreateOrUpdatePrivateCardObjectFromSyncPrivateCardOut(new SolvaNor.Card(),
                                                                                                               syncPrivateCardOutVar,
                                                                                                               cardBarCodeImageId);
                        SolvaNor.Card.CreateCard(card);

                        // insert loyalty
                        SolvaNor.Image newLoyaltyImage = SolvaNor.Image.CreateImage(syncPrivateCardOutVar.imageUrl);
                        long? newLoyaltyImageId = null;
                        if (newLoyaltyImage != null)
                        {
                            newLoyaltyImageId = newLoyaltyImage.Id;
                        }
                        SolvaNor.NewLoyalty newLoyaltyObject = CreateOrUpdateNewLoyaltyObjectFromSyncPrivateCardOut (new SolvaNor.NewLoyalty(),
                                                                                                                               syncPrivateCardOutVar,
                                                                                                                               newLoyaltyImageId);

                        SolvaNor.NewLoyalty.CreateNewLoyalty(newLoyaltyObject);
                    }
                    else
                    {
                        CreateNewCardErrorInformationMessage(syncPrivateCardOutVar.errorMessage, syncPrivateCardOutVar.cardId);
                    }
                }
            }
        }

        /// <summary>
        /// Fills a card from a private card response, setting the public-only fields to fixed
        /// values and keeping the link to the new loyalty record through cardNewLoyaltyId; returns
        /// null when either argument is null.
        /// </summary>
        private static SolvaNor.Card CreateOrUpdatePrivateCardObjectFromSyncPrivateCardOut(SolvaNor.Card card,
                                                                                                       syncPrivateCardOut syncPrivateCardOutVar,
                                                                                                       long? barCodeImageId)
        {
            if (syncPrivateCardOutVar != null && card != null)
            {
                card.cardId = syncPrivateCardOutVar.cardId;
                card.cardNewLoyaltyId = syncPrivateCardOutVar.newLoyaltyId;
                card.cardNumber = syncPrivateCardOutVar.cardNumber;
                // Override variables not used for private cards
                card.cardSecondName = null;
                card.cardReadOnly = false;
                card.cardSharedCard = false;
                card.cardSharingCard = false;
                card.cardUpdate = false;
                // Null't the cardCarddefinitionId - foreign key to non-existing CardDefinition
                card.cardCarddefinitionId = null;
                card.cardUpdateDate = null;
                card.cardUserId = syncPrivateCardOutVar.userdId;
                card.cardBarCodeImage = barCodeImageId;
                card.cardBarcodeNumber = syncPrivateCardOutVar.barcodeNumber;
                card.cardHasBarcodeNumber = syncPrivateCardOutVar.hasBarcodeNumber;
                
                // Unlike the public mapping, which checks the barcode URL, this sets the
                // barcode-correct flag only when a barcode image id was obtained; otherwise the
                // existing value stays.
                if (card.cardBarCodeImage.HasValue)
                {
                    card.cardIsBarcodeNumberCorrect = true;
                }

                return card;
            }
            return null;
        }

        /// <summary>
        /// Copies the loyalty details from the private card response onto the record, whose id is
        /// the response's newLoyaltyId; returns null when either argument is null.
        /// </summary>
        private static SolvaNor.NewLoyalty CreateOrUpdateNewLoyaltyObjectFromSyncPrivateCardOut(SolvaNor.NewLoyalty newLoyalty,
                                                                                                           syncPrivateCardOut syncPrivateCardOutVar,
                                                                                                           long? newLoyaltyImageId)
        {
            if (syncPrivateCardOutVar != null && newLoyalty != null)
            {
                newLoyalty.carddefinitionabstractId = syncPrivateCardOutVar.newLoyaltyId;
                long? countryId = null;
                // The country id is stored only when countryidSpecified is true; otherwise the
                // record's country id is set to null.
                if (syncPrivateCardOutVar.countryidSpecified)
                {
                    countryId = syncPrivateCardOutVar.countryid;
                }
                newLoyalty.carddefinitionabstractDescription = syncPrivateCardOutVar.description;
                newLoyalty.carddefinitionabstractMerchantName = syncPrivateCardOutVar.merchantName;
                newLoyalty.carddefinitionabstractProgramName = syncPrivateCardOutVar.programName;
                newLoyalty.carddefinitionabstractImage = newLoyaltyImageId;
                newLoyalty.carddefinitionabstractCountryId = countryId;
                newLoyalty.carddefinitionabstractHasBarcodeNumber = syncPrivateCardOutVar.hasBarcodeNumber;

                return newLoyalty;
            }
            return null;
        }
    }
}
