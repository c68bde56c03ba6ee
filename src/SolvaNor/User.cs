/*
 * Stores local user accounts and keeps one of them, the row flagged userActiveUser, cached in a
 * static field shared by the whole process. Every access to that cache takes one lock.
 * GetActiveUser loads it lazily from the database, CreateUserDB and UpdatesUserDB save a user and
 * make it the only flagged row, and ClearActiveUser empties it. The country, sync date,
 * country-change and PIN accessors work only on the cached user: they return defaults or do
 * nothing while the cache is empty, and the setters write the whole row back with Update. Most
 * database failures are rethrown as a generic exception carrying only a message key.
 */
using System;
using System.Collections.Generic;

using SolvaNor.Attributes;

namespace SolvaNor
{
    public class User : IOrmEntity
    {

        public const long UserIdTrialVersion = -1;

        /// <summary>
        /// Guards every read and write of activeUser, so loading, replacing and updating the cached
        /// user do not interleave across threads.
        /// </summary>
        private static object lockActiveUser = new object();

        /// <summary>
        /// Stays null until GetActiveUser finds a flagged row or a user is created or updated;
        /// ClearActiveUser sets it back to null.
        /// </summary>
        private static User activeUser = null;

        [TableColumn(IsPrimaryKey = true)]
        public long userId;

        [TableColumn]
        public string userMail;

        [TableColumn]
        public string userPasswordMd5;

        [TableColumn]
        public string userMobileSession;

        [TableColumn]
        public string userInternalSessionPassword;

        [TableColumn]
        public bool userActiveUser;

        [TableColumn]
        public long? userSelectedCountryId;

        [TableColumn]
        public DateTime? userLastSyncDateUTC;

        [TableColumn]
        public bool userCountryChange;

        [TableColumn]
        public string userPin;

        [TableColumn]
        public int userPinNumErrors;

        [TableColumn]
        public DateTime? userPinTimeUntilNextAttempt;

        public User()
        {
            this.userId = 0;
            this.userMail = null;
            this.userPasswordMd5 = null;
            this.userMobileSession = null;
            this.userInternalSessionPassword = null;
            this.userActiveUser = false;
            this.userSelectedCountryId = null;
            this.userLastSyncDateUTC = null;
            this.userCountryChange = false;
            this.userPin = null;
            this.userPinNumErrors = 0;
            this.userPinTimeUntilNextAttempt = null;
        }

        /// <summary>
        /// Marks the new user active and leaves the selected country null; CreateUserDB fills in
        /// the country before persisting.
        /// </summary>
        public User(long userID, string userMail, string userPasswordMd5, string mobileSession, string userInternalSessionPassword)
        {
            this.userId = userID;
            this.userMail = userMail;
            this.userPasswordMd5 = userPasswordMd5;
            this.userMobileSession = mobileSession;
            this.userInternalSessionPassword = userInternalSessionPassword;
            this.userActiveUser = true;
            this.userLastSyncDateUTC = null;
            this.userCountryChange = false;
            this.userPin = null;
            this.userPinNumErrors = 0;
            this.userPinTimeUntilNextAttempt = null;
        }

        /* QUERIES */

        private static List<User> QueryEntity(String sql)
        {
            // Connection failures and all other failures are rethrown as the same message-key
            // exception, without the original attached.
            try
            {
                OrmController db = DataAccess.Util.GetSingletonDataBase();

                return db.Query<User>(sql);
            }
            catch (FenreLix.SQLiteDBConnectionException e)
            {
                throw new System.Exception("error.General.STRING");
            }
            catch (System.Exception e)
            {
                throw new System.Exception("error.General.STRING");
            }
        }

        /// <summary>
        /// Returns the first row with that id, or null when none matches; it neither reads nor
        /// changes the cache.
        /// </summary>
        public static User GetUserByID(long userID)
        {
            List<User> users = QueryEntity(@"SELECT * FROM User WHERE userId = " + userID);
            if (users != null && users.Count > 0)
            {
                return users[0];
            }

            return null;
        }

        public static User GetActiveUser()
        {
            // Reads the database only while the cache is empty. Once loaded, later calls return
            // the cached object, even if its row changes, until ClearActiveUser runs. If several
            // rows are flagged, the first one returned becomes active. If none is flagged, the
            // result stays null and the next call queries again.
            lock (lockActiveUser)
            {
                if (activeUser != null)
                {
                    return activeUser;
                }
                List<User> users = QueryEntity("SELECT * FROM User WHERE userActiveUser = 1");
                if (users != null && users.Count > 0)
                {
                    activeUser = users[0];
                }
                return activeUser;
            }
        }

