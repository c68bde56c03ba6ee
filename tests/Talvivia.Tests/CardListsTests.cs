/*
 * Drives the program's card list pages and its filter and add-card forms from xUnit tests,
 * reaching their private fields and handlers by reflection through Field and Invoke. Each test
 * starts with SyncTests.NewDevice, builds pages with List, puts them on the host form with Show,
 * acts through Search, Pick or OpenRow, and reads the shown rows back with Rows and Labels.
 * Results that arrive while the message loop runs are awaited with WaitFor or SyncPumping, which
 * pump this thread's messages for up to 30 seconds. The server comes from a static property of
 * StandInServerFixture, so a change to its Store can reach later tests; the test that adds a
 * catalogue entry removes it again in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.BusinessLogic.TableContent;
using Com.Talvivia.WebService;
using SolvaNor;
using StandIn;
using WindowsMobileUI.Controls;
using WindowsMobileUI.Forms;
using Xunit;

namespace Talvivia.Tests
{
    /// <summary>
    /// My cards, the catalogue, its filters and adding a card, through the list controls and forms
    /// shown on a form (needs a display: xvfb-run) with the data from the stand-in server.
    /// </summary>
    public class CardListsTests : IDisposable
    {
        /// <summary>
        /// Read from a static property on each new test instance, so the same Store can be seen by
        /// every test that gets the same object; the locks around Store edits below follow from
        /// that.
        /// </summary>
        private readonly StandInServer server = StandInServerFixture.Server;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own host form, and
        /// Dispose gets rid of it after the test.
        /// </summary>
        private readonly Form host = new Form();

        public void Dispose()
        {
            host.Dispose();
            // AddCardSearch is used through static calls, so a category or country picked in one
            // test would still be set when the next test starts without this.
            AddCardSearch.ClearSelectedFiltersFromCache();
        }

        [Fact]
        public void MyCardsListsTheUsersCardsInOrderAndNarrowsBySearch()
        {
            SyncTests.NewDevice();
            SyncTests.Register();
            SyncTests.AddCard(4, "4004");
            SyncTests.AddCard(1, "1001");
            Assert.True(SyncTests.Sync(SyncApplicationImplementation.StartSyncAppObject));

            // The page is found by name among the program's internal types and then shown on the
            // host, so its data is loaded after the sync above.
            GenericCardsListUserControl myCards = Show(List("MyCardsUserControl"));
            Assert.Equal(new[] { "Blue Market Club", "Green Pharmacy Plus" }, Labels(myCards));
            Assert.NotEqual(-1, Rows(myCards)[0].messageType1Icon);

            Search(myCards, "pharm");
            // Polled rather than asserted at once, because the list changes while the message loop
            // runs; WaitFor fails the test after 30 seconds.
            WaitFor(() => Labels(myCards).SequenceEqual(new[] { "Green Pharmacy Plus" }));
            Search(myCards, "zzz");
            WaitFor(() => Field<Label>(myCards, "noResultsLabel").Visible);
            Assert.Equal("No cards found.", Field<Label>(myCards, "noResultsLabel").Text);
        }

        [Fact]
        public void AddCardListsTheCountrysCatalogueCentredAndFindsByKeyword()
        {
            SyncTests.NewDevice();

            GenericCardsListUserControl addCard = Show(List("AddCardListUserControl"));
            Assert.Equal(new[] { "Blue Market Club", "Globe Miles", "Green Pharmacy Plus" }, Labels(addCard));
            // (48 - 16) / 2 is 16, the top offset that centres a height of 16 in a height of 48.
            Assert.Equal((48 - 16) / 2, Field<Resco.Controls.AdvancedList.TextCell>(addCard, "programNameTextCell").Location.Y);

            Search(addCard, "groceries");
            WaitFor(() => Labels(addCard).SequenceEqual(new[] { "Blue Market Club" }));
            Search(addCard, "qqq");
            WaitFor(() => Field<Label>(addCard, "noResultsLabel").Visible);
            Assert.Equal("No results found.", Field<Label>(addCard, "noResultsLabel").Text);
        }

        [Fact]
        public void CategoryAndCountryPicksNarrowTheCatalogueAndAllClearsTheCategory()
        {
            SyncTests.NewDevice();
            SyncTests.Register();
            GenericCardsListUserControl addCard = Show(List("AddCardListUserControl"));

            using (CategoriesViewForm categories = new CategoriesViewForm())
            {
                // Tapping Supermarkets makes that the form's Category, while the value returned is
                // row 0 of the list, which must be labelled All.
                Assert.Equal("All", ((Category)Pick(categories, "Supermarkets", 0)).Label);
                AddCardSearch.UpdateSelectedCategory(categories.Category);
            }
            addCard.ReloadListDataContents();
            Assert.Equal(new[] { "Blue Market Club", "Green Pharmacy Plus" }, Labels(addCard));

            using (CountriesViewForm countries = new CountriesViewForm())
            {
                // Row -1 makes Pick return null; only the form's Country is used afterwards.
                Pick(countries, "Spain", -1);
                AddCardSearch.UpdateSelectedCountry(countries.Country);
            }
            using (CategoriesViewForm categories = new CategoriesViewForm())
            {
                Pick(categories, "All", -1);
                // Picking All leaves Category null, and passing null clears the category filter,
                // so only the country narrows the list on reload.
                Assert.Null(categories.Category);
                AddCardSearch.UpdateSelectedCategory(categories.Category);
            }
            addCard.ReloadListDataContents();
            Assert.Equal(new[] { "Globe Miles", "Sol Fuel Card" }, Labels(addCard));

            Assert.True(User.GetActiveUserCountryChange());
            SyncPumping(SyncApplicationImplementation.StartSyncAppObject);
            // The country pick sets the user's country-change flag, and a finished sync round must
            // reset it.
            Assert.False(User.GetActiveUserCountryChange());
            AddCardSearch.ClearSelectedFiltersFromCache();
            // After the cache is cleared, the selected country is read again and must have id 3,
            // so the pick outlived the cache.
            Assert.Equal(3, AddCardSearch.GetSelectedCountry().countryId);
        }

        [Fact]
        public void AddingACardSavesItAndSyncsItWhileCancelLeavesNoCard()
        {
            SyncTests.NewDevice();
            SyncTests.Register();
            GenericCardsListUserControl addCard = Show(List("AddCardListUserControl"));
            GenericCardsListUserControl myCards = Show(List("MyCardsUserControl"));
            // The host hides when the list reports CardCreatedEvent.
            EventInfo cardCreated = addCard.GetType().GetEvent("CardCreatedEvent");
            // CreateDelegate binds Form.Hide to host as the handler; this only works if the
            // event's delegate takes no arguments, as Hide takes none, otherwise it throws
            // ArgumentException. host.Visible then shows whether the event was raised.
            cardCreated.AddEventHandler(addCard, Delegate.CreateDelegate(cardCreated.EventHandlerType, host, typeof(Form).GetMethod("Hide")));

            OpenRow(addCard, 1, form =>
            {
                Assert.True(Field<GenericCardViewUserControl>(form, "cardViewUserControl").InfoButton.Visible);
                Assert.Equal(new[] { "Card number", "Expiration date", "Name on card", "Member since", "Points" }, Details(form).Select(d => d.DetailName));
                // The handler has a sender and event-arguments signature, so a null sender and
                // EventArgs.Empty are passed as a button click would pass them.
                Invoke(form, "CancelEditionButton_Click", null, EventArgs.Empty);
            });
            // Cancel raises no CardCreatedEvent, so the host stays visible, and the user has no
            // card record.
            Assert.True(host.Visible);
            Assert.Empty(Card.GetAllCardRecordsFromUser(User.GetActiveUser().userId));

            OpenRow(addCard, 1, form =>
            {
                // Detail 0 is Card number, as the names asserted in the first dialog show.
                Details(form)[0].DetailValue = "3003";
                Invoke(form, "DoneEditionButtonAction");
            });
            Assert.False(host.Visible);
            // Waits until the user has a card record with a positive cardId and a barcode image.
            WaitFor(() => Card.GetAllCardRecordsFromUser(User.GetActiveUser().userId).Exists(c => c.cardId > 0 && c.cardBarCodeImage != null));
            WaitFor(() => Labels(myCards).SequenceEqual(new[] { "Globe Miles" }));
        }

        [Fact]
        public void ATrialCardIsListedThenAssociatedOnRegister()
        {
            SyncTests.NewDevice();
            Card trialCard = SyncTests.AddCard(2, "2002");
            // Disposing the first list also takes it off the host, so the list checked after
            // Register is a new one built from the data as it is then.
            using (GenericCardsListUserControl trial = Show(List("MyCardsUserControl")))
                Assert.Equal(new[] { "Sol Fuel Card" }, Labels(trial));

            SyncTests.Register();

            Card card = Assert.Single(Card.GetAllCardRecordsFromUser(User.GetActiveUser().userId));
            // Registering leaves one card for the user, with a cardId other than the trial card's;
            // the new list's row must point at that card.
            Assert.NotEqual(trialCard.cardId, card.cardId);
            Assert.Equal(card.cardId, ((CardViewDTO)Rows(Show(List("MyCardsUserControl")))[0].ExtraInfo).cardId);
        }

        [Fact]
        public void ABackgroundSyncReloadsTheListsWithDefinitionsAddedAndCardsRemovedOnTheServer()
        {
            SyncTests.NewDevice();
            SyncTests.Register();
            Card card = SyncTests.AddCard(1, "1111");
            Assert.True(SyncTests.Sync(SyncApplicationImplementation.StartSyncAppObject));
            GenericCardsListUserControl addCard = Show(List("AddCardListUserControl"));
            GenericCardsListUserControl myCards = Show(List("MyCardsUserControl"));
            Assert.Single(Labels(myCards));
            syncCardDefinition added = new syncCardDefinition { id = 90, programName = "Aqua Pool Pass", countryId = 2, ranking = 1, keywords = "", imageUrl = server.Store.Catalogue.CardDefinitions[0].imageUrl, categories = new long?[] { 4 }, fieldDefinitionId = new long?[] { 1 } };
            // The Store is locked while the catalogue and cards are changed, so the edit does not
            // interleave with other code locking the same object.
            lock (server.Store)
            {
                server.Store.Catalogue.CardDefinitions = server.Store.Catalogue.CardDefinitions.Concat(new[] { added }).ToArray();
                server.Store.Cards.RemoveAll(c => c.UserId == User.GetActiveUser().userId);
            }
            try
            {
                SyncPumping(SyncApplicationImplementation.StartSyncAppObject);
            }
            finally
            {
                // Runs even when the sync fails, so the added definition does not stay in the
                // shared catalogue for later tests.
                lock (server.Store)
                    server.Store.Catalogue.CardDefinitions = server.Store.Catalogue.CardDefinitions.Where(d => d != added).ToArray();
            }

            // Both pages were shown before the sync, so these rows show that the sync itself
            // reloaded them.
            Assert.Contains("Aqua Pool Pass", Labels(addCard));
            Assert.Empty(Labels(myCards));

            // A removal list from the server that starts with a null still removes the ids after it.
            Assert.True(SyncCardDefinitionsImplementation.SyncLocalDBCardDefinitionTable(new cardDefinitionSync { removeCardDefinition = new long?[] { null, 90 } }));
            Assert.Null(CardDefinition.GetCardDefinitionById(90));
            Assert.True(SyncFieldDefinitionsImplementation.SyncLocalDBFieldDefinitionTable(new fieldDefinitionSync { removeFieldDefinition = new long?[] { null, 4 } }));
            Assert.DoesNotContain(4L, FieldDefinition.GetAllFieldDefinitionRecordsIDs());
        }

        /// <summary>The list pages are internal classes of the program.</summary>
        private static GenericCardsListUserControl List(string name)
        {
            // Passing true lets CreateInstance use a non-public parameterless constructor; a name
            // with no matching type makes GetType return null and CreateInstance throw.
            return (GenericCardsListUserControl)Activator.CreateInstance(typeof(GenericCardsListUserControl).Assembly.GetType("WindowsMobileUI.Controls." + name), true);
        }

        private T Show<T>(T control) where T : Control
        {
            // Every control shown in one test goes on the same host, so several pages can stay
            // loaded together.
            host.Controls.Add(control);
            host.Show();
            // Handles the messages queued by showing the form before the test reads the control.
            Application.DoEvents();
            return control;
        }

        private static void Search(GenericCardsListUserControl list, string text)
        {
            // Sets the inner TextBox's Text, which raises TextChanged as typing would.
            Field<CustomTextBox>(list, "searchTextBox").TextBox.Text = text;
        }

        private static List<GenericTableEntity> Rows(GenericCardsListUserControl list)
        {
            return Field<GenericTableDataSourceImplementation>(list, "genericTableDataSourceImplementation").FilteredEntities;
        }

        private static string[] Labels(GenericCardsListUserControl list)
        {
            return Rows(list).Select(r => r.Label).ToArray();
        }

        /// <summary>Picks the row with that label as a tap would; returns row 0 when asked (-1: none).</summary>
        private static object Pick<T>(GenericFiltersViewForm<T> form, string label, int row)
        {
            List<T> rows = Field<List<T>>(Field<GenericFiltersUserControl<T>>(form, "filtersUserControl"), "sourceList");
            // FindIndex gives -1 for a label that is not there, and rows[-1] then throws
            // ArgumentOutOfRangeException.
            int index = rows.FindIndex(r => (string)r.GetType().GetProperty("Label").GetValue(r) == label);
            // The handler gets the row and its index, as the filter list's click event passes
            // them.
            Invoke(form, "FiltersUserControl_FilterClickedEvent", rows[index], index);
            // Row is read after the click, so the value reflects the list as it is after the pick.
            return row < 0 ? null : (object)rows[row];
        }

        /// <summary>Taps a catalogue row; act runs on the add-card form once its dialog is up.</summary>
        private static void OpenRow(GenericCardsListUserControl list, int row, Action<AddCardViewForm> act)
        {
            Exception failure = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // Ticks keep coming while RowSelected waits in the dialog's own message loop,
                // which lets act run on the open form.
                timer.Tick += delegate
                {
                    AddCardViewForm form = Application.OpenForms.OfType<AddCardViewForm>().FirstOrDefault(f => f.Visible);
                    if (form == null)
                        return;
                    timer.Stop();
                    try { act(form); }
                    catch (Exception e) { failure = e; form.Close(); }
                };
                timer.Start();
                Invoke(list, "RowSelected", (CardViewDTO)Rows(list)[row].ExtraInfo);
            }
            if (failure != null)
                throw failure;
        }

        private static List<CardDetail> Details(AddCardViewForm form)
        {
            return Field<CardFieldDetailsImplementation>(Field<GenericCardViewUserControl>(form, "cardViewUserControl"), "cardFieldDetailsImplementation").Details;
        }

        /// <summary>Runs start and pumps this thread's messages until its sync round ends, as the UI thread does.</summary>
        private static void SyncPumping(Action start)
        {
            // Stays null until SyncAppFinishedEvent passes its success flag as the first argument.
            bool? result = null;
            SyncApplicationImplementation.SyncAppFinishedEventHandler finished = (r, ids, a, b, c, d) => result = r;
            SyncApplicationImplementation.SyncAppFinishedEvent += finished;
            try
            {
                start();
                // Waits for both the event and SyncIsRunning turning false, so the next step does
                // not start while a round is still running.
                WaitFor(() => result.HasValue && !SyncApplicationImplementation.SyncIsRunning);
            }
            finally
            {
                // Unsubscribed in finally so the handler does not stay on the static event and set
                // result during later tests.
                SyncApplicationImplementation.SyncAppFinishedEvent -= finished;
            }
            // Reached only once WaitFor has returned, so result has a value here.
            Assert.True(result.Value);
        }

        private static void WaitFor(Func<bool> condition)
        {
            // For example, a condition that is true at once returns after one DoEvents and no
            // sleep; otherwise the loop pumps and sleeps 20 ms per pass, about 1500 passes before
            // it fails.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // One more pass handles the messages raised by the change that made the condition
            // true.
            Application.DoEvents();
        }

        private static T Field<T>(object owner, string name)
        {
            // Walks up the base types because GetField with these flags does not return private
            // fields declared on a base class.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        private static void Invoke(object owner, string method, params object[] args)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                // DeclaredOnly looks at one type's own methods per step, so a method on the most
                // derived type is found first.
                MethodInfo info = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    // An exception thrown by the called method comes out wrapped in
                    // TargetInvocationException.
                    info.Invoke(owner, args);
                    return;
                }
            }
            throw new MissingMethodException(method);
        }
    }
}
