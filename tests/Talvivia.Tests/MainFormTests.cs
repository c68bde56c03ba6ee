/*
 * Each test builds a MainForm and uses Pump to wait until the loading screen hides and a page
 * appears. It reaches pages through the last soft-key menu, fills CustomTextBox fields and calls
 * private click handlers by reflection. A WinForms timer started in the constructor reads every
 * open MessageBoxForm into messages and closes it, so prompts never block and tests can assert on
 * their text. Dispose closes the form and clears the active user and the service header, so the
 * next test starts logged out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrineLio;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.Util;
using SolvaNor;
using WindowsMobileUI;
using WindowsMobileUI.Controls;
using Xunit;
using DataAccess = SolvaNor.DataAccess.Util;
using WebServiceUtil = Com.Talvivia.WebService.Util;

namespace Talvivia.Tests
{
    /// <summary>
    /// The main window's jobs, driven as a user would: soft-key menu, text boxes, buttons. Message
    /// boxes are read and closed as they open. Needs a display (xvfb-run).
    /// </summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Position of the account entry inside the last top-level menu.
        /// </summary>
        private const int AccountMenuIndex = 3;
        /// <summary>
        /// Text of each message box the timer closed, in order; Pump adds it to its timeout
        /// failure.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread whenever Pump calls
        /// Application.DoEvents or a modal box runs its own loop.
        /// </summary>
        private readonly Timer messageBoxCloser = new Timer();
        private MainForm form;

        public MainFormTests()
        {
            messageBoxCloser.Interval = 200;
            messageBoxCloser.Tick += delegate
            {
                // ToList takes a snapshot first, because Close changes Application.OpenForms while
                // the loop runs; the box type is matched by name only.
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    // The text is every private string field of the box joined with spaces, so
                    // tests match it with Contains rather than equality.
                    messages.Add(string.Join(" ", open.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                        .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(open))));
                    open.Close();
                }
            };
            messageBoxCloser.Start();
        }

        public void Dispose()
        {
            if (form != null)
                form.Close();
            messageBoxCloser.Dispose();
            // Clearing the user and header here keeps one test's login out of the next.
            LogOutOfServiceHeader();
        }

        [Fact]
        public void StartShowsLoadingThenMyCardsAndReusesTheDatabase()
        {
            ProgramFolder.ClearDataBase();
            StartMainForm();
            // The creation time is taken after the first start; the second start, after
            // ResetDataBase, must find the same time, so the file was not made again.
            DateTime created = File.GetCreationTimeUtc(DataAccess.GetDBFullPath());
            form.Close();

            DataAccess.ResetDataBase();
            StartMainForm();
            Assert.Equal(created, File.GetCreationTimeUtc(DataAccess.GetDBFullPath()));
        }

        [Fact]
        public void RegisterRefusesDifferentPasswordsThenCreatesTheAccountAndShowsPreferences()
        {
            StartLoggedOut();
            RegisterUserControl register = ShowAccountPage<AuthenticationControl>().RegisterControl;

            Fill(register, "emailTextBox", "reg@example.org", "passwordTextBox", "secret1", "repeatedPasswordTextBox", "secret2");
            Click(register, "CreateButton_Click");
            // Mismatched passwords raise a message box, which the timer has recorded by the time
            // Click returns.
            Assert.Contains(messages, m => m.Contains("The passwords do not match."));

            Fill(register, "repeatedPasswordTextBox", "secret1");
            Click(register, "CreateButton_Click");
            // Registration goes to the server, so the test waits until the preferences page is up
            // and loading is over.
            PreferencesUserControl preferences = WaitForPage<PreferencesUserControl>();
            Assert.Equal("reg@example.org", Field<Label>(preferences, "userContentLabel").Text);
            // A non-empty sync date shows that a sync ran after registration; on failure, the
            // recorded messages become the assert text.
            Assert.True(Field<Label>(preferences, "syncDateContentLabel").Text != "", string.Join(" | ", messages));
        }

        [Fact]
        public void ChangeUserLogsOutForGoodAndLogInChecksThePassword()
        {
            StartLoggedOut();
            RegisterUserControl register = ShowAccountPage<AuthenticationControl>().RegisterControl;
            Fill(register, "emailTextBox", "login@example.org", "passwordTextBox", "secret1", "repeatedPasswordTextBox", "secret1");
            Click(register, "CreateButton_Click");

            Click(WaitForPage<PreferencesUserControl>(), "changeUserButton_Click");
            AuthenticationControl authentication = WaitForPage<AuthenticationControl>();
            // The next user finds the sign-up form empty.
            Assert.NotSame(register, authentication.RegisterControl);
            // Each of the three boxes must hold neither the previous email nor its password.
            Assert.All(new[] { "emailTextBox", "passwordTextBox", "repeatedPasswordTextBox" },
                box => Assert.DoesNotContain(Field<CustomTextBox>(authentication.RegisterControl, box).TextBox.Text, new[] { "login@example.org", "secret1" }));
            Assert.False(WebServiceUtil.IsUserLoggedIn());
            // The active user is cleared and the database reset and rebooted, so an active user
            // found now could only come from storage.
            User.ClearActiveUser();
            DataAccess.ResetDataBase();
            StartUp.CheckUpdateAndBootOrm();
            Assert.Null(User.GetActiveUser());

            // Switches the page to LoginControl, the form filled below.
            authentication.ChangeControlHandler(true);
            Fill(authentication.LoginControl, "emailTextBox", "login@example.org", "passwordTextBox", "wrong1");
            Click(authentication.LoginControl, "LoginButton_Click");
            // The failed login reports through a message box, so waiting for one ensures the
            // attempt is over before checking the logged-out state.
            Pump(() => messages.Count > 0);
            Assert.False(WebServiceUtil.IsUserLoggedIn());

            Fill(authentication.LoginControl, "passwordTextBox", "secret1");
            Click(authentication.LoginControl, "LoginButton_Click");
            Assert.Equal("login@example.org", Field<Label>(WaitForPage<PreferencesUserControl>(), "userContentLabel").Text);
        }

        [Fact]
        public void MyCardsDoesNotListANewCardCancelledOnTheAddCardPage()
        {
            StartLoggedOut();
            GenericCardsListUserControl myCards = form.Controls.OfType<GenericCardsListUserControl>().Single();
            // Reads a private field of the My cards control by name.
            Func<string, object> list = name => typeof(GenericCardsListUserControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(myCards);
            ShowPage(1);

            // The add-card list stores the new card before its form opens; a search My cards
            // started meanwhile finds it. Cancel then removes it.
            Card card = AddCardImplementation.CreateNewCard(new CardViewDTO { carddefinitionabstractId = 1 });
            ((CustomTextBox)list("searchTextBox")).TextBox.Text = "blue";
            // Waits until the search shows exactly one row: the card stored before any form opens.
            Pump(() => ((GenericTableDataSourceImplementation)list("genericTableDataSourceImplementation")).RowsCount() == 1);
            Card.RemoveCard(card);

            // Back on My cards, the list must have dropped the removed card.
            ShowPage(0);
            Assert.Equal(0, ((GenericTableDataSourceImplementation)list("genericTableDataSourceImplementation")).RowsCount());
        }

        [Fact]
        public void OfflineModeWarnsIsKeptAndSyncsWhenSwitchedOff()
        {
            // Offline mode starts off, so checking the box below switches it on.
            new UserDefaults().SetBoolForKey(false, GlobalApplicationConstants.NSUserDefaultsKey_IsOfflineMode);
            StartLoggedOut();
            RegisterUserControl register = ShowAccountPage<AuthenticationControl>().RegisterControl;
            Fill(register, "emailTextBox", "offline@example.org", "passwordTextBox", "secret1", "repeatedPasswordTextBox", "secret1");
            Click(register, "CreateButton_Click");
            CheckBox offline = Field<CheckBox>(WaitForPage<PreferencesUserControl>(), "offlineModeCheckBox");

            // Setting CheckState runs the handler at once, so the warning and the userprefs.card
            // entry are checked without waiting.
            offline.CheckState = CheckState.Checked;
            Assert.Contains(messages, m => m.Contains("offline mode is on"));
            Assert.Contains("<key>OfflineMode</key><value>1</value>", File.ReadAllText(Path.Combine(ProgramFolder.Path, "userprefs.card")));

            // Any sync left from registration must end first, so the running flag below can only
            // come from switching offline mode off.
            Pump(() => !SyncApplicationImplementation.SyncIsRunning);
            offline.CheckState = CheckState.Unchecked;
            // The sync starts before the setter returns, so the flag is read without waiting.
            Assert.True(SyncApplicationImplementation.SyncIsRunning);
        }

        [Fact]
        public void AboutShowsItsPagesWithTheVersion()
        {
            // The first child's text holds the About pages, where both the version and the third
            // page's title must appear.
            string text = new AboutUserControl().Controls[0].Text;

            Assert.Contains("1.1.0", text);
            Assert.Contains(Com.Talvivia.Localization.Localize.LocalizeString("com.talvivia.About.ThirdPageFirstTitle.STRING"), text);
        }

        [Fact]
        public void APortugueseDeviceGetsThePortugueseStrings()
        {
            // currentCulture is a private static field; the device value is saved and put back in
            // finally, so later tests keep it.
            FieldInfo culture = typeof(Com.Talvivia.Localization.WMLocalize).GetField("currentCulture", BindingFlags.NonPublic | BindingFlags.Static);
            object deviceCulture = culture.GetValue(null);
            culture.SetValue(null, new System.Globalization.CultureInfo("pt-PT"));
            try
            {
                Assert.Equal("Cancelar", Com.Talvivia.Localization.Localize.LocalizeString("com.talvivia.Cancel.STRING"));
            }
            finally
            {
                culture.SetValue(null, deviceCulture);
            }
        }

        // ----------------------------------------------------------------------------------------

        private void StartLoggedOut()
        {
            // Touches StandInServerFixture.Server before the database is cleared; the ToString
            // result is unused.
            StandInServerFixture.Server.ToString();
            ProgramFolder.ClearDataBase();
            LogOutOfServiceHeader();
            StartMainForm();
        }

        private static void LogOutOfServiceHeader()
        {
            User.ClearActiveUser();
            WebServiceUtil.ResetHeader();
        }

        private void StartMainForm()
        {
            form = new MainForm();
            form.Show();
            // The loading screen must be visible right after Show; Pump then waits for My cards,
            // found by type name, with the loading screen hidden.
            Assert.True(form.Controls.OfType<LoadingFullScreen>().Single().Visible);
            Pump(() => form.Controls.Cast<Control>().Any(c => c.GetType().Name == "MyCardsUserControl")
                && !form.Controls.OfType<LoadingFullScreen>().Single().Visible);
        }

        private T ShowAccountPage<T>() where T : Control
        {
            ShowPage(AccountMenuIndex);
            return WaitForPage<T>();
        }

        private void ShowPage(int menuIndex)
        {
            // Pages are items of the last top-level menu; PerformClick runs the same handler a tap
            // would.
            form.Menu.MenuItems[form.Menu.MenuItems.Count - 1].MenuItems[menuIndex].PerformClick();
        }

        private T WaitForPage<T>() where T : Control
        {
            // A page counts only when no LoadingFullScreen is visible, and Single then requires
            // exactly one control of that type.
            Pump(() => form.Controls.OfType<T>().Any() && !form.Controls.OfType<LoadingFullScreen>().Any(l => l.Visible));
            return form.Controls.OfType<T>().Single();
        }

        private void Pump(Func<bool> until)
        {
            // DoEvents lets queued UI work and the box-closing timer run; after 30 s the assert
            // fails and shows every recorded message.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "timed out; messages: " + string.Join(" | ", messages));
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        private static void Fill(Control control, params string[] fieldsAndTexts)
        {
            // Arguments come in field-name and text pairs; an odd count reads past the end of the
            // array.
            for (int i = 0; i < fieldsAndTexts.Length; i += 2)
            {
                CustomTextBox box = Field<CustomTextBox>(control, fieldsAndTexts[i]);
                // The private HidePlaceHolder runs before the inner TextBox gets the text.
                box.GetType().GetMethod("HidePlaceHolder", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, null);
                box.TextBox.Text = fieldsAndTexts[i + 1];
            }
        }

        private static void Click(Control control, string handler)
        {
            // The handler gets the control as sender and EventArgs.Empty; an unknown name makes
            // GetMethod return null, and Invoke then throws NullReferenceException.
            control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { control, EventArgs.Empty });
        }

        private static T Field<T>(Control control, string name)
        {
            // A field of another type fails the cast with InvalidCastException.
            return (T)control.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        }
    }
}
