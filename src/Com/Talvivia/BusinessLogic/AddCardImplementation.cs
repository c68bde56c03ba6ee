using SolvaNor;
using Com.Talvivia.Util;

namespace Com.Talvivia.BusinessLogic
{
    /// <summary>
    /// Creates the card a catalogue row stands for, before its edit view opens.
    /// </summary>
    public static class AddCardImplementation
    {
        /// <summary>
        /// Stores a new card of the row's card definition for the active user (-1 when no user is
        /// active, a trial card), under a negative id as unsynced records get. A user who already
        /// holds an original card of that definition gets the new one detached.
        /// </summary>
        public static Card CreateNewCard(CardViewDTO cardViewDTO)
        {
            User user = User.GetActiveUser();
            long userId = -1;
            if (user != null)
            {
                userId = user.Id;
            }

            Card card = new Card();
            card.cardId = NegativeIndexCounter.CurrentIndex();
            card.cardCarddefinitionId = cardViewDTO.carddefinitionabstractId;
            card.cardUserId = userId;
            card.cardDetached = Card.UserContainsOriginalCardForCardDefinition(card.cardCarddefinitionId, userId);

            Card.CreateCard(card);
            return card;
        }

        /// <summary>
        /// True when the new card was stored detached; false for null.
        /// </summary>
        public static bool CheckIfNewCardIsDetached(Card card)
        {
            return card != null && card.cardDetached;
        }
    }
}
