/*
 * Shows a card's extra details in a read-only text box. The constructor first lays out the child
 * controls and then styles the background, title and text box, and a caller must then pass a card
 * definition to Initialize. Initialize keeps a CardMoreInfoImplementation in a field, asks it to
 * fill its parallel label and content lists, and either writes the pairs into the text box through
 * SetTextToTextField or shows the notice. SetTextToTextField reads only that field, so it works
 * only after Initialize has assigned it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using WindowsMobileUI.GUIUtils;
using WindowsMobileUI.Style;
using Com.Talvivia.Localization;
using Com.Talvivia.BusinessLogic;
using SolvaNor;
using Com.Talvivia.SQLiteORM;

namespace WindowsMobileUI.Controls
{
    /// <summary>
    /// Shows a card's extra details as read-only text, or a centred notice when there are none or
    /// loading them fails.
    /// </summary>
    public class CardMoreInfoViewUserControl : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Null until Initialize runs, and replaced on each later call. SetTextToTextField reads
        /// its LabelsList and ContentsList by index.
        /// </summary>
        private CardMoreInfoImplementation cardMoreInfoImplementation;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TextBox moreInfoText;
        private System.Windows.Forms.Label cardsExtraInfoNotFoundLabel;
        private System.Windows.Forms.Label titleLabel;

        public CardMoreInfoViewUserControl()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // Runs after InitializeComponent because it needs the child controls to exist and
            // replaces the designer's placeholder title text.
            InitializeUI();

            WindowsMobileUI.GUIUtils.SIPPref.Enable(this.Handle);
        }

        private void InitializeUI()
        {
            // The text box and the notice use this same colour, so with no border the text box
            // blends into the control's background.
            this.BackColor = AppStyle.GetDimGreen();
            InitializeTitleLabelUI();
            InitializeMoreInfoTextUI();
        }

        private void InitializeTitleLabelUI()
        {
            this.titleLabel.ForeColor = AppStyle.GetDarkBlue();
            this.titleLabel.Font = AppStyle.GetArialBold11();
            this.titleLabel.Text = Localize.LocalizeString("com.talvivia.Card.ExtraInfo.STRING");
        }

        private void InitializeMoreInfoTextUI()
        {
            this.moreInfoText.Font = AppStyle.GetArial8();
            this.moreInfoText.ForeColor = AppStyle.GetWhite();
            this.moreInfoText.BackColor = AppStyle.GetDimGreen();
        }

        /// <summary>
        /// The designer leaves the notice hidden, and this is the only place that shows it. The
        /// text box stays empty underneath it.
        /// </summary>
        private void InitializeCardsExtraInfoNotFoundLabel()
        {
            this.cardsExtraInfoNotFoundLabel.Visible = true;
            this.cardsExtraInfoNotFoundLabel.Font = AppStyle.GetArialBold8();
            this.cardsExtraInfoNotFoundLabel.ForeColor = AppStyle.GetWhite();
            this.cardsExtraInfoNotFoundLabel.BackColor = AppStyle.GetDimGreen();
            this.cardsExtraInfoNotFoundLabel.Text = Localize.LocalizeString("com.talvivia.Card.ExtraInfo.NotFound.STRING");
        }

        /// <summary>
        /// Any exception while building or reading the details ends in the not-found notice instead
        /// of propagating. That includes a ContentsList shorter than LabelsList.
        /// </summary>
        public void Initialize(CardDefinitionAbstract currentCardDefinition)
        {
            try
            {
                // Both the constructor and the list filling run inside the try, so a failure in
                // either one also ends in the notice.
                this.cardMoreInfoImplementation = new CardMoreInfoImplementation(currentCardDefinition);
                this.cardMoreInfoImplementation.InitializeCardsMoreInfoList();
                // The count comes from LabelsList alone. ContentsList must hold at least as many
                // items, because both lists are read at the same index.
                int numberOfElements = cardMoreInfoImplementation.LabelsList.Count;
                if (numberOfElements > 0)
                {
                    SetTextToTextField(numberOfElements);
                }
                else
                {
                    // With zero labels, the text box keeps the text it already had, which is empty
                    // on a first call.
                    InitializeCardsExtraInfoNotFoundLabel();
                }
            }
            catch (System.Exception)
            {
                InitializeCardsExtraInfoNotFoundLabel();
            }
        }

        /// <summary>
        /// Each pair becomes "label:" and its content on separate lines, followed by a blank line.
        /// Empty parts are skipped, but the blank line always follows. For example, ("Member",
        /// "123") and ("", "Gold") give "Member:\r\n123\r\n\r\nGold\r\n\r\n".
        /// </summary>
        private void SetTextToTextField(int numberOfElements)
        {
            System.Text.StringBuilder moreInfoTextBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < numberOfElements; i++)
            {
                string label = cardMoreInfoImplementation.LabelsList[i];
                if (!string.IsNullOrEmpty(label))
                {
                    moreInfoTextBuilder.Append(label);
                    moreInfoTextBuilder.Append(":");
                    moreInfoTextBuilder.Append(System.Environment.NewLine);
                }
                
                string content = cardMoreInfoImplementation.ContentsList[i];
                if (!string.IsNullOrEmpty(content))
                {
                    moreInfoTextBuilder.Append(content);
                    moreInfoTextBuilder.Append(System.Environment.NewLine);
                }
                
                // This line is appended even when the label and content are both empty, so an
                // all-empty pair still adds one "\r\n".
                moreInfoTextBuilder.Append(System.Environment.NewLine);
            }
            // The whole text is assigned once, after the loop, and replaces any text from an
            // earlier call.
            this.moreInfoText.Text = moreInfoTextBuilder.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// The notice label is added to Controls before moreInfoText, which puts it in front in the
        /// z-order. At y 115 it sits inside the text box's area, from y 28 to 309, so it draws over
        /// the empty box.
        /// </summary>
        private void InitializeComponent()
        {
            this.moreInfoText = new System.Windows.Forms.TextBox();
            this.cardsExtraInfoNotFoundLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // moreInfoText
            // 
            this.moreInfoText.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.moreInfoText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.moreInfoText.Location = new System.Drawing.Point(3, 28);
            this.moreInfoText.Multiline = true;
            this.moreInfoText.Name = "moreInfoText";
            this.moreInfoText.ReadOnly = true;
            this.moreInfoText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.moreInfoText.Size = new System.Drawing.Size(338, 281);
            this.moreInfoText.TabIndex = 5;
            // 
            // cardsExtraInfoNotFoundLabel
            // 
            this.cardsExtraInfoNotFoundLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cardsExtraInfoNotFoundLabel.Location = new System.Drawing.Point(3, 115);
            this.cardsExtraInfoNotFoundLabel.Name = "cardsExtraInfoNotFoundLabel";
            this.cardsExtraInfoNotFoundLabel.Size = new System.Drawing.Size(338, 20);
            this.cardsExtraInfoNotFoundLabel.Text = "xcom.talvivia.Card.ExtraInfo.NotFound.STRING";
            this.cardsExtraInfoNotFoundLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cardsExtraInfoNotFoundLabel.Visible = false;
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.titleLabel.Location = new System.Drawing.Point(3, 5);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(338, 20);
            this.titleLabel.Text = "xTitleLabel";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // CardMoreInfoViewUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.cardsExtraInfoNotFoundLabel);
            this.Controls.Add(this.moreInfoText);
            this.Name = "CardMoreInfoViewUserControl";
            this.Size = new System.Drawing.Size(344, 312);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
