namespace WindowsMobileUI.Controls
{
    partial class CardMessagesControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CardMessagesControl));
            this.titleLabel = new System.Windows.Forms.Label();
            this.messagesAdvancedList = new Resco.Controls.AdvancedList.AdvancedList();
            this.rowTemplate = new Resco.Controls.AdvancedList.RowTemplate();
            this.messageTextCell = new Resco.Controls.AdvancedList.TextCell();
            this.readMessageTextCell = new Resco.Controls.AdvancedList.TextCell();
            this.expiresOnTextCell = new Resco.Controls.AdvancedList.TextCell();
            this.messageTypeIcon = new Resco.Controls.AdvancedList.ImageCell();
            this.messageTypeIconList = new System.Windows.Forms.ImageList();
            this.arrowImageCell = new Resco.Controls.AdvancedList.ImageCell();
            this.arrowImageList = new System.Windows.Forms.ImageList();
            this.noResultsLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.titleLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.titleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(176)))), ((int)(((byte)(172)))));
            this.titleLabel.Location = new System.Drawing.Point(0, 8);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(240, 17);
            this.titleLabel.Text = "xTitleLabel";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // messagesAdvancedList
            // 
            this.messagesAdvancedList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.messagesAdvancedList.AutoSelectRow = false;
            this.messagesAdvancedList.DataRows.Clear();
            this.messagesAdvancedList.FocusOnClick = true;
            this.messagesAdvancedList.Location = new System.Drawing.Point(0, 30);
            this.messagesAdvancedList.Name = "messagesAdvancedList";
            this.messagesAdvancedList.ScrollbarWidth = 11;
            this.messagesAdvancedList.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.Single;
            this.messagesAdvancedList.Size = new System.Drawing.Size(240, 238);
            this.messagesAdvancedList.TabIndex = 1;
            this.messagesAdvancedList.Templates.Add(this.rowTemplate);
            this.messagesAdvancedList.TouchScrolling = true;
            this.messagesAdvancedList.RowSelect += new Resco.Controls.AdvancedList.RowEventHandler(this.MessagesAdvancedList_RowSelect);
            // 
            // rowTemplate
            // 
            this.rowTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(12)))), ((int)(((byte)(64)))), ((int)(((byte)(62)))));
            this.rowTemplate.CellTemplates.Add(this.messageTextCell);
            this.rowTemplate.CellTemplates.Add(this.readMessageTextCell);
            this.rowTemplate.CellTemplates.Add(this.expiresOnTextCell);
            this.rowTemplate.CellTemplates.Add(this.messageTypeIcon);
            this.rowTemplate.CellTemplates.Add(this.arrowImageCell);
            this.rowTemplate.Height = 48;
            this.rowTemplate.Name = "rowTemplate";
            // 
            // messageTextCell
            // 
            this.messageTextCell.CellSource.ColumnName = "MessageTextCell";
            this.messageTextCell.DesignName = "messageTextCell";
            this.messageTextCell.Location = new System.Drawing.Point(8, 6);
            this.messageTextCell.Size = new System.Drawing.Size(200, 26);
            // 
            // readMessageTextCell
            // 
            this.readMessageTextCell.CellSource.ColumnName = "ReadMessageTextCell";
            this.readMessageTextCell.DesignName = "readMessageTextCell";
            this.readMessageTextCell.Location = new System.Drawing.Point(8, 6);
            this.readMessageTextCell.Size = new System.Drawing.Size(200, 26);
            // 
            // expiresOnTextCell
            // 
            this.expiresOnTextCell.CellSource.ColumnName = "SecondLabel";
            this.expiresOnTextCell.DesignName = "expiresOnTextCell";
            this.expiresOnTextCell.Location = new System.Drawing.Point(8, 34);
            this.expiresOnTextCell.Size = new System.Drawing.Size(180, 10);
            // 
            // messageTypeIcon
            // 
            this.messageTypeIcon.CellSource.ColumnName = "ImageFileID";
            this.messageTypeIcon.DesignName = "messageTypeIcon";
            this.messageTypeIcon.ImageList = this.messageTypeIconList;
            this.messageTypeIcon.Location = new System.Drawing.Point(196, 34);
            this.messageTypeIcon.Size = new System.Drawing.Size(11, 10);
            this.messageTypeIcon.TransparentColor = System.Drawing.Color.Red;
            // 
            // messageTypeIconList
            // 
            this.messageTypeIconList.ImageSize = new System.Drawing.Size(11, 10);
            this.messageTypeIconList.Images.Clear();
            this.messageTypeIconList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.messageTypeIconList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            // 
            // arrowImageCell
            // 
            this.arrowImageCell.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.arrowImageCell.AutoTransparent = true;
            this.arrowImageCell.CellSource.ConstantData = "0";
            this.arrowImageCell.DesignName = "arrowImageCell";
            this.arrowImageCell.ImageIndex = 0;
            this.arrowImageCell.ImageList = this.arrowImageList;
            this.arrowImageCell.Location = new System.Drawing.Point(218, 15);
            this.arrowImageCell.Size = new System.Drawing.Size(10, 18);
            // 
            // arrowImageList
            // 
            this.arrowImageList.ImageSize = new System.Drawing.Size(10, 18);
            this.arrowImageList.Images.Clear();
            this.arrowImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            // 
            // noResultsLabel
            // 
            this.noResultsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.noResultsLabel.Location = new System.Drawing.Point(10, 80);
            this.noResultsLabel.Name = "noResultsLabel";
            this.noResultsLabel.Size = new System.Drawing.Size(220, 80);
            this.noResultsLabel.Text = "xNoResultsLabel";
            this.noResultsLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.noResultsLabel.Visible = false;
            // 
            // CardMessagesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.noResultsLabel);
            this.Controls.Add(this.messagesAdvancedList);
            this.Controls.Add(this.titleLabel);
            this.Name = "CardMessagesControl";
            this.Size = new System.Drawing.Size(240, 268);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label titleLabel;
        private Resco.Controls.AdvancedList.AdvancedList messagesAdvancedList;
        private Resco.Controls.AdvancedList.RowTemplate rowTemplate;
        private Resco.Controls.AdvancedList.TextCell messageTextCell;
        private Resco.Controls.AdvancedList.TextCell readMessageTextCell;
        private Resco.Controls.AdvancedList.TextCell expiresOnTextCell;
        private Resco.Controls.AdvancedList.ImageCell messageTypeIcon;
        private System.Windows.Forms.ImageList messageTypeIconList;
        private Resco.Controls.AdvancedList.ImageCell arrowImageCell;
        private System.Windows.Forms.ImageList arrowImageList;
        private System.Windows.Forms.Label noResultsLabel;
    }
}
