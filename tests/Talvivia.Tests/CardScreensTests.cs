using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.Localization;
using SolvaNor;
using StandIn;
using WindowsMobileUI.Controls;
using WindowsMobileUI.Forms;
using Xunit;

namespace Talvivia.Tests
{
    /// <summary>
    /// A card's own screens (CardViewForm and the views it opens), driven through their menus
    /// against the stand-in server. Dialogs are read and answered as they open: message boxes
    /// are closed, choice lists get their last choice ("Yes"). Needs a display (xvfb-run).
    /// </summary>
    public class CardScreensTests : IDisposable
    {
        private readonly StandInServer server = StandInServerFixture.Server;
        /// <summary>
        /// Texts of every dialog the timer has answered, in order; tests assert on their count and
        /// content, and Pump prints them on a timeout.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread, including inside the message loop
        /// of a dialog opened with ShowDialog; that is how it reaches dialogs that block the test's
        /// call.
        /// </summary>
        private readonly Timer dialogAnswerer = new Timer();
        /// <summary>
        /// Forms made by Open, disposed in Dispose.
        /// </summary>
        private readonly List<Form> opened = new List<Form>();
        /// <summary>
        /// Called for modal dialogs the timer does not recognize; the default does nothing, so such
        /// a dialog stays open unless a test sets a handler.
        /// </summary>
        private Action<Form> onOtherDialog = delegate { };

