/*
 * Exception type carrying only a message, raised when wrapping connection and command failures.
 */
using System;

namespace FenreLix {
    public class SQLiteDBConnectionException:Exception {
        public SQLiteDBConnectionException(String message) : base(message) { }
    }
}
