/*
 * Entry point that runs MainForm's message loop until that form closes.
 */
namespace WindowsMobileUI {
    using System;
    using System.Windows.Forms;

    static class Program {
        [MTAThread]
        static void Main() {
            Application.Run(new MainForm());
        }
    }
}
