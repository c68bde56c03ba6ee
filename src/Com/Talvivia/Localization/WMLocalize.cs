/*
 * Supplies localized strings on Windows Mobile from the application assembly's resources, using a
 * UI language read from the device through coredll. GetValue looks the key up with a lazily
 * created ResourceManager in the cached culture, then falls back through GetSafeValue. Language,
 * culture and manager are static, so each is computed on first use and shared by every instance
 * for the life of the process.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

namespace Com.Talvivia.Localization
{
    public class WMLocalize : AbstractLocalize
    {
        private const string BaseName = "WindowsMobileUI.Resource";
        private const string DefaultLocale = "en";
        private const string AssemblyNameThatContainsResources = "Talvivia.exe";
        private const ushort PortuguesePortugalLanguageId = 2070;

        /// <summary>
        /// Cached on first call, so a later change of the device language is not picked up by this
        /// process.
        /// </summary>
        private static string currentLanguage;
        private static CultureInfo currentCulture;
        private static ResourceManager resourceManager;

        [DllImport("coredll.dll", EntryPoint = "GetUserDefaultUILanguage")]
        private static extern ushort GetUserDefaultUILanguage();

        [DllImport("coredll.dll", EntryPoint = "GetSystemDefaultUILanguage")]
        private static extern ushort GetSystemDefaultUILanguage();

        public override string GetCurrentLanguage()
        {
            if (currentLanguage == null)
            {
                currentLanguage = GetCurrentLanguageINTEROP();
            }
            return currentLanguage;
        }

        private CultureInfo GetCurrentUICulture()
        {
            if (currentCulture == null)
            {
                currentCulture = new CultureInfo(GetCurrentLanguage());
                if (currentCulture == null)
                {
                    currentCulture = CultureInfo.CurrentCulture;
                }
            }
            return currentCulture;
        }

        private ResourceManager GetResourceManager()
        {
            if (resourceManager == null)
            {
                // Created on the first GetValue and reused for every later lookup.
                resourceManager = new ResourceManager(BaseName, Assembly.LoadFrom(AssemblyNameThatContainsResources));
            }
            return resourceManager;
        }

        public override string GetValue(string keyStr, string defaultValue)
        {
            ResourceManager manager = GetResourceManager();
            string localizedString = "";
            try
            {
                localizedString = manager.GetString(keyStr, GetCurrentUICulture());
            }
            catch (Exception)
            {
                // A failed lookup becomes empty text, so GetSafeValue falls back to the default
                // value or the key.
                localizedString = string.Empty;
            }
            return GetSafeValue(keyStr, defaultValue, localizedString);
        }

        /// <summary>
        /// Returns the localized string, else the default value, else the key itself
        /// </summary>
        private string GetSafeValue(string keyStr, string defaultValue, string localizedString)
        {
            // A missing key with the default "OK" returns "OK"; with an empty default it returns
            // the key text itself.
            if (!string.IsNullOrEmpty(localizedString))
            {
                return localizedString;
            }
            if (!string.IsNullOrEmpty(defaultValue))
            {
                return defaultValue;
            }
            return keyStr;
        }

        private string GetCurrentLanguageINTEROP()
        {
            string language = DefaultLocale;
            try
            {
                ushort languageId = GetUserDefaultUILanguage();
                // A user UI language of 0 falls back to the system UI language.
                if (languageId.Equals((ushort)0))
                {
                    languageId = GetSystemDefaultUILanguage();
                }
                // Only PortuguesePortugalLanguageId maps to pt-PT; every other id, or a failed
                // interop call, leaves DefaultLocale.
                if (languageId == PortuguesePortugalLanguageId)
                {
                    language = "pt-PT";
                }
            }
            catch (Exception)
            {
            }
            return language;
        }
    }
}
