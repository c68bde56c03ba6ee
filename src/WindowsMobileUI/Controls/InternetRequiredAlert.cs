using Com.Talvivia.Localization;
using Com.Talvivia.Util;
using Resco.Controls.MessageBox;

namespace WindowsMobileUI.Controls
{
    /// <summary>
    /// Tells the user that a server call cannot be made now.
    /// </summary>
    public static class InternetRequiredAlert
    {
        /// <summary>
        /// When a server call is planned and offline mode is on, or the server cannot be reached,
        /// shows the matching alert and returns true; otherwise shows nothing and returns false.
        /// </summary>
        public static bool ShowInternetRequiredAlert(bool isServerCallPlanned)
        {
            if (!isServerCallPlanned)
            {
                return false;
            }

            CommunicationState state = Reachability.IsNetworkReachable();
            if (CommunicationState.OFFLINE.Equals(state))
            {
                MessageBoxEx.Show(Localize.LocalizeString("com.talvivia.OfflineMode.AlertTitle.STRING") + ": " + Localize.LocalizeString("com.talvivia.OfflineWarning.STRING"));
                return true;
            }
            if (CommunicationState.NO.Equals(state))
            {
                MessageBoxEx.Show(Localize.LocalizeString("com.talvivia.ServerIsDown.Title.STRING") + ": " + Localize.LocalizeString("com.talvivia.ServerIsDown.Description.STRING"));
                return true;
            }
            return false;
        }
    }
}
