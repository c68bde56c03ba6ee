/*
 * Shows one localized information message beside a picture box, on a light yellow strip that grows
 * to fit its text and lifts itself upward by its own height. The constructor stores the message
 * and widens the label. InitializeUI, called later, fills and measures the label, then resizes and
 * repositions the control. OnCreateControl restores the label's stacking order once the windows
 * exist.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Com.Talvivia.Localization;
using WindowsMobileUI.GUIUtils;
using WindowsMobileUI.Style;
using SolvaNor;

namespace WindowsMobileUI.Controls
{
    public class InformationMessageUserControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Added to the measured text height in InitializeUI as one line of spare room.
        /// </summary>
        private const int TextLabelLineHeight = 13;
        /// <summary>
        /// Number of pixels by which the lifted control overlaps its former top edge.
        /// </summary>
        private const int InformationMessageYPositionFix = 3;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox imagePictureBox;
        private System.Windows.Forms.Label textLabel;
        SolvaNor.InformationMessage informationMessage;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        private void InitializeComponent()
        {
            this.imagePictureBox = new System.Windows.Forms.PictureBox();
            this.textLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // imagePictureBox
            // 
            this.imagePictureBox.Anchor = (AnchorStyles)(AnchorStyles.Left | AnchorStyles.Bottom);
            this.imagePictureBox.Location = new System.Drawing.Point(3, 25);
            this.imagePictureBox.Name = "imagePictureBox";
            this.imagePictureBox.Size = new System.Drawing.Size(28, 28);
            // 
            // textLabel
            // 
            this.textLabel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.textLabel.Location = new System.Drawing.Point(37, 3);
            this.textLabel.Name = "textLabel";
            this.textLabel.Size = new System.Drawing.Size(258, 49);
            this.textLabel.Text = "xMessageText";
            // 
            // InformationMessageUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textLabel);
            this.Controls.Add(this.imagePictureBox);
            this.Name = "InformationMessageUserControl";
            this.Size = new System.Drawing.Size(300, 60);
            this.ResumeLayout(false);
        }
        #endregion

        public InformationMessageUserControl(SolvaNor.InformationMessage informationMessage)
        {
            // Stored before InitializeImageBox, which reads it.
            this.informationMessage = informationMessage;
            InitializeComponent();
            InitializeImageBox();
        }

        private void InitializeImageBox()
        {
            // With a message key, the label starts 28 pixels further left and is 28 wider,
            // covering the picture box's column: x 37 and width 258 become x 9 and width 286.
            // Without a key, the designer layout stays.
            if (informationMessage != null && !string.IsNullOrEmpty(informationMessage.informationmessageMessageKey))
            {
                this.textLabel.Location = new Point(this.textLabel.Location.X - this.imagePictureBox.Size.Width, this.textLabel.Location.Y);
                this.textLabel.Width += this.imagePictureBox.Size.Width;
            }
        }

        /// <summary>
        /// A tip measured in InitializeUI before its page is shown gets its children's windows only
        /// when the page is shown, and Mono then stacks the picture box over the label. Sending the
        /// picture box back keeps the label in front, as the designer's order says.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            this.imagePictureBox.SendToBack();
        }

        public void InitializeUI()
        {
            this.BackColor = AppStyle.GetLightYellow();
            // Without a message key, only the back color changes; the label keeps its designer
            // text and the control keeps its size and place.
            if (informationMessage != null && !string.IsNullOrEmpty(informationMessage.informationmessageMessageKey))
            {
                this.textLabel.Font = AppStyle.GetArial8();
                this.textLabel.Text = Localize.LocalizeString(informationMessage.informationmessageMessageKey);
                int textLabelHeight = this.textLabel.Height;
                int measuredLabelHeight;
                using (Graphics grpx = CreateGraphics())
                {
                    // Height comes from LabelHelper.TextHeightForWidth at the label's current
                    // width, plus 13.
                    measuredLabelHeight = LabelHelper.TextHeightForWidth(this.textLabel, grpx) + TextLabelLineHeight;
                }
                // Example: the label is 49 high and measures 30 + 13 = 43, so heightDiff is -6 and
                // a 60-high control becomes 54. A longer text makes heightDiff positive and the
                // control grows.
                int heightDiff = measuredLabelHeight - textLabelHeight;
                // The label, anchored top and bottom, takes its measured height with the control.
                this.Height += heightDiff;
                // Moves the top up by the new height less 3, so the bottom lands 3 pixels below
                // the old top: Y 200 with height 54 gives Y 149. The move is relative to the
                // current Location, so it must run after the control is placed, and only once.
                this.Location = new Point(this.Location.X, this.Location.Y - this.Size.Height + InformationMessageYPositionFix);
            }
        }
    }
}
