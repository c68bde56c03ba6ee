/*
 * Lists every category for the user to pick as a filter, with a localized "All" entry put first.
 * The choice is reported through Category, which is null for "All" or when nothing is selected.
 * After an app-server sync, the list is reloaded only when the sync succeeded and categories
 * changed.
 */
using System;
using System.Collections.Generic;
using Com.Talvivia.Localization;
using Com.Talvivia.Util;
using SolvaNor;
using Resco.Controls.MessageBox;

namespace WindowsMobileUI.Forms
{
    public class CategoriesViewForm : GenericFiltersViewForm<SolvaNor.Category>
    {
        String allCategoriesString = Localize.LocalizeString("com.talvivia.All.STRING");

        public CategoriesViewForm()
            : base(Localize.LocalizeString("com.talvivia.Categories.Title.STRING"))
        {
        }

        protected override void InitializeListDataSource()
        {
            try
            {
                List<SolvaNor.Category> categories = SolvaNor.Category.GetAllCategories();

                // A null list from GetAllCategories leaves the data source unset, with no message.
                if (categories != null)
                {
                    // The capacity leaves room for the extra entry placed at index 0.
                    List<SolvaNor.Category> filteredCategories = new List<SolvaNor.Category>(categories.Count + 1);
                    filteredCategories.Add(new SolvaNor.Category(allCategoriesString));
                    filteredCategories.AddRange(categories);

                    filtersUserControl.SetListDataSource(filteredCategories);
                }
            }
            catch (Exception)
            {
                // The list stays empty, so the user is told why.
                MessageBoxEx.Show(Localize.LocalizeString("error.General.STRING"));
            }
        }

        /// <summary>
        /// Reduces the sync outcome to one flag for the base overload: true only when syncResult
        /// and isToReloadCategories are both true.
        /// </summary>
        protected override void SyncAppServerFinishedAction(bool syncResult,
                                                Dictionary<long, long> hashTableWithChangedCardsIds,
                                                bool isToReloadAddCardView,
                                                bool isToReloadMyCardsView,
                                                bool isToReloadCountries,
                                                bool isToReloadCategories)
        {
            SyncAppServerFinishedAction((syncResult) && (isToReloadCategories));
        }

        public SolvaNor.Category Category
        {
            get
            {
                SolvaNor.Category category = null;

                // Index 0 is the "All" entry, so selecting it yields null, while index 1 returns
                // the first real category.
                if ((selectedFilter != null) && (selectedIndex > 0))
                {
                    category = selectedFilter as SolvaNor.Category;
                }

                return category;
            }
        }
    }
}
