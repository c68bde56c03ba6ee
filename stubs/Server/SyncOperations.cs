// Stand-in backend (see StandInServer.cs): register, log in, synchronization and trial-mode barcodes.
using System;
using System.Collections.Generic;
using Com.Talvivia.WebService;

namespace StandIn
{
    public partial class StandInServer
    {
        loginUserResponse LoginUser(loginUser request)
        {
            ServerUser user = Store.Users.Find(u => string.Equals(u.Email, request.username, StringComparison.OrdinalIgnoreCase));
            if (user == null || user.PasswordMd5 != request.passwordMd5)
                return new loginUserResponse { Result = new loginUserResult { common = Fail("Log in", "The e-mail or the password is wrong.") } };
            loginUserResult result = new loginUserResult { userId = user.Id, mobileSession = NewSession(user), internalSessionPassword = Guid.NewGuid().ToString("N"), common = Ok() };
            result.userCountryIdSpecified = user.CountryId > 0;
            result.userCountryId = user.CountryId;
            return new loginUserResponse { Result = result };
        }

        registerResponse RegisterUser(register request)
        {
            if (Store.Users.Exists(u => string.Equals(u.Email, request.username, StringComparison.OrdinalIgnoreCase)))
                return new registerResponse { Result = new registerUserResult { common = Fail("Create account", "An account with this e-mail already exists.") } };
            ServerUser user = new ServerUser { Id = Store.NextId(), Email = request.username, PasswordMd5 = request.passwordMd5, CountryId = request.country };
            Store.Users.Add(user);
            return new registerResponse { Result = new registerUserResult { userId = user.Id, mobileSession = NewSession(user), internalSessionPassword = Guid.NewGuid().ToString("N"), common = Ok() } };
        }

        string NewSession(ServerUser user)
        {
            string token = Guid.NewGuid().ToString("N");
            Store.Sessions[token] = user.Id;
            return token;
        }

        runSyncronizationResponse RunSyncronization(runSyncronization request)
        {
            syncResult result = new syncResult { syncDateUTC = DateTime.UtcNow, syncDateUTCSpecified = true, cards = new cardSync() };
            ServerUser user = UserOf(request.header);
            if (user == null)
            {
                result.common = NotLoggedIn();
                return new runSyncronizationResponse { Result = result };
            }
            DateTime? since = request.syncDateUTCSpecified ? request.syncDateUTC : (DateTime?)null;
            StartData c = Store.Catalogue;
            List<syncCountry> newCountries, updateCountries;
            List<syncCategories> newCategories, updateCategories;
            List<syncFieldDefinition> newFields, updateFields;
            List<syncCardDefinition> newCardDefinitions, updateCardDefinitions;
            result.countries = new countrySync { removeCountries = Diff(c.Countries, x => x.id, request.countries, since, out newCountries, out updateCountries) };
            result.countries.createCountries = newCountries.ToArray();
            result.countries.updateCountries = updateCountries.ToArray();
            result.categories = new categoriesSync { removeCategories = Diff(c.Categories, x => x.id, request.categories, since, out newCategories, out updateCategories) };
            result.categories.newCategories = newCategories.ToArray();
            result.categories.updateCategories = updateCategories.ToArray();
            result.fieldsDefinition = new fieldDefinitionSync { removeFieldDefinition = Diff(c.FieldDefinitions, x => x.id, request.fieldsDefinition, since, out newFields, out updateFields) };
            result.fieldsDefinition.createFieldDefinition = newFields.ToArray();
            result.fieldsDefinition.updateFieldDefinition = updateFields.ToArray();
            // The device lists the definitions of "all countries" (id 1) and of its current country.
            result.cardsDefinition = new cardDefinitionSync { removeCardDefinition = Diff(Array.FindAll(c.CardDefinitions, x => x.countryId == 1 || x.countryId == request.currentCountry), x => x.id, request.cardsDefinition, since, out newCardDefinitions, out updateCardDefinitions) };
            result.cardsDefinition.newCardDefinition = newCardDefinitions.ToArray();
            result.cardsDefinition.updateCardDefinition = updateCardDefinitions.ToArray();
            result.cards = SyncCards(user, request, since);
            result.messages = SyncMessages(user, request);
            result.common = Ok();
            result.common.updateRequired = Store.UpdateRequired;
            return new runSyncronizationResponse { Result = result };
        }

        /// <summary>Rows the client lacks (created), rows it has that changed since its last sync (updated), ids it has that are gone.</summary>
        long?[] Diff<T>(T[] rows, Func<T, long> id, long[] known, DateTime? since, out List<T> created, out List<T> updated)
        {
            List<long> have = new List<long>(known ?? new long[0]);
            created = new List<T>();
            updated = new List<T>();
            foreach (T row in rows ?? new T[0])
            {
                if (!have.Contains(id(row)))
                    created.Add(row);
                else if (since == null || Store.CatalogueDateUTC > since.Value)
                    updated.Add(row);
            }
            List<long?> removed = new List<long?>();
            foreach (long knownId in have)
                if (!Array.Exists(rows ?? new T[0], row => id(row) == knownId))
                    removed.Add(knownId);
            return removed.ToArray();
        }

