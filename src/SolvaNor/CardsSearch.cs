/*
 * Runs a staged card search for a text. It first finds names that start with the text, then names
 * containing it, then merchant names starting with and containing it, then keywords, and it
 * repeats the name stages for private cards when asked. Before each later stage, the IDs found so
 * far become a NOT IN filter, so each card keeps the first stage that matched it, and all results
 * merge by Id into one dictionary. Subclasses supply the full SQL through FilterQuery and the key
 * column through GetPrimaryKeyFieldName. With messages enabled, a last pass flags cards that have
 * info or discount messages for the active user.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using SolvaNor.DataAccess;
using FenreLix;

namespace SolvaNor {
	
public abstract class CardsSearch {
	
	#region Fields ---------------------------------------------------------------

	protected const string QueryForUser                      = " cardUserId = ";
	protected const string QueryForProgramName               = " carddefinitionabstractProgramName LIKE ";
	protected const string QueryForMerchantName              = " carddefinitionabstractMerchantName LIKE ";
	protected const string QueryForKeywords                  = " carddefinitionKeywords LIKE ";

	protected const string SqlAndString                      = " AND ";
	protected const string SqlWhereString                    = " WHERE ";
	protected const string OrderCardDefinitionString         = " Order by carddefinitionabstractProgramName ASC, carddefinitionRanking ASC";
	protected const string OrderPrivateCardString            = " Order by carddefinitionabstractProgramName ASC";
	
	/// <summary>
	/// Set only by the constructors; when true, each name stage runs a second time with
	/// isPrivateCard true.
	/// </summary>
	protected bool isToSearchPrivateCardsToo;
	/// <summary>
	/// When true, CardsFilter ends by flagging cards from the active user's messages.
	/// </summary>
	protected bool isToSearchForMessages;
	
	#endregion
	
	#region Abstract methods ---------------------------------------------------------------

    protected abstract List<CardViewDTO> FilterQuery(string searchStringQuery,bool isPrivateCard);
	
	protected abstract string GetPrimaryKeyFieldName();
	
	#endregion

	/// <summary>
	/// Delegates with message flagging turned off.
	/// </summary>
	public CardsSearch(bool isToSearchPrivateCardsToo) : this(isToSearchPrivateCardsToo, false)
	{}
	
	public CardsSearch(bool isToSearchPrivateCardsToo, bool isToSearchForMessages) {
		this.isToSearchPrivateCardsToo = isToSearchPrivateCardsToo;
		this.isToSearchForMessages = isToSearchForMessages;
	}

	/// <summary>
	/// Doubles each single quote so the text stays inside one quoted SQL literal, so it's becomes
	/// it''s; null is returned as null.
	/// </summary>
	protected static string EscapeSqlText(string text) {
		return text == null ? null : text.Replace("'", "''");
	}

	/// <summary>
	/// Runs the SQL on the shared database controller and maps the rows to T. Any failure,
	/// connection errors included, is rethrown as a plain Exception whose message is the key
	/// error.General.STRING, so callers see only that key.
	/// </summary>
	protected List<T> QueryEntity<T>(string sql, IOrmEntity entity) where T:IOrmEntity, new() {
		try {
			OrmController ormController = Util.GetSingletonDataBase();
	    	return ormController.Query<T>(sql);
		}
		catch (SQLiteDBConnectionException e) {
			throw new Exception("error.General.STRING");
		}
		catch (Exception e)
		{
			throw new Exception("error.General.STRING");
		}
	}

    /// <summary>
    ///   Filter the search by the criteria of search.
    ///   Sorted alphabetically.
    /// </summary>
    /// <param name="searchString">String that user inputs for searching.</param>
    /// <returns>Cards found for the searching.</returns>
    public Dictionary<long, CardViewDTO> CardsFilter(string searchString)
    {
		// Every stage adds into this one dictionary; a card found in an earlier stage is never
		// replaced by a later one.
		Dictionary<long, CardViewDTO> cardsDTODictionaryResult = new Dictionary<long, CardViewDTO>();
    	List<CardViewDTO> cardsListTemp = null;
		string filterByDictionaryCardViewIDs = null;
		
		//Leading search of Program Name
 		cardsListTemp = GetLeadingQueryForProgramName(searchString, false);
        // With an empty search string, this stage sends an empty fragment, so the subclass returns
        // every card its own filters allow, and the text stages below are skipped.
        cardsDTODictionaryResult = UpdateCardsDTOSearchListResult(cardsDTODictionaryResult, cardsListTemp); 
		
		//Leading search of Program Name also in cards private 
		if (isToSearchPrivateCardsToo) {
        	// No exclusion prefix is passed here, so cards already found may come back; the Id
        	// check in UpdateCardsDTOSearchListResult drops them.
        	cardsListTemp = GetLeadingQueryForProgramName(searchString, true);
        	cardsDTODictionaryResult = UpdateCardsDTOSearchListResult(cardsDTODictionaryResult, cardsListTemp); 
		}
		
		if (!String.IsNullOrEmpty(searchString)) {
			// Rebuilt before each stage so the NOT IN list includes the cards the previous stage
			// added.
			filterByDictionaryCardViewIDs = CreateFilterByDictionaryCardViewIDs(cardsDTODictionaryResult);	
			//Trailing search of Program Name
            cardsListTemp = GetTrailingQueryForProgramName(searchString, filterByDictionaryCardViewIDs, false);
            cardsDTODictionaryResult = UpdateCardsDTOSearchListResult(cardsDTODictionaryResult, cardsListTemp);
            
            //Trailing search of Program Name also in cards private 
		    if (isToSearchPrivateCardsToo) {
				filterByDictionaryCardViewIDs = CreateFilterByDictionaryCardViewIDs(cardsDTODictionaryResult);	
        		cardsListTemp = GetTrailingQueryForProgramName(searchString, filterByDictionaryCardViewIDs, true);
        		cardsDTODictionaryResult = UpdateCardsDTOSearchListResult(cardsDTODictionaryResult, cardsListTemp); 		
		    }
     
			filterByDictionaryCardViewIDs = CreateFilterByDictionaryCardViewIDs(cardsDTODictionaryResult);	
            //Leading search of Merchant Name
            cardsListTemp = GetLeadingQueryForMerchantName(searchString, filterByDictionaryCardViewIDs, false);
            cardsDTODictionaryResult = UpdateCardsDTOSearchListResult(cardsDTODictionaryResult, cardsListTemp);

            //Leading search of Merchant Name also in cards private
		    if (isToSearchPrivateCardsToo) {
				filterByDictionaryCardViewIDs = CreateFilterByDictionaryCardViewIDs(cardsDTODictionaryResult);	
        		cardsListTemp = GetLeadingQueryForMerchantName(searchString, filterByDictionaryCardViewIDs, true);
        		cardsDTODictionaryResult = UpdateCardsDTOSearchListResult(cardsDTODictionaryResult, cardsListTemp); 		
		    }			

			filterByDictionaryCardViewIDs = CreateFilterByDictionaryCardViewIDs(cardsDTODictionaryResult);	
            //Trailing search of Merchant Name
            cardsListTemp = GetTrailingQueryForMerchantName(searchString, filterByDictionaryCardViewIDs, false);
            cardsDTODictionaryResult = UpdateCardsDTOSearchListResult(cardsDTODictionaryResult, cardsListTemp);

            //Trailing search of Merchant Name also in cards private
		    if (isToSearchPrivateCardsToo) {
				filterByDictionaryCardViewIDs = CreateFilterByDictionaryCardViewIDs(cardsDTODictionaryResult);	
        		cardsListTemp = GetTrailingQueryForMerchantName(searchString, filterByDictionaryCardViewIDs, true);
        		cardsDTODictionaryResult = UpdateCardsDTOSearchListResult(cardsDTODictionaryResult, cardsListTemp); 		
		    }	
		    		
			filterByDictionaryCardViewIDs = CreateFilterByDictionaryCardViewIDs(cardsDTODictionaryResult);	
            //Keywords search    
            cardsListTemp = GetQueryForKeywords(searchString, filterByDictionaryCardViewIDs);
            cardsDTODictionaryResult = UpdateCardsDTOSearchListResult(cardsDTODictionaryResult, cardsListTemp);
		}	

		// This also runs for an empty search string; with no active user, the cards come back
		// without flags.
		if (isToSearchForMessages) {
			User activeUser = User.GetActiveUser();
			if (activeUser != null) {
				List<Message> messageList = Message.GetMessagesByUser(activeUser.userId);
				cardsDTODictionaryResult = UpdateCardsDTOSearchListWithMessages(cardsDTODictionaryResult, messageList);
			}
		}
		
        return cardsDTODictionaryResult;
    }
    
	/// <summary>
	/// Turns the found keys into a prefix such as carddefinitionabstractId NOT IN ( 3, 8, 12) AND ,
	/// which the fragment builders put before their own condition. A comma goes after every key but
	/// the last, because i counts from 1 up to Count. A null or empty dictionary gives null, so the
	/// builders add no prefix.
	/// </summary>
	private string CreateFilterByDictionaryCardViewIDs(Dictionary<long, CardViewDTO> cardsDTODictionaryResult){
		if (cardsDTODictionaryResult != null && cardsDTODictionaryResult.Count > 0) {
			String primaryKeyFieldName = GetPrimaryKeyFieldName();
			StringBuilder filterByDictionaryCardViewIDs = new StringBuilder(primaryKeyFieldName); 
			filterByDictionaryCardViewIDs.Append(" NOT IN ( ");
			int countCardsDTODictionaryResult = cardsDTODictionaryResult.Count; 
			int i = 1;
			foreach (long idCardViewDTOResult in cardsDTODictionaryResult.Keys) {
				filterByDictionaryCardViewIDs.Append(idCardViewDTOResult);	
                if (i > 0 && i < countCardsDTODictionaryResult) {
                    filterByDictionaryCardViewIDs.Append(", ");
                }
                i++;
			}   
            filterByDictionaryCardViewIDs.Append(") AND ");
			return filterByDictionaryCardViewIDs.ToString();	
		}	
		return null;
	}

    /// <summary>
    /// Matches the lower-cased name against the range from the text to the text plus zzz, in string
    /// order. For visa, the name visa gold passes because it sorts between visa and visazzz. The
    /// search text is compared as given, and no exclusion prefix is taken because this stage runs
    /// first.
    /// </summary>
    protected List<CardViewDTO> GetLeadingQueryForProgramName(string searchString, bool isPrivateCard)
    {
        StringBuilder filterLeadingQueryProgram = new StringBuilder();
		if (!String.IsNullOrEmpty(searchString)) {
			filterLeadingQueryProgram.Append("lower(carddefinitionabstractProgramName) >= '");
			filterLeadingQueryProgram.Append(EscapeSqlText(searchString));
			filterLeadingQueryProgram.Append("' AND lower(carddefinitionabstractProgramName) < '");
			filterLeadingQueryProgram.Append(EscapeSqlText(searchString));
			filterLeadingQueryProgram.Append("zzz'");
		}
	    
		return FilterQuery(filterLeadingQueryProgram.ToString(), isPrivateCard);
	}
	
	/// <summary>
	/// Substring match with LIKE '%text%', placed after the prefix that excludes cards already
	/// found; an empty text sends an empty fragment.
	/// </summary>
	protected List<CardViewDTO> GetTrailingQueryForProgramName(string searchString, string filterByDictionaryCardViewIDs, bool isPrivateCard)
	{
		StringBuilder filterTrailingQueryProgram = new StringBuilder();
		if (!String.IsNullOrEmpty(searchString)) {
			if (!String.IsNullOrEmpty(filterByDictionaryCardViewIDs)){
				filterTrailingQueryProgram.Append(filterByDictionaryCardViewIDs);
			}
			filterTrailingQueryProgram.Append(QueryForProgramName);
        	filterTrailingQueryProgram.Append("'%");
        	filterTrailingQueryProgram.Append(EscapeSqlText(searchString));
        	filterTrailingQueryProgram.Append("%'");
        }	    
        return FilterQuery(filterTrailingQueryProgram.ToString(), isPrivateCard);
	}

    /// <summary>
    /// Uses the same range test as the leading program-name stage, applied to the merchant name and
    /// placed after the exclusion prefix.
    /// </summary>
    protected List<CardViewDTO> GetLeadingQueryForMerchantName(string searchString, string filterByDictionaryCardViewIDs, bool isPrivateCard)
    {
    	StringBuilder filterLeadingQueryMerchant = new StringBuilder();
    	
		if (!String.IsNullOrEmpty(searchString)) {
			if (!String.IsNullOrEmpty(filterByDictionaryCardViewIDs)){
				filterLeadingQueryMerchant.Append(filterByDictionaryCardViewIDs);
			}
        	filterLeadingQueryMerchant.Append("lower(carddefinitionabstractMerchantName) >= '");
        	filterLeadingQueryMerchant.Append(EscapeSqlText(searchString));
        	filterLeadingQueryMerchant.Append("' AND lower(carddefinitionabstractMerchantName) < '");
        	filterLeadingQueryMerchant.Append(EscapeSqlText(searchString));
        	filterLeadingQueryMerchant.Append("zzz'");
        }	    
        return FilterQuery(filterLeadingQueryMerchant.ToString(), isPrivateCard);
    }
	
	/// <summary>
	/// Substring match on the merchant name, placed after the exclusion prefix.
	/// </summary>
	protected List<CardViewDTO> GetTrailingQueryForMerchantName(string searchString, string filterByDictionaryCardViewIDs, bool isPrivateCard)
	{
		StringBuilder filterTrailingQueryMerchant = new StringBuilder();
		
		if (!String.IsNullOrEmpty(searchString)) {
			if (!String.IsNullOrEmpty(filterByDictionaryCardViewIDs)){
				filterTrailingQueryMerchant.Append(filterByDictionaryCardViewIDs);
			}
            filterTrailingQueryMerchant.Append(QueryForMerchantName);
        	filterTrailingQueryMerchant.Append("'%");
        	filterTrailingQueryMerchant.Append(EscapeSqlText(searchString));
        	filterTrailingQueryMerchant.Append("%'");
        }
	    return FilterQuery(filterTrailingQueryMerchant.ToString(), isPrivateCard);
	}

	/// <summary>
	/// Passes isPrivateCard false whatever isToSearchPrivateCardsToo holds, so keywords are
	/// searched in a single pass.
	/// </summary>
	protected List<CardViewDTO> GetQueryForKeywords(string searchString, string filterByDictionaryCardViewIDs)
	{
		StringBuilder filterQueryKeywords = new StringBuilder();
	
		if (!String.IsNullOrEmpty(searchString)) {
			if (!String.IsNullOrEmpty(filterByDictionaryCardViewIDs)){
				filterQueryKeywords.Append(filterByDictionaryCardViewIDs);
			}
	   		filterQueryKeywords.Append(QueryForKeywords);
	    	filterQueryKeywords.Append("'%");
	    	filterQueryKeywords.Append(EscapeSqlText(searchString));
	    	filterQueryKeywords.Append("%'");
		}
		return FilterQuery(filterQueryKeywords.ToString(), false);
	}

	/// <summary>
	/// Adds each card whose Id is not yet a key, keeping the first card seen for each Id, and
	/// returns the same dictionary it changed. The list must not be null, because foreach over null
	/// throws.
	/// </summary>
	protected Dictionary<long, CardViewDTO> UpdateCardsDTOSearchListResult(Dictionary<long, CardViewDTO> cardsDictionaryResult, List<CardViewDTO> cardsListTemp)
	{
	    foreach (CardViewDTO cardViewDTO in cardsListTemp) {
		    if (!cardsDictionaryResult.ContainsKey(cardViewDTO.Id)) {
				cardsDictionaryResult.Add(cardViewDTO.Id, cardViewDTO);
		    }
		}
		
		return cardsDictionaryResult;
   }

    /// <summary>
    /// Returns a new dictionary with the same keys and the same card objects. The flags are set on
    /// those objects in place, so the input dictionary sees the changes too. Messages are matched
    /// on cardId, not on the dictionary key. An INFO message sets hasMessageUnreadInfo only while
    /// it is unread, and a DISCOUNT message sets hasMessageDiscount whether or not it is read.
    /// Flags are only ever set to true here, and every message is checked against every card.
    /// </summary>
    protected Dictionary<long, CardViewDTO> UpdateCardsDTOSearchListWithMessages(Dictionary<long, CardViewDTO> cardsDictionaryResultTmp, List<Message> messageList)
    {
        Dictionary<long, CardViewDTO> cardDictionaryUpdated = new Dictionary<long, CardViewDTO>();
        
		// The Dictionary enumerator also implements IDictionaryEnumerator, which yields Key and
		// Value as objects; that is why the as and long casts appear below.
		IDictionaryEnumerator IDictEnumerator = (IDictionaryEnumerator)cardsDictionaryResultTmp.GetEnumerator();  
   		while (IDictEnumerator.MoveNext())
   		{
   			CardViewDTO cardViewDTO = IDictEnumerator.Value as CardViewDTO;
   			
		    foreach (Message message in messageList) {
				if (message.messageCardId == cardViewDTO.cardId) {
					if (message.messageType == (int)Message.MessageType.INFO) {
						if (!message.messageRead) {
							cardViewDTO.hasMessageUnreadInfo = true;
						}
					}
					else if (message.messageType == (int)Message.MessageType.DISCOUNT) {
						cardViewDTO.hasMessageDiscount = true;
					}
				}
			}
			
			cardDictionaryUpdated.Add((long) IDictEnumerator.Key, cardViewDTO);	
        }
        
        return cardDictionaryUpdated;
    }
}
}
