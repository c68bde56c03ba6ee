namespace WindowsMobileUI.Forms
{
    public partial class CardMessagesViewForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menu = new System.Windows.Forms.MainMenu();
            this.backMenuItem = new System.Windows.Forms.MenuItem();
            this.cardMessagesControl = new WindowsMobileUI.Controls.CardMessagesControl();
            this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.MenuItems.Add(this.backMenuItem);
            // 
            // backMenuItem
            // 
            this.backMenuItem.Text = "xBack";
            this.backMenuItem.Click += new System.EventHandler(this.BackMenuItem_Click);
            // 
            // cardMessagesControl
            // 
            this.cardMessagesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cardMessagesControl.Location = new System.Drawing.Point(0, 0);
            this.cardMessagesControl.Name = "cardMessagesControl";
            this.cardMessagesControl.Size = new System.Drawing.Size(240, 268);
            this.cardMessagesControl.TabIndex = 0;
            // 
            // CardMessagesViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.cardMessagesControl);
            this.Menu = this.menu;
            this.MinimizeBox = false;
            this.Name = "CardMessagesViewForm";
            this.Text = "Talvivia";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.MainMenu menu;
        private System.Windows.Forms.MenuItem backMenuItem;
        private WindowsMobileUI.Controls.CardMessagesControl cardMessagesControl;
    }
}
