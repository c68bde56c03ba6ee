using System.Collections.Generic;
using System.Linq;
using SolvaNor;
using Com.Talvivia.Localization;
using SolvaNor.DataAccess;
using Com.Talvivia.Util;

namespace Com.Talvivia.BusinessLogic
{
    public static class CardViewImplementation
    {
        /// <summary>
        /// Builds the detail rows shown for a card: number, then expiration date unless hidden,
        /// then barcode number if needed, then one row per field definition.
        /// </summary>
        public static List<CardDetail> CreateCardDetails(Card card, CardDefinitionAbstract cardDefinition, bool isNewCardDetached)
        {
            //Make array of card details:
            List<string> cardDetailGroups = new List<string>();
            cardDetailGroups.Add(Localize.LocalizeString("com.talvivia.CardNumber.STRING"));
            cardDetailGroups.Add(Localize.LocalizeString("com.talvivia.ExpirationDate.STRING"));

            List<CardDetail> arrayOfCardDetails = new List<CardDetail>();

            //Add expiration and cardNumber to array:
            arrayOfCardDetails.Add(new CardDetail(cardDetailGroups[0], card.cardNumber, CardDetail.DetailTypes.NUMERIC, card, cardDefinition, CardDetail.SpecialDetailType.CARD_NUMBER));
            if (!cardDefinition.HideExpirationDate)
            {
                string expirationDateString = null;

                if (card.cardExpirationDate != null)
                {
                    expirationDateString = card.cardExpirationDate.Value.ToShortDateString();
                }

                arrayOfCardDetails.Add(new CardDetail(cardDetailGroups[1], expirationDateString, CardDetail.DetailTypes.DATE, card, cardDefinition, CardDetail.SpecialDetailType.EXPIRATION_DATE));
            }

            // Either the card or its definition can require a barcode number row; index 2 is valid
            // because it is added just before.
            if ((card.cardHasBarcodeNumber == true) || (cardDefinition.carddefinitionabstractHasBarcodeNumber == true))
            {
                cardDetailGroups.Add(Localize.LocalizeString("com.talvivia.BarcodeNumber.STRING"));
                arrayOfCardDetails.Add(new CardDetail(cardDetailGroups[2], card.cardBarcodeNumber, CardDetail.DetailTypes.NUMERIC, card, cardDefinition, CardDetail.SpecialDetailType.BARCODE_NUMBER));
            }

            //find the fieldDefinition for this cardDefinition:
            List<FieldDefinition> fieldDefinitions = cardDefinition.GetCardDefinitionFieldDefinitions();

            //for each fieldDefinition foundt:
            foreach (FieldDefinition fieldDefinition in fieldDefinitions)
            {
                FieldContent fieldContent = null;
                //If there if a card for this card definition, we try to find a fieldcontent.
                bool isNewContentDefined = false;
                // A detached new card has no stored field contents, so the lookup is skipped and
                // every field gets a fresh blank content.
                if (isNewCardDetached == false)
                {
                    fieldContent = FieldContent.GetFieldContentFromCardFieldDefinition(fieldDefinition, card);
                }

                //If not:
                if (fieldContent == null)
                {
                    //create fieldContent
                    fieldContent = new FieldContent();
                    // New unsaved contents get ids from the negative counter so they cannot
                    // collide with positive database ids.
                    fieldContent.fieldcontentId = NegativeIndexCounter.CurrentIndex();
                    fieldContent.fieldcontentFieldDefinitionId = fieldDefinition.fielddefinitionId;
                    fieldContent.fieldcontentCardId = null;

                    if (isNewCardDetached)
                    {
                        fieldContent.fieldcontentCardId = card.cardId;
                    }

                    fieldContent.fieldcontentContentString = "";
                    fieldContent.fieldcontentUpdate = false;
                    fieldContent.fieldcontentUpdateDate = null;

                    User user = User.GetActiveUser();

                    // -1 marks content created while no user is active.
                    long userIdTemp = -1;

                    if (user != null)
                    {
                        userIdTemp = user.Id;
                    }

                    fieldContent.fieldcontentUserId = userIdTemp;

                    isNewContentDefined = true;
                }

                arrayOfCardDetails.Add(new CardDetail(fieldDefinition, fieldContent, card, isNewContentDefined));
            }

            return arrayOfCardDetails;
        }

		/// <summary>
        /// Method to obtain the new card with information after performing the sync (must be called after the sync).
		/// After the sync app service there are cases when the ids of the cards or card definitions change,
		/// so it is necessary to get the new ones. These new ids are present in the hashTableWithChangedContentIds
		/// </summary>
		/// <param name="currentCard">current card with ids before the sync takes place</param>
		/// <param name="hashTableWithChangedCardsIds">hashTable with the ids of the cards that have been changed, the info cames from the handlers</param>		
        /// <returns>>the card from the database with new info</returns>
        public static Card GetCardAfterSyncAppServerFinished(Card currentCard, Dictionary<long, long> hashTableWithChangedCardsIds)
        {
            long newCardId = currentCard.cardId;

            // With no mapping for this card, its old id is used, which means its id did not change
            // during the sync.
            if (hashTableWithChangedCardsIds != null && hashTableWithChangedCardsIds.ContainsKey(currentCard.cardId))
            {
                newCardId = hashTableWithChangedCardsIds[currentCard.cardId];
            }

            return Card.GetCardById(newCardId);
        }

        /// <summary>
        /// Method to obtain the new carddefinition afther performing the sync app server
        /// After the sync app service there are cases when the ids of the cards or card definitions change,
        /// so it is necessary to get the new ones. This method is getting the new card definition after the sync takes place.
        /// </summary>
        /// <param name="newCard">new card with the news ids</param>        
        /// <returns>The new card definition after performing the sync app server, CardDefinition or NewLoyalty</returns>
        public static CardDefinitionAbstract GetCardDefinitionAfterSyncAppServerFinished(Card newCard)
        {
            CardDefinitionAbstract newCardDefinition = null;

            // The definition id takes precedence; a card with neither id gives null.
            if (newCard.cardCarddefinitionId != null)
            {
                newCardDefinition = CardDefinition.GetCardDefinitionById(newCard.cardCarddefinitionId.Value);
            }
            else if (newCard.cardNewLoyaltyId != null)
            {
                newCardDefinition = NewLoyalty.GetNewLoyaltyById(newCard.cardNewLoyaltyId.Value);
            }

            return newCardDefinition;

        }
    }
}
