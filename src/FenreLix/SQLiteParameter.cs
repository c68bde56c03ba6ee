/*
 * Builds a TalviviaDbParameter through ParameterInitializer and sets its name, type and value. The
 * four-argument constructor chains to the three-argument one, then sets size.
 * SQLiteCommand.AddParameter passes Parameter on.
 */
namespace FenreLix {
    public class SQLiteParameter {

        private TalviviaDbParameter parameter;

        public SQLiteParameter(string paramName, TalviviaDbType paramType, object paramValue) {
            parameter = ParameterInitializer.Initialize();
            parameter.ParameterName = paramName;
            parameter.DbType = paramType;
            parameter.Value = paramValue;
        }

        public SQLiteParameter(string paramName, TalviviaDbType paramType, int paramSize, object paramValue):this(paramName, paramType, paramValue) {
            parameter.Size = paramSize;
        }

        public TalviviaDbParameter Parameter {
            get {
                return parameter;
            }
        }
    }
}
