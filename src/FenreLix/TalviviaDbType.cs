/*
 * Column types; OrmFieldInfo maps field types outside the first six to Object.
 */
namespace FenreLix {

    public enum TalviviaDbType {
        Int32,
        Int64,
        String,
        Boolean,
        DateTime,
        Binary,
        Object
    }
}
