/*
 * Static entry point over one lazily created platform reachability object. IsNetworkReachable
 * first honours the user's offline-mode setting and returns OFFLINE without probing.
 * IsNetworkReachableIgnoreOffline maps the probe result to YES or NO. The activity methods share
 * that object's indicator counter.
 */
using Com.Talvivia.Util;

namespace Com.Talvivia.Util
{
    public static class Reachability
    {
        private static AbstractReachability safeReachability = null;

        private static AbstractReachability SafeReachability
        {
            get
            {
                if (safeReachability == null)
                    safeReachability = InitializeReachability();

                return safeReachability;
            }
        }

        private static AbstractReachability InitializeReachability()
        {
            return new WMReachability();
        }

        public static CommunicationState IsNetworkReachable()
        {
            // The setting is read again on every call, so switching offline mode takes effect on
            // the next check.
            UserDefaults settings = new UserDefaults();

            bool isOfflineMode = settings.GetBoolForKey(GlobalApplicationConstants.NSUserDefaultsKey_IsOfflineMode);
            if (isOfflineMode)
                return CommunicationState.OFFLINE;

            return IsNetworkReachableIgnoreOffline();
        }

        public static CommunicationState IsNetworkReachableIgnoreOffline()
        {
            bool isNetworkReachable = SafeReachability.IsNetworkReachable();
            if (isNetworkReachable)
                return CommunicationState.YES;

            return CommunicationState.NO;
        }

        public static void StartInternetActivity()
        {
            SafeReachability.StartInternetActivity();
        }

        public static void StopInternetActivity()
        {
            SafeReachability.StopInternetActivity();   
        }
    }
}
