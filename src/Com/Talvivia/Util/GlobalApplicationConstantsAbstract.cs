/*
 * Shared constants and one computed setting, grouped by area: the backend address, message and
 * animation timings, screen and table sizes, cover-flow layout, ids for information-message views,
 * date formats, cache sizes, and keys stored in user defaults. Units differ from constant to
 * constant; only the name tells whether a value is in milliseconds, seconds, points or radians.
 */
namespace Com.Talvivia.Util
{
    /*
     * All constants that have similar values on iPhone and Symbian.
     */
    public class GlobalApplicationConstantsAbstract
    {
        /////////////////////
        //// Generic    ////
        /////////////////////
        public const string HostName = "www.talvivia.example";
        /// <summary>
        /// Base address of the backend, ending in "/": appSettings "ServerUrl", else the coded host.
        /// The file is read on each call (Mono caches ConfigurationManager.AppSettings for good).
        /// </summary>
        public static string ServerUrl
        {
            get
            {
                // Reads the ServerUrl entry from the executable's own configuration file. A
                // missing entry gives null and falls back to the coded host.
                System.Configuration.KeyValueConfigurationElement setting = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).AppSettings.Settings["ServerUrl"];
                // Trailing slashes are trimmed and exactly one is appended, so a value ending in
                // "//" and a value ending in no slash both end in a single "/". Every service path
                // is appended directly after it.
                return (setting != null ? setting.Value : "http://" + HostName).TrimEnd('/') + "/";
            }
        }
        public const string StoreLocatorPage = "staticPages/store-locator.html";
        public const string TalviviaFacebookURL = "http://www.facebook.com/talvivia";
         
        public const string ImagesPath = "images/";
        public const double FiltersMenuAnimationDuration = 0.5;
        public const double FiltersOverlayVisibleDuration = 5000;
        public const int TimeBetweenMessagesInMiliSeconds = 2000;
        /// <summary>
        /// 60000 ms keeps an error message on the card view for one minute.
        /// </summary>
        public const int TimeErrorInformationMessagesInMiliSecondsForCardView = 60000;
        public const int TimeAddBarcodeInformationMessagesInMiliSeconds = 8000;
        public const int TimeSyncUpdatedInformationMessagesInMiliSeconds = 3000;
        public const int TimeStoreLocatorInformationMessagesInMiliSeconds = 5000;
        public const int MinimumDateTimeDifferenceBetweenNowAndLastUserSyncInMininutes = 15; //don't use values < 5 , because network with fail , and nothing will come back
        /// <summary>
        /// Assigned to the SOAP proxies' Timeout, which is in milliseconds, so each web-service
        /// call may take up to 160 seconds.
        /// </summary>
        public const int WebservicesTimeout = 160000;

        /////////////////////
        //// Size            ////
        /////////////////////
        public const float IphoneScreenWidth = 320; //320
        public const float IphoneScreenHeight = 480; //480
        public const float KeyboardHeight = 213;
        public const float NavigationBarHeight = 44;
        public const float TableViewGeneralTypeWidth = 286;
        public const float TableViewGeneralTypeHeight = 416;
        public const float TableViewAddMyCardsTypeWidth = 320;
        public const float TableViewAddMyCardsTypeHeight = 370;
        /// <summary>
        /// Row heights: 72 for rows with an image, 52 for general-type tables, 44 otherwise.
        /// </summary>
        public const float RowHeightWithImage = 72;
        public const float RowHeightTableViewGeneralType = 52;
        public const float RowHeightDefault = 44;

        ///////////////////////
        // CardSelector   ////
        ///////////////////////
        public const int CoverFlowTimerToReloadCurrentCardViews = 500;
        public const int CoverFlowCoverSpacing = 40;
        public const int CoverFlowCenterCoverOffset = 70;
        public const float CoverFlowSideCoverAngle = 0.55f; // in radians
        public const int CoverFlowSideCoverPosition = -80;
        public const double CoverFlowFlipAnimationTime = 0.75;
        public const double CoverFlowZoomAnimationTime = 0.3;
        public const double CoverFlowClickAnimationTime = 0.06;
        /// <summary>
        /// In seconds, unlike most timers here, which are in milliseconds.
        /// </summary>
        public const double ExchangeViewsAnimationTimerInSeconds = 0.5;

        ////////////////////////
        // Card datatypes  ////
        ////////////////////////
        public const int PickerMaxNumberOfValues = 20;

        ////////////////////
        // Information    ////
        ////////////////////
        public const int InformationMessageAddCardViewID = 1;
        /// <summary>
        /// The three information-message view ids must stay distinct so that messages reach the
        /// right view.
        /// </summary>
        public const int InformationMessageCardViewID = 2;
        public const int InformationMessageMapViewID = 3;

        ///////////////////
        // N/A       ////
        ///////////////////
        public const long nameFieldDefinitionId = 494950;
        /// <summary>
        /// Month comes before day, and the hour format uses the 24-hour clock.
        /// </summary>
        public const string DateFormat = "MM/dd/yyyy";
        public const string DateWithHourFormat = "MM/dd/yyyy HH:mm";

        ////////////////
        //   Orm Cache
        ////////////////
        public const int MaxNumberOfOrmImagesKeepedInCache = 15;

        //////////////////////////////////////////////////
        //     NSUserDefaultsKeys ( aka SharedPreferences)
        //////////////////////////////////////////////////
        public const string NSUserDefaultsKey_IsToRunUpdateSqlScriptv110 = "v1.1.0cfg";
        /// <summary>
        /// Key strings under which flags are stored in user defaults. Changing one orphans the
        /// value already stored under the old key.
        /// </summary>
        public const string NSUserDefaultsKey_IsToShowBarCodeCreationMessage = "ShowBarCodeCreationMessage";
        public const string NSUserDefaultsKey_SelectedIphoneLanguage = "SelectedIphoneLanguage";
        public const string NSUserDefaultsKey_IsOfflineMode = "OfflineMode";
        public const string NSUserDefaultsKey_IsToShowAddBarcodeButtonMessage = "AddBarcodeButtonMessage";

        //used in updateSQLScripts
        public const string NSUserDefaultsKey_IsToRunUpdateSqlScriptv111 = "v1.1.1cfg";

        //used to show date as image
        public const int SmallCardImageSize = 75;

        //used for garbage colletion on memory warning
        public const int NumberOfImagesToRemoveFromCacheAfterReceiveMemoryWarning = 20;

        //Filter screen take sometime to show itself.
        public const int TimeToStartDownloadingNextImageInMiliSeconds = 100;
        /// <summary>
        /// The versioned keys follow the same pattern as v110 and v111, one key per release.
        /// </summary>
        public const string NSUserDefaultsKey_IsToRunUpdateSqlScriptv120 = "v1.2.0cfg";
        public const string NSUserDefaultsKey_IsToRunUpdateSqlScriptv130 = "v1.3.0cfg";
        /// <summary>
        /// 10000 ms, which is ten seconds.
        /// </summary>
        public const int TimeToShowTheCountryChangeMessageInMiliSeconds = 10000;
    }
}
