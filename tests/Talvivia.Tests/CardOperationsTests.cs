using System;
using System.Collections.Generic;
using System.Threading;
using BrineLio;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.Localization;
using Com.Talvivia.WebService;
using SolvaNor;
using StandIn;
using Xunit;

namespace Talvivia.Tests
{
    public class CardOperationsTests
    {
        /// <summary>
        /// Shared by every test through the fixture, so each test makes its own user, card and
        /// message ids with Store.NextId rather than relying on an empty Store.
        /// </summary>
        private readonly StandInServer server = StandInServerFixture.Server;
        /// <summary>
        /// Set by UserWithCard; InviteFriendsSendsTheValidEmails reads its Id to find the stored
        /// invitations.
        /// </summary>
        private ServerUser user;

        /// <summary>
        /// Snapshot of the four ServerResponse arguments, filled in by Await's handler.
        /// </summary>
        private class Answer
        {
            public string Title, Description;
            public bool Result;
            public object Value;
        }

        /// <summary>Starts a business call and waits for its ServerResponse.</summary>
        private static Answer Await(GenericImplementation job, Action call)
        {
            Answer answer = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // The handler is attached before call runs, so a response raised synchronously inside
            // call is still caught; setting the event releases the wait below.
            job.ServerResponse += (title, description, result, value) =>
            {
                answer = new Answer { Title = title, Description = description, Result = result, Value = value };
                done.Set();
            };
            call();
            // Fails with "no answer" if no response arrives within 30000 ms; whenever this passes,
            // answer is non-null.
            Assert.True(done.WaitOne(30000), "no answer");
            return answer;
        }

        /// <summary>A new database and a logged-in user holding one card on the server and the device.</summary>
        private Card UserWithCard()
        {
            // Wipes the local database and the active user, then boots the ORM, so the test starts
            // with no local cards.
            ProgramFolder.ClearDataBase();
            User.ClearActiveUser();
            StartUp.CheckUpdateAndBootOrm();
            Card card = new Card();
            lock (server.Store)
            {
                // The user, the card and the session all take ids from Store.NextId, so they do
                // not collide with ids made by other tests on the shared server.
                user = new ServerUser { Id = server.Store.NextId() };
                user.Email = "user" + user.Id + "@example.org";
                server.Store.Users.Add(user);
                // A random token is mapped to the user id in Store.Sessions and handed to
                // Util.SetMobileSession, so later business calls run in this user's session.
                string token = Guid.NewGuid().ToString("N");
                server.Store.Sessions[token] = user.Id;
                Com.Talvivia.WebService.Util.SetMobileSession(token);
                card.cardId = server.Store.NextId();
                // The server card and the local card below share the id and the number "12345670",
                // so both sides describe the same card.
                server.Store.Cards.Add(new ServerCard { Id = card.cardId, UserId = user.Id, CardDefinitionId = 1, CardNumber = "12345670" });
            }
            card.cardUserId = user.Id;
            card.cardNumber = "12345670";
            // Stored locally only after the server copy exists, with cardUserId set to the server
            // user's id.
            Card.CreateCard(card);
            return card;
        }

        private ServerMessage MessageOn(Card card)
        {
            lock (server.Store)
            {
                // Adds a message on the card's server copy; the tests later check Read or Deleted
                // on this same object.
                ServerMessage message = new ServerMessage { Id = server.Store.NextId(), CardId = card.cardId, SentUTC = DateTime.UtcNow, Template = new MessageTemplate { subject = "Sale", content = "10% off" } };
                server.Store.Messages.Add(message);
                return message;
            }
        }

        [Fact]
        public void RemoveCardRemovesAnUnsharedCardOnBothSides()
        {
            Card card = UserWithCard();

            RemoveCardImplementation remove = new RemoveCardImplementation(card);
            // With no shares, one RemoveCard call succeeds and removes the card from the local
            // database and from the Store.
            Assert.True(Await(remove, remove.RemoveCard).Result);

            Assert.Null(Card.GetCardById(card.cardId));
            Assert.False(server.Store.Cards.Exists(c => c.Id == card.cardId));
        }

        [Fact]
        public void SharedCardIsKeptUntilItsSharesAreRemovedToo()
        {
            Card card = UserWithCard();
            lock (server.Store)
                server.Store.Shares.Add(new ServerShare { Id = server.Store.NextId(), CardId = card.cardId, Email = "friend@example.org" });

            RemoveCardImplementation remove = new RemoveCardImplementation(card);
            // With a share, the first call does not remove anything: it answers Result false,
            // Value true and the title "Remove card", and the local card stays.
            Answer asked = Await(remove, remove.RemoveCard);
            Assert.False(asked.Result);
            Assert.Equal(true, asked.Value);
            Assert.Equal("Remove card", asked.Title);
            Assert.NotNull(Card.GetCardById(card.cardId));

            // The second step, RemoveSharesAndCard, removes the card together with every share on
            // it.
            RemoveCardImplementation removeAll = new RemoveCardImplementation(card);
            Assert.True(Await(removeAll, removeAll.RemoveSharesAndCard).Result);
            Assert.Null(Card.GetCardById(card.cardId));
            Assert.False(server.Store.Shares.Exists(s => s.CardId == card.cardId));
        }

        [Fact]
        public void MarkAsReadMarksTheServersMessage()
        {
            ServerMessage message = MessageOn(UserWithCard());

            MarkAsReadImplementation read = new MarkAsReadImplementation();
            Assert.Equal(true, Await(read, () => read.MarkAsReadService(message.Id)).Value);
            Assert.True(message.Read);
        }

