/*
 * Builds an editor for a single card detail and writes the edited value back into that same
 * CardDetail object. The constructor lays out the name label and a hidden text box, then adds one
 * input control chosen by DetailType: the text box itself, a check box, a touch date picker, a
 * combo box or a column of check boxes. Each added control reuses the text box's position and
 * size, so the text box must be placed before they are created. A caller later calls
 * SaveNewFieldContentValue, which reads the control that matches the same DetailType and stores
 * its state as a string or an index.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using SolvaNor;
using Com.Talvivia.Localization;
using Com.Talvivia.Util;
using Resco.Controls.OutlookControls;
using WindowsMobileUI.GUIUtils;
using WindowsMobileUI.Style;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Drawing.Imaging;
using Resco.Controls.AdvancedList;

namespace WindowsMobileUI.Controls
{
    public partial class EditCardFieldUserControl : UserControl
    {
        /// <summary>
        /// Extra height added on top of the measured wrapped text height of the name label.
        /// </summary>
        private const int FieldDefinitionLabelLineHeight = 13;

        /// <summary>
        /// Vertical gap below the name label, also used as the spacing between stacked option check
        /// boxes.
        /// </summary>
        private const int FieldContentLabelMarginTop = 10;
        private const int FieldContentLabelHeight = 20;

        /// <summary>
        /// Side length of the square check box used for BOOLEAN details; the name label is narrowed
        /// by this plus the left margin.
        /// </summary>
        private const int CheckBoxValueEdge = 23;
        private const int CheckBoxValueMarginLeft = 5;
        private const int CheckBoxValueMarginTop = 5;

        private const int DateTimePickerWidth = 160;
        private const int DateTimePickerHeight = 120;
        private const int TouchDateTimePickerMarginTop = 10;

        /// <summary>
        /// BOOLEAN values are stored as these exact lowercase strings; any other stored value shows
        /// as unchecked.
        /// </summary>
        private const string TrueString = "true";
        private const string FalseString = "false";

        private const string TouchDateTimePickerDateFormat = "dd MMMM yyyy";

        /// <summary>
        /// The detail being edited; the Save methods modify this same object.
        /// </summary>
        private CardDetail detail;

        private CheckBox fieldContentCheckBox;

        /// <summary>
        /// Holds only the inner CheckBox of each option row, in the order of the non-empty entries
        /// in DetailOptions; the save step depends on that order.
        /// </summary>
        private List<CheckBox> optionsEnumMultipleCheckBoxs;

        private TouchDateTimePicker fieldContentTouchDateTimePicker;

        private ComboBox fieldContentComboBox;

        public EditCardFieldUserControl(CardDetail cardDetail)
        {
            detail = cardDetail;
            // InitializeComponent must run first because every later step reads the
            // designer-created label, text box and panel.
            InitializeComponent();
            InitializeUI();
        }

        private void InitializeUI()
        {
            InitializeFieldDefinitionLabel();
            InitializeFieldContentTextBox();
            // The label and the text box must be placed before this call, since the type-specific
            // controls copy the text box's location and size.
            SetUpTypeDependentControl();

            // InitializeComponent suspends layout on both the panel and the control without
            // resuming it, so layout resumes here only after the dynamic controls have been added.
            ResumeLayout(false);
            this.fieldPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        private void InitializeFieldDefinitionLabel()
        {
            this.fieldDefinitionLabel.ForeColor = AppStyle.GetDirtyGreen();
            this.fieldDefinitionLabel.Font = AppStyle.GetArial10();
            this.fieldDefinitionLabel.Text = detail.DetailName;
            // The label's text has just changed, so its height is measured again for its current
            // width.
            FixFieldDefinitionLabelHeight();
        }

        private void FixFieldDefinitionLabelHeight()
        {
            using (var g = this.CreateGraphics())
            {
                // The height is the measured height of the text wrapped to the label's current
                // width, plus 13, so any change to the width must be followed by this call.
                fieldDefinitionLabel.Height = WindowsMobileUI.GUIUtils.LabelHelper.TextHeightForWidth(fieldDefinitionLabel, g) +
                    FieldDefinitionLabelLineHeight;
            }
        }

        private void InitializeFieldContentTextBox()
        {
            this.fieldContentTextBox.Text = detail.DetailValue;
            // The text box stays read-only and hidden unless the detail type is NUMERIC or STRING.
            this.fieldContentTextBox.ReadOnly = true;

            var labelPos = this.fieldDefinitionLabel.Location;
            int labelheight = this.fieldDefinitionLabel.Height;
            // The text box is placed below the label's actual measured height, so long names push
            // it down. For example, a label at Y 16 with height 33 gives a Y of 16 + 33 + 10 = 59.
            int textBoxPositionY = labelPos.Y + labelheight + FieldContentLabelMarginTop;
            this.fieldContentTextBox.Location = new Point(this.fieldContentTextBox.Location.X, textBoxPositionY);
        }

        private void SetUpTypeDependentControl()
        {
            // Types not listed here get no input control at all, and the hidden text box stays
            // hidden.
            switch (detail.DetailType)
            {
                case CardDetail.DetailTypes.NUMERIC:
                case CardDetail.DetailTypes.STRING:
                    fieldContentTextBox.Visible = true;
                    fieldContentTextBox.ReadOnly = false;
                    KeyboardManager.SetKeyboardVisibility(true);
                    break;

                case CardDetail.DetailTypes.DATE:
                    CreateUIControllersForDateType();
                    break;

                case CardDetail.DetailTypes.BOOLEAN:
                    CreateUIControllersForBooleanType();
                    break;

                case CardDetail.DetailTypes.ENUM_SINGLE:
                    CreateUIControllersForEnumSingleType();
                    break;

                case CardDetail.DetailTypes.ENUM_MULTIPLE:
                    CreateUIControllersForEnumMultipleType();
                    break;
            }
        }

        private void CreateUIControllersForBooleanType()
        {
            //Resize the fieldDefinitionLabel to make sure we have enough available space.
            int width = this.fieldDefinitionLabel.Size.Width - CheckBoxValueEdge - CheckBoxValueMarginLeft;
            this.fieldDefinitionLabel.Size = new Size(width, this.fieldDefinitionLabel.Size.Height);
            // A narrower label may wrap onto more lines, so its height is measured again before
            // the check box is positioned against it.
            FixFieldDefinitionLabelHeight();

            //Create check box UI controller
            fieldContentCheckBox = new CheckBox();
            fieldContentCheckBox.Location = new Point(fieldDefinitionLabel.Location.X + fieldDefinitionLabel.Size.Width + CheckBoxValueMarginLeft,
                fieldDefinitionLabel.Location.Y + CheckBoxValueMarginTop);
            fieldContentCheckBox.Size = new Size(CheckBoxValueEdge, CheckBoxValueEdge);
            fieldContentCheckBox.TabIndex = 12;
            fieldContentCheckBox.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
            // The comparison is ordinal and case-sensitive, so "True" or an empty value leaves the
            // box unchecked.
            fieldContentCheckBox.Checked = string.Equals(detail.DetailValue, TrueString);

            fieldPanel.Controls.Add(fieldContentCheckBox);
        }

        private void CreateUIControllersForDateType()
        {
            this.fieldContentTouchDateTimePicker = new TouchDateTimePicker();
            this.fieldContentTouchDateTimePicker.ActualItemForeColor = Color.FromArgb(33, 88, 255);
            this.fieldContentTouchDateTimePicker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.fieldContentTouchDateTimePicker.BackColor = AppStyle.GetDarkGreen();
            this.fieldContentTouchDateTimePicker.BackColorOfCalendar = Color.FromArgb(31, 37, 44);
            this.fieldContentTouchDateTimePicker.CalendarColorWindowFrame = Color.FromArgb(31, 37, 44);
            this.fieldContentTouchDateTimePicker.CustomFormat = GlobalApplicationConstants.DateFormat;
            this.fieldContentTouchDateTimePicker.DatePickerSize = new Size(14, 179);
            this.fieldContentTouchDateTimePicker.DefaultTextColor = Color.FromArgb(51, 51, 51);
            this.fieldContentTouchDateTimePicker.Format = Resco.Controls.OutlookControls.DateTimePickerFormat.FriendlyCustom;
            // The picker takes the place of the hidden text box by copying its location and size.
            this.fieldContentTouchDateTimePicker.Location = this.fieldContentTextBox.Location;
            this.fieldContentTouchDateTimePicker.RollersCustomDateFormat = TouchDateTimePickerDateFormat;
            this.fieldContentTouchDateTimePicker.ShowNone = false;
            this.fieldContentTouchDateTimePicker.Size = this.fieldContentTextBox.Size;
            this.fieldContentTouchDateTimePicker.TabIndex = 5;
            this.fieldContentTouchDateTimePicker.TodayText = Localize.LocalizeString("com.talvivia.Today.STRING");
            this.fieldContentTouchDateTimePicker.ForeColor = AppStyle.GetWhite();
            this.fieldContentTouchDateTimePicker.Font = AppStyle.GetArialBold10();
            this.fieldContentTouchDateTimePicker.BorderStyle = BorderStyle.None;
            
            this.fieldPanel.Controls.Add(this.fieldContentTouchDateTimePicker);

            try
            {
                // If the value is empty, or does not parse in the DateFormat form and is caught
                // below, the picker keeps its own starting value.
                if (!string.IsNullOrEmpty(detail.DetailValue))
                {
                    var date = DateTime.ParseExact(detail.DetailValue, GlobalApplicationConstants.DateFormat, CultureInfo.InvariantCulture);
                    this.fieldContentTouchDateTimePicker.Value = date;
                }
            }
            catch (Exception) { }
        }

        private void CreateUIControllersForEnumSingleType()
        {
            this.fieldContentComboBox = new ComboBox();

            this.fieldContentComboBox.Size = this.fieldContentTextBox.Size;
            this.fieldContentComboBox.Location = this.fieldContentTextBox.Location;
            this.fieldContentComboBox.BackColor = AppStyle.GetDarkGreen();
            this.fieldContentComboBox.ForeColor = AppStyle.GetWhite();
            this.fieldContentComboBox.Font = AppStyle.GetArialBold10();
            this.fieldContentComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.fieldPanel.Controls.Add(this.fieldContentComboBox);

            string tableName = "DataSet";
            string optionsColumnName = "Options";

            DataSet dataset = new DataSet();
            DataTable table = new DataTable(tableName);
            DataColumn column = new DataColumn(optionsColumnName, typeof(string));
            table.Columns.Add(column);

            // Defaults to the first row when no option matches DetailValue.
            int selectedOptionIndex = 0;
            for (int i = 0; i < detail.DetailOptions.Length; i++)
            {
                // Empty options are skipped, so row positions count only the non-empty entries.
                // For example, options "Red", "", "Blue" with value "Blue" give rows Red and Blue
                // and a selected index of 1.
                if (!string.IsNullOrEmpty(detail.DetailOptions[i]))
                {
                    DataRow row = table.NewRow();
                    row[optionsColumnName] = detail.DetailOptions[i];
                    table.Rows.Add(row);

                    if(string.Equals(detail.DetailOptions[i], detail.DetailValue))
                    {
                        // If several options equal the value, the last matching row is the one
                        // selected.
                        selectedOptionIndex = table.Rows.Count - 1;
                    }
                }
            }

            dataset.Tables.Add(table);

            this.fieldContentComboBox.DataSource = dataset.Tables[tableName].DefaultView;
            this.fieldContentComboBox.DisplayMember = optionsColumnName;
            // SelectedIndex is set after DataSource and DisplayMember so that it indexes the bound
            // rows.
            fieldContentComboBox.SelectedIndex = selectedOptionIndex;
        }

        private void CreateUIControllersForEnumMultipleType()
        {
            optionsEnumMultipleCheckBoxs = new List<CheckBox>(detail.DetailOptions.Length);

            // The rows are stacked down from the text box's position, each one below the previous
            // by its height plus 10. With a height of 28 and a start of 59, the rows sit at Y 59,
            // 97, 135, and so on.
            int positionY = this.fieldContentTextBox.Location.Y;
            for (int index = 0; index < detail.DetailOptions.Length; index++)
            {
                if (!string.IsNullOrEmpty(detail.DetailOptions[index]))
                {
                    // The label-bound wrapper is added to the panel, but only its inner CheckBox
                    // is kept for saving.
                    CheckBoxBindedToLabel checkBoxBindedToLabel = new CheckBoxBindedToLabel();
                    checkBoxBindedToLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    checkBoxBindedToLabel.Location = new Point(fieldContentTextBox.Location.X, positionY);
                    checkBoxBindedToLabel.Size = fieldContentTextBox.Size;
                    checkBoxBindedToLabel.Text = detail.DetailOptions[index];
                    // The shown value lists the chosen options joined by ", ", so whole names are
                    // matched: "Wine" is not checked by a chosen "Wine tours".
                    checkBoxBindedToLabel.Checked = Array.IndexOf(detail.DetailValue.Split(new string[] { ", " }, StringSplitOptions.None), detail.DetailOptions[index]) >= 0;
                    optionsEnumMultipleCheckBoxs.Add(checkBoxBindedToLabel.CheckBox);
                    this.fieldPanel.Controls.Add(checkBoxBindedToLabel);

                    positionY += checkBoxBindedToLabel.Size.Height + FieldContentLabelMarginTop;
                }
            }
        }

        public void SetFieldContentTextBoxFocus()
        {
            // Only NUMERIC and STRING details show the text box, so for other types this does
            // nothing.
            if (null != this.fieldContentTextBox && this.fieldContentTextBox.Visible)
            {
                this.fieldContentTextBox.Focus();
                // Places the caret after the existing text instead of selecting it all.
                this.fieldContentTextBox.TextBox.SelectionStart = this.fieldContentTextBox.Text.Length;
            }
        }

        public void SaveNewFieldContentValue()
        {
            // Each case reads only the control created for that type by SetUpTypeDependentControl.
            // Types with no case leave the detail unchanged.
            switch (detail.DetailType)
            {
                case CardDetail.DetailTypes.BOOLEAN:
                    SaveDetailValueForBooleanType();
                    break;

                case CardDetail.DetailTypes.ENUM_SINGLE:
                    // ENUM_SINGLE stores the selected row index in EnumIndex rather than text in
                    // DetailValue; that index counts only the non-empty options.
                    detail.EnumIndex = fieldContentComboBox.SelectedIndex;
                    break;

                case CardDetail.DetailTypes.NUMERIC:
                case CardDetail.DetailTypes.STRING:
                    // NUMERIC text is stored as it was typed, with no parsing.
                    detail.DetailValue = fieldContentTextBox.Text;
                    break;

                case CardDetail.DetailTypes.DATE:
                    SaveDetailValueForDateType();
                    break;

                case CardDetail.DetailTypes.ENUM_MULTIPLE:
                    SaveDetailValueForEnumMultipleType();
                    break;
            }
        }

        private void SaveDetailValueForDateType()
        {
            // The picker exists only for DATE details.
            if (null != fieldContentTouchDateTimePicker)
            {
                // The invariant culture keeps "/" whatever the device's date separator, giving the
                // "MM/dd/yyyy" form that CreateUIControllersForDateType parses.
                detail.DetailValue = fieldContentTouchDateTimePicker.Value.ToString(GlobalApplicationConstants.DateFormat, CultureInfo.InvariantCulture);
            }
        }

        private void SaveDetailValueForBooleanType()
        {
            if (null != fieldContentCheckBox)
            {
                if (fieldContentCheckBox.Checked)
                {
                    detail.DetailValue = TrueString;
                }
                else
                {
                    detail.DetailValue = FalseString;
                }
            }
        }

        private void SaveDetailValueForEnumMultipleType()
        {
            // The list is created only for ENUM_MULTIPLE details; without it the stored value is
            // left unchanged.
            if (null != optionsEnumMultipleCheckBoxs && null != detail.DetailOptions)
            {
                string result = string.Empty;

                int checkBoxIndex = 0;
                for (int index = 0; index < detail.DetailOptions.Length; index++)
                {
                    // Because of the short-circuit &&, checkBoxIndex advances only for non-empty
                    // options, which keeps it in step with the list that holds one box per
                    // non-empty option.
                    if (!string.IsNullOrEmpty(detail.DetailOptions[index]) && optionsEnumMultipleCheckBoxs[checkBoxIndex++].Checked)
                    {
                        if (!string.IsNullOrEmpty(result))
                        {
                            result += ",";
                        }
                        // The stored value is the positions in DetailOptions joined by ",". For
                        // example, options "A", "", "C" with both boxes checked give "0,2". If
                        // nothing is checked, the result is an empty string.
                        result += index.ToString();
                    }
                }

                detail.DetailValue = result;
            }
        }
    }
}
