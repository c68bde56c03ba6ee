/*
 * Asks the card-sharing web service whether a card can be shared, and sends lists of emails to
 * share the card with or remove from it, each as an asynchronous SOAP call. Each public method
 * builds a request from the shared header and the card's id, starts the internet-activity
 * indicator and passes the service as the async state so the matching callback can end the call.
 * Each callback stops the indicator and reports a title, a description and a success flag through
 * SendServerResponse.
 */
using System;
using Com.Talvivia.Localization;
using Com.Talvivia.WebService;
using Com.Talvivia.Util;
using System.Net;
using SolvaNor;

namespace Com.Talvivia.BusinessLogic
{
	public class ShareCardImplementation : GenericEmailsListImplementation
	{
		Card currentCard;
		/// <summary>
		/// Set by ShareCardServer and read by ShareCardCallBack, which matches per-address error
		/// messages to these emails by index.
		/// </summary>
		string[] emailsListToShare;

		public ShareCardImplementation(Card currentCard, cardShareInfo [] cardShareList) : base (cardShareList)
		{
			this.currentCard = currentCard;
		}

		public ShareCardImplementation(Card currentCard)
		{
			this.currentCard = currentCard;
		}

		/// <summary>
		/// Needs a non-null currentCard, which ValidateBeforeShareImp checks; the answer arrives
		/// through ShareCardAvailableCallBack.
		/// </summary>
		public void ShareCardFeatureAvailableServer ()
		{ 	
			ShareCardService_v2 service = new ShareCardService_v2();
			service.EnableDecompression = true;
			service.Timeout = GlobalApplicationConstants.WebservicesTimeout;
			
			isShareCardAvailable request = new isShareCardAvailable ();
			request.header = WebService.Util.GetSingletonHeader();
			request.card = currentCard.cardId;
			
			Reachability.StartInternetActivity ();
			service.BeginisShareCardAvailable(request, new AsyncCallback(ShareCardAvailableCallBack), service);
			request = null;
			service.Dispose ();
			service = null;
		}
		
		/// <summary>
		/// Returns false only when no card is set, so callers can stop before a request reads
		/// currentCard.cardId.
		/// </summary>
		public bool ValidateBeforeShareImp ()
		{
			if (currentCard==null)
			{	
				return false;
			}
			
			return true;
			
		}
		
		private void ShareCardAvailableCallBack (IAsyncResult iar)
		{
			// Runs before anything else so the indicator is cleared on every outcome, including
			// the early return for a required update.
			Reachability.StopInternetActivity ();
			string resultTitle = Localize.LocalizeString ("com.talvivia.Card.ShareCard.STRING");
			ShareCardService_v2 service = null;
			isShareCardAvailableResponse response = null;
			try
			{
				service = (ShareCardService_v2)iar.AsyncState;
				response = service.EndisShareCardAvailable(iar);
				
				// A required update takes priority, so nothing is sent through SendServerResponse
				// for this reply.
				if(response.Result.common.updateRequired)
				{
					UpdateIsRequired();
					return;
				}
				
				if(!string.IsNullOrEmpty(response.Result.common.title))
				{
					resultTitle = response.Result.common.title;
				}
				// Unlike the share callback, this response also carries the server's shareInfo,
				// whether or not the operation succeeded.
				SendServerResponse(resultTitle,response.Result.common.description, response.Result.common.operationResult, response.Result.shareInfo);
			}
			catch (System.Web.Services.Protocols.SoapException)
			{
				SendServerResponse(resultTitle, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
			}
			catch(WebException we)
			{
				SendServerResponse(Localize.LocalizeString("com.talvivia.ServerIsDown.Title.STRING"), Localize.LocalizeString("com.talvivia.ServerIsDown.Description.STRING"), false);
			}
			catch (Exception)
			{
				SendServerResponse(resultTitle, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
			}
			finally
			{
				if(service!=null)
				{
					service.Dispose ();
					service = null;
				}
				response = null;
			}
		}
		
		/// <summary>
		/// Keeps the addresses on the instance because the callback needs them to label per-address
		/// errors.
		/// </summary>
		public void ShareCardServer (string[] emailsListToShare, long[] emailsListToRemove)
		{	
			this.emailsListToShare = emailsListToShare;
			ShareCardService_v2 service = new ShareCardService_v2();
			service.EnableDecompression = true;
			service.Timeout = GlobalApplicationConstants.WebservicesTimeout;
			
			shareCard request = new shareCard ();
			request.header = WebService.Util.GetSingletonHeader();
			request.card = currentCard.cardId;
			request.toShare = emailsListToShare;
			request.toRemove = emailsListToRemove;
			
			Reachability.StartInternetActivity ();
			service.BeginshareCard(request, new AsyncCallback(ShareCardCallBack), service);
			request = null;
			service.Dispose ();
			service = null;
		}
		
		private void ShareCardCallBack (IAsyncResult iar)
		{
			Reachability.StopInternetActivity ();
			string resultTitle = Localize.LocalizeString ("com.talvivia.Card.ShareCard.STRING");
			ShareCardService_v2 service = null;
			shareCardResponse response = null;
			try
			{
				service = (ShareCardService_v2)iar.AsyncState;
				response = service.EndshareCard(iar);
				
				if(!string.IsNullOrEmpty(response.Result.common.title))
				{
					resultTitle = response.Result.common.title;
				}
				string description = response.Result.common.description;
				// On failure with per-address results, the description becomes the first non-empty
				// message prefixed by its email. For example, messages [null, "unknown user"] with
				// emails [a, b] give "b: unknown user"; if every message is empty, the description
				// stays an empty string.
				if(!response.Result.common.operationResult && response.Result.individualErrorMessage!=null && response.Result.individualResult != null){
					description = "";
					int size = response.Result.individualErrorMessage.Length;
					for(int i=0; i< size; i++){
						if(!string.IsNullOrEmpty(response.Result.individualErrorMessage[i])){
							description = emailsListToShare[i] + ": " + response.Result.individualErrorMessage[i];
							break;
						}
					}
				}
				SendServerResponse(resultTitle, description, response.Result.common.operationResult);
			}
			catch (System.Web.Services.Protocols.SoapException)
			{
				SendServerResponse(resultTitle, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
			}
			catch(WebException we)
			{
				SendServerResponse(Localize.LocalizeString("com.talvivia.ServerIsDown.Title.STRING"), Localize.LocalizeString("com.talvivia.ServerIsDown.Description.STRING"), false);
			}
			catch (Exception)
			{
				SendServerResponse(resultTitle, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
			}
			finally
			{
				// Disposes the service taken from the async state on every path after EndshareCard
				// has run or thrown.
				if(service!=null)
				{
					service.Dispose ();
					service = null;
				}
				response = null;
			}
		}
	}
}
