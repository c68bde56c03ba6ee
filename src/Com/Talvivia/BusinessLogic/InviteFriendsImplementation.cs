/*
 * Sends the friend-invite email list to the server asynchronously and reports the outcome through
 * the base class's SendServerResponse. InviteFriendsServer builds the request from the shared
 * header and the base class's email list, starts the activity indicator and begins the call. It
 * passes the proxy as async state. InviteFriendsCallBack gets that proxy back, ends the call and
 * stops the indicator. It then turns the server result or any exception into a title, a
 * description and a success flag. An update-required flag goes to UpdateIsRequired instead of the
 * normal response.
 */
using System;
using Com.Talvivia.Localization;
using Com.Talvivia.WebService;
using System.Net;
using Com.Talvivia.Util;

namespace Com.Talvivia.BusinessLogic
{
    public class InviteFriendsImplementation : GenericEmailsListImplementation
    {
        public void InviteFriendsServer()
        {
            // - Create the instance of the service object
            InviteService_v2 service = new InviteService_v2();
            // - Allow the client to automatically decompress the request.
            service.EnableDecompression = true;
            // - Set the Timeout in order to wait the server response
            service.Timeout = GlobalApplicationConstants.WebservicesTimeout;

            // - Invoke the InviteFriends Web Service asynchronously
            inviteFriends request = new inviteFriends();
            request.header = Com.Talvivia.WebService.Util.GetSingletonHeader();
            // The addresses come from the base class's list, converted to the array form the
            // request needs.
            request.inviteList = this.ConvertAddEmailsListToArray();

            // - Start the internet connection icon
            Reachability.StartInternetActivity();

            AsyncCallback remoteCallBack = new AsyncCallback(InviteFriendsCallBack);
            // The proxy is passed as async state so that the callback can call EndinviteFriends on
            // the same instance that began the call.
            service.BegininviteFriends(request, remoteCallBack, service);
            request = null;
            service.Dispose();
            service = null;
        }
        /// <summary>
        /// Runs when the asynchronous call completes. The indicator is stopped before the try
        /// block, so it stops whatever the outcome.
        /// </summary>
        private void InviteFriendsCallBack(IAsyncResult iar)
        {
            // - Stop the internet icon
            Reachability.StopInternetActivity();

            // - Manage the result from the server
            String title = Localize.LocalizeString("com.talvivia.InviteFriends.Title.STRING");
            InviteService_v2 service = null;
            inviteFriendsResponse response = null;
            try
            {
                // EndinviteFriends throws any failure from the call, and the catch blocks below
                // turn it into a user message.
                service = (InviteService_v2)iar.AsyncState;
                response = service.EndinviteFriends(iar);

                // - Catch the updateRequired flags 
                if (response.Result.common.updateRequired)
                {
                    this.UpdateIsRequired();
                }
                else
                {
                    // - Manage the returned values
                    if (!String.IsNullOrEmpty(response.Result.common.title)) title = response.Result.common.title;                   
                    // The localized title stays unless the server sent a non-empty one. The
                    // description and the success flag are passed on from the server unchanged.
                    SendServerResponse(title, response.Result.common.description, response.Result.common.operationResult);
                }
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                this.InviteFriendsSoapException(e, title);
            }
            catch (System.Net.WebException e)
            {
                // A WebException, such as no connection or the timeout set above running out, is
                // reported with the localized server-down title and text, not the invite title.
                this.SendServerResponse(Localize.LocalizeString("com.talvivia.ServerIsDown.Title.STRING"), Localize.LocalizeString("com.talvivia.ServerIsDown.Description.STRING"), false);
            }
            catch (Exception e)
            {
                // Any other failure ends here as the generic unexpected-error message, including a
                // NullReferenceException from a response with no Result.
                this.InviteFriendsGenericException(e, title);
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
        /// SOAP faults give the same generic unexpected-error text under the current title, and the
        /// fault's own details are not shown.
        /// </summary>
        private void InviteFriendsSoapException(System.Web.Services.Protocols.SoapException e, String title)
        {
            this.SendServerResponse(title, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
        }
        private void InviteFriendsGenericException(Exception e, String title)
        {
            this.SendServerResponse(title, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
        }
        #endregion
    }
}
