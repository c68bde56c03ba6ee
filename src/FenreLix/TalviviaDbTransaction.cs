/*
 * Wraps a System.Data.SQLite transaction behind an abstract type that also reports its owning
 * TalviviaDbConnection. TalviviaWMTransaction begins the library transaction inside its
 * constructor, so creating one already starts the transaction, and the connection must be open at
 * that point. Connection returns the wrapper passed in, not the library connection.
 */
using System.Data.Common;


using System.Data.SQLite;

namespace FenreLix {
    /// <summary>
    /// Commit and rollback are exposed.
    /// </summary>
    public abstract class TalviviaDbTransaction {

        public abstract TalviviaDbConnection Connection { 
            get;
        }
        public abstract void Commit();
        public abstract void Rollback();
    }

    public class TalviviaWMTransaction : TalviviaDbTransaction {

        private System.Data.SQLite.SQLiteTransaction transaction;
        private TalviviaDbConnection connectionParent;

        internal TalviviaWMTransaction(System.Data.SQLite.SQLiteConnection connection, TalviviaDbConnection parent) {
            transaction = connection.BeginTransaction();
            connectionParent = parent;
        }

        public override void Commit() {
            transaction.Commit();
        }

        public override void Rollback() {
            transaction.Rollback();
        }

        public override TalviviaDbConnection Connection {
            get {
                return connectionParent;
            }
        }
    }
}
