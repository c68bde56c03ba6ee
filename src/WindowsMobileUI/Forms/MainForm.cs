/*
 * Hosts every page of the application in one form and drives start-up. OnLoad starts Boot on a new
 * thread, which runs the update/ORM step and then the language/active-user step, and passes both
 * results, or the exception's message, to BootFinished through Invoke. BootFinished either shows
 * the localized error and closes, or shows My cards and starts a sync: at once when either step
 * asks for a full sync, otherwise after a delay through a one-shot timer. ShowPage swaps pages
 * beneath the loading view and UpdateMenu rebuilds both soft keys after each swap. Static sync and
 * loading-view events are subscribed in the constructor and removed in OnClosed, and their
 * handlers re-call themselves through Invoke when raised off the UI thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using BrineLio;
using SolvaNor;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.Controller;
using Com.Talvivia.Localization;
using Com.Talvivia.Util;
using Resco.Controls.MessageBox;
using WindowsMobileUI.Controls;
using WindowsMobileUI.Forms;
using WindowsMobileUI.Style;

namespace WindowsMobileUI
{
    /// <summary>
    /// The application window. It boots the database behind a loading view, then shows one page
    /// at a time (My cards, Add card, Messages, Account, About), picked from the Menu soft key.
    /// The loading view goes over the pages while an account is signed in and synced, or when a
    /// screen asks for it through LoadingViewFullScreenController. Sync and sign-in events come
    /// from worker threads and are marshalled onto this form's thread.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// GetPageControl treats MyCards as its default branch, so any value it does not match gets
        /// the My cards page.
        /// </summary>
        private enum Page { MyCards, AddCard, Messages, Account, About }

        /// <summary>
        /// Carries Boot's results to the UI thread; a non-null errorKey means a step threw and the
        /// side-effect arguments may be null.
        /// </summary>
        private delegate void BootFinishedHandler(StartUpSideEffects startUpSideEffects, StartUpSideEffects languageSideEffects, string errorKey);
        private delegate void TextHandler(string text);
        private delegate void MessageHandler(bool result, string messageTitle, string messageDescription);

        private MainMenu menu;
        private MenuItem pageMenuItem;
        private MenuItem pagesMenuItem;

        private LoadingFullScreen loadingFullScreen;
        private MyCardsUserControl myCardsUserControl;
        private AddCardListUserControl addCardListUserControl;
        private InboxMessagesControl inboxMessagesControl;
        private AuthenticationControl authenticationControl;
        private PreferencesUserControl preferencesUserControl;
        private AboutUserControl aboutUserControl;

        /// <summary>
        /// The page now among the form's children; it is null until BootFinished shows the first
        /// page.
        /// </summary>
        private Control currentPageControl;
        /// <summary>
        /// Starts as MyCards, so the constructor's UpdateMenu builds the menu as for My cards
        /// before any page exists.
        /// </summary>
        private Page currentPage = Page.MyCards;
        /// <summary>
        /// Set while the loading view covers a sign-in or new account's first sync; while set, the
        /// download and finish events update and then close that view.
        /// </summary>
        private bool isAccountLoadingShown;
        /// <summary>
        /// Kept so OnClosed can dispose it; it fires once and its callback runs on a thread-pool
        /// thread.
        /// </summary>
        private System.Threading.Timer startSyncTimer;

        public MainForm()
        {
            InitializeComponent();
            this.BackColor = AppStyle.GetDimGreen();
            UpdateMenu();

            // The loading view is up before any page exists, and both soft keys stay off until
            // BootFinished hides it.
            ShowLoading(Localize.LocalizeString("com.talvivia.Loading.STRING"));

            // These events are static, so the subscriptions outlive nothing but this form's
            // OnClosed, where they are removed.
            SyncApplicationImplementation.SyncAppFinishedDownloadEvent += SyncAppFinishedDownload;
            SyncApplicationImplementation.SyncAppFinishedForSignInAccountEvent += SyncAppFinishedForSignInAccount;
            SyncApplicationImplementation.SyncAppFinishedWithMessageEvent += SyncAppFinishedWithMessage;
            // Other screens show or hide this form's loading view through these static events.
            LoadingViewFullScreenController.ShowLoadingScreenInMainView += ShowLoadingScreenInMainView;
            LoadingViewFullScreenController.StopLoadingScreenInMainView += StopLoadingScreenInMainView;
        }

        #region Start

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The form's handle exists by the time OnLoad runs, which Boot's Invoke needs.
            new Thread(Boot).Start();
        }

        /// <summary>
        /// Runs on its own thread so the loading view stays drawn while the database boots.
        /// </summary>
        private void Boot()
        {
            StartUpSideEffects startUpSideEffects = null;
            StartUpSideEffects languageSideEffects = null;
            string errorKey = null;
            try
            {
                // The second step takes the first step's full-sync flag, so the two calls must run
                // in this order.
                startUpSideEffects = StartUp.CheckUpdateAndBootOrm();
                languageSideEffects = StartUp.CheckULanguageAndBootActiveUser(startUpSideEffects.IsToRunFullSyncronization);
            }
            catch (Exception ex)
            {
                // The exception's message is used as a localization key by BootFinished.
                errorKey = ex.Message;
            }
            // Invoke blocks this thread until BootFinished has returned.
            this.Invoke(new BootFinishedHandler(BootFinished), new object[] { startUpSideEffects, languageSideEffects, errorKey });
        }

        private void BootFinished(StartUpSideEffects startUpSideEffects, StartUpSideEffects languageSideEffects, string errorKey)
        {
            if (errorKey != null)
            {
                // On an error the form closes without hiding the loading view or showing any page.
                MessageBoxEx.Show(Localize.LocalizeString(errorKey));
                this.Close();
                return;
            }

            HideLoading();
            ShowPage(Page.MyCards);

            // The first step's result wins when it asks for a full sync. Otherwise the language
            // step decides: first false and language true uses the language step's message, and
            // both false starts the delayed sync instead.
            StartUpSideEffects fullSync = startUpSideEffects.IsToRunFullSyncronization ? startUpSideEffects : languageSideEffects;
            if (fullSync.IsToRunFullSyncronization)
            {
                SyncApplicationImplementation.StartSyncAppObject(false, Localize.LocalizeString("com.talvivia.FullSyncMessage.Title.STRING"), fullSync.FullSyncronizationMessage, false);
            }
            else
            {
                // Due once after the constant's number of milliseconds; Timeout.Infinite as the
                // period stops it from repeating.
                startSyncTimer = new System.Threading.Timer(new TimerCallback(StartSyncTimerElapsed), null, GlobalApplicationConstants.TimeAppWaitsTillStartsAppSyncWhenLaunchInMiliSeconds, Timeout.Infinite);
            }
        }

        private void StartSyncTimerElapsed(object state)
        {
            SyncApplicationImplementation.StartSyncAppObject();
        }

        #endregion

        #region Pages

        private void ShowPage(Page page)
        {
            Cursor.Current = Cursors.WaitCursor;
            Control pageControl = GetPageControl(page);

            this.SuspendLayout();
            // The old page is removed, not disposed, so it can be reused. Showing the same page
            // again leaves it in place and only re-docks it.
            if (currentPageControl != null && currentPageControl != pageControl)
            {
                this.Controls.Remove(currentPageControl);
            }
            pageControl.Dock = DockStyle.Fill;
            if (!this.Controls.Contains(pageControl))
            {
                this.Controls.Add(pageControl);
            }
            // Keeps the page beneath the loading view, so a page changed while loading is shown
            // stays covered.
            pageControl.SendToBack();
            this.ResumeLayout(true);

            currentPage = page;
            currentPageControl = pageControl;
            // The menu depends on both currentPage and currentPageControl, so it is rebuilt only
            // after both are set.
            UpdateMenu();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Pages are made when first shown and kept; the My cards and Messages pages reload their
        /// lists each time they are shown. The Account page is the sign-up/log-in view while no
        /// user is logged in, else the preferences.
        /// </summary>
        private Control GetPageControl(Page page)
        {
            switch (page)
            {
                case Page.AddCard:
                    if (addCardListUserControl == null)
                    {
                        addCardListUserControl = new AddCardListUserControl();
                        addCardListUserControl.CardCreatedEvent += AddCardListUserControl_CardCreated;
                    }
                    return addCardListUserControl;
                case Page.Messages:
                    if (inboxMessagesControl == null)
                    {
                        inboxMessagesControl = new InboxMessagesControl();
                    }
                    inboxMessagesControl.Initialize();
                    return inboxMessagesControl;
                case Page.Account:
                    // The login check runs on every showing, so the Account page follows the
                    // session each time it is opened.
                    if (!Com.Talvivia.WebService.Util.IsUserLoggedIn())
                    {
                        if (authenticationControl == null)
                        {
                            authenticationControl = new AuthenticationControl();
                            authenticationControl.LoginSelected += AuthenticationControl_LoginSelected;
                            authenticationControl.UpdateLoadingScreenToSecondStep += UpdateLoadingScreenToSecondStep;
                        }
                        return authenticationControl;
                    }
                    if (preferencesUserControl == null)
                    {
                        preferencesUserControl = new PreferencesUserControl();
                        preferencesUserControl.ChangeUserSelected += PreferencesUserControl_ChangeUserSelected;
                    }
                    preferencesUserControl.ReloadView();
                    return preferencesUserControl;
                case Page.About:
                    if (aboutUserControl == null)
                    {
                        aboutUserControl = new AboutUserControl();
                    }
                    return aboutUserControl;
                default:
                    if (myCardsUserControl == null)
                    {
                        myCardsUserControl = new MyCardsUserControl();
                    }
                    myCardsUserControl.ReloadListDataContents();
                    return myCardsUserControl;
            }
        }

        /// <summary>
        /// Only pages already made are reloaded; a page not yet made loads its list when it is
        /// first shown.
        /// </summary>
        private void ReloadCardLists()
        {
            if (myCardsUserControl != null)
            {
                myCardsUserControl.ReloadListDataContents();
            }
            if (addCardListUserControl != null)
            {
                addCardListUserControl.ReloadListDataContents();
            }
        }

        #endregion

        #region Menu

        /// <summary>
        /// The left soft key holds what the current page offers (the catalogue's filters, the way
        /// back from log-in to sign-up); the right one lists the pages.
        /// </summary>
        private void UpdateMenu()
        {
            // The menu is rebuilt from scratch; pageMenuItem is reset so that EnableMenuItems
            // never touches a key no longer on the menu.
            menu.MenuItems.Clear();
            pageMenuItem = null;

            if (currentPage == Page.AddCard)
            {
                pageMenuItem = new MenuItem();
                pageMenuItem.Text = Localize.LocalizeString("com.talvivia.Options.STRING");
                pageMenuItem.MenuItems.Add(new MenuItem(Localize.LocalizeString("com.talvivia.Categories.Title.STRING"), new EventHandler(CategoriesMenuItem_Click)));
                pageMenuItem.MenuItems.Add(new MenuItem(Localize.LocalizeString("com.talvivia.Countries.Title.STRING"), new EventHandler(CountriesMenuItem_Click)));
            }
            else if (currentPage == Page.Account && currentPageControl == authenticationControl && !authenticationControl.IsRegisterControlSelected())
            {
                pageMenuItem = new MenuItem(Localize.LocalizeString("com.talvivia.Register.STRING"), new EventHandler(RegisterMenuItem_Click));
            }
            if (pageMenuItem != null)
            {
                // A rebuild under the visible loading view keeps the page key off.
                pageMenuItem.Enabled = loadingFullScreen == null || !loadingFullScreen.Visible;
                menu.MenuItems.Add(pageMenuItem);
            }

            pagesMenuItem = new MenuItem(Localize.LocalizeString("com.talvivia.Menu.STRING"));
            AddPageMenuItem(Page.MyCards, "com.talvivia.MyCards.Title.STRING");
            AddPageMenuItem(Page.AddCard, "com.talvivia.AddCard.Title.STRING");
            AddPageMenuItem(Page.Messages, "com.talvivia.Messages.Title.STRING");
            AddPageMenuItem(Page.Account, "com.talvivia.Account.Title.STRING");
            AddPageMenuItem(Page.About, "com.talvivia.About.Title.STRING");
            pagesMenuItem.MenuItems.Add(new MenuItem(Localize.LocalizeString("com.talvivia.Exit.STRING"), new EventHandler(ExitMenuItem_Click)));
            // The page list follows the same rule, so neither soft key is usable while loading is
            // shown.
            pagesMenuItem.Enabled = loadingFullScreen == null || !loadingFullScreen.Visible;
            menu.MenuItems.Add(pagesMenuItem);
        }

        private void AddPageMenuItem(Page page, string captionKey)
        {
            // The anonymous delegate captures page, so each item shows its own page.
            MenuItem item = new MenuItem(Localize.LocalizeString(captionKey), delegate(object sender, EventArgs e) { ShowPage(page); });
            item.Checked = page == currentPage;
            pagesMenuItem.MenuItems.Add(item);
        }

        private void CategoriesMenuItem_Click(object sender, EventArgs e)
        {
            using (CategoriesViewForm form = new CategoriesViewForm())
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    AddCardSearch.UpdateSelectedCategory(form.Category);
                    // The Options key exists only while the Add card page is current, and that
                    // page was created when it was shown, so the field is set here.
                    addCardListUserControl.ReloadListDataContents();
                }
            }
        }

        private void CountriesMenuItem_Click(object sender, EventArgs e)
        {
            using (CountriesViewForm form = new CountriesViewForm())
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    AddCardSearch.UpdateSelectedCountry(form.Country);
                    addCardListUserControl.ReloadListDataContents();
                }
            }
        }

        private void RegisterMenuItem_Click(object sender, EventArgs e)
        {
            // The menu is rebuilt at once; the Register key is dropped while
            // IsRegisterControlSelected returns true.
            authenticationControl.ChangeControlHandler(false);
            UpdateMenu();
        }

        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Loading view

        private void ShowLoading(string text)
        {
            // Created once and then only shown and hidden; it stays among the form's controls.
            if (loadingFullScreen == null)
            {
                loadingFullScreen = new LoadingFullScreen();
                loadingFullScreen.Dock = DockStyle.Fill;
                this.Controls.Add(loadingFullScreen);
            }
            loadingFullScreen.SetLoadingText(text);
            loadingFullScreen.Visible = true;
            // Puts the view over whichever page ShowPage added.
            loadingFullScreen.BringToFront();
            EnableMenuItems(false);
        }

        private void HideLoading()
        {
            if (loadingFullScreen != null)
            {
                loadingFullScreen.Visible = false;
            }
            EnableMenuItems(true);
        }

        /// <summary>Both soft keys, the page's own and the page list, are off under the loading view.</summary>
        private void EnableMenuItems(bool enabled)
        {
            // Either item may be null: pageMenuItem when the current page has no key of its own,
            // and pagesMenuItem before the first UpdateMenu.
            foreach (MenuItem item in new MenuItem[] { pageMenuItem, pagesMenuItem })
            {
                if (item != null)
                {
                    item.Enabled = enabled;
                }
            }
        }

        private void ShowLoadingScreenInMainView(string message)
        {
            if (this.InvokeRequired)
            {
                // Invoke rather than BeginInvoke, so the view is up before the raising thread goes
                // on.
                this.Invoke(new TextHandler(ShowLoadingScreenInMainView), new object[] { message });
                return;
            }
            ShowLoading(message);
        }

        private void StopLoadingScreenInMainView()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(StopLoadingScreenInMainView));
                return;
            }
            HideLoading();
        }

        #endregion

        #region Account and sync events

        /// <summary>
        /// AuthenticationControl raises this before it swaps to the log-in view, so the menu is
        /// updated once the swap is done.
        /// </summary>
        private void AuthenticationControl_LoginSelected(object sender, EventArgs e)
        {
            this.BeginInvoke(new MethodInvoker(UpdateMenu));
        }

        /// <summary>
        /// An account was made or signed in; its first sync is about to start.
        /// </summary>
        private void UpdateLoadingScreenToSecondStep()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(UpdateLoadingScreenToSecondStep));
                return;
            }
            // The flag is set before the view is shown, so the later sync events treat this view
            // as the account's.
            isAccountLoadingShown = true;
            ShowLoading(Localize.LocalizeString("com.talvivia.Loading.Sync.STRING"));
        }

        private void SyncAppFinishedDownload()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(SyncAppFinishedDownload));
                return;
            }
            // Without the flag, a download finishing in a background sync leaves the loading text
            // unchanged.
            if (isAccountLoadingShown)
            {
                loadingFullScreen.SetLoadingText(Localize.LocalizeString("com.talvivia.Loading.Saving.STRING"));
            }
        }

        private void SyncAppFinishedForSignInAccount(bool result)
        {
            // A null title means no message box is shown for a sign-in round.
            SyncAppFinishedWithMessage(result, null, null);
        }

        /// <summary>
        /// Ends the account's loading view (the Account page then shows the preferences) and shows
        /// the sync's message, if any. The card lists are reloaded, since these rounds do not raise
        /// SyncAppFinishedEvent.
        /// </summary>
        private void SyncAppFinishedWithMessage(bool result, string messageTitle, string messageDescription)
        {
            // Invoke on a disposed form throws, so an event arriving after disposal is dropped
            // here.
            if (this.IsDisposed)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new MessageHandler(SyncAppFinishedWithMessage), new object[] { result, messageTitle, messageDescription });
                return;
            }
            if (isAccountLoadingShown)
            {
                isAccountLoadingShown = false;
                HideLoading();
                if (currentPage == Page.Account)
                {
                    // Showing Account again re-runs GetPageControl's login check, which now
                    // returns the preferences instead of the authentication control.
                    ShowPage(Page.Account);
                }
            }
            ReloadCardLists();
            if (messageTitle != null)
            {
                // A title "Sync" and description "Done" appear as "Sync: Done".
                MessageBoxEx.Show(messageTitle + ": " + messageDescription);
            }
        }

        private void AddCardListUserControl_CardCreated()
        {
            // Showing My cards reloads its list.
            ShowPage(Page.MyCards);
        }

        private void PreferencesUserControl_ChangeUserSelected(object sender, EventArgs e)
        {
            LogOut();
        }

        /// <summary>
        /// Forgets the user: the cached user and the session header go, and the user's row is no
        /// longer marked active, so the next start is logged out too. The Account page then shows a
        /// new, empty sign-up form.
        /// </summary>
        private void LogOut()
        {
            User activeUser = User.GetActiveUser();
            if (activeUser != null)
            {
                activeUser.userActiveUser = false;
                // Writes the cleared flag to the database so the user is no longer marked active.
                SolvaNor.DataAccess.Util.GetSingletonDataBase().Update(activeUser);
            }
            User.ClearActiveUser();
            Com.Talvivia.WebService.Util.ResetHeader();
            AddCardSearch.ClearSelectedFiltersFromCache();
            if (authenticationControl != null)
            {
                // The next user gets an empty sign-up form.
                authenticationControl.LoginSelected -= AuthenticationControl_LoginSelected;
                authenticationControl.UpdateLoadingScreenToSecondStep -= UpdateLoadingScreenToSecondStep;
                authenticationControl.Dispose();
                // With the field null, the next Account showing builds a new authentication
                // control and subscribes to it again.
                authenticationControl = null;
            }

            // The user is now logged out, so this returns a new authentication control and removes
            // the preferences page from the form.
            ShowPage(Page.Account);
            // Reloads the card lists already made, now with no active user.
            ReloadCardLists();
        }

        #endregion

        #region Close

        protected override void OnClosed(EventArgs e)
        {
            if (startSyncTimer != null)
            {
                // Disposing the timer keeps a pending delayed sync start from firing after the
                // form has closed.
                startSyncTimer.Dispose();
                startSyncTimer = null;
            }
            SyncApplicationImplementation.SyncAppFinishedDownloadEvent -= SyncAppFinishedDownload;
            SyncApplicationImplementation.SyncAppFinishedForSignInAccountEvent -= SyncAppFinishedForSignInAccount;
            SyncApplicationImplementation.SyncAppFinishedWithMessageEvent -= SyncAppFinishedWithMessage;
            LoadingViewFullScreenController.ShowLoadingScreenInMainView -= ShowLoadingScreenInMainView;
            LoadingViewFullScreenController.StopLoadingScreenInMainView -= StopLoadingScreenInMainView;
            // The kept pages that are not shown are not among the form's controls, so closing
            // the form does not dispose them (the lists leave the sync event in Dispose).
            foreach (Control page in new Control[] { myCardsUserControl, addCardListUserControl, inboxMessagesControl, authenticationControl, preferencesUserControl, aboutUserControl })
            {
                // The current page is one of the form's children and is disposed together with the
                // form.
                if (page != null && page != currentPageControl)
                {
                    page.Dispose();
                }
            }

            // Downloaded images are persisted once the pages have been disposed, just before the
            // base close handling.
            ImageCacheManagerAbstract.PersistDownloadImages();
            base.OnClosed(e);
        }

        #endregion

        private void InitializeComponent()
        {
            this.menu = new MainMenu();
            this.SuspendLayout();
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Menu = this.menu;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "Talvivia";
            this.ResumeLayout(false);
        }
    }
}
