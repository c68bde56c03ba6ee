namespace WindowsMobileUI.Controls
{
    partial class LoadingFullScreen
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
            this.loadingText = new System.Windows.Forms.Label();
            this.progressBar = new Resco.Controls.ProgressBar.ProgressBar();
            this.SuspendLayout();
            // 
            // loadingText
            // 
            this.loadingText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.loadingText.Location = new System.Drawing.Point(10, 37);
            this.loadingText.Name = "loadingText";
            this.loadingText.Size = new System.Drawing.Size(280, 93);
            this.loadingText.Text = "xLoadingText";
            this.loadingText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.BarFillStyle = Resco.Controls.ProgressBar.ProgressBarBarFillStyle.Image;
            this.progressBar.BarStyle = Resco.Controls.ProgressBar.ProgressBarBarStyle.Continuous;
            this.progressBar.Location = new System.Drawing.Point(20, 133);
            this.progressBar.MarqueeWidth = 30;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(260, 12);
            this.progressBar.Step = 20;
            this.progressBar.TabIndex = 1;
            this.progressBar.Text = "0%";
            // 
            // LoadingFullScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.loadingText);
            this.Name = "LoadingFullScreen";
            this.Size = new System.Drawing.Size(300, 282);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label loadingText;
        private Resco.Controls.ProgressBar.ProgressBar progressBar;
    }
}
