/*
 * Abstract parameter holding name, DbType, value and size. TalviviaWMParameter is a plain
 * in-memory implementation that stores each of these in a field. Instances come from
 * ParameterInitializer because the constructor is internal. TalviviaWMCommand copies name and
 * value into library parameters each time it runs.
 */
namespace FenreLix {

    public abstract class TalviviaDbParameter {

        public abstract string ParameterName {
            get;
            set;
        }

        public abstract TalviviaDbType DbType {
            get;
            set;
        }

        public abstract object Value {
            get;
            set;
        }

        public abstract int Size {
            get;
            set;
        }
    }

    public class TalviviaWMParameter : TalviviaDbParameter {

        private string parameterName;
        private TalviviaDbType dbType;
        private object value;
        /// <summary>
        /// Size stays 0 unless the four-argument SQLiteParameter constructor sets it.
        /// </summary>
        private int size;

        internal TalviviaWMParameter() { }
        
        public override string ParameterName {
            get {
                return parameterName;
            }
            set {
                parameterName = value;
            }
        }

        public override TalviviaDbType DbType {
            get {
                return dbType;
            }
            set {
                dbType = value;
            }
        }

        public override object Value {
            get {
                return value;
            }
            set {
                this.value = value;
            }
        }

        public override int Size {
            get {
                return size;
            }
            set {
                size = value;
            }
        }
    }
}
