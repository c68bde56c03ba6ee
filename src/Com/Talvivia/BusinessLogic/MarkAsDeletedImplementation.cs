/*
 * Sends a mark-as-deleted request for one message id asynchronously and reports the outcome
 * through SendServerResponse from the callback. The request carries the shared header and the
 * configured timeout. The client proxy is passed as the async state so the callback can end the
 * call and dispose it. Any SOAP, network or other exception in the callback is reported as a
 * failure with a null payload.
 */
using System;
using Com.Talvivia.Util;
using Com.Talvivia.WebService;


namespace Com.Talvivia.BusinessLogic
{
    public class MarkAsDeletedImplementation : GenericImplementation
    {
        public void MarkAsDeletedService(Int64 messageId)
        {
            MarkAsDeletedService_v2 ws = new MarkAsDeletedService_v2();
            ws.EnableDecompression = true;
            ws.Timeout = GlobalApplicationConstants.WebservicesTimeout;
            markAsDeleted ma = new markAsDeleted();
            ma.header = WebService.Util.GetSingletonHeader();
            ma.messageId = messageId;
            ws.BeginmarkAsDeleted(ma, new AsyncCallback(MarkAsDeletedServiceCallBack), ws);
            ma = null;
            ws.Dispose();
            ws = null;
        }

        private void MarkAsDeletedServiceCallBack(IAsyncResult iar)
        {
            MarkAsDeletedService_v2 ws = null;
            markAsDeletedResponse response = null;
            try
            {
                ws = (MarkAsDeletedService_v2)iar.AsyncState;
                response = ws.EndmarkAsDeleted(iar);
                // On success the server's markDeletedSucess flag is passed as the payload. A null
                // Result would fall into the generic catch and be reported as a failure.
                SendServerResponse(null, null, true, response.Result.markDeletedSucess);
                
            }
            catch (System.Web.Services.Protocols.SoapException)
            {
                //Unknown SOAP error.
                SendServerResponse(null, null, false, null);
            }
            catch (System.Net.WebException)
            {
                SendServerResponse(null, null, false, null);
            }
            catch (Exception)
            {
                SendServerResponse(null, null, false, null);
            }
            finally
            {
                if (ws != null)
                {
                    ws.Dispose();
                    ws = null;
                }
                response = null;
            }
        }
    }
}
