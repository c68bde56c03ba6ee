/*
 * Sends an asynchronous mark-as-read request for one message, with the shared web-service header.
 * The callback reports the server's readMarkSucess value through SendServerResponse. Any
 * exception, including a null response or result, reports false with a null payload.
 */
using System;
using Com.Talvivia.Util;
using Com.Talvivia.WebService;

namespace Com.Talvivia.BusinessLogic
{
    public class MarkAsReadImplementation : GenericImplementation
    {
		/// <summary>
		/// Calls the MarkAsRead on the server with the specificed messageId.
		/// </summary>
		/// <param name="messageId"></param>
		public void MarkAsReadService(long messageId)
		{
			// Call the web service to mark as read.
			MarkAsReadService_v2 ws = new MarkAsReadService_v2();
			ws.EnableDecompression = true;
            ws.Timeout = GlobalApplicationConstants.WebservicesTimeout;

			// Create markAsRead object.
			markAsRead markReadVar = new markAsRead();
			// The header comes from the shared singleton, so each call sends the same header
			// object.
			markReadVar.header = WebService.Util.GetSingletonHeader();
			markReadVar.messageId = messageId;

			ws.BeginmarkAsRead(markReadVar, MarkAsReadServiceCallBack, ws);
			markReadVar = null;
			ws.Dispose();
            ws = null;
		}

		
		private void MarkAsReadServiceCallBack(IAsyncResult iar)
		{
			MarkAsReadService_v2 ws = null;
			markAsReadResponse response = null;
			try
			{
				// The service instance was passed as the async state, so it is recovered here to
				// end the call.
				ws = (MarkAsReadService_v2)iar.AsyncState;
                response = ws.EndmarkAsRead(iar);
                
				// If response or Result is null, this throws and is caught by the general handler
				// below, which reports false.
				SendServerResponse(null, null, true, response.Result.readMarkSucess);
			}
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                SendServerResponse(null, null, false, null);
            }
            catch (System.Net.WebException webEx)
            {
                SendServerResponse(null, null, false, null);
            }
			catch (Exception e)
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
