/*
 * A card list bound to the AddCard data source. Selecting a row builds a new Card from that row
 * and opens it in a modal AddCardViewForm. CardCreatedEvent is raised only when that form reports
 * the card as created; in every other case the new card is removed again. Sync-finished
 * notifications are passed to the base handler with only the add-card reload flag.
 */
using System;
using Com.Talvivia.BusinessLogic;
using WindowsMobileUI.Forms;
using SolvaNor;
using System.Windows.Forms;
using Com.Talvivia.Util;
using Com.Talvivia.Localization;
using Com.Talvivia.WebService;
using Resco.Controls.MessageBox;

namespace WindowsMobileUI.Controls
{
    internal class AddCardListUserControl : GenericCardsListUserControl
    {
        public delegate void CardCreatedEventHandler();
        public event CardCreatedEventHandler CardCreatedEvent;

        /// <summary>
        /// The base list receives the AddCard data source type and the localization key for its
        /// no-results text.
        /// </summary>
        public
        AddCardListUserControl()
            : base(GenericTableDataSourceType.AddCard, "com.talvivia.NoResultsFound.STRING")
        {
            CenterProgramNameTextInCardsList();
            CreateInformationMessageView(InformationMessageView.SingleContext.CARD_ADD);
        }

        /// <summary>
        /// isToReloadMyCardsView is dropped because this list only acts on the add-card flag.
        /// </summary>
        protected override void SyncAppServerFinishedAbstract(bool syncResult, bool isToReloadAddCardView, bool isToReloadMyCardsView)
        {
            SyncAppServerFinished(syncResult, isToReloadAddCardView);
        }

        protected override void RowSelected(SolvaNor.CardViewDTO cardViewDTO)
        {
            // A null row does nothing: no card is built and no form is opened.
            if (cardViewDTO != null)
            {
                Card newCard = AddCardImplementation.CreateNewCard(cardViewDTO);
                bool newCardIsDetached = AddCardImplementation.CheckIfNewCardIsDetached(newCard);
                if (newCard != null)
                {
                    // The using block disposes the form on both exits: on the early return after a
                    // successful create, and before the removal below.
                    using (AddCardViewForm addCardViewFormInstance = new AddCardViewForm(newCard, newCardIsDetached))
                    {
                        DialogResult dialogResult = addCardViewFormInstance.ShowDialog();
                        // CardCreatedEvent fires only when the dialog returns OK and FormResult is
                        // CARD_CREATED. Any other outcome raises nothing and removes the card.
                        if (dialogResult.Equals(DialogResult.OK))
                        {
                            AddCardViewForm.Action afterCloseViewAction = addCardViewFormInstance.FormResult;

                            // action to do after form was closed
                            if (afterCloseViewAction == AddCardViewForm.Action.CARD_CREATED)
                            {
                                if (CardCreatedEvent != null)
                                {
                                    CardCreatedEvent();
                                }
                                // Returning here skips the removal, so a created card stays
                                // stored.
                                return;
                            }
                        }
                    }
                    // CreateNewCard stored the card before the form opened: a form left without
                    // creating it (Cancel, closed) leaves no card behind.
                    Card.RemoveCard(newCard);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

    }
}
