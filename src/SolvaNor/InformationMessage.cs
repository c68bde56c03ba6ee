/*
 * Stores short per-view messages in the InformationMessage table and offers static helpers to
 * create, show, update and delete them through the OrmController from Util.GetSingletonDataBase.
 * Each message belongs to a view id, may be tied to an object id, and is stamped with the active
 * user's id when it is created. Several of the queries and deletes narrow by that user again when
 * one is active. Filters are built as SQL text from the numeric ids and run by QueryEntity. As in
 * Image, failures surface as an Exception with the message key "error.General.STRING".
 */
using System;
using System.Collections.Generic;
using System.Text;
using SolvaNor.DataAccess;
using SolvaNor.Attributes;

namespace SolvaNor
{
    public class InformationMessage : IOrmEntity
    {
        [TableColumn(IsPrimaryKey = true)]
	    //Atributo para persistencia em banco da chave informationmessageId
	    public long informationmessageId;

	    [TableColumn]
	    //Atributo para persistencia em banco da chave informationmessageMessageKey
	    public string informationmessageMessageKey;

	    [TableColumn]
	    //Atributo para persistencia em banco da chave informationmessageIconPath
	    public string informationmessageIconPath;

	    [TableColumn]
	    //Atributo para persistencia em banco da chave informationmessageTimerMiliSeconds
	    public int informationmessageTimerMiliSeconds;

	    [TableColumn]
	    //Atributo para persistencia em banco da chave informationmessageIsVisible
	    public bool informationmessageIsVisible;

	    [TableColumn]
	    //Atributo para persistencia em banco da chave informationmessageViewId
	    public int informationmessageViewId;

	    [TableColumn]
	    //Atributo para persistencia em banco da chave informationmessageUserId
	    public long? informationmessageUserId;

	    [TableColumn]
	    //Atributo para persistencia em banco da chave informationmessageObjectId
	    public long? informationmessageObjectId;

        [TableColumn]
        //Atributo para persistencia em banco da chave informationmessageShowOnlyOneTime
        public bool informationmessageShowOnlyOneTime;


        public long Id
        {
            get { return this.informationmessageId; }
            set { this.informationmessageId = value; }
        }

        /// <summary>
        /// Unlike the fields above, this has no TableColumn attribute, and it starts true for every
        /// new instance.
        /// </summary>
        private bool isToBeUpdatedInLocalDB = true;
        public bool IsToBeUpdatedInLocalDB
        {
            get { return this.isToBeUpdatedInLocalDB; }
            set { this.isToBeUpdatedInLocalDB = value; }
        }

         /// <summary>
         /// Defaults are not visible, no user, no object, no timer and the show-only-once flag off.
         /// </summary>
         public InformationMessage()
        {
             this.informationmessageId = 0;
                this.informationmessageMessageKey = null;
                this.informationmessageIconPath = null;
                this.informationmessageTimerMiliSeconds = 0;
                this.informationmessageIsVisible = false;
                this.informationmessageViewId = 0;
                this.informationmessageUserId = null;
                this.informationmessageObjectId = null;
                this.informationmessageShowOnlyOneTime = false;
        }

        /// <summary>
        /// Runs SQL through the ORM and maps the rows to InformationMessage. UPDATE and DELETE
        /// statements also go through here, and callers discard their result.
        /// </summary>
        private static List<InformationMessage> QueryEntity(String sql)
        {
            try
            {
                OrmController ormController = Util.GetSingletonDataBase();
                return ormController.Query<InformationMessage>(sql);

            }
            catch (FenreLix.SQLiteDBConnectionException)
            {
                throw new Exception("error.General.STRING");
            }
            catch (Exception)
            {
                throw new Exception("error.General.STRING");
            }
        }

        /// <summary>
        /// Marks every row in the table visible, for all users, views and objects.
        /// </summary>
        public static void SetAllMessagesVisible()
        {
            QueryEntity("UPDATE InformationMessage SET informationmessageIsVisible = 1");
        }