        public CardScreensTests()
        {
            dialogAnswerer.Interval = 100;
            dialogAnswerer.Tick += delegate
            {
                // ToList copies the modal forms first, since closing one changes
                // Application.OpenForms while it is being walked.
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    if (open.GetType().Name == "MessageBoxForm")
                    {
                        // The box's text is read from all of its non-public string fields joined
                        // with spaces, so the tests check messages with Contains rather than
                        // equality.
                        messages.Add(string.Join(" ", open.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                            .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(open))));
                        open.Close();
                    }
                    else if (open.GetType() == typeof(Form) && open.Controls.OfType<Label>().Any())
                    {
                        // Single throws inside the tick unless the dialog carries exactly one
                        // Label; the last button is then clicked.
                        messages.Add(open.Controls.OfType<Label>().Single().Text);
                        open.Controls.OfType<Button>().Last().PerformClick();
                    }
                    else
                    {
                        onOtherDialog(open);
                    }
                }
            };
            dialogAnswerer.Start();
        }

        public void Dispose()
        {
            // Only forms made by Open are disposed here; the editors' host forms in Edit are
            // disposed by its using block.
            foreach (Form form in opened)
                form.Dispose();
            dialogAnswerer.Dispose();
        }

        [Fact]
        public void OpenCardShowsItsImagesFieldsAndOptions()
        {
            // Definition 1 with a twelve-digit number, which must appear as one of the shown
            // detail values.
            Card card = SyncedCard(1, "123456789012");
            CardViewForm form = Open(card);

            // The options menu is waited for rather than read right after Open, and it must hold
            // five entries before their order is compared.
            Pump(() => Options(form).Count == 5);
            // Menu texts are the localized strings lower-cased, the same form OptionItem looks
            // for.
            Assert.Equal(new[] { "com.talvivia.Messages.Title.STRING", "com.talvivia.Edit.STRING", "com.talvivia.Card.RemoveCard.Icon.Title.STRING",
                "com.talvivia.Card.ExtraInfo.STRING", "com.talvivia.Card.ZoomBarcode.Title.STRING" }.Select(k => Localize.LocalizeString(k).ToLower()), Options(form));
            Assert.NotNull(View(form).GetBarcodeDBImage());
            Assert.Contains(Details(form), d => d.DetailValue == "123456789012");
        }

        [Fact]
        public void EditedFieldIsSavedAndSyncedAndCancelRestoresTheNumber()
        {
            Card card = SyncedCard(1, "4001");
            CardViewForm form = Open(card);

            OptionItem(form, "com.talvivia.Edit.STRING").PerformClick();
            // The name field's editor gets "Ana Lima" and EditField taps Done; the next click on
            // item 1 saves, and SyncShown waits for the sync that click starts.
            EditField(form, "Name on card", editor => Field<CustomTextBox>(editor, "fieldContentTextBox").Text = "Ana Lima");
            SyncShown(() => form.Menu.MenuItems[1].PerformClick());
            // The name may be stored among card fields or user fields on the server, so both are
            // searched.
            lock (server.Store)
                Assert.Contains(server.Store.Cards.SelectMany(c => c.Fields).Concat(server.Store.Users.SelectMany(u => u.Fields)), f => f.content == "Ana Lima");

            OptionItem(form, "com.talvivia.Edit.STRING").PerformClick();
            EditField(form, Localize.LocalizeString("com.talvivia.CardNumber.STRING"), editor => Field<CustomTextBox>(editor, "fieldContentTextBox").Text = "999");
            // MenuItems[0] in edit mode cancels, so the typed 999 must not replace the stored
            // 4001.
            form.Menu.MenuItems[0].PerformClick();
            Assert.Equal("4001", View(form).CurrentCard.cardNumber);
        }

        [Fact]
        public void ReadOnlyCardRefusesEdit()
        {
            Card card = SyncedCard(1, "4002");
            // Marked read-only in the local database with UpdateCard before the form opens.
            card.cardReadOnly = true;
            Card.UpdateCard(card, false);
            CardViewForm form = Open(card);

            OptionItem(form, "com.talvivia.Edit.STRING").PerformClick();
            // The refusal arrives as a message box, which the timer closes and records.
            Pump(() => messages.Count > 0);
            Assert.Contains(Localize.LocalizeString("com.talvivia.Card.Edit.PermissionDenied.String"), messages[0]);
        }

        [Fact]
        public void EachEditorStoresItsValue()
        {
            Card card = SyncedCard(1, "4003");
            // Details are built straight from the card and definition 1, without a form; a BOOLEAN
            // detail with id 90 and content "false" is added for the check box editor.
            List<CardDetail> details = CardViewImplementation.CreateCardDetails(card, CardDefinition.GetCardDefinitionById(1), false);
            FieldContent answer = new FieldContent { fieldcontentContentString = "false" };
            details.Add(new CardDetail(new FieldDefinition(90, "Newsletter", FieldDefinition.FieldTypes.BOOLEAN, null), answer, card));

            Assert.Equal("12", Edit(details, "Name on card", e => Field<CustomTextBox>(e, "fieldContentTextBox").Text = "12"));
            // The date field's calendar opens on a tap; its Today button picks the date. The device
            // writes dates with "." here.
            onOtherDialog = calendar => calendar.Controls.OfType<Button>().Single().PerformClick();
            // The culture is switched to de-DE for the date editor and restored in finally, so the
            // switch cannot reach code run later on this thread.
            CultureInfo deviceCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Whatever the culture, the shown value must be today in MM/dd/yyyy with invariant
                // formatting; OnClick is protected on Control, so reflection invokes it to open
                // the calendar.
                Assert.Equal(DateTime.Today.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture), Edit(details, Localize.LocalizeString("com.talvivia.ExpirationDate.STRING"),
                    e => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(Field<Resco.Controls.OutlookControls.TouchDateTimePicker>(e, "fieldContentTouchDateTimePicker"), new object[] { EventArgs.Empty })));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = deviceCulture;
            }
            Assert.Equal(DateTime.Today, card.cardExpirationDate);
            // Reset so later dialogs in this test are no longer clicked.
            onOtherDialog = delegate { };
            Assert.Equal("true", Edit(details, "Newsletter", e => Field<CheckBox>(e, "fieldContentCheckBox").Checked = true));
            // Selecting index 1 of the combo box must store "Porto".
            Assert.Equal("Porto", Edit(details, "Favourite store", e => Field<ComboBox>(e, "fieldContentComboBox").SelectedIndex = 1));
            // Checking boxes 0 and 2 stores their option names joined by ", ".
            Assert.Equal("Food, Home", Edit(details, "Interests", e =>
            {
                Field<List<CheckBox>>(e, "optionsEnumMultipleCheckBoxs")[0].Checked = true;
                Field<List<CheckBox>>(e, "optionsEnumMultipleCheckBoxs")[2].Checked = true;
            }));
            // Reopened, a chosen "Wine tours" checks only its own box.
            FieldDefinition tours = new FieldDefinition(91, "Tours", FieldDefinition.FieldTypes.ENUM_MULTIPLE, new[] { "Wine", "Wine tours" });
            // The stored content is the option's index as text, here "1".
            FieldContent chosen = new FieldContent { fieldcontentContentString = Array.IndexOf(tours.GetOptions(), "Wine tours").ToString() };
            Assert.Equal(new[] { false, true }, Field<List<CheckBox>>(new EditCardFieldUserControl(new CardDetail(tours, chosen, card)), "optionsEnumMultipleCheckBoxs").Select(b => b.Checked));
        }

        [Fact]
        public void ACardShownAgainInItsViewRaisesEachTapOnce()
        {
            Card card = SyncedCard(1, "4010");
            CardViewForm form = Open(card);
            // InitializeCardUI is called a second time on the card already shown; one tap
            // afterwards must still raise CardFieldClickedEvent exactly once.
            View(form).InitializeCardUI(card);
            int taps = 0;
            View(form).CardFieldClickedEvent += detail => taps++;

            OptionItem(form, "com.talvivia.Edit.STRING").PerformClick();
            Resco.Controls.AdvancedList.AdvancedList list = Field<Resco.Controls.AdvancedList.AdvancedList>(View(form), "cardFieldsAdvancedList");
            // SelectRow is non-public, so the tap on the first data row is simulated through
            // reflection.
            typeof(Resco.Controls.AdvancedList.AdvancedList).GetMethod("SelectRow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { list.DataRows[0] });

            Assert.Equal(1, taps);
        }

        [Fact]
        public void ACardRemovedOnTheServerStaysShownAndEditableAfterASync()
        {
            Card card = SyncedCard(1, "4011");
            CardViewForm form = Open(card);
            // The server copy is removed directly in the Store while the form still shows the
            // card.
            lock (server.Store)
                server.Store.Cards.RemoveAll(c => c.Id == card.cardId);

            SyncShown(SyncApplicationImplementation.StartSyncAppObject);
            OptionItem(form, "com.talvivia.Edit.STRING").PerformClick();
            // Edit mode is entered and left with Cancel; the card must still be shown with its
            // number.
            form.Menu.MenuItems[0].PerformClick();

            Assert.Equal("4011", View(form).CurrentCard.cardNumber);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void DetachOptionSetsTheCardsDetachCode(int option)
        {
            // Definition 4, plus a name already stored as user content "Ana" with id -900 for the
            // active user; after the name is changed to "Bea" and Done is tapped, a
            // DetachOptionsUserControl must appear.
            Card card = SyncedCard(4, "4004");
            FieldContent.UpdateFieldContent(new FieldContent { fieldcontentId = -900, fieldcontentFieldDefinitionId = FieldDefinition.nameFieldDefinitionId, fieldcontentUserId = User.GetActiveUser().Id, fieldcontentContentString = "Ana" });
            CardViewForm form = Open(card);

            OptionItem(form, "com.talvivia.Edit.STRING").PerformClick();
            EditField(form, "Name on card", e => Field<CustomTextBox>(e, "fieldContentTextBox").Text = "Bea");
            form.Menu.MenuItems[1].PerformClick();
            DetachOptionsUserControl detach = form.Controls.OfType<DetachOptionsUserControl>().Single();
            // A tap on the option's row (rows are 56 px high).
            Control options = Field<Control>(detach, "optionsAdvancedList");
            // y = option * 56 + 28 hits the middle of a row; option 2 gives 140. Down and up are
            // both raised, inside SyncShown, because the test waits for a sync to finish after the
            // pick.
            MouseEventArgs tap = new MouseEventArgs(MouseButtons.Left, 1, 20, option * 56 + 28, 0);
            SyncShown(() =>
            {
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(options, new object[] { tap });
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(options, new object[] { tap });
            });

            // The stored cardDetachType must equal the index of the row tapped.
            Assert.Equal(option, Card.GetCardById(card.cardId).cardDetachType);
        }

        [Fact]
        public void SharedCardIsRemovedWithItsSharesAfterBothQuestions()
        {
            Card card = SyncedCard(1, "4005");
            lock (server.Store)
                server.Store.Shares.Add(new ServerShare { Id = server.Store.NextId(), CardId = card.cardId, Email = "friend@example.org" });
            CardViewForm form = Open(card);

            OptionItem(form, "com.talvivia.Card.RemoveCard.Icon.Title.STRING").PerformClick();
            // Removal has finished when the form reports CARD_DELETED; the timer answers and
            // records each dialog shown on the way, and exactly three are expected.
            Pump(() => form.FormResult == CardViewForm.Action.CARD_DELETED);

            Assert.Equal(3, messages.Count);
            Assert.Null(Card.GetCardById(card.cardId));
            lock (server.Store)
                Assert.False(server.Store.Cards.Exists(c => c.Id == card.cardId) || server.Store.Shares.Exists(s => s.CardId == card.cardId));
        }

        [Fact]
        public void MoreInfoShowsRowsAndAContentOnlyRow()
        {
            // The more-info form is built from the abstract of definition 4 after a card of it has
            // been synced.
            CardMoreInfoViewForm info = new CardMoreInfoViewForm(SyncedCardDefinition(4));

            string text = Field<TextBox>(Field<CardMoreInfoViewUserControl>(info, "cardMoreInfoViewUserControl"), "moreInfoText").Text;
            // Newlines are normalized to \r\n before comparing; the expected text has a labelled
            // Merchant row and a row with content only, each followed by a blank line.
            Assert.Equal(Localize.LocalizeString("com.talvivia.Merchant.STRING") + ":\r\nGreen Pharmacy\r\n\r\nAsk at the counter\r\n\r\n", text.Replace(Environment.NewLine, "\r\n"));
        }

        [Fact]
        public void ZoomShowsTheBarcodeUntilTapped()
        {
            CardViewForm form = Open(SyncedCard(1, "4006"));
            Pump(() => Options(form).Count == 5);
            FullScreenImageViewForm zoom = null;
            // The zoom view opens as a modal dialog; the handler keeps it and invokes its private
            // click handler, the tap that closes it.
            onOtherDialog = open =>
            {
                zoom = (FullScreenImageViewForm)open;
                FullScreenImageViewUserControl image = Field<FullScreenImageViewUserControl>(zoom, "fullScreenImageViewUserControl");
                image.GetType().GetMethod("FullScreenImageViewUserControl_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(image, new object[] { image, EventArgs.Empty });
            };

            OptionItem(form, "com.talvivia.Card.ZoomBarcode.Title.STRING").PerformClick();
            Assert.NotNull(zoom);
            // After the tap the form must be disposed, not only hidden.
            Assert.True(zoom.IsDisposed);
        }

        [Fact]
        public void RemovingTheCardsLastMessageRemovesTheMessagesEntry()
        {
            Card card = SyncedCard(1, "4007");
            CardViewForm form = Open(card);
            // While the messages screen is open, every local message of the card is deleted and
            // the list's private MessageRemoved is invoked; the screen is then closed.
            onOtherDialog = open =>
            {
                foreach (SolvaNor.Message message in SolvaNor.Message.GetMessagesByCard(card.cardId))
                    SolvaNor.Message.DeleteMessage(message.messageId);
                CardMessagesControl list = Field<CardMessagesControl>(open, "cardMessagesControl");
                list.GetType().GetMethod("MessageRemoved", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, null);
                open.Close();
            };

            OptionItem(form, "com.talvivia.Messages.Title.STRING").PerformClick();
            // With no messages left, the Messages entry must be gone from the options menu.
            Assert.DoesNotContain(Localize.LocalizeString("com.talvivia.Messages.Title.STRING").ToLower(), Options(form));
        }

        [Fact]
        public void SyncFinishingDuringAnEditLeavesItReloadsAndFollowsTheNewId()
        {
            // Unlike SyncedCard, the card is added but not synced before the form opens.
            SyncTests.NewDevice();
            SyncTests.Register();
            Card card = SyncTests.AddCard(1, "4008");
            CardViewForm form = Open(card);
            OptionItem(form, "com.talvivia.Edit.STRING").PerformClick();
            // Passing false leaves the editor open, so the sync below finishes during the edit.
            EditField(form, "Name on card", e => { }, false);

            SyncShown(SyncApplicationImplementation.StartSyncAppObject);
            // The sync ends the edit with a dialog, which the timer records.
            Pump(() => messages.Count > 0);

            Assert.Contains(Localize.LocalizeString("com.talvivia.Card.Edit.MessageAfterFinishSynchronization.STRING"), messages[0]);
            // The view now shows a card with an id above zero and the same number, and the card
            // view is back among the form's controls.
            Assert.True(View(form).CurrentCard.cardId > 0);
            Assert.Equal("4008", View(form).CurrentCard.cardNumber);
            Assert.Contains(View(form), form.Controls.Cast<Control>());
        }

        // ----------------------------------------------------------------------------------------

        /// <summary>A registered user on a new device holding one synced card of that definition.</summary>
        private static Card SyncedCard(long cardDefinitionId, string number)
        {
            // A new device and registered user on each call; Single needs the number to be unique
            // among that user's cards.
            SyncTests.NewDevice();
            SyncTests.Register();
            SyncTests.AddCard(cardDefinitionId, number);
            Assert.True(SyncTests.Sync(SyncApplicationImplementation.StartSyncAppObject));
            return Card.GetAllCardRecordsFromUser(User.GetActiveUser().userId).Single(c => c.cardNumber == number);
        }

        private static CardDefinitionAbstract SyncedCardDefinition(long id)
        {
            // Only the card's definition is used, so the number is arbitrary.
            Card card = SyncedCard(id, "5000");
            return card.GetCardDefinitionAbstract();
        }

        private CardViewForm Open(Card card)
        {
            // Show and one DoEvents let the form lay out and handle its first queued messages
            // before the test clicks anything.
            CardViewForm form = new CardViewForm(card);
            opened.Add(form);
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static GenericCardViewUserControl View(Form form)
        {
            return Field<GenericCardViewUserControl>(form, "cardViewUserControl");
        }

        private static List<CardDetail> Details(Form form)
        {
            return Field<CardFieldDetailsImplementation>(View(form), "cardFieldDetailsImplementation").Details;
        }

        private static List<string> Options(Form form)
        {
            // Menu item 1 holds the options as a submenu; in edit mode the tests click the same
            // item to finish or save.
            return form.Menu.MenuItems[1].MenuItems.Cast<MenuItem>().Select(m => m.Text).ToList();
        }

        private static MenuItem OptionItem(Form form, string key)
        {
            // Throws unless exactly one option matches the lower-cased localized text.
            return form.Menu.MenuItems[1].MenuItems.Cast<MenuItem>().Single(m => m.Text == Localize.LocalizeString(key).ToLower());
        }

        /// <summary>Taps the field's row in edit mode, changes its editor and (by default) taps Done.</summary>
        private static void EditField(Form form, string name, Action<EditCardFieldUserControl> change, bool done = true)
        {
            // The private row-click handler of GenericCardViewForm is invoked on the form, so the
            // form must be a GenericCardViewForm; the detail is matched by DetailName, which must
            // be unique.
            typeof(GenericCardViewForm).GetMethod("CardViewUserControl_CardFieldClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { Details(form).Single(d => d.DetailName == name) });
            // The click must have placed exactly one EditCardFieldUserControl on the form.
            change(form.Controls.OfType<EditCardFieldUserControl>().Single());
            if (done)
                form.Menu.MenuItems[1].PerformClick();
        }

        /// <summary>Opens the editor of one detail on a form, changes it and saves it; returns the shown value.</summary>
        private static string Edit(List<CardDetail> details, string name, Action<EditCardFieldUserControl> change)
        {
            CardDetail detail = details.Single(d => d.DetailName == name);
            using (Form host = new Form())
            {
                // The editor is hosted in a shown throwaway Form so its controls are created; the
                // result is read from the detail after the host is disposed.
                EditCardFieldUserControl editor = new EditCardFieldUserControl(detail);
                host.Controls.Add(editor);
                host.Show();
                change(editor);
                editor.SaveNewFieldContentValue();
            }
            return detail.DetailValue;
        }

        /// <summary>Runs start and pumps the screens' queue until the sync round it sets off has finished.</summary>
        private void SyncShown(Action start)
        {
            bool? outcome = null;
            // The handler is attached before start runs, so a round that finishes at once is still
            // seen.
            SyncApplicationImplementation.SyncAppFinishedEventHandler finished = (result, ids, a, b, c, d) => outcome = result;
            SyncApplicationImplementation.SyncAppFinishedEvent += finished;
            try
            {
                start();
                // Waits for both the event and SyncIsRunning to turn false, so the next step never
                // overlaps a running sync.
                Pump(() => outcome != null && !SyncApplicationImplementation.SyncIsRunning);
            }
            finally
            {
                // Removed in finally so a failed wait leaves no handler on the static event for
                // later tests.
                SyncApplicationImplementation.SyncAppFinishedEvent -= finished;
            }
            // The round must report success; a timeout has already failed the test inside Pump.
            Assert.True(outcome.Value);
        }

        private void Pump(Func<bool> until)
        {
            // A 30-second limit; each round handles queued messages, which also lets the dialog
            // timer tick, then sleeps 20 ms.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "timed out; messages: " + string.Join(" | ", messages));
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        private static T Field<T>(object owner, string name)
        {
            // Walks up the base types because GetField does not return private fields declared on
            // a base class.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            // Thrown, with the field's name, when no type in the chain declares the field.
            throw new MissingFieldException(name);
        }
    }
}
