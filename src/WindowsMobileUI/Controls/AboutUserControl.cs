/*
 * Builds a read-only, scrolling About page whose whole text is put together once in the
 * constructor from localized strings and the application version. The designer method first
 * creates the docked multiline text box. The constructor then sets the font and colors, fills in
 * the text in one assignment, and passes the control's handle to SIPPref.Enable, all inside one
 * suspended layout pass.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Com.Talvivia.Localization;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.SQLiteORM;
using Com.Talvivia.Util;
using WindowsMobileUI.Style;
using SolvaNor;
using WindowsMobileUI.GUIUtils;

namespace WindowsMobileUI.Controls
{
    public class AboutUserControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox aboutText;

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
            this.aboutText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // aboutText
            // 
            this.aboutText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.aboutText.Dock = (System.Windows.Forms.DockStyle.Fill);
            this.aboutText.Location = new System.Drawing.Point(0, 0);
            this.aboutText.Multiline = true;
            this.aboutText.Name = "aboutText";
            this.aboutText.ReadOnly = true;
            this.aboutText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.aboutText.Size = new System.Drawing.Size(405, 374);
            this.aboutText.TabIndex = 19;
            // 
            // AboutUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.aboutText);
            this.Name = "AboutUserControl";
            this.Size = new System.Drawing.Size(405, 374);
            this.ResumeLayout(false);
        }
        #endregion

        public AboutUserControl() : base()
        {
            InitializeComponent();
            // Layout stays suspended while the font, colors and text change, so ResumeLayout(true)
            // at the end lays the control out once.
            this.SuspendLayout();

            this.aboutText.Font = AppStyle.GetArial8();
            System.Text.StringBuilder aboutTextBuilder = new System.Text.StringBuilder();
            aboutTextBuilder.Append(Localize.LocalizeString("com.talvivia.About.CopyRight.STRING"));
            aboutTextBuilder.Append(System.Environment.NewLine);
            aboutTextBuilder.Append(Localize.LocalizeString("com.talvivia.About.RightsReserved.STRING"));
            aboutTextBuilder.Append(System.Environment.NewLine);
            aboutTextBuilder.Append(Localize.LocalizeString("com.talvivia.About.Version.STRING"));
            // Puts a dot between every pair of characters of the version string, but not before
            // the first: "123" becomes "1.2.3". Each character counts as its own part, so "110"
            // gives "1.1.0".
            bool firstIteration = true;
            foreach (char c in GlobalApplicationConstants.ApplicationVersion.ToString())
            {
                if (firstIteration)
                {
                    firstIteration = false;
                }
                else
                {
                    aboutTextBuilder.Append(".");
                }
                aboutTextBuilder.Append(c);
            }
            aboutTextBuilder.Append(System.Environment.NewLine);
            // The contact and email strings share one line, with no separator between them.
            aboutTextBuilder.Append(Localize.LocalizeString("com.talvivia.About.Contact.STRING"));
            aboutTextBuilder.Append(Localize.LocalizeString("com.talvivia.About.Email.STRING"));
            aboutTextBuilder.Append(System.Environment.NewLine);
            aboutTextBuilder.Append(System.Environment.NewLine);

            // Each titled section is its title, a newline, its content, then a blank line.
            aboutTextBuilder.Append(Localize.LocalizeString("com.talvivia.About.SecondPageFirstTitle.STRING"));
            aboutTextBuilder.Append(System.Environment.NewLine);
            aboutTextBuilder.Append(Localize.LocalizeString("com.talvivia.About.SecondPageFirstContent.STRING"));
            aboutTextBuilder.Append(System.Environment.NewLine);
            aboutTextBuilder.Append(System.Environment.NewLine);
            aboutTextBuilder.Append(Localize.LocalizeString("com.talvivia.About.SecondPageSecondTitle.STRING"));
            aboutTextBuilder.Append(System.Environment.NewLine);
            aboutTextBuilder.Append(Localize.LocalizeString("com.talvivia.About.SecondPageSecondContent.STRING"));
            aboutTextBuilder.Append(System.Environment.NewLine);
            aboutTextBuilder.Append(System.Environment.NewLine);
            aboutTextBuilder.Append(Localize.LocalizeString("com.talvivia.About.SecondPageThirdTitle.STRING"));
            aboutTextBuilder.Append(System.Environment.NewLine);
            aboutTextBuilder.Append(Localize.LocalizeString("com.talvivia.About.SecondPageThirdContent.STRING"));
            aboutTextBuilder.Append(System.Environment.NewLine);
            aboutTextBuilder.Append(System.Environment.NewLine);

            aboutTextBuilder.Append(Localize.LocalizeString("com.talvivia.About.ThirdPageFirstTitle.STRING"));
            aboutTextBuilder.Append(System.Environment.NewLine);
            aboutTextBuilder.Append(Localize.LocalizeString("com.talvivia.About.ThirdPageFirstContent.STRING"));
            aboutTextBuilder.Append(System.Environment.NewLine);
            aboutTextBuilder.Append(System.Environment.NewLine);
            aboutTextBuilder.Append(Localize.LocalizeString("com.talvivia.About.ThirdPageSecondTitle.STRING"));
            aboutTextBuilder.Append(System.Environment.NewLine);

            string thirdPageSecondContent = Localize.LocalizeString("com.talvivia.About.ThirdPageSecondContent.STRING");
            // This content is split on the two-character sequence backslash-n, not on a real
            // newline, and each piece ends with Environment.NewLine. So content a\nb, with a
            // literal backslash, shows as two lines. Unlike the other sections, it ends with one
            // newline rather than a blank line.
            string[] splittedStrings = StringUtils.SplitByString(thirdPageSecondContent, "\\n");
            foreach (string splittedString in splittedStrings) {
                aboutTextBuilder.Append(splittedString);
                aboutTextBuilder.Append(System.Environment.NewLine);
            }
         
            this.BackColor = AppStyle.GetDimGreen();
            this.aboutText.Text = aboutTextBuilder.ToString();
            this.aboutText.ForeColor = AppStyle.GetWhite();
            this.aboutText.BackColor = AppStyle.GetDimGreen();
            // Reading Handle creates the control's window if it does not exist yet, before
            // SIPPref.Enable receives it.
            WindowsMobileUI.GUIUtils.SIPPref.Enable(this.Handle);

            this.ResumeLayout(true);
        }
    }
}
