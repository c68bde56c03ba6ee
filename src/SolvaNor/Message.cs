/*
 * Maps rows of the Message table through the TableColumn fields and offers static lookups and
 * updates that build SQL text from numeric ids and run it through the shared database controller.
 * Deleting is mostly soft: MarkAsDeleted sets messageDeleted, and nearly every read filters on
 * messageDeleted = 0. GetReadAllMessagesByUser and GetDeletedMessagesByUser are the two reads that
 * still return flagged rows. Only DeleteMessage and DeleteAllExpiredMessages remove rows. UPDATE
 * and DELETE statements go through the same QueryEntity path as SELECTs, and their returned list
 * is ignored.
 */
using System;
using System.Collections.Generic;
using FenreLix;
using SolvaNor.Attributes;
using SolvaNor.DataAccess;

namespace SolvaNor {
public class Message : IOrmEntity
{
    /// <summary>
    /// These values are stored in messageType as ints.
    /// </summary>
    public enum MessageType { DISCOUNT = 0, INFO = 1 }

	[TableColumn(IsPrimaryKey = true)]
	public long messageId;
	[TableColumn]
	public long messageUserId;
	[TableColumn]
	public long messageCardId;
	[TableColumn]
	public DateTime?  messageExpirationDate;
	[TableColumn]
	public DateTime? messageSentDate;
	/// <summary>
	/// Holds a MessageType value as an int. The default of 0 equals DISCOUNT, so a message built
	/// with the parameterless constructor counts as a discount.
	/// </summary>
	[TableColumn]
	public int messageType;
	[TableColumn]
	public bool messageRead;
	[TableColumn]
	public bool messageDeleted;
	[TableColumn]
	public string messageContent;

	/// <summary>
	/// Every field starts at its empty value, and messageType starts at 0.
	/// </summary>
	public Message() {
        this.messageId = 0;
        this.messageUserId = 0;
        this.messageCardId = 0;
        this.messageExpirationDate = null;
        this.messageSentDate = null;
        this.messageType = 0;
        this.messageRead = false;
        this.messageDeleted = false;
        this.messageContent = null;
	}

	public long Id
	{
		get {
			return this.messageId;
		}
		set {
			this.messageId = value;
		}
	}

    /// <summary>
    /// Runs sql on the singleton controller and maps each row to a Message. Any failure, including
    /// a lost connection, is rethrown as one generic exception that carries only a message key.
    /// </summary>
    private static List<Message> Query(string sql, IOrmEntity entity) {
		try	{
			OrmController ormController = Util.GetSingletonDataBase();
			return ormController.Query<Message>(sql);
		}
		catch (SQLiteDBConnectionException e) {
			throw new Exception("error.General.STRING");
		}
		catch (Exception e)	{
			throw new Exception("error.General.STRING");
		}	
    }
    
	/// <summary>
	/// Serves SELECT, UPDATE and DELETE statements alike. Write callers discard the list it
	/// returns.
	/// </summary>
	private static List<Message> QueryEntity (string sql) {
		return Query(sql, new Message());
	}
	
	/// <summary>
	/// Holds one row of a grouped count of unread messages per type. id is not a column.
	/// </summary>
	public class UnreadCountPair : IOrmEntity
	{
	    [TableColumn]
	    public int count;
	    [TableColumn]
	    public int messageType;
	    public long id;

	    public long Id
		{
			get {
				return this.id;
			}
			set {
				this.id = value;
			}
		}
	}

	/// <summary>
	/// Works like Query but maps rows to UnreadCountPair. The SQL in NumUnreadMessagesByType
	/// aliases its count column as count, so the result column names match this type's fields.
	/// </summary>
	private static List<UnreadCountPair> QueryCount (string sql) {
		try	{
			OrmController ormController = Util.GetSingletonDataBase();
			return ormController.Query<UnreadCountPair>(sql);
		}
		catch (SQLiteDBConnectionException e) {
			throw new Exception("error.General.STRING");
		}
		catch (Exception e)	{
			throw new Exception("error.General.STRING");
		}	
	}

	/// <summary>
	/// A new message is never flagged as deleted. The caller supplies messageId.
	/// </summary>
	public Message(long messageId, long messageUserId, long messageCardId, DateTime? messageExpirationDate, DateTime? messageSentDate, int messageType, bool messageRead, string messageContent) {
		this.messageId = messageId;
		this.messageUserId = messageUserId;
		this.messageCardId = messageCardId;
		this.messageExpirationDate = messageExpirationDate;
		this.messageSentDate = messageSentDate;
		this.messageType = messageType;
		this.messageRead = messageRead;
		this.messageDeleted = false; 
		this.messageContent = messageContent;
	} 

	/// <summary>
	/// Saves through Update rather than Persist.
	/// </summary>
	public static void CreateMessages(Message[] messages) {
		try	{
			OrmController ormController = Util.GetSingletonDataBase();
			ormController.Update(messages);
		}
		catch (SQLiteDBConnectionException e) {
			throw new Exception("error.General.STRING");
		}
		catch (Exception e) {
			throw new Exception("error.General.STRING");
		}	
	}

	/// <summary>
	/// CardsSearch.CardsFilter compares these messages' messageCardId with each card's cardId to
	/// set the card's message flags.
	/// </summary>
	public static List<Message> GetMessagesByUser(long userId) {
		// Leaves out messages marked as deleted, but includes read ones.
		return QueryEntity("SELECT * FROM Message WHERE messageUserId = "+userId+ " AND messageDeleted = 0 ");
	}

