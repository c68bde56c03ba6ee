// Stand-in backend (see StandInServer.cs): the card operations of the SOAP backend: share card,
// invite friends, mark a message read / deleted, remove a card (with or without its shares), and
// the barcode types and images of a card.
using System;
using System.Collections.Generic;
using Com.Talvivia.WebService;

namespace StandIn
{
    public partial class Store
    {
        /// <summary>E-mails invited through inviteFriends, with the id of the user who invited them.</summary>
        public readonly List<KeyValuePair<long, string>> Invitations = new List<KeyValuePair<long, string>>();
    }

    public partial class StandInServer
    {
        partial void RegisterCardOperations()
        {
            Register<isShareCardAvailable>("isShareCardAvailable", IsShareCardAvailable);
            Register<shareCard>("shareCard", ShareCard);
            Register<inviteFriends>("inviteFriends", InviteFriends);
            Register<markAsRead>("markAsRead", MarkAsRead);
            Register<markAsDeleted>("markAsDeleted", MarkAsDeleted);
            Register<removeCard>("removeCard", RemoveCard);
            Register<removeSharesAndCard>("removeSharesAndCard", RemoveSharesAndCard);
            Register<getValidBarcodesForNumber>("getValidBarcodesForNumber", GetValidBarcodesForNumber);
            Register<setBarcodeForCard>("setBarcodeForCard", SetBarcodeForCard);
        }

        /// <summary>The header's user's own card cardId, or null with common saying why.</summary>
        ServerCard OwnCard(headerV2 header, long cardId, string title, out resultCommon common)
        {
            ServerUser user = UserOf(header);
            ServerCard card = user == null ? null : Store.Cards.Find(c => c.Id == cardId && c.UserId == user.Id);
            common = user == null ? NotLoggedIn() : card == null ? Fail(title, "This card is not one of your own cards.") : Ok();
            return card;
        }

