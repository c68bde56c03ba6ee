/*
 * Marks a public field as a mapped column, and OrmEntityInfo collects only fields that carry it.
 * The defaults are: not a primary key, no foreign key, not indexed.
 */
using System;

namespace SolvaNor.Attributes {
    [AttributeUsage(AttributeTargets.Field, AllowMultiple=false)]
    public class TableColumnAttribute:Attribute {

        private bool isPrimaryKey;
        /// <summary>
        /// When set, OrmFieldInfo reads this as a table and a field separated by a semicolon, e.g.
        /// "Orders;Id".
        /// </summary>
        private string foreignKey;
        private bool isIndexed;

        public TableColumnAttribute() {
            isPrimaryKey = false;
            foreignKey = null;
            isIndexed = false;
        }

        public bool IsPrimaryKey {
            get {
                return isPrimaryKey;
            }
            set {
                isPrimaryKey = value;
            }
        }

        public string ForeignKey {
            get {
                return foreignKey;
            }
            set {
                foreignKey = value;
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
