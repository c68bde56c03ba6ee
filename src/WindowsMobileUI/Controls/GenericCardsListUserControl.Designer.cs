namespace WindowsMobileUI.Controls
{
    partial class GenericCardsListUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericCardsListUserControl));
            this.searchTextBox = new WindowsMobileUI.Controls.CustomTextBox();
            this.cardsAdvancedList = new Resco.Controls.AdvancedList.AdvancedList();
            this.rowTemplate = new Resco.Controls.AdvancedList.RowTemplate();
            this.cardImageCell = new WindowsMobileUI.Controls.WebImageCell();
            this.programNameTextCell = new Resco.Controls.AdvancedList.TextCell();
            this.secondNameTextCell = new Resco.Controls.AdvancedList.TextCell();
            this.messageType1IconCell = new Resco.Controls.AdvancedList.ImageCell();
            this.messageType2IconCell = new Resco.Controls.AdvancedList.ImageCell();
            this.messageTypeIconList = new System.Windows.Forms.ImageList();
            this.arrowImageCell = new Resco.Controls.AdvancedList.ImageCell();
            this.arrowImageList = new System.Windows.Forms.ImageList();
            this.noResultsLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // searchTextBox
            // 
            this.searchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.searchTextBox.Location = new System.Drawing.Point(5, 4);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(230, 28);
            this.searchTextBox.TabIndex = 0;
            // 
            // cardsAdvancedList
            // 
            this.cardsAdvancedList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cardsAdvancedList.AutoSelectRow = false;
            this.cardsAdvancedList.DataRows.Clear();
            this.cardsAdvancedList.FocusOnClick = true;
            this.cardsAdvancedList.Location = new System.Drawing.Point(0, 36);
            this.cardsAdvancedList.Name = "cardsAdvancedList";
            this.cardsAdvancedList.ScrollbarWidth = 11;
            this.cardsAdvancedList.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.Single;
            this.cardsAdvancedList.Size = new System.Drawing.Size(240, 204);
            this.cardsAdvancedList.TabIndex = 1;
            this.cardsAdvancedList.Templates.Add(this.rowTemplate);
            this.cardsAdvancedList.TouchScrolling = true;
            this.cardsAdvancedList.Scroll += new System.EventHandler(this.CardsAdvancedList_Scroll);
            this.cardsAdvancedList.RowSelect += new Resco.Controls.AdvancedList.RowEventHandler(this.CardsAdvancedList_RowSelect);
            // 
            // rowTemplate
            // 
            this.rowTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(12)))), ((int)(((byte)(64)))), ((int)(((byte)(62)))));
            this.rowTemplate.CellTemplates.Add(this.cardImageCell);
            this.rowTemplate.CellTemplates.Add(this.programNameTextCell);
            this.rowTemplate.CellTemplates.Add(this.secondNameTextCell);
            this.rowTemplate.CellTemplates.Add(this.messageType1IconCell);
            this.rowTemplate.CellTemplates.Add(this.messageType2IconCell);
            this.rowTemplate.CellTemplates.Add(this.arrowImageCell);
            this.rowTemplate.Height = 48;
            this.rowTemplate.Name = "rowTemplate";
            // 
            // cardImageCell
            // 
            this.cardImageCell.AutoResize = true;
            this.cardImageCell.CellSource.ColumnName = "ExtraInfo";
            this.cardImageCell.DesignName = "cardImageCell";
            this.cardImageCell.IsToLoadImagesFromDbOrHttp = false;
            this.cardImageCell.Location = new System.Drawing.Point(4, 6);
            this.cardImageCell.Size = new System.Drawing.Size(56, 36);
            // 
            // programNameTextCell
            // 
            this.programNameTextCell.CellSource.ColumnName = "Label";
            this.programNameTextCell.DesignName = "programNameTextCell";
            this.programNameTextCell.Location = new System.Drawing.Point(66, 8);
            this.programNameTextCell.Size = new System.Drawing.Size(-1, 16);
            // 
            // secondNameTextCell
            // 
            this.secondNameTextCell.CellSource.ColumnName = "SecondLabel";
            this.secondNameTextCell.DesignName = "secondNameTextCell";
            this.secondNameTextCell.Location = new System.Drawing.Point(66, 26);
            this.secondNameTextCell.Size = new System.Drawing.Size(120, 14);
            // 
            // messageType1IconCell
            // 
            this.messageType1IconCell.CellSource.ColumnName = "messageType1Icon";
            this.messageType1IconCell.DesignName = "messageType1IconCell";
            this.messageType1IconCell.ImageList = this.messageTypeIconList;
            this.messageType1IconCell.Location = new System.Drawing.Point(190, 28);
            this.messageType1IconCell.Size = new System.Drawing.Size(11, 10);
            this.messageType1IconCell.TransparentColor = System.Drawing.Color.Red;
            // 
            // messageType2IconCell
            // 
            this.messageType2IconCell.CellSource.ColumnName = "messageType2Icon";
            this.messageType2IconCell.DesignName = "messageType2IconCell";
            this.messageType2IconCell.ImageList = this.messageTypeIconList;
            this.messageType2IconCell.Location = new System.Drawing.Point(204, 28);
            this.messageType2IconCell.Size = new System.Drawing.Size(11, 10);
            this.messageType2IconCell.TransparentColor = System.Drawing.Color.Red;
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
            this.arrowImageCell.Location = new System.Drawing.Point(220, 15);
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
            // GenericCardsListUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.noResultsLabel);
            this.Controls.Add(this.cardsAdvancedList);
            this.Controls.Add(this.searchTextBox);
            this.Name = "GenericCardsListUserControl";
            this.Size = new System.Drawing.Size(240, 240);
            this.ResumeLayout(false);

        }

        #endregion

        private WindowsMobileUI.Controls.CustomTextBox searchTextBox;
        private Resco.Controls.AdvancedList.AdvancedList cardsAdvancedList;
        private Resco.Controls.AdvancedList.RowTemplate rowTemplate;
        private WindowsMobileUI.Controls.WebImageCell cardImageCell;
        private Resco.Controls.AdvancedList.TextCell programNameTextCell;
        private Resco.Controls.AdvancedList.TextCell secondNameTextCell;
        private Resco.Controls.AdvancedList.ImageCell messageType1IconCell;
        private Resco.Controls.AdvancedList.ImageCell messageType2IconCell;
        private System.Windows.Forms.ImageList messageTypeIconList;
        private Resco.Controls.AdvancedList.ImageCell arrowImageCell;
        private System.Windows.Forms.ImageList arrowImageList;
        private System.Windows.Forms.Label noResultsLabel;
    }
}
