/*
 * Runs the application boot in two steps, each returning a StartUpSideEffects that tells the
 * caller whether to force a full synchronization and what localized message to show.
 * CheckUpdateAndBootOrm gets pending update scripts from the platform start-up object, initializes
 * the ORM, and runs the scripts in order. It then asks whether the update needs a sync, restores
 * the active user's session into Util, and turns the update outcome into a side effect.
 * CheckULanguageAndBootActiveUser restores the session again and requests a sync only when the app
 * language changed while online.
 */
using System;
using System.Collections.Generic;
using Com.Talvivia.WebService;
using DataAccess = SolvaNor.DataAccess.Util;
using SolvaNor;
using Com.Talvivia.Util;
using Com.Talvivia.Localization;

namespace BrineLio
{
    /**
     * Starts application and: 
     *      * sets correct password and user
     */
    public static class StartUp
    {
        /// <summary>
        /// Created on first access through SafeStartUp and reused for every later call.
        /// </summary>
        private static AbstractStartUp safeStartUp = null;

        private static AbstractStartUp SafeStartUp
        {
            get
            {
                if (safeStartUp == null)
                    safeStartUp = InitializeStartUp();

                return safeStartUp;
            }
        }

        public static StartUpSideEffects CheckUpdateAndBootOrm()
        {
            List<string> updateScripts = SafeStartUp.CheckUpdate();
            
            bool applicationUpdated = StartOrmController(updateScripts);
            
            // Runs after the ORM is initialized and the update scripts have run, so the active
            // user is read from the updated store.
            LoadActiveUser();

            return ConfigureApplicationIfUpdated(applicationUpdated);
        }

        public static StartUpSideEffects CheckULanguageAndBootActiveUser(bool isToRunFullSyncronization)
        {
            LoadActiveUser();

            return CheckLanguageChange(isToRunFullSyncronization);
        }

        private static bool StartOrmController(List<string> updateScripts)
        {
            DataAccess.InitializeOrmController();

            // A null or empty list runs no scripts, but the ORM is still initialized and
            // AppUpdatedSyncRequired still receives that same list.
            if (updateScripts!= null && updateScripts.Count > 0)
            {
                foreach (String scriptResourceName in updateScripts)
                {
                    // Each script resource name is resolved to a path and run against the
                    // singleton database, in list order.
                    String path = DataAccess.GetScriptPath(scriptResourceName);
                    OrmController db = DataAccess.GetSingletonDataBase();
                    db.RunSQLScript(path);
                }
            }

            return SafeStartUp.AppUpdatedSyncRequired(updateScripts);
        }

        private static StartUpSideEffects ConfigureApplicationIfUpdated(bool applicationUpdated)
        {
            // A sync is requested only when the app was updated and a user is logged in. In that
            // case every user's last-sync date is reset first.
            if (!applicationUpdated || !Util.IsUserLoggedIn())
                return new StartUpSideEffects(false);

            User.ResetUserLastSyncDateUTCForAllUsers();
            return new StartUpSideEffects(true, Localize.LocalizeString("com.talvivia.FullSyncMessage.AppUpdated.STRING"));
        }

        private static void LoadActiveUser()
        {
            User user = User.GetActiveUser();
            // With no active user, the session, user id and password already held in Util stay
            // unchanged.
            if (user != null)
            {
                Util.SetMobileSession(user.userMobileSession);
                Util.SetUser(user.userId);
                Util.SetInternalSessionPassword(user.userInternalSessionPassword);
            }
        }

        private static StartUpSideEffects CheckLanguageChange(bool isToRunFullSyncronization)
        {
            bool applicationLanguageChanged = (Util.CheckIfAppLanguageChangedSinceLastTimeToForceFullSinc()) && Util.IsUserLoggedIn();
            
            // No sync is requested when the network state is anything but YES, including OFFLINE.
            // The same holds when the caller already intends a full sync, or when the language did
            // not change for a logged-in user.
            if (!CommunicationState.YES.Equals(Reachability.IsNetworkReachable()) || isToRunFullSyncronization || !applicationLanguageChanged)
                return new StartUpSideEffects(false);

            return new StartUpSideEffects(true, Localize.LocalizeString("com.talvivia.FullSyncMessage.LanguageChanged.STRING"));
        }

        private static AbstractStartUp InitializeStartUp()
        {
            return new WMStartUp();
        }
    }

    /// <summary>
    /// Immutable result of a boot step: both values are set only in the constructors. The
    /// parameterless form means no sync and a null message.
    /// </summary>
    public class StartUpSideEffects
    {
        private bool isToRunFullSyncronization = false;
        private string fullSyncronizationMessage = null;

        public StartUpSideEffects() : this (false)
        {
        }

        public StartUpSideEffects(bool isToRunFullSyncronization)
        {
            this.isToRunFullSyncronization = isToRunFullSyncronization;
            this.fullSyncronizationMessage = null;
        }

        public StartUpSideEffects(bool isToRunFullSyncronization, string fullSyncronizationMessage)
        {
            this.isToRunFullSyncronization = isToRunFullSyncronization;
            this.fullSyncronizationMessage = fullSyncronizationMessage;
        }

        public bool IsToRunFullSyncronization
        {
            get { return isToRunFullSyncronization ; }
        }

        public string FullSyncronizationMessage
        {
            get { return fullSyncronizationMessage ; }
        }
    }
}
