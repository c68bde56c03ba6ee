/*
 * Hosts a card display in a Windows Mobile form and switches it among four view states: normal,
 * card editing, single-field editing and detach options. The form shows one user control at a time
 * by replacing its Controls collection. Each state gets its own soft-key menu items, created on
 * first need and swapped in through UpdateMenuItems. The card view control passed to the
 * constructor lives across all states and raises the field-click and detach events that open the
 * two sub-views; those sub-views and their menu items are disposed whenever the form returns to
 * card editing. Subclasses supply the starting menu and the exit from card editing through two
 * abstract methods.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SolvaNor;
using WindowsMobileUI.Controls;
using Com.Talvivia.Localization;

namespace WindowsMobileUI.Forms
{
    /// <summary>
    /// Subclasses must implement InitializeMenuItems and LeaveEditCardView; the rest of the view
    /// switching is handled here and driven by the card view control's events.
    /// </summary>
    public abstract class GenericCardViewForm : Form
    {
        protected MainMenu menu;
        protected GenericCardViewUserControl cardViewUserControl;
        protected MenuItem backPreviousViewMenuItem;
        private MenuItem cancelEditionMenuItem;
        protected MenuItem doneEditionMenuItem;
        private MenuItem cancelCardFieldEditionMenuItem;
        protected MenuItem doneCardFieldEditionMenuItem;
        protected EditCardFieldUserControl editCardFieldUserControl;
        protected DetachOptionsUserControl detachOptionsUserControl;
        protected MenuItem cancelDetachOptionsMenuItem;

        
        /// <summary>
        /// Set just before the form closes from the back menu item, so subclass code can tell that
        /// exit apart from other ways the form closes.
        /// </summary>
        protected bool backButtonPressed;

        /// <summary>
        /// Tracks which of the four views is showing; it is updated alongside every ShowView or
        /// menu swap so the two stay in step.
        /// </summary>
        protected ViewStateType currentView;

        /// <summary>
        /// Called once from the constructor, after the card UI has been filled, so an
        /// implementation can read the loaded card when it builds its menu.
        /// </summary>
        protected abstract void InitializeMenuItems();
        /// <summary>
        /// Receives true after a confirmed edit or a chosen detach option, and false when the user
        /// cancels card editing.
        /// </summary>
        protected abstract void LeaveEditCardView(bool withSuccess);

        /// <summary>
        /// The order matters: InitializeComponent creates the menu that InitializeMenuItems works
        /// on, and the card control must be added and filled before subclasses build their menus or
        /// the events are hooked.
        /// </summary>
        public GenericCardViewForm(Card selectedCard, GenericCardViewUserControl cardViewUserControl)
        {
            InitializeComponent();

            CreateCardViewUserControl(cardViewUserControl);

            this.cardViewUserControl.InitializeCardUI(selectedCard);

            this.InitializeMenuItems();

            this.cardViewUserControl.CardFieldClickedEvent += new GenericCardViewUserControl.CardFieldClickedEventHandler(CardViewUserControl_CardFieldClicked);
            this.cardViewUserControl.ShowDetachOptionsViewEvent += new GenericCardViewUserControl.ShowDetachOptionsViewEventHandler(CardViewUserControl_ShowDetachOptionsView);

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The size matches the ClientSize set in InitializeComponent. Docking to Fill makes the
        /// control track the form after resizing anyway.
        /// </summary>
        private void CreateCardViewUserControl(GenericCardViewUserControl cardViewUserControl)
        {
            this.cardViewUserControl = cardViewUserControl;
            this.cardViewUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cardViewUserControl.Location = new System.Drawing.Point(0, 0);
            this.cardViewUserControl.Name = "cardViewUserControl";
            this.cardViewUserControl.Size = new System.Drawing.Size(240, 268);
            this.cardViewUserControl.TabIndex = 0;

            this.Controls.Add(this.cardViewUserControl);
        }

        /// <summary>
        /// Both edit items come into existence together, so ShowEditMenuItems rebuilds them as a
        /// pair whenever either is null.
        /// </summary>
        private void InitializeEditGUICustomComponents()
        {
            cancelEditionMenuItem = new MenuItem();
            cancelEditionMenuItem.Text = Localize.LocalizeString("com.talvivia.Cancel.STRING");
            cancelEditionMenuItem.Click += new System.EventHandler(this.CancelEditionButton_Click);

            doneEditionMenuItem = new MenuItem();
            doneEditionMenuItem.Text = Localize.LocalizeString("com.talvivia.Done.STRING");
            doneEditionMenuItem.Click += new System.EventHandler(this.DoneEditionButton_Click);
        }

        /// <summary>
        /// These items are disposed each time field editing ends, so this runs again on every later
        /// field click.
        /// </summary>
        private void InitializeCardFieldEditionViewGUICustomComponents()
        {
            cancelCardFieldEditionMenuItem = new MenuItem();
            cancelCardFieldEditionMenuItem.Text = Localize.LocalizeString("com.talvivia.Cancel.STRING");
            cancelCardFieldEditionMenuItem.Click += new System.EventHandler(this.CancelCardFieldEditionButton_Click);

            doneCardFieldEditionMenuItem = new MenuItem();
            doneCardFieldEditionMenuItem.Text = Localize.LocalizeString("com.talvivia.Done.STRING");
            doneCardFieldEditionMenuItem.Click += new System.EventHandler(this.DoneCardFieldEditionButton_Click);
        }

        private void InitializeDetachOptionsViewGUICustomComponents()
        {
            cancelDetachOptionsMenuItem = new MenuItem();
            cancelDetachOptionsMenuItem.Text = Localize.LocalizeString("com.talvivia.Cancel.STRING");
            cancelDetachOptionsMenuItem.Click += new System.EventHandler(this.CancelDetachOptionsMenuItem_Click);
        }

        /// <summary>
        /// Only records the flag and closes; what happens next is up to whoever opened the form.
        /// </summary>
        private void BackPreviousViewButton_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            this.backButtonPressed = true;

            this.Close();
        }

        /// <summary>
        /// Menu items are swapped before the card control enters edit mode. The control call is
        /// skipped once Dispose has cleared the field.
        /// </summary>
        protected void EnterIntoEditingMode()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            currentView = ViewStateType.EditCard;

            ShowEditMenuItems();

            if (this.cardViewUserControl != null)
                this.cardViewUserControl.EnterIntoEditingMode();

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The state is reset before LeaveEditCardView runs, so a subclass sees Normal when it
        /// restores its menu.
        /// </summary>
        private void CancelEditionButton_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            currentView = ViewStateType.Normal;

            LeaveEditCardView(false);

            if (this.cardViewUserControl != null)
                this.cardViewUserControl.EditModeCanceled();

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private void DoneEditionButton_Click(object sender, EventArgs e)
        {
            this.DoneEditionButtonAction();
        }

        /// <summary>
        /// Edit mode is left only when EditModeConfirmed returns false; a true result keeps the
        /// form in EditCard with the edit menu still showing.
        /// </summary>
        protected void DoneEditionButtonAction()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            if (this.cardViewUserControl != null)
            {
                bool notConfirmed = !this.cardViewUserControl.EditModeConfirmed();

                if (notConfirmed)
                {
                    currentView = ViewStateType.Normal;
                    LeaveEditCardView(true);
                }
            }

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }


        #region Card Field Edition View Management methods

        /// <summary>
        /// Each click builds a new EditCardFieldUserControl for the clicked detail. The old one was
        /// disposed when the previous field edit ended.
        /// </summary>
        private void CardViewUserControl_CardFieldClicked(CardDetail cardDetail)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            ShowCardFieldEditionMenuItems();

            CreateEditCardFieldView(cardDetail);

            currentView = ViewStateType.EditField;

            ShowView(this.editCardFieldUserControl);

            // Focus is set only after ShowView has put the control on the form, since a control
            // that is not on a form cannot take focus.
            this.editCardFieldUserControl.SetFieldContentTextBoxFocus();

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private void CreateEditCardFieldView(CardDetail cardDetail)
        {
            editCardFieldUserControl = new EditCardFieldUserControl(cardDetail);
            editCardFieldUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            editCardFieldUserControl.Location = new System.Drawing.Point(0, 0);
            editCardFieldUserControl.Size = new System.Drawing.Size(240, 268);
        }

        /// <summary>
        /// Discards the typed value: unlike the Done path, nothing is saved and the card fields are
        /// not reloaded.
        /// </summary>
        private void CancelCardFieldEditionButton_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            LeaveCardFieldEditionView();

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private void DoneCardFieldEditionButton_Click(object sender, EventArgs e)
        {
            this.DoneCardFieldEditionButtonAction();
        }

        /// <summary>
        /// The value is saved into the field before the card view reloads its rows, so the list
        /// shows the new content. Leaving comes last, because it disposes the field editor.
        /// </summary>
        protected void DoneCardFieldEditionButtonAction()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            editCardFieldUserControl.SaveNewFieldContentValue();

            cardViewUserControl.ReloadCardFieldsData();

            LeaveCardFieldEditionView();

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The keyboard is hidden first, because the field editor may have opened it. The edit menu
        /// items replace the field items before DisposeCardFieldEditionView runs, so the disposed
        /// items are no longer in the menu. The row template is then switched back to the edit
        /// layout.
        /// </summary>
        protected void LeaveCardFieldEditionView()
        {
            KeyboardManager.SetKeyboardVisibility(false);

            currentView = ViewStateType.EditCard;

            ShowEditMenuItems();

            ShowView(this.cardViewUserControl);

            DisposeCardFieldEditionView();

            this.cardViewUserControl.ChangeCurrentActiveCardsFieldListRowTemplate(GenericCardViewUserControl.CardFieldsListRowTemplateInEditionIndex);
        }

        #endregion

        #region Detach Options View Management methods

        /// <summary>
        /// A fresh DetachOptionsUserControl is built on each request, and its option event is
        /// hooked before it is shown so no selection is missed.
        /// </summary>
        private void CardViewUserControl_ShowDetachOptionsView()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            currentView = ViewStateType.Detach;

            detachOptionsUserControl = new DetachOptionsUserControl();
            detachOptionsUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            detachOptionsUserControl.Location = new System.Drawing.Point(0, 0);
            detachOptionsUserControl.Size = new System.Drawing.Size(240, 268);

            detachOptionsUserControl.OptionSelectedEvent += new DetachOptionsUserControl.OptionSelectedEventHandler(DetachOptionSelectedEventAction);

            ShowDetachOptionsMenuItems();

            ShowView(detachOptionsUserControl);

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The detach view is torn down and the card view restored first. Only then does the card
        /// control act on the chosen index, and the subclass leaves card editing with success.
        /// </summary>
        private void DetachOptionSelectedEventAction(int? index)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            LeaveDetachOptionsView();

            cardViewUserControl.DetachOptionSelectedAction(index);

            LeaveEditCardView(true);
            currentView = ViewStateType.Normal;

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private void CancelDetachOptionsMenuItem_Click(object sender, System.EventArgs e)
        {
            CancelDetachOptionsAction();
        }

        /// <summary>
        /// Returns to card editing instead of normal view. The row template is set again so the
        /// card list shows its edit layout.
        /// </summary>
        protected void CancelDetachOptionsAction()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            currentView = ViewStateType.EditCard;

            LeaveDetachOptionsView();

            cardViewUserControl.ChangeCurrentActiveCardsFieldListRowTemplate(GenericCardViewUserControl.CardFieldsListRowTemplateInEditionIndex);

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The menu and view are swapped before disposal, so neither the detach control nor its
        /// cancel item is still attached when disposed.
        /// </summary>
        protected void LeaveDetachOptionsView()
        {
            ShowEditMenuItems();
            ShowView(this.cardViewUserControl);
            DisposeDetachOptionsUserControl();            
        }

        #endregion
    
        #region Other View Management methods

        /// <summary>
        /// Clearing removes the previous view from the form but does not dispose it; callers
        /// dispose the sub-views themselves, and the card view is kept for reuse.
        /// </summary>
        private void ShowView(UserControl view)
        {
            this.Controls.Clear();
            this.Controls.Add(view);
        }

        /// <summary>
        /// Shown modally; the using block disposes the dialog once ShowDialog returns.
        /// </summary>
        public void ShowCardMoreInfoView()
        {
            using (CardMoreInfoViewForm cardMoreInfoViewForm = new CardMoreInfoViewForm(this.cardViewUserControl.CurrentCardDefinition))
            {
                cardMoreInfoViewForm.ShowDialog();
            }
        }

        #endregion

        #region Menu Items management

        private void ShowEditMenuItems()
        {
            if (this.cancelEditionMenuItem == null || this.doneEditionMenuItem == null)
                InitializeEditGUICustomComponents();

            UpdateMenuItems(cancelEditionMenuItem, doneEditionMenuItem);
        }

        private void ShowCardFieldEditionMenuItems()
        {
            if (this.cancelCardFieldEditionMenuItem == null || this.doneCardFieldEditionMenuItem == null)
                InitializeCardFieldEditionViewGUICustomComponents();

            UpdateMenuItems(cancelCardFieldEditionMenuItem, doneCardFieldEditionMenuItem);
        }

        /// <summary>
        /// Only a cancel item is offered, because picking an option in the control itself ends this
        /// view.
        /// </summary>
        private void ShowDetachOptionsMenuItems()
        {
            if (this.cancelDetachOptionsMenuItem == null)
                InitializeDetachOptionsViewGUICustomComponents();

            UpdateMenuItems(cancelDetachOptionsMenuItem, null);
        }

        /// <summary>
        /// Clears the menu and adds the left item first, then the right. A null argument leaves
        /// that soft key empty.
        /// </summary>
        protected void UpdateMenuItems(MenuItem leftMenu, MenuItem rightMenu)
        {
            this.menu.MenuItems.Clear();
            if(leftMenu != null)
            {
                this.menu.MenuItems.Add(leftMenu);
            }
            if(rightMenu != null)
            {
                this.menu.MenuItems.Add(rightMenu);
            }
        }

        #endregion

        #region Aux methods

        /// <summary>
        /// Returns 0 when the card control is gone, for example after Dispose.
        /// </summary>
        protected int GetScreenWorkingAreaWidth()
        {
            if(cardViewUserControl != null)
            {
                return cardViewUserControl.GetScreenWorkingAreaWidth();
            }
            else
            {
                return 0;
            }
        }

        #endregion

        #region Disposal view items methods

        /// <summary>
        /// Removing a handler with a new delegate instance works because delegates compare equal by
        /// target and method. The fields are nulled so the Show methods rebuild the items next
        /// time.
        /// </summary>
        private void DisposeCardFieldEditionView()
        {            
            if (this.editCardFieldUserControl != null)
            {
                this.editCardFieldUserControl.Dispose();
                this.editCardFieldUserControl = null;
            }

            if (this.cancelCardFieldEditionMenuItem != null)
            {
                this.cancelCardFieldEditionMenuItem.Click -= new System.EventHandler(CancelCardFieldEditionButton_Click);
                this.cancelCardFieldEditionMenuItem.Dispose();
                this.cancelCardFieldEditionMenuItem = null;
            }

            if (this.doneCardFieldEditionMenuItem != null)
            {
                this.doneCardFieldEditionMenuItem.Click -= new System.EventHandler(DoneCardFieldEditionButton_Click);
                this.doneCardFieldEditionMenuItem.Dispose();
                this.doneCardFieldEditionMenuItem = null;
            }
        }

        private void DisposeDetachOptionsUserControl()
        {
            if (this.detachOptionsUserControl != null)
            {
                this.detachOptionsUserControl.OptionSelectedEvent -= new DetachOptionsUserControl.OptionSelectedEventHandler(DetachOptionSelectedEventAction);
                this.detachOptionsUserControl.Dispose();
                this.detachOptionsUserControl = null;
            }

            if (this.cancelDetachOptionsMenuItem != null)
            {
                this.cancelDetachOptionsMenuItem.Click -= new System.EventHandler(CancelDetachOptionsMenuItem_Click);
                this.cancelDetachOptionsMenuItem.Dispose();
                this.cancelDetachOptionsMenuItem = null;
            }
        }

        /// <summary>
        /// Unhooks and drops the edit items without disposing them. A later ShowEditMenuItems would
        /// build a new pair.
        /// </summary>
        protected void DisposeEditMenuItems()
        {
            if (this.cancelEditionMenuItem != null)
            {
                this.cancelEditionMenuItem.Click -= new System.EventHandler(this.CancelEditionButton_Click);
                this.cancelEditionMenuItem = null;
            }

            if (this.doneEditionMenuItem != null)
            {
                this.doneEditionMenuItem.Click -= new System.EventHandler(this.DoneEditionButton_Click);
                this.doneEditionMenuItem = null;
            }
        }

        #endregion

        #region Overriden method

        /// <summary>
        /// The card control is unhooked and released first, then every sub-view and menu item the
        /// form may still hold. The cleanup helpers check for null, so calling them is harmless
        /// when a view was never opened.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.cardViewUserControl != null)
                {
                    this.cardViewUserControl.CardFieldClickedEvent -= new GenericCardViewUserControl.CardFieldClickedEventHandler(this.CardViewUserControl_CardFieldClicked);
                    this.cardViewUserControl.Dispose();
                    this.cardViewUserControl = null;
                }

                DisposeEditMenuItems();
                DisposeCardFieldEditionView();
                DisposeDetachOptionsUserControl();
                
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Stays null in the code shown; Dispose checks for null before using it.
        /// </summary>
        private IContainer components = null;
       
        /// <summary>
        /// Builds the menu with the back item as its only entry and attaches the menu to the form.
        /// The view-state code later clears this menu and fills it again.
        /// </summary>
        private void InitializeComponent()
        {
            this.menu = new MainMenu();
            this.backPreviousViewMenuItem = new MenuItem();
            this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.MenuItems.Add(this.backPreviousViewMenuItem);
            // 
            // backPreviousViewMenuItem
            // 
            this.backPreviousViewMenuItem.Text = "xBack";
            this.backPreviousViewMenuItem.Click += new System.EventHandler(BackPreviousViewButton_Click);
            
            // 
            // GenericCardViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;            
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Menu = this.menu;
            this.MinimizeBox = false;
            this.Name = "GenericCardViewForm";
            this.Text = "Talvivia";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
