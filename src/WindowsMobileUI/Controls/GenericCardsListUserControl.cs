/*
 * Base for card lists that keep a search box and its rows in step with local data and server
 * syncs. The constructor builds the data source for the given list type, styles the cells, runs a
 * first search on the UI thread and then subscribes to the static sync-finished event. Typing and
 * scrolling each restart a one-shot System.Threading.Timer. When the search timer fires, the
 * search runs on a pool thread and its result is applied on the UI thread through Invoke. When the
 * scroll timer fires, image loading is turned back on and the list repaints.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using SolvaNor;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.BusinessLogic.TableContent;
using Com.Talvivia.Localization;
using Com.Talvivia.Util;
using WindowsMobileUI.Style;

namespace WindowsMobileUI.Controls
{
    /// <summary>
    /// A search box over a list of cards (thumbnail, program name, second name, message icons).
    /// The rows come from GenericTableDataSourceImplementation for the list's type; typing
    /// searches again once the search delay has passed. Subclasses say what a picked row does and
    /// which sync results reload them. It subscribes to a static sync event, so Dispose must run.
    /// </summary>
    public abstract partial class GenericCardsListUserControl : UserControl
    {
        /// <summary>
        /// Passed as both accessory arguments to Search and as the one accessory argument to
        /// ApplyFilter, so every search path builds its rows the same way.
        /// </summary>
        private const string AccessoryImage = "0";

        private GenericTableDataSourceImplementation genericTableDataSourceImplementation;
        private InformationMessageManager informationMessageManager;
        private string noResultsKey;
        /// <summary>
        /// One-shot timer that is replaced on each keystroke. Only the newest timer can fire, so a
        /// search runs once typing has paused for the search delay.
        /// </summary>
        private System.Threading.Timer searchBufferTimer;
        /// <summary>
        /// One-shot timer that is replaced on each scroll event. It turns image loading back on
        /// once scrolling has stopped for the configured wait.
        /// </summary>
        private System.Threading.Timer scrollBufferTimer;

        private delegate void ApplySearchResultHandler(Dictionary<long, CardViewDTO> result);
        private delegate void ReloadHandler();

        /// <summary>
        /// Receives every sync result with both reload flags. A subclass picks the flag that
        /// concerns its own view and can pass it to SyncAppServerFinished.
        /// </summary>
        protected abstract void SyncAppServerFinishedAbstract(bool syncResult, bool isToReloadAddCardView, bool isToReloadMyCardsView);
        /// <summary>
        /// cardViewDTO is null when the row's ExtraInfo is not a CardViewDTO.
        /// </summary>
        protected abstract void RowSelected(CardViewDTO cardViewDTO);

        /// <summary>
        /// The order matters. InitializeComponent creates the cells that InitializeUI styles, and
        /// the data source must exist before the first search. The subscription is made last, so no
        /// sync reload can reach a half-built control.
        /// </summary>
        public GenericCardsListUserControl(GenericTableDataSourceType type, string noResultsKey)
        {
            InitializeComponent();

            this.noResultsKey = noResultsKey;
            this.genericTableDataSourceImplementation = new GenericTableDataSourceImplementation(type);
            InitializeUI();
            ReloadListDataContents();

            SyncApplicationImplementation.SyncAppFinishedEvent += SyncAppFinishedAction;
        }

        private void InitializeUI()
        {
            this.BackColor = AppStyle.GetDimGreen();
            cardsAdvancedList.BackColor = AppStyle.GetDimGreen();
            cardsAdvancedList.GridColor = AppStyle.GetDarkGreen();

            programNameTextCell.TextFont = AppStyle.GetArialBold8();
            programNameTextCell.ForeColor = AppStyle.GetWhite();
            secondNameTextCell.TextFont = AppStyle.GetArial7();
            secondNameTextCell.ForeColor = AppStyle.GetClearBlue();

            noResultsLabel.Font = AppStyle.GetArialBold8();
            noResultsLabel.ForeColor = AppStyle.GetClearGrey();
            // noResultsKey is localized only here, once, when the control is created.
            noResultsLabel.Text = Localize.LocalizeString(noResultsKey);

            searchTextBox.Placeholder = Localize.LocalizeString("com.talvivia.Search.STRING");
            // The handler is attached to the inner TextBox, so it runs on every keystroke.
            searchTextBox.TextBox.TextChanged += new EventHandler(SearchTextBox_TextChanged);
        }

        public bool ImagesHasPriority
        {
            // Write-only. The value goes straight to the thumbnail cell.
            set { cardImageCell.HasPriority = value; }
        }

        /// <summary>
        /// For lists without second names: the program name sits in the middle of the row.
        /// </summary>
        protected void CenterProgramNameTextInCardsList()
        {
            // The cell is centred vertically and keeps its X position. For example, a row height
            // of 48 and a cell height of 16 give a Y of (48 - 16) / 2 = 16.
            programNameTextCell.Location = new System.Drawing.Point(programNameTextCell.Location.X, (rowTemplate.Height - programNameTextCell.Size.Height) / 2);
        }

        protected void CreateInformationMessageView(InformationMessageView.SingleContext context)
        {
            // The context value is cast to int and used as the manager's view id, and the first
            // message is shown at once. Dispose releases the manager.
            informationMessageManager = new InformationMessageManager(this, (int)context);
            informationMessageManager.ShowNextInformationMessage();
        }

        /// <summary>
        /// Runs the search for the text in the box now, on this thread, and shows its rows.
        /// </summary>
        public void ReloadListDataContents()
        {
            Cursor.Current = Cursors.WaitCursor;
            // Uses the box's current text, so a pending timer search may later apply the same or
            // newer text.
            genericTableDataSourceImplementation.Search(searchTextBox.Text, AccessoryImage, AccessoryImage);
            BindRows();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// A message read or removed changes the rows' message icons.
        /// </summary>
        public void MessageModificationAction()
        {
            ReloadListDataContents();
        }

        /// <summary>
        /// Sync results arrive on a worker thread; the reload runs on the UI thread.
        /// </summary>
        protected void SyncAppServerFinished(bool syncResult, bool isToReloadView)
        {
            // Nothing happens if the sync failed, if this view's flag is false or if the control
            // is already disposed.
            if (!syncResult || !isToReloadView || this.IsDisposed)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                // Invoke blocks the sync thread until the reload has finished on the UI thread.
                this.Invoke(new ReloadHandler(ReloadListDataContents));
            }
            else
            {
                ReloadListDataContents();
            }
        }

        private void SyncAppFinishedAction(bool result, Dictionary<long, long> hashTableWithChangedCardsIds,
            bool isToReloadAddCardView, bool isToReloadMyCardsView, bool isToReloadCountries, bool isToReloadCategories)
        {
            // The changed card ids and the country and category flags are dropped. Subclasses see
            // only the result and the two view flags.
            SyncAppServerFinishedAbstract(result, isToReloadAddCardView, isToReloadMyCardsView);
        }

        private void BindRows()
        {
            bool isEmpty = genericTableDataSourceImplementation.IsEmpty;
            // IsEmpty is read before the rows are bound, and it decides which of the list and the
            // label is shown.
            cardsAdvancedList.DataSource = genericTableDataSourceImplementation.FilteredEntities;
            cardsAdvancedList.Visible = !isEmpty;
            noResultsLabel.Visible = isEmpty;
            // Each bind also turns image loading back on, which ends any pause left by a scroll.
            ReloadCurrentVisibleCells();
        }

        #region Search

        private void SearchTextBox_TextChanged(object sender, EventArgs e)
        {
            // Disposing the pending timer cancels its search, so for fast typing only the last
            // text is searched. The text is captured as the timer's state at this moment, and
            // Timeout.Infinite makes the timer fire only once.
            DisposeSearchBufferTimer();
            searchBufferTimer = new System.Threading.Timer(new TimerCallback(SearchBufferTimerElapsedAction), searchTextBox.Text, GlobalApplicationConstants.SearchBufferTimerInMiliseconds, Timeout.Infinite);
        }

        /// <summary>
        /// Searches on the timer's thread, then shows the rows on the UI thread.
        /// </summary>
        private void SearchBufferTimerElapsedAction(object searchText)
        {
            // This runs on a thread-pool thread. A null result applies nothing.
            Dictionary<long, CardViewDTO> result = genericTableDataSourceImplementation.SearchForThread((string)searchText);
            if (result != null && !this.IsDisposed)
            {
                // Filtering and binding touch the list's controls, so they run on the UI thread.
                // Invoke blocks the timer thread until they are done.
                this.Invoke(new ApplySearchResultHandler(ApplySearchResult), new object[] { result });
            }
        }

        private void ApplySearchResult(Dictionary<long, CardViewDTO> result)
        {
            genericTableDataSourceImplementation.ApplyFilter(result, AccessoryImage);
            BindRows();
        }

        private void DisposeSearchBufferTimer()
        {
            if (searchBufferTimer != null)
            {
                searchBufferTimer.Dispose();
                searchBufferTimer = null;
            }
        }

        #endregion

        #region List events

        private void CardsAdvancedList_RowSelect(object sender, Resco.Controls.AdvancedList.RowEventArgs e)
        {
            // Indices outside the data source's rows, such as -1, are ignored.
            if (e.RowIndex >= 0 && e.RowIndex < genericTableDataSourceImplementation.RowsCount())
            {
                GenericTableEntity entity = genericTableDataSourceImplementation.GetAt(e.RowIndex);
                RowSelected(entity.ExtraInfo as CardViewDTO);
            }
        }

        private void CardsAdvancedList_Scroll(object sender, EventArgs e)
        {
            DisposeScrollBufferTimer();
            // Images stop loading while the list moves, so cells repaint without fetching. Loading
            // resumes only when no scroll event has arrived for the whole wait.
            cardImageCell.IsToLoadImagesFromDbOrHttp = false;
            scrollBufferTimer = new System.Threading.Timer(new TimerCallback(ScrollBufferTimerElapsedAction), null, GlobalApplicationConstants.TimeAppWaitsTillUpdateCardAfterScrollEndsInMiliSeconds, Timeout.Infinite);
        }

        private void ScrollBufferTimerElapsedAction(object stateInfo)
        {
            // The timer disposes itself from its own callback, leaving the field null for the next
            // scroll.
            DisposeScrollBufferTimer();
            if (!this.IsDisposed)
            {
                this.Invoke(new ReloadHandler(ReloadCurrentVisibleCells));
            }
        }

        private void DisposeScrollBufferTimer()
        {
            if (scrollBufferTimer != null)
            {
                scrollBufferTimer.Dispose();
                scrollBufferTimer = null;
            }
        }

        private void ReloadCurrentVisibleCells()
        {
            // Clears the cell's list of cards waiting for images, turns loading on and invalidates
            // the list. The rows now on screen then paint, and load, their images.
            cardImageCell.ClearCardsIdWaitingForImageDictionary();
            cardImageCell.IsToLoadImagesFromDbOrHttp = true;
            cardsAdvancedList.Invalidate();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The event is static and would keep calling this control after disposal. Removing
                // the handler ends that and lets the control be collected.
                SyncApplicationImplementation.SyncAppFinishedEvent -= SyncAppFinishedAction;
                DisposeSearchBufferTimer();
                DisposeScrollBufferTimer();
                if (informationMessageManager != null)
                {
                    informationMessageManager.Dispose();
                    informationMessageManager = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
