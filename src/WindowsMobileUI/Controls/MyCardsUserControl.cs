/*
 * A card list bound to the MyCards data source, with an empty-result text key and image priority
 * set in the constructor. Selecting a row looks the card up by id and opens it in a modal
 * CardViewForm. Read and remove notifications from that form are routed to one handler. The list
 * reloads only when the form closes with OK and reports CARD_DELETED.
 */
using System;
using System.Windows.Forms;
using SolvaNor;
using WindowsMobileUI.Forms;
using Com.Talvivia.BusinessLogic;
using Resco.Controls.AdvancedList;

namespace WindowsMobileUI.Controls
{
    class MyCardsUserControl : GenericCardsListUserControl
    {
        public MyCardsUserControl() : base(GenericTableDataSourceType.MyCards, "com.talvivia.MyCards.NoResultsFound.STRING")
        {
            this.ImagesHasPriority = true;
        }

        #region AppServerSyncEvents

        /// <summary>
        /// Of the sync flags, only isToReloadMyCardsView is passed on; the add-card flag does not
        /// concern this list.
        /// </summary>
        protected override void SyncAppServerFinishedAbstract(bool syncResult,
                                                              bool isToReloadAddCardView,
                                                              bool isToReloadMyCardsView
        )
        {
            this.SyncAppServerFinished(syncResult, isToReloadMyCardsView);
        }

        #endregion

        #region GenericAbstractListView Implement

        protected override void RowSelected(CardViewDTO cardViewDTO)
        {
            // If no card matches the id, nothing opens.
            Card selectedCard = Card.GetCardById(cardViewDTO.cardId);
            if (selectedCard != null)
            {
                // The using block disposes the form after ShowDialog returns, so its event
                // subscriptions do not keep this control alive.
                using (CardViewForm cardViewForm = new CardViewForm(selectedCard))
                {
                    // Read and removed notifications both go to the same MessageModificationAction
                    // handler.
                    cardViewForm.MessageReadCompletedEvent +=
                        new CardViewForm.MessageReadCompletedEventHandler(this.MessageModificationAction);
                    cardViewForm.MessageRemovedCompletedEvent +=
                        new CardViewForm.MessageRemovedCompletedEventHandler(this.MessageModificationAction);

                    DialogResult dialogResult = cardViewForm.ShowDialog();
                    // Any result other than OK with CARD_DELETED leaves the list as it is.
                    if (dialogResult.Equals(DialogResult.OK))
                    {
                        CardViewForm.Action formEvent = cardViewForm.FormResult;
                        switch (formEvent)
                        {
                            case CardViewForm.Action.CARD_DELETED:
                                //reload complete view form, due to database sql sentence (detail view message)
                                this.ReloadListDataContents();
                                break;
                        }
                    }
                }
            }
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion
    }
}
