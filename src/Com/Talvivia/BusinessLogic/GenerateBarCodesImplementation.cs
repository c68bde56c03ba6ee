/*
 * Gathers trial-mode cards into the parallel arrays of a barcode request, saves returned barcode
 * image URLs onto stored cards, and asks a barcode web service for one card's barcode. The request
 * is sent asynchronously, and the service object is passed as the async state so the callback can
 * end the call. The callback reports its outcome through SendServerResponse from
 * GenericImplementation. It reports success with a BarcodeResponse only when the reply's arrays
 * line up; a malformed reply or any exception reports false with a null payload.
 */
using System;
using System.Collections.Generic;
using SolvaNor;
using SolvaNor.DataAccess;
using Com.Talvivia.WebService;
using Com.Talvivia.Util;

namespace Com.Talvivia.BusinessLogic
{
    public class GenerateBarCodesImplementation : GenericImplementation
    {

        #region Barcode

        /// <summary>
        /// Returns all cards which has no barcode in the DB and are in the trial mode.
        /// </summary>
        /// <returns></returns>
        public static GenerateBarcodeIn GetAllCardsInformationInTrialModeToGenerateBarcode()
        {
			// Stays null when the card list is null or empty, so callers get null rather than a
			// request with empty arrays.
			GenerateBarcodeIn generateBarcodeIn = null;
			List<Card> trialModeCardList = Card.GetAllCardRecordsInTrialModeWithNumber();
			if(trialModeCardList != null && trialModeCardList.Count > 0)
			{
				// The arrays are sized to every card; cards without a definition id are
				// skipped and the arrays are cut to the cards kept.
				long[] cardDefinitionIdArray = new long[trialModeCardList.Count];
				long[] cardIdArray = new long[trialModeCardList.Count];
				string[] cardNumberArray = new string[trialModeCardList.Count];
				// count is both the next write index and the number of cards kept. For example,
				// with three cards where the second has no definition id, count ends at 2 and
				// index 1 holds the third card. The same index always refers to the same card in
				// all three arrays.
				int count = 0;
				
				foreach(Card cardVar in trialModeCardList)
				{
					if(cardVar.cardCarddefinitionId != null)
					{
					    cardDefinitionIdArray[count] = cardVar.cardCarddefinitionId.Value;
					    cardIdArray[count] = cardVar.cardId;
					    cardNumberArray[count] = cardVar.cardNumber;
					    count++;
					}
				}
				// Array.Resize copies the first count elements into arrays of exactly that length,
				// so unused trailing slots are not sent.
				Array.Resize(ref cardDefinitionIdArray, count);
				Array.Resize(ref cardIdArray, count);
				Array.Resize(ref cardNumberArray, count);

				generateBarcodeIn = new GenerateBarcodeIn(cardDefinitionIdArray, cardIdArray, cardNumberArray);
			}
			
			return generateBarcodeIn;
        }
		
		
		/// <summary>
		/// Set's the cards bar code image.
		/// </summary>		
		public static void SetCardsBarCodeImage(Nullable<long>[] cardIds, string[] imageUrls)
        {
            // Confirm array is valid.
            if ((cardIds != null) && (imageUrls != null) && (cardIds.Length == imageUrls.Length))
            {
                // Set the bar code image for a card.
                for (int i = 0; i < cardIds.Length; i++)
                {
                    // Entry i of cardIds pairs with entry i of imageUrls. The guard above skips
                    // all work when either array is null or their lengths differ.
                    Nullable<long> cardIdVar = cardIds[i];

                    // A null id is skipped, and its matching URL is ignored.
                    if (cardIdVar != null)
                    {
                        Card cardVar = Card.GetCardById(cardIdVar.Value);

                        // The card's barcode image field is set from the URL before the card is
                        // persisted, so the update that follows stores it.
                        cardVar.cardBarCodeImage = Card.UpdateBarCodeImage(cardVar, imageUrls[i]);

                        Card.UpdateCard(cardVar, false, false);
                    }
                }
            }
        }
		
