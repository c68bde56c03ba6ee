/*
 * Names four table data-source kinds, numbered 0 to 3, for a generic table.
 */
namespace Com.Talvivia.BusinessLogic {
    public enum GenericTableDataSourceType {
        MyCards = 0,
        
        AddCard = 1,
        
        General = 2,
        
        MessageInbox = 3,
    }
}
