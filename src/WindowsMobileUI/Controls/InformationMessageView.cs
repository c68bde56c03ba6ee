using Com.Talvivia.Util;

namespace WindowsMobileUI.Controls
{
    /// <summary>
    /// Views that show tips of their own (InformationMessageManager view ids).
    /// </summary>
    public static class InformationMessageView
    {
        public enum SingleContext
        {
            CARD_ADD = GlobalApplicationConstants.InformationMessageAddCardViewID
        }
    }
}
