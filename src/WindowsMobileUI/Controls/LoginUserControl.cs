/*
 * A hand-built sign-in panel with e-mail and password boxes and a login button. A click trims the
 * e-mail, checks both fields through a new SignInAccountImplementation and shows any validation
 * message without calling the server. Otherwise it shows the wait cursor, disables the button,
 * subscribes to the server response and starts the sign-in. A failure is passed to the UI thread,
 * where the cursor and button are restored and the title and description are shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Com.Talvivia.BusinessLogic;
using Com.Talvivia.Localization;
using Com.Talvivia.Util;
using Resco.Controls.MessageBox;
using WindowsMobileUI.Style;

namespace WindowsMobileUI.Controls
{
    /// <summary>
    /// Sign-in with e-mail and password. A successful sign-in raises UserAccountSignIn (on the
    /// server response's thread).
    /// </summary>
    public class LoginUserControl : UserControl
    {
        public delegate void UserAccountSignInHandler();
        public event UserAccountSignInHandler UserAccountSignIn;

        private delegate void ShowMessageHandler(string message);

        private SignInAccountImplementation signInAccountImplementation;

        private Label titleLabel;
        private CustomTextBox emailTextBox;
        private CustomTextBox passwordTextBox;
        private Resco.Controls.OutlookControls.ImageButton loginButton;

        public LoginUserControl()
        {
            // Must come first, because the text boxes and button are null until it runs.
            InitializeComponent();

            this.BackColor = AppStyle.GetDimGreen();
            titleLabel.Text = Localize.LocalizeString("com.talvivia.Login.STRING");
            emailTextBox.Placeholder = Localize.LocalizeString("com.talvivia.Email.STRING");
            passwordTextBox.PasswordChar = AppStyle.PasswordChar;
            passwordTextBox.Placeholder = Localize.LocalizeString("com.talvivia.Password.STRING");
            loginButton.TextDefault = Localize.LocalizeString("com.talvivia.Login.STRING");
        }

        private void LoginButton_Click(object sender, EventArgs e)
        {
            // Only the e-mail is trimmed. Spaces in the password are kept.
            string email = emailTextBox.Text.Trim();
            string password = passwordTextBox.Text;

            // A new sign-in object is made for every click, and the response handler is attached
            // to that object only.
            signInAccountImplementation = new SignInAccountImplementation(email, password);
            ValidationResult validation = signInAccountImplementation.ValidateFields(email, password, Localize.LocalizeString("com.talvivia.Password.STRING"));
            // If validation fails, only the message is shown and the button stays enabled.
            if (!validation.Result)
            {
                MessageBoxEx.Show(validation.Message);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            // The button stays disabled until ShowFailure runs, so a second click cannot start
            // another sign-in while one is pending. After a success it stays disabled.
            loginButton.Enabled = false;
            // The handler is attached before LoginAccountServer is called, so a quick response is
            // not missed.
            signInAccountImplementation.ServerResponse += new GenericImplementation.ServerResponseHandler(SignIn_ServerResponse);
            signInAccountImplementation.LoginAccountServer();
        }

        /// <summary>
        /// Arrives on a worker thread: a failure is shown on the UI thread.
        /// </summary>
        private void SignIn_ServerResponse(string messageTitle, string messageDescription, bool result, object obj)
        {
            if (result)
            {
                if (UserAccountSignIn != null)
                {
                    UserAccountSignIn();
                }
                return;
            }

            ShowMessageHandler show = new ShowMessageHandler(ShowFailure);
            if (this.InvokeRequired)
            {
                // The message is built as "title: description" and shown on the UI thread.
                this.Invoke(show, new object[] { messageTitle + ": " + messageDescription });
            }
            else
            {
                show(messageTitle + ": " + messageDescription);
            }
        }

        private void ShowFailure(string message)
        {
            Cursor.Current = Cursors.Default;
            loginButton.Enabled = true;
            MessageBoxEx.Show(message);
        }

        private void InitializeComponent()
        {
            this.titleLabel = new Label();
            this.emailTextBox = new CustomTextBox();
            this.passwordTextBox = new CustomTextBox();
            this.loginButton = new Resco.Controls.OutlookControls.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.loginButton)).BeginInit();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.titleLabel.Font = AppStyle.GetArialBold10();
            this.titleLabel.ForeColor = AppStyle.GetClearBlue();
            this.titleLabel.Location = new Point(10, 8);
            this.titleLabel.Size = new Size(220, 20);
            this.titleLabel.TextAlign = ContentAlignment.TopCenter;
            // 
            // emailTextBox, passwordTextBox
            // 
            this.emailTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.emailTextBox.Location = new Point(20, 34);
            this.emailTextBox.Size = new Size(200, 30);
            this.emailTextBox.TabIndex = 0;
            this.passwordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.passwordTextBox.Location = new Point(20, 70);
            this.passwordTextBox.Size = new Size(200, 30);
            this.passwordTextBox.TabIndex = 1;
            // 
            // loginButton
            // 
            this.loginButton.BackColor = Color.FromArgb(127, 181, 18);
            this.loginButton.BorderColor = Color.FromArgb(10, 48, 47);
            this.loginButton.ForeColor = Color.White;
            this.loginButton.GradientColors = new Resco.Controls.OutlookControls.GradientColor(Color.Black, Color.WhiteSmoke, Resco.Controls.OutlookControls.FillDirection.Vertical);
            this.loginButton.Location = new Point(50, 110);
            this.loginButton.Name = "loginButton";
            this.loginButton.Size = new Size(140, 24);
            this.loginButton.TabIndex = 2;
            this.loginButton.Click += new EventHandler(this.LoginButton_Click);
            // 
            // LoginUserControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.loginButton);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.emailTextBox);
            this.Controls.Add(this.titleLabel);
            this.Name = "LoginUserControl";
            this.Size = new Size(240, 268);
            ((System.ComponentModel.ISupportInitialize)(this.loginButton)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
