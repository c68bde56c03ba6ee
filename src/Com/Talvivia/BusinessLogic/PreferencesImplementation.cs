/*
 * Supplies preference-screen data: the active user's email and last sync time, formatted for
 * display. It also stores and reads an offline-mode flag in user defaults. Switching the flag to
 * online starts an application sync. Failures while reading user info are returned in the result
 * object, while failures in the flag methods are swallowed.
 */
using System;
using Com.Talvivia.Localization;
using SolvaNor;
using Com.Talvivia.Util;

namespace Com.Talvivia.BusinessLogic
{
    public class PreferencesImplementation
    {
        #region Preferences

        /// <summary>
        /// Get the  User email and the last sync date
        /// </summary>
        /// <returns></returns>
        public PreferencesUserInfo GetUserEmailAndLastSyncDate()
        {
            PreferencesUserInfo preferencesInfo = new PreferencesUserInfo();

            try
            {
                // This placeholder is shown when no sync date exists.
                string emptyDate = Localize.LocalizeString("com.talvivia.Preferences.NullLastSyncDate.STRING");

                SolvaNor.User user = User.GetActiveUser();

                // With no active user, both values stay null and Error stays false.
                if (user != null)
                {
                    preferencesInfo.ActiveUserEmailValue = user.userMail;
                    if (user.userLastSyncDateUTC != null)
                    {
                        // The stored UTC time is converted to local time before it is formatted
                        // with DateWithHourFormat.
                        preferencesInfo.LastSyncDateValue = user.userLastSyncDateUTC.Value.ToLocalTime().ToString(GlobalApplicationConstants.DateWithHourFormat);
                    }
                    else
                    {
                        preferencesInfo.LastSyncDateValue = emptyDate;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message itself is passed as the localization key for the error
                // description.
                preferencesInfo.Error = true;
                preferencesInfo.ErrorDescription = Localize.LocalizeString(ex.Message);
            }

            return preferencesInfo;
        }


        /// <summary>
        /// This method saves the offline mode flag to the UserDefaults and starts a sync when going online.
        /// </summary>
        /// <param name="isOffline"></param>	
        public void ChangeOfflineValue(bool isOffline)
        {
            try
            {
                UserDefaults defaults = new UserDefaults();
                defaults.SetBoolForKey(isOffline, GlobalApplicationConstants.NSUserDefaultsKey_IsOfflineMode);
                // Synchronize follows the set so the flag is written out before a sync may start.
                defaults.Synchronize();
                if (!isOffline)
                {
                    // A sync is started only when switching to online; going offline just stores
                    // the flag.
                    SyncApplicationImplementation.StartSyncAppObject(false, null, null, false, true);
                }
            }
            catch (Exception ex)
            {

            }
        }

        public bool GetOffLineStatus()
        {
            try
            {
                UserDefaults defaults = new UserDefaults();
                return defaults.GetBoolForKey(GlobalApplicationConstants.NSUserDefaultsKey_IsOfflineMode);
            }
            catch (Exception ex)
            {
                // do nothing
            }
            // Reached only when reading the flag threw, so an unreadable flag is treated as
            // online.
            return false;
        }

        #endregion Preferences


        #region DTO classes

        public class PreferencesUserInfo
        {
            public string ActiveUserEmailValue { get; set; }
            public string LastSyncDateValue { get; set; }
            public bool Error { get; set; }
            public string ErrorDescription { get; set; }
        }

        #endregion DTO classes
    }
}