	public static List<Message> GetMessagesByCard(long cardId) {
		return QueryEntity("SELECT * FROM Message WHERE messageCardId = " + cardId + " AND messageDeleted = 0 ");
	}
	
	public static List<Message> GetMessagesByCardSortedBySentDate(long cardId) {
		// Messages with an expiration date come first, newest sent first within each group.
		return QueryEntity("SELECT * FROM Message WHERE messageCardId = " + cardId +" AND messageDeleted = 0 ORDER BY case when messageExpirationDate IS NULL then 1 else 0 end, messageSentDate desc");
	}
	
	public static List<Message> GetUnreadMessagesByCard(long cardId) {
		return QueryEntity("SELECT * FROM Message WHERE messageCardId = " + cardId + " AND messageDeleted = 0 AND messageRead = 0 ");
	}
	
	/// <summary>
	/// Messages with an expiration date come first, earliest expiry first. On equal dates, unread
	/// messages come before read ones, because messageRead 0 sorts before 1.
	/// </summary>
	public static List<Message> GetMessagesByUserSortedByExpirationDateAndMessageRead(long userId) {
		return QueryEntity("SELECT * FROM Message WHERE messageUserId = "+ userId +" AND messageDeleted = 0 ORDER BY case when messageExpirationDate IS NULL then 1 else 0 end, messageExpirationDate asc, messageRead asc");
	}
	
	public static List<Message> GetMessagesByUserSortedBySentDateAndMessageRead(long userId) {
		// Only unread messages are returned, so the trailing messageRead sort has no effect.
		return QueryEntity("SELECT * FROM Message WHERE messageUserId = "+ userId +" AND messageDeleted = 0 AND messageRead = 0 ORDER BY case when messageExpirationDate IS NULL then 1 else 0 end, messageSentDate desc, messageRead asc");
	}

	public static List<UnreadCountPair> NumUnreadMessagesByType(long userId) {
		// Returns a row only for types that have unread messages. A type with none is absent, not
		// returned with 0.
		return QueryCount("SELECT count(messageRead) as count, messageType FROM Message WHERE messageRead=0 AND messageUserId=" + userId + " AND messageDeleted = 0 GROUP BY messageType ");
	}

	public static List<Message> GetCardDiscountMessages(long cardId)
	{
		// Read and unread discount messages are both returned.
		return QueryEntity("SELECT * FROM Message WHERE messageCardId = " + cardId + " AND messageDeleted = 0 " +
		                                    " AND messageType = " + (int) MessageType.DISCOUNT);
	}
	
	/// <summary>
	/// Like GetCardDiscountMessages, but only the unread ones.
	/// </summary>
	public static List<Message> GetCardUnreadDiscountMessages(long cardId)
	{
		return QueryEntity("SELECT * FROM Message WHERE messageCardId = " + cardId + " AND messageDeleted = 0 " +
		                                   " AND messageRead = 0" +
		                                   " AND messageType = " + (int) MessageType.DISCOUNT);
	}

	public static void DeleteAllExpiredMessages()
	{
	    // Messages with no expiration date are never deleted here, because comparing a NULL date
	    // gives no match.
	    QueryEntity("DELETE FROM Message WHERE messageExpirationDate < current_date");
	}

	/// <summary>
	/// Uses this object's messageId but leaves its in-memory messageRead field unchanged. A message
	/// already flagged as deleted stays unread in the table.
	/// </summary>
	public void MarkMessageAsRead()
	{
		QueryEntity("UPDATE Message SET messageRead = 1 WHERE messageId=" + messageId + " AND messageDeleted = 0 ");
	}

	/// <summary>
	/// Removes the row for good. MarkAsDeleted only sets the flag.
	/// </summary>
	public static void DeleteMessage(long messageId)
	{
		QueryEntity("DELETE FROM Message WHERE messageId = " + messageId);
	}

	/// <summary>
	/// Same statement as the instance method, for callers that hold only the id.
	/// </summary>
	public static void MarkMessageAsRead(long messageId)
	{
		QueryEntity("UPDATE Message SET messageRead=1 WHERE messageId=" + messageId + " AND messageDeleted = 0 ");
	}

	public static List<Message> GetReadMessagesByUser(long userId)
	{
		return QueryEntity("SELECT * FROM Message WHERE messageUserId = " + userId + " AND messageDeleted = 0 AND messageRead = 1 ");
	}
	
	public static List<Message> GetReadAllMessagesByUser(long userId)
	{
		// Includes read messages that were marked as deleted.
		return QueryEntity("SELECT * FROM Message WHERE messageUserId = " + userId + " AND messageRead = 1 ");
	}

	public static List<Message> GetDeletedMessagesByUser(long userId)
	{
        return QueryEntity("SELECT * FROM Message WHERE messageUserId = " + userId + " AND messageDeleted = 1");
	}

	/// <summary>
	/// Returns the same rows as GetUnreadMessagesByCard does for a card, but selected by user.
	/// </summary>
	public static List<Message> GetNonDeletedNonReadMessagesByUser(long userId)
	{
        return QueryEntity("SELECT * FROM Message WHERE messageUserId = " + userId + " AND messageDeleted = 0 AND messageRead = 0 ");
	}

	/// <summary>
	/// Only the table row is flagged; this object's messageDeleted field stays as it was. The row
	/// then drops out of every read that filters on messageDeleted = 0.
	/// </summary>
	public void MarkAsDeleted()
	{
	    QueryEntity("UPDATE Message SET messageDeleted = 1 WHERE messageId="+messageId);
	}
}
}
