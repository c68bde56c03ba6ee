/*
 * Creates a new SQLite database file at a path through System.Data.SQLite.
 */
using System.Data.SQLite;

namespace FenreLix {
    public static class AbstractConnection {

        public static void CreateFile(string filePath) {
            System.Data.SQLite.SQLiteConnection.CreateFile(filePath);
        }
    }
}
