/*
 * Static entry point for localized text that delegates to AbstractLocalize.SafeLocalize. The
 * shorter overloads pass null for the missing default and parameters, funnelling into the
 * three-argument form. That form looks up the key and fills each brace placeholder with the
 * looked-up value of the matching parameter key.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Com.Talvivia.Localization;

namespace Com.Talvivia.Localization
{
    public static class Localize
    {
        public static string GetCurrentLanguage()
        {
            return AbstractLocalize.SafeLocalize.GetCurrentLanguage();
        }

        public static string LocalizeString(string keyStr)
        {
            return LocalizeString(keyStr, null, null);
        }

        public static string LocalizeString(String keyStr, String defaultValue)
        {
            return LocalizeString(keyStr, defaultValue, null);
        }

        public static string LocalizeString(String keyStr, String defaultValue, params String[] keyparams)
        {
            StringBuilder buffer = new StringBuilder();

            String resultStr = AbstractLocalize.SafeLocalize.GetValue(keyStr, defaultValue);

            if (((keyparams != null) && (keyparams.Length > 0)))
            {
                // We need to parse the resultStr looking for {} to replace whith {0}, {1} ...

                // Split will use {} as separators and keyparams will be written on the index location
                string[] arrayFromString = Regex.Split(resultStr, "\\{[^}]*\\}");

                // indexParam counts tokens, so parameter k goes after token k.
                int indexParam = 0;
                foreach (String arrayToken in arrayFromString)
                {
                    buffer.Append(arrayToken);

                    // Example: "Hi {a}, {b} left" splits into "Hi ", ", ", " left"; with two
                    // params, both are inserted after the first two tokens and nothing after the
                    // last. Extra params are ignored, and placeholders beyond the params are
                    // dropped. A trailing placeholder yields an empty last token, so it still gets
                    // its value.
                    if ((indexParam < keyparams.Length) && (indexParam < (arrayFromString.Length - 1)))
                    {
                        // Parameters are treated as keys and localized themselves, not inserted
                        // literally.
                        buffer.Append(AbstractLocalize.SafeLocalize.GetValue(keyparams[indexParam], null));
                    }
                    indexParam++;
                }
            }
            else
            {
                buffer.Append(resultStr);
            }

            return buffer.ToString();
        }
    }
}
