using System;
using System.Windows.Forms;

namespace WindowsMobileUI.Forms {
	public partial class CardMoreInfoViewForm : Form {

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

		private void InitializeComponent() {
			this.menu = new System.Windows.Forms.MainMenu();
			this.backMenuItem = new System.Windows.Forms.MenuItem();
			this.cardMoreInfoViewUserControl = new WindowsMobileUI.Controls.CardMoreInfoViewUserControl();
			this.SuspendLayout();
			// 
			// menu
			// 
			this.menu.MenuItems.Add(backMenuItem);
			// 
			// backMenuItem
			// 
			this.backMenuItem.Text = "xBack";
			this.backMenuItem.Click += BackMenuItem_Click;
			// 
			// cardMoreInfoViewUserControl
			// 
			this.cardMoreInfoViewUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cardMoreInfoViewUserControl.Location = new System.Drawing.Point(0, 0);
			this.cardMoreInfoViewUserControl.Name = "cardMoreInfoViewUserControl";
			this.cardMoreInfoViewUserControl.Size = new System.Drawing.Size(240, 268);
			this.cardMoreInfoViewUserControl.TabIndex = 0;
			// 
			// CardMoreInfoViewForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.cardMoreInfoViewUserControl);
			this.Menu = this.menu;
			this.MinimizeBox = false;
			this.Name = "CardMoreInfoViewForm";
			this.Text = "Talvivia";
			this.ResumeLayout(false);

		}

		#endregion

		private MainMenu menu;
		private MenuItem backMenuItem;

		private WindowsMobileUI.Controls.CardMoreInfoViewUserControl cardMoreInfoViewUserControl;		 

		public CardMoreInfoViewForm(SolvaNor.CardDefinitionAbstract currentCardDefinition) {

			InitializeComponent();
			InitializeUI();

			cardMoreInfoViewUserControl.Initialize(currentCardDefinition);

		}
		
		private void InitializeUI() {
			backMenuItem.Text = Com.Talvivia.Localization.Localize.LocalizeString("com.talvivia.Back.STRING");
		}

		private void BackMenuItem_Click(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;

			this.Close();

			Cursor.Current = Cursors.Default;
		}
	}
}
