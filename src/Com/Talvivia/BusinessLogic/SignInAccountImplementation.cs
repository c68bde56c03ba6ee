/*
 * Signs a user in against the authentication web service and mostly reports the outcome through
 * SendServerResponse. The password is hashed once in the constructor, and only the hash is kept
 * and sent. LoginAccountServer starts an asynchronous loginUser call and returns at once. One of
 * two thin callbacks then forwards to LoginAccountCallBackAux, with a flag saying whether a
 * successful login should also refresh the local user record, session values and cached filters
 * and start the account sync. ValidateFields stands apart and checks form input before any call.
 */
using System;
using Com.Talvivia.Util;
using Com.Talvivia.Localization;
using SolvaNor;
using System.Threading;
using System.Web.Services.Protocols;
using System.Net;
using Com.Talvivia.WebService;

namespace Com.Talvivia.BusinessLogic
{
	using Util = Com.Talvivia.WebService.Util;
	
	/// <summary>
	/// SignIn.
	/// </summary>
	public class SignInAccountImplementation: GenericImplementation
	{
		private String username;
		
		private String passwordMD5;

		/// <summary>
		/// Initializes a new instance of the SignInAccountImplementation class.
		/// </summary>
		public SignInAccountImplementation(string username, string password)
		{
			this.username = username;
			// Only the hash is stored; it goes into the request and into a new local user record
			// when one is created.
			this.passwordMD5 = Md5Utils.CreateMd5HashFromString(password);
		}
		
		public void LoginAccountServer()
		{
			// The parameterless form always syncs on a successful login.
			this.LoginAccountServer(true);
		}
		
		public void LoginAccountServer(bool isToSyncOnLogin)
		{
			AuthenticationService_v2 service = new AuthenticationService_v2();
			service.EnableDecompression = true;
			service.Timeout = GlobalApplicationConstants.WebservicesTimeout;
			
			loginUser request = new loginUser();
			request.header = Util.GetSingletonHeader();
			request.passwordMd5 = passwordMD5;
			request.username = username;
			
			// Paired with StopInternetActivity at the top of the callback, which runs for every
			// result, failures included.
			Reachability.StartInternetActivity();
			
			if (isToSyncOnLogin) 
			{
				// The proxy is passed as the async state so the callback can call EndloginUser on
				// that same instance.
				service.BeginloginUser(request, new AsyncCallback(LoginAccountCallBack), service);
			} 
			else 
			{
				service.BeginloginUser(request, new AsyncCallback(LoginAccountNoSyncCallBack), service);				
			}
			
			request = null;
			service.Dispose();
			service = null;
		}
		
		
		private void LoginAccountNoSyncCallBack(IAsyncResult iar)
		{
			this.LoginAccountCallBackAux(iar, false);
		}
		
		
		private void LoginAccountCallBack(IAsyncResult iar)
		{
			this.LoginAccountCallBackAux(iar, true);
		}
		
		
		private void LoginAccountCallBackAux(IAsyncResult iar, bool isToSyncOnLogin)
		{
			// Stops view activity indicator
			Reachability.StopInternetActivity();
			
			string title = Localize.LocalizeString("com.talvivia.Account.Title.STRING");
			AuthenticationService_v2 service = null;
			loginUserResponse response = null;
			
			try
			{
				// Failures of the call itself, such as SOAP faults or network errors, surface from
				// EndloginUser and land in the catch blocks below.
				service = (AuthenticationService_v2)iar.AsyncState;
				response = service.EndloginUser(iar);	

				//Setup Update alert
				if (response.Result.common.updateRequired) 
				{
					// An update requirement takes precedence over every other result. The return
					// still runs the finally block, and no SendServerResponse is made in this
					// method.
					this.UpdateIsRequired();
					return;
				}			
				
				if (!String.IsNullOrEmpty(response.Result.common.title))
				{
					// A server-supplied title replaces the localized default for every later
					// message in this callback.
					title = response.Result.common.title;
				}
				
				if (response.Result.common.operationResult)
				{
					if (!isToSyncOnLogin) // no sync on login, just update login status
					{
						// Without sync, success is reported with no title or text, and nothing
						// local changes.
						this.SendServerResponse(null, null, true);
					}
					else // sync on login, update bd and login status
					{
						try
						{
							// An existing local user only gets its two session values refreshed.
							// Otherwise a new record is created with this instance's username and
							// password hash.
							User user = User.GetUserByID(response.Result.userId);
							if (user != null)
							{
								user.userMobileSession = response.Result.mobileSession;
								user.userInternalSessionPassword = response.Result.internalSessionPassword;

								User.UpdatesUserDB(user);								
							}
							else
							{
								long? _userCountryId = null;
								if (response.Result.userCountryIdSpecified)
								{
									// The country id is passed only when the service marks it as
									// specified; otherwise it stays null rather than the default
									// 0.
									_userCountryId = response.Result.userCountryId;
								}

                                User.CreateUserDB(response.Result.userId, this.username, this.passwordMD5, response.Result.mobileSession, response.Result.internalSessionPassword, _userCountryId);
							}
							
							Util.SetMobileSession(response.Result.mobileSession);							
							Util.SetUser(response.Result.userId);
							Util.SetInternalSessionPassword(response.Result.internalSessionPassword);
													
							//After a Login is successfull, we set all the messages agina available for the user.
							SolvaNor.InformationMessage.SetAllMessagesVisible();
							
							//Clear all the search filters.
							SolvaNor.AddCardSearch.ClearSelectedFiltersFromCache();
							
							//Always need to signal that the locks have come off
							this.SendServerResponse(null, null, true);
							
							//Start the account sync
                            SyncApplicationImplementation.StartAccountSyncAppObject(null, null);
						}
						catch(Exception e)
						{
							// A local failure during sync is reported with the exception message,
							// run through the localizer, as the description.
							this.SendServerResponse(title, Localize.LocalizeString(e.Message), false);
						}						
					}
				}
				else
				{
					// A rejected login shows the server's own description text.
					this.SendServerResponse(title, response.Result.common.description, false);
				}
			}			
			catch (SoapException)
			{
				this.SendServerResponse(title, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
			}
			catch (WebException)
			{
				// Network-level failures get a dedicated server-down title and text instead of the
				// login title.
				this.SendServerResponse(
				    Localize.LocalizeString("com.talvivia.ServerIsDown.Title.STRING"),
				    Localize.LocalizeString("com.talvivia.ServerIsDown.Description.STRING"),
				    false);
			}			
			catch (Exception)
			{
				this.SendServerResponse(title, Localize.LocalizeString("error.UnexpectedError.STRING"), false);
			}			
			finally 
			{
				// The proxy taken from the async state is disposed whatever the outcome.
				if (service != null)
				{
					service.Dispose();
					service = null;
				}	
				response = null;		
			}
		}
		
		/// <summary>
		/// Validates the logon fields.
		/// </summary>
		/// <param name="email">E-mail text field value.</param>
		/// <param name="password">Password text field value</param>
		/// <returns>
		/// A validation result.
		/// </returns>				
		public ValidationResult ValidateFields(String email, String password, String passwordPlaceHolder)
		{
			// Checks run in the order email, password presence, password length, and the first
			// failing result is returned. For example, an invalid email with an empty password
			// reports only the email error.
			ValidationResult result = Validators.IsEmailValid(email);
			if (!result.Result)
			{
				return result;
			}

			// Password field
			result = Validators.IsNotNullOrEmpty(password, passwordPlaceHolder);
			if (!result.Result)
			{
				return result;
			}
			
			result = Validators.MinFieldSize(password, passwordPlaceHolder);
			return result;
		}
	}
}
