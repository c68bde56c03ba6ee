/*
 * Reflects over an entity instance to collect its mapped columns. The constructor takes the
 * runtime type's name. It then wraps each public field carrying TableColumnAttribute in an
 * OrmFieldInfo bound to that same instance, so reading or setting FieldValue goes to that object.
 */
using System.Collections.Generic;
using System.Reflection;
using SolvaNor.Attributes;

namespace SolvaNor {
    public class OrmEntityInfo {

        private IOrmEntity entity;
        private System.Type entityType;
        private string name;
        private List<OrmFieldInfo> fields;

        public OrmEntityInfo(IOrmEntity entity) {

            this.entity = entity;

            // Uses the runtime type, so a subclass reports its own name and fields.
            entityType = entity.GetType();

            name = entityType.Name;

            fields = new List<OrmFieldInfo>();
            FieldInfo[] fieldList = entityType.GetFields();
            foreach (FieldInfo info in fieldList) {
                // AllowMultiple is false, so at most one attribute is found and attributes[0] is
                // it.
                object[] attributes = info.GetCustomAttributes(typeof(TableColumnAttribute), false);
                if (attributes.Length > 0) {
                    fields.Add(new OrmFieldInfo(info, 
                                                (TableColumnAttribute)attributes[0], 
                                                this.entity));
                }
            }
        }

        public string Name {
            get {
                return name;
            }
        }

        public List<OrmFieldInfo> Fields {
            get {
                return fields;
            }
        }

        public System.Type EntityType {
            get {
                return entityType;
            }
        }
    }
}
