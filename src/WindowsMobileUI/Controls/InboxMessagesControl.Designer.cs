namespace WindowsMobileUI.Controls
{
    partial class InboxMessagesControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InboxMessagesControl));
            this.messagesAdvancedList = new Resco.Controls.AdvancedList.AdvancedList();
            this.rowTemplate = new Resco.Controls.AdvancedList.RowTemplate();
            this.cardImageCell = new WindowsMobileUI.Controls.WebImageCell();
            this.arrowImageCell = new Resco.Controls.AdvancedList.ImageCell();
            this.arrowImageList = new System.Windows.Forms.ImageList();
            this.shadowImageCell = new Resco.Controls.AdvancedList.ImageCell();
            this.shadowImageList = new System.Windows.Forms.ImageList();
            this.messageTextCell = new Resco.Controls.AdvancedList.TextCell();
            this.expiresOnTextCell = new Resco.Controls.AdvancedList.TextCell();
            this.messageTypeIcon = new Resco.Controls.AdvancedList.ImageCell();
            this.messageTypeIconList = new System.Windows.Forms.ImageList();
            this.readMessageTextCell = new Resco.Controls.AdvancedList.TextCell();
            this.panel = new System.Windows.Forms.Panel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.noResultsLabel = new System.Windows.Forms.Label();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // messagesAdvancedList
            // 
            this.messagesAdvancedList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.messagesAdvancedList.AutoSelectRow = false;
            this.messagesAdvancedList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(12)))), ((int)(((byte)(64)))), ((int)(((byte)(62)))));
            this.messagesAdvancedList.DataRows.Clear();
            this.messagesAdvancedList.FocusOnClick = true;
            this.messagesAdvancedList.Location = new System.Drawing.Point(10, 40);
            this.messagesAdvancedList.Name = "messagesAdvancedList";
            this.messagesAdvancedList.ScrollbarWidth = 11;
            this.messagesAdvancedList.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.Single;
            this.messagesAdvancedList.Size = new System.Drawing.Size(281, 353);
            this.messagesAdvancedList.TabIndex = 2;
            this.messagesAdvancedList.Templates.Add(this.rowTemplate);
            this.messagesAdvancedList.TouchScrolling = true;
            this.messagesAdvancedList.Scroll += new System.EventHandler(this.MessagesAdvancedList_Scroll);
            this.messagesAdvancedList.RowSelect += new Resco.Controls.AdvancedList.RowEventHandler(this.MessagesAdvancedList_RowSelect);
            // 
            // rowTemplate
            // 
            this.rowTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(12)))), ((int)(((byte)(64)))), ((int)(((byte)(62)))));
            this.rowTemplate.CellTemplates.Add(this.cardImageCell);
            this.rowTemplate.CellTemplates.Add(this.arrowImageCell);
            this.rowTemplate.CellTemplates.Add(this.shadowImageCell);
            this.rowTemplate.CellTemplates.Add(this.messageTextCell);
            this.rowTemplate.CellTemplates.Add(this.expiresOnTextCell);
            this.rowTemplate.CellTemplates.Add(this.messageTypeIcon);
            this.rowTemplate.CellTemplates.Add(this.readMessageTextCell);
            this.rowTemplate.Height = 56;
            this.rowTemplate.Name = "rowTemplate";
            // 
            // cardImageCell
            // 
            this.cardImageCell.AutoResize = true;
            this.cardImageCell.CellSource.ColumnName = "ExtraInfo";
            this.cardImageCell.DesignName = "cardImageCell";
            this.cardImageCell.IsToLoadImagesFromDbOrHttp = false;
            this.cardImageCell.Location = new System.Drawing.Point(4, 6);
            this.cardImageCell.Size = new System.Drawing.Size(58, 40);
            // 
            // arrowImageCell
            // 
            this.arrowImageCell.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.arrowImageCell.AutoResize = true;
            this.arrowImageCell.AutoTransparent = true;
            this.arrowImageCell.CellSource.ConstantData = "0";
            this.arrowImageCell.DesignName = "arrowImageCell";
            this.arrowImageCell.ImageIndex = 0;
            this.arrowImageCell.ImageList = this.arrowImageList;
            this.arrowImageCell.Location = new System.Drawing.Point(266, 19);
            this.arrowImageCell.Size = new System.Drawing.Size(10, 18);
            // 
            // arrowImageList
            // 
            this.arrowImageList.ImageSize = new System.Drawing.Size(10, 18);
            this.arrowImageList.Images.Clear();
            this.arrowImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            // 
            // shadowImageCell
            // 
            this.shadowImageCell.AutoResize = true;
            this.shadowImageCell.CellSource.ConstantData = "0";
            this.shadowImageCell.DesignName = "shadowImageCell";
            this.shadowImageCell.ImageIndex = 0;
            this.shadowImageCell.ImageList = this.shadowImageList;
            this.shadowImageCell.Location = new System.Drawing.Point(0, 5);
            this.shadowImageCell.Size = new System.Drawing.Size(66, 51);
            this.shadowImageCell.TransparentColor = System.Drawing.Color.Red;
            // 
            // shadowImageList
            // 
            this.shadowImageList.ImageSize = new System.Drawing.Size(66, 51);
            this.shadowImageList.Images.Clear();
            this.shadowImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            // 
            // messageTextCell
            // 
            this.messageTextCell.CellSource.ColumnName = "MessageTextCell";
            this.messageTextCell.DesignName = "messageTextCell";
            this.messageTextCell.Location = new System.Drawing.Point(66, 11);
            this.messageTextCell.Size = new System.Drawing.Size(196, 28);
            // 
            // expiresOnTextCell
            // 
            this.expiresOnTextCell.CellSource.ColumnName = "SecondLabel";
            this.expiresOnTextCell.DesignName = "expiresOnTextCell";
            this.expiresOnTextCell.Location = new System.Drawing.Point(66, 42);
            this.expiresOnTextCell.Size = new System.Drawing.Size(196, 10);
            // 
            // messageTypeIcon
            // 
            this.messageTypeIcon.AutoHeight = true;
            this.messageTypeIcon.CellSource.ColumnName = "ImageFileID";
            this.messageTypeIcon.DesignName = "messageTypeIcon";
            this.messageTypeIcon.ImageList = this.messageTypeIconList;
            this.messageTypeIcon.Location = new System.Drawing.Point(186, 42);
            this.messageTypeIcon.Size = new System.Drawing.Size(76, 10);
            this.messageTypeIcon.TransparentColor = System.Drawing.Color.Red;
            // 
            // messageTypeIconList
            // 
            this.messageTypeIconList.ImageSize = new System.Drawing.Size(11, 10);
            this.messageTypeIconList.Images.Clear();
            this.messageTypeIconList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.messageTypeIconList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            // 
            // readMessageTextCell
            // 
            this.readMessageTextCell.CellSource.ColumnName = "ReadMessageTextCell";
            this.readMessageTextCell.DesignName = "readMessageTextCell";
            this.readMessageTextCell.Location = new System.Drawing.Point(66, 11);
            this.readMessageTextCell.Size = new System.Drawing.Size(196, 28);
            // 
            // panel
            // 
            this.panel.AutoScroll = false;
            this.panel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(12)))), ((int)(((byte)(64)))), ((int)(((byte)(62)))));
            this.panel.Controls.Add(this.titleLabel);
            this.panel.Controls.Add(this.noResultsLabel);
            this.panel.Controls.Add(this.messagesAdvancedList);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(300, 400);
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.titleLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.titleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(176)))), ((int)(((byte)(172)))));
            this.titleLabel.Location = new System.Drawing.Point(0, 11);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(300, 17);
            this.titleLabel.Text = "xTitleLabel";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // noResultsLabel
            // 
            this.noResultsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.noResultsLabel.Location = new System.Drawing.Point(10, 80);
            this.noResultsLabel.Name = "noResultsLabel";
            this.noResultsLabel.Size = new System.Drawing.Size(277, 80);
            this.noResultsLabel.Text = "xNoResultsLabel";
            this.noResultsLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.noResultsLabel.Visible = false;
            // 
            // InboxMessagesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel);
            this.Name = "InboxMessagesControl";
            this.Size = new System.Drawing.Size(300, 400);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Com.Talvivia.BusinessLogic.GenericTableDataSourceImplementation genericTableDataSourceImplementation;

        private Resco.Controls.AdvancedList.AdvancedList messagesAdvancedList;
        private Resco.Controls.AdvancedList.RowTemplate rowTemplate;
        private Resco.Controls.AdvancedList.ImageCell arrowImageCell;
        private System.Windows.Forms.ImageList arrowImageList;
        private Resco.Controls.AdvancedList.TextCell messageTextCell;
        private Resco.Controls.AdvancedList.TextCell expiresOnTextCell;
        private Resco.Controls.AdvancedList.TextCell readMessageTextCell;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label noResultsLabel;
        private System.Windows.Forms.ImageList shadowImageList;
        private Resco.Controls.AdvancedList.ImageCell shadowImageCell;
        private Resco.Controls.AdvancedList.ImageCell messageTypeIcon;
        private WindowsMobileUI.Controls.WebImageCell cardImageCell;
        private System.Windows.Forms.ImageList messageTypeIconList;
        private Com.Talvivia.BusinessLogic.GenericTableDataSourceType type = Com.Talvivia.BusinessLogic.GenericTableDataSourceType.MessageInbox;
    }
}