        cardSync SyncCards(ServerUser user, runSyncronization request, DateTime? since)
        {
            DateTime now = DateTime.UtcNow;
            List<ServerCard> held = Store.CardsOf(user);
            Dictionary<long, long> serverIds = new Dictionary<long, long>();
            List<long> mentioned = new List<long>();
            List<syncCardOut> responseNew = new List<syncCardOut>(), responseUpdate = new List<syncCardOut>(), serverUpdate = new List<syncCardOut>(), serverNew = new List<syncCardOut>();
            List<long?> removed = new List<long?>();
            foreach (syncCardIn cardIn in request.newCards ?? new syncCardIn[0])
            {
                if (cardIn == null)
                    continue;
                ServerCard card = new ServerCard { Id = Store.NextId(), UserId = user.Id };
                syncCardOut rejected = Rejection(cardIn.syncCard, card.Id, user, held);
                if (rejected != null)
                {
                    responseNew.Add(rejected);
                    continue;
                }
                Apply(card, cardIn.syncCard, now);
                Store.Cards.Add(card);
                held.Add(card);
                serverIds[cardIn.syncCard.id] = card.Id;
                mentioned.Add(card.Id);
                responseNew.Add(Out(card, user, cardIn.syncCard.id, request.dpi));
            }
            foreach (syncCardIn cardIn in request.updateCards ?? new syncCardIn[0])
            {
                if (cardIn == null)
                    continue;
                ServerCard card = held.Find(x => x.Id == cardIn.syncCard.id);
                mentioned.Add(cardIn.syncCard.id);
                if (card == null)
                {
                    removed.Add(cardIn.syncCard.id);
                    continue;
                }
                syncCardOut rejected = card.UserId == user.Id ? Rejection(cardIn.syncCard, card.Id, user, held) : null;
                if (rejected != null)
                {
                    responseUpdate.Add(rejected);
                    continue;
                }
                if (card.UserId == user.Id)
                    Apply(card, cardIn.syncCard, now);
                responseUpdate.Add(Out(card, user, card.Id, request.dpi));
            }
            foreach (long id in request.unchangedCardsId ?? new long[0])
            {
                ServerCard card = held.Find(x => x.Id == id);
                mentioned.Add(id);
                if (card == null)
                    removed.Add(id);
                else if (since == null || card.UpdatedUTC > since.Value)
                    serverUpdate.Add(Out(card, user, card.Id, request.dpi));
            }
            foreach (ServerCard card in held)
                if (!mentioned.Contains(card.Id))
                    serverNew.Add(Out(card, user, card.Id, request.dpi));

            foreach (syncFieldContent content in request.fieldContents ?? new syncFieldContent[0])
            {
                // Contents without a card belong to the user (shared by the cards of a definition).
                List<syncFieldContent> fields = user.Fields;
                long cardId = content.cardId;
                if (content.cardIdSpecified)
                {
                    ServerCard card = (cardId >= 0 || serverIds.TryGetValue(cardId, out cardId)) ? held.Find(x => x.Id == cardId && x.UserId == user.Id) : null;
                    if (card == null)
                        continue;
                    card.UpdatedUTC = now;
                    fields = card.Fields;
                }
                syncFieldContent stored = fields.Find(x => x.id == content.id);
                if (stored == null)
                {
                    stored = new syncFieldContent { id = Store.NextId(), cardId = cardId, cardIdSpecified = content.cardIdSpecified };
                    fields.Add(stored);
                }
                stored.content = content.content;
                stored.fieldDefinitionId = content.fieldDefinitionId;
            }
            List<long> knownContents = new List<long>(request.fieldContentIds ?? new long[0]);
            List<syncFieldContent> contents = user.Fields.FindAll(x => !knownContents.Contains(x.id));
            foreach (ServerCard card in held)
                contents.AddRange(card.Fields.FindAll(x => !knownContents.Contains(x.id)));

            return new cardSync
            {
                responseNewCards = responseNew.ToArray(),
                responseUpdateCards = responseUpdate.ToArray(),
                serverUpdateCards = serverUpdate.ToArray(),
                serverNewCards = serverNew.ToArray(),
                serverRemoveCards = removed.ToArray(),
                fieldContents = contents.ToArray()
            };
        }

        /// <summary>
        /// A new or changed card is rejected when another card of the user's own, of the same
        /// definition, has its number: the answer carries the device's card and an error message,
        /// and the server keeps no change. Null when the card is accepted.
        /// </summary>
        static syncCardOut Rejection(syncCard from, long cardId, ServerUser user, List<ServerCard> held)
        {
            if (string.IsNullOrEmpty(from.cardNumber) || !held.Exists(x => x.Id != cardId && x.UserId == user.Id && x.CardDefinitionId == from.cardDefinitionId && x.CardNumber == from.cardNumber))
                return null;
            return new syncCardOut { syncCard = from, originalId = from.id, errorMessage = "com.talvivia.Card.DuplicateNumber.STRING" };
        }

