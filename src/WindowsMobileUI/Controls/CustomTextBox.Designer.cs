namespace WindowsMobileUI.Controls
{
    partial class CustomTextBox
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
            this.textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox.Location = new System.Drawing.Point(10, 6);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(180, 21);
            this.textBox.TabIndex = 0;
            this.textBox.GotFocus += new System.EventHandler(this.TextBox_GotFocus);
            this.textBox.LostFocus += new System.EventHandler(this.TextBox_LostFocus);
            // 
            // CustomTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textBox);
            this.Name = "CustomTextBox";
            this.Size = new System.Drawing.Size(200, 34);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TextBox textBox;
    }
}
