/*
 * Abstract command contract, implemented by TalviviaWMCommand, with text, type, a parameter list
 * and three ways to run. The type-name constants are the .NET Type.Name strings, such as "Int32"
 * for int and "Byte[]" for byte[]. OrmFieldInfo and TalviviaWMCommand switch on them to pick a
 * TalviviaDbType or a column reader.
 */
using System.Collections.Generic;
using SolvaNor;

namespace FenreLix {

    public abstract class TalviviaDbCommand {

        public enum TalviviaCommandType {
            Text, 
            StorageProcedure, 
            TableDirect
        }

        public const string intTypeName = "Int32";
        public const string longTypeName = "Int64";
        public const string stringTypeName = "String";
        public const string boolTypeName = "Boolean";
        public const string dateTypeName = "DateTime";
        public const string blobTypeName = "Byte[]";

        public abstract string CommandText {
            get;
            set;
        }

        public abstract TalviviaCommandType CommandType {
            get;
            set;
        }

        public abstract List<TalviviaDbParameter> Parameters {
            get;
        }

        public abstract void ExecuteNonQuery();

        public abstract long? ExecuteScalar();

        public abstract List<T> ExecuteQuery<T>() where T: IOrmEntity, new();

        public abstract void Dispose();
    }
}
