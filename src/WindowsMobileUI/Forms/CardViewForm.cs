/*
 * A modal form that shows one card, with an Options menu holding messages, edit, remove, more info
 * and zoom-barcode items. Removing a card runs locally when the card is not synced or the user is
 * not logged in. Otherwise a RemoveCardImplementation request goes to the server. If that request
 * fails and flags the card as shared, the user may send a second request that also removes the
 * shares. Server responses can arrive on another thread and are marshalled to the UI thread with
 * Invoke. On success the form sets DialogResult OK and FormResult CARD_DELETED, then closes. The
 * form also listens to the sync-finished event on SyncApplicationImplementation and leaves any
 * open edit or detach view when a sync ends; Dispose unhooks these handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Com.Talvivia.BusinessLogic;
using Com.Talvivia.Controller;
using Com.Talvivia.Localization;
using Com.Talvivia.Util;
using Com.Talvivia.WebService;
using SolvaNor;
using Resco.Controls.MessageBox;
using WindowsMobileUI.Controls;

namespace WindowsMobileUI.Forms
{
    public class CardViewForm : GenericCardViewForm
    {
        /// <summary>
        /// Holds NOTHING, the first enum member, until RemoveCardSuccess sets CARD_DELETED; callers
        /// read it through FormResult once the dialog has closed.
        /// </summary>
        CardViewForm.Action formResult;
        /// <summary>
        /// Parent of all option items. It is created only in InitializeMenuItems, and only when
        /// cardViewUserControl exists, so every method that adds or removes items assumes that has
        /// already happened.
        /// </summary>
        private MenuItem optionsMenuItem;
        private MenuItem removeMenuItem;
        private MenuItem moreInfoMenuItem;
        private MenuItem editMenuItem;
        /// <summary>
        /// A new instance is created on each AddMessageItem call.
        /// </summary>
        private MenuItem messagesMenuItem;
        private MenuItem zoomBarcodeMenuItem;
        /// <summary>
        /// The plain server removal in flight. It stays subscribed until
        /// DisposeRemoveCardImplementation unhooks it and sets it to null.
        /// </summary>
        RemoveCardImplementation removeCardImple;
        /// <summary>
        /// The second request, which removes both the card and its shares. It is only created after
        /// a plain removal fails for a shared card.
        /// </summary>
        RemoveCardImplementation removeSharesAndCardImple;
        public Action FormResult
        {
            get
            {
                return formResult;
            }
        }
        /// <summary>
        /// Relays the messages form's read notification to whoever opened this form.
        /// </summary>
        public delegate void MessageReadCompletedEventHandler();
        public event MessageReadCompletedEventHandler MessageReadCompletedEvent;
        public delegate void MessageRemovedCompletedEventHandler();
        public event MessageRemovedCompletedEventHandler MessageRemovedCompletedEvent;
        private UserDefaults userDefaults = new UserDefaults();
        /// <summary>
        /// The sync event is hooked through the type itself, not through an instance, so Dispose
        /// has to unhook it. The barcode and message handlers are only attached when the card
        /// control exists.
        /// </summary>
        public CardViewForm(Card selectedCard)
            : base(selectedCard, new CardViewUserControl("com.talvivia.Card.Edit.NotEditable.STRING", false, null, true, true))
        {
            SyncApplicationImplementation.SyncAppFinishedEvent += new SyncApplicationImplementation.SyncAppFinishedEventHandler(SyncAppServerFinishedAction);
            if (cardViewUserControl != null)
            {
                cardViewUserControl.BarcodeImageUpdated += new GenericCardViewUserControl.BarcodeImageUpdatedHandler(CardViewUserControl_BarcodeImageUpdated);
                cardViewUserControl.BarcodeImageClicked += new GenericCardViewUserControl.BarcodeImageClickedHandler(CardViewUserControl_BarcodeImageClicked);
                cardViewUserControl.CardHasMessages += new GenericCardViewUserControl.CardHasMessagesHandler(AddMessageItem);
            }
        }

        /// <summary>
        /// Appends the messages item to the end of Options. When InitializeMenuItems calls it, the
        /// item comes first. When the CardHasMessages event calls it later, the item follows those
        /// already present. optionsMenuItem must already be built.
        /// </summary>
        private void AddMessageItem()
        {
            messagesMenuItem = new MenuItem();
            optionsMenuItem.MenuItems.Add(messagesMenuItem);
            messagesMenuItem.Text = Localize.LocalizeString("com.talvivia.Messages.Title.STRING").ToLower();
            messagesMenuItem.Click += new EventHandler(MessagesMenuItem_Click);
        }
        /// <summary>
        /// Builds Options in this order: messages (only when the card has any), edit, remove, more
        /// info, and zoom (only when the barcode is visible). Nothing is built without a card
        /// control.
        /// </summary>
        protected override void InitializeMenuItems()
        {
            if (cardViewUserControl != null)
            {
                backPreviousViewMenuItem.Text = Localize.LocalizeString("com.talvivia.Back.STRING");
                optionsMenuItem = new MenuItem();
                menu.MenuItems.Add(optionsMenuItem);
                optionsMenuItem.Text = Com.Talvivia.Localization.Localize.LocalizeString("com.talvivia.Options.STRING");
                if (HasMessages())
                {
                    AddMessageItem();
                }
                editMenuItem = new MenuItem();
                editMenuItem.Text = Localize.LocalizeString("com.talvivia.Edit.STRING").ToLower();
                editMenuItem.Click += new EventHandler(EditMenuItem_Click);
                optionsMenuItem.MenuItems.Add(editMenuItem);
                removeMenuItem = new MenuItem();
                removeMenuItem.Text = Localize.LocalizeString("com.talvivia.Card.RemoveCard.Icon.Title.STRING").ToLower();
                removeMenuItem.Click += new EventHandler(RemoveMenuItem_Click);
                optionsMenuItem.MenuItems.Add(removeMenuItem);
                moreInfoMenuItem = new MenuItem();
                moreInfoMenuItem.Text = Localize.LocalizeString("com.talvivia.Card.ExtraInfo.STRING").ToLower();
                moreInfoMenuItem.Click += new EventHandler(MoreInfoMenuItem_Click);
                optionsMenuItem.MenuItems.Add(moreInfoMenuItem);
                zoomBarcodeMenuItem = new MenuItem();
                zoomBarcodeMenuItem.Text = Localize.LocalizeString("com.talvivia.Card.ZoomBarcode.Title.STRING").ToLower();
                zoomBarcodeMenuItem.Click += new EventHandler(ZoomBarcodeMenuItem_Click);
                if (cardViewUserControl.IsBarcodeImageVisible())
                {
                    optionsMenuItem.MenuItems.Add(zoomBarcodeMenuItem);
                }
            }

        }

        /// <summary>
        /// Looks up the messages stored for the current card's id and returns true when there is at
        /// least one.
        /// </summary>
        private bool HasMessages()
        {
            List<SolvaNor.Message> messages = SolvaNor.Message.GetMessagesByCard(cardViewUserControl.CurrentCard.cardId);
            if (messages.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Taking the zoom item out and adding it back puts it at the end and keeps it listed at
        /// most once. For example, if the barcode becomes hidden, the item is removed and not
        /// re-added.
        /// </summary>
        private void ReloadZoomBarcodeMenuItemVisibility()
        {
            // Removing an item that is not listed throws under Mono, so it is checked first.
            if (optionsMenuItem.MenuItems.Contains(zoomBarcodeMenuItem))
            {
                optionsMenuItem.MenuItems.Remove(zoomBarcodeMenuItem);
            }
            if (cardViewUserControl.IsBarcodeImageVisible())
            {
                optionsMenuItem.MenuItems.Add(zoomBarcodeMenuItem);
            }
        }

        /// <summary>
        /// Read-only cards, or a missing card control, get the permission-denied message instead of
        /// edit mode.
        /// </summary>
        private void EditMenuItem_Click(object sender, EventArgs e)
        {
            if (cardViewUserControl != null && !cardViewUserControl.CurrentCard.cardReadOnly)
            {
                EnterIntoEditingMode();
            }
            else
            {
                MessageBoxEx.Show(Localize.LocalizeString("com.talvivia.Card.Edit.Title.STRING") + ": " + Localize.LocalizeString("com.talvivia.Card.Edit.PermissionDenied.String"));
            }
        }

        /// <summary>
        /// The handlers are attached to a dialog instance that the using block disposes once
        /// ShowDialog returns.
        /// </summary>
        private void MessagesMenuItem_Click(object sender, EventArgs e)
        {
            using (CardMessagesViewForm cardMessagesViewForm = new CardMessagesViewForm(cardViewUserControl.CurrentCard))
            {
                cardMessagesViewForm.MessageRemovedCompletedEvent += new CardMessagesViewForm.MessageRemovedCompletedEventHandler(MessageRemoved);
                cardMessagesViewForm.MessageReadCompletedEvent += new CardMessagesViewForm.MessageReadCompletedEventHandler(MessageRead);
                cardMessagesViewForm.ZeroMessagesEvent += new CardMessagesViewForm.ZeroMessagesEventHandler(ZeroMessages);
                cardMessagesViewForm.ShowDialog();
            }
        }

        /// <summary>
        /// Raised by the messages form when no messages are left. The Contains check makes this a
        /// no-op when the item is already gone.
        /// </summary>
        private void ZeroMessages()
        {
            // remove the message item
            if (optionsMenuItem.MenuItems.Contains(messagesMenuItem))
            {
                optionsMenuItem.MenuItems.Remove(messagesMenuItem);
            }
            
        }

        /// <summary>
        /// Relays the read notification so the owner can refresh its list.
        /// </summary>
        private void MessageRead()
        {
            // update the cardsList
            if (MessageReadCompletedEvent != null)
            {
                MessageReadCompletedEvent();
            }
        }
        
        /// <summary>
        /// Relays the removal notification in the same way as MessageRead.
        /// </summary>
        private void MessageRemoved()
        {
            // update the cardsList
            if (MessageRemovedCompletedEvent != null)
            {
                MessageRemovedCompletedEvent();
            }
        }

        /// <summary>
        /// Collects three facts: whether the card is synced, whether the user is logged in, and,
        /// when offline, the user's No/Yes choice. It then passes one flag to RemoveCardAction.
        /// Answer index 1 means Yes. A dismissed list returns null, which leaves shouldContinue
        /// true.
        /// </summary>
        private void RemoveMenuItem_Click(object sender, EventArgs e)
        {
            Card cardToRemove = cardViewUserControl.CurrentCard;
            bool cardAlreadyInMobile = cardToRemove.IsCardSync();
            bool loggedIn = Util.IsUserLoggedIn();
            bool shouldContinue = true;
            // check if we are in offline mode
            if (CommunicationState.OFFLINE.Equals(Reachability.IsNetworkReachable()))
            {
                int? answerIndex = MessageBoxEx.ShowList(
                    Localize.LocalizeString("com.talvivia.OfflineMode.AlertTitle.STRING") + ": " + Localize.LocalizeString("com.talvivia.OfflineMode.AlertMessage.STRING"),
                    true,
                    null,
                    new string[] { 
                                Localize.LocalizeString("com.talvivia.No.STRING"),
                                Localize.LocalizeString("com.talvivia.Yes.STRING")});

                if (answerIndex != null)
                {
                    // Example: offline and the user picks No, so answerIndex is 0, shouldContinue
                    // is false, and RemoveCardAction returns at once.
                    shouldContinue = answerIndex == 1;
                }

            }
            // The argument is true only for a card that would take the server path (continuing,
            // synced, logged in). When the alert reports it was shown, the removal does not go
            // ahead.
            bool isInternetRequiredAlertShowed = InternetRequiredAlert.ShowInternetRequiredAlert(shouldContinue && cardAlreadyInMobile && loggedIn);

            RemoveCardAction(shouldContinue && !isInternetRequiredAlertShowed);
        }

        
        /// <summary>
        /// Three gates come before any removal: the incoming flag, an app update being required,
        /// and a No/Yes confirmation. Only index 1 (Yes) removes; No or a dismissed list leaves the
        /// card alone.
        /// </summary>
        private void RemoveCardAction(bool shouldContinue)
        {
            // if is not reachable, jump
            if (!shouldContinue)
            {
                return;
            }

            if (Util.UpdateRequired)
            {
                MessageBoxEx.Show(Localize.LocalizeString("com.talvivia.UpdateRequired.Title.STRING") + ": " + Localize.LocalizeString("com.talvivia.UpdateRequired.Description.STRING"));
                return;
            }

            String title = Localize.LocalizeString("com.talvivia.Card.RemoveCard.Title.STRING");
            String description = Localize.LocalizeString("com.talvivia.Card.RemoveCard.Description.STRING");

            bool removeCard = false;
            int? answerIndex = MessageBoxEx.ShowList(title + ": " + description, true, null, new string[] { Localize.LocalizeString("com.talvivia.No.STRING"), Localize.LocalizeString("com.talvivia.Yes.STRING") });
            if (answerIndex != null)
            {
                removeCard = answerIndex == 1;
            }

            if (removeCard)
            {
                Card currentCard = cardViewUserControl.CurrentCard;
                // Check if card is not synchronized or if user is not logged in
                if ((!currentCard.IsCardSync()) || (!Util.IsUserLoggedIn()))
                {
                    try
                    {
                        currentCard.RemoveCard();
                        RemoveCardSuccess(title, Localize.LocalizeString("com.talvivia.Card.RemoveCard.SuccessResponse.STRING"));
                    }
                    catch (Exception ex)
                    {
                        // The exception message is passed through Localize as if it were a string
                        // key.
                        MessageBoxEx.Show(title + ": " + Localize.LocalizeString(ex.Message));
                    }
                }
                else
                {
                    // Remove only the card on the server
                    DisposeRemoveCardImplementation();
                    // Stopped in RemoveCardImple_ServerResponseAbstract.
                    LoadingViewFullScreenController.ShowLoadingScreenInFullScreen(Localize.LocalizeString("com.talvivia.Sending.Remove.STRING"));
                    removeCardImple = new RemoveCardImplementation(cardViewUserControl.CurrentCard);
                    removeCardImple.ServerResponse += new GenericImplementation.ServerResponseHandler(RemoveCardImple_ServerResponse);
                    // The result arrives through RemoveCardImple_ServerResponse; this method
                    // returns while the loading screen is still up.
                    removeCardImple.RemoveCard();
                }
            }
        }

        // To be used when we need to interpart remove card response
        // because this callback comes from separeted thread
        delegate void RemoveCardImple_ServerResponseHandlerCallBack(string title, string description, bool operationResult, object cardShared);
        /// <summary>
        /// The response may be raised on a worker thread. Invoke runs the Abstract method on the UI
        /// thread, with the arguments packed in the delegate's parameter order. On the UI thread it
        /// is called directly.
        /// </summary>
        private void RemoveCardImple_ServerResponse(string title, string description, bool operationResult, object cardShared)
        {
            if (this.InvokeRequired)
            {
                RemoveCardImple_ServerResponseHandlerCallBack d = new RemoveCardImple_ServerResponseHandlerCallBack(RemoveCardImple_ServerResponseAbstract);
                object[] inputArray = new object[] { title, description, operationResult, cardShared };
                base.Invoke(d, inputArray);
                return;
            }
            RemoveCardImple_ServerResponseAbstract(title, description, operationResult, cardShared);
        }
        /// <summary>
        /// Stops the loading screen before any dialog is shown. On failure, cardShared counts as a
        /// shared flag only when it is non-null, so a null value shows the server message as an
        /// error. For a shared card, the server's description becomes the No/Yes question.
        /// </summary>
        private void RemoveCardImple_ServerResponseAbstract(string title, string description, bool operationResult, object cardShared)
        {

            LoadingViewFullScreenController.StopLoadingScreenInFullScreen();

            if (operationResult)
            {
                RemoveCardSuccess(title, Localize.LocalizeString("com.talvivia.Card.RemoveCard.SuccessResponse.STRING"));
            }
            else
            {
                bool isSharedCard = false;
                if (cardShared != null)
                {
                    // When present, cardShared is unboxed as a bool.
                    isSharedCard = (bool)cardShared;
                }
                if (isSharedCard)
                {
                    bool removeSharesAndCard = false;
                    int? answerIndex = MessageBoxEx.ShowList(title + ": " + description, true, null, new string[] { Localize.LocalizeString("com.talvivia.No.STRING"), Localize.LocalizeString("com.talvivia.Yes.STRING") });
                    if (answerIndex != null)
                    {
                        removeSharesAndCard = answerIndex == 1;

                    }
                    if (removeSharesAndCard)
                    {
                        // Remove Card And Shares
                        DisposeRemoveCardImplementation();
                        LoadingViewFullScreenController.ShowLoadingScreenInFullScreen(Localize.LocalizeString("com.talvivia.Sending.Remove.STRING"));
                        removeSharesAndCardImple = new RemoveCardImplementation(cardViewUserControl.CurrentCard);
                        removeSharesAndCardImple.ServerResponse += new GenericImplementation.ServerResponseHandler(RemoveSharesAndCardImple_ServerResponse);
                        removeSharesAndCardImple.RemoveSharesAndCard();
                    }
                }
                else
                {
                    MessageBoxEx.Show(title + ": " + description);
                }
            }
        }

        // To be used when we need to interpart remove card response
        // because this callback comes from separeted thread
        delegate void RemoveSharesAndCardImple_ServerResponseHandlerCallBack(string title, string description, bool operationResult, object obj);
        /// <summary>
        /// Same thread marshalling as RemoveCardImple_ServerResponse, for the second request.
        /// </summary>
        private void RemoveSharesAndCardImple_ServerResponse(string title, string description, bool operationResult, object obj)
        {
            if (this.InvokeRequired)
            {
                RemoveSharesAndCardImple_ServerResponseHandlerCallBack d = new RemoveSharesAndCardImple_ServerResponseHandlerCallBack(RemoveSharesAndCardImple_ServerResponseAbstract);
                object[] inputArray = new object[] { title, description, operationResult, obj };
                base.Invoke(d, inputArray);
                return;
            }
            RemoveSharesAndCardImple_ServerResponseAbstract(title, description, operationResult, obj);
        }

        /// <summary>
        /// Unhooks the finished request, then stops the loading screen. On success the server's
        /// description is shown rather than the local success string.
        /// </summary>
        private void RemoveSharesAndCardImple_ServerResponseAbstract(string title, string description, bool operationResult, object obj)
        {
            DisposeRemoveSharesCardImplementation();
            LoadingViewFullScreenController.StopLoadingScreenInFullScreen();

            if (operationResult)
            {
                RemoveCardSuccess(title, description);
            }
            else
            {
                MessageBoxEx.Show(title + ": " + description);
            }

        }

        /// <summary>
        /// Unhooks both requests, then sets DialogResult and formResult before Close. A caller that
        /// checks FormResult after ShowDialog returns therefore sees CARD_DELETED.
        /// </summary>
        private void RemoveCardSuccess(String title, String description)
        {
            DisposeRemoveCardImplementation();
            DisposeRemoveSharesCardImplementation();
            MessageBoxEx.Show(title + ": " + description);
            this.DialogResult = DialogResult.OK;
            formResult = CardViewForm.Action.CARD_DELETED;
            Close();
        }


        private void ZoomBarcodeMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item reuses the barcode click path, with the same visibility and image
            // checks.
            CardViewUserControl_BarcodeImageClicked();
        }


        /// <summary>
        /// withSuccess is not used: both outcomes restore the back and Options menus.
        /// </summary>
        protected override void LeaveEditCardView(bool withSuccess)
        {
            DisposeEditMenuItems();
            ShowMainMenuItems();
        }

        private void ShowMainMenuItems()
        {
            UpdateMenuItems(backPreviousViewMenuItem, optionsMenuItem);
        }

        /// <summary>
        /// Opens the full-screen view only when three things hold: the card references a barcode
        /// image, the barcode is visible, and the stored image loads. The reference is passed on as
        /// a long id.
        /// </summary>
        private void CardViewUserControl_BarcodeImageClicked()
        {
            if (cardViewUserControl.CurrentCard.cardBarCodeImage != null && cardViewUserControl.IsBarcodeImageVisible())
            {
                Image barcodeDBImage = cardViewUserControl.GetBarcodeDBImage();

                if (barcodeDBImage != null)
                {
                    using (FullScreenImageViewForm fullScreenImageViewForm = new FullScreenImageViewForm(WebImageType.Permanent, (long)cardViewUserControl.CurrentCard.cardBarCodeImage, barcodeDBImage))
                    {
                        fullScreenImageViewForm.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// A newly loaded or changed barcode can switch visibility, so the zoom item is
        /// re-evaluated.
        /// </summary>
        private void CardViewUserControl_BarcodeImageUpdated()
        {
            ReloadZoomBarcodeMenuItemVisibility();
        }

        private void MoreInfoMenuItem_Click(object sender, EventArgs e)
        {
            ShowCardMoreInfoView();
        }

        /// <summary>
        /// Passes the sync result and the changed card ids to the card control on the calling
        /// thread. The view handling then runs on the UI thread. Without a card control, nothing
        /// happens.
        /// </summary>
        private void SyncAppServerFinishedAction(bool syncResult, Dictionary<long, long> hashTableWithChangedCardsIds, bool isToReloadAddCardView, bool isToReloadMyCardsView, bool isToReloadCountries, bool isToReloadCategories)
        {
            if (cardViewUserControl != null)
            {
                cardViewUserControl.SyncAppServerFinished(syncResult, hashTableWithChangedCardsIds);

                if (this.InvokeRequired)
                {
                    base.Invoke(new SyncAppServerFinishedActionAbstractHandlerCallBack(SyncAppServerFinishedActionAbstract), new object[] { });
                    return;
                }
                SyncAppServerFinishedActionAbstract();
            }
        }

        private delegate void SyncAppServerFinishedActionAbstractHandlerCallBack();
        /// <summary>
        /// Detach takes precedence: when both sub-views are set, only LeaveDetachOptionsView runs.
        /// The message is shown once whenever either view was open, and nothing happens in the
        /// normal view.
        /// </summary>
        private void SyncAppServerFinishedActionAbstract()
        {
            if (editCardFieldUserControl != null || detachOptionsUserControl != null)
            {
                if (detachOptionsUserControl != null)
                {
                    LeaveDetachOptionsView();
                }
                else if (editCardFieldUserControl != null)
                {
                    LeaveCardFieldEditionView();
                }
                // Show message - Leaving because of synchronization 
                MessageBoxEx.Show(Localize.LocalizeString("com.talvivia.Card.Edit.MessageAfterFinishSynchronization.STRING"));
            }
        }


        # region overrides

        /// <summary>
        /// The barcode loads before the form is shown, when no control reads as visible yet, so
        /// the zoom item is placed again once the form is on screen.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (cardViewUserControl != null)
            {
                ReloadZoomBarcodeMenuItemVisibility();
            }
        }

        /// <summary>
        /// When the close was not started by the back button, an active sub-view cancels the close
        /// and runs its own done or cancel action instead, so closing steps out of that view first.
        /// In the Normal view the close goes ahead. SuspendLayout and ResumeLayout group the layout
        /// changes made while leaving the view.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            SuspendLayout();

            if (!backButtonPressed)
            {
                switch (currentView)
                {
                    case ViewStateType.Detach:
                        CancelDetachOptionsAction();
                        e.Cancel = true;
                        break;

                    case ViewStateType.EditField:
                        DoneCardFieldEditionButtonAction();
                        e.Cancel = true;
                        break;

                    case ViewStateType.EditCard:
                        DoneEditionButtonAction();
                        e.Cancel = true;
                        break;
                }
            }

            base.OnClosing(e);

            ResumeLayout();
        }

        /// <summary>
        /// Unhooks the sync event, the barcode handlers, the menu click handlers and both removal
        /// requests before base disposal. DisposeEditGUIControllers runs twice, and the second call
        /// finds no handlers left to remove.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeEditGUIControllers();
                DisposeRemoveCardImplementation();
                DisposeRemoveSharesCardImplementation();
                SyncApplicationImplementation.SyncAppFinishedEvent -= new SyncApplicationImplementation.SyncAppFinishedEventHandler(SyncAppServerFinishedAction);
                if (cardViewUserControl != null)
                {
                    cardViewUserControl.BarcodeImageUpdated -= new GenericCardViewUserControl.BarcodeImageUpdatedHandler(CardViewUserControl_BarcodeImageUpdated);
                    cardViewUserControl.BarcodeImageClicked -= new GenericCardViewUserControl.BarcodeImageClickedHandler(CardViewUserControl_BarcodeImageClicked);
                }

                if (removeMenuItem != null)
                {
                    removeMenuItem.Click -= new EventHandler(RemoveMenuItem_Click);
                }
                if (moreInfoMenuItem != null)
                {
                    moreInfoMenuItem.Click -= new EventHandler(MoreInfoMenuItem_Click);
                }

                DisposeEditGUIControllers();
                
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The null checks cover menus that were never built because there was no card control.
        /// </summary>
        private void DisposeEditGUIControllers()
        {
            if (editMenuItem != null)
            {
                editMenuItem.Click -= new EventHandler(EditMenuItem_Click);
            }
            if (zoomBarcodeMenuItem != null)
            {
                zoomBarcodeMenuItem.Click -= new EventHandler(ZoomBarcodeMenuItem_Click);
            }
        }

        /// <summary>
        /// Unsubscribes the request and drops the reference. It can be called repeatedly: once the
        /// field is null it does nothing.
        /// </summary>
        private void DisposeRemoveCardImplementation()
        {
            if (removeCardImple != null)
            {
                removeCardImple.ServerResponse -= new RemoveCardImplementation.ServerResponseHandler(RemoveCardImple_ServerResponse);
                removeCardImple = null;
            }
        }

        /// <summary>
        /// Same pattern as DisposeRemoveCardImplementation, for the shares-and-card request.
        /// </summary>
        private void DisposeRemoveSharesCardImplementation()
        {
            if (removeSharesAndCardImple != null)
            {
                removeSharesAndCardImple.ServerResponse -= new RemoveCardImplementation.ServerResponseHandler(RemoveSharesAndCardImple_ServerResponse);
                removeSharesAndCardImple = null;
            }
        }

        #endregion

        /// <summary>
        /// Result read by the opener after the dialog closes. NOTHING is the default; only
        /// RemoveCardSuccess sets CARD_DELETED.
        /// </summary>
        public enum Action
        {
            NOTHING,
            CARD_DELETED
        }

    }
}
