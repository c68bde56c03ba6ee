/*
 * A user control that wraps one designer-created CheckBox, styles both in the app's dark green,
 * white bold look, and passes the inner box, its checked state and its text through as its own
 * properties.
 */
using System.Windows.Forms;
using WindowsMobileUI.Style;

namespace WindowsMobileUI.Controls
{
    public partial class CheckBoxBindedToLabel : UserControl
    {
        public CheckBoxBindedToLabel()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates checkBox; called earlier it would
            // dereference null.
            InitializeUI();
        }

        private void InitializeUI()
        {
            this.BackColor = AppStyle.GetDarkGreen();

            this.checkBox.BackColor = AppStyle.GetDarkGreen();
            this.checkBox.Font = AppStyle.GetArialBold10();
            this.checkBox.ForeColor = AppStyle.GetWhite();
        }

        public CheckBox CheckBox
        {
            get { return this.checkBox; }
        }

        public bool Checked
        {
            get { return this.checkBox.Checked; }
            set { this.checkBox.Checked = value; }
        }

        /// <summary>
        /// Setting the control's Text labels the inner check box rather than the UserControl
        /// itself.
        /// </summary>
        public override string Text
        {
            get
            {
                return this.checkBox.Text;
            }
            set
            {
                this.checkBox.Text = value;
            }
        }
    }
}
