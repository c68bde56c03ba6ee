/*
 * Wraps a TalviviaDbTransaction and exposes only Commit, so a rollback has to go through the
 * Transaction property.
 */
namespace FenreLix {
    public class SQLiteTransaction
    {
        private TalviviaDbTransaction transaction;

        public SQLiteTransaction(TalviviaDbTransaction transaction){
            this.transaction = transaction;
        }

        public TalviviaDbTransaction Transaction {
            get {
                return transaction;
            }
        }

        public void Commit() {
            transaction.Commit();
        }
    }
}
