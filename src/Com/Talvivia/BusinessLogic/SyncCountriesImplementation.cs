using System;
using SolvaNor.DataAccess;
using SolvaNor;
using Com.Talvivia.WebService;

namespace Com.Talvivia.BusinessLogic
{
    /// <summary>
    /// Class with logic to sync the Countries table
    /// </summary>
    public static class SyncCountriesImplementation
    {
        /// <summary>
        /// Method to create an int array from the id field from ALL records in the Countries table
        /// </summary>
        /// <returns>Int64 array</returns>
        public static Int64[] CreateCountriesIdList()
        {
            try
            {
                return Country.GetAllCountriesRecordsIDs();
            }
            catch (Exception)
            {
                // Returns null on failure rather than throwing, which is distinct from an empty
                // table.
                return null;
            }
        }

        /// <summary>
        /// Method to sync the Countries table local DB
        /// </summary>
        /// <param name="countrySyncVar">Country element from the sync response</param>
        public static bool SyncLocalDBCountryTable(countrySync countrySyncVar)
        {
            // A null argument means nothing to sync and returns true. Any exception returns false,
            // and the steps after the failing one do not run.
            try
            {
                if (countrySyncVar != null)
                {
                    // Steps run in a fixed order: remove, then update, then insert.
                    RemoveCountries(countrySyncVar.removeCountries);
                    UpdateCountries(countrySyncVar.updateCountries);
                    InsertNewCountries(countrySyncVar.createCountries);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Method to insert the new countries to the local DB
        /// </summary>
        /// <param name="newCountries">Server created countries</param>
        private static void InsertNewCountries(syncCountry[] newCountries)
        {
            if (newCountries != null)
            {
                // Builds one local country per server entry, in the same order, and creates them
                // all in a single call.
                Country[] countries = new Country[newCountries.Length];
                int counter = 0;

                foreach (syncCountry newCountry in newCountries)
                {
                    countries[counter] = new Country(newCountry.id,
                        newCountry.name,
                        newCountry.international,
                        newCountry.countryHasCards);

                    counter++;
                }

                Country.CreateCountries(countries);
            }
        }

        /// <summary>
        /// Method to remove local countries that were removed from server
        /// </summary>
        /// <param name="removeCountries">Server deleted countries</param>
        private static void RemoveCountries(Int64?[] removeCountries)
        {
            // A null or empty list skips removal entirely.
            if (removeCountries != null && removeCountries.Length > 0)
            {
                Country.RemoveCountries(removeCountries);
            }
        }

        /// <summary>
        /// Method to update local countries that were changed on server
        /// </summary>
        /// <param name="updateCountries">Server updated countries</param>
        private static void UpdateCountries(syncCountry[] updateCountries)
        {
            if (updateCountries != null)
            {
                // Builds one UPDATE statement per server entry. All of them run together on the
                // shared database connection.
                string[] updateCountrySQLStatements = new string[updateCountries.Length];
                int counter = 0;

                foreach (syncCountry updateCountry in updateCountries)
                {
                    updateCountrySQLStatements[counter] =
                        Country.UpdateCountrySQL(updateCountry.id,
                            updateCountry.name,
                            updateCountry.international,
                            updateCountry.countryHasCards);

                    counter++;
                }

                OrmController orm = SolvaNor.DataAccess.Util.GetSingletonDataBase();
                orm.ExecuteNonQuery(updateCountrySQLStatements);
            }
        }
    }
}
