/*
 * Applies a category sync sent by the server to the local database, and lists the ids of the local
 * categories. SyncLocalDBCategoryTable runs removals, then updates, then inserts, and turns any
 * exception into a false return. Removals also drop card-definition links first. Updates are
 * turned into SQL strings and run together on the shared database connection. Inserts are built
 * into one array and created in a single call.
 */
using System;
using SolvaNor;
using SolvaNor.DataAccess;
using Com.Talvivia.WebService;
using Com.Talvivia.Localization;
namespace  Com.Talvivia.BusinessLogic
{
    public static class SyncCategoriesImplementation
    {
        /// <summary>
        /// Load an array of long with the categories ids
        /// </summary>
        /// <returns>Long array</returns>
        public static long[] CreateCategoriesIdList()
        {
            // Any exception from the database read becomes a null return, so null here means the
            // ids could not be read.
            try
            {
                return Category.GetAllCategoriesRecordsIDs();
            }
            catch (Exception e)
            {
                return null;
            }
        }
        /// <summary>
        /// Syncronize the categories in the DB
        /// </summary>
        /// <param name="categoriesSyncVar">Categories to syncronize</param>
        public static bool SyncLocalDBCategoryTable(categoriesSync categoriesSyncVar)
        {
            try
            {
                // A null sync object counts as nothing to do and still returns true.
                if (categoriesSyncVar != null)
                {
                    // If one step throws, the later steps are skipped and false is returned. Steps
                    // that already ran are not undone here.
                    RemoveCategories(categoriesSyncVar.removeCategories);
                    UpdateCategories(categoriesSyncVar.updateCategories);
                    InsertNewCategories(categoriesSyncVar.newCategories);
                }
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        private static void InsertNewCategories(syncCategories[] newCategories)
        {
            if (newCategories != null)
            {
                // One Category is built per incoming entry, in order, so the array holds exactly
                // newCategories.Length items. An empty input still leads to a CreateCategories
                // call with an empty array.
                Category[] newCategoryArray = new Category[newCategories.Length];
                int indice = 0;
                foreach (syncCategories currCategory in newCategories)
                {
                    Category newCategory = new Category(currCategory.id, currCategory.name);
                    newCategoryArray[indice] = newCategory;
                    indice++;
                }
                //Create the entire array at once
                Category.CreateCategories(newCategoryArray);
            }
        }
        private static void RemoveCategories(long?[] removeCategories)
        {
            // Unlike the update and insert steps, this step also skips an empty list, not just a
            // null one.
            if (removeCategories != null && removeCategories.Length > 0)
            {
                // Card-definition links to these categories are removed before the categories
                // themselves.
                CardDefinitionCategory.RemoveCardDefinitionCategoryByCategories(removeCategories);
                Category.RemoveCategories(removeCategories);
            }
        }
        private static void UpdateCategories(syncCategories[] updateCategories)
        {
            if (updateCategories != null)
            {
                //Create the entire array of queries
                string[] sqlStatementsArray = new string[updateCategories.Length];
                int indice = 0;
                foreach (syncCategories currCategory in updateCategories)
                {
                    // Each entry only becomes an SQL string here. Nothing runs until every
                    // statement is built and passed to ExecuteNonQuery in one call.
                    sqlStatementsArray[indice] = Category.UpdateCategorySQL(currCategory.id, currCategory.name);
                    indice++;
                }
                //Exec all the queries
                OrmController connection = SolvaNor.DataAccess.Util.GetSingletonDataBase();
                connection.ExecuteNonQuery(sqlStatementsArray);
            }
        }
    }
}
