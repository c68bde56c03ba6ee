/*
 * Stores private card data as NewLoyalty rows keyed by carddefinitionabstractId, with static
 * reads, inserts, updates and deletes on the shared database from Util.GetSingletonDataBase. Each
 * database failure is rethrown as a new Exception with the message "error.General.STRING". As a
 * CardDefinitionAbstract it gives an empty field definition list and fixed values for the extra
 * info, link and hide flags, and each of those setters throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SolvaNor.DataAccess;
using FenreLix;
using SolvaNor.Attributes;

namespace SolvaNor
{
    public class NewLoyalty : CardDefinitionAbstract
    {
        public NewLoyalty()
        {

        }
        
        /// <summary>
        /// Also runs the DELETE statements below, whose returned list is ignored; the caught
        /// exception is not attached to the new one.
        /// </summary>
        private static List<NewLoyalty> QueryEntity(string sql)
        {
            try
            {
                var db = Util.GetSingletonDataBase();
                return db.Query<NewLoyalty>(sql);
            }
            catch (SQLiteDBConnectionException)
            {
                throw new Exception("error.General.STRING");
            }
            catch (Exception)
            {
                throw new Exception("error.General.STRING");
            }
        }

        /// <summary>
        /// Returns the first matching row, or null when none matches.
        /// </summary>
        public static NewLoyalty GetNewLoyaltyById(long id)
        {
            List<NewLoyalty> results = QueryEntity("SELECT * FROM NewLoyalty WHERE carddefinitionabstractId = " + id);

            if (results != null && results.Count > 0)
            {
                return results[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Only the id column is selected; an empty table gives null, not an empty array.
        /// </summary>
        public static long[] GetAllNewLoyaltyIds()
        {
            long[] newLoyaltyIdsArray = null;
            List<NewLoyalty> results = QueryEntity("SELECT carddefinitionabstractId FROM NewLoyalty");

            if (results != null && results.Count > 0)
            {
                newLoyaltyIdsArray = new long[results.Count];
                for (int i = 0; i < results.Count; i++)
                {
                    NewLoyalty newLoyalty = results[i];
                    newLoyaltyIdsArray[i] = newLoyalty.carddefinitionabstractId;
                }
            }

            return newLoyaltyIdsArray;
        }

        /// <summary>
        /// A null id runs no query.
        /// </summary>
        public static void RemovePrivateCardInfo(long? newLoyaltyId)
        {
            if (newLoyaltyId != null)
            {
                QueryEntity("DELETE FROM NewLoyalty WHERE carddefinitionabstractId = " + newLoyaltyId.Value);
            }
        }

        /// <summary>
        /// Each entry adds one OR term. Example: [2, 5] gives "DELETE FROM NewLoyalty WHERE
        /// carddefinitionabstractId = 2 OR  carddefinitionabstractId = 5"; a null or empty array
        /// runs nothing.
        /// </summary>
        public static void RemoveNewLoyaltyRecordsByIDs(long[] newLoyaltyIds)
        {
            if (newLoyaltyIds != null && newLoyaltyIds.Length > 0)
            {
                StringBuilder sqlBuilder = new StringBuilder("DELETE FROM NewLoyalty WHERE ");
                Boolean isFirst = true;
                foreach (long newLoyaltyId in newLoyaltyIds)
                {
                    long? item = new long?(newLoyaltyId);
                    if (item != null)
                    {
                        if (isFirst)
                        {
                            sqlBuilder.Append(" carddefinitionabstractId = " + item.Value);
                        }
                        else
                        {
                            sqlBuilder.Append(" OR carddefinitionabstractId = " + item.Value);
                        }
                        isFirst = false;
                    }
                }
                QueryEntity(sqlBuilder.ToString());
            }
        }

        public static void UpdateNewLoyalty(NewLoyalty newLoyaltyToBeUpdated)
        {
            try
            {
                var db = Util.GetSingletonDataBase();
                db.Update(newLoyaltyToBeUpdated);
            }
            catch (SQLiteDBConnectionException)
            {
                throw new Exception("error.General.STRING");
            }
            catch (Exception) 
            {
                throw new Exception("error.General.STRING");
            }
        }

        public static void CreateNewLoyalty(NewLoyalty newNewLoyalty)
        {
            try
            {
                var db = Util.GetSingletonDataBase();
                db.Persist(newNewLoyalty);
            }
            catch (SQLiteDBConnectionException)
            {
                throw new Exception("error.General.STRING");
            }
            catch (Exception)
            {
                throw new Exception("error.General.STRING");
            }
        }

        /// <summary>
        /// Private cards have no field definitions, so a new empty list is returned on each call.
        /// </summary>
        public override List<FieldDefinition> GetCardDefinitionFieldDefinitions()
        {
            return new List<FieldDefinition>();
        }

        #region field access members
        public override String ExtraInfo
        {
            get
            {
                return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override String DescriptionLink
        {
            get
            {
                return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override Boolean HideNumber
        {
            get
            {
                return false;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The expiration date is always hidden for these cards, while HideNumber always gives
        /// false.
        /// </summary>
        public override Boolean HideExpirationDate
        {
            get
            {
                return true;
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        #endregion
    }
}
