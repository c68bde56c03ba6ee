namespace WindowsMobileUI.Controls
{
    partial class FullScreenImageViewUserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.barcodeMessageLabel = new System.Windows.Forms.Label();
            this.webImageView = new WebImageView();
            ((System.ComponentModel.ISupportInitialize)(this.webImageView)).BeginInit();
            this.SuspendLayout();
            // 
            // barcodeMessageLabel
            // 
            this.barcodeMessageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.barcodeMessageLabel.Location = new System.Drawing.Point(5, 370);
            this.barcodeMessageLabel.Name = "barcodeMessageLabel";
            this.barcodeMessageLabel.Size = new System.Drawing.Size(290, 31);
            this.barcodeMessageLabel.Text = "xTurn the iPhone screen to the bar code reader to scan the code.";
            this.barcodeMessageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // webImageView
            // 
            this.webImageView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.webImageView.Location = new System.Drawing.Point(0, 56);
            this.webImageView.Name = "webImageView";
            this.webImageView.Size = new System.Drawing.Size(300, 164);
            this.webImageView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.webImageView.Click += new System.EventHandler(this.WebImageView_Click);
            // 
            // FullScreenImageViewUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.barcodeMessageLabel);
            this.Controls.Add(this.webImageView);
            this.Name = "FullScreenImageViewUserControl";
            this.Size = new System.Drawing.Size(300, 400);
            this.Click += new System.EventHandler(this.FullScreenImageViewUserControl_Click);
            ((System.ComponentModel.ISupportInitialize)(this.webImageView)).EndInit();
            this.ResumeLayout(false);
        }

        private WebImageView webImageView;
        private System.Windows.Forms.Label barcodeMessageLabel;
    }
}
