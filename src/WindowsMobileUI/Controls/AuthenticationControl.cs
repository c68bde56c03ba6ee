/*
 * Shows either a registration panel or a login panel, filled to the control's size, starting with
 * registration. When the registration panel asks for login, that request is passed to this
 * control's listeners and the panels are swapped on the UI thread. Account creation and sign-in
 * both raise the single UpdateLoadingScreenToSecondStep event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using WindowsMobileUI.Forms;

using Com.Talvivia.Util;

namespace WindowsMobileUI.Controls {
	public partial class AuthenticationControl : UserControl {
		private RegisterUserControl registerControl;
		private LoginUserControl loginControl;

		public event EventHandler LoginSelected;
		private delegate void ChangeControlHandlerCallBack(bool showLogin);
		public delegate void UpdateLoadingScreenToSecondStepHandler();
		public event UpdateLoadingScreenToSecondStepHandler UpdateLoadingScreenToSecondStep;

		public AuthenticationControl() {
			InitializeComponent();

			CreateRegister();
		}

		private void CreateRegister() {
			registerControl = new RegisterUserControl();

			registerControl.LoginSelected += new EventHandler(RegisterControl_LoginSelected);
			// Creating an account is reported the same way as signing in, so listeners need only
			// one handler.
			registerControl.UserAccountCreated += new RegisterUserControl.UserAccountCreatedHandler(UpdateLoadingScreenToSecondStepAction);

			this.SuspendLayout();
			registerControl.Dock = DockStyle.Fill;
			this.Controls.Add(registerControl);
			this.ResumeLayout();
		}

		private void CreateLogin() {
			loginControl = new LoginUserControl();

			loginControl.UserAccountSignIn += new LoginUserControl.UserAccountSignInHandler(UpdateLoadingScreenToSecondStepAction);

			this.SuspendLayout();
			loginControl.Dock = DockStyle.Fill;
			this.Controls.Add(loginControl);
			this.ResumeLayout();
		}

		/// <summary>
		/// The event is raised only when it has subscribers, so with none the notice is dropped.
		/// </summary>
		private void UpdateLoadingScreenToSecondStepAction() {
			if (UpdateLoadingScreenToSecondStep != null) {
				UpdateLoadingScreenToSecondStep();
			}
		}

		private void RegisterControl_LoginSelected(object sender, EventArgs e) {
			// Listeners hear about the switch before the panels are swapped.
			LoginSelected(sender, e);

			ChangeControl(true);
		}

		private void ChangeControl(bool showLogin) {
			// Invoke runs the swap synchronously on the thread that owns this control, because
			// child controls must be added and removed there.
			if (this.InvokeRequired) {
				ChangeControlHandlerCallBack callBack = new ChangeControlHandlerCallBack(ChangeControlHandler);
				this.Invoke(callBack, new object[] { showLogin });
			} else {
				ChangeControlHandler(showLogin);
			}
		}

		public void ChangeControlHandler(bool showLogin) {
			Cursor.Current = Cursors.WaitCursor;
			if (showLogin) {
				// Unhooking before Dispose stops the discarded panel from calling back into this
				// control. Once the field is null, RegisterControl returns null.
				if (registerControl != null) {
					this.Controls.Remove(registerControl);
					registerControl.LoginSelected -= RegisterControl_LoginSelected;
					registerControl.UserAccountCreated -= UpdateLoadingScreenToSecondStepAction;
					registerControl.Dispose();
					registerControl = null;
				}

				CreateLogin();
			} else {
				if (loginControl != null) {
					this.Controls.Remove(loginControl);
					loginControl.UserAccountSignIn -= UpdateLoadingScreenToSecondStepAction;
					loginControl.Dispose();
					loginControl = null;
				}

				CreateRegister();
			}

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// True only while the registration panel is a child of this control.
		/// </summary>
		public bool IsRegisterControlSelected() {
			return this.Controls.Contains(registerControl);
		}

		public RegisterUserControl RegisterControl {
			get {
				return registerControl;
			}
		}

		public LoginUserControl LoginControl {
			get {
				return loginControl;
			}
		}
	}
}
