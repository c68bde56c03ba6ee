/*
 * Fills a picker with countries and hands the chosen one back to callers. InitializeListDataSource
 * loads the rows into filtersUserControl, the sync override decides whether those rows are
 * reloaded, and Country reads the base class's selectedFilter.
 */
using System;
using System.Collections.Generic;
using Com.Talvivia.Localization;
using Com.Talvivia.Util;
using SolvaNor;
using Resco.Controls.MessageBox;

namespace WindowsMobileUI.Forms
{
    /// <summary>
    /// Picker listing countries. Country is null when nothing is selected.
    /// </summary>
    public class CountriesViewForm : GenericFiltersViewForm<SolvaNor.Country>
    {
        /// <summary>
        /// The title is localized once, when the form is built, and passed to the base constructor.
        /// </summary>
        public CountriesViewForm()
            : base(Localize.LocalizeString("com.talvivia.Countries.Title.STRING"))                
        {
        }

        protected override void InitializeListDataSource()
        {
            try
            {
                // A failure here leaves the list without data and is reported.
                List<SolvaNor.Country> countries = SolvaNor.Country.GetAllCountriesContainingAssociatedCardsAndInternational();
                // The list is passed on as returned, with no "all" row in front, so the first row
                // is a real country.
                filtersUserControl.SetListDataSource(countries);
            }
            catch (Exception)
            {
                MessageBoxEx.Show(Localize.LocalizeString("error.General.STRING"));
            }
        }

        protected override void SyncAppServerFinishedAction(bool syncResult,
                                                Dictionary<long, long> hashTableWithChangedCardsIds,
                                                bool isToReloadAddCardView,
                                                bool isToReloadMyCardsView,
                                                bool isToReloadCountries,
                                                bool isToReloadCategories)
        {
            // Reloads only when the sync succeeded and countries changed; the other flags are
            // ignored.
            SyncAppServerFinishedAction((syncResult) && (isToReloadCountries));
        }

        public SolvaNor.Country Country
        {
            get
            {
                SolvaNor.Country country = null;

                if (selectedFilter != null)
                {
                    // Unlike Category, index 0 is not skipped; the as cast also gives null if
                    // selectedFilter is not a Country.
                    country = selectedFilter as SolvaNor.Country;
                }

                return country;
            }
        }
    }
}
