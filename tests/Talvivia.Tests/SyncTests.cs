/*
 * Drives the app's account, sign-in and sync code against the in-process StandInServer, then
 * checks what lands in the local database and in the server's Store. Helpers set up a fresh device
 * and make unique e-mails. They also turn the event-based calls into blocking ones: Answer waits
 * for one ServerResponse, and Sync waits for whichever of three sync-finished events fires, then
 * for SyncIsRunning to clear. Tests lock server.Store around every read or write of it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using BrineLio;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.Util;
using SolvaNor;
using StandIn;
using Xunit;
using ServiceUtil = Com.Talvivia.WebService.Util;

namespace Talvivia.Tests
{
    /// <summary>Register, log in and sync against the stand-in server (stubs/Server).</summary>
    public class SyncTests
    {
        /// <summary>
        /// Every account these tests create uses this password, so a later sign-in with it matches
        /// the registration.
        /// </summary>
        private const string Password = "secret12";
        /// <summary>
        /// Static and bumped only through Interlocked in NewEmail, so the count runs across all
        /// tests of the class.
        /// </summary>
        private static int accounts;
        /// <summary>
        /// Tests read and change the server's data through this, and take its barcode URLs from it.
        /// </summary>
        private readonly StandInServer server = StandInServerFixture.Server;

        /// <summary>A device with a new database and no session.</summary>
        public static void NewDevice()
        {
            // Clearing comes before the boot, so the ORM starts on a new file; the header reset
            // keeps a previous test's header off the next call.
            ProgramFolder.ClearDataBase();
            StartUp.CheckUpdateAndBootOrm();
            ServiceUtil.ResetHeader();
        }

        public static string NewEmail()
        {
            // The counter keeps e-mails apart within a run, and the ticks keep them apart from
            // accounts an earlier run left on the same server; the third call gives "user3."
            // followed by the current ticks.
            return "user" + Interlocked.Increment(ref accounts) + "." + DateTime.Now.Ticks + "@example.com";
        }

        /// <summary>Starts a call and returns (title, description, result) of its ServerResponse.</summary>
        public static Tuple<string, string, bool> Answer(GenericImplementation call, Action start)
        {
            Tuple<string, string, bool> answer = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // Subscribed before start so a response raised at once is not missed; the handler is
            // never removed and stays on the call object. Item1 is the title, Item2 the
            // description and Item3 the result.
            call.ServerResponse += (title, description, result, obj) => { answer = Tuple.Create(title, description, result); done.Set(); };
            start();
            // After 30 seconds the test fails instead of hanging; the wait also makes the
            // handler's write to answer visible here.
            Assert.True(done.WaitOne(30000));
            return answer;
        }

        /// <summary>Runs start and waits for the sync round it sets off; returns its result.</summary>
        public static bool Sync(Action start)
        {
            bool? outcome = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // Any one of the three finishing events ends the round, and each records its result
            // and releases the wait.
            SyncApplicationImplementation.SyncAppFinishedEventHandler finished = (result, ids, a, b, c, d) => { outcome = result; done.Set(); };
            SyncApplicationImplementation.SyncAppFinishedForSignInAccountEventHandler signIn = result => { outcome = result; done.Set(); };
            SyncApplicationImplementation.SyncAppFinishedWithMessageEventHandler message = (result, title, description) => { outcome = result; done.Set(); };
            // Handlers go on before start, since the round may finish before start returns.
            SyncApplicationImplementation.SyncAppFinishedEvent += finished;
            SyncApplicationImplementation.SyncAppFinishedForSignInAccountEvent += signIn;
            SyncApplicationImplementation.SyncAppFinishedWithMessageEvent += message;
            try
            {
                start();
                Assert.True(done.WaitOne(30000));
                // The finishing event can fire while the round is still closing down; waiting for
                // SyncIsRunning to clear keeps the next step or test from overlapping it.
                while (SyncApplicationImplementation.SyncIsRunning)
                    Thread.Sleep(10);
            }
            finally
            {
                // Removing the handlers in finally, even after a failed assert, stops them firing
                // for later tests' rounds.
                SyncApplicationImplementation.SyncAppFinishedEvent -= finished;
                SyncApplicationImplementation.SyncAppFinishedForSignInAccountEvent -= signIn;
                SyncApplicationImplementation.SyncAppFinishedWithMessageEvent -= message;
            }
            // Reached only after the WaitOne assert passed, so one of the handlers has set
            // outcome.
            return outcome.Value;
        }

        /// <summary>Registers a new account on this device and waits for its first sync.</summary>
        public static string Register()
        {
            string email = NewEmail();
            CreateAccountImplementation account = new CreateAccountImplementation(email, Password, 2);
            // The account answer is checked inside start, so a refused registration fails with its
            // title and description joined by "|", and Sync then waits for the round the
            // registration sets off.
            Assert.True(Sync(() => { var a = Answer(account, account.CreateAccountServer); Assert.True(a.Item3, a.Item1 + "|" + a.Item2); }));
            return email;
        }

        /// <summary>Adds a card of a catalogue definition as the add-card screen does, with a number.</summary>
        public static Card AddCard(long cardDefinitionId, string number)
        {
            // The DTO carries only the definition id; the number is set afterwards and the card is
            // then saved with UpdateCard.
            Card card = AddCardImplementation.CreateNewCard(new CardViewDTO { carddefinitionabstractId = cardDefinitionId });
            card.cardNumber = number;
            Card.UpdateCard(card, true);
            return card;
        }

        [Fact]
        public void RegisterTakesTheTrialCardsAndTheFirstSyncFillsTheDatabase()
        {
            NewDevice();
            Card trialCard = AddCard(1, "4001");

            Register();

            User user = User.GetActiveUser();
            Assert.NotNull(User.GetUserLastSyncDateUTC());
            // The card added before registering is replaced: its old id no longer resolves, and
            // the only card left has a positive id and keeps the number 4001.
            Assert.Null(Card.GetCardById(trialCard.cardId));
            Card card = Assert.Single(Card.GetAllCardRecordsFromUser(user.userId));
            Assert.True(card.cardId > 0);
            Assert.Equal("4001", card.cardNumber);
            // These counts and names come from what the server holds, so they show that the first
            // sync filled the messages, the catalogue, the field options and the countries.
            Assert.Equal(2, Message.GetMessagesByCard(card.cardId).Count);
            Assert.Equal("Globe Miles", CardDefinition.GetCardDefinitionById(3).carddefinitionabstractProgramName);
            Assert.Equal(new[] { "Lisbon", "Porto", "Faro" }, FieldDefinition.GetFieldDefinitionsFromCardDefinition(1).Find(f => f.fielddefinitionId == 3).GetOptions());
            Assert.Equal(4, Country.GetAllCountriesAndInternational().Count);
        }

        [Fact]
        public void RegisterRefusesInvalidFieldsAndATakenEmail()
        {
            NewDevice();
            CreateAccountImplementation check = new CreateAccountImplementation("", Password);
            // An empty e-mail fails validation before anything is sent.
            Assert.False(check.ValidateFields("", Password, "Password", Password).Result);
            ValidationResult differ = check.ValidateFields(NewEmail(), Password, "Password", "other123");
            Assert.False(differ.Result);
            // Passwords that differ fail validation, and the result carries a message for the
            // user.
            Assert.False(string.IsNullOrEmpty(differ.Message));

            string email = Register();
            // A new device means the second attempt has neither the first account's database nor
            // its header, so only the server can refuse the e-mail.
            NewDevice();
            CreateAccountImplementation again = new CreateAccountImplementation(email, Password);
            Tuple<string, string, bool> answer = Answer(again, again.CreateAccountServer);

            Assert.False(answer.Item3);
            Assert.Equal("An account with this e-mail already exists.", answer.Item2);
        }

        [Fact]
        public void LogInOnASecondDeviceBringsTheCardsAndTheirFields()
        {
            NewDevice();
            string email = Register();
            Card card = AddCard(3, "7007");
            List<CardDetail> details = CardViewImplementation.CreateCardDetails(card, CardDefinition.GetCardDefinitionById(3), false);
            CardDetail name = details.Find(d => d.DetailName == "Name on card");
            name.DetailValue = "Ana Lima";
            name.PersistDetail();
            CardDetail since = details.Find(d => d.DetailName == "Member since");
            since.DetailValue = "03/07/2012";
            since.PersistDetail();
            // This sync sends the card and its two fields to the server before the device is
            // wiped.
            Assert.True(Sync(SyncApplicationImplementation.StartSyncAppObject));
            NewDevice();

            SignInAccountImplementation wrong = new SignInAccountImplementation(email, "wrong123");
            // A wrong password is refused with the description checked here, and no sync is waited
            // for.
            Assert.Equal("The e-mail or the password is wrong.", Answer(wrong, wrong.LoginAccountServer).Item2);
            // The second device writes dates with another separator; the synced date keeps its pattern.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            try
            {
                SignInAccountImplementation login = new SignInAccountImplementation(email, Password);
                Assert.True(Sync(() => Assert.True(Answer(login, login.LoginAccountServer).Item3)));
            }
            finally
            {
                // Reset in finally so later tests run under the default culture even if the
                // sign-in fails.
                CultureInfo.DefaultThreadCurrentCulture = null;
            }

            Card synced = Assert.Single(Card.GetAllCardRecordsFromUser(User.GetActiveUser().userId));
            Assert.Equal("7007", synced.cardNumber);
            Assert.Contains(FieldContent.GetAllFieldContentsForCard(synced.cardId), f => f.fieldcontentContentString == "Ana Lima");
            // The date keeps its slashes, although de-DE writes dates with dots.
            Assert.Contains(FieldContent.GetAllFieldContentsForCard(synced.cardId), f => f.fieldcontentContentString == "03/07/2012");
        }

        [Fact]
        public void ARequiredUpdateEndsTheRoundSoTheNextSyncRuns()
        {
            NewDevice();
            Register();
            // The server is told to demand an update, so the round should stop early.
            lock (server.Store)
                server.Store.UpdateRequired = true;
            try
            {
                SyncApplicationImplementation.StartSyncAppObject(false);
                // Polls for up to 30 seconds until the client has noted the required update and
                // the round has stopped.
                for (int wait = 0; wait < 3000 && (!ServiceUtil.UpdateRequired || SyncApplicationImplementation.SyncIsRunning); wait++)
                    Thread.Sleep(10);
                Assert.False(SyncApplicationImplementation.SyncIsRunning);
            }
            finally
            {
                // Both the server's flag and the client's copy are cleared in finally, so later
                // tests sync normally.
                lock (server.Store)
                    server.Store.UpdateRequired = false;
                ServiceUtil.UpdateRequired = false;
            }
            // A full round now succeeds, showing the stopped round did not leave the sync marked
            // as running.
            Assert.True(Sync(SyncApplicationImplementation.StartSyncAppObject));
        }

        [Fact]
        public void LaterSyncSendsNewCardsAndMessageStatesAndDropsCardsRemovedOnServer()
        {
            NewDevice();
            string email = Register();
            Card card = AddCard(1, "5005");
            Assert.True(Sync(SyncApplicationImplementation.StartSyncAppObject));

            Card synced = Assert.Single(Card.GetAllCardRecordsFromUser(User.GetActiveUser().userId));
            Assert.True(synced.cardId > 0);
            // As with registration, the local card is replaced by one with a server id.
            Assert.Null(Card.GetCardById(card.cardId));
            List<Message> messages = Message.GetMessagesByCard(synced.cardId);
            Message.MarkMessageAsRead(messages[0].messageId);
            messages[1].MarkAsDeleted();
            lock (server.Store)
                server.Store.Messages.Add(new ServerMessage { Id = 12345678, CardId = synced.cardId, SentUTC = DateTime.UtcNow, Template = server.Store.Messages.Find(m => m.Id == messages[0].messageId).Template });
            Assert.True(Sync(SyncApplicationImplementation.StartSyncAppObject));
            lock (server.Store)
            {
                // The read mark and the delete made on the device have reached the server.
                Assert.True(server.Store.Messages.Find(m => m.Id == messages[0].messageId).Read);
                Assert.True(server.Store.Messages.Find(m => m.Id == messages[1].messageId).Deleted);
                // Removing the card on the server sets up the next sync to drop it on the device.
                server.Store.Cards.RemoveAll(c => c.Id == synced.cardId);
            }

            Assert.True(Sync(SyncApplicationImplementation.StartSyncAppObject));
            Assert.Null(Card.GetCardById(synced.cardId));
            // The server's deletions reach every message of the removed card, 12345678 too.
            Assert.Empty(Message.GetMessagesByCard(synced.cardId));
        }

        [Fact]
        public void SavingTheActiveUserKeepsItTheOnlyActiveOneAndAResetClearsItsSyncDate()
        {
            NewDevice();
            Register();
            User user = User.GetActiveUser();

            // The reset and the country flag change are made before checking that both the cached
            // getter and the stored row show no sync date.
            User.ResetUserLastSyncDateUTCForAllUsers();
            User.SetUserCountryChange(false);
            Assert.Null(User.GetUserLastSyncDateUTC());
            Assert.Null(User.GetUserByID(user.userId).userLastSyncDateUTC);

            user.userMobileSession = "new session";
            User.UpdatesUserDB(user);
            User.ClearActiveUser();
            // The null-conditional makes a missing active user fail the Equal rather than throw.
            Assert.Equal(user.userId, User.GetActiveUser()?.userId);

            // A user created while the cache is empty replaces the one still flagged in the database.
            User.ClearActiveUser();
            User.CreateUserDB(user.userId + 1, NewEmail(), "md5", "session", "internal", null);
            User.ClearActiveUser();
            Assert.Equal(user.userId + 1, User.GetActiveUser().userId);
        }

        [Fact]
        public void TrialModeSyncGetsBarcodeImagesForCardsWithNumbers()
        {
            NewDevice();
            // No account is registered here, so this sync runs in trial mode.
            Card card = AddCard(2, "8008");

            Assert.True(Sync(SyncApplicationImplementation.StartSyncAppObject));

            // Value throws if the sync left the card without a barcode image; the image is loaded
            // without its data, since only its URL is checked.
            Image image = Image.GetImageByIdWithoutBlob(Card.GetCardById(card.cardId).cardBarCodeImage.Value);
            // The URL must match what the server builds for CODE_128, 200 and the card number.
            Assert.Equal(server.Barcodes.BarcodeUrl("CODE_128", 200, "8008"), image.imageUrl);
        }
    }
}
