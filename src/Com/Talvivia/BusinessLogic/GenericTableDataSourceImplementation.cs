/*
 * Holds the rows of a generic table as a list of GenericTableEntity and rebuilds that list from
 * different sources, depending on the table's GenericTableDataSourceType. Card tables are refilled
 * by Search, which runs MyCardsSearch or AddCardSearch and passes the resulting dictionary to
 * ApplyFilter. SearchForThread returns that dictionary instead, so a caller can apply it later.
 * Message inbox tables are rebuilt from stored messages by BuildUserUnreadMessagesList or
 * BuildCardMessagesList. Readers use RowsCount, IsEmpty and GetAt; after Dispose the list is null
 * and only the members that check for null keep working.
 */
using System;
using System.Collections.Generic;
using Com.Talvivia.BusinessLogic.TableContent;
using SolvaNor;

namespace Com.Talvivia.BusinessLogic
{
    public class GenericTableDataSourceImplementation
    {      
        /// <summary>
        /// The single row store that every member reads or rebuilds; it is null only after Dispose
        /// or after null is assigned through FilteredEntities.
        /// </summary>
        private List<GenericTableEntity> filteredEntities;
        /// <summary>
        /// Selects which search and which list-building branch applies; members whose type does not
        /// match either do nothing or report failure.
        /// </summary>
        private GenericTableDataSourceType type;

        public void removeElement(int index)
        {
            // An index at or past the end is ignored instead of throwing.
            if(filteredEntities.Count > index)
            {
                filteredEntities.RemoveAt(index);
            }
        }

        /// <summary>
        /// Object to lock threads when calling Applyfilters method
        /// </summary>
        private object lockApplyFilters = new object();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">type</param>
        public GenericTableDataSourceImplementation(GenericTableDataSourceType type)
        {
            this.type = type;
            filteredEntities = new List<GenericTableEntity>();
        }

        /// <summary>
        /// Appends after the existing rows without clearing them, so adding the same list twice
        /// duplicates its rows.
        /// </summary>
        public void AddRange(List<GenericTableEntity> list)
        {
            filteredEntities.AddRange(list);
        }

        public void UpdateDateSource(List<GenericTableEntity> entitiesList)
        {
            // After Dispose the list is null and this call does nothing; otherwise the same list
            // instance is kept and refilled, so anyone holding it through FilteredEntities sees
            // the new rows.
            if (filteredEntities != null)
            {
                filteredEntities.Clear();

                foreach (GenericTableEntity entity in entitiesList)
                {
                    filteredEntities.Add(entity);
                }
            }
        }

        /// <summary>  
        /// returns number of rows of the data source
        /// </summary> 
        /// <returns>number of rows of the data source</returns>
        public int RowsCount()
        {
            // Reports 0 instead of throwing once Dispose has nulled the list.
            if (filteredEntities != null)
            {
                return filteredEntities.Count;
            }
            return 0;
        }

        /// <summary>  
        /// returns true if the data source is null or its number of rows equals zero
        /// </summary> 
        /// <returns>true if the data source is null or its number of rows equals zero</returns>
        public bool IsEmpty
        {
            get
            {
                return filteredEntities == null || !(filteredEntities.Count > 0);
            }
        }

