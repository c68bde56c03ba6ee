/*
 * Shows a titled, styled list of filter items of type T and reports which item the user taps. The
 * constructor builds the designer controls, applies the app styling and subscribes to row
 * selection. SetListDataSource keeps the list and binds it to the list control, so a tapped row
 * index can be mapped back to its item before FilterClickedEvent is raised. Dispose removes the
 * row-selection handler.
 */
using Resco.Controls.AdvancedList;
using WindowsMobileUI.Style;
using System.Collections.Generic;

namespace WindowsMobileUI.Controls
{
	public partial class GenericFiltersUserControl<T> : System.Windows.Forms.UserControl
    {
        #region members
        /// <summary>
        /// Each T must expose a member with this name, because the text cell reads its text from
        /// that column.
        /// </summary>
        private const string RowTitleColumnName = "Label";
        #endregion
        public GenericFiltersUserControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the styling writes to controls that the
            // designer code creates.
            InitializeUI();
        }
        //sets datasource for generic list
        public void SetListDataSource(List<T> list)
        {
            // Kept so that a selected row index can be turned back into the item that row shows.
            sourceList = list;
            this.advancedList.DataSource = list;
        }
        public delegate void FilterClickedEventHandler(object filter,int selectedIndex);
        public event FilterClickedEventHandler FilterClickedEvent;
        #region title
        public string Title
        {
            get { return titleLabel.Text; }
            set { titleLabel.Text = value; }
        }
        #endregion
        #region Initialization of Panel and title

        private void InitializeUI()
        {
            InitializeBackGround();         
            InitializeTitleLabel();                               
            InitializeAdvancedList();
        }

        private void InitializeBackGround()
        {
            this.panel.BackColor = AppStyle.GetDimGreen();
        }

        private void InitializeTitleLabel()
        {
            titleLabel.ForeColor = AppStyle.GetDarkBlue();
            titleLabel.Font = AppStyle.GetArialBold11();
        }
        #endregion
        #region AdvancedList
        private void InitializeAdvancedList()
        {
            //advanced list
            //-> background 
            this.advancedList.BackColor = AppStyle.GetDimGreen();
            this.advancedList.GridColor = AppStyle.GetDarkGreen();
            //-> text cell
            this.textCell.TextFont = AppStyle.GetArialBold8();
            this.textCell.ForeColor = AppStyle.GetWhite();
            // Rebinds the column through the constant so the name lives in one place in code.
            this.textCell.CellSource.ColumnName = RowTitleColumnName;

            advancedList.RowSelect += AdvancedList_RowSelect;
        }

        private void AdvancedList_RowSelect(object sender, RowEventArgs e)
        {
            var selectedIndex=e.RowIndex;
            // Skips taps before any list is set, indexes past the end and the case with no
            // subscribers; with three items, row index 3 raises nothing.
            if(sourceList!=null && selectedIndex<sourceList.Count && FilterClickedEvent!=null)
                FilterClickedEvent(sourceList[selectedIndex], selectedIndex);
            
        }
        private List<T> sourceList;
        #endregion
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                // Removes the subscription so the list control stops calling back into this
                // control.
                if (advancedList != null)
                    advancedList.RowSelect -= AdvancedList_RowSelect;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
