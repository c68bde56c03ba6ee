using System;
using SolvaNor;
using Com.Talvivia.Util;
using Com.Talvivia.Localization;

namespace Com.Talvivia.WebService
{
    public class Util
    {

        /// <summary>
        /// HeaderV2 vinstance is stored in a singleton
        /// </summary>
        private static headerV2 headerVar;

        /// <summary>
        /// Object to lock threads when gettin and reseting HeaderV2 variable
        /// </summary>
        private static object lockHeaderVar = new object();

        /// <summary>
        /// Getter for the singleton (HeaderV2) - if singleton is null, createnew instance
        /// </summary>
        /// <returns></returns>
        public static headerV2 GetSingletonHeader()
        {
            lock (lockHeaderVar)
            {
                if (headerVar == null)
                {
                    headerVar = new headerV2();
                    // Fixed values are sent with every call. The language is read once, when the
                    // header is first created, so ResetHeader is needed to pick up a language
                    // change.
                    headerVar.applicationVersion = GlobalApplicationConstants.ApplicationVersion;
                    headerVar.deviceIdentifier = GlobalApplicationConstants.DeviceIdentifier;
                    headerVar.language = GetAppLanguage();
                }

                return headerVar;
            }
        }

        /// <summary>
        /// Reset singleton (HeaderV2)
        /// </summary>
        public static void ResetHeader()
        {
            lock (lockHeaderVar)
            {
                // The next GetSingletonHeader call builds a fresh header, so the session token,
                // internal password and user id are all dropped.
                headerVar = null;
            }
        }

        /// <summary>
        /// Updates sessionToken singleton information
        /// </summary>
        /// <param name="mobileSession">mobileSession</param>
        public static void SetMobileSession(string mobileSession)
        {
            // Makes sure the header exists inside the lock, so a ResetHeader on another thread
            // cannot leave it null. GetSingletonHeader takes the same lock again, which is allowed
            // because C# locks can be re-entered by the same thread.
            lock (lockHeaderVar)
            {
                GetSingletonHeader().sessionToken = mobileSession;
            }
        }

        /// <summary>
        /// Updates sessionInternalPassword singleton information
        /// </summary>
        /// <param name="internalSessionPassword">internalSessionPassword</param>
        public static void SetInternalSessionPassword(string internalSessionPassword)
        {
            lock (lockHeaderVar)
            {
                GetSingletonHeader().sessionInternalPassword = internalSessionPassword;
            }
        }

        /// <summary>
        /// Sets userId in singleton<br/>
        /// Must be called after login action, in order to the webservice call validates the user
        /// </summary>
        /// <param name="userId">userId</param>
        public static void SetUser(long userId)
        {
            lock (lockHeaderVar)
            {
                GetSingletonHeader().userId = userId;
            }
        }

        /// <summary>
        /// Returns true if the singleton header holds a session token
        /// </summary>
        /// <returns></returns>
        public static bool IsUserLoggedIn()
        {
            lock (lockHeaderVar)
            {
                // GetSingletonHeader takes the same lock again, which is allowed because the lock
                // is re-entrant. A null or empty token counts as logged out.
                return !string.IsNullOrEmpty(GetSingletonHeader().sessionToken);
            }
        }

        /// <summary>
        /// Gets current language using the Localize class
        /// </summary>
        /// <returns>string with current language</returns>
        public static string GetAppLanguage()
        {
            return Localize.GetCurrentLanguage();
        }


        /// <summary>
        /// Checks if the application language has changed since the last time this method was called<br/>
        /// If so, force a full sinc by setting LastSyncDate to null
        /// </summary>
        public static bool CheckIfAppLanguageChangedSinceLastTimeToForceFullSinc()
        {
            UserDefaults defaults = new UserDefaults();
            string oldLang = defaults.GetStringForKey(GlobalApplicationConstants.NSUserDefaultsKey_SelectedIphoneLanguage);
            string currentLang = GetAppLanguage();
            if (!string.IsNullOrEmpty(oldLang))
            {
                if (oldLang.CompareTo(currentLang) != 0)
                {
                    User.SetUserLastSyncDateUTC(null);
                    defaults.SetString(currentLang, GlobalApplicationConstants.NSUserDefaultsKey_SelectedIphoneLanguage);
                    defaults.Synchronize();

                    return true;
                }
            }
            else
            {
                defaults.SetString(currentLang, GlobalApplicationConstants.NSUserDefaultsKey_SelectedIphoneLanguage);
                defaults.Synchronize();
            }
            return false;
        }

        private static bool updateRequired = false;
        private static object lockUpdateRequiredVar = new object();


        public static bool UpdateRequired
        {
            get
            {
                lock (lockUpdateRequiredVar)
                {
                    return updateRequired;
                }
            }
            set
            {
                lock (lockUpdateRequiredVar)
                {
                    updateRequired = value;
                }
            }
        }

    }
}
