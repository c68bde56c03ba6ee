/*
 * Shows the user's unread messages in a list and opens a chosen message in a modal view. The
 * constructor only builds the layout and sets the title. Initialize must then be called: it styles
 * the cells, creates the data source and binds the list, and the row and scroll handlers rely on
 * that source. Scrolling turns card image loading off and restarts a one-shot timer. When the
 * timer fires, image loading is turned back on and the rows are refreshed on the UI thread. The
 * last selected row index links the view form's read and removed callbacks to the row that was
 * opened.
 */
using System;

using System.Linq;
using System.Threading;
using System.Windows.Forms;

using SolvaNor;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.BusinessLogic.TableContent;
using Com.Talvivia.Localization;
using Com.Talvivia.Util;

using WindowsMobileUI.Style;
using WindowsMobileUI.Forms;

namespace WindowsMobileUI.Controls
{
    public partial class InboxMessagesControl : UserControl
    {
        /// <summary>
        /// Stays -1 until a row is opened. RowSelect sets it before the form opens so that
        /// MessageRead and MessageRemoved act on that row.
        /// </summary>
        private int lastRowNumSelected = -1;

        /// <summary>
        /// Space right of the list in the designer's 300 px panel.
        /// </summary>
        private const int MessagesAdvancedListRightMargin = 9;

        public InboxMessagesControl()
        {
            InitializeComponent();
            // Set after InitializeComponent so it replaces the placeholder text the layout puts in
            // the title label.
            titleLabel.Text = Localize.LocalizeString("com.talvivia.NewMessages.Title.STRING");
            ImagesHasPriority = true;
        }

        private void InitializeUI()
        {
            // The list goes first because it creates and loads the data source. The label styling
            // after it needs nothing from the list.
            InitializeMessagesListUI();
            InitializeNoResultsLabelUI();
        }

        private void InitializeNoResultsLabelUI()
        {
            noResultsLabel.Font = AppStyle.GetArialBold8();
            noResultsLabel.ForeColor = AppStyle.GetClearGrey();
            noResultsLabel.BackColor = AppStyle.GetDimGreen();

            SetNoResultsLabelUIText();
        }

        private void SetNoResultsLabelUIText()
        {
            noResultsLabel.Text = Localize.LocalizeString("com.talvivia.NoResultsFound.STRING");
        }

        private void InitializeMessagesListUI()
        {
            messagesAdvancedList.BackColor = AppStyle.GetDimGreen();
            messagesAdvancedList.GridColor = AppStyle.GetDarkGreen();

            messageTextCell.TextFont = AppStyle.GetArialBold8();
            messageTextCell.ForeColor = AppStyle.GetWhite();

            readMessageTextCell.TextFont = AppStyle.GetArial8();
            readMessageTextCell.ForeColor = AppStyle.GetLightGrey();

            expiresOnTextCell.TextFont = AppStyle.GetArial7();
            expiresOnTextCell.ForeColor = AppStyle.GetClearBlue();

            // The source must exist before InitializeListSource, which fills it and binds the list
            // to it.
            genericTableDataSourceImplementation = new GenericTableDataSourceImplementation(type);
            InitializeListSource();
        }

        /// <summary>
        /// Write-only; the value is passed straight to the card image cell.
        /// </summary>
        public bool ImagesHasPriority
        {
            set
            {
                cardImageCell.HasPriority = value;
            }
        }

        void MessagesAdvancedList_Scroll(object sender, EventArgs e)
        {
            // Each scroll event drops the pending timer and starts a new one with a period of 0,
            // so it fires once. The reload runs only after scrolling has been quiet for the whole
            // wait: events arriving faster than the wait keep putting it off.
            DisposeScrollBufferTimer();

            cardImageCell.IsToLoadImagesFromDbOrHttp = false;

            //sets the delegate to update images loading process
            scrollBufferTimer = new System.Threading.Timer(new TimerCallback(ScrollBufferTimerElapsedAction), null, GlobalApplicationConstants.TimeAppWaitsTillUpdateCardAfterScrollEndsInMiliSeconds, 0);
        }

        public void Initialize()
        {
            InitializeUI();
        }

        private System.Threading.Timer scrollBufferTimer;