        static void Apply(ServerCard card, syncCard from, DateTime now)
        {
            card.CardDefinitionId = from.cardDefinitionId;
            card.CardNumber = from.cardNumber;
            card.BarcodeNumber = from.barcodeNumber;
            card.HasBarcodeNumber = !string.IsNullOrEmpty(from.barcodeNumber);
            card.ExpirationDate = from.expirationDateSpecified ? from.expirationDate : (DateTime?)null;
            card.UpdatedUTC = now;
        }

        /// <summary>A card as the user's device is to store it; originalId is the id the device sent.</summary>
        syncCardOut Out(ServerCard card, ServerUser user, long originalId, int dpi)
        {
            string number = card.HasBarcodeNumber ? card.BarcodeNumber : card.CardNumber;
            bool shared = card.UserId != user.Id;
            return new syncCardOut
            {
                syncCard = new syncCard
                {
                    id = card.Id,
                    cardDefinitionId = card.CardDefinitionId,
                    cardNumber = card.CardNumber,
                    barcodeNumber = card.BarcodeNumber,
                    hasBarcodeNumber = card.HasBarcodeNumber,
                    expirationDate = card.ExpirationDate ?? DateTime.MinValue,
                    expirationDateSpecified = card.ExpirationDate.HasValue,
                    userId = user.Id
                },
                originalId = originalId,
                urlBarCodeImage = string.IsNullOrEmpty(number) ? null : Barcodes.BarcodeUrl(card.BarcodeType, dpi, number),
                sharedCard = shared,
                readOnly = shared,
                sharingCard = !shared && Store.Shares.Exists(s => s.CardId == card.Id)
            };
        }

        messageSync SyncMessages(ServerUser user, runSyncronization request)
        {
            List<ServerCard> held = Store.CardsOf(user);
            foreach (ServerCard card in held)
                foreach (MessageTemplate template in Store.Catalogue.Messages ?? new MessageTemplate[0])
                    if (template.cardDefinitionId == card.CardDefinitionId && !Store.Messages.Exists(m => m.CardId == card.Id && m.Template == template))
                        Store.Messages.Add(new ServerMessage { Id = Store.NextId(), CardId = card.Id, Template = template, SentUTC = DateTime.UtcNow });
            List<long> known = new List<long>();
            foreach (long id in request.readMessages ?? new long[0])
            {
                Store.Messages.FindAll(m => m.Id == id).ForEach(m => m.Read = true);
                known.Add(id);
            }
            foreach (long id in request.deleteMessages ?? new long[0])
            {
                Store.Messages.FindAll(m => m.Id == id).ForEach(m => m.Deleted = true);
                known.Add(id);
            }
            known.AddRange(request.otherMessages ?? new long[0]);

            List<syncMessage> created = new List<syncMessage>();
            List<long?> deleted = new List<long?>(), read = new List<long?>();
            foreach (ServerMessage m in Store.Messages)
            {
                bool onDevice = known.Contains(m.Id), holds = held.Exists(x => x.Id == m.CardId);
                if (onDevice && (m.Deleted || !holds))
                    deleted.Add(m.Id);
                else if (onDevice && m.Read && Array.IndexOf(request.otherMessages ?? new long[0], m.Id) >= 0)
                    read.Add(m.Id);
                else if (!onDevice && holds && !m.Deleted)
                    created.Add(new syncMessage
                    {
                        id = m.Id,
                        messageCardId = m.CardId,
                        messageSubject = m.Template.subject,
                        messageContent = m.Template.content,
                        messageRead = m.Read,
                        messageSentDate = m.SentUTC,
                        messageSentDateSpecified = true,
                        messageExpirationDate = m.SentUTC.AddDays(m.Template.validDays),
                        messageExpirationDateSpecified = true,
                        messageType = m.Template.type,
                        messageTypeSpecified = true
                    });
            }
            return new messageSync { newMessages = created.ToArray(), deletedMessages = deleted.ToArray(), readMessages = read.ToArray() };
        }

        /// <summary>Trial mode: an image URL for each card number; padding slots (no number) stay null.</summary>
        generateResponse Generate(generate request)
        {
            int count = request.number == null ? 0 : request.number.Length;
            generateBarcodeResponse result = new generateBarcodeResponse { cardId = new long?[count], imageUrl = new string[count], hasBarcode = new bool?[count] };
            for (int i = 0; i < count; i++)
            {
                if (string.IsNullOrEmpty(request.number[i]))
                    continue;
                result.cardId[i] = request.cardId[i];
                result.imageUrl[i] = Barcodes.BarcodeUrl("CODE_128", request.dpi, request.number[i]);
                result.hasBarcode[i] = true;
            }
            return new generateResponse { Result = result };
        }
    }
}
