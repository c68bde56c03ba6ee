/*
 * Applies a server message sync to the local message store and lists local message ids to report
 * back. SyncLocalDBMessageTable inserts new messages, then deletes, then marks read, and turns any
 * exception into false. Each of the three List methods queries the active user's messages in one
 * state and returns their ids. When there are none, it returns null rather than an empty array.
 */
using System;
using SolvaNor;
using Com.Talvivia.WebService;
using System.Collections.Generic;
using Com.Talvivia.Util;


namespace Com.Talvivia.BusinessLogic
{
	public class SyncMessageImplementation
	{
		public SyncMessageImplementation ()
		{
		}
		
		
		/**
		 * Synchronizes the message against the DataBase
		 */
		public static bool SyncLocalDBMessageTable(Com.Talvivia.WebService.messageSync messageSyncVar) 
		{
			try
			{
				// A null sync object counts as success with nothing to do.
				if (messageSyncVar != null)
				{
					//We Save the new Messages
					if (messageSyncVar.newMessages != null) 
					{
						// Deletions and read marks are applied after the inserts, so they can also
						// reach messages inserted in this same call.
						SyncMessageImplementation.InsertNewMessages(messageSyncVar.newMessages);
					}
					
					//We delete the Messages
					if (messageSyncVar.deletedMessages != null) 
					{
						SyncMessageImplementation.DeleteMessages(messageSyncVar.deletedMessages);
					}
					
					//We mark the Messages as Read
					if (messageSyncVar.readMessages != null) 
					{
						SyncMessageImplementation.MarkReadMessages(messageSyncVar.readMessages);
					}
				}
				
				return true;
			}
			catch (Exception)
			{	
				// Steps already applied before the exception are not undone here.
				return false;
			}
		}
		
		
		private static void MarkReadMessages(long?[] readMessages)
		{
			foreach (long? messageId in readMessages)
			{
				if (messageId != null) 
				{
					// Null entries are skipped; each remaining nullable id is turned into a plain
					// long through its string form.
					Message.MarkMessageAsRead(long.Parse(messageId.ToString()));
				}
			}
		}
		
		private static void DeleteMessages(long?[] deletedMessages)
		{
			foreach (long? messageId in deletedMessages)
			{
				if (messageId != null) 
				{
					Message.DeleteMessage(long.Parse(messageId.ToString()));
				}
			}
		}
		
		private static void InsertNewMessages(Com.Talvivia.WebService.syncMessage[] newMessages)
        {
		    
			//We Save the new Messages
			if (newMessages != null) 
			{
				// The array is sized for every incoming message. A message whose card is not found
				// locally, or whose type has no local mapping, leaves a null slot, so
				// CreateMessages can receive nulls.
				SolvaNor.Message[] msgList = new SolvaNor.Message[newMessages.Length];
				int index = 0;
				
				foreach (Com.Talvivia.WebService.syncMessage message in newMessages)
				{
					//Only adds the messages that are linked with actual cards.
					Card card = Card.GetCardById(message.messageCardId);
					
					if(card != null) {					
						// Dates the service did not mark as specified stay null instead of taking
						// DateTime's default.
						DateTime ? messageExpirationDate = null;
						DateTime ? messageSentDate = null;
						
						if (message.messageExpirationDateSpecified) 
						{
							messageExpirationDate = message.messageExpirationDate;
						}
						
						if (message.messageSentDateSpecified) 
						{
							messageSentDate = message.messageSentDate;
						}
						
						SolvaNor.Message.MessageType? newMessageType = SyncMessageImplementation.messageSyncTypeToMessageType(message.messageType);
						
						if (newMessageType != null)
						{
							// Each message is stored under the active user, which is looked up
							// again for every message.
							msgList[index] = new SolvaNor.Message(
									message.id,
									SolvaNor.User.GetActiveUser().userId,
									message.messageCardId, 
									messageExpirationDate,
									messageSentDate,
									(int) newMessageType,
									message.messageRead,
									message.messageContent);
						}
						
						index++;
					}
				}
				
				SolvaNor.Message.CreateMessages(msgList);
			}
		}
		
		private static SolvaNor.Message.MessageType? messageSyncTypeToMessageType(Com.Talvivia.WebService.messageType type) 
		{
			switch (type) 
			{
				// Only DISCOUNT and INFO map; any other service type yields null, and that message
				// is not created.
				case Com.Talvivia.WebService.messageType.DISCOUNT: return SolvaNor.Message.MessageType.DISCOUNT;
				case Com.Talvivia.WebService.messageType.INFO: return SolvaNor.Message.MessageType.INFO;
				default: return null;
			}
		}
		
		/**
		 * Returns a list of the reads Messages for the current user
		 */
		public static long[] ListMessagesRead() 
		{
			// Returns null, not an empty array, when the user has no read messages, so callers
			// must check for null.
			List<SolvaNor.Message> messageList = Message.GetReadAllMessagesByUser(SolvaNor.User.GetActiveUser().userId);
			
			if (messageList.Count > 0) 
			{
				long[] result = new long[messageList.Count];
				for (int i = 0; i < messageList.Count; i++) {
					result[i] = messageList[i].messageId;	
				}
				
				return result;				
			} 
			else 
			{
				return null;
			}	
		}
		
		/**
		 * Returns a list of the deleted Messages for the current user
		 */
		public static long[] ListMessagesDeleted() 
		{
			List<SolvaNor.Message> messageList = Message.GetDeletedMessagesByUser(SolvaNor.User.GetActiveUser().userId);
			
			if (messageList.Count > 0) 
			{
				long[] result = new long[messageList.Count];
				for (int i = 0; i < messageList.Count; i++) {
					result[i] = messageList[i].messageId;
				}
				
				return result;
			} 
			else 
			{
				return null;
			}
		}
		
		public static long[] ListMessagesRemainder() 
		{
			// Same pattern as the read and deleted lists; for example, three matching messages
			// give a three-element id array, and none gives null.
			List<SolvaNor.Message> messageList = Message.GetNonDeletedNonReadMessagesByUser(SolvaNor.User.GetActiveUser().userId);
			
			if (messageList.Count > 0) 
			{
				long[] result = new long[messageList.Count];
				for (int i = 0; i < messageList.Count; i++) {
					result[i] = messageList[i].messageId;
				}
				
				return result;
			} 
			else 
			{
				return null;
			}
		}
	}
}
