using Com.Talvivia.WebService;

namespace Com.Talvivia.BusinessLogic
{
    public static class SyncCardInFactory
    {
        /// <summary>
        /// The nested syncCard is created up front, so callers can set its fields without a null
        /// check.
        /// </summary>
        public static syncCardIn CreateSyncCardIn()
        {
            syncCardIn innerSyncCardIn = new syncCardIn();
            innerSyncCardIn.syncCard = new syncCard();
            return innerSyncCardIn;
        }
    }
}