        static bool SameEmail(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>A name, one @ and a domain with a dot, with no spaces.</summary>
        static bool IsEmail(string email)
        {
            return email != null && System.Text.RegularExpressions.Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        object IsShareCardAvailable(isShareCardAvailable request)
        {
            isShareCardPossibleResult result = new isShareCardPossibleResult();
            resultCommon common;
            ServerCard card = OwnCard(request.header, request.card, "Share card", out common);
            result.common = common;
            if (card != null)
                result.shareInfo = Store.Shares.FindAll(s => s.CardId == card.Id).ConvertAll(s => new cardShareInfo { cardId = s.Id, shareName = s.Email }).ToArray();
            return new isShareCardAvailableResponse { Result = result };
        }

        object ShareCard(shareCard request)
        {
            shareCardResult result = new shareCardResult();
            resultCommon common;
            ServerCard card = OwnCard(request.header, request.card, "Share card", out common);
            result.common = common;
            if (card == null)
                return new shareCardResponse { Result = result };

            string ownerEmail = Store.Users.Find(u => u.Id == card.UserId).Email;
            string[] toShare = request.toShare ?? new string[0];
            result.individualResult = new bool?[toShare.Length];
            result.individualErrorMessage = new string[toShare.Length];
            for (int i = 0; i < toShare.Length; i++)
            {
                string email = toShare[i];
                if (!IsEmail(email))
                    result.individualErrorMessage[i] = "This is not a valid e-mail address.";
                else if (SameEmail(email, ownerEmail))
                    result.individualErrorMessage[i] = "You can't share a card with yourself.";
                else if (Store.Shares.Exists(s => s.CardId == card.Id && SameEmail(s.Email, email)))
                    result.individualErrorMessage[i] = "The card is already shared with this e-mail.";
                else
                    Store.Shares.Add(new ServerShare { Id = Store.NextId(), CardId = card.Id, Email = email.ToLower() });
                result.individualResult[i] = result.individualErrorMessage[i] == null;
            }
            if (request.toRemove != null)
                Store.Shares.RemoveAll(s => s.CardId == card.Id && Array.IndexOf(request.toRemove, s.Id) >= 0);
            card.UpdatedUTC = DateTime.UtcNow;
            if (Array.IndexOf(result.individualResult, false) >= 0)
                result.common = Fail("Share card", "The card could not be shared with every e-mail.");
            return new shareCardResponse { Result = result };
        }

        object InviteFriends(inviteFriends request)
        {
            ServerUser user = UserOf(request.header);
            List<string> invalid = new List<string>();
            if (user != null && request.inviteList != null)
                foreach (string email in request.inviteList)
                {
                    if (!IsEmail(email))
                        invalid.Add(email);
                    else
                        Store.Invitations.Add(new KeyValuePair<long, string>(user.Id, email));
                }
            resultCommon common = user == null ? NotLoggedIn() : invalid.Count > 0
                ? Fail("Invite friends", "These e-mails were not invited: " + string.Join(", ", invalid.ToArray()) + ".") : Ok();
            return new inviteFriendsResponse { Result = new inviteResult { common = common } };
        }

        /// <summary>The message messageId of a card the header's user holds, or null.</summary>
        ServerMessage MessageOf(headerV2 header, long messageId)
        {
            ServerUser user = UserOf(header);
            if (user == null)
                return null;
            List<ServerCard> cards = Store.CardsOf(user);
            return Store.Messages.Find(m => m.Id == messageId && cards.Exists(c => c.Id == m.CardId));
        }

        object MarkAsRead(markAsRead request)
        {
            ServerMessage message = MessageOf(request.header, request.messageId);
            if (message != null)
                message.Read = true;
            return new markAsReadResponse { Result = new markAsReadResult { readMarkSucess = message != null } };
        }

        object MarkAsDeleted(markAsDeleted request)
        {
            ServerMessage message = MessageOf(request.header, request.messageId);
            if (message != null)
                message.Deleted = true;
            return new markAsDeletedResponse { Result = new markAsDeletedResult { markDeletedSucess = message != null } };
        }

        /// <summary>
        /// An own card without shares is removed; an own card with shares is kept and answered with
        /// cardShared; a card shared with the user loses that share.
        /// </summary>
        object RemoveCard(removeCard request)
        {
            removeCardResult result = new removeCardResult();
            ServerUser user = UserOf(request.header);
            ServerCard card = user == null ? null : Store.CardsOf(user).Find(c => c.Id == request.card);
            if (user == null)
                result.common = NotLoggedIn();
            else if (card == null)
                result.common = Fail("Remove card", "This card is not in your wallet.");
            else if (card.UserId != user.Id)
            {
                Store.Shares.RemoveAll(s => s.CardId == card.Id && SameEmail(s.Email, user.Email));
                result.common = Ok();
            }
            else if (Store.Shares.Exists(s => s.CardId == card.Id))
            {
                result.cardShared = true;
                result.common = Fail("Remove card", "This card is shared with other people. Remove the card and its shares?");
            }
            else
            {
                RemoveStoredCard(card);
                result.common = Ok();
            }
            return new removeCardResponse { Result = result };
        }

        object RemoveSharesAndCard(removeSharesAndCard request)
        {
            resultCommon common;
            ServerCard card = OwnCard(request.header, request.card, "Remove card", out common);
            if (card != null)
            {
                Store.Shares.RemoveAll(s => s.CardId == card.Id);
                RemoveStoredCard(card);
            }
            return new removeSharesAndCardResponse { Result = new removeSharesAndCardResult { common = common } };
        }

        void RemoveStoredCard(ServerCard card)
        {
            Store.Cards.Remove(card);
            Store.Messages.RemoveAll(m => m.CardId == card.Id);
        }

        object GetValidBarcodesForNumber(getValidBarcodesForNumber request)
        {
            getValidBarcodesForNumberResult result = new getValidBarcodesForNumberResult();
            resultCommon common;
            ServerCard card = OwnCard(request.header, request.card, "Change barcode", out common);
            result.common = common;
            if (card != null)
                result.validBarcodeTypes = Array.FindAll((syncableBarcodeType[])Enum.GetValues(typeof(syncableBarcodeType)), t => Barcodes.Render(t.ToString(), 72, request.number) != null);
            return new getValidBarcodesForNumberResponse { Result = result };
        }

        /// <summary>The URL of the card's new barcode image, or "" when the type can't encode the number.</summary>
        object SetBarcodeForCard(setBarcodeForCard request)
        {
            setBarcodeForCardResult result = new setBarcodeForCardResult();
            resultCommon common;
            ServerCard card = OwnCard(request.header, request.card, "Change barcode", out common);
            result.common = common;
            if (card != null)
            {
                string format = request.barcodeType.ToString();
                result.url = "";
                if (Barcodes.Render(format, request.dpi, request.number) != null)
                {
                    result.url = Barcodes.BarcodeUrl(format, request.dpi, request.number);
                    card.BarcodeType = format;
                    card.BarcodeNumber = request.number;
                    card.HasBarcodeNumber = true;
                    card.UpdatedUTC = DateTime.UtcNow;
                }
            }
            return new setBarcodeForCardResponse { Result = result };
        }
    }
}
