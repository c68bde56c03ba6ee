namespace WindowsMobileUI.Controls
{
	partial class GenericFiltersUserControl<T>
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel;
		private Resco.Controls.AdvancedList.AdvancedList advancedList;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.ImageList arrowImageList;
		private Resco.Controls.AdvancedList.RowTemplate rowTemplate;
		private Resco.Controls.AdvancedList.TextCell textCell;
		private Resco.Controls.AdvancedList.ImageCell arrowImageCell;

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericFiltersUserControl<T>));
            this.panel = new System.Windows.Forms.Panel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.advancedList = new Resco.Controls.AdvancedList.AdvancedList();
            this.rowTemplate = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell = new Resco.Controls.AdvancedList.TextCell();
            this.arrowImageCell = new Resco.Controls.AdvancedList.ImageCell();
            this.arrowImageList = new System.Windows.Forms.ImageList();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.AutoScroll = true;
            this.panel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(12)))), ((int)(((byte)(64)))), ((int)(((byte)(62)))));
            this.panel.Controls.Add(this.titleLabel);
            this.panel.Controls.Add(this.advancedList);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(300, 400);
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.titleLabel.Location = new System.Drawing.Point(10, 7);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(280, 20);
            this.titleLabel.Text = "xTitle";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // advancedList
            // 
            this.advancedList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedList.AutoSelectRow = false;
            this.advancedList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(12)))), ((int)(((byte)(64)))), ((int)(((byte)(62)))));
            this.advancedList.DataRows.Clear();
            this.advancedList.Location = new System.Drawing.Point(10, 30);
            this.advancedList.Name = "advancedList";
            this.advancedList.ScrollbarWidth = 11;
            this.advancedList.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.One;
            this.advancedList.Size = new System.Drawing.Size(280, 362);
            this.advancedList.TabIndex = 0;
            this.advancedList.Templates.Add(this.rowTemplate);
            this.advancedList.TouchScrolling = true;
            // 
            // rowTemplate
            // 
            this.rowTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(12)))), ((int)(((byte)(64)))), ((int)(((byte)(62)))));
            this.rowTemplate.CellTemplates.Add(this.textCell);
            this.rowTemplate.CellTemplates.Add(this.arrowImageCell);
            this.rowTemplate.Height = 32;
            this.rowTemplate.Name = "rowTemplate";
            // 
            // textCell
            // 
            this.textCell.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
            this.textCell.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textCell.CellSource.ColumnName = "Label";
            this.textCell.DesignName = "textCell";
            this.textCell.ForeColor = System.Drawing.Color.Black;
            this.textCell.Location = new System.Drawing.Point(0, 0);
            this.textCell.Size = new System.Drawing.Size(260, 32);
            // 
            // arrowImageCell
            // 
            this.arrowImageCell.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
            this.arrowImageCell.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.arrowImageCell.AutoResize = true;
            this.arrowImageCell.CellSource.ConstantData = "0";
            this.arrowImageCell.DesignName = "arrowImageCell";
            this.arrowImageCell.ImageIndex = 0;
            this.arrowImageCell.ImageList = this.arrowImageList;
            this.arrowImageCell.Location = new System.Drawing.Point(265, 8);
            this.arrowImageCell.Size = new System.Drawing.Size(10, 18);
            // 
            // arrowImageList
            // 
            this.arrowImageList.ImageSize = new System.Drawing.Size(10, 18);
            this.arrowImageList.Images.Clear();
            this.arrowImageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource")));
            // 
            // GenericFiltersUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(12)))), ((int)(((byte)(64)))), ((int)(((byte)(62)))));
            this.Controls.Add(this.panel);
            this.Name = "GenericFiltersUserControl";
            this.Size = new System.Drawing.Size(300, 400);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