        /// <summary>  
        /// true if any cell is an image cell
        /// </summary> 
        /// <returns>true if any cell is an image cell</returns>
        public bool IsImageTable()
        {
            // Stops at the first entity whose ImageId is set and not 0; an empty list yields
            // false.
            foreach (GenericTableEntity entity in filteredEntities)
            {
                if (entity.ImageId != null && entity.ImageId != 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>  
        /// search logic
        /// </summary> 
        /// <param name="searchText">string to be used with the search</param>
        /// <returns>true if the search went ok, false if not</returns>
        public bool Search(string searchText, string myCardsAccessoryImage, string addCardAccessoryImage)
        {

            try
            {
                //search only works with strings in lower case
                if (!string.IsNullOrEmpty(searchText))
                {
                    searchText = searchText.ToLower();
                }

                // The type decides both the search class and which accessory image argument is
                // used; the other image argument is ignored.
                switch (type)
                {
                    case GenericTableDataSourceType.MyCards:
                        MyCardsSearch search = new MyCardsSearch();
                        Dictionary<long, CardViewDTO> filteredCardsDTODictionary = search.CardsFilter(searchText);
                        // ApplyFilter replaces every row and also empties the dictionary it
                        // receives.
                        ApplyFilter(filteredCardsDTODictionary, myCardsAccessoryImage);

                        //release search object from memory
                        search = null;

                        return true;
                    case GenericTableDataSourceType.AddCard:
                        AddCardSearch addCardsSearch = new AddCardSearch();
                        Dictionary<long, CardViewDTO> filteredAddCardsDTODictionary = addCardsSearch.CardsFilter(searchText);
                        ApplyFilter(filteredAddCardsDTODictionary, addCardAccessoryImage);

                        //release search object from memory
                        addCardsSearch = null;

                        return true;
                    default:
                        // Types other than MyCards and AddCard leave the rows untouched and report
                        // false.
                        return false;
                }
            }
            catch (Exception)
            {
                // Any exception from the search or from building rows is swallowed and reported as
                // false; if ApplyFilter failed midway, the rows may already be cleared or only
                // partly rebuilt.
                return false;
            }
            
        }

        /// <summary>  
        /// search logic used in the search loading thread
        /// </summary> 
        /// <param name="searchText">string to be used with the search</param>
        /// <returns>dictionary with filtered results</returns>
        public Dictionary<long, CardViewDTO> SearchForThread(string searchText)
        {
            try
            {
                // Unlike Search, this leaves the rows untouched, so a background thread can run
                // the query and hand the result to ApplyFilter later.
                switch (Type)
                {
                    case GenericTableDataSourceType.MyCards:
                        MyCardsSearch search = new MyCardsSearch();
                        // A null searchText makes ToLower throw, and the catch turns that into a
                        // null result, the same result an unknown type gives.
                        Dictionary<long, CardViewDTO> filteredCardsDTODictionary = search.CardsFilter(searchText.ToLower());

                        //release search object from memory
                        search = null;

                        return filteredCardsDTODictionary;
                    case GenericTableDataSourceType.AddCard:
                        AddCardSearch addCardsSearch = new AddCardSearch();
                        Dictionary<long, CardViewDTO> filteredAddCardsDTODictionary = addCardsSearch.CardsFilter(searchText.ToLower());

                        //release search object from memory
                        addCardsSearch = null;

                        return filteredAddCardsDTODictionary;
                    default:
                        return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>  
        /// build the complete data source again using a dictionary
        /// </summary> 
        public void ApplyFilter(Dictionary<long, CardViewDTO> filteredCardsDTODictionary, string cellAccessory)
        {

            // Only ApplyFilter takes this lock, so two concurrent ApplyFilter calls cannot
            // interleave their rows; other members do not wait on it.
            lock (lockApplyFilters)
            {

                // Clearing first also empties the previous list object for any caller still
                // holding it through FilteredEntities, before a fresh list replaces it.
                filteredEntities.Clear();
                filteredEntities = new List<GenericTableEntity>();

                System.Collections.IDictionaryEnumerator en = filteredCardsDTODictionary.GetEnumerator();
                while (en.MoveNext())
                {
                    // Each value is read as a CardViewDTO and becomes one row with the given
                    // accessory image, in the dictionary's enumeration order.
                    CardViewDTO cardDTO = en.Value as CardViewDTO;

                    GenericTableEntity entity = new GenericTableEntity(cardDTO.carddefinitionabstractProgramName, cardDTO.cardSecondName,
                        cardDTO.carddefinitionabstractImage, cellAccessory, cardDTO.hasMessageDiscount, cardDTO.hasMessageUnreadInfo, cardDTO);

                    filteredEntities.Add(entity);
                }

                // The caller's dictionary is emptied afterwards, so it cannot be read again once
                // passed here; a null dictionary throws after the old rows are already cleared.
                en = null;

                //clear dictionary
                filteredCardsDTODictionary.Clear();
                filteredCardsDTODictionary = null;
            }
        }
        /// <summary>  
        /// retrieves the entity at certain position
        /// </summary> 
        /// <returns>GenericTableEntity each entity</returns>
        public GenericTableEntity GetAt(int position)
        {
            // Uses the list indexer directly, so a position outside 0 to RowsCount-1 throws.
            return filteredEntities[position];
        }

        /// <summary>
        /// Getter and setter for tableEntities private variable
        /// </summary>
        public List<GenericTableEntity> FilteredEntities
        {
            // Replaces the list instance outright, null included; every later member works on
            // whatever was assigned.
            set { this.filteredEntities = value; }
            get
            {
                return filteredEntities;
            }
        }

        public void BuildUserUnreadMessagesList()
        {
            // Only MessageInbox sources are rebuilt; sources of any other type keep their rows.
            if (GenericTableDataSourceType.MessageInbox.Equals(type))
            {
                // Clearing happens before the user check, so without an active user the table ends
                // up empty.
                filteredEntities.Clear();

                User user = User.GetActiveUser();

                // Without an account (trial mode) there is no active user and no messages.
                if (user == null)
                {
                    return;
                }

                // One row is added per message, in the order the query returns them.
                List<Message> messages = Message.GetMessagesByUserSortedBySentDateAndMessageRead(user.userId);

            

                foreach(Message msg in messages)
                {

                    string messageExpirationDateString = null;

                    // Messages without an expiry date get a null expiry text; otherwise the text
                    // is the localized prefix followed by the short date.
                    if (msg.messageExpirationDate != null)
                    {
                        DateTime messageExpirationDate = (DateTime)msg.messageExpirationDate;
                        messageExpirationDateString = Localization.Localize.LocalizeString("com.talvivia.Message.ExpiresOn.STRING") + messageExpirationDate.ToShortDateString();
                    }

                    // -1 means there is no card image; it stays when the card is not found or its
                    // image cannot be loaded.
                    long cardImageId = -1;

                    Card card = Card.GetCardById(msg.messageCardId);

                    if (card != null)
                    {
                        CardDefinitionAbstract cda = card.GetCardDefinitionAbstract();
                        // A card definition without an image value leaves cardImageId at -1.
                        Image image = cda.carddefinitionabstractImage.HasValue ? Image.GetImageById(cda.carddefinitionabstractImage.Value) : null;

                        if (image != null)
                        {
                            cardImageId = image.imageId;
                        }
                    }

                    bool hasLoyaltyButtonsView = false;
                    bool hasSpecialMessageImage = false;
                    // Discount messages set the special image flag and info messages set the
                    // loyalty buttons flag; any other type leaves both false.
                    switch (msg.messageType)
                    {
                        case (int)Message.MessageType.DISCOUNT:
                            hasSpecialMessageImage = true;
                            break;
                        case (int)Message.MessageType.INFO:
                            hasLoyaltyButtonsView = true;
                            break;
                    }

                    bool isMessageNew = false;

                    // Only a messageRead value equal to false marks the row as new.
                    if (msg.messageRead == false)
                    {
                        isMessageNew = true;
                    }

                    // This overload takes the card image id, while BuildCardMessagesList uses the
                    // overload that takes an icon name instead.
                    MessageTableEntity entity = new MessageTableEntity(msg.messageContent, messageExpirationDateString, cardImageId, "greenArrow.png", hasLoyaltyButtonsView, hasSpecialMessageImage, isMessageNew, msg);
                    filteredEntities.Add(entity);
                }
            }
        }

        public void BuildCardMessagesList(long cardId)
        {

            if (GenericTableDataSourceType.MessageInbox.Equals(type))
            {
                // The purge runs before the card's messages are queried and before the old rows
                // are cleared.
                Message.DeleteAllExpiredMessages();

                filteredEntities.Clear();

                List<Message> messages = Message.GetMessagesByCardSortedBySentDate(cardId);

                foreach (Message msg in messages)
                {

                    string messageExpirationDateString = null;

                    if (msg.messageExpirationDate != null)
                    {
                        DateTime messageExpirationDate = (DateTime)msg.messageExpirationDate;
                        messageExpirationDateString = Localization.Localize.LocalizeString("com.talvivia.Message.ExpiresOn.STRING") + messageExpirationDate.ToShortDateString();
                    }
                    
                    string specialMessageImage = null;

                    // Discount maps to MessageTableEntity.promoIcon and info maps to infoIcon; any
                    // other type gets no icon.
                    switch (msg.messageType)
                    {
                        case (int)Message.MessageType.DISCOUNT:
                            specialMessageImage = MessageTableEntity.promoIcon;

                            break;
                        case (int)Message.MessageType.INFO:
                            specialMessageImage = MessageTableEntity.infoIcon;

                            break;
                        default:
                            specialMessageImage = null;

                            break;
                    }

                    bool isMessageNew = false;

                    if (msg.messageRead == false)
                    {
                        isMessageNew = true;
                    }

                    MessageTableEntity entity = new MessageTableEntity(msg.messageContent, messageExpirationDateString,  specialMessageImage, "greenArrow.png", isMessageNew, msg);
                    filteredEntities.Add(entity);
                }
 
            }     
        }

        /// <summary>
        /// Getter and setter for type private variable
        /// </summary>
        public GenericTableDataSourceType Type
        {
            // Changing the type redirects the next Search, SearchForThread or build call; existing
            // rows are not rebuilt.
            set { this.type = value; }
            get
            {
                return type;
            }

        }

        /// <summary>
        /// Afterwards RowsCount, IsEmpty and UpdateDateSource tolerate the null list, while members
        /// that use it directly, such as GetAt, AddRange and ApplyFilter, throw until
        /// FilteredEntities assigns a new list.
        /// </summary>
        public void Dispose()
        {
            if (filteredEntities != null)
            {
                filteredEntities.Clear();
                filteredEntities = null;
            }
        }
    }
}
