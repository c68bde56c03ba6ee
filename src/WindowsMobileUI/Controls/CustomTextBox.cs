/*
 * Wraps a borderless TextBox in a user control that shows a dimmed hint while the box is empty and
 * unfocused, and switches between a dark green resting colour and a white editing colour. The hint
 * is real text in the inner box, so the isPlaceHolderVisible flag decides what Text returns and
 * whether the mask applies. Focus events drive the cycle: gaining focus clears the hint, and
 * losing focus with no text puts it back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace WindowsMobileUI.Controls
{
    public partial class CustomTextBox : UserControl
    {
        public CustomTextBox()
        {
            InitializeComponent();
            InitializeUI();
        }

        void InitializeUI()
        {
            textBox.Font = global::WindowsMobileUI.Style.AppStyle.GetArialBold10();
            SetTextboxColorToDefaultColor();
        }

        /// <summary>
        /// Colours both the control and the inner box, because the inner box sits 10 pixels in from
        /// the left and 6 from the top, and the control's own background shows around it.
        /// </summary>
        public void SetBackgroundColor(Color color)
        {
            this.SuspendLayout();
            this.BackColor = color;
            textBox.BackColor = color;
            this.ResumeLayout(true);
        }


     

        /// <summary>
        /// A PasswordChar of '\0' turns masking off, so the hint reads as plain text even in a
        /// password box.
        /// </summary>
        const char ResetPasswordChar = '\0';

        public override string Text
        {
            get
            {
                // While the hint shows, callers get an empty string rather than the hint text.
                if (!isPlaceHolderVisible)
                    return textBox.Text;
                else
                    return string.Empty;
            }
            set
            {
                // A value set while the hint shows takes the hint's place, in the normal colour;
                // an empty one leaves the hint showing.
                if (isPlaceHolderVisible && !string.IsNullOrEmpty(value))
                {
                    HidePlaceHolder();
                    SetTextboxColorToDefaultColor();
                }
                if (!isPlaceHolderVisible)
                    textBox.Text = value;
            }
        }

        string placeholder;
        public string Placeholder
        {
            get { return placeholder; }
            set {
                // Setting it again while an old hint shows replaces that hint, because Text reads
                // as empty then.
                placeholder = value;
                // Text already set by the caller is kept; the hint shows only in an empty box.
                if (string.IsNullOrEmpty(this.Text))
                    ShowPlaceHolder();
            }
        }
        public bool ReadOnly
        {
            get { return textBox.ReadOnly; }
            set { textBox.ReadOnly = value; }
        }

        /// <summary>
        /// Keeps the caller's mask so HidePlaceHolder can restore it; while the hint shows, the
        /// inner box holds '\0', which is what the getter then returns.
        /// </summary>
        char passwordChar;
        public char PasswordChar
        {
            get { return textBox.PasswordChar; }
            set {
                textBox.PasswordChar = value;
                passwordChar = value;
            }
        }

        public bool Multiline
        {
            get { return textBox.Multiline; }
            set { textBox.Multiline = value; }
        }

        public TextBox TextBox
        {
            get { return textBox; }
            set { textBox = value; }
        }

        void TextBox_GotFocus(object sender, EventArgs e)
        {
            SetTextboxColorToSelectedColor();
            if (isPlaceHolderVisible)
                HidePlaceHolder();
        }

        void TextBox_LostFocus(object sender, EventArgs e)
        {
            SetTextboxColorToDefaultColor();
            // Text reads as empty while the hint shows, so the flag check stops the hint being
            // shown over itself.
            if (string.IsNullOrEmpty(this.Text)
                && !isPlaceHolderVisible)
            {
                // Comes after the default colour on purpose: ShowPlaceHolder dims the text, and
                // running it first would let the white foreground overwrite that.
                ShowPlaceHolder();
            }
        }

        void SetTextboxColorToDefaultColor()
        {
            SetBackgroundColor(global::WindowsMobileUI.Style.AppStyle.GetDarkGreen());
            textBox.ForeColor = global::WindowsMobileUI.Style.AppStyle.GetWhite();
        }

        void SetTextboxColorToSelectedColor()
        {
            SetBackgroundColor(global::WindowsMobileUI.Style.AppStyle.GetWhite());
            textBox.ForeColor = global::WindowsMobileUI.Style.AppStyle.GetBlack();
        }

        void HidePlaceHolder()
        {
            isPlaceHolderVisible = false;
            TextBox.PasswordChar = passwordChar;
            textBox.Text = string.Empty;
        }

        void ShowPlaceHolder()
        {
            isPlaceHolderVisible = true;
            TextBox.PasswordChar = ResetPasswordChar;
            textBox.Text = placeholder;
            textBox.ForeColor = global::WindowsMobileUI.Style.AppStyle.GetDimGreen();
        }

        bool isPlaceHolderVisible = false;

        public void EnableSipHandle()
        {
            GUIUtils.SIPPref.Enable(this.Handle);
        }

    }
}
