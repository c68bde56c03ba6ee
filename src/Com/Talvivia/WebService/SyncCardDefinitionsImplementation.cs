using System;
using System.Collections.Generic;
using System.Linq;
using SolvaNor;
using SolvaNor.DataAccess;
using Com.Talvivia.Util;

namespace Com.Talvivia.WebService
{
    /// <summary>
    /// Applies the server's card-definition sync result to the local SQLite database and supplies
    /// the id list the server compares against.
    /// </summary>
    public static class SyncCardDefinitionsImplementation
	{

        #region SyncAppService

        /// <summary>
        /// This method returns a long array with the ids of all the active card definitios
        /// </summary>
        /// <returns></returns>
        public static long[] CreateCardDefinitionsIdList()
		{
			// Any failure, including a failed query, yields null rather than an empty array, so
			// callers must treat null as "no list available".
			try
			{
				// Get all active card
                return SolvaNor.CardDefinition.GetAllCardDefinitionRecordsIDsForUsersSelectedCountry();
			}
			catch(Exception ex)
			{
				return null;
			}
		}

        /// <summary>
        /// This method takes the object returned by the webservice and updates the DB with any
        /// new, updated or removed card definition.  Returns true if the server finished successfully.
        /// This simply fixes the local database with any fix done in the server database.
        /// </summary>
        /// <param name="cardDefinitionSyncVar"></param>
        /// <returns></returns>
        public static bool SyncLocalDBCardDefinitionTable(cardDefinitionSync cardDefinitionSyncVar)
		{

			// Removal runs before insertion and update, so an id that is both removed and re-sent
			// ends up present again.
			try
			{
				// A null sync object is treated as nothing to do and still reports success.
				if(cardDefinitionSyncVar != null)
				{
					// First we remove any card definition from the local db which is flagged to be removed from server DB.
                    RemoveCardDefinitions(cardDefinitionSyncVar.removeCardDefinition);

					// Secondly we add any new card definition.
                    InsertNewCardDefinition(cardDefinitionSyncVar.newCardDefinition);

					// Thirdly we update the card definitions to reflect any fix made on the server DB.
                    UpdateCardDefinitions(cardDefinitionSyncVar.updateCardDefinition);

				}

				// SyncApp server response finished successfully.
				return true;
			}
			catch(Exception ex)
			{
				
				// A failure part way through returns false, but the steps already persisted are
				// not rolled back.
				return false;
			}
		}
        


		/// <summary>
		/// Inserts any new card definition in the array.
		/// </summary>
		/// <param name="newCardDefinitions"></param>
		private static void InsertNewCardDefinition(syncCardDefinition[] newCardDefinitions)
        {
            if (newCardDefinitions != null)
            {
                // Create all the new card definitions.
                List<IOrmEntity> cardDefinitionCategoryList = new List<IOrmEntity>();
                // The image list and the definition list grow in the same order, one entry per
                // incoming definition, so index i of one matches index i of the other.
                List<Image> cardDefinitionImageList = new List<Image>(newCardDefinitions.Length);
                List<CardDefinition> newCardDefinitionList = new List<CardDefinition>(newCardDefinitions.Length);

                foreach (syncCardDefinition syncCardDefinitionVar in newCardDefinitions)
                {
                    // Category and field-definition rows share one list because both are persisted
                    // through the same IOrmEntity array call.
                    cardDefinitionCategoryList.AddRange(CardDefinitionCategory.CreateCardDefinitionCategoriesNonPersist(syncCardDefinitionVar.id, syncCardDefinitionVar.categories));
                    cardDefinitionCategoryList.AddRange(CardDefinitionFieldDefinition.CreateCardDefinitionFieldDefinitionNonPersist(syncCardDefinitionVar.id, syncCardDefinitionVar.fieldDefinitionId));

                    cardDefinitionImageList.Add(Image.CreateImageNonPersist(syncCardDefinitionVar.imageUrl));

                    newCardDefinitionList.Add(new CardDefinition(syncCardDefinitionVar.id, syncCardDefinitionVar.programName, syncCardDefinitionVar.description, syncCardDefinitionVar.countryId, syncCardDefinitionVar.descriptionLink, null, syncCardDefinitionVar.merchantName, syncCardDefinitionVar.talvivia, syncCardDefinitionVar.extraInfo, syncCardDefinitionVar.keywords, syncCardDefinitionVar.ranking, syncCardDefinitionVar.hideNumber, syncCardDefinitionVar.hideExpirationDate, syncCardDefinitionVar.hidden, syncCardDefinitionVar.hasBarcodeNumber));
                }

                // Save the new images to the db.
                SolvaNor.OrmController db = SolvaNor.DataAccess.Util.GetSingletonDataBase();
                db.Persist(cardDefinitionCategoryList.ToArray());
                Image[] cardImageArray = cardDefinitionImageList.ToArray();
                // Images are persisted before the definitions so that each image has its Id when
                // it is copied onto the matching definition below.
                db.Persist(cardImageArray);

                // Save the new card definitions to the db.
                CardDefinition[] newCardDefinitionArray = newCardDefinitionList.ToArray();
                // This relies on the image array and the definition array having the same length
                // and order; a missing image would shift or break the pairing.
                for (int i = 0; i < newCardDefinitionArray.Length; i++)
                {
                    newCardDefinitionArray[i].carddefinitionabstractImage = cardImageArray[i].Id;
                }

                db.Persist(newCardDefinitionArray);
            }
        }
		
