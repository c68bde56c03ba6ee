/*
 * UserWithMessages goes through SyncTests to set up a new device, add one card and register, and
 * the tests then use the messages that registration brings. Controls and forms are built directly
 * and their private handlers are called by reflection. The dialogs timer tags each visible
 * untagged form and posts the current answer delegate to it. A test therefore sets answer before
 * the action that opens a dialog. Effects on the server are read from server.Store through
 * OnServer, polling with Pump where the report arrives later.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.BusinessLogic.TableContent;
using Com.Talvivia.Util;
using Resco.Controls.AdvancedList;
using SolvaNor;
using StandIn;
using WindowsMobileUI;
using WindowsMobileUI.Controls;
using WindowsMobileUI.Forms;
using Xunit;
using Message = SolvaNor.Message;

namespace Talvivia.Tests
{
    /// <summary>
    /// The messages page, a message's screen, the tip banners and offline mode, with data from the
    /// stand-in server. Dialogs are answered by a timer as they open. Needs a display (xvfb-run).
    /// </summary>
    public class MessagesTests : IDisposable
    {
        private readonly StandInServer server = StandInServerFixture.Server;
        private readonly Timer dialogs = new Timer();
        /// <summary>
        /// Set by a test before it opens a form; the default does nothing.
        /// </summary>
        private Action<Form> answer = delegate { };

        public MessagesTests()
        {
            dialogs.Interval = 100;
            dialogs.Tick += delegate
            {
                // The tag marks a form as handled, so it is answered once; forms the tests tag
                // "test" are never answered.
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Tag == null).ToList())
                {
                    open.Tag = "answered";
                    Form form = open;
                    // BeginInvoke posts the answer to the form's message loop instead of running
                    // it inside Tick, so it runs once that form is up.
                    form.BeginInvoke(new MethodInvoker(delegate { answer(form); }));
                }
            };
            dialogs.Start();
        }

        public void Dispose()
        {
            dialogs.Dispose();
        }

        /// <summary>A new account holding a Blue Market card, with the card's two messages from its first sync.</summary>
        private static Card UserWithMessages()
        {
            SyncTests.NewDevice();
            SyncTests.AddCard(1, "4001");
            SyncTests.Register();
            // Single holds because the new account owns exactly the one card added above.
            return Card.GetAllCardRecordsFromUser(User.GetActiveUser().userId).Single();
        }

        private static InboxMessagesControl Inbox()
        {
            InboxMessagesControl inbox = new InboxMessagesControl();
            // Initialize runs before any test reads the list's fields.
            inbox.Initialize();
            return inbox;
        }

        private ServerMessage OnServer(long messageId)
        {
            return server.Store.Messages.Single(m => m.Id == messageId);
        }

        private static void Pump(Func<bool> until)
        {
            // Fails the test after 20 s without the condition coming true.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Call(object owner, string method, params object[] arguments)
        {
            // The arguments must match the private method's parameters in number and type.
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments);
        }

        [Fact]
        public void InboxListsTheUsersUnreadMessages()
        {
            Card card = UserWithMessages();

            AdvancedList list = Field<AdvancedList>(Inbox(), "messagesAdvancedList");

            // Both messages of the card are rows.
            Assert.Equal(2, list.DataRows.Count);
            // Listing them does not mark any message read.
            Assert.All(Message.GetMessagesByCard(card.cardId), m => Assert.False(m.messageRead));
        }

        [Fact]
        public void InboxListsMessagesOfACardWithoutImageAndAnUnknownTypeWithoutIcon()
        {
            Card card = UserWithMessages();
            // Removing the card definition's image checks that rows are built without one.
            SolvaNor.DataAccess.Util.GetSingletonDataBase().ExecuteNonQuery(new[] { "UPDATE CardDefinition SET carddefinitionabstractImage = NULL WHERE carddefinitionabstractId = 1" });
            // A third message, of the unknown type named in the test, is stored for the same user
            // and card.
            Message.CreateMessages(new[] { new Message(900003, User.GetActiveUser().userId, card.cardId, null, DateTime.UtcNow, 2, false, "Other") });

            GenericTableDataSourceImplementation rows = Field<GenericTableDataSourceImplementation>(Inbox(), "genericTableDataSourceImplementation");
            GenericTableDataSourceImplementation cardRows = new GenericTableDataSourceImplementation(GenericTableDataSourceType.MessageInbox);
            cardRows.BuildCardMessagesList(card.cardId);

            // The inbox list and the card's own message list must both hold all three messages.
            foreach (GenericTableDataSourceImplementation list in new[] { rows, cardRows })
            {
                Assert.Equal(3, list.RowsCount());
                // Sorted, the three rows' icon values are -1, 0 and 1, so each row has its own
                // value and one of them is -1.
                Assert.Equal(new[] { -1, 0, 1 }, Enumerable.Range(0, 3).Select(i => ((MessageTableEntity)list.GetAt(i)).MessageTypeIcon).OrderBy(i => i));
            }
        }

        [Fact]
        public void InboxWithoutAnAccountShowsNoResults()
        {
            SyncTests.NewDevice();

            InboxMessagesControl inbox = Inbox();

            Assert.Empty(Field<AdvancedList>(inbox, "messagesAdvancedList").DataRows);
            // With no account, the list is empty and the label gives the no-results text.
            Assert.Equal("No results found.", Field<Label>(inbox, "noResultsLabel").Text);
        }

        [Fact]
        public void ReadingAMessageMarksItReadInTheListHereAndOnTheServer()
        {
            Card card = UserWithMessages();
            InboxMessagesControl inbox = Inbox();
            // The message screen that opens on selection is closed as soon as it shows.
            answer = form => form.Close();

            Call(inbox, "MessagesAdvancedList_RowSelect", inbox, new RowEventArgs(0));

            MessageTableEntity row = (MessageTableEntity)Field<GenericTableDataSourceImplementation>(inbox, "genericTableDataSourceImplementation").GetAt(0);
            // The row shows as read at once, and one of the two messages is still unread in the
            // database.
            Assert.False(row.IsUnread);
            Assert.Single(Message.GetUnreadMessagesByCard(card.cardId));
            // The read report reaches the server later, so the test polls for it.
            Pump(() => OnServer(((Message)row.ExtraInfo).messageId).Read);
        }

        [Fact]
        public void RemovingAMessageTakesItOffTheListAndTheServer()
        {
            UserWithMessages();
            InboxMessagesControl inbox = Inbox();
            GenericTableDataSourceImplementation rows = Field<GenericTableDataSourceImplementation>(inbox, "genericTableDataSourceImplementation");
            Message removed = (Message)rows.GetAt(0).ExtraInfo;
            // Two forms open in turn: on the message screen the remove item is invoked, and on the
            // confirmation that follows, Yes is clicked.
            answer = form =>
            {
                if (form is MessageViewForm)
                    Call(form, "RemoveCardMenuItem_Click", form, EventArgs.Empty);
                else
                    form.Controls.OfType<Button>().Single(b => b.Text == "Yes").PerformClick();
            };

            Call(inbox, "MessagesAdvancedList_RowSelect", inbox, new RowEventArgs(0));

            // One row is left, and it is not the removed message.
            Assert.Single(Field<AdvancedList>(inbox, "messagesAdvancedList").DataRows);
            Assert.NotEqual(removed.messageId, ((Message)rows.GetAt(0).ExtraInfo).messageId);
            Pump(() => OnServer(removed.messageId).Deleted);
        }

        [Fact]
        public void CardViewTipsShowOneAfterAnotherForTheirTimeAndTheFirstAddCardTipShowsWhole()
        {
            // The first Add card tip on a new device is made before MainForm shows its page. Its
            // text, not the empty picture box, is on screen where the two overlap.
            SyncTests.NewDevice();
            MainForm main = new MainForm();
            try
            {
                // The tag keeps the dialogs timer from answering this form.
                main.Tag = "test";
                main.Show();
                Pump(() => main.Controls.Cast<Control>().Any(c => c.GetType().Name == "MyCardsUserControl") && !main.Controls.OfType<LoadingFullScreen>().Single().Visible);
                // Menu index 1 opens the add-card list, where the first tip sits.
                main.Menu.MenuItems[main.Menu.MenuItems.Count - 1].MenuItems[1].PerformClick();
                PictureBox picture = Field<PictureBox>(main.Controls.Cast<Control>().Single(c => c.GetType().Name == "AddCardListUserControl").Controls.OfType<InformationMessageUserControl>().Single(), "imagePictureBox");
                // Pumps for 500 ms so that painting finishes before the screen is copied.
                DateTime painted = DateTime.Now.AddMilliseconds(500);
                Pump(() => DateTime.Now > painted);
                Rectangle overlap = picture.RectangleToScreen(picture.ClientRectangle);
                using (Bitmap shot = new Bitmap(overlap.Width, overlap.Height))
                {
                    using (Graphics g = Graphics.FromImage(shot))
                        g.CopyFromScreen(overlap.Location, Point.Empty, overlap.Size);
                    // Passes when any pixel over the picture box is below half brightness, which
                    // the message reads as the label drawn in front.
                    Assert.True(Enumerable.Range(0, overlap.Width * overlap.Height).Any(i => shot.GetPixel(i % overlap.Width, i / overlap.Width).GetBrightness() < 0.5f), "the label is in front of the picture box");
                }
            }
            finally
            {
                main.Close();
            }

            Card card = UserWithMessages();
            // Two error tips for view 2 of the card; the test waits for the first to leave and the
            // second to appear.
            InformationMessage.CreateNewErrorInformationMessage("com.talvivia.NewMessages.Info.STRING", null, 2, card.cardId, 200);
            InformationMessage.CreateNewErrorInformationMessage("com.talvivia.Card.Barcode.InternetAccess.STRING", null, 2, card.cardId, 200);
            using (Form parent = new Form())
            {
                parent.Tag = "test";
                parent.Show();
                InformationMessageManager tips = new InformationMessageManager(parent, 2, true, card.cardId);
                // Returns the key of the tip now on the parent, or null when none is shown; two
                // tips at once make SingleOrDefault throw.
                Func<string> shown = () => parent.Controls.OfType<InformationMessageUserControl>()
                    .Select(t => Field<InformationMessage>(t, "informationMessage").informationmessageMessageKey).SingleOrDefault();
                // The label keeps its measured height plus one line, for a one-line and a longer tip.
                Action labelFitsText = () =>
                {
                    Label text = Field<Label>(parent.Controls.OfType<InformationMessageUserControl>().Single(), "textLabel");
                    using (System.Drawing.Graphics g = text.CreateGraphics())
                        Assert.Equal(WindowsMobileUI.GUIUtils.LabelHelper.TextHeightForWidth(text, g) + 13, text.Height);
                };

                tips.ShowNextInformationMessage();

                Control tip = parent.Controls.OfType<InformationMessageUserControl>().Single();
                // The tip must lie inside the parent and span its full client width.
                Assert.True(tip.Top >= 0 && tip.Width == parent.ClientSize.Width, "the tip lies on the parent, across its width");
                Assert.Equal("com.talvivia.NewMessages.Info.STRING", shown());
                labelFitsText();
                // Waiting first for no tip and then for the second key shows that the tips appear
                // one after another.
                Pump(() => shown() == null);
                Pump(() => shown() == "com.talvivia.Card.Barcode.InternetAccess.STRING");
                labelFitsText();
                tips.Dispose();
            }
        }

        [Fact]
        public void ATipToShowOnceIsNotShownAgain()
        {
            Card card = UserWithMessages();
            // The first tip has true as its last argument and is the show-once tip; the second is
            // an ordinary error tip.
            InformationMessage.CreateNewInformationMessage("com.talvivia.Card.Barcode.OfflineMode.STRING", null, 2, card.cardId, 1000, true);
            InformationMessage.CreateNewErrorInformationMessage("com.talvivia.Card.Barcode.InternetAccess.STRING", null, 2, card.cardId, 1000);
            // A plain Control is enough here because nothing is checked on screen.
            using (Control parent = new Control())
            {
                InformationMessageManager tips = new InformationMessageManager(parent, 2, true, card.cardId);
                tips.ShowNextInformationMessage();
                tips.Dispose();
            }

            // After one ShowNextInformationMessage, only the error tip is still listed, so the
            // show-once tip will not come back.
            InformationMessage left = Assert.Single(InformationMessage.GetAllVisibleMessagesForView(2, true, card.cardId));
            Assert.Equal("com.talvivia.Card.Barcode.InternetAccess.STRING", left.informationmessageMessageKey);
        }

        [Fact]
        public void MessageReadOfflineIsReportedBySwitchingOfflineModeOff()
        {
            Card card = UserWithMessages();
            Message message = Message.GetMessagesByCard(card.cardId)[0];
            PreferencesImplementation preferences = new PreferencesImplementation();
            preferences.ChangeOfflineValue(true);

            // After ChangeOfflineValue(true), Reachability reports OFFLINE.
            Assert.Equal(CommunicationState.OFFLINE, Reachability.IsNetworkReachable());
            using (MessageViewForm view = new MessageViewForm(message, true))
            {
                // The tag keeps the dialogs timer away; the using block closes the screen after it
                // shows.
                view.Tag = "test";
                view.Show();
            }
            // While offline, a sync does not start, and half a second later the server still has
            // the message unread.
            SyncApplicationImplementation.StartSyncAppObject();
            Assert.False(SyncApplicationImplementation.SyncIsRunning);
            System.Threading.Thread.Sleep(500);
            Assert.False(OnServer(message.messageId).Read);

            // SyncTests.Sync runs the switch back to online and must return true; only then does
            // the server have the read mark.
            Assert.True(SyncTests.Sync(() => preferences.ChangeOfflineValue(false)));

            Assert.True(OnServer(message.messageId).Read);
        }
    }
}