        /// <summary>
        /// Runs on a pool thread; the timer and the list are handled on the UI thread, as the
        /// scroll handler does.
        /// </summary>
        private void ScrollBufferTimerElapsedAction(object stateInfo)
        {
            // The callback runs on a pool thread, so the IsDisposed check skips the Invoke once
            // the control is gone.
            if (!this.IsDisposed)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    DisposeScrollBufferTimer();
                    ReloadCurrentVisibleCells();
                }));
            }
        }

        private void DisposeScrollBufferTimer()
        {
            // Disposing and then nulling the field makes repeated calls harmless and lets the next
            // scroll start a fresh timer.
            if (scrollBufferTimer != null)
            {
                scrollBufferTimer.Dispose();
                scrollBufferTimer = null;
            }
        }

        private void MessagesAdvancedList_RowSelect(object sender, Resco.Controls.AdvancedList.RowEventArgs e)
        {
            // Indexes outside the source's row count, such as a negative one, open nothing and
            // leave the cursor unchanged.
            if (e.RowIndex >= 0 && e.RowIndex < genericTableDataSourceImplementation.RowsCount())
            {
                Cursor.Current = Cursors.WaitCursor;

                lastRowNumSelected = e.RowIndex;
                MessageTableEntity tableEntity = genericTableDataSourceImplementation.GetAt(e.RowIndex) as MessageTableEntity;

                // If the row holds no message entity, or its ExtraInfo is not a Message, no form
                // opens but the cursor is still reset below.
                if (tableEntity != null)
                {
                    SolvaNor.Message message = tableEntity.ExtraInfo as SolvaNor.Message;

                    if (message != null)
                    {
                        using (MessageViewForm messageViewForm = new MessageViewForm(message, true))
                        {
                            // The handlers are attached before ShowDialog so that callbacks raised
                            // while the dialog is open reach this control. The using block
                            // disposes the form once it closes.
                            messageViewForm.MessageReadCompletedEvent += MessageRead;
                            messageViewForm.MessageRemovedCompletedEvent += MessageRemoved;
                            messageViewForm.ShowDialog();
                        }
                    }
                }

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Marks the opened entity as read, then updates its list row so the change is reflected
        /// there.
        /// </summary>
        private void MessageRead()
        {
            ((MessageTableEntity)genericTableDataSourceImplementation.GetAt(lastRowNumSelected)).IsUnread = false;
            messagesAdvancedList.DataRows[lastRowNumSelected].Update();
        }

        private void MessageRemoved()
        {
            if (messagesAdvancedList.DataRows[lastRowNumSelected] != null)
            {
                // The row is removed from both the list and the source at the same index, which
                // keeps their positions aligned for later selections.
                messagesAdvancedList.DataRows[lastRowNumSelected].Delete();
                genericTableDataSourceImplementation.removeElement(lastRowNumSelected);
            }

            // Once the last row is gone, the no-results label takes the list's place.
            if (messagesAdvancedList.DataRows.Count < 1)
            {
                noResultsLabel.Visible = true;
                messagesAdvancedList.Visible = false;
            }
        }

        private void messagesAdvancedList_ValidateData(object sender, Resco.Controls.AdvancedList.ValidateDataArgs e)
        {

        }

        private void InitializeListSource()
        {
            Cursor.Current = Cursors.WaitCursor;

            // The unread list is rebuilt first, and IsEmpty then decides whether the list or the
            // no-results label is shown.
            genericTableDataSourceImplementation.BuildUserUnreadMessagesList();

            if (!genericTableDataSourceImplementation.IsEmpty)
            {
                // Cast throws if any filtered entity is not a MessageTableEntity. ToList binds a
                // separate list object rather than the source's own collection.
                messagesAdvancedList.DataSource = genericTableDataSourceImplementation.FilteredEntities.Cast<MessageTableEntity>().ToList();
                messagesAdvancedList.Visible = true;
                noResultsLabel.Visible = false;
                // Mono lays out no hidden control, so a list hidden while the page took its width
                // is given the width its anchors imply.
                messagesAdvancedList.Width = panel.ClientSize.Width - messagesAdvancedList.Left - MessagesAdvancedListRightMargin;
            }
            else
            {
                noResultsLabel.Visible = true;
                messagesAdvancedList.Visible = false;
            }

            // Runs in both branches; when there are no rows it does nothing.
            ReloadCurrentVisibleCells();

            Cursor.Current = Cursors.Default;
        }

        private void ReloadCurrentVisibleCells()
        {
            if (messagesAdvancedList != null && messagesAdvancedList.DataRows != null && messagesAdvancedList.DataRows.Count > 0)
            {
                // The pending-card dictionary is cleared and loading is switched on, then the
                // first row is updated. A list with no rows is left untouched.
                cardImageCell.ClearCardsIdWaitingForImageDictionary();

                cardImageCell.IsToLoadImagesFromDbOrHttp = true;

                messagesAdvancedList.DataRows[0].Update();
            }
        }

        private void messagesAdvancedList_ValidateData_1(object sender, Resco.Controls.AdvancedList.ValidateDataArgs e)
        {

        }
    }
}