        /// <summary>
        /// Clears the flag on the previous cached user and saves it before replacing the cache.
        /// Any other row still flagged active, even one never loaded into the cache, loses its
        /// flag too.
        /// </summary>
        private static void UpdatesActiveUser(User newUser, OrmController database)
        {
            lock (lockActiveUser)
            {
                if (activeUser != null && activeUser.userId != newUser.userId)
                {
                    activeUser.userActiveUser = false;
                    database.Update(activeUser);
                }
                // The new user's own row is skipped by id, so the caller must already have saved
                // it with the flag set; CreateUserDB and UpdatesUserDB both do this before calling
                // here.
                foreach (User user in QueryEntity("SELECT * FROM User WHERE userActiveUser = 1"))
                {
                    if (user.userId != newUser.userId)
                    {
                        user.userActiveUser = false;
                        database.Update(user);
                    }
                }
                // The cache now holds the caller's own object, so later setters change and save
                // that same instance.
                activeUser = newUser;
            }
        }

        /// <summary>
        /// A null countryId is replaced by the default selected country before saving. The row is
        /// persisted first and only then made the single active user, so a failure while clearing
        /// other flags leaves the new row stored.
        /// </summary>
        public static void CreateUserDB(long userID, string userMail, string userPasswordMd5, string mobileSession, string userInternalSessionPassword, long? countryId)
        {
            try
            {
                OrmController db = DataAccess.Util.GetSingletonDataBase();

                User user = new User(userID, userMail, userPasswordMd5, mobileSession, userInternalSessionPassword);

                if (countryId == null)
                {
                    countryId = Country.GetSelectedCountryByDefault().countryId;
                }
                user.userSelectedCountryId = countryId;

                db.Persist(user);

                UpdatesActiveUser(user, db);
            }
            catch (FenreLix.SQLiteDBConnectionException e)
            {
                throw new System.Exception("error.General.STRING");
            }
            catch (System.Exception e)
            {
                throw new System.Exception("error.General.STRING");
            }
        }

        public static void UpdatesUserDB(User userDB)
        {
            try
            {
                OrmController db = DataAccess.Util.GetSingletonDataBase();

                // The flag is set before Update so the saved row is already active when
                // UpdatesActiveUser clears every other flagged row.
                userDB.userActiveUser = true;
                db.Update(userDB);

                UpdatesActiveUser(userDB, db);
            }
            catch (FenreLix.SQLiteDBConnectionException e)
            {
                throw new System.Exception("error.General.STRING");
            }
            catch (System.Exception e)
            {
                throw new System.Exception("error.General.STRING");
            }
        }

        public static void UpdatesActiveUserCountry(Country country)
        {
            UpdatesActiveUserCountry(country, true);
        }

        /// <summary>
        /// The one-argument overload passes true for userCountryChange. With no user cached,
        /// nothing is written; otherwise country must be non-null because its id is read.
        /// </summary>
        public static void UpdatesActiveUserCountry(Country country, bool userCountryChange)
        {
            try
            {
                lock (lockActiveUser)
                {
                    if (activeUser != null)
                    {
                        OrmController db = DataAccess.Util.GetSingletonDataBase();

                        activeUser.userSelectedCountryId = country.countryId;
                        activeUser.userCountryChange = userCountryChange;
                        db.Update(activeUser);
                    }
                }
            }
            catch (FenreLix.SQLiteDBConnectionException e)
            {
                throw new System.Exception("error.General.STRING");
            }
            catch (System.Exception e)
            {
                throw new System.Exception("error.General.STRING");
            }
        }

        /// <summary>
        /// Returns false both when the flag is false and when no user is cached.
        /// </summary>
        public static bool GetActiveUserCountryChange()
        {
            lock (lockActiveUser)
            {
                if (activeUser != null)
                {
                    return activeUser.userCountryChange;
                }
                return false;
            }
        }

        public static void ClearActiveUser()
        {
            lock (lockActiveUser)
            {
                activeUser = null;
            }
        }

        /// <summary>
        /// Falls back to the default country in four cases: no user is cached, the user has no
        /// selected country, the id matches no country, or checkIfCountryHasCards is true and that
        /// country's countryHasCards is false. The lock is released before that fallback call.
        /// </summary>
        public static Country GetSelectedCountry(bool checkIfCountryHasCards)
        {
            lock (lockActiveUser)
            {
                Country c;
                if ((activeUser != null) && (activeUser.userSelectedCountryId != null))
                {
                    c = Country.GetCountryById(activeUser.userSelectedCountryId.Value);
                    if (c != null)
                    {
                        if (checkIfCountryHasCards)
                        {
                            if (c.countryHasCards)
                            {
                                return c;
                            }
                        }
                        else
                        {
                            return c;
                        }
                    }
                }
            }
            return Country.GetSelectedCountryByDefault();
        }


