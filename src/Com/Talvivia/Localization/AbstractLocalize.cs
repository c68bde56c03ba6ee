/*
 * Declares the localization contract of current language plus key lookup with a default value. It
 * exposes one shared instance, created on first read of SafeLocalize.
 */
namespace Com.Talvivia.Localization
{
    public abstract class AbstractLocalize
    {
        protected static AbstractLocalize localize;

        public abstract string GetCurrentLanguage();

        public abstract string GetValue(string keyStr, string defaultValue);

        /// <summary>
        /// Returns the platform localize instance, creating it on first use
        /// </summary>
        public static AbstractLocalize SafeLocalize
        {
            get
            {
                // The first read creates the instance, always a WMLocalize, and every later read
                // returns that same object.
                if (localize == null)
                {
                    localize = InitializeLocalize();
                }
                return localize;
            }
        }

        private static AbstractLocalize InitializeLocalize()
        {
            return new WMLocalize();
        }
    }
}
