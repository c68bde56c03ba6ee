using System;
using System.Collections.Generic;
using System.Text;
using SolvaNor;
using SolvaNor.Attributes;
using FenreLix;

namespace SolvaNor
{
    /// <summary>
    /// Category entity that organizes a set of card programs.
    /// </summary>
    public class Category : IOrmEntity
    {
        [TableColumn(IsPrimaryKey = true)]
        public long categoryId;

        [TableColumn]
        public String categoryName;

        /// <summary>
        /// An id of 0 means the record has not been saved yet, and Persist will let SQLite assign
        /// the id.
        /// </summary>
        public Category() : this(0, "") { }
        public Category(String categoryName) : this(0, categoryName) { }
        public Category(long id, String categoryName) 
        {
            this.categoryId = id;
            this.categoryName = categoryName;
        }    

        /// <summary>
        /// Query the database and returns a list of categories.
        /// </summary>
        /// <param name="sql">The SQL query.</param>
        /// <returns>Returns a list of category.</returns>
        private static List<Category> QueryEntity(String sql)
        {
            try
            {
                OrmController dbController = SolvaNor.DataAccess.Util.GetSingletonDataBase();
                return dbController.Query<Category>(sql);
            } catch (FenreLix.SQLiteDBConnectionException )
            {
                // Every failure, driver error or not, becomes the same generic message key.
                throw new Exception("error.General.STRING");
            }
            catch (Exception)
            {
                throw new Exception("error.General.STRING");
            }
        }

        public static long[] GetAllCategoriesRecordsIDs()
        {
            // Only categoryId is selected, so the other fields of each returned Category keep
            // their constructor defaults.
            List<Category> categories = QueryEntity("SELECT categoryId FROM Category");
            if(categories != null)
            {
                long[] categoriesId = new long[categories.Count];
                for (int i = 0; i < categories.Count; i++)
                {
                    Category categ = categories[i];
                    if (categ != null)
                    {
                        // A null entry leaves its slot as 0.
                        categoriesId[i] = categ.categoryId;
                    }
                }
                return categoriesId;
            }
            return null;
        }


        /// <summary>
        /// Returns all categories in the database.
        /// </summary>
        /// <returns>Returns a list of all the categories.</returns>
        public static List<Category> GetAllCategories()
        {
            return QueryEntity("SELECT * FROM Category ORDER BY categoryName ASC");
        }

        /// <summary>
        /// Inserts a category into the database.
        /// </summary>
        /// <param name="id">The category's id to be inserted in the database.</param>
        /// <param name="categoryName">The category's id name to be inserted in the database.</param>
        public static void CreateCategory(long id, String categoryName)
        {
            try
            {
                OrmController dbController = SolvaNor.DataAccess.Util.GetSingletonDataBase();
                Category category = new Category(id, categoryName);
                dbController.Persist(category);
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
        /// Inserts a list of categories into the database.
        /// </summary>
        /// <param name="categories">List of categories.</param>
        public static void CreateCategories(Category[] categories)
        {
            try
            {
                OrmController dbController = SolvaNor.DataAccess.Util.GetSingletonDataBase();
                dbController.Persist(categories);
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
        /// Removes a list of categories from the database.
        /// </summary>
        /// <param name="removeCategories">Category's id list to be removed.</param>
        public static void RemoveCategories(long?[] removeCategories)
        {
            if ((removeCategories != null) && (removeCategories.Length > 0))
            {
                String firstPartQuery = "DELETE FROM Category WHERE ";
                StringBuilder query = new StringBuilder(firstPartQuery);
                for (int i = 0; i < removeCategories.Length; i++)
                {
                    long? category = removeCategories[i];
                    if (category != null)
                    {
                        String objectQuery = " categoryId = " + category.Value;
                        // The first non-null id is appended without OR. A length check tells
                        // whether anything has been added yet.
                        if (query.Length == firstPartQuery.Length)
                        {
                            query.Append(objectQuery);
                        }
                        else
                        {
                            query.Append(" OR " + objectQuery);
                        }
                    }

                }
                bool hasCategoryIds = query.Length > firstPartQuery.Length;
                firstPartQuery = query.ToString();
                // A DELETE is sent through the query path. It returns no rows, only its side
                // effect matters. If every id is null, no statement is sent.
                if (hasCategoryIds)
                {
                    QueryEntity(firstPartQuery);
                }

            }

        }


        /// <summary>
        /// Updates a category record in the database.
        /// </summary>
        /// <param name="categoryId">The category's id to be updated.</param>
        /// <param name="categoryName">The category's name to be updatet.</param>
        public static void UpdateCategory(long categoryId, String categoryName)
        {
            // Single quotes are doubled so the name can sit inside the SQL literal. A null name
            // becomes an empty string between the quotes.
            QueryEntity("UPDATE Category SET categoryName = '" + (categoryName == null ? null : categoryName.Replace("'", "''")) + "' WHERE categoryId = " + categoryId);
        }

        /// <summary>
        /// Returns a SQL string to update a category record in the database.
        /// </summary>
        /// <param name="categoryId">The category's id to be updated.</param>
        /// <param name="categoryName">The category's name to be updatet.</param>
        /// <returns>
        /// Returns the SQl string to update a category record in the database.
        /// </returns>
        public static String UpdateCategorySQL(long categoryId, String categoryName)
        {
            // This builds the same statement as UpdateCategory without running it, so callers can
            // batch it through ExecuteNonQuery.
            return "UPDATE Category SET categoryName = '" + (categoryName == null ? null : categoryName.Replace("'", "''")) + "' WHERE categoryId = " + categoryId;
        }

        #region IOrmEntity methods

        public long Id 
        {
            get { return categoryId;  }
            set { categoryId = value; }
        }

        public String Label
        {
            get { return categoryName; }
        }

        #endregion

    }
}
