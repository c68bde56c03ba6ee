/*
 * Builds a Windows Mobile preferences screen that shows the active user's email and last sync
 * date, an offline-mode checkbox and a change-user button. The constructor creates the designer
 * controls, then a PreferencesImplementation, then styles and localizes the labels, and finally
 * subscribes to the static sync-finished event, which Dispose removes again. User details come
 * from PreferencesImplementation at startup, in ReloadView, and after each successful sync.
 * Checkbox changes are written back through ChangeOfflineValue, with suppressMessage silencing the
 * warning dialog while ReloadView sets the box in code. The button only raises ChangeUserSelected
 * for the host to handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Com.Talvivia.Localization;
using Com.Talvivia.BusinessLogic;



using Resco.Controls.MessageBox;

using WindowsMobileUI.Style;

namespace WindowsMobileUI.Controls
{
    /// <summary>
    /// A scrollable, docked panel that holds three sections, each under a title label and a
    /// separator line.
    /// </summary>
    public class PreferencesUserControl : UserControl
    {
        /// <summary>
        /// Occurs when Change User Button is selected.
        /// </summary>
        public event EventHandler ChangeUserSelected;

        /// <summary>
        /// Supplies user details and offline status and stores offline changes; the constructor
        /// creates it, and ReloadView and the checkbox handler recreate it if it is null.
        /// </summary>
        private PreferencesImplementation prefImplementation;

        /// <summary>
        /// True only while ReloadView assigns Checked, so the CheckStateChanged handler stores the
        /// value without showing the offline warning.
        /// </summary>
        private bool suppressMessage = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Label userDetailsTitleLabel;
        private System.Windows.Forms.Label syncDateContentLabel;
        private System.Windows.Forms.Label userContentLabel;
        private System.Windows.Forms.Label syncDateLabel;
        private System.Windows.Forms.Label userLabel;
        private System.Windows.Forms.PictureBox separatorLinePictureBox1;
        private System.Windows.Forms.PictureBox separatorLinePictureBox2;
        private System.Windows.Forms.Label offlineModeTitleLabel;
        private System.Windows.Forms.CheckBox offlineModeCheckBox;
        private System.Windows.Forms.Label offlineModeLabel;
        private System.Windows.Forms.PictureBox separatorLinePictureBox4;
        private System.Windows.Forms.Label userTitleLabel;
        private Resco.Controls.OutlookControls.ImageButton changeUserButton;
  

        /// <summary>
        /// Initializes a new instance of the <see cref="PreferencesUserControl"/> class.
        /// </summary>
        public PreferencesUserControl()
        {
            InitializeComponent();
            // Must exist before InitializeUI runs, because InitializeUI calls
            // UpdateUserDetailsText, which reads from it.
            prefImplementation = new PreferencesImplementation();
            InitializeUI();


            // The static event holds a reference to this control until Dispose unsubscribes; the
            // handler may run off the UI thread.
            SyncApplicationImplementation.SyncAppFinishedEvent += SyncAppServerFinishedAction;
        }

        /// <summary>
        /// Initializes the UI.
        /// </summary>
        private void InitializeUI()
        {
            this.panel.BackColor = AppStyle.GetDimGreen();

            // User Settings
            InitializeTitleLabel(this.userDetailsTitleLabel, Localize.LocalizeString("com.talvivia.Preferences.Item.UserDetails.STRING"));
            InitializeLabel(this.userLabel, Localize.LocalizeString("com.talvivia.Preferences.User.STRING"));
            // Starts with null text; UpdateUserDetailsText fills it a few lines below unless the
            // lookup reports an error.
            InitializeContent(this.userContentLabel, null);
            InitializeLabel(this.syncDateLabel, Localize.LocalizeString("com.talvivia.Preferences.LastSync.STRING"));
            InitializeContent(this.syncDateContentLabel, null);
            // On error this shows a message box during construction, and both content labels stay
            // empty.
            UpdateUserDetailsText();

            // Offline Mode Settings
            InitializeTitleLabel(this.offlineModeTitleLabel, Localize.LocalizeString("com.talvivia.Preferences.Item.OfflineMode.STRING"));
            // InitializeLabel appends a colon and space, so "User" is displayed as "User: ".
            InitializeLabel(this.offlineModeLabel, Localize.LocalizeString("com.talvivia.Preferences.OfflineMode.STRING"));

            // User Change
            InitializeTitleLabel(this.userTitleLabel, Localize.LocalizeString("com.talvivia.Preferences.Item.ChangeUser.STRING"));
            // Only the text is set here; the button keeps the colors and font from
            // InitializeComponent.
            this.changeUserButton.TextDefault = Localize.LocalizeString("com.talvivia.Preferences.ChangeUser.STRING");
        }

        /// <summary>
        /// Reloads the view.
        /// </summary>
        public void ReloadView() {

            // Reload user details
            UpdateUserDetailsText();
            
            // Reload offline mode status
            suppressMessage = true;
            // Guards against a null field by recreating the preferences object before reading the
            // stored status.
            if (prefImplementation == null)
            {
                prefImplementation = new PreferencesImplementation();
            }
            // Assigning Checked raises CheckStateChanged only when the value actually changes; the
            // handler then stores the same value again with no dialog.
            this.offlineModeCheckBox.Checked = prefImplementation.GetOffLineStatus();
            // Cleared at once so later taps by the user show the warning again.
            suppressMessage = false;

        }

        /// <summary>
        /// Updates the user details text.
        /// </summary>
        private void UpdateUserDetailsText()
        {
            // Fetches the email and the last sync date together, as one result that carries an
            // error flag.
            PreferencesImplementation.PreferencesUserInfo preferencesUserInfo = prefImplementation.GetUserEmailAndLastSyncDate();
            if (preferencesUserInfo.Error)
            {
                // The labels are left as they were, so after an error they keep the last good
                // values or their initial empty text.
                MessageBoxEx.Show(preferencesUserInfo.ErrorDescription);
                return;
            }

            this.userContentLabel.Text = preferencesUserInfo.ActiveUserEmailValue;
            this.syncDateContentLabel.Text = preferencesUserInfo.LastSyncDateValue;
       }

        /// <summary>
        /// Initializes the title label.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="text">The text.</param>
        private void InitializeTitleLabel(Label label, String text)
        {
            // Titles use bold 10-point Arial in blue; the designer centers them.
            InitializeGenericLabel(label, text, AppStyle.GetArialBold10(), AppStyle.GetClearBlue());
        }

        /// <summary>
        /// Initializes the label.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="text">The text.</param>
        private void InitializeLabel(Label label, String text)
        {
            // Field captions are right-aligned by the designer, so the appended ": " sits next to
            // the value column.
            InitializeGenericLabel(label, text + ": ", AppStyle.GetArial8(), AppStyle.GetDirtyGreen());
        }

        /// <summary>
        /// Initializes the content.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="text">The text.</param>
        private void InitializeContent(Label label, String text)
        {
            // Value text is white, shown on the dim green panel background.
            InitializeGenericLabel(label, text, AppStyle.GetArial8(), AppStyle.GetWhite());
        }

        /// <summary>
        /// Initializes the generic label.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="text">The text.</param>
        /// <param name="font">The font.</param>
        /// <param name="color">The color.</param>
        private void InitializeGenericLabel(Label label, String text, Font font, Color color)
        {
            // Sets font, color and text in that order; a null text leaves the label empty.
            label.Font = font;
            label.ForeColor = color;
            label.Text = text;
        }



        /// <summary>
        /// Synch App Server finished Handler.
        /// </summary>
        /// <param name="syncResult">if set to <c>true</c> [synchronize result].</param>
        /// <param name="hashTableWithChangedCardsIds">The hash table with changed cards ids.</param>
        /// <param name="isToReloadAddCardView">if set to <c>true</c> [is to reload add card view].</param>
        /// <param name="isToReloadMyCardsView">if set to <c>true</c> [is to reload card list view].</param>
        /// <param name="isToReloadCountries">if set to <c>true</c> [is to reload countries].</param>
        /// <param name="isToReloadCategories">if set to <c>true</c> [is to reload categories].</param>
        private delegate void SyncAppServerFinishedActionViewHandler();
        /// <summary>
        /// Only syncResult is used: a failed sync leaves the labels unchanged, and the dictionary
        /// and reload flags are ignored here.
        /// </summary>
        private void SyncAppServerFinishedAction(bool syncResult,
             System.Collections.Generic.Dictionary<long, long> hashTableWithChangedCardsIds,
             bool isToReloadAddCardView, bool isToReloadMyCardsView,
             bool isToReloadCountries, bool isToReloadCategories)
        {
            if (syncResult)
            {
                if (this.InvokeRequired)
                {
                    // Control.Invoke runs UpdateUserDetailsText on the UI thread and blocks the
                    // sync thread until it finishes; the return stops a second update on the wrong
                    // thread.
                    this.Invoke(
                        new SyncAppServerFinishedActionViewHandler(UpdateUserDetailsText));
                    return;
                }
                UpdateUserDetailsText();
            }
        }

        /// <summary>
        /// Handles the CheckStateChanged event of the offlineModeCheckBox.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void offlineModeCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            if (prefImplementation == null)
            {
                prefImplementation = new PreferencesImplementation();
            }

            // The warning appears only when offline mode is switched on by the user; switching it
            // off shows nothing.
            if (this.offlineModeCheckBox.Checked && !suppressMessage)
            {
                MessageBoxEx.Show(Localize.LocalizeString("com.talvivia.OfflineWarning.STRING"));
            }

            // Runs on every state change, including those ReloadView makes in code, so the stored
            // value always matches the box.
            prefImplementation.ChangeOfflineValue(this.offlineModeCheckBox.Checked);
        }

        /// <summary>
        /// Handles the Click event of the changeUserButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void changeUserButton_Click(object sender, EventArgs e)
        {
            // The event is null when nothing has subscribed; the button is passed on as the
            // sender.
            if (ChangeUserSelected != null)
            {
                ChangeUserSelected(sender, e);
            }
           
        }

        protected override void Dispose(bool disposing) {
            // Releases designer components only on explicit disposal, not from a finalizer.
            if (disposing && components != null) {
                components.Dispose();
            }
            if (disposing) {
                // Unsubscribing stops later syncs from updating labels that have already been
                // disposed, and lets the control be collected.
                SyncApplicationImplementation.SyncAppFinishedEvent -= SyncAppServerFinishedAction;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreferencesUserControl));
            this.panel = new System.Windows.Forms.Panel();
            this.changeUserButton = new Resco.Controls.OutlookControls.ImageButton();
            this.separatorLinePictureBox4 = new System.Windows.Forms.PictureBox();
            this.userTitleLabel = new System.Windows.Forms.Label();
            this.offlineModeCheckBox = new System.Windows.Forms.CheckBox();
            this.offlineModeLabel = new System.Windows.Forms.Label();
            this.separatorLinePictureBox2 = new System.Windows.Forms.PictureBox();
            this.offlineModeTitleLabel = new System.Windows.Forms.Label();
            this.separatorLinePictureBox1 = new System.Windows.Forms.PictureBox();
            this.syncDateContentLabel = new System.Windows.Forms.Label();
            this.userContentLabel = new System.Windows.Forms.Label();
            this.syncDateLabel = new System.Windows.Forms.Label();
            this.userLabel = new System.Windows.Forms.Label();
            this.userDetailsTitleLabel = new System.Windows.Forms.Label();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.changeUserButton)).BeginInit();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.AutoScroll = true;
            this.panel.Controls.Add(this.changeUserButton);
            this.panel.Controls.Add(this.separatorLinePictureBox4);
            this.panel.Controls.Add(this.userTitleLabel);
            this.panel.Controls.Add(this.offlineModeCheckBox);
            this.panel.Controls.Add(this.offlineModeLabel);
            this.panel.Controls.Add(this.separatorLinePictureBox2);
            this.panel.Controls.Add(this.offlineModeTitleLabel);
            this.panel.Controls.Add(this.separatorLinePictureBox1);
            this.panel.Controls.Add(this.syncDateContentLabel);
            this.panel.Controls.Add(this.userContentLabel);
            this.panel.Controls.Add(this.syncDateLabel);
            this.panel.Controls.Add(this.userLabel);
            this.panel.Controls.Add(this.userDetailsTitleLabel);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(255, 400);
            // 
            // changeUserButton
            // 
            this.changeUserButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.changeUserButton.BackColor = System.Drawing.Color.FromArgb(127, 181, 18);
            this.changeUserButton.BorderColor = System.Drawing.Color.FromArgb(10, 48, 47);
            this.changeUserButton.ForeColor = System.Drawing.Color.White;
            this.changeUserButton.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.WhiteSmoke, Resco.Controls.OutlookControls.FillDirection.Vertical);
            this.changeUserButton.Location = new System.Drawing.Point(60, 165);
            this.changeUserButton.Name = "changeUserButton";
            this.changeUserButton.Size = new System.Drawing.Size(133, 21);
            this.changeUserButton.TabIndex = 36;
            this.changeUserButton.TextDefault = "xChange User";
            this.changeUserButton.Click += new System.EventHandler(this.changeUserButton_Click);
            // 
            // separatorLinePictureBox4
            // 
            this.separatorLinePictureBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.separatorLinePictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("separatorLinePictureBox4.Image")));
            this.separatorLinePictureBox4.Location = new System.Drawing.Point(10, 158);
            this.separatorLinePictureBox4.Name = "separatorLinePictureBox4";
            this.separatorLinePictureBox4.Size = new System.Drawing.Size(235, 1);
            this.separatorLinePictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // userTitleLabel
            // 
            this.userTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.userTitleLabel.Location = new System.Drawing.Point(3, 137);
            this.userTitleLabel.Name = "userTitleLabel";
            this.userTitleLabel.Size = new System.Drawing.Size(249, 20);
            this.userTitleLabel.Text = "xUser";
            this.userTitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // offlineModeCheckBox
            // 
            this.offlineModeCheckBox.Location = new System.Drawing.Point(101, 108);
            this.offlineModeCheckBox.Name = "offlineModeCheckBox";
            this.offlineModeCheckBox.Size = new System.Drawing.Size(26, 20);
            this.offlineModeCheckBox.TabIndex = 12;
            this.offlineModeCheckBox.CheckStateChanged += new System.EventHandler(this.offlineModeCheckBox_CheckStateChanged);
            // 
            // offlineModeLabel
            // 
            this.offlineModeLabel.Location = new System.Drawing.Point(3, 110);
            this.offlineModeLabel.Name = "offlineModeLabel";
            this.offlineModeLabel.Size = new System.Drawing.Size(92, 20);
            this.offlineModeLabel.Text = "xOfflineMode:";
            this.offlineModeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // separatorLinePictureBox2
            // 
            this.separatorLinePictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.separatorLinePictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("separatorLinePictureBox2.Image")));
            this.separatorLinePictureBox2.Location = new System.Drawing.Point(10, 106);
            this.separatorLinePictureBox2.Name = "separatorLinePictureBox2";
            this.separatorLinePictureBox2.Size = new System.Drawing.Size(235, 1);
            this.separatorLinePictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // offlineModeTitleLabel
            // 
            this.offlineModeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.offlineModeTitleLabel.Location = new System.Drawing.Point(3, 85);
            this.offlineModeTitleLabel.Name = "offlineModeTitleLabel";
            this.offlineModeTitleLabel.Size = new System.Drawing.Size(249, 20);
            this.offlineModeTitleLabel.Text = "xOffline Mode";
            this.offlineModeTitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // separatorLinePictureBox1
            // 
            this.separatorLinePictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.separatorLinePictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("separatorLinePictureBox1.Image")));
            this.separatorLinePictureBox1.Location = new System.Drawing.Point(10, 27);
            this.separatorLinePictureBox1.Name = "separatorLinePictureBox1";
            this.separatorLinePictureBox1.Size = new System.Drawing.Size(235, 1);
            this.separatorLinePictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // syncDateContentLabel
            // 
            this.syncDateContentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.syncDateContentLabel.Location = new System.Drawing.Point(101, 51);
            this.syncDateContentLabel.Name = "syncDateContentLabel";
            this.syncDateContentLabel.Size = new System.Drawing.Size(151, 20);
            this.syncDateContentLabel.Text = "xSyncDateContent";
            // 
            // userContentLabel
            // 
            this.userContentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.userContentLabel.Location = new System.Drawing.Point(101, 31);
            this.userContentLabel.Name = "userContentLabel";
            this.userContentLabel.Size = new System.Drawing.Size(151, 20);
            this.userContentLabel.Text = "xUserContent";
            // 
            // syncDateLabel
            // 
            this.syncDateLabel.Location = new System.Drawing.Point(3, 51);
            this.syncDateLabel.Name = "syncDateLabel";
            this.syncDateLabel.Size = new System.Drawing.Size(92, 20);
            this.syncDateLabel.Text = "xSyncDate:";
            this.syncDateLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // userLabel
            // 
            this.userLabel.Location = new System.Drawing.Point(3, 31);
            this.userLabel.Name = "userLabel";
            this.userLabel.Size = new System.Drawing.Size(92, 20);
            this.userLabel.Text = "xUser:";
            this.userLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // userDetailsTitleLabel
            // 
            this.userDetailsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.userDetailsTitleLabel.Location = new System.Drawing.Point(3, 6);
            this.userDetailsTitleLabel.Name = "userDetailsTitleLabel";
            this.userDetailsTitleLabel.Size = new System.Drawing.Size(249, 20);
            this.userDetailsTitleLabel.Text = "xUser Details";
            this.userDetailsTitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PreferencesUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel);
            this.Name = "PreferencesUserControl";
            this.Size = new System.Drawing.Size(255, 400);
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.changeUserButton)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
