/*
 * Collects an e-mail and two password entries, validates them through CreateAccountImplementation,
 * and then asks the server to create the account while the button is disabled and the wait cursor
 * is up. The server answers through ServerResponse. On success, UserAccountCreated is raised on
 * whatever thread delivered the answer. On failure, the work is marshalled to the UI thread, where
 * the cursor and button are restored and the message is shown. The log-in link defers
 * LoginSelected with BeginInvoke, so listeners can replace and dispose this control after the
 * click has been handled.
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
    /// Account creation: e-mail, password and the password repeated. A created account raises
    /// UserAccountCreated (on the server response's thread); the link raises LoginSelected.
    /// </summary>
    public class RegisterUserControl : UserControl
    {
        public event EventHandler LoginSelected;
        public delegate void UserAccountCreatedHandler();
        public event UserAccountCreatedHandler UserAccountCreated;

        /// <summary>
        /// Lets a failure message be passed to ShowFailure through Control.Invoke.
        /// </summary>
        private delegate void ShowMessageHandler(string message);

        /// <summary>
        /// A new instance is made on each click of the create button and holds that click's e-mail
        /// and password.
        /// </summary>
        private CreateAccountImplementation createAccountImplementation;

        private Label titleLabel;
        private CustomTextBox emailTextBox;
        private CustomTextBox passwordTextBox;
        private CustomTextBox repeatedPasswordTextBox;
        private Resco.Controls.OutlookControls.ImageButton createButton;
        private LinkLabel loginLinkLabel;

        public RegisterUserControl()
        {
            InitializeComponent();

            this.BackColor = AppStyle.GetDimGreen();
            titleLabel.Text = Localize.LocalizeString("com.talvivia.CreateNewAccount.AlertTitle.STRING");
            emailTextBox.Placeholder = Localize.LocalizeString("com.talvivia.Email.STRING");
            passwordTextBox.PasswordChar = AppStyle.PasswordChar;
            passwordTextBox.Placeholder = Localize.LocalizeString("com.talvivia.Password.STRING");
            repeatedPasswordTextBox.PasswordChar = AppStyle.PasswordChar;
            repeatedPasswordTextBox.Placeholder = Localize.LocalizeString("com.talvivia.RepeatPassword.STRING");
            createButton.TextDefault = Localize.LocalizeString("com.talvivia.CreateAccount.STRING");
            loginLinkLabel.Text = Localize.LocalizeString("com.talvivia.Login.Link.STRING");
        }

        private void CreateButton_Click(object sender, EventArgs e)
        {
            // Only the e-mail is trimmed; both password entries go to validation exactly as typed.
            string email = emailTextBox.Text.Trim();
            string password = passwordTextBox.Text;

            createAccountImplementation = new CreateAccountImplementation(email, password);
            ValidationResult validation = createAccountImplementation.ValidateFields(email, password, Localize.LocalizeString("com.talvivia.Password.STRING"), repeatedPasswordTextBox.Text);
            // On failure no server call is made, and the button is still enabled, so the user can
            // correct the fields and try again.
            if (!validation.Result)
            {
                MessageBoxEx.Show(validation.Message);
                return;
            }

            // The wait cursor and disabled button stay until ShowFailure restores them; on success
            // this control leaves them as they are.
            Cursor.Current = Cursors.WaitCursor;
            createButton.Enabled = false;
            // The handler is attached before the request is sent, so it is in place whenever the
            // response is raised.
            createAccountImplementation.ServerResponse += new GenericImplementation.ServerResponseHandler(CreateAccount_ServerResponse);
            createAccountImplementation.CreateAccountServer();
        }

        /// <summary>
        /// Arrives on a worker thread: a failure is shown on the UI thread.
        /// </summary>
        private void CreateAccount_ServerResponse(string messageTitle, string messageDescription, bool result, object obj)
        {
            if (result)
            {
                if (UserAccountCreated != null)
                {
                    UserAccountCreated();
                }
                return;
            }

            ShowMessageHandler show = new ShowMessageHandler(ShowFailure);
            // InvokeRequired is false when the response is raised on the UI thread itself;
            // ShowFailure then runs directly.
            if (this.InvokeRequired)
            {
                // A title "Error" and description "Taken" appear as "Error: Taken".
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
            createButton.Enabled = true;
            MessageBoxEx.Show(message);
        }

        /// <summary>
        /// The listeners swap this control out and dispose it, so they run once the link has
        /// finished handling its click.
        /// </summary>
        private void LoginLinkLabel_Click(object sender, EventArgs e)
        {
            this.BeginInvoke(new EventHandler(RaiseLoginSelected), new object[] { sender, e });
        }

        /// <summary>
        /// Receives the link's original sender and event args through BeginInvoke.
        /// </summary>
        private void RaiseLoginSelected(object sender, EventArgs e)
        {
            if (LoginSelected != null)
            {
                LoginSelected(sender, e);
            }
        }

        private void InitializeComponent()
        {
            this.titleLabel = new Label();
            this.emailTextBox = new CustomTextBox();
            this.passwordTextBox = new CustomTextBox();
            this.repeatedPasswordTextBox = new CustomTextBox();
            this.createButton = new Resco.Controls.OutlookControls.ImageButton();
            this.loginLinkLabel = new LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.createButton)).BeginInit();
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
            // emailTextBox, passwordTextBox, repeatedPasswordTextBox
            // 
            this.emailTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.emailTextBox.Location = new Point(20, 34);
            this.emailTextBox.Size = new Size(200, 30);
            this.emailTextBox.TabIndex = 0;
            this.passwordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.passwordTextBox.Location = new Point(20, 70);
            this.passwordTextBox.Size = new Size(200, 30);
            this.passwordTextBox.TabIndex = 1;
            this.repeatedPasswordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.repeatedPasswordTextBox.Location = new Point(20, 106);
            this.repeatedPasswordTextBox.Size = new Size(200, 30);
            this.repeatedPasswordTextBox.TabIndex = 2;
            // 
            // createButton
            // 
            this.createButton.BackColor = Color.FromArgb(127, 181, 18);
            this.createButton.BorderColor = Color.FromArgb(10, 48, 47);
            this.createButton.ForeColor = Color.White;
            this.createButton.GradientColors = new Resco.Controls.OutlookControls.GradientColor(Color.Black, Color.WhiteSmoke, Resco.Controls.OutlookControls.FillDirection.Vertical);
            this.createButton.Location = new Point(50, 146);
            this.createButton.Name = "createButton";
            this.createButton.Size = new Size(140, 24);
            this.createButton.TabIndex = 3;
            this.createButton.Click += new EventHandler(this.CreateButton_Click);
            // 
            // loginLinkLabel
            // 
            this.loginLinkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.loginLinkLabel.Font = AppStyle.GetArial8();
            this.loginLinkLabel.LinkColor = AppStyle.GetClearBlue();
            this.loginLinkLabel.Location = new Point(20, 182);
            this.loginLinkLabel.Size = new Size(210, 20);
            this.loginLinkLabel.TabIndex = 4;
            this.loginLinkLabel.TextAlign = ContentAlignment.TopLeft;
            this.loginLinkLabel.Click += new EventHandler(this.LoginLinkLabel_Click);
            // 
            // RegisterUserControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.loginLinkLabel);
            this.Controls.Add(this.createButton);
            this.Controls.Add(this.repeatedPasswordTextBox);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.emailTextBox);
            this.Controls.Add(this.titleLabel);
            this.Name = "RegisterUserControl";
            this.Size = new Size(240, 268);
            ((System.ComponentModel.ISupportInitialize)(this.createButton)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
