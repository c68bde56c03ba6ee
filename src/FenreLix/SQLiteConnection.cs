/*
 * Public connection facade that delegates to a TalviviaDbConnection created from a database path.
 * Constructor failures other than ArgumentException are rethrown as SQLiteDBConnectionException,
 * keeping only the message. BeginTransaction hands back the TalviviaDbTransaction without wrapping
 * it. CreateCommand wraps the inner command in an SQLiteCommand, so the connection must be opened
 * before that command runs.
 */
using System;


namespace FenreLix {
    public class SQLiteConnection {

        private TalviviaDbConnection conn;

        public SQLiteConnection(string dbFullPath) {
            try {
                conn = TalviviaDbConnection.CreateConnection(dbFullPath);
            }
            catch (ArgumentException e) {
                throw e;
            }
            catch (Exception e) {
                throw new SQLiteDBConnectionException(e.Message);
            }
        }

        public void Open() {
            conn.Open();
        }

        public void Close() {
            conn.Close();
        }

        public SQLiteCommand CreateCommand() {
            return new SQLiteCommand(conn.CreateCommand());
        }

        public void Dispose() {
            conn.Dispose();
        }

        /// <summary>
        /// Any failure, such as a closed connection, is wrapped in SQLiteDBConnectionException,
        /// keeping its message.
        /// </summary>
        public TalviviaDbTransaction BeginTransaction() {
            try {
                return conn.BeginTransaction();
            }
            catch (Exception e) {
                throw new SQLiteDBConnectionException(e.Message);
            }
        }

        /// <summary>
        /// Static, so a file can be created before any connection exists.
        /// </summary>
        public static void CreateFile(string dbFullPath) {
            AbstractConnection.CreateFile(dbFullPath);
        }
    }
}
