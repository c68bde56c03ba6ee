/*
 * A form for one card that fills its client area with a CardMessagesControl and relays that
 * control's read, removed and zero-messages events to the form's own subscribers. The Back menu
 * item closes the form.
 */
using System;
using System.Windows.Forms;
using SolvaNor;
using Com.Talvivia.Localization;

namespace WindowsMobileUI.Forms
{
	public partial class CardMessagesViewForm : Form
    {
        public event MessageReadCompletedEventHandler MessageReadCompletedEvent;
        public event MessageRemovedCompletedEventHandler MessageRemovedCompletedEvent;
        public event ZeroMessagesEventHandler ZeroMessagesEvent;

        public delegate void MessageReadCompletedEventHandler();
        public delegate void MessageRemovedCompletedEventHandler();
        public delegate void ZeroMessagesEventHandler();

        public CardMessagesViewForm(Card card)
        {
            this.InitializeComponent();
            // The control is given the card before the form subscribes to its events.
            cardMessagesControl.Initialize(card);
            cardMessagesControl.MessageRemovedCompletedEvent += this.MessageRemoved;
            cardMessagesControl.MessageReadCompletedEvent += this.MessageRead;
            cardMessagesControl.ZeroMessagesEvent += this.ZeroMessages;
            // Runs after InitializeComponent so backMenuItem exists; it replaces the designer's
            // placeholder menu text with the localized one.
            this.InitializeUI();
        }

        private void ZeroMessages()
        {
            // Raising an event with no subscribers would throw NullReferenceException, so each
            // relay checks for null first.
            if (ZeroMessagesEvent != null)
            {
                ZeroMessagesEvent();
            }
        }

        private void MessageRead()
        {
            if (MessageReadCompletedEvent != null)
            {
                MessageReadCompletedEvent();
            }
        }

        private void MessageRemoved()
        {
            if (MessageRemovedCompletedEvent != null)
            {
                MessageRemovedCompletedEvent();
            }
        }

        private void InitializeUI()
        {
            this.backMenuItem.Text = Localize.LocalizeString("com.talvivia.Back.STRING");
        }

        private void BackMenuItem_Click(Object sender, EventArgs e)
        {
            // The wait cursor stays up while Close runs and is reset to the default afterwards.
            Cursor.Current = Cursors.WaitCursor;
            this.Close();
            Cursor.Current = Cursors.Default;
        }
    }
}
