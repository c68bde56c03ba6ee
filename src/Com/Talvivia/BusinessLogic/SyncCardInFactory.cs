/*
 * Builds a syncCardIn request whose syncCard member already exists, so callers can set card fields
 * on it directly.
 */
using Com.Talvivia.WebService;

namespace Com.Talvivia.BusinessLogic
{
    public static class SyncCardInFactory
    {
        public static syncCardIn CreateSyncCardIn()
        {
            syncCardIn syncCardInVar = new syncCardIn();
            syncCardInVar.syncCard = new syncCard();
            return syncCardInVar;
        }
    }
}
