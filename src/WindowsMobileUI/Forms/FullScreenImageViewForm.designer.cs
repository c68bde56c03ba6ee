namespace WindowsMobileUI.Forms
{
    partial class FullScreenImageViewForm
    {
        private System.ComponentModel.IContainer components;
        private WindowsMobileUI.Controls.FullScreenImageViewUserControl fullScreenImageViewUserControl;
        
        ///<summary>
        ///Clean up any resources being used.
        ///</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (fullScreenImageViewUserControl != null)
                    fullScreenImageViewUserControl.ImageClickedEvent -= FullScreenImageViewUserControl_ImageClickedEvent;        
                if (components != null)
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        ///<summary>
        ///Required method for Designer support - do not modify the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            this.fullScreenImageViewUserControl = new WindowsMobileUI.Controls.FullScreenImageViewUserControl();
            this.SuspendLayout();
            // 
            // fullScreenImageViewUserControl
            // 
            this.fullScreenImageViewUserControl.BackColor = System.Drawing.Color.White;
            this.fullScreenImageViewUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fullScreenImageViewUserControl.Location = new System.Drawing.Point(0, 0);
            this.fullScreenImageViewUserControl.Name = "fullScreenImageViewUserControl";
            this.fullScreenImageViewUserControl.Size = new System.Drawing.Size(240, 320);
            this.fullScreenImageViewUserControl.TabIndex = 0;
            // 
            // FullScreenImageViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.fullScreenImageViewUserControl);
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "FullScreenImageViewForm";
            this.Text = "Talvivia";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