        /// <summary>
        /// Defaults to requiring a country that has cards.
        /// </summary>
        public static Country GetSelectedCountry()
        {
            return GetSelectedCountry(true);
        }

        public static System.DateTime? GetUserLastSyncDateUTC()
        {
            lock (lockActiveUser)
            {
                if (activeUser != null && activeUser.userLastSyncDateUTC != null)
                {
                    return activeUser.userLastSyncDateUTC;
                }
                return null;
            }
        }

        public static void ResetUserLastSyncDateUTCForAllUsers()
        {
            // The UPDATE runs through the query path and its returned list is ignored. It affects
            // every row, and the cached active user is reset with it.
            lock (lockActiveUser)
            {
                QueryEntity(@"UPDATE User SET userLastSyncDateUTC = null");
                if (activeUser != null)
                {
                    activeUser.userLastSyncDateUTC = null;
                }
            }
        }

        /// <summary>
        /// Saves the new date on the cached user only, null included. With no user cached, the call
        /// does nothing and the database is not touched.
        /// </summary>
        public static void SetUserLastSyncDateUTC(DateTime? newUserLastSyncDateUTC)
        {
            try
            {
                lock (lockActiveUser)
                {
                    if (activeUser != null)
                    {
                        OrmController db = DataAccess.Util.GetSingletonDataBase();

                        activeUser.userLastSyncDateUTC = newUserLastSyncDateUTC;
                        db.Update(activeUser);
                    }
                }
            }
            catch (FenreLix.SQLiteDBConnectionException e)
            {
                throw new System.Exception("error.General.STRING");
            }
            catch (System.Exception e)
            {
                throw new System.Exception("error.General.STRING");
            }
        }

        /// <summary>
        /// Like the other cached-user setters, this is a no-op while the cache is empty, even if a
        /// flagged row exists in the table.
        /// </summary>
        public static void SetUserCountryChange(bool state)
        {
            try
            {
                lock (lockActiveUser)
                {
                    if (activeUser != null)
                    {
                        OrmController db = DataAccess.Util.GetSingletonDataBase();

                        activeUser.userCountryChange = state;
                        db.Update(activeUser);
                    }
                }
            }
            catch (FenreLix.SQLiteDBConnectionException e)
            {
                throw new System.Exception("error.General.STRING");
            }
            catch (System.Exception e)
            {
                throw new System.Exception("error.General.STRING");
            }
        }

        public static string GetActiveUserPin()
        {
            lock (lockActiveUser)
            {
                if (activeUser != null)
                {
                    return activeUser.userPin;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns 0 while no user is cached, the same value as a user with no recorded errors.
        /// </summary>
        public static int GetActiveUserPinNumErrors()
        {
            lock (lockActiveUser)
            {
                if (activeUser != null)
                {
                    return activeUser.userPinNumErrors;
                }
                return 0;
            }
        }

        /// <summary>
        /// Unlike the setters above, this one and SetActiveUserPinTimeUntilNextAttempt have no
        /// try/catch, so database exceptions reach the caller unchanged.
        /// </summary>
        public static void SetActiveUserPinNumErrors(int num)
        {
            lock (lockActiveUser)
            {
                if (activeUser != null)
                {
                    OrmController db = DataAccess.Util.GetSingletonDataBase();

                    activeUser.userPinNumErrors = num;
                    db.Update(activeUser);
                }
            }
        }

        public static DateTime? GetActiveUserPinTimeUntilNextAttempt()
        {
            lock (lockActiveUser)
            {
                if (activeUser != null)
                {
                    return activeUser.userPinTimeUntilNextAttempt;
                }
                return null;
            }
        }

        /// <summary>
        /// Stores the given time, or null, on the cached user and saves the whole row; nothing
        /// happens while the cache is empty.
        /// </summary>
        public static void SetActiveUserPinTimeUntilNextAttempt(DateTime? time)
        {
            lock (lockActiveUser)
            {
                if (activeUser != null)
                {
                    OrmController db = DataAccess.Util.GetSingletonDataBase();

                    activeUser.userPinTimeUntilNextAttempt = time;
                    db.Update(activeUser);
                }
            }
        }

        public long Id
        {
            get
            {
                return this.userId;
            }
            set
            {
                this.userId = value;
            }
        }
    }
}
