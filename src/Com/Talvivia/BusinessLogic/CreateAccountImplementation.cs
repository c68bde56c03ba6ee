using Com.Talvivia.Localization;
using Com.Talvivia.WebService;
using Com.Talvivia.Util;
using System;
using System.Net;
using Com.Talvivia.Controller;
using SolvaNor;

namespace Com.Talvivia.BusinessLogic
{
	public class CreateAccountImplementation : GenericImplementation
	{
		private const int WithoutCountryID = -1;
		string username;
		string passwordMD5;
		long countryID;
		
		public CreateAccountImplementation(string username, string password)
		: this(username, password, WithoutCountryID){}
		
		public CreateAccountImplementation(string username, string password, long countryID)
		{
			this.username = username;
			this.passwordMD5 = Md5Utils.CreateMd5HashFromString(password);
			this.countryID = countryID;
		}
	
		/// <summary>
		/// Sends to server the required information to create a new user and associate 
		/// the trial cards with the new user in the server DB.
		/// </summary>
		public void CreateAccountServer()
		{	 
			AuthenticationService_v2 service = new AuthenticationService_v2();
			service.EnableDecompression = true;
			
			register request = new register ();
			request.header = WebService.Util.GetSingletonHeader();
			request.passwordMd5 = passwordMD5;
			request.username = username;
			request.country = countryID;
		 
			Reachability.StartInternetActivity ();
			service.Beginregister(request, new AsyncCallback(CreateAccountCallBack), service);
			request = null;
			service.Dispose ();
			service = null;
		}
		
		private void CreateAccountCallBack (IAsyncResult iar)
		{
			Reachability.StopInternetActivity ();
			string resultTitle = Localize.LocalizeString ("com.talvivia.CreateNewAccount.AlertTitle.STRING");
			AuthenticationService_v2 service = null;
			registerResponse response = null;
			try
			{
				service = (AuthenticationService_v2)iar.AsyncState;
				response = service.Endregister(iar);
				if(response != null && response.Result != null)
				{
					if(!string.IsNullOrEmpty(response.Result.common.title))
					{
						resultTitle = response.Result.common.title;
					}
					if(response.Result.common.operationResult)
					{
						if(response.Result.common.updateRequired)
						{
							UpdateIsRequired();
							return;
						}
						try
						{
							User.CreateUserDB(response.Result.userId, username, passwordMD5,
							                  response.Result.mobileSession, response.Result.internalSessionPassword, countryID);
							WebService.Util.SetMobileSession(response.Result.mobileSession);
							WebService.Util.SetUser(response.Result.userId);
							WebService.Util.SetInternalSessionPassword(response.Result.internalSessionPassword);
							Card.AssociateTrialCardsWithUser(response.Result.userId);
							FieldContent.AssociateTrialFieldContentsWithUser(response.Result.userId);
							InformationMessage.SetAllMessagesVisible();
							AddCardSearch.ClearSelectedFiltersFromCache();
							SendServerResponse(null, null, true);
							SyncApplicationImplementation.StartAccountSyncAppObject(resultTitle, response.Result.common.description);
						}
						catch(Exception ex)
						{
							SendServerResponse(resultTitle, Localize.LocalizeString(ex.Message), false);
						}
					}
					else
					{
						SendServerResponse(resultTitle,response.Result.common.description, response.Result.common.operationResult);	
					}
				}
				else
				{
					SendServerResponse(resultTitle, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
				}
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
		/// Validates the fields inserted for the user when creating a new account.
		/// </summary>
		/// <param name="email">
		/// A <see cref="System.String"/>
		/// The e-mail filled in the interface
		/// </param>
		/// <param name="password">
		/// A <see cref="System.String"/>
		/// The password inserted in the interface 
		/// </param>
		/// <param name="passwordPlaceHolder">
		/// A <see cref="System.String"/>
		/// Placeholder on the interface to show the result of the password validation 
		/// </param>
		/// <param name="repeatedPassword">
		/// A <see cref="System.String"/>
		/// Auxiliar password field to detect typos in password field
		/// </param>
		/// <returns>
		/// A <see cref="ValidationResult"/>
		/// If the validation passed or not, if not it sends back the reason.
		/// </returns>
		public ValidationResult ValidateFields(string email, string password, string passwordPlaceHolder, string repeatedPassword)
		{
			ValidationResult result = Validators.IsEmailValid(email);
			if(!result.Result)
			{
				return result;
			}
			
			result = Validators.IsNotNullOrEmpty(password, passwordPlaceHolder);
			if(!result.Result)
			{
				return result;
			}
			
			result = Validators.MinFieldSize(password, passwordPlaceHolder);
			if(!result.Result)
			{
				return result;
			}
			
			result = Validators.IsPasswordsEqual(password, repeatedPassword);
			return result;
		}
	}
}
