/*
 * Shows a localized title above a list of three choices and reports which row the user taps. The
 * constructor builds the designer layout, then applies app styles and measures the title so the
 * list sits just below it. Each resize measures the title again and moves the list to follow it.
 * Row taps arrive through the list's RowSelect event and are passed on as the row index through
 * OptionSelectedEvent.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.OutlookControls;

using WindowsMobileUI.Style;
using WindowsMobileUI.GUIUtils;


using Com.Talvivia.Localization;

namespace WindowsMobileUI.Controls
{
	public class DetachOptionsUserControl : UserControl
	{

		/// <summary>
		/// Height (in pixels) for title label
		/// </summary>
		private const int TitleLabelLineHeight = 13;

		/// <summary>
		/// Distance between advanced list and title label (in pixels)
		/// </summary>
		private const int OptionsAdvancedListMarginTop = 10;

		private IContainer components;
		private Panel detachOptionsPanel;
		private Label titleLabel;
		private AdvancedList optionsAdvancedList;
		private RowTemplate rowTemplate;
		private TextCell text;
		private ImageCell greenArrowImage;
		private ImageList imageList;
		private RowTemplate rowTemplateSelected;
		private TextCell textSelected;
		private ImageCell greenArrowImageSelected;

		/// <summary>
		/// Initializes a new instance of the <see cref="DetachOptionsUserControl"/> class.
		/// </summary>
		public DetachOptionsUserControl()
		{
			this.InitializeComponent();

			// InitializeUI must run after InitializeComponent, because it restyles and repositions
			// controls that InitializeComponent creates.
			this.InitializeUI();
		}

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

		/// <summary>
		/// Designer layout
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DetachOptionsUserControl));
			this.detachOptionsPanel = new Panel();
			this.optionsAdvancedList = new AdvancedList();
			this.rowTemplate = new RowTemplate();
			this.text = new TextCell();
			this.greenArrowImage = new ImageCell();
			this.imageList = new ImageList();
			this.rowTemplateSelected = new RowTemplate();
			this.textSelected = new TextCell();
			this.greenArrowImageSelected = new ImageCell();
			this.titleLabel = new Label();
			this.detachOptionsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// detachOptionsPanel
			// 
			this.detachOptionsPanel.AutoScroll = true;
			this.detachOptionsPanel.BackColor = Color.FromArgb(12, 64, 62);
			this.detachOptionsPanel.Controls.Add(this.optionsAdvancedList);
			this.detachOptionsPanel.Controls.Add(this.titleLabel);
			this.detachOptionsPanel.Dock = DockStyle.Fill;
			this.detachOptionsPanel.Location = new Point(0, 0);
			this.detachOptionsPanel.Name = "detachOptionsPanel";
			this.detachOptionsPanel.Size = new Size(380, 475);
			// 
			// optionsAdvancedList
			// 
			this.optionsAdvancedList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.optionsAdvancedList.AutoSelectRow = false;
			this.optionsAdvancedList.BackColor = Color.FromArgb(12, 64, 62);
			this.optionsAdvancedList.DataRows.Clear();
			this.optionsAdvancedList.GridColor = Color.Gainsboro;
			this.optionsAdvancedList.KeyNavigation = true;
			this.optionsAdvancedList.Location = new Point(10, 36);
			this.optionsAdvancedList.Name = "optionsAdvancedList";
			this.optionsAdvancedList.SelectedTemplateIndex = 1;
			this.optionsAdvancedList.Size = new Size(360, 173);
			this.optionsAdvancedList.TabIndex = 0;
			this.optionsAdvancedList.Templates.Add(this.rowTemplate);
			this.optionsAdvancedList.Templates.Add(this.rowTemplateSelected);
			// 
			// rowTemplate
			// 
			this.rowTemplate.BackColor = Color.Transparent;
			this.rowTemplate.CellTemplates.Add(this.text);
			this.rowTemplate.CellTemplates.Add(this.greenArrowImage);
			this.rowTemplate.Height = 56;
			this.rowTemplate.Name = "rowTemplate";
			// 
			// text
			// 
			this.text.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.text.CellSource.ColumnIndex = 0;
			this.text.DesignName = "text";
			this.text.Location = new Point(10, 4);
			this.text.Size = new Size(320, 52);
			// 
			// greenArrowImage
			// 
			this.greenArrowImage.Alignment = Alignment.MiddleRight;
			this.greenArrowImage.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.greenArrowImage.AutoResize = true;
			this.greenArrowImage.AutoTransparent = true;
			this.greenArrowImage.CellSource.ConstantData = "0";
			this.greenArrowImage.DesignName = "greenArrowImage";
			this.greenArrowImage.ImageIndex = 0;
			this.greenArrowImage.ImageList = this.imageList;
			this.greenArrowImage.Location = new Point(340, 17);
			this.greenArrowImage.Size = new Size(10, 18);
			// 
			// imageList
			// 
			this.imageList.ImageSize = new Size(10, 18);
			this.imageList.Images.Clear();
			this.imageList.Images.Add((Image)resources.GetObject("resource"));
			// 
			// rowTemplateSelected
			// 
			this.rowTemplateSelected.BackColor = Color.LightSeaGreen;
			this.rowTemplateSelected.CellTemplates.Add(this.textSelected);
			this.rowTemplateSelected.CellTemplates.Add(this.greenArrowImageSelected);
			this.rowTemplateSelected.Height = 56;
			this.rowTemplateSelected.Name = "rowTemplateSelected";
			// 
			// textSelected
			// 
			this.textSelected.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textSelected.CellSource.ColumnIndex = 0;
			this.textSelected.DesignName = "textSelected";
			this.textSelected.Location = new Point(10, 4);
			this.textSelected.Size = new Size(320, 52);
			// 
			// greenArrowImageSelected
			// 
			this.greenArrowImageSelected.Alignment = Alignment.MiddleRight;
			this.greenArrowImageSelected.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.greenArrowImageSelected.AutoTransparent = true;
			this.greenArrowImageSelected.CellSource.ConstantData = "0";
			this.greenArrowImageSelected.DesignName = "greenArrowImageSelected";
			this.greenArrowImageSelected.ImageIndex = 0;
			this.greenArrowImageSelected.ImageList = this.imageList;
			this.greenArrowImageSelected.Location = new Point(340, 17);
			this.greenArrowImageSelected.Size = new Size(10, 18);
			// 
			// titleLabel
			// 
			this.titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.titleLabel.Location = new Point(20, 13);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new Size(340, 20);
			this.titleLabel.Text = "xThe name on this card is different from other cards.";
			// 
			// DetachOptionsUserControl
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.Controls.Add(this.detachOptionsPanel);
			this.Name = "DetachOptionsUserControl";
			this.Size = new Size(380, 475);
			this.detachOptionsPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Init ui
		/// </summary>
		private void InitializeUI()
		{
			this.InitializeTitleLabel();

			this.InitializeOptionsList();
		}

		/// <summary>
		/// Init title label
		/// </summary>
		private void InitializeTitleLabel()
		{
			// Title label style
			this.titleLabel.ForeColor = AppStyle.GetClearBlue();
			this.titleLabel.Font = AppStyle.GetArialBold10();

			// Title label label
			this.titleLabel.Text = Localize.LocalizeString("com.talvivia.Card.Detach.Message.STRING");


			// The using block disposes the Graphics once the label is measured. The height is the
			// text height measured at the label's current width plus 13 pixels, so a measured
			// height of 26 gives a label height of 39.
			using (Graphics g = this.CreateGraphics())
			{
				// Dynamically set title label height
				this.titleLabel.Height = LabelHelper.TextHeightForWidth(
					this.titleLabel,
					g) + TitleLabelLineHeight;
			}

		}

		/// <summary>
		/// The title is measured again at the width the control is given, and the list follows it.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			// The null check skips any resize that happens before InitializeComponent has created
			// the label.
			if (this.titleLabel != null)
			{
				this.InitializeTitleLabel();
				// Bottom is Top plus Height, the same position InitializeOptionsList computes. For
				// example, a top of 13 and a height of 39 put the list at 62.
				this.optionsAdvancedList.Top = this.titleLabel.Bottom + OptionsAdvancedListMarginTop;
			}
		}

		/// <summary>
		/// Init options list
		/// </summary>
		private void InitializeOptionsList() 
		{
			// Set advanced list colors
			this.optionsAdvancedList.BackColor = AppStyle.GetDimGreen();
			this.optionsAdvancedList.GridColor = AppStyle.GetDarkGreen();

			// Set cells style
			this.text.ForeColor = AppStyle.GetWhite();
			// Both templates get the same color and font, so a selected row differs only by its
			// LightSeaGreen background.
			text.TextFont = AppStyle.GetArial8();

			this.textSelected.ForeColor = AppStyle.GetWhite();
			textSelected.TextFont = AppStyle.GetArial8();

			// Dynamically set the position of advanced list
			int startY = this.titleLabel.Location.Y + this.titleLabel.Height + OptionsAdvancedListMarginTop;
			// Only Y is changed; X keeps the designer value of 10.
			this.optionsAdvancedList.Location = new Point(this.optionsAdvancedList.Location.X, startY);

			
			// Clear rows
			this.optionsAdvancedList.DataRows.Clear();

			// Add rows
			// Add row options
			this.optionsAdvancedList.DataRows.Add(
			  new Row(0, 1, -1, -1, new string[] { Localize.LocalizeString("com.talvivia.Card.Detach.OptionMyNameNotUpdate.STRING") }));
			// Add row options
			this.optionsAdvancedList.DataRows.Add(
			  new Row(0, 1, -1, -1, new string[] { Localize.LocalizeString("com.talvivia.Card.Detach.OptionMyNameUpdate.STRING") }));
			// Add row options		
			this.optionsAdvancedList.DataRows.Add(
			  new Row(0, 1, -1, -1, new string[] { Localize.LocalizeString("com.talvivia.Card.Detach.OptionNotMyName.STRING") }));

			// This subscription is made only here, from the constructor. Calling
			// InitializeOptionsList again would add a second handler and raise OptionSelectedEvent
			// twice for each tap.
			this.optionsAdvancedList.RowSelect += new RowEventHandler(OptionsAdvancedList_RowSelect);
		}

		/// <summary>
		/// Option selected event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OptionsAdvancedList_RowSelect(object sender, RowEventArgs e)
		{
			// When nothing is subscribed, a tap is ignored.
			if (this.OptionSelectedEvent != null)
			{
				// Invoke event
				this.OptionSelectedEvent(e.RowIndex);
			}
		}

#region OptionSelected event handler
		/// <summary>
		/// The index is the tapped row's position in DataRows, so 0, 1 and 2 match the order in
		/// which InitializeOptionsList adds the three options.
		/// </summary>
		public delegate void OptionSelectedEventHandler(int? index);
		public event OptionSelectedEventHandler OptionSelectedEvent;
#endregion
	}

}
