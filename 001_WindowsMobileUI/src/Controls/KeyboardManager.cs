using Microsoft.WindowsCE.Forms;

namespace WindowsMobileUI.Controls
{
    public static class KeyboardManager
    {
        public static void SetKeyboardVisibility(bool visible)
        {
            //Take note that onscreen keyboad handling is surprisingly difficult on Windows CE.
            //This works but isn't necessarily bulletproof.
            InputPanel panel = new InputPanel();
            // Enabled acts on the single device-wide input panel, so a fresh instance suffices.
            panel.Enabled = visible;            
        }
    }
}
