/*
 * Runs one background synchronization with a server and reports the outcome through static events.
 * The static Start methods check the offline mode, the time since the last sync and the network,
 * create a new instance, and set syncIsRunning under a lock so only one run starts at a time.
 * Logged-in users get a full sync: SyncApplicationServer builds a runSyncronization request from
 * local data and begins an asynchronous SOAP call, and SyncApplicationCallBack writes the response
 * into local tables, stores the new sync date, and works out which views need reloading. Users who
 * are not logged in get only barcode generation for trial cards. Both paths end in
 * SendServerResponse, which raises one event, and each path clears syncIsRunning when it finishes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web.Services.Protocols;
using SolvaNor;
using Com.Talvivia.Localization;
using Com.Talvivia.Util;
using Com.Talvivia.WebService;

namespace Com.Talvivia.BusinessLogic
{
    public class SyncApplicationImplementation
    {
        //----------------------------- Sender event definitions -----------------------------

        public delegate void SyncAppFinishedDownloadEventHandler();

        /// <summary>
        /// Receives the overall result, the dictionary built from the new-card responses, and flags
        /// telling the UI which views or lists to reload.
        /// </summary>
        public delegate void SyncAppFinishedEventHandler(
            bool result,
            Dictionary<long, long> hashTableWithChangedCardsIds,
            bool isToReloadAddCardView,
            bool isToReloadMyCardsView,
            bool isToReloadCountries, 
            bool isToReloadCategories);

        public delegate void SyncAppFinishedForSignInAccountEventHandler(bool result);

        public delegate void SyncAppFinishedWithMessageEventHandler(bool result, string messageTitle, string messageDescription);

        // Occours when the result from server is sent
        public static event SyncAppFinishedEventHandler SyncAppFinishedEvent;
        /// <summary>
        /// Chosen over the other finish events whenever a title and a description are both set at
        /// reporting time and a handler is attached.
        /// </summary>
        public static event SyncAppFinishedWithMessageEventHandler SyncAppFinishedWithMessageEvent;
        /// <summary>
        /// Raised instead of SyncAppFinishedEvent when the run was started after an account
        /// sign-in.
        /// </summary>
        public static event SyncAppFinishedForSignInAccountEventHandler SyncAppFinishedForSignInAccountEvent;
        /// <summary>
        /// Raised, for sign-in runs only, after a successful response arrives and before the local
        /// tables are written.
        /// </summary>
        public static event SyncAppFinishedDownloadEventHandler SyncAppFinishedDownloadEvent;

        /// <summary>
        /// The most recently started instance; replacing or clearing it does not stop a call in
        /// flight, because the callbacks hold their own reference to the instance they were started
        /// from.
        /// </summary>
        private static SyncApplicationImplementation syncAppObject;
        /// <summary>
        /// The field contents sent in the request, kept so SynchronizeDB can pass the same array to
        /// SyncLocalDBCardTable along with the server answer.
        /// </summary>
        private syncFieldContent[] syncFieldContentsVar;
        /// <summary>
        /// Together with messageDescription, when both are non-empty at reporting time the message
        /// event is used; on failure both are overwritten with the error text.
        /// </summary>
        private string messageTitle;
        private string messageDescription;
        /// <summary>
        /// Routes the finish to the sign-in event and triggers the download event; reset to false
        /// after each report.
        /// </summary>
        private bool syncAfterAccountSignIn;

        /// <summary>
        /// Guards syncAppObject; lockObjectSyncIsRunning below guards syncIsRunning and is taken
        /// inside this lock in the start path.
        /// </summary>
        private static Object lockSyncAppObject = new Object();
        private static Object lockObjectSyncIsRunning = new Object();
        /// <summary>
        /// True from the moment a run is dispatched until its callback, or the no-work branch of
        /// barcode generation, clears it.
        /// </summary>
        private static bool syncIsRunning = false;

        //----------------------------- START AND DISPOSE SyncApplicationImplementation SECTION -----------------------------

        public static bool SyncIsRunning
        {
            // Read without taking lockObjectSyncIsRunning, so it reflects the flag at the moment
            // of reading only.
            get { return syncIsRunning; }
        }

        /// <summary>
        /// Clears the running flag and the current instance first, so the guard in the start method
        /// lets this run go ahead, then starts without the recency check and with offline mode
        /// overridden.
        /// </summary>
        public static void StartAccountSyncAppObject(string msgTitle, string msgDescription)
        {
            syncIsRunning = false;
            DisposeSyncAppObject();
            syncAppObject = null;

            StartSyncAppObject(false, msgTitle, msgDescription, true, true);
        }

        public static void StartSyncAppObject()
        {
            StartSyncAppObject(false, null, null, false, false);
        }

        public static void StartSyncAppObject(bool checkIfLastSyncWasRecently)
        {
            StartSyncAppObject(checkIfLastSyncWasRecently, null, null, false, false);
        }

        public static void StartSyncAppObject(bool checkIfLastSyncWasRecently, string msgTitle, string msgDescription, bool syncAfterAccountSignIn)
        {
            StartSyncAppObject(checkIfLastSyncWasRecently, msgTitle, msgDescription, syncAfterAccountSignIn, false);
        }

        /// <summary>
        /// Checks in order: offline mode unless overridden, then the optional recency check, then
        /// real reachability and the running flag; any failed check returns without raising an
        /// event.
        /// </summary>
        public static void StartSyncAppObject(bool checkIfLastSyncWasRecently, string msgTitle, string msgDescription, bool syncAfterAccountSignIn, bool overrideOfflineMode)
        {
            DateTime? userLastSyncDateUTC = User.GetUserLastSyncDateUTC();

            if (!CommunicationState.OFFLINE.Equals(Reachability.IsNetworkReachable()) || overrideOfflineMode)
            {
                userLastSyncDateUTC = User.GetUserLastSyncDateUTC();

                if (checkIfLastSyncWasRecently)
                {
                    if (userLastSyncDateUTC != null && userLastSyncDateUTC.HasValue)
                    {
                        // Example: if the minimum constant were 10, a sync finished 4 minutes ago
                        // gives TotalMinutes 4 < 10, and the method returns without starting.
                        TimeSpan minutesBetweenLastSync = DateTime.Now.ToUniversalTime().Subtract(userLastSyncDateUTC.Value);
                        if (minutesBetweenLastSync.TotalMinutes < GlobalApplicationConstants.MinimumDateTimeDifferenceBetweenNowAndLastUserSyncInMininutes)
                        {
                            return;
                        }
                    }
                }

                lock (lockSyncAppObject)
                {
                    if (syncAppObject != null)
                    {
                        syncAppObject = null;
                    }

                    // A new instance replaces the old one even when a run is already in progress
                    // and nothing new gets started below.
                    syncAppObject = new SyncApplicationImplementation(msgTitle, msgDescription, syncAfterAccountSignIn);

                    lock (lockObjectSyncIsRunning)
                    {
                        // Uses the reachability check that ignores offline mode, so even with
                        // overrideOfflineMode set, an actual connection is needed.
                        if (syncAppObject != null && syncIsRunning == false && CommunicationState.YES.Equals(Reachability.IsNetworkReachableIgnoreOffline()))
                        {
                            syncIsRunning = true;

                            if (WebService.Util.IsUserLoggedIn())
                            {
                                // The last sync date travels as the work item state and is cast
                                // back in the private overload.
                                ThreadPool.QueueUserWorkItem(new WaitCallback(syncAppObject.SyncApplicationServer), userLastSyncDateUTC);   
                            }
                            else
                            {
                                // Without a logged-in user only barcode images for trial-mode
                                // cards are requested, on a dedicated thread.
                                new Thread(syncAppObject.GenerateBarCodesForCardsInTrialModeServer).Start();
                            }
                        }
                    }
                }
            }
        }

        public static void DisposeSyncAppObject()
        {
            lock (lockSyncAppObject)
            {
                if (syncAppObject != null)
                {
                    syncAppObject = null;
                }
            }
        }

        public SyncApplicationImplementation(string msgTitle, string msgDescription, bool syncAfterAccountSignIn)
        {
            this.messageTitle = msgTitle;
            this.messageDescription = msgDescription;
            this.syncAfterAccountSignIn = syncAfterAccountSignIn;
        }

        /// <summary>
        /// Adapter matching WaitCallback's signature for ThreadPool.QueueUserWorkItem.
        /// </summary>
        private void SyncApplicationServer(object userLastSyncDateUTC)
        {
            SyncApplicationServer((DateTime?)userLastSyncDateUTC);
        }

        /// <summary>
        /// Every list in the request is read from the local database at this point, so changes made
        /// after this call wait for the next sync.
        /// </summary>
        public void SyncApplicationServer(DateTime? userLastSyncDateUTC)
        {
            SyncService_v2 syncService = new SyncService_v2();
            syncService.EnableDecompression = true;
            syncService.Timeout = GlobalApplicationConstants.WebservicesTimeout;

            //Create parameters object
            runSyncronization parameters = new runSyncronization();
            parameters.header = WebService.Util.GetSingletonHeader();
            parameters.countries = SyncCountriesImplementation.CreateCountriesIdList();
            parameters.categories = SyncCategoriesImplementation.CreateCategoriesIdList();
            parameters.currentCountry = User.GetSelectedCountry(false).countryId;
            parameters.fieldsDefinition = SyncFieldDefinitionsImplementation.CreateFieldDefinitionsIdList();
            parameters.cardsDefinition = SyncCardDefinitionsImplementation.CreateCardDefinitionsIdList();
            // Stored in the field as well as sent, because SynchronizeDB needs the same contents
            // when applying the response.
            syncFieldContentsVar = SyncCardsImplementation.GetNewOrUpdatedFieldContentsForActiveUser();
            parameters.fieldContents = this.syncFieldContentsVar;
            parameters.fieldContentIds = SyncCardsImplementation.GetFieldContentsIdsListNotIn(this.syncFieldContentsVar);
            parameters.newCards = SyncCardsImplementation.GetAllNewPublicCardsListForActiveUser();
            parameters.updateCards = SyncCardsImplementation.GetAllUpdatePublicCardsListForActiveUser();
            parameters.unchangedCardsId = SyncCardsImplementation.GetAllUnchangedPublicCardsIdForActiveUser();
            parameters.updatedCardsNewLoyalty = SyncCardsImplementation.GetAllUpdatePrivateCardsListForActiveUser();
            parameters.cardsUnchangedNewLoyaltyId = SyncCardsImplementation.GetAllUnchangedPrivateCardsIdForActiveUser();
            parameters.deleteMessages = SyncMessageImplementation.ListMessagesDeleted();
            parameters.readMessages = SyncMessageImplementation.ListMessagesRead();
            parameters.otherMessages = SyncMessageImplementation.ListMessagesRemainder();
            parameters.dpi = GlobalApplicationConstants.BarCodeImagesDPI;
            parameters.imageWidth = 150;
            parameters.countryChange = User.GetActiveUserCountryChange();

            if (userLastSyncDateUTC != null && userLastSyncDateUTC.HasValue)
            {
                // The Specified flag follows the XML serialization convention: when false,
                // syncDateUTC is left out of the request.
                parameters.syncDateUTCSpecified = true;
                parameters.syncDateUTC = userLastSyncDateUTC.Value;
            }
            else
            {
                parameters.syncDateUTCSpecified = false;
            }
            
            // Paired with StopInternetActivity at the start of each callback.
            Reachability.StartInternetActivity();

            //Call web service
            syncService.BeginrunSyncronization(parameters, new AsyncCallback(this.SyncApplicationCallBack), syncService);

            parameters = null;

            // The service is disposed right after Begin; the callback receives the same object as
            // AsyncState, calls End on it, and disposes it again in its finally block.
            syncService.Dispose();
            syncService = null;
        }

        /// <summary>
        /// Ends the call, and on an operationResult of true, writes the data locally and reports
        /// success with reload flags; otherwise it reports failure with the server's or a localized
        /// message. A null response raises no event.
        /// </summary>
        private void SyncApplicationCallBack(IAsyncResult iar)
        {
            Reachability.StopInternetActivity();

            String title = null;
            SyncService_v2 syncService = null;
            runSyncronizationResponse result = null;

            try
            {
                syncService = (SyncService_v2)iar.AsyncState;
                result = syncService.EndrunSyncronization(iar);

                // Returning for updateRequired skips SendServerResponse, so no finish event is
                // raised, yet syncIsRunning is still cleared in finally.
                if (result != null && result.Result != null)
                {
                    // Returning here skips SendServerResponse, so no finish event is raised, yet
                    // syncIsRunning is still cleared in finally.
                    if (result.Result.common.updateRequired)
                    {
                        WebService.Util.UpdateRequired = true;
                        return;
                    }

                    if (!String.IsNullOrEmpty(result.Result.common.title))
                    {
                        // The captured title is used only in the failure branch below.
                        title = result.Result.common.title;
                    }

                    //Result is true
                    if (result.Result.common.operationResult)
                    {
                        bool isToReloadAddCardView = false, isToReloadMyCardsView = false;
                        
                        if (syncAfterAccountSignIn)
                        {
                            // Signals download completion before the local tables are touched.
                            TriggerSyncAppFinishedDownloadEvent();
                        }

                        // If any table fails to sync, the stored sync date stays unchanged, so the
                        // next request resends the older date.
                        bool syncronizationResult = SynchronizeDB(result);

                        if (syncronizationResult && result.Result.syncDateUTCSpecified)
                        {
                            User.SetUserLastSyncDateUTC(result.Result.syncDateUTC);
                        }

                        // Cleared whether or not the local write succeeded.
                        User.SetUserCountryChange(false);

                        Dictionary<long, long> hashTableWithChangedCardsIds =
                            SyncCardsImplementation.CreateHashTableWithChangedCardsIds(result.Result.cards.responseNewCards);

                        bool isReloadCardDefinitionRequired = CheckCardDefinitionChanged(result);
                        bool isReloadNewLoyaltysRequired = CheckNewLoyaltyChanged(result);
                        bool isReloadCardsRequired = CheckCardsChanged(result);
                        // CheckReloadBarcodeCacheRequired reads result.Result.cards without a null
                        // check, so a response with no cards throws there and falls into the
                        // general catch below.
                        bool isToClearBarcodeCache = CheckReloadBarcodeCacheRequired(result);
                        bool isReloadCountriesRequired = CheckIfCountryReloadRequired(result.Result.countries);
                        bool isReloadCategoriesRequired = CheckIfCategoriesReloadRequired(result.Result.categories);
                        bool isReloadMessagesRequired = CheckIfMessagesReloadRequired(result.Result.messages);

                        // Example: when only a message was deleted, the add-card view flag stays
                        // false while the my-cards view flag becomes true.
                        isToReloadAddCardView = isReloadCardDefinitionRequired;
                        isToReloadMyCardsView = isReloadCardDefinitionRequired || isReloadNewLoyaltysRequired ||
                                                isReloadCardsRequired || isReloadMessagesRequired;

                        if (isToClearBarcodeCache)
                        {
                            ImageCacheManagerAbstract.ClearTemporaryImages();
                        }

                        // Null title and description with result true keep the message pair given
                        // at start, so when both are set, the message event is raised instead and
                        // the reload flags are not delivered.
                        SendServerResponse(
                            null, 
                            null, 
                            true, 
                            hashTableWithChangedCardsIds, 
                            isToReloadAddCardView, 
                            isToReloadMyCardsView,
                            isReloadCountriesRequired, 
                            isReloadCategoriesRequired);
                    }
                    else
                    {
                        // The server's description may be null, and so may the title, in which
                        // case the message event is skipped and a plain finish event carries the
                        // failure.
                        SendServerResponse(title, result.Result.common.description, false);
                    }
                }
            }
            catch (SoapException soapEx)
            {
                // SOAP faults and unexpected errors share the same localized texts; only network
                // errors get the server-down texts.
                SendServerResponse(Localize.LocalizeString("com.talvivia.UnexpectedError.STRING"),
                                   Localize.LocalizeString("error.UnexpectedError.Sync.STRING"), false);
            }
            catch (System.Net.WebException webEx)
            {
                SendServerResponse(Localize.LocalizeString("com.talvivia.ServerIsDown.Title.STRING"),
                                   Localize.LocalizeString("com.talvivia.ServerIsDown.Description.STRING"), false);
            }
            catch (Exception ex)
            {
                SendServerResponse(Localize.LocalizeString("com.talvivia.UnexpectedError.STRING"),
                                   Localize.LocalizeString("error.UnexpectedError.Sync.STRING"), false);
            }
            finally
            {
                // Disposes the service the callback received; reached on every path, including the
                // update-required return.
                if (syncService != null)
                {
                    syncService.Dispose();
                    syncService = null;
                }

                result = null;

                // Reached on success, on failure and after the early return for a required update.
                lock (lockObjectSyncIsRunning)
                {
                    syncIsRunning = false;
                }
            }
        }

        /// <summary>
        /// Applies the response in a fixed order: countries, categories, field definitions, card
        /// definitions, cards, messages. The &amp;&amp; short-circuits, so the first table that
        /// returns false stops all later ones.
        /// </summary>
        private bool SynchronizeDB(runSyncronizationResponse result)
        {
            bool syncFlag = SyncCountriesImplementation.SyncLocalDBCountryTable(
                                                                result.Result.countries);

            syncFlag = syncFlag && SyncCategoriesImplementation.SyncLocalDBCategoryTable(
                                                                    result.Result.categories);

            syncFlag = syncFlag && SyncFieldDefinitionsImplementation.SyncLocalDBFieldDefinitionTable(
                                                                          result.Result.fieldsDefinition);

            syncFlag = syncFlag && SyncCardDefinitionsImplementation.SyncLocalDBCardDefinitionTable(
                                                                         result.Result.cardsDefinition);

            syncFlag = syncFlag && SyncCardsImplementation.SyncLocalDBCardTable(
                                                               result.Result.cards, 
                                                               syncFieldContentsVar);

            syncFlag = syncFlag && SyncMessageImplementation.SyncLocalDBMessageTable(
                                                                 result.Result.messages);

            return syncFlag;
        }

        /// <summary>
        /// Counts new and removed cards only; updated cards feed the barcode cache check instead.
        /// </summary>
        private bool CheckCardsChanged(runSyncronizationResponse result)
        {
            return result.Result.cards != null && (
                (result.Result.cards.responseNewCards != null &&
                    result.Result.cards.responseNewCards.Length > 0) ||
                (result.Result.cards.serverNewCards != null &&
                    result.Result.cards.serverNewCards.Length > 0) ||
                (result.Result.cards.serverRemoveCards != null &&
                    result.Result.cards.serverRemoveCards.Length > 0));
        }

        private bool CheckNewLoyaltyChanged(runSyncronizationResponse result)
        {
            return result.Result.cards != null && (
                (result.Result.cards.serverNewNewLoyaltyCard != null &&
                    result.Result.cards.serverNewNewLoyaltyCard.Length > 0) ||
                (result.Result.cards.serverUpdateNewLoyaltyCard != null &&
                    result.Result.cards.serverUpdateNewLoyaltyCard.Length > 0) ||
                (result.Result.cards.serverRemoveNewLoyaltyCard != null &&
                    result.Result.cards.serverRemoveNewLoyaltyCard.Length > 0));
        }

        private bool CheckCardDefinitionChanged(runSyncronizationResponse result)
        {
            return result.Result.cardsDefinition != null && (
                   (result.Result.cardsDefinition.newCardDefinition != null &&
                       result.Result.cardsDefinition.newCardDefinition.Length > 0) ||
                   (result.Result.cardsDefinition.updateCardDefinition != null &&
                       result.Result.cardsDefinition.updateCardDefinition.Length > 0) ||
                   (result.Result.cardsDefinition.removeCardDefinition != null &&
                       result.Result.cardsDefinition.removeCardDefinition.Length > 0));
        }

        /// <summary>
        /// Returns false only when all four update arrays, for both regular and loyalty cards from
        /// response and server, are null or empty.
        /// </summary>
        private bool CheckReloadBarcodeCacheRequired(runSyncronizationResponse result)
        {
            if (result.Result.cards.responseUpdateCards == null || result.Result.cards.responseUpdateCards.Length == 0)
            {
                if (result.Result.cards.responseUpdateNewLoyaltyCard == null || result.Result.cards.responseUpdateNewLoyaltyCard.Length == 0)
                {
                    if (result.Result.cards.serverUpdateCards == null || result.Result.cards.serverUpdateCards.Length == 0)
                    {
                        if (result.Result.cards.serverUpdateNewLoyaltyCard == null || result.Result.cards.serverUpdateNewLoyaltyCard.Length == 0)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// True if any deleted, read or new message list is non-empty; a null section means nothing
        /// changed.
        /// </summary>
        private bool CheckIfMessagesReloadRequired(messageSync messageSync)
        {
            if (messageSync == null)
            {
                return false;
            }
            else 
            {
                if (messageSync.deletedMessages != null &&
                    messageSync.deletedMessages.Length > 0)
                {
                    return true;
                }
                else if (messageSync.readMessages != null &&
                         messageSync.readMessages.Length > 0)
                {
                    return true;
                }
                else if (messageSync.newMessages != null &&
                         messageSync.newMessages.Length > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True if any new, removed or updated category list is non-empty; a null section counts as
        /// no change.
        /// </summary>
        private bool CheckIfCategoriesReloadRequired(categoriesSync categoriesSync)
        {
            if (categoriesSync == null)
            {
                return false;
            }
            else
            {
                if (categoriesSync.newCategories != null &&
                    categoriesSync.newCategories.Length > 0)
                {
                    return true;
                }
                else if (categoriesSync.removeCategories != null &&
                         categoriesSync.removeCategories.Length > 0)
                {
                    return true;
                }
                else if (categoriesSync.updateCategories != null &&
                         categoriesSync.updateCategories.Length > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True if any created, removed or updated country list is non-empty; a null section counts
        /// as no change.
        /// </summary>
        private bool CheckIfCountryReloadRequired(countrySync countrySync)
        {
            if (countrySync == null)
            {
                return false;
            }
            else
            {
                if (countrySync.createCountries != null &&
                    countrySync.createCountries.Length > 0)
                {
                    return true;
                }
                else if (countrySync.removeCountries != null &&
                         countrySync.removeCountries.Length > 0)
                {
                    return true;
                }
                else if (countrySync.updateCountries != null &&
                         countrySync.updateCountries.Length > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// When no trial card needs a barcode, no call is made and no callback will run, so the
        /// running flag is cleared here and no event is raised.
        /// </summary>
        private void GenerateBarCodesForCardsInTrialModeServer()
        {
            GenerateBarCodesImplementation.GenerateBarcodeIn dtoGenerateBarCodeIn =
                GenerateBarCodesImplementation.GetAllCardsInformationInTrialModeToGenerateBarcode();

            if (dtoGenerateBarCodeIn != null)
            {
                BarcodeGenerator_v2 barcodeGeneratorService = new BarcodeGenerator_v2();
                barcodeGeneratorService.EnableDecompression = true;
                barcodeGeneratorService.Timeout = GlobalApplicationConstants.WebservicesTimeout;

                generate parameters = new generate();
                parameters.dpi = GlobalApplicationConstants.BarCodeImagesDPI;
                parameters.cardDefinition = dtoGenerateBarCodeIn.CardDefinition;
                parameters.cardId = dtoGenerateBarCodeIn.CardId;
                parameters.number = dtoGenerateBarCodeIn.Number;

                Reachability.StartInternetActivity();
                barcodeGeneratorService.Begingenerate(parameters, new AsyncCallback(this.GenerateBarCodesForCardsInTrialModeCallBack), barcodeGeneratorService);

                parameters = null;

                // As in the sync path, the service is disposed after Begin and disposed again by
                // the callback, which gets it as AsyncState.
                barcodeGeneratorService.Dispose();
                barcodeGeneratorService = null;
            }
            else
            {
                lock (lockObjectSyncIsRunning)
                {
                    syncIsRunning = false;
                }
            }
        }

        /// <summary>
        /// Clears the running flag before processing, so a new run can be started while this
        /// response is still being handled; a null result raises no event.
        /// </summary>
        private void GenerateBarCodesForCardsInTrialModeCallBack(IAsyncResult iar)
        {
            Reachability.StopInternetActivity();

            lock (lockObjectSyncIsRunning)
            {
                syncIsRunning = false;
            }

            BarcodeGenerator_v2 barcodeGenerator = null;
            generateResponse result = null;

            try
            {
                barcodeGenerator = (BarcodeGenerator_v2)iar.AsyncState;
                result = barcodeGenerator.Endgenerate(iar);

                if (result != null && result.Result != null)
                {
                    // Card ids and image URLs are matched by index, so both arrays must be present
                    // and of equal length; otherwise failure is reported without a message.
                    if (result.Result.cardId != null && result.Result.cardId.Length > 0 &&
                        result.Result.imageUrl != null && result.Result.cardId.Length == result.Result.imageUrl.Length)
                    {
                        GenerateBarCodesImplementation.SetCardsBarCodeImage(result.Result.cardId, result.Result.imageUrl);
                        // Cached images are dropped so the new barcode images are loaded the next
                        // time.
                        ImageCacheManagerAbstract.ClearTemporaryImages();

                        SendServerResponse(null, null, true);
                    }
                    else
                    {
                        SendServerResponse(null, null, false);
                    }
                }
            }
            catch (SoapException soapEx)
            {
                SendServerResponse(Localize.LocalizeString("com.talvivia.UnexpectedError.STRING"),
                                   Localize.LocalizeString("error.UnexpectedError.Sync.STRING"), false);
            }
            catch (System.Net.WebException webEx)
            {
                SendServerResponse(Localize.LocalizeString("com.talvivia.ServerIsDown.Title.STRING"),
                                   Localize.LocalizeString("com.talvivia.ServerIsDown.Description.STRING"), false);
            }
            catch (Exception ex)
            {
                SendServerResponse(Localize.LocalizeString("com.talvivia.UnexpectedError.STRING"),
                                   Localize.LocalizeString("error.UnexpectedError.Sync.STRING"), false);
            }
            finally
            {
                if (barcodeGenerator != null)
                {
                    barcodeGenerator.Dispose();
                    barcodeGenerator = null;
                }

                result = null;
            }
        }

        /// <summary>
        /// Short form for reports that carry no dictionary and no reload flags.
        /// </summary>
        private void SendServerResponse(string title, string description, bool result)
        {
            this.SendServerResponse(title, description, result, null, false, false, false, false);
        }

        /// <summary>
        /// Picks exactly one event: the message event when a title and a description are both set
        /// and a handler is attached; otherwise the sign-in event for sign-in runs; otherwise the
        /// general finish event. When no handler is attached to the chosen event, nothing is
        /// raised. Example: a WebException sets the server-down texts and raises the message event
        /// with false.
        /// </summary>
        private void SendServerResponse(
            string title, string description, bool result, 
            Dictionary<long, long> hashTableWithChangedCardsIds, 
            bool isToReloadAddCardView,
            bool isToReloadMyCardsView,
            bool isToReloadCountries,
            bool isToReloadCategories)
        {
            if (!result)
            {
                // On failure the passed texts replace the ones given at start, even when they are
                // null.
                this.messageTitle = title;
                this.messageDescription = description;
            }

            if (!String.IsNullOrEmpty(messageTitle) && !String.IsNullOrEmpty(messageDescription) && SyncAppFinishedWithMessageEvent != null)
            {
                SyncAppFinishedWithMessageEvent.Invoke(result, messageTitle, messageDescription);
            }
            else if (syncAfterAccountSignIn)
            {
                if (SyncAppFinishedForSignInAccountEvent != null)
                {
                    SyncAppFinishedForSignInAccountEvent.Invoke(result);
                }
            }
            else
            {
                if (SyncAppFinishedEvent != null)
                {
                    SyncAppFinishedEvent.Invoke(result, hashTableWithChangedCardsIds, 
                                                isToReloadAddCardView, isToReloadMyCardsView,
                                                isToReloadCountries, isToReloadCategories);
                }
            }

            // Resets the per-run state so another report from this instance does not reuse the
            // message or the sign-in routing.
            messageTitle = null;
            messageDescription = null;
            syncAfterAccountSignIn = false;
        }

        /// <summary>
        /// Raised only if a handler is attached; called only for runs started after an account
        /// sign-in.
        /// </summary>
        private void TriggerSyncAppFinishedDownloadEvent()
        {
            if (SyncAppFinishedDownloadEvent != null)
            {
                SyncAppFinishedDownloadEvent.Invoke();
            }
        }
    }
}
