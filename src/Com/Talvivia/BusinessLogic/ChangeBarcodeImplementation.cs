/*
 * Drives the two asynchronous calls of the change-barcode web service and reports each outcome
 * through the inherited ServerResponse event. GetValidBarcodesForNumber asks which barcode types
 * can encode a number for a card. SetBarcodeForCard asks the server to set a type and dpi and
 * returns an image url. Each request carries the singleton header and turns on the shared
 * network-activity indicator. The matching callback turns the indicator off, ends the call through
 * the proxy passed as async state, and handles the update-required flag. It then sends a title,
 * description, result and payload. The card field links SetBarcodeForCard to its callback.
 */
using System;
using System.Web.Services.Protocols;
using Com.Talvivia.Util;
using Com.Talvivia.WebService;
using Com.Talvivia.Localization;
using SolvaNor;
using System.Net;

namespace Com.Talvivia.BusinessLogic
{
    public class ChangeBarcodeImplementation : GenericImplementation
    {
        /// <summary>
        /// Set by SetBarcodeForCard and read when its callback arrives. A second call made before
        /// the first callback replaces it.
        /// </summary>
        private Card card;

        public void GetValidBarcodesForNumber(string barCodeNumber,long cardId)
        {
            WebService.ChangeBarcode_v2 ws = new Com.Talvivia.WebService.ChangeBarcode_v2();
            ws.EnableDecompression = true;
            ws.Timeout = GlobalApplicationConstants.WebservicesTimeout;
            getValidBarcodesForNumber getValidBarcodesForNumber = new getValidBarcodesForNumber();
            getValidBarcodesForNumber.header = WebService.Util.GetSingletonHeader();
            getValidBarcodesForNumber.number = barCodeNumber;
            getValidBarcodesForNumber.card = cardId;
            // Balanced by StopInternetActivity as the first step of the callback, which runs
            // whatever the outcome.
            Reachability.StartInternetActivity();
            // The proxy is passed as async state so the callback can recover it and call
            // EndgetValidBarcodesForNumber on the same instance.
            ws.BegingetValidBarcodesForNumber(getValidBarcodesForNumber, new AsyncCallback(GetValidBarCodesForNumberCallBack), ws);
            getValidBarcodesForNumber = null;
            ws.Dispose();
            ws = null;
        }

