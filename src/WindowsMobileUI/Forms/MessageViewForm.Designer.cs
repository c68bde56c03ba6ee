using System;
using System.Windows.Forms;

using Com.Talvivia.BusinessLogic;
using Com.Talvivia.Util;

namespace WindowsMobileUI.Forms {
	public partial class MessageViewForm : Form {
		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
            this.menu = new System.Windows.Forms.MainMenu();
            this.backMenuItem = new System.Windows.Forms.MenuItem();
            this.optionsMenu = new System.Windows.Forms.MenuItem();
            this.removeMessage = new System.Windows.Forms.MenuItem();
            this.messageViewControl = new WindowsMobileUI.Controls.MessageViewControl();
            this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.MenuItems.Add(this.backMenuItem);
            this.menu.MenuItems.Add(this.optionsMenu);
            // 
            // backMenuItem
            // 
            this.backMenuItem.Text = "xBack";
            this.backMenuItem.Click += new System.EventHandler(this.BackMenuItem_Click);
            // 
            // optionsMenu
            // 
            this.optionsMenu.MenuItems.Add(this.removeMessage);
            this.optionsMenu.Text = "xOptions";
            // 
            // removeMessage
            // 
            this.removeMessage.Text = "xRemoveMessage";
            this.removeMessage.Click += new System.EventHandler(this.RemoveCardMenuItem_Click);
            // 
            // messageViewControl
            // 
            this.messageViewControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.messageViewControl.Location = new System.Drawing.Point(0, 0);
            this.messageViewControl.Name = "messageViewControl";
            this.messageViewControl.Size = new System.Drawing.Size(240, 268);
            this.messageViewControl.TabIndex = 0;
            // 
            // MessageViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.messageViewControl);
            this.Menu = this.menu;
            this.Name = "MessageViewForm";
            this.Text = "Talvivia";
            this.ResumeLayout(false);

		}

		#endregion

		#endregion

		private MainMenu menu;
		private MenuItem backMenuItem;
		private WindowsMobileUI.Controls.MessageViewControl messageViewControl;
		private MenuItem optionsMenu;
		private MenuItem removeMessage;
		private SolvaNor.Message message;
		private bool fromInbox;
		private MenuItem goToCard;

		public event MessageReadCompletedEventHandler MessageReadCompletedEvent;
		public event MessageRemovedCompletedEventHandler MessageRemovedCompletedEvent;

		public delegate void MessageReadCompletedEventHandler();
		public delegate void MessageRemovedCompletedEventHandler();

		public MessageViewForm(SolvaNor.Message message, bool fromInbox) {
			InitializeComponent();

			this.message = message;
			this.fromInbox = fromInbox;
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			messageViewControl.MessageReadCompletedEvent += MessageReadEvent;
			messageViewControl.Initialize(message);

			InitializeUI(fromInbox);
		}

		private void MessageReadEvent() {
			if (MessageReadCompletedEvent != null) {
				MessageReadCompletedEvent();
			}
		}

		private void MessageRemovedEvent() {
			if (MessageRemovedCompletedEvent != null) {
				MessageRemovedCompletedEvent();
			}
		}

		private void InitializeUI(bool fromInbox) {
			optionsMenu.Text = Com.Talvivia.Localization.Localize.LocalizeString("com.talvivia.Options.STRING");
			backMenuItem.Text = Com.Talvivia.Localization.Localize.LocalizeString("com.talvivia.Back.STRING");
			removeMessage.Text = Com.Talvivia.Localization.Localize.LocalizeString("com.talvivia.Message.RemoveMessage.STRING");

			if (fromInbox) {
				goToCard = new MenuItem();
				goToCard.Text = Com.Talvivia.Localization.Localize.LocalizeString("com.talvivia.Message.GoToCard.STRING");
				goToCard.Click += GoToCardMenuItem_Click;
				optionsMenu.MenuItems.Add(goToCard);
			}
		}

		private void BackMenuItem_Click(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;

			this.Close();

			Cursor.Current = Cursors.Default;
		}

		private void GoToCardMenuItem_Click(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;

			SolvaNor.Card card = SolvaNor.Card.GetCardById(message.messageCardId);
			if (card != null) {
				using (CardViewForm cardViewForm = new CardViewForm(card)) {
					cardViewForm.MessageRemovedCompletedEvent += MessageRemovedEvent;
					cardViewForm.ShowDialog();
				}
			}

			Cursor.Current = Cursors.Default;
		}

		private void MarkAsDeletedImple_ServerResponse(String title, String description, bool operationResult, Object objectServ) {

		}

		private void RemoveCardMenuItem_Click(object sender, EventArgs e) {
			String message = Com.Talvivia.Localization.Localize.LocalizeString("com.talvivia.Message.RemoveMessage.STRING") + ": " + Com.Talvivia.Localization.Localize.LocalizeString("com.talvivia.Message.RemoveMessageDialog.STRING");
			string[] buttons = new string[] {
					Com.Talvivia.Localization.Localize.LocalizeString("com.talvivia.No.STRING"),
					Com.Talvivia.Localization.Localize.LocalizeString("com.talvivia.Yes.STRING")
				};
			int? result = Resco.Controls.MessageBox.MessageBoxEx.ShowList(message, true, null, buttons);

			if (result.HasValue) {
				if (result == 1) {
					if (CommunicationState.YES.Equals(Reachability.IsNetworkReachable()) && !SyncApplicationImplementation.SyncIsRunning) {
						MarkAsDeletedImplementation markAsDeletedImplementation = new MarkAsDeletedImplementation();
						markAsDeletedImplementation.MarkAsDeletedService(this.message.messageId);
						markAsDeletedImplementation.ServerResponse += MarkAsDeletedImple_ServerResponse;
					}

					this.message.MarkAsDeleted();
					MessageRemovedEvent();
					this.Close();
				}
			}
		}
	}
}
