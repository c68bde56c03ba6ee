namespace WindowsMobileUI.Controls
{
    partial class MessageViewControl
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
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageViewControl));
            this.panel = new System.Windows.Forms.Panel();
            this.imageMessageType = new Resco.Controls.OutlookControls.ImageButton();
            this.messageTypeList = new System.Windows.Forms.ImageList();
            this.messageText = new System.Windows.Forms.Label();
            this.dateExpiresOnLabel = new System.Windows.Forms.Label();
            this.dateSentOnLabel = new System.Windows.Forms.Label();
            this.expiresOnLabel = new System.Windows.Forms.Label();
            this.sentOnLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.panel.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.imageMessageType ) ).BeginInit();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.AutoScroll = true;
            this.panel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(12)))), ((int)(((byte)(64)))), ((int)(((byte)(62)))));
            this.panel.Controls.Add(this.imageMessageType);
            this.panel.Controls.Add(this.messageText);
            this.panel.Controls.Add(this.dateExpiresOnLabel);
            this.panel.Controls.Add(this.dateSentOnLabel);
            this.panel.Controls.Add(this.expiresOnLabel);
            this.panel.Controls.Add(this.sentOnLabel);
            this.panel.Controls.Add(this.titleLabel);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(300, 400);
            // 
            // imageMessageType
            // 
            this.imageMessageType.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.imageMessageType.BorderColor = System.Drawing.Color.Transparent;
            this.imageMessageType.FocusedColor = System.Drawing.Color.Transparent;
            this.imageMessageType.ForeColor = System.Drawing.Color.Transparent;
            this.imageMessageType.ForeColorPressed = System.Drawing.Color.Transparent;
            this.imageMessageType.ImageList = this.messageTypeList;
            this.imageMessageType.Location = new System.Drawing.Point(114, 31);
            this.imageMessageType.Name = "imageMessageType";
            this.imageMessageType.PressedBackColor = System.Drawing.Color.Transparent;
            this.imageMessageType.PressedBorderColor = System.Drawing.Color.Transparent;
            this.imageMessageType.Size = new System.Drawing.Size(74, 74);
            this.imageMessageType.TabIndex = 6;
            // 
            // messageTypeList
            // 
            this.messageTypeList.ImageSize = new System.Drawing.Size(74, 74);
            this.messageTypeList.Images.Clear();
            this.messageTypeList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.messageTypeList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            // 
            // messageText
            // 
            this.messageText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.messageText.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.messageText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.messageText.Location = new System.Drawing.Point(14, 215);
            this.messageText.Name = "messageText";
            this.messageText.Size = new System.Drawing.Size(271, 174);
            this.messageText.Text = "xMessageText";
            // 
            // dateExpiresOnLabel
            // 
            this.dateExpiresOnLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.dateExpiresOnLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.dateExpiresOnLabel.Location = new System.Drawing.Point(14, 186);
            this.dateExpiresOnLabel.Name = "dateExpiresOnLabel";
            this.dateExpiresOnLabel.Size = new System.Drawing.Size(174, 17);
            this.dateExpiresOnLabel.Text = "xDateExpiresOn";
            // 
            // dateSentOnLabel
            // 
            this.dateSentOnLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.dateSentOnLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.dateSentOnLabel.Location = new System.Drawing.Point(14, 138);
            this.dateSentOnLabel.Name = "dateSentOnLabel";
            this.dateSentOnLabel.Size = new System.Drawing.Size(174, 17);
            this.dateSentOnLabel.Text = "xDateSentOn";
            // 
            // expiresOnLabel
            // 
            this.expiresOnLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.expiresOnLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(176)))), ((int)(((byte)(172)))));
            this.expiresOnLabel.Location = new System.Drawing.Point(14, 169);
            this.expiresOnLabel.Name = "expiresOnLabel";
            this.expiresOnLabel.Size = new System.Drawing.Size(174, 17);
            this.expiresOnLabel.Text = "xExpiresOn";
            // 
            // sentOnLabel
            // 
            this.sentOnLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.sentOnLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(176)))), ((int)(((byte)(172)))));
            this.sentOnLabel.Location = new System.Drawing.Point(14, 121);
            this.sentOnLabel.Name = "sentOnLabel";
            this.sentOnLabel.Size = new System.Drawing.Size(174, 17);
            this.sentOnLabel.Text = "xSentOn";
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.titleLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.titleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(176)))), ((int)(((byte)(172)))));
            this.titleLabel.Location = new System.Drawing.Point(0, 11);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(300, 17);
            this.titleLabel.Text = "xTitleLabel";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // MessageViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel);
            this.Name = "MessageViewControl";
            this.Size = new System.Drawing.Size(300, 400);
            this.panel.ResumeLayout(false);
            ( (System.ComponentModel.ISupportInitialize)( this.imageMessageType ) ).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label sentOnLabel;
        private System.Windows.Forms.Label dateExpiresOnLabel;
        private System.Windows.Forms.Label dateSentOnLabel;
        private System.Windows.Forms.Label expiresOnLabel;
        private System.Windows.Forms.ImageList messageTypeList;
        private System.Windows.Forms.Label messageText;
        private Resco.Controls.OutlookControls.ImageButton imageMessageType;
    }
}
