/*
 * Wraps a DbDataReader and passes each typed getter, ordinal lookup and field count straight to
 * it. GetBytes is the one member with its own logic: it gathers a whole blob, chunk by chunk, into
 * a memory stream. Callers must call Read before using any getter, and call Dispose to release the
 * inner reader.
 */
using System;
using System.Data.Common;
using System.IO;

namespace FenreLix {
    /// <summary>
    /// Thin wrapper over a DbDataReader. It adds chunked blob reading.
    /// </summary>
    public class SQLiteDataReader {

        private DbDataReader reader;

        /// <summary>
        /// The reader is stored as given, so disposing this wrapper also disposes the caller's
        /// reader.
        /// </summary>
        public SQLiteDataReader(DbDataReader reader) {
            this.reader = reader;
        }

        public bool Read() { 
            return reader.Read();
        }

        public string GetName(int i) {
            return reader.GetName(i);
        }

        public string GetString(int i) {
            return reader.GetString(i);
        }

        public int GetInt32(int i) {
            return reader.GetInt32(i);
        }

        public long GetInt64(int i) {
            return reader.GetInt64(i);
        }

        public bool GetBoolean(int i) {
            return reader.GetBoolean(i);
        }

        public DateTime GetDateTime(int i) {
            return reader.GetDateTime(i);
        }

        public double GetDouble(int i) {
            return reader.GetDouble(i);
        }

        public float GetFloat(int i) {
            return reader.GetFloat(i);
        }

        public decimal GetDecimal(int i) {
            return reader.GetDecimal(i);
        }

        /// <summary>
        /// Reads the blob in 2048-byte chunks until GetBytes returns 0. For example, a 5000-byte
        /// blob takes reads of 2048, 2048 and 904 bytes.
        /// </summary>
        public byte[] GetBytes(int i) {
            byte[] buff = new byte[2048];
            long bytesRead;
            long byteIndex = 0;
            using (MemoryStream st = new MemoryStream()) {
                while ((bytesRead = reader.GetBytes(i, byteIndex, buff, 0, buff.Length)) > 0) {
                    byte[] b = new byte[bytesRead];
                    // The int cast cannot overflow, because bytesRead is never more than
                    // buff.Length, which is 2048.
                    Buffer.BlockCopy(buff, 0, b, 0, (int)bytesRead);
                    st.Write(b, 0, b.Length);
                    // The offset moves by the bytes actually read, so the next call picks up where
                    // this one ended, for example at 4096 after two full chunks.
                    byteIndex += bytesRead;
                }
                // An empty blob returns a zero-length array, not null.
                return st.ToArray();
            }
        }

        /// <summary>
        /// The command's ExecuteQuery calls this before each typed getter and sets the field to
        /// null for a null column.
        /// </summary>
        public bool IsDBNull(int i) {
            return reader.IsDBNull(i);
        }

        public int GetOrdinal(string name) {
            return reader.GetOrdinal(name);
        }

        public int FieldCount {
            get {
                return reader.FieldCount;
            }
        }

        public void Dispose() {
            reader.Dispose();
        }
    }
}
