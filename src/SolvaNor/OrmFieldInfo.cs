/*
 * Describes one mapped field of one entity instance: its name, .NET type name, parameter name,
 * column type, key and index flags, and its value at construction. The constructor derives all of
 * these once. FieldValue's setter writes to the entity through reflection and updates the cached
 * value, which ExecuteQuery relies on to fill rows. The getter returns the cached value, so
 * changes made to the field directly afterwards are not seen.
 */
using System;
using System.Reflection;
using FenreLix;
using SolvaNor.Attributes;

namespace SolvaNor {
    public class OrmFieldInfo {

        private IOrmEntity entity;
        private FieldInfo fieldInfo;
        private string name;
        private string typeName;
        private object rawValue;
        private string paramName;
        private TalviviaDbType paramType;
        private bool isPrimaryKey;
        private bool isIndexed;
        private bool isForeignKey;
        private string foreignTable;
        private string foreignField;

        public OrmFieldInfo(FieldInfo info          , 
                            TableColumnAttribute attribute,
                            IOrmEntity entity) {

            this.entity = entity;

            fieldInfo = info;
            name = info.Name;

            // Nullable<T> is unwrapped, so an int? field gets "Int32" and maps like int; other
            // generic types keep their own Name, such as "List`1".
            if (info.FieldType.IsGenericType && info.FieldType.GetGenericTypeDefinition() == typeof(Nullable<>)) {
                typeName = Nullable.GetUnderlyingType(info.FieldType).Name;
            }
            else {
                typeName = info.FieldType.Name;
            }
            
            // Snapshot taken at construction; for a fresh T in ExecuteQuery this is the field's
            // default.
            rawValue = info.GetValue(this.entity);
            // E.g. a field named Count gives "@Count".
            paramName = "@" + info.Name;
            // Must follow the typeName assignment, since ConvertToDbType switches on it.
            paramType = ConvertToDbType();
            isPrimaryKey = attribute.IsPrimaryKey;
            isIndexed = attribute.IsIndexed;
            if (attribute.ForeignKey != null) {
                isForeignKey = true;
                // The expected form is "table;field". A value without a semicolon makes fkeyDef[1]
                // throw IndexOutOfRangeException, and any text after a second semicolon is
                // ignored.
                string[] fkeyDef = attribute.ForeignKey.Split(';');
                foreignTable = fkeyDef[0];
                foreignField = fkeyDef[1];
            }
            else {
                isForeignKey = false;
                // Empty strings, not null, when there is no foreign key.
                foreignTable = "";
                foreignField = "";
            }
            
        }

        /// <summary>
        /// Double, Single, Decimal and unknown type names all become Object here, even though
        /// ExecuteQuery reads the first three with their own getters.
        /// </summary>
        private TalviviaDbType ConvertToDbType() {
            switch (typeName) {
                case TalviviaDbCommand.intTypeName:
                    return TalviviaDbType.Int32;
                case TalviviaDbCommand.longTypeName:
                    return TalviviaDbType.Int64;
                case TalviviaDbCommand.stringTypeName:
                    return TalviviaDbType.String;
                case TalviviaDbCommand.boolTypeName:
                    return TalviviaDbType.Boolean;
                case TalviviaDbCommand.dateTypeName:
                    return TalviviaDbType.DateTime;
                case TalviviaDbCommand.blobTypeName:
                    return TalviviaDbType.Binary;
                default:
                    return TalviviaDbType.Object;
            }
        }

        public string Name {
            get {
                return name;
            }
        }

        public string TypeName {
            get {
                return typeName;
            }
        }

        public bool IsPrimaryKey {
            get {
                return isPrimaryKey;
            }
        }

        public bool IsForeignKey {
            get {
                return isForeignKey;
            }
        }

        public string ForeignTable {
            get {
                return foreignTable;
            }
        }

        public string ForeignField {
            get {
                return foreignField;
            }
        }

        public string ParamName {
            get {
                return paramName;
            }
        }

        public TalviviaDbType ParamType {
            get {
                return paramType;
            }
        }

        public object FieldValue {
            get {
                return rawValue;
            }
            set {
                fieldInfo.SetValue(entity,value);
                rawValue = value;
            }
        }

        public bool IsIndexed {
            get {
                return isIndexed;
            }
            set {
                isIndexed = value;
            }
        }
    }
}
