using Resco.Controls.AdvancedList;
using Resco.Controls.OutlookControls;
using WindowsMobileUI.Style;

namespace WindowsMobileUI.Controls
{
    partial class EditCardFieldUserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(null != optionsEnumMultipleCheckBoxs)
                {
                    optionsEnumMultipleCheckBoxs.Clear();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.fieldPanel = new System.Windows.Forms.Panel();
            this.fieldDefinitionLabel = new System.Windows.Forms.Label();
            this.fieldContentTextBox = new WindowsMobileUI.Controls.CustomTextBox();
            this.fieldPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fieldPanel
            // 
            this.fieldPanel.AutoScroll = true;
            this.fieldPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(12)))), ((int)(((byte)(64)))), ((int)(((byte)(62)))));
            this.fieldPanel.Controls.Add(this.fieldContentTextBox);
            this.fieldPanel.Controls.Add(this.fieldDefinitionLabel);
            this.fieldPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fieldPanel.Location = new System.Drawing.Point(0, 0);
            this.fieldPanel.Name = "fieldPanel";
            this.fieldPanel.Size = new System.Drawing.Size(381, 475);
            // 
            // fieldDefinitionLabel
            // 
            this.fieldDefinitionLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.fieldDefinitionLabel.Location = new System.Drawing.Point(20, 16);
            this.fieldDefinitionLabel.Name = "fieldDefinitionLabel";
            this.fieldDefinitionLabel.Size = new System.Drawing.Size(343, 20);
            this.fieldDefinitionLabel.Text = "xFieldDefinitionTitle";
            // 
            // fieldContentTextBox
            // 
            this.fieldContentTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.fieldContentTextBox.Location = new System.Drawing.Point(20, 39);
            this.fieldContentTextBox.Name = "fieldContentTextBox";
            this.fieldContentTextBox.Size = new System.Drawing.Size(343, 28);
            this.fieldContentTextBox.TabIndex = 3;
            this.fieldContentTextBox.Visible = false;
            // 
            // EditCardFieldUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.fieldPanel);
            this.Name = "EditCardFieldUserControl";
            this.Size = new System.Drawing.Size(381, 475);

        }

        #endregion

        private System.Windows.Forms.Panel fieldPanel;
        private System.Windows.Forms.Label fieldDefinitionLabel;
        private CustomTextBox fieldContentTextBox;

    }
}
