/*
 * A modal form for adding a card: it wraps an AddCardViewUserControl sized for a 140x89 card
 * image, enters editing mode immediately and shows a more-info button. Closing is intercepted.
 * Unless LeaveEditCardView has set isToLeaveCurrentView, a close request steps out of the current
 * sub-state (detach options or field editing) instead of closing. A successful save sets
 * DialogResult OK and FormResult CARD_CREATED, so callers can tell a creation from a cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsMobileUI.Controls;
using WindowsMobileUI.GUIUtils;
using WindowsMobileUI;
using SolvaNor;
using Com.Talvivia.Localization;

namespace WindowsMobileUI.Forms
{
    public class AddCardViewForm : GenericCardViewForm
    {
        /// <summary>
        /// formResult starts as NOTHING, the enum's first value, and changes only on a successful
        /// leave.
        /// </summary>
        public enum Action 
        { 
            NOTHING, 
            CARD_CREATED
        };//possible events that can be triggered by this Form

        private AddCardViewForm.Action formResult;

        /// <summary>
        /// Passed as the Size of the card image area in the user control.
        /// </summary>
        private const int CardImageWidth = 140;
        private const int CardImageHeight = 89;

        private const int MoreInfoButtonEdge = 28;
        private const int MoreInfoButtonTopMarginFromCardImageYPos = 10;

        public AddCardViewForm.Action FormResult
        {
            get { return this.formResult; }
        }

        /// <summary>
        /// Set only by LeaveEditCardView, so that OnClosing lets its own Close call through.
        /// </summary>
        bool isToLeaveCurrentView;

        //-----------------

        public AddCardViewForm(Card selectedCard, bool isNewCardDetached)
            : base(selectedCard, new AddCardViewUserControl("com.talvivia.Card.Edit.Add.NotEditable.STRING", isNewCardDetached, new Size(CardImageWidth, CardImageHeight), false, false)
        )
        {
            // The form opens directly in editing mode, and then the info button is wired up.
            EnterIntoEditingMode();
            ShowMoreInfoButton();
        }

        protected override void InitializeMenuItems()
        {
            if (this.cardViewUserControl != null)
            {
                // Here the back menu item is relabelled as Cancel, and only when the card user
                // control exists.
                this.backPreviousViewMenuItem.Text = Localize.LocalizeString("com.talvivia.Cancel.STRING");
            }
        }

        private void ShowMoreInfoButton()
        {
            this.cardViewUserControl.InfoButton.Visible = true;
            // Dispose removes this handler again.
            this.cardViewUserControl.InfoButton.Click += new EventHandler(InfoButton_Click);
        }

        protected override void LeaveEditCardView(bool withSuccess)
        {
            // On failure DialogResult and formResult are left unchanged, so the caller sees no OK
            // and NOTHING.
            if (withSuccess)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.formResult = AddCardViewForm.Action.CARD_CREATED;
            }

            // This must be set before Close, otherwise OnClosing would treat the close as a back
            // step and cancel it.
            this.isToLeaveCurrentView = true;
            this.DisposeEditMenuItems();
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            this.Close();
        }

        private void InfoButton_Click(object sender, EventArgs e)
        {
            this.ShowCardMoreInfoView();
        }

        /// <summary>
        /// A close from Detach cancels and runs the cancel-detach action. A close from EditField
        /// cancels and finishes the field edit. A close from EditCard finishes the edition but lets
        /// the close proceed.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!this.isToLeaveCurrentView)
            {
                switch (this.currentView)
                {
                    case ViewStateType.Detach:
                        e.Cancel = true;
                        this.CancelDetachOptionsAction();
                        break;
                    case ViewStateType.EditField:
                        e.Cancel = true;
                        this.DoneCardFieldEditionButtonAction();
                        break;
                    case ViewStateType.EditCard:
                        this.DoneEditionButtonAction();
                        break;
                }

                // Re-checked after the actions above, so a close is still cancelled if the form is
                // in Detach at this point, even coming from the EditCard branch.
                if (this.currentView == ViewStateType.Detach)
                {
                    e.Cancel = true; //this one can't go back
                }
            }

            base.OnClosing(e);
        }

        #region FormClosedEventHandler

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.cardViewUserControl != null && this.cardViewUserControl.InfoButton != null)
                {
                    // Removing with a new delegate instance works because delegates compare equal
                    // by target and method.
                    this.cardViewUserControl.InfoButton.Click -= new EventHandler(this.InfoButton_Click);
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
