using Microsoft.WindowsCE.Forms;

namespace WindowsMobileUI.Controls
{
    public static class KeyboardManager
    {
        public static void SetKeyboardVisibility(bool visible)
        {
            //Take note that onscreen keyboad handling is surprisingly difficult on Windows CE.
            //This works but isn't necessarily bulletproof.
            // Enabled acts on the single device-wide input panel, so a fresh instance suffices; it
            // is disposed at once so its message window is released.
            using (InputPanel panel = new InputPanel())
            {
                panel.Enabled = visible;
            }
        }
    }
}