        /// <summary>
        /// Builds a single-card request: each array has one element, and the dpi comes from
        /// application constants.
        /// </summary>
        public void GetBarcodeFromCardDefinition(long cardDefinitionId, long cardId, string number)
        {
            BarcodeGenerator_v2 service = new BarcodeGenerator_v2();
            service.EnableDecompression = true;
            service.Timeout = GlobalApplicationConstants.WebservicesTimeout;

			generate request = new generate();
			request.dpi = GlobalApplicationConstants.BarCodeImagesDPI;
            request.cardDefinition =  new long[] { cardDefinitionId };
            request.cardId = new long[] { cardId };
            request.number = new string[] { number };

            // The internet-activity indicator started here is stopped as the first step of the
            // callback, whatever the outcome.
            Reachability.StartInternetActivity();
            // Passing the service as the async state is what lets the callback cast it back and
            // call Endgenerate.
            service.Begingenerate(request, GetBarcodeFromCardDefinitionCallBack, service);
            request = null;
            service.Dispose();
            service = null;
        }

        private void GetBarcodeFromCardDefinitionCallBack(IAsyncResult iar)
        {
            Reachability.StopInternetActivity();
            BarcodeGenerator_v2 service = null;
            generateResponse response = null;
            try
            { 
                service = (BarcodeGenerator_v2)iar.AsyncState;
                response = service.Endgenerate(iar);
                if ((response != null) && (response.Result != null))
                {
                    // Success requires a non-empty cardId array, with imageUrl and hasBarcode
                    // arrays of the same length. Only index 0 is read, since the request carried
                    // one card.
                    if ((response.Result.cardId != null) && (response.Result.cardId.Length > 0) && (response.Result.imageUrl != null) && (response.Result.cardId.Length == response.Result.imageUrl.Length) && (response.Result.hasBarcode != null) && (response.Result.cardId.Length == response.Result.hasBarcode.Length))
                    {
                        BarcodeResponse br = new BarcodeResponse(response.Result.imageUrl[0], response.Result.hasBarcode[0]);
                        SendServerResponse(null, null, true, br);
                    }
                    else
                    {
                        SendServerResponse(null, null, false, null);
                    }
                }
                else
                {
                    SendServerResponse(null, null, false, null);
                }
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                // Each exception branch reports false with a null payload, so the receiver cannot
                // tell a SOAP fault from a network or other error.
                SendServerResponse(null, null, false, null);
            }
            catch (System.Net.WebException webEx)
            {
                SendServerResponse(null, null, false, null);
            }
            catch (Exception ex)
            {
                SendServerResponse(null, null, false, null);
            }
            finally
            {
                // Disposes the service instance taken from the async state once the response or
                // error has been handled.
                if (service != null)
                {
                    service.Dispose();
                    service = null;
                }
                response = null;
            }
        }

        #endregion Barcode
        #region DTO classes
        /// <summary>
        /// Read-only result of a barcode request: the first image URL and its has-barcode flag,
        /// which may be null.
        /// </summary>
        public class BarcodeResponse
        {
            private Nullable<bool> hasBarcode = null;
            private string imageUrl;
            public Nullable<bool> HasBarcode { get { return this.hasBarcode; } }
            public string ImageUrl { get { return this.imageUrl; } }
            public BarcodeResponse(string imageUrl, Nullable<bool> hasBarcode)
            {
                this.imageUrl = imageUrl;
                this.hasBarcode = hasBarcode;
            }

        }
        /// <summary>
        /// Holds the three index-aligned arrays built for trial-mode cards; entry i of each belongs
        /// to the same card.
        /// </summary>
        public class GenerateBarcodeIn
        {
            private long[] cardDefinition;
            private long[] cardId;
            private string[] number;
            public GenerateBarcodeIn(long[] cardDefinition, long[] cardId, string[] number)
            {
                this.cardDefinition = cardDefinition;
                this.cardId = cardId;
                this.number = number;
            }
            public long[] CardDefinition { get { return this.cardDefinition; } }
            public long[] CardId { get { return this.cardId; } }
            public string[] Number { get { return this.number; } }
        }
        #endregion DTO classes
    }
}
