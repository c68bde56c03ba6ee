/*
 * Base for web-service clients. It exposes one ServerResponse event that carries a title,
 * description, success flag and an optional operation-specific payload. UpdateIsRequired sets the
 * global update flag and reports a localized failure.
 */
using System;
using Com.Talvivia.Localization;
using Com.Talvivia.WebService;

namespace Com.Talvivia.BusinessLogic
{
    public class GenericImplementation
    {
        /// <summary>
        /// obj is the payload of each operation. It is null when the three-argument overload is
        /// used.
        /// </summary>
        public delegate void ServerResponseHandler(string messageTitle, string messageDescription, bool result, Object obj);
        public event ServerResponseHandler ServerResponse;

        protected void SendServerResponse(string title, string description, bool result)
        {
            SendServerResponse(title, description, result, null);
        }

        protected void SendServerResponse(string title, string description, bool result, Object obj)
        {
            // With no subscriber, the response is dropped without notice.
            if(ServerResponse != null)
                ServerResponse(title, description, result, obj);
        }

        protected void UpdateIsRequired()
        {
            WebService.Util.UpdateRequired = true;
            SendServerResponse(Localize.LocalizeString("com.talvivia.UpdateRequired.Title.STRING"), Localize.LocalizeString("com.talvivia.UpdateRequired.Description.STRING"), false);
        }
    }
}
