using System;
using System.Net;

namespace Com.Talvivia.Util
{
    public class WMReachability: AbstractReachability
    {
        private static IPAddress loopback = IPAddress.Parse("127.0.0.1");

        public WMReachability()
        {
        }

        #region implementation

        protected override void ShowNetworkIndicator()
        {
        }

        protected override void HideNetworkIndicator()
        {
            // We don't need to handle network indicator.
        }

        protected override NetworkStatus RemoteHostStatus()
        {
            try
            {
                bool isReachable = false;

                String hostName = Dns.GetHostName();
                IPHostEntry ipHostInfo = Dns.GetHostEntry(hostName);
                // An empty address list leaves isReachable false, so NotReachable is returned.
                if (ipHostInfo.AddressList.Length > 0)
                {
                    String address = ipHostInfo.AddressList[0].ToString();
                    // Addresses are compared as strings, and only the first address in the list is
                    // checked.
                    isReachable = !address.Equals(loopback.ToString());
                }

                if (isReachable)
                {
                    // Any non-loopback first address is reported as WiFi; no other reachable
                    // status is returned.
                    return NetworkStatus.ReachableViaWiFiNetwork;
                }
            }
            catch (Exception exception)
            {
            }
            // Also returned when host-name resolution throws.
            return NetworkStatus.NotReachable;

        }

        #endregion // implementation
    }
}
