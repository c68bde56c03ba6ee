using System.Collections.Generic;
using SolvaNor;


namespace FenreLix {
    /// <summary>
    /// Public facade over TalviviaDbCommand. It keeps its own copies of the text and type, which are
    /// returned by the getters.
    /// </summary>
    public class SQLiteCommand {

        private TalviviaDbCommand command;
        private string commandText;
        private TalviviaDbCommand.TalviviaCommandType commandType;

        public SQLiteCommand(TalviviaDbCommand command) {
            this.command = command; 
        }

        public void ExecuteNonQuery() {
            command.ExecuteNonQuery();
        }

        public List<T> ExecuteQuery<T>() where T : IOrmEntity, new() {
           return command.ExecuteQuery<T>();
        }

        public long? ExecuteScalar() {
            return command.ExecuteScalar();
        }

        public void AddParameter(SQLiteParameter param) {
            // Parameters accumulate and are not cleared. Each run copies all of them onto the inner
            // command.
            command.Parameters.Add(param.Parameter);
        }

        public string CommandText {
            get { 
                return commandText;
            }
            set { 
                commandText = value;
                command.CommandText = commandText;
            }
        }

        public TalviviaDbCommand.TalviviaCommandType CommandType {
            get {
                return commandType;
            }
            set {
                commandType = value;
                command.CommandType = commandType;
            }
        }

        public void Dispose() {
            command.Dispose();
        }
    }
}