        /// <summary>
        /// Returns both messages for the object and messages with no object by joining two bodies
        /// with OR; when objectId is null, the two bodies are identical. Example: view 3, user
        /// filter on, active user 10 and object 42 give one group ending
        /// "informationmessageObjectId = 42" and another ending "informationmessageObjectId is
        /// null".
        /// </summary>
        public static List<InformationMessage> GetAllVisibleMessagesForView(int viewID, bool filterByUser, Nullable<long> objectId)
        {
            String sql = "SELECT * FROM InformationMessage WHERE ";

            String firstOption = CreateBodyQueryForGetAllVisibleMessages(viewID, filterByUser, objectId);
            String alternativeOption = CreateBodyQueryForGetAllVisibleMessages(viewID, filterByUser, null);



            sql += firstOption + " OR " + alternativeOption;

            return QueryEntity(sql);
        }

        /// <summary>
        /// Builds one parenthesised group: visible, this view, optionally this user, then the
        /// object test. The opening parenthesis is in viewSql and the closing one is in objectSQL,
        /// so the parts must stay in this order.
        /// </summary>
        private static String CreateBodyQueryForGetAllVisibleMessages(int viewID, bool filterByUser, Nullable<long> objectId)
        {
            String result = "";

            String viewSql = " (informationmessageIsVisible = 1 AND informationmessageViewId = "+viewID;
            result += viewSql;

            // User.GetActiveUser is called on every build, so each of the two groups in one query
            // looks up the user separately.
            User currentUser = User.GetActiveUser();

            if (filterByUser)
            {
                String userSQL = "";
                // With user filtering on and no active user, the filter compares against -1
                // instead of being dropped.
                long userId = -1;
                if (currentUser != null) {
                    userId = currentUser.userId;
                }
                
                userSQL = " AND informationmessageUserId = " + userId + " ";
                
                
                result += userSQL;
            }

            // SQL needs "is null" here because a comparison with "= NULL" is never true.
            String paramComparator = "is null";
            if (objectId.HasValue) {
                paramComparator = "= "+objectId.Value.ToString();
            }

            String objectSQL = " AND informationmessageObjectId "+paramComparator+") ";
            result += objectSQL;

            return result;
        }



        /**
         * Formas de update
         */
        
        public static void Update(InformationMessage informationMessage)
        {
            try
            {
                OrmController ormController = Util.GetSingletonDataBase();
                ormController.Update(informationMessage);
            }
            catch (FenreLix.SQLiteDBConnectionException)
            {
                throw new Exception("error.General.STRING");
            }
            catch (Exception)
            {
                throw new Exception("error.General.STRING");
            }
        }

        /// <summary>
        /// Behaves like CreateNewInformationMessage with showOnlyOneTime false.
        /// </summary>
        public static void CreateNewErrorInformationMessage(String messageKey, String iconPath, int viewId, long objectId, int timerMiliSeconds)
        {
            CreateNewInformationMessage(messageKey, iconPath, viewId, objectId, timerMiliSeconds, false);
        }

        /// <summary>
        /// Does nothing when no user is active, so this method never stores a message without a
        /// user id. The new message is saved as visible, and because objectId is a non-nullable
        /// long here, rows made by this method always have an object id.
        /// </summary>
        public static void CreateNewInformationMessage(String messageKey, String iconPath, int viewId, long objectId, int timerMiliSeconds, bool showOnlyOneTime)
        {
            User currentUser = User.GetActiveUser();

            if (currentUser != null) {
                try
                {
                    OrmController ormController = Util.GetSingletonDataBase();

                    InformationMessage informationMessage = new InformationMessage();
                    informationMessage.informationmessageIconPath = iconPath;
                    informationMessage.informationmessageIsVisible = true;
                    informationMessage.informationmessageMessageKey = messageKey;
                    informationMessage.informationmessageObjectId = objectId;
                    informationMessage.informationmessageShowOnlyOneTime = showOnlyOneTime;
                    informationMessage.informationmessageTimerMiliSeconds = timerMiliSeconds;
                    informationMessage.informationmessageViewId = viewId;
                    informationMessage.informationmessageUserId = currentUser.userId;
                    
                    ormController.Persist(informationMessage);

                }
                catch (FenreLix.SQLiteDBConnectionException)
                {
                    throw new Exception("error.General.STRING");
                }
                catch (Exception)
                {
                    throw new Exception("error.General.STRING");
                }
            }
        }

        /// <summary>
        /// Passes isForSpecificObject as false, so every message of the view is deleted whatever
        /// its object id, limited to the active user when there is one.
        /// </summary>
        public static void DeleteAllMessagesForView(int viewId)
        {
            DeleteMessages(viewId, null, false);
        }

