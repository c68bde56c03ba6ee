/*
 * Shared reachability logic for every platform. A subclass supplies the host check and how to show
 * and hide the network indicator. The indicator is reference-counted, so overlapping requests keep
 * it visible until the last one ends. The reachability check counts as one such activity while it
 * runs.
 */
namespace Com.Talvivia.Util
{
    public abstract class AbstractReachability
    {
        private object internetActivityLock = new object();
        private object thisLockIsNetworkReachable = new object();
        /// <summary>
        /// Number of activities still running, guarded by internetActivityLock. It is never
        /// decremented below zero.
        /// </summary>
        private int countNumberOfRequestsToShowNetworkActivityIndicator = 0;

        public enum NetworkStatus { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }

        public bool IsNetworkReachable()
        {
            // Serializes checks, so only one RemoteHostStatus query runs at a time. Indicator
            // counting uses its own lock.
            lock (thisLockIsNetworkReachable)
            {
                StartInternetActivity();

                NetworkStatus remoteHostStatus = RemoteHostStatus();
                
                StopInternetActivity();

                // Both carrier and Wi-Fi count as reachable. NotReachable and any other value give
                // false.
                switch (remoteHostStatus)
                {
                    case NetworkStatus.NotReachable:
                        return false;
                    case NetworkStatus.ReachableViaCarrierDataNetwork:
                        return true;
                    case NetworkStatus.ReachableViaWiFiNetwork:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public void StartInternetActivity()
        {
            lock (internetActivityLock)
            {
                // Only the change from 0 to 1 shows the indicator. For example, two starts
                // followed by one stop leave the count at 1 and the indicator visible.
                if (countNumberOfRequestsToShowNetworkActivityIndicator == 0)
                    ShowNetworkIndicator();

                countNumberOfRequestsToShowNetworkActivityIndicator++;
            }
        }

        public void StopInternetActivity()
        {
            lock (internetActivityLock)
            {
                if (countNumberOfRequestsToShowNetworkActivityIndicator > 0)
                    countNumberOfRequestsToShowNetworkActivityIndicator--;

                // Hide is called each time the count ends at zero, including a stop with no
                // matching start.
                if (countNumberOfRequestsToShowNetworkActivityIndicator == 0)
                    HideNetworkIndicator();
            }
        }

        protected abstract void ShowNetworkIndicator();

        protected abstract void HideNetworkIndicator();

        protected abstract NetworkStatus RemoteHostStatus();
    }
}