		/// <summary>
		/// Method which updates the card definitions based on any fixed information in the server db.
		/// </summary>
		/// <param name="updateCardDefinitions"></param>
		private static void UpdateCardDefinitions(syncCardDefinition[] updateCardDefinitions)
        {
            // A null array skips the update, but an empty array still runs through the removal and
            // update calls with empty arrays.
            if (updateCardDefinitions != null)
            {
                // Create a hashtable must contains of ids and updatedcarddefinitions,
                // needed to check if a updated carddef was already in the db or not.
                // Updated card definitions are considered new card definitions in logic side, so we
                // must check if the client already have this data in his db or not.
                Dictionary<long, CardDefinition> foundUpdateCardDefinitionsInDBHashTable = null;

                // Create a list of the already updated items to perform the database update once.
                List<IOrmEntity> updatedObjectsList = new List<IOrmEntity>(updateCardDefinitions.Length);
                // Definitions and images are added in pairs inside the same branch, which keeps
                // index j of both lists aligned for the Id copy below.
                List<CardDefinition> updatedCardDefinitionList = new List<CardDefinition>(updateCardDefinitions.Length);
                List<Image> updatedImageList = new List<Image>(updateCardDefinitions.Length);

                // Create lists with the carddef and carddicid so we can remove previous date from the BD.
                Nullable<long>[] updatedCardDefinitionIDArray = new Nullable<long>[updateCardDefinitions.Length];
                Nullable<long>[] updatedCardDefinitionIDArrayForFieldDefinitions = new Nullable<long>[updateCardDefinitions.Length];

                // Get all id's from the updateCardDefintions array and create a temporary array out of it.
                long[] idArray = new long[updateCardDefinitions.Length];

                int i = 0;
                foreach (syncCardDefinition syncCardDefinitionVar in updateCardDefinitions)
                {
                    idArray[i] = syncCardDefinitionVar.id;
                    i++;
                }

                // Get all card definitions from the BD which match the ids from the idArray.
                CardDefinition[] foundUpdateCardDefinitionsInDB = CardDefinition.GetCardDefinitionsById(idArray);

                // Re-create a hashtable from the array.
                if (foundUpdateCardDefinitionsInDB != null)
                {
                    // Add throws if the query returns two rows with the same
                    // carddefinitionabstractId, which aborts the whole sync.
                    foundUpdateCardDefinitionsInDBHashTable = new Dictionary<long, CardDefinition>(foundUpdateCardDefinitionsInDB.Length);

                    foreach (CardDefinition cardDefinition in foundUpdateCardDefinitionsInDB)
                    {
                        foundUpdateCardDefinitionsInDBHashTable.Add(cardDefinition.carddefinitionabstractId, cardDefinition);
                    }
                }

                int storeCount = 0;
                foreach (syncCardDefinition syncCardDefinitionVar in updateCardDefinitions)
                {
                    updatedCardDefinitionIDArray[storeCount] = syncCardDefinitionVar.id;

                    // Create first the carddefinitioncategory and the carddefinitionfieldDefinition, since these last are not cached.
                    updatedObjectsList.AddRange(CardDefinitionCategory.CreateCardDefinitionCategoriesNonPersist(syncCardDefinitionVar.id, syncCardDefinitionVar.categories));

                    updatedCardDefinitionIDArrayForFieldDefinitions[storeCount] = syncCardDefinitionVar.id;

                    updatedObjectsList.AddRange(CardDefinitionFieldDefinition.CreateCardDefinitionFieldDefinitionNonPersist(syncCardDefinitionVar.id, syncCardDefinitionVar.fieldDefinitionId));

                    // Now we verify if the card definition already exists in our BD.  This is necessary since the
                    // updated carddefinitions are sent like new card definitions from the webservice.
                    CardDefinition cardDefinitionVar = null;

                    // An id the server sends as updated but that is not stored locally is created
                    // here instead, so updates also behave as inserts.
                    if ((foundUpdateCardDefinitionsInDBHashTable != null) && (foundUpdateCardDefinitionsInDBHashTable.ContainsKey(syncCardDefinitionVar.id)))
                    {
                        cardDefinitionVar = foundUpdateCardDefinitionsInDBHashTable[syncCardDefinitionVar.id];
                    }
                    else
                    {
                        cardDefinitionVar = new CardDefinition();

                        cardDefinitionVar.carddefinitionabstractId = syncCardDefinitionVar.id;
                    }


                    // This check is always true, because both branches above assign an instance.
                    if (cardDefinitionVar != null)
                    {
                        updatedImageList.Add(CardDefinitionAbstract.UpdateOrCreateCardDefinitionAbstractImageNonPersist(cardDefinitionVar, syncCardDefinitionVar.imageUrl));
                        cardDefinitionVar.carddefinitionabstractDescription = syncCardDefinitionVar.description;
                        cardDefinitionVar.carddefinitionDescriptionLink = syncCardDefinitionVar.descriptionLink;
                        cardDefinitionVar.carddefinitionabstractCountryId = syncCardDefinitionVar.countryId;
                        cardDefinitionVar.carddefinitionExtraInfo = syncCardDefinitionVar.extraInfo;
                        cardDefinitionVar.carddefinitionHideExpirationDate = syncCardDefinitionVar.hideExpirationDate;
                        cardDefinitionVar.carddefinitionHideNumber = syncCardDefinitionVar.hideNumber;
                        // The old image reference is cleared and then set again from the refreshed
                        // image's Id after the images are saved.
                        cardDefinitionVar.carddefinitionabstractImage = null;
                        cardDefinitionVar.carddefinitionIsTalvivia = syncCardDefinitionVar.talvivia;
                        cardDefinitionVar.carddefinitionKeywords = syncCardDefinitionVar.keywords;
                        cardDefinitionVar.carddefinitionabstractMerchantName = syncCardDefinitionVar.merchantName;
                        cardDefinitionVar.carddefinitionabstractProgramName = syncCardDefinitionVar.programName;
                        cardDefinitionVar.carddefinitionIsHidden = syncCardDefinitionVar.hidden;
                        cardDefinitionVar.carddefinitionabstractHasBarcodeNumber = syncCardDefinitionVar.hasBarcodeNumber;

                        updatedCardDefinitionList.Add(cardDefinitionVar);
                    }

                    storeCount++;
                }

                // Remove carddefintioncategory based on carddefinition.
                CardDefinitionCategory.RemoveCardDefinitionCategoryByCardDefinitions(updatedCardDefinitionIDArray);

                // Remove carddefintionfielddefinition based on carddefinition.
                CardDefinitionFieldDefinition.RemoveCardDefinitionFieldDefinitionsByCardDefinitions(updatedCardDefinitionIDArrayForFieldDefinitions);

                // Perform the actual update of the card definitions.
                SolvaNor.OrmController db = SolvaNor.DataAccess.Util.GetSingletonDataBase();
                // The child rows for these ids were deleted just above, so this writes the fresh
                // category and field-definition rows from the server.
                db.Update(updatedObjectsList.ToArray());
                Image[] updatedImageArray = updatedImageList.ToArray();
                db.Update(updatedImageArray);

                // Save the new card definitions to the db.
                CardDefinition[] updatedCardDefinitionArray = updatedCardDefinitionList.ToArray();
                // This assumes the update call gives every image an Id; a null Id leaves the
                // definition with no image.
                for (int j = 0; j < updatedCardDefinitionArray.Length; j++)
                {
                    updatedCardDefinitionArray[j].carddefinitionabstractImage = updatedImageArray[j].Id;
                }
                db.Update(updatedCardDefinitionArray);

            }
        }

		
		
