/*
 * Attaches a SIPPREF child window to a parent window so that the Windows Mobile shell raises and
 * lowers the soft input panel as focus moves between edit controls. SHInitExtraControls is called
 * first so the shell's extra control classes are available before the window is created. The
 * window has zero size and no visible style, and the returned handle is not kept. The two
 * overloads differ only in where the parent handle comes from.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace WindowsMobileUI.GUIUtils
{
    public static class SIPPref
    {
        static readonly string WC_SIPPREF = "SIPPREF";
        /// <summary>
        /// Makes the created window a child of the given parent; WS_VISIBLE is not included.
        /// </summary>
        static readonly uint WS_CHILD = 0x40000000;

        [DllImport("aygshell.dll")]
        static extern int SHInitExtraControls();

        [DllImport("coredll.dll")]
        static extern IntPtr CreateWindowEx(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle,
           int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);

        /// <summary>
        /// Reading form.Handle creates the form's native window if it does not exist yet.
        /// </summary>
        public static void Enable(Form form)
        {
            // initialize the extended controls library
            SHInitExtraControls();

            // create a SIP Preferences control
            CreateWindowEx(0,
               WC_SIPPREF,
               "",
               WS_CHILD,
               0,0,0,0,
               form.Handle,
               IntPtr.Zero,
               IntPtr.Zero,
               IntPtr.Zero);
        }

        /// <summary>
        /// For callers that have only a native window handle.
        /// </summary>
        public static void Enable(IntPtr handle)
        {
            // initialize the extended controls library
            SHInitExtraControls();

            // create a SIP Preferences control
            CreateWindowEx(0,
               WC_SIPPREF,
               "",
               WS_CHILD,
               0, 0, 0, 0,
               handle,
               IntPtr.Zero,
               IntPtr.Zero,
               IntPtr.Zero);
        }
    }
}