        [Fact]
        public void MarkAsDeletedMarksTheServersMessage()
        {
            ServerMessage message = MessageOn(UserWithCard());

            MarkAsDeletedImplementation delete = new MarkAsDeletedImplementation();
            Assert.Equal(true, Await(delete, () => delete.MarkAsDeletedService(message.Id)).Value);
            Assert.True(message.Deleted);
        }

        [Fact]
        public void ShareCardAddsAndRemovesShares()
        {
            Card card = UserWithCard();
            lock (server.Store)
                server.Store.Shares.Add(new ServerShare { Id = server.Store.NextId(), CardId = card.cardId, Email = "old@example.org" });

            ShareCardImplementation available = new ShareCardImplementation(card);
            // The availability call answers with the card's current shares as cardShareInfo[] in
            // Value, which the second constructor takes.
            Answer shares = Await(available, available.ShareCardFeatureAvailableServer);
            Assert.True(shares.Result);
            ShareCardImplementation share = new ShareCardImplementation(card, (cardShareInfo[])shares.Value);
            // AddEmail returns "" here, but it also returns "" for an invalid address in the
            // invite test, so the empty result does not by itself prove the address valid.
            Assert.Equal("", share.AddEmail("Friend@Example.org"));
            Assert.True(share.RemoveEmail(0));
            // Both pending lists are sent together in one ShareCardServer call.
            Assert.True(Await(share, () => share.ShareCardServer(share.ConvertAddEmailsListToArray(), share.ConvertRemoveEmailsListToArray())).Result);

            Assert.Equal(new[] { "friend@example.org" }, server.Store.Shares.FindAll(s => s.CardId == card.cardId).ConvertAll(s => s.Email));
        }

        [Fact]
        public void InviteFriendsSendsTheValidEmails()
        {
            UserWithCard();
            InviteFriendsImplementation invite = new InviteFriendsImplementation();
            // Both addresses are accepted into the list; the invalid one is only reported when the
            // invitations are sent.
            Assert.Equal("", invite.AddEmail("not an e-mail"));
            Assert.Equal("", invite.AddEmail("Pal@Example.org"));

            Answer answer = Await(invite, invite.InviteFriendsServer);
            // One bad address makes the whole answer Result false, with that address named in
            // Description; the valid address is still stored, lower-cased, as a (user id, e-mail)
            // pair.
            Assert.False(answer.Result);
            Assert.Contains("not an e-mail", answer.Description);
            Assert.Contains(new KeyValuePair<long, string>(user.Id, "pal@example.org"), server.Store.Invitations);
            Assert.DoesNotContain(new KeyValuePair<long, string>(user.Id, "not an e-mail"), server.Store.Invitations);
        }

        [Fact]
        public void ChangeBarcodeOffersTheFittingTypesAndRendersTheChosenOne()
        {
            Card card = UserWithCard();
            ChangeBarcodeImplementation types = new ChangeBarcodeImplementation();
            // Value holds the barcode types the server finds fitting for the eight-digit number:
            // EAN_8 must be offered, while EAN_13, which takes thirteen digits, must not.
            syncableBarcodeType[] valid = (syncableBarcodeType[])Await(types, () => types.GetValidBarcodesForNumber("12345670", card.cardId)).Value;
            Assert.Contains(syncableBarcodeType.EAN_8, valid);
            Assert.DoesNotContain(syncableBarcodeType.EAN_13, valid);

            ChangeBarcodeImplementation change = new ChangeBarcodeImplementation();
            Assert.True(Await(change, () => change.SetBarcodeForCard(card, syncableBarcodeType.EAN_8, 200, "12345670")).Result);
            Assert.Equal(server.Barcodes.BarcodeUrl("EAN_8", 200, "12345670"), SolvaNor.Image.GetImageById(Card.GetCardById(card.cardId).cardBarCodeImage.Value).imageUrl);
        }

        [Fact]
        public void NumberTheBarcodeTypeCannotEncodeIsRefused()
        {
            Card card = UserWithCard();

            ChangeBarcodeImplementation change = new ChangeBarcodeImplementation();
            // A number EAN_13 cannot encode is refused with the localized InvalidNumberForBarcode
            // text, and the card is left without a barcode image.
            Answer answer = Await(change, () => change.SetBarcodeForCard(card, syncableBarcodeType.EAN_13, 200, "ABC"));
            Assert.False(answer.Result);
            Assert.Equal(Localize.LocalizeString("com.talvivia.Card.InvalidNumberForBarcode.STRING"), answer.Description);
            Assert.Null(Card.GetCardById(card.cardId).cardBarCodeImage);
        }

        [Fact]
        public void TrialCardGetsItsBarcodeImage()
        {
            GenerateBarCodesImplementation generate = new GenerateBarCodesImplementation();
            // Runs without UserWithCard; the call takes the definition id 1, -3 and the number,
            // and answers with a BarcodeResponse in Value.
            Answer answer = Await(generate, () => generate.GetBarcodeFromCardDefinition(1, -3, "4006381333931"));

            // The expected URL is built with CODE_128 even though the number has thirteen digits,
            // so the type is not taken from the number's length.
            Assert.Equal(server.Barcodes.BarcodeUrl("CODE_128", 200, "4006381333931"), ((GenerateBarCodesImplementation.BarcodeResponse)answer.Value).ImageUrl);
        }
    }
}
