// Stands in for Resco MobileForms' MessageBoxEx (namespace Resco.Controls.MessageBox): a modal
// message box, and a modal list of choices that returns the index of the one picked. Only the
// members the program uses are here, built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.MessageBox
{
    public static class MessageBoxEx
    {
        /// <summary>Shows the text with an OK button and waits until it is closed.</summary>
        public static DialogResult Show(string text)
        {
            return System.Windows.Forms.MessageBox.Show(text, string.Empty, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Shows the text above one button per item and waits for a pick. Returns the index of the
        /// item picked, or null when the box is closed without one, which only a cancelable box
        /// allows.
        /// </summary>
        public static int? ShowList(string text, bool cancelable, string caption, string[] items)
        {
            int? picked = null;
            using (Form box = new Form())
            {
                box.Text = caption ?? string.Empty;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.ControlBox = cancelable;
                box.StartPosition = FormStartPosition.CenterParent;
                box.ClientSize = new Size(240, 10);
                Label label = new Label();
                label.Text = text;
                label.Location = new Point(8, 8);
                label.Size = new Size(224, label.GetPreferredSize(new Size(224, 0)).Height);
                box.Controls.Add(label);
                int y = label.Bottom + 8;
                for (int i = 0; i < items.Length; i++)
                {
                    int index = i;
                    Button button = new Button();
                    button.Text = items[i];
                    button.Location = new Point(8, y);
                    button.Size = new Size(224, 28);
                    button.Click += delegate { picked = index; box.Close(); };
                    box.Controls.Add(button);
                    y = button.Bottom + 4;
                }
                box.ClientSize = new Size(240, y + 4);
                box.FormClosing += delegate(object sender, FormClosingEventArgs e) { e.Cancel = picked == null && !cancelable; };
                box.ShowDialog();
            }
            return picked;
        }
    }
}
