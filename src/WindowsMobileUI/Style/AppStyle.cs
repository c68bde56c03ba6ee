/*
 * Central source of the app's colours and Arial fonts. Each getter builds its value on the first
 * call, stores it in a static field and returns that same value afterwards, so every form using a
 * style gets identical objects. Colours use nullable fields, and fonts use null references, to
 * mark a value not yet built.
 */
using System.Drawing;

namespace WindowsMobileUI.Style
{
    public static class AppStyle
    {
        /// <summary>
        /// HasValue false means the colour has not been requested yet; the fields are private, so
        /// the getters are the only way to read them.
        /// </summary>
        private static Color? DimGreen = null;
        private static Color? DarkGreen = null;
        private static Color? DarkBlue = null;
        private static Color? DirtyGreen = null;
        private static Color? White = null;
        private static Color? Black = null;        
        private static Color? ClearBlue = null;                
        private static Color? ClearGrey = null;        
        private static Color? LightGrey = null;
        private static Color? LightYellow = null;

        /// <summary>
        /// Each font is one shared instance for the whole app; disposing a returned Font would
        /// leave every later caller holding that disposed object.
        /// </summary>
        private static Font ArialBold10 = null;
        private static Font Arial10 = null;
        private static Font Arial8 = null;
        private static Font Arial7 = null;
        private static Font ArialBold8 = null;        
        private static Font ArialBold11 = null;

        /// <summary>
        /// Constants are compiled into the code that uses them, so after changing one, those
        /// callers must be rebuilt to see the new value.
        /// </summary>
        public const string DefaultCardImage = "defaultCardImage";
        public const char PasswordChar = '*';

        #region Colors Helpers
        public static Color GetDimGreen()
        {
            if (!DimGreen.HasValue)
            {
                // The three-argument FromArgb gives a fully opaque colour from red, green and blue
                // components.
                DimGreen = Color.FromArgb(12, 64, 62);
            }
            return DimGreen.Value;
        }

        public static Color GetDarkGreen()
        {
            if (!DarkGreen.HasValue)
            {
                DarkGreen = Color.FromArgb(18, 98, 95);
            }
            return DarkGreen.Value;
        }

        public static Color GetDarkBlue()
        {
            if (!DarkBlue.HasValue)
            {
                DarkBlue = Color.FromArgb(40, 176, 172);
            }
            return DarkBlue.Value;
        }

        public static Color GetDirtyGreen()
        {
            if (!DirtyGreen.HasValue)
            {
                DirtyGreen = Color.FromArgb(142, 202, 20);
            }
            return DirtyGreen.Value;
        }

        public static Color GetWhite()
        {
            if (!White.HasValue)
            {
                White = Color.FromArgb(255, 255, 255);
            }
            return White.Value;
        }

        public static Color GetBlack()
        {
            if (!Black.HasValue)
            {
                Black = Color.Black;
            }
            return Black.Value;
        }

        public static Color GetClearBlue()
        {
            if (!ClearBlue.HasValue)
            {
                ClearBlue = Color.FromArgb(0, 163, 227);
            }
            return ClearBlue.Value;
        }

        public static Color GetClearGrey()
        {
            if (!ClearGrey.HasValue)
            {
                ClearGrey = Color.FromArgb(122, 122, 122);
            }
            return ClearGrey.Value;
        }

        public static Color GetLightGrey()
        {
            if (!LightGrey.HasValue)
            {
                LightGrey = Color.FromArgb(200, 200, 200);
            }
            return LightGrey.Value;
        }

        public static Color GetLightYellow()
        {
            if (!LightYellow.HasValue)
            {
                LightYellow = Color.FromArgb(255, 242, 150);
            }
            return LightYellow.Value;
        }
        #endregion

        #region Font Helpers
        /// <summary>
        /// Fonts follow the same pattern as the colours; the size argument is the point size and
        /// the style picks bold or regular.
        /// </summary>
        public static Font GetArialBold10()
        {
            if (ArialBold10 == null)
            {
                ArialBold10 = new Font("Arial", 10, FontStyle.Bold);
            }
            return ArialBold10;
        }

        public static Font GetArial10()
        {
            if (Arial10 == null)
            {
                Arial10 = new Font("Arial", 10, FontStyle.Regular);
            }
            return Arial10;
        }

        public static Font GetArial8()
        {
            if (Arial8 == null)
            {
                Arial8 = new Font("Arial", 8, FontStyle.Regular);
            }
            return Arial8;
        }

        public static Font GetArial7()
        {
            if (Arial7 == null)
            {
                Arial7 = new Font("Arial", 7, FontStyle.Regular);
            }
            return Arial7;
        }

        public static Font GetArialBold8()
        {
            if (ArialBold8 == null)
            {
                ArialBold8 = new Font("Arial", 8, FontStyle.Bold);
            }
            return ArialBold8;
        }

        public static Font GetArialBold11()
        {
            if (ArialBold11 == null)
            {
                ArialBold11 = new Font("Arial", 11, FontStyle.Bold);
            }
            return ArialBold11;
        }
        #endregion
    }
}