        /// <summary>
        /// Passes a null object, so only this view's messages with no object id are deleted,
        /// limited to the active user when there is one.
        /// </summary>
        public static void DeleteAllMessagesForViewWithoutRemovingMessagesForSpecificObject(int viewId, Nullable<long> objectId)
        {
            DeleteAllMessagesForSpecificViewAndObject(viewId, null);
        }

        /// <summary>
        /// A null objectId produces the "is null" filter in DeleteMessages, which deletes only
        /// messages that have no object.
        /// </summary>
        public static void DeleteAllMessagesForSpecificViewAndObject(int viewId, Nullable<long> objectId)
        {
            DeleteMessages(viewId, new Nullable<long>[] { objectId }, true);
        }

        public static void DeleteAllMessagesForSpecificViewAndObjects(int viewId, Nullable<long>[] objectsId)
        {
            DeleteMessages(viewId, objectsId, true);
        }

        /// <summary>
        /// Builds one DELETE from the view id, an optional object filter and the active user. With
        /// isForSpecificObject set, non-null ids become " AND (id = a OR id = b)"; if none is
        /// usable, the filter falls back to messages with no object. Example: view 2, ids {4, null,
        /// 9} and user 7 give "... informationmessageViewId = 2 AND (informationmessageObjectId = 4
        /// OR informationmessageObjectId = 9) AND informationmessageUserId = 7 ".
        /// </summary>
        private static void DeleteMessages(int viewId, Nullable<long>[] objectsId, bool isForSpecificObject)
        {
            String sql = "DELETE FROM InformationMessage WHERE informationmessageViewId = " + viewId;

            if (isForSpecificObject)
            {
                String filteredObjects = "";
                if (objectsId != null && objectsId.Length > 0)
                {
                    for (int i = 0; i < objectsId.Length; i++)
                    {
                        Nullable<long> objectId = objectsId[i];
                        if (objectId.HasValue)
                        {
                            if (String.IsNullOrEmpty(filteredObjects))
                            {
                                filteredObjects += " AND (informationmessageObjectId = "+objectId.Value.ToString();
                            }
                            else
                            {
                                filteredObjects += " OR informationmessageObjectId = " + objectId.Value.ToString();
                            }
                        }
                    }
                    // Closes the parenthesis opened with the first id, and is skipped when no id
                    // was added so that no lone ")" is appended.
                    if (!String.IsNullOrEmpty(filteredObjects))
                    {
                        filteredObjects += ")";
                    }
                }
                if (String.IsNullOrEmpty(filteredObjects))
                {
                    filteredObjects = " AND informationmessageObjectId is null";
                }

                sql += filteredObjects;
            }

            // Without an active user, no user condition is added, so matching messages of every
            // user are deleted.
            User currentUser = User.GetActiveUser();
            if (currentUser != null) {
                sql += " AND informationmessageUserId = " + currentUser.userId + " ";
            }

            QueryEntity(sql);
        }

        /// <summary>
        /// Unlike DeleteMessages, this adds no user condition. It does nothing for a null or empty
        /// array or one that holds only null ids.
        /// </summary>
        public static void RemoveInformationMessagesByObjectsAndView(Nullable<long>[] objectIds, int viewId)
        {
            if (objectIds != null && objectIds.Length > 0)
            {
                // The opening parenthesis is part of the prefix, so the length check below still
                // detects the first condition.
                String sql = "DELETE FROM InformationMessage WHERE informationmessageViewId = "+viewId+" AND (" ;

                StringBuilder sb = new StringBuilder(sql);

                for (int i = 0; i < objectIds.Length; i++)
                {
                    Nullable<long> objectId = objectIds[i];
                    if (objectId.HasValue)
                    {
                        String condition = " informationmessageObjectId = " + objectId.Value;
                        if (sb.Length == sql.Length)
                        {
                            sb.Append(condition);
                        }
                        else
                        {
                            sb.Append(" OR "+condition);
                        }
                    }
                }

                // Measured before ") " is appended, because otherwise that suffix alone would make
                // the builder look non-empty.
                bool hasObjectIds = sb.Length > sql.Length;

                sb.Append(") ");

                sql = sb.ToString();

                if (hasObjectIds)
                {
                    QueryEntity(sql);
                }
            }
        }
    }
}
