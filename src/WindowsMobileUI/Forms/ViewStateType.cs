/*
 * Names the card view's active sub-view; CardViewForm.OnClosing branches on it.
 */
using System.Windows.Forms;
using WindowsMobileUI.Controls;

namespace WindowsMobileUI.Forms
{
    public enum ViewStateType
    {
        Normal,
        EditCard,
        EditField,
        Detach
    }
}
