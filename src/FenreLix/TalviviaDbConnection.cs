/*
 * Defines the abstract connection and its only implementation over System.Data.SQLite, qualified
 * by full name because FenreLix has its own SQLiteConnection. CreateConnection builds a connection
 * string from the path and a password constant and returns a TalviviaWMConnection. That object
 * holds the library connection until Dispose sets it to null. After Dispose, Open and Close do
 * nothing and CreateCommand returns null.
 */
using System;
using System.Data.SQLite;
using FenreLix;

namespace FenreLix {
    public abstract class TalviviaDbConnection {

        private const string password = "YOUR_DATABASE_PASSWORD";
        
        public static TalviviaDbConnection CreateConnection(String dbFullPath) {
            return new TalviviaWMConnection("Data Source=" + dbFullPath + ";Password=" + password);
        }

        public abstract void Open();
        public abstract void Close();
        public abstract void Dispose();
        public abstract TalviviaDbCommand CreateCommand();
        public abstract TalviviaDbTransaction BeginTransaction();
        
    }

    public class TalviviaWMConnection: TalviviaDbConnection {
        
        private System.Data.SQLite.SQLiteConnection connection;
        
        public TalviviaWMConnection(string connectionString) {
            connection = new System.Data.SQLite.SQLiteConnection(connectionString);
        }

        public override void Open() {
            if (connection != null) {
                connection.Open();
            }
        }

        public override void Close() {
            if (connection != null) {
                connection.Close();
            }
        }

        public override void Dispose() {
            if (connection != null) {
                connection.Dispose();
                connection = null;
            }
        }

        public override TalviviaDbCommand CreateCommand() {
            if (connection != null) {
                return new TalviviaWMCommand(connection);
            }
            return null;
        }

        /// <summary>
        /// The library transaction starts at once in the TalviviaWMTransaction constructor, so
        /// after Dispose this call throws. FenreLix.SQLiteConnection.BeginTransaction wraps that
        /// exception.
        /// </summary>
        public override TalviviaDbTransaction BeginTransaction() {
            return new TalviviaWMTransaction(connection, this);
        }
    }

}
