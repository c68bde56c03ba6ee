namespace Com.Talvivia.Util
{
    /// <summary>
    /// const values are copied into calling code at compile time, so changing one needs a rebuild
    /// of every user. NSUserDefaultsKey_IsOfflineMode, read by Reachability, is not declared here.
    /// </summary>
    public class GlobalApplicationConstants : GlobalApplicationConstantsAbstract
    {
        /// <summary>
        /// 1000 ms, one second.
        /// </summary>
        public const int SearchBufferTimerInMiliseconds = 1000;
        public const int BarCodeImagesDPI = 200;
        public const float CardImageMaxWidth = 150;
        public const int ApplicationVersion = 110;
        public const int DeviceIdentifier = 2;
        /// <summary>
        /// 10000 ms, ten seconds after launch.
        /// </summary>
        public const int TimeAppWaitsTillStartsAppSyncWhenLaunchInMiliSeconds = 10000;
        public const int TimeAppWaitsTillUpdateCardAfterScrollEndsInMiliSeconds = 1000;

        /// <summary>
        /// This is the interval that the application makes a verification if its memory is too low
        /// </summary>
        public const int TimeIntervalsAppWillCheckIfAppRunsLowOnMemoryInMiliSeconds = 10000;

        /// <summary>
        /// This value represents the percentage of MemoryFree/MemoryTotal that is actually usable in different devices
        /// </summary>
        public const int LowerFreeMemoryDevicePercentage = 10;

        /// <summary>
        /// This is the screen size threshold (in width) which will be used to check if we should show a special 
        /// map icon (downloaded from the API) or a default one
        /// </summary>
        public const int ScreenSizeThreshold = 320;

        public const int SplashScreenThreshold = 480;

        /// <summary>
        /// When the barcode sync process has been completed, this message is diplplayed above the 
        /// Card Information View.
        /// </summary>
        public const int TimeBarcodeNeedsInternetAccessInformationMessagesInMiliSeconds = 8000;
    }
}