        private void GetValidBarCodesForNumberCallBack(IAsyncResult iar)
        {
            Reachability.StopInternetActivity();
            // The localized default title is used for errors and whenever the server sends an
            // empty title.
            string title = Localize.LocalizeString("com.talvivia.Card.ChangeBarCodeConfirmation.Title.STRING");
            WebService.ChangeBarcode_v2 ws = null;
            getValidBarcodesForNumberResponse getValidBarcodesForNumberResponse = null;
           
            try
            {
                ws = (WebService.ChangeBarcode_v2)iar.AsyncState;
                getValidBarcodesForNumberResponse = ws.EndgetValidBarcodesForNumber(iar);
        
                // When the server demands an app update, UpdateIsRequired sends its own response
                // and the normal response is skipped. The finally block still disposes the proxy.
                if (getValidBarcodesForNumberResponse.Result.common.updateRequired)
                {
                    UpdateIsRequired();
                    return;
                }
               
                if (!string.IsNullOrEmpty(getValidBarcodesForNumberResponse.Result.common.title))
                {
                    title = getValidBarcodesForNumberResponse.Result.common.title;
                }

                // The payload passed with the event is the array of barcode types the server
                // accepts for the number.
                SendServerResponse(title, getValidBarcodesForNumberResponse.Result.common.description, getValidBarcodesForNumberResponse.Result.common.operationResult, getValidBarcodesForNumberResponse.Result.validBarcodeTypes);
            }
            catch (SoapException e)
            {
                SendServerResponse(title, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
            }
            catch (WebException e)
            {
                // Network-level failures get a separate server-down title and description. SOAP
                // faults and any other exception share the generic unexpected-error message under
                // the current title.
                SendServerResponse(Localize.LocalizeString("com.talvivia.ServerIsDown.Title.STRING"), Localize.LocalizeString("com.talvivia.ServerIsDown.Description.STRING"), false);
            }
            catch (Exception e)
            {
                SendServerResponse(title, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
            }
            finally
            {
                if (ws != null)
                {
                    ws.Dispose();
                    ws = null;
                }
                getValidBarcodesForNumberResponse = null;
            }
        }

        public void SetBarcodeForCard(Card card, syncableBarcodeType type,int dpi, string barcodeNumber)
        {
            this.card = card;
            WebService.ChangeBarcode_v2 ws = new Com.Talvivia.WebService.ChangeBarcode_v2();
            ws.EnableDecompression = true;
            ws.Timeout = GlobalApplicationConstants.WebservicesTimeout;
            setBarcodeForCard setBarcodeForCard = new setBarcodeForCard();
            setBarcodeForCard.header = WebService.Util.GetSingletonHeader();
            setBarcodeForCard.number = barcodeNumber;
            setBarcodeForCard.dpi = dpi;
            setBarcodeForCard.card = this.card.cardId;
            // XmlSerializer writes barcodeType only when this companion flag is true, so the
            // chosen type reaches the server even if it is the first enum value.
            setBarcodeForCard.barcodeTypeSpecified = true;
            setBarcodeForCard.barcodeType = type;
            Reachability.StartInternetActivity();
            ws.BeginsetBarcodeForCard(setBarcodeForCard, new AsyncCallback(SetBarcodeForCardCallBack), ws);
            setBarcodeForCard = null;
            ws.Dispose();
            ws = null;
        }

        private void SetBarcodeForCardCallBack(IAsyncResult iar)
        {
            Reachability.StopInternetActivity();
            string title = Localize.LocalizeString("com.talvivia.Card.ChangeBarCodeConfirmation.Title.STRING");
            WebService.ChangeBarcode_v2 ws = null;
            setBarcodeForCardResponse setBarcodeForCardResponse = null;
           
            try
            {
                ws = (WebService.ChangeBarcode_v2)iar.AsyncState;
                setBarcodeForCardResponse = ws.EndsetBarcodeForCard(iar);
        
                if (setBarcodeForCardResponse.Result.common.updateRequired)
                {
                    UpdateIsRequired();
                    return;
                }
               
                if (!string.IsNullOrEmpty(setBarcodeForCardResponse.Result.common.title))
                {
                    title = setBarcodeForCardResponse.Result.common.title;
                }

                string description = setBarcodeForCardResponse.Result.common.description;
                bool result = setBarcodeForCardResponse.Result.common.operationResult;

                bool hasRemovedPreviousTempImage = false;

                // A non-empty url carries the new barcode image. Any temporary image id still on
                // the card is removed from the image cache before the card is pointed at the url.
                if (!string.IsNullOrEmpty(setBarcodeForCardResponse.Result.url))
                {
                    if (card.cardBarCodeImage != null)
                    {
                        hasRemovedPreviousTempImage = true;
                        // cardBarCodeImage is nullable and was checked just above, so the cast to
                        // long reads its value.
                        ImageCacheManagerAbstract.RemoveTemporaryImage((long)card.cardBarCodeImage);
                    }
                        
                    card.UpdateBarCodeImage(setBarcodeForCardResponse.Result.url);
                }
                else if (result)
                {
                    // No URL on a success: the number can't be encoded in that barcode type.
                    description = Localize.LocalizeString("com.talvivia.Card.InvalidNumberForBarcode.STRING");
                    result = false;
                }

                // The payload is the boxed hasRemovedPreviousTempImage flag. For example, a
                // success with no url reports false, the invalid-number message and a false flag.
                SendServerResponse(title, description, result, hasRemovedPreviousTempImage);
            }
            catch (SoapException e)
            {
                SendServerResponse(title, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
            }
            catch (WebException e)
            {
                SendServerResponse(Localize.LocalizeString("com.talvivia.ServerIsDown.Title.STRING"), Localize.LocalizeString("com.talvivia.ServerIsDown.Description.STRING"), false);
            }
            catch (Exception e)
            {
                SendServerResponse(title, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
            }
            finally
            {
                if (ws != null)
                {
                    ws.Dispose();
                    ws = null;
                }
                setBarcodeForCardResponse = null;
            }
        }
    }
}