		/// <summary>
		/// This method removes card definitions from the database based on an array.
		/// </summary>
		/// <param name="removeCardDefinitions"></param>
		private static void RemoveCardDefinitions(Nullable<long>[] removeCardDefinitions)
        {
            // An empty array returns early, which skips every delete below.
            if ((removeCardDefinitions != null) && (removeCardDefinitions.Length > 0))
            {
                // Get all the cardIds for a cardDefinition and remove the field contents for those cardIds.
                Nullable<long>[] cardArray = SolvaNor.Card.GetAllCardRecordsIDsByCardDefinitions(removeCardDefinitions);
                // Dependents are removed before their parents: field contents and messages first,
                // then cards, images and child rows, and the definition last.
                FieldContent.RemoveFieldContentsByCards(cardArray);

                // Remove any information message which belongs to a cardnumber being deleted.
                SolvaNor.InformationMessage.RemoveInformationMessagesByObjectsAndView(cardArray, GlobalApplicationConstants.InformationMessageCardViewID);

                // Remove all the cards with the specified card definition ids.
                Card.RemoveCardByCardDefinitions(removeCardDefinitions);

                // Remove all images from DB.
                Nullable<long>[] imageArray = CardDefinition.GetAllImageRecordsIDsByCardDefinitions(removeCardDefinitions);
                // The image ids are read before the definitions are deleted, because the lookup
                // goes through the definition rows.
                Image.RemoveImages(imageArray);
                
                // Remove Card Definition Field Definitions all card definitions which are supposed to be removed from the db.
                CardDefinitionFieldDefinition.RemoveCardDefinitionFieldDefinitionsByCardDefinitions(removeCardDefinitions);

                // Remove Card Definition Categories all card definitions which are supposed to be removed from the db.
                CardDefinitionCategory.RemoveCardDefinitionCategoryByCardDefinitions(removeCardDefinitions);

                // Remove card definition based on the id array, if it is empty card definition is not removed.
                CardDefinition.RemoveCardDefinitions(removeCardDefinitions);
            }
        }		

        #endregion SyncAppService

    }
}
