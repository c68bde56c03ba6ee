/*
 * A base form lets the user pick one filter from a list whose data each subclass loads through
 * InitializeListDataSource. The constructor builds the menu and the filter control, sets the
 * title, loads the data, then subscribes to the control's click event and to the static
 * sync-finished event. A filter click stores the filter and its index, sets DialogResult to OK and
 * FormResult to FILTER_CLICKED, then closes. Cancel clears the filter and closes without setting
 * FormResult. A finished sync can reload the list on the UI thread, and Dispose removes the sync
 * subscription.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.Localization;
using WindowsMobileUI.Controls;
using System.Collections.Generic;

namespace WindowsMobileUI.Forms
{
    /// <summary>
    /// T is only passed through to GenericFiltersUserControl&lt;T&gt;, so it is the item type the
    /// control lists.
    /// </summary>
    public abstract class GenericFiltersViewForm<T> : System.Windows.Forms.Form
    {
        #region Enumerates
        public enum Action
        {
            NOTHING = 0,
            FILTER_CLICKED
        }
        #endregion
        #region Private members
        /// <summary>
        /// Starts at NOTHING, the enum's zero value, and only a filter click changes it.
        /// </summary>
        private Action formResult;
        protected object selectedFilter;
        #endregion
        #region Designer members
        private System.Windows.Forms.MainMenu menu;
        private System.Windows.Forms.MenuItem cancelMenuItem;
        protected GenericFiltersUserControl<T> filtersUserControl;
        #endregion
        #region Designer code
        protected abstract void InitializeListDataSource();
        #endregion
        #region Public implementation
        public Action FormResult
        {
            get { return formResult; }
        }

        /// <summary>
        /// Designer constructor
        /// </summary>
        public GenericFiltersViewForm(string title)
        {
            // Here -1 means no selection, and it stays -1 unless a filter click reports an index.
            this.selectedIndex = -1;
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            // This must run after InitializeComponent, because it sets the text of the menu item
            // that InitializeComponent creates.
            InitializeUI();
            filtersUserControl.Title = title;
            InitializeListDataSource();
            // Handlers are attached only after the first data load, so that load cannot trigger a
            // click or a sync reload.
            filtersUserControl.FilterClickedEvent += new GenericFiltersUserControl<T>.FilterClickedEventHandler(FiltersUserControl_FilterClickedEvent);
            // The event is static, so it keeps a reference to this form until Dispose removes the
            // handler.
            SyncApplicationImplementation.SyncAppFinishedEvent += new SyncApplicationImplementation.SyncAppFinishedEventHandler(this.SyncAppServerFinishedAction);
            Cursor.Current = Cursors.Default;
        }
        #endregion
        #region Private implementation
        private void InitializeUI()
        {
            this.cancelMenuItem.Text = Localize.LocalizeString("com.talvivia.Cancel.STRING");
        }

        private void CancelMenuItem_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The filter is cleared so a caller reading it after Cancel gets null, even if it held
            // a value before.
            selectedFilter = null;
            this.Close();
            Cursor.Current = Cursors.Default;
        }
        #endregion
        #region Event delegates
        private void FiltersUserControl_FilterClickedEvent(object filter, int selectedIndex)
        {
            Cursor.Current = Cursors.WaitCursor;
            selectedFilter = filter;
            this.selectedIndex = selectedIndex;
            // DialogResult is set before Close so that a ShowDialog caller gets OK back.
            this.DialogResult = DialogResult.OK;
            formResult = Action.FILTER_CLICKED;
            this.Close();
            Cursor.Current = Cursors.Default;
        }
        #endregion
        #region EntitiesChangedEvent eventhandler
        private void ReloadListData()
        {
            InitializeListDataSource();
        }
        #endregion
        #region SyncAppFinished eventhandler
        delegate void SyncAppServerFinishedHandlerCallBack();

        /// <summary>
        /// Subclasses get every reload flag and decide which one to pass to the one-argument
        /// overload below.
        /// </summary>
        protected abstract void SyncAppServerFinishedAction(bool syncResult, Dictionary<long, long> hashTableWithChangedCardsIds, bool isToReloadAddCardView, bool isToReloadMyCardsView, bool isToReloadCountries, bool isToReloadCategories);

        /// <summary>
        /// Reloads the list data when the view is to be reloaded after a sync.
        /// </summary>
        /// <param name="isToReloadView">True if the view is to be reloaded.</param>
        protected void SyncAppServerFinishedAction(bool isToReloadView)
        {
            if (isToReloadView)
            {
                // The sync event may be raised off the UI thread, and Invoke runs the reload on
                // the control's thread, waiting for it to finish.
                if (this.InvokeRequired)
                {
                    this.Invoke(new SyncAppServerFinishedHandlerCallBack(SyncAppServerFinishedAbstract), new object[] { });
                } else
                {
                    SyncAppServerFinishedAbstract();
                }
            }
        }

        private void SyncAppServerFinishedAbstract()
        {
            ReloadListData();
        }
        #endregion
        #region Miscellaneous
        /// <summary>
        /// Protected, so a subclass can change it.
        /// </summary>
        protected int selectedIndex;
        public int SelectedIndex
        {
            get { return selectedIndex; }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing) 
        {
            if (disposing) 
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            if (disposing)
            {
                // A fresh delegate still removes the handler, because delegates are equal when
                // their target and method match.
                SyncApplicationImplementation.SyncAppFinishedEvent -= new SyncApplicationImplementation.SyncAppFinishedEventHandler(this.SyncAppServerFinishedAction);
            }
            base.Dispose( disposing );
        }
        #endregion
        #region Auto-generated
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.menu = new System.Windows.Forms.MainMenu();
            this.cancelMenuItem = new System.Windows.Forms.MenuItem();
            this.filtersUserControl = new WindowsMobileUI.Controls.GenericFiltersUserControl<T>();
            this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.MenuItems.Add(this.cancelMenuItem);
            // 
            // cancelMenuItem
            // 
            this.cancelMenuItem.Text = "xCancel";
            this.cancelMenuItem.Click += new System.EventHandler(this.CancelMenuItem_Click);
            // 
            // filtersUserControl
            // 
            this.filtersUserControl.BackColor = System.Drawing.Color.Transparent;
            this.filtersUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filtersUserControl.Location = new System.Drawing.Point(0, 0);
            this.filtersUserControl.Name = "filtersUserControl";
            this.filtersUserControl.Size = new System.Drawing.Size(240, 268);
            this.filtersUserControl.TabIndex = 0;
            // 
            // CountriesViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.filtersUserControl);
            this.Menu = this.menu;
            this.MinimizeBox = false;
            this.Name = "CountriesViewForm";
            this.Text = "Talvivia";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
