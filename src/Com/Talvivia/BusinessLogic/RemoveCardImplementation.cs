/*
 * Removes a card through one of two web calls, removeCard or removeSharesAndCard. Each call is
 * begun asynchronously on a new proxy with the shared header and the card's id, and is finished in
 * its own callback. Each callback stops the activity indicator and ends the call. It deletes the
 * card from local storage through Card.RemoveCard only when the server reports success, then
 * reports a title, a description and a success flag through SendServerResponse. Only RemoveCard's
 * callback checks the update-required flag and passes on the server's cardShared value.
 * Server-down and unexpected failures turn into the same localized messages in both paths.
 */
using System;
using SolvaNor;
using Com.Talvivia.Localization;
using Com.Talvivia.WebService;
using System.Net;
using System.Web.Services.Protocols;
using Com.Talvivia.Util;
using SolvaNor.DataAccess;
namespace Com.Talvivia.BusinessLogic
{
    public class RemoveCardImplementation : GenericImplementation
    {
        /// <summary>
        /// Set by the constructor. Both requests send its cardId, and the callbacks delete this
        /// same object locally on success.
        /// </summary>
        private Card card;

        public RemoveCardImplementation(Card card)
            : base()
        {
            this.card = card;
        }
        public void RemoveCard()
        {
            // - Create the instance of the service object 
            RemoveCardService_v2 service = new RemoveCardService_v2();
            // - Allow the client to automatically decompress the request.
            service.EnableDecompression = true;
            // - Set the Timeout in order to wait the server response
            service.Timeout = GlobalApplicationConstants.WebservicesTimeout;

            // - Invoke the RemoveCard Web Service asynchronously
            removeCard request = new removeCard();
            request.header = Com.Talvivia.WebService.Util.GetSingletonHeader();
            // Only the id goes to the server. The Card object stays in this instance so the
            // callback can delete it locally.
            request.card = this.card.cardId;

            //Start the internet icon on the toolbar
            Reachability.StartInternetActivity();

            AsyncCallback remoteCallBack = new AsyncCallback(RemoveCardCallBack);
            // The proxy is passed as async state so that RemoveCardCallBack can call EndremoveCard
            // on the same instance.
            service.BeginremoveCard(request, remoteCallBack, service);
            request = null;
            service.Dispose();
            service = null;
        }
        /// <summary>
        /// Completion handler for RemoveCard. The indicator stops first, before anything in the try
        /// block can throw.
        /// </summary>
        private void RemoveCardCallBack(IAsyncResult iar)
        {
            Reachability.StopInternetActivity();

            String title = Localize.LocalizeString("com.talvivia.Card.RemoveCard.Title.STRING");
            RemoveCardService_v2 service = null;
            removeCardResponse response = null;
            try
            {
                service = (RemoveCardService_v2)iar.AsyncState;
                response = service.EndremoveCard(iar);

                // - Catch the updateRequired flags 
                if (response.Result.common.updateRequired)
                {
                    // Sets the shared update-required flag, then reports failure with the
                    // update-required texts. The card is not deleted locally on this path, and
                    // false is passed where the normal path passes cardShared.
                    Com.Talvivia.WebService.Util.UpdateRequired = true;
                    SendServerResponse(Localize.LocalizeString("com.talvivia.UpdateRequired.Title.STRING"),
                                                        Localize.LocalizeString("com.talvivia.UpdateRequired.Description.STRING"), false, false);
                }
                else
                {
                    // - Manage the returned values
                    if (!String.IsNullOrEmpty(response.Result.common.title)) title = response.Result.common.title;
                    // The local delete runs only after the server confirms it. A refused or failed
                    // call leaves the local card where it is.
                    if (response.Result.common.operationResult)
                    {
                        //Remove/Unshared the card locally
                        Card.RemoveCard(card);
                    }
                    // The four-argument overload also passes the server's cardShared value along
                    // with the usual title, description and success flag.
                    SendServerResponse(title, response.Result.common.description, response.Result.common.operationResult, response.Result.cardShared);
                }
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                RemoveCardSoapException(e, title);
            }
            catch (System.Net.WebException e)
            {
                // A WebException, from a lost connection or the configured timeout, shows the
                // localized server-down message instead of the removal title.
                this.SendServerResponse(Localize.LocalizeString("com.talvivia.ServerIsDown.Title.STRING"), Localize.LocalizeString("com.talvivia.ServerIsDown.Description.STRING"), false);
            }
            catch (Exception e)
            {
                // Any other exception, including a null Result in the response, is reported as the
                // generic unexpected error.
                RemoveCardGenericException(e, title);
            }
            finally
            {
                //Dispose service
                if (service != null)
                {
                    service.Dispose();
                    service = null;
                }
                response = null;
            }
        }

