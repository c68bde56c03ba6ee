/*
 * Implements TalviviaDbCommand over a System.Data.SQLite command created from the connection.
 * Parameters gather in a list and are copied onto the library command just before each run.
 * ExecuteQuery maps result rows onto entities. For each row it makes a new T, lists its marked
 * fields through OrmEntityInfo and looks each one up by column name. It then converts the value by
 * the field's type name and assigns it through OrmFieldInfo.FieldValue. After Dispose sets the
 * command to null, CommandText reads null and writes to it are ignored.
 */
using System.Data.SQLite;
using System.Collections.Generic;
using SolvaNor;

namespace FenreLix {
    public class TalviviaWMCommand:TalviviaDbCommand {

        private System.Data.SQLite.SQLiteCommand command;
        /// <summary>
        /// Kept locally because the getter returns this field rather than reading the library
        /// command; its enum default is Text, the first member.
        /// </summary>
        private TalviviaCommandType commandType;
        private List<TalviviaDbParameter> parameters;

        internal TalviviaWMCommand(System.Data.SQLite.SQLiteConnection connection) {
            command = connection.CreateCommand();
            parameters = new List<TalviviaDbParameter>();
        }

        public override string CommandText {
            get {
                if (command != null) {
                    return command.CommandText;
                }
                return null;
            }
            set { 
                if(command !=null){
                    command.CommandText = value;
                }
            }
        }

        public override TalviviaCommandType CommandType {
            get {
                return commandType;
            }
            set {
                commandType = value;
                // Maps each member onto System.Data.CommandType; an enum value outside the three
                // members, reachable through a cast, throws SQLiteDBConnectionException.
                switch (value) {
                    case TalviviaCommandType.Text:
                        command.CommandType = System.Data.CommandType.Text;
                        break;
                    case TalviviaCommandType.TableDirect:
                        command.CommandType = System.Data.CommandType.TableDirect;
                        break;
                    case TalviviaCommandType.StorageProcedure:
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        break;
                    default:
                        throw new SQLiteDBConnectionException("Invalid Command type");
                }
            }
        }

        public override List<TalviviaDbParameter> Parameters {
            get {
                return parameters;
            }
        }

        /// <summary>
        /// Copies the collected parameters onto the inner command afresh, before every kind of run.
        /// </summary>
        private void BindParameters() {
            // Clearing first lets the same command run again without duplicating bindings; e.g.
            // two ExecuteNonQuery calls with @a and @b in the list bind exactly two parameters
            // each time.
            command.Parameters.Clear();
            foreach (TalviviaDbParameter param in parameters) {
                command.Parameters.Add(new System.Data.SQLite.SQLiteParameter(param.ParameterName, param.Value));
            }
        }

        public override void ExecuteNonQuery() {
            // Does nothing, and raises no error, once the command has been disposed.
            if (command != null && parameters != null) {
                BindParameters();
                command.ExecuteNonQuery();
            }
        }

        public override long? ExecuteScalar() {
            if (command != null) {
                BindParameters();
                // The as-cast yields null for any non-long result, such as text, a double or
                // DBNull. SQLite integers come back as Int64, so SELECT COUNT(*) returning 3 gives
                // 3.
                return command.ExecuteScalar() as long?;
            }
            return null;
        }

        public override List<T> ExecuteQuery<T>() {

            BindParameters();
            SQLiteDataReader reader = new SQLiteDataReader(command.ExecuteReader());

            List<T> entityList = new List<T>();

            try {
                while (reader.Read()) {
                    // Each row gets a new T and a fresh OrmEntityInfo, because each OrmFieldInfo
                    // writes into the instance it was built for.
                    T instance = new T();


                    OrmEntityInfo info = new OrmEntityInfo(instance);

                    foreach (OrmFieldInfo field in info.Fields) {
                        // Fields are matched to result columns by field name, so the query's
                        // column names must equal the entity's marked field names.
                        int ordinal = reader.GetOrdinal(field.Name);
                        if (reader.IsDBNull(ordinal)) {
                            // A NULL column sets the field to null; for a non-nullable value-type
                            // field, FieldInfo.SetValue stores the type's default, such as 0.
                            field.FieldValue = null;
                            continue;
                        }
                        else {
                            // TypeName is the underlying type's name for Nullable fields, so an
                            // int? field reaches the Int32 case.
                            switch (field.TypeName) {
                                case TalviviaDbCommand.intTypeName:
                                    field.FieldValue = reader.GetInt32(ordinal);
                                    break;
                                case TalviviaDbCommand.longTypeName:
                                    field.FieldValue = reader.GetInt64(ordinal);
                                    break;
                                case TalviviaDbCommand.stringTypeName:
                                    field.FieldValue = reader.GetString(ordinal);
                                    break;
                                case TalviviaDbCommand.boolTypeName:
                                    field.FieldValue = reader.GetBoolean(ordinal);
                                    break;
                                case TalviviaDbCommand.dateTypeName:
                                    field.FieldValue = reader.GetDateTime(ordinal);
                                    break;
                                case TalviviaDbCommand.blobTypeName:
                                    field.FieldValue = reader.GetBytes(ordinal);
                                    break;
                                case "Double":
                                    field.FieldValue = reader.GetDouble(ordinal);
                                    break;
                                case "Single":
                                    field.FieldValue = reader.GetFloat(ordinal);
                                    break;
                                case "Decimal":
                                    field.FieldValue = reader.GetDecimal(ordinal);
                                    break;
                                default:
                                    // Any other type name, such as an enum's or Guid's, is read as
                                    // a string, and SetValue throws if the field cannot hold a
                                    // string.
                                    field.FieldValue = reader.GetString(ordinal);
                                    break;
                            }
                        }
                    }

                    entityList.Add(instance);
                }
            }
            finally {
                // The reader is disposed even if a conversion or SetValue throws partway; entities
                // already built are lost with the exception.
                reader.Dispose();
            }

            return entityList;
        }

        public override void Dispose() {
            if (command != null) {
                command.Dispose();
                command = null;
            }
        }
    }
}
