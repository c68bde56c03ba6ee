/*
 * Shows the messages of the card passed to Initialize and keeps the list in step with what the
 * user does in the message view. Initialize styles the control, creates the inbox data source and
 * loads the rows. Every later reload rebuilds the list for the same card id. Picking a row opens a
 * modal MessageViewForm, and its read and removed callbacks reload the list before passing the
 * news on. Initialize has to run before any row is picked, because the data source and the card
 * are only set there.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using SolvaNor;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.BusinessLogic.TableContent;
using Com.Talvivia.Localization;
using WindowsMobileUI.Style;
using WindowsMobileUI.Forms;

namespace WindowsMobileUI.Controls
{
    /// <summary>
    /// The messages of one card, newest first. A picked row opens the message; reading or removing
    /// it is passed on through the events, and ZeroMessagesEvent tells that none is left.
    /// </summary>
    public partial class CardMessagesControl : UserControl
    {
        public delegate void MessageRemovedCompletedEventHandler();
        public delegate void MessageReadCompletedEventHandler();
        public delegate void ZeroMessagesEventHandler();
        public event MessageRemovedCompletedEventHandler MessageRemovedCompletedEvent;
        public event MessageReadCompletedEventHandler MessageReadCompletedEvent;
        public event ZeroMessagesEventHandler ZeroMessagesEvent;

        /// <summary>
        /// Created in Initialize and null until then. It holds the rows the list shows, so row
        /// indices from RowSelect are looked up in it.
        /// </summary>
        private GenericTableDataSourceImplementation genericTableDataSourceImplementation;
        private Card card;

        public CardMessagesControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// card must not be null, because ReloadList reads its cardId. Calling this again creates a
        /// new data source and loads the rows for the new card.
        /// </summary>
        public void Initialize(Card card)
        {
            this.card = card;

            this.BackColor = AppStyle.GetDimGreen();
            titleLabel.Text = Localize.LocalizeString("com.talvivia.Messages.Title.STRING");
            messagesAdvancedList.BackColor = AppStyle.GetDimGreen();
            messagesAdvancedList.GridColor = AppStyle.GetDarkGreen();
            messageTextCell.TextFont = AppStyle.GetArialBold8();
            messageTextCell.ForeColor = AppStyle.GetWhite();
            readMessageTextCell.TextFont = AppStyle.GetArial8();
            readMessageTextCell.ForeColor = AppStyle.GetLightGrey();
            expiresOnTextCell.TextFont = AppStyle.GetArial7();
            expiresOnTextCell.ForeColor = AppStyle.GetClearBlue();
            noResultsLabel.Font = AppStyle.GetArialBold8();
            noResultsLabel.ForeColor = AppStyle.GetClearGrey();
            noResultsLabel.Text = Localize.LocalizeString("com.talvivia.NoResultsFound.STRING");

            genericTableDataSourceImplementation = new GenericTableDataSourceImplementation(GenericTableDataSourceType.MessageInbox);
            ReloadList();
        }

        private void ReloadList()
        {
            // The rows are rebuilt from the card's id on every call, so a message that was read or
            // removed shows its new state. Cast throws InvalidCastException if any filtered entity
            // is not a MessageTableEntity.
            genericTableDataSourceImplementation.BuildCardMessagesList(card.cardId);
            bool isEmpty = genericTableDataSourceImplementation.IsEmpty;
            messagesAdvancedList.DataSource = genericTableDataSourceImplementation.FilteredEntities.Cast<MessageTableEntity>().ToList();
            // Exactly one of the list and the label is visible, so a card with no messages shows
            // the no-results text instead of an empty grid.
            messagesAdvancedList.Visible = !isEmpty;
            noResultsLabel.Visible = isEmpty;
        }

        private void MessagesAdvancedList_RowSelect(object sender, Resco.Controls.AdvancedList.RowEventArgs e)
        {
            // Indices outside the data source's rows, such as -1, are ignored.
            if (e.RowIndex < 0 || e.RowIndex >= genericTableDataSourceImplementation.RowsCount())
            {
                return;
            }

            // A row whose ExtraInfo is not a SolvaNor.Message opens nothing.
            SolvaNor.Message message = genericTableDataSourceImplementation.GetAt(e.RowIndex).ExtraInfo as SolvaNor.Message;
            if (message == null)
            {
                return;
            }

            // ShowDialog blocks until the form closes, and the using block then disposes the form.
            using (MessageViewForm messageViewForm = new MessageViewForm(message, false))
            {
                messageViewForm.MessageReadCompletedEvent += MessageRead;
                messageViewForm.MessageRemovedCompletedEvent += MessageRemoved;
                messageViewForm.ShowDialog();
            }
        }

        private void MessageRead()
        {
            ReloadList();
            if (MessageReadCompletedEvent != null)
            {
                MessageReadCompletedEvent();
            }
        }

        private void MessageRemoved()
        {
            // The reload comes first, so listeners and the IsEmpty check below see the list
            // without the removed message.
            ReloadList();
            if (MessageRemovedCompletedEvent != null)
            {
                MessageRemovedCompletedEvent();
            }
            // This is raised only after a removal that leaves the rebuilt list empty. Reading a
            // message never raises it.
            if (genericTableDataSourceImplementation.IsEmpty && ZeroMessagesEvent != null)
            {
                ZeroMessagesEvent();
            }
        }
    }
}