        #region Handle Exceptions
        /// <summary>
        /// SOAP faults show the generic unexpected-error text under the current title, and the
        /// fault details are dropped.
        /// </summary>
        private void RemoveCardSoapException(SoapException e, String title)
        {
            this.SendServerResponse(title, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
        }
        private void RemoveCardGenericException(Exception e, String title)
        {
            this.SendServerResponse(title, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
        }
        #endregion

        /// <summary>
        /// Same setup as RemoveCard, but it calls removeSharesAndCard with the card's id and
        /// completes in RemoveSharesAndCardCallBack.
        /// </summary>
        public void RemoveSharesAndCard()
        {
            // - Create the instance of the service object 
            RemoveCardService_v2 service = new RemoveCardService_v2();
            // - Allow the client to automatically decompress the request.
            service.EnableDecompression = true;
            // - Set the Timeout in order to wait the server response
            service.Timeout = GlobalApplicationConstants.WebservicesTimeout;

            // - Invoke the RemoveSharesAndCard Web Service asynchronously
            removeSharesAndCard request = new removeSharesAndCard();
            request.header = Com.Talvivia.WebService.Util.GetSingletonHeader();
            request.card = this.card.cardId;

            //Start the internet icon on the toolbar
            Reachability.StartInternetActivity();

            AsyncCallback remoteCallBack = new AsyncCallback(RemoveSharesAndCardCallBack);
            service.BeginremoveSharesAndCard(request, remoteCallBack, service);
            request = null;
            service.Dispose();
            service = null;
        }
        private void RemoveSharesAndCardCallBack(IAsyncResult iar)
        {
            Reachability.StopInternetActivity();

            String title = Localize.LocalizeString("com.talvivia.Card.RemoveCard.Title.STRING");
            RemoveCardService_v2 service = null;
            removeSharesAndCardResponse response = null;
            try
            {
                service = (RemoveCardService_v2)iar.AsyncState;
                // Unlike RemoveCardCallBack, this handler has no update-required check, so the
                // response is always handled as a normal result.
                response = service.EndremoveSharesAndCard(iar);
                // - Manage the returned values
                if (!String.IsNullOrEmpty(response.Result.common.title)) title = response.Result.common.title;
                // As in RemoveCardCallBack, the card is deleted locally only when the server
                // reports success.
                if (response.Result.common.operationResult)
                {
                    //Remove the card locally
                    Card.RemoveCard(card);
                }
                // The three-argument overload is used here, so no cardShared value is passed on.
                SendServerResponse(title, response.Result.common.description, response.Result.common.operationResult);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                RemoveShareAndCardSoapException(e, title);
            }
            catch (System.Net.WebException e)
            {
                this.SendServerResponse(Localize.LocalizeString("com.talvivia.ServerIsDown.Title.STRING"), Localize.LocalizeString("com.talvivia.ServerIsDown.Description.STRING"), false);
            }
            catch (Exception e)
            {
                RemoveCardShareAndGenericException(e, title);
            }
            finally
            {
                //Dispose service
                if (service != null)
                {
                    service.Dispose();
                    service = null;
                }
                response = null;
            }
        }

        #region Handle Exceptions
        private void RemoveShareAndCardSoapException(SoapException e, String title)
        {
            this.SendServerResponse(title, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
        }
        private void RemoveCardShareAndGenericException(Exception e, String title)
        {
            this.SendServerResponse(title, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
        }
        #endregion
    }
}
