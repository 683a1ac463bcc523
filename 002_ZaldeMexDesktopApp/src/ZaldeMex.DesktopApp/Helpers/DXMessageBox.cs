using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZaldeMex.DesktopApp.Helpers
{
    /// <summary>
    /// Τα μηνύματα της εφαρμογής, μέσω του XtraMessageBox.
    /// </summary>
    public static class DXMessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(text, "");
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // a <br> of the callers' text (with a newline beside it) is one line break, as in the HTML overload below
            return XtraMessageBox.Show(Regex.Replace(text, @"\n?<br\s*/?>\n?", "\n"), caption, buttons, icon);
        }

        /// <summary>
        /// Μήνυμα σε HTML (π.χ. το "Σχετικά"), σε παράθυρο πλάτους width.
        /// </summary>
        public static DialogResult Show(string html, int width)
        {
            using (var form = new XtraForm())
            {
                form.Text = Consts.Title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ClientSize = new Size(width, width + 40);

                var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom, Height = 40 };
                // the HTML's text, a paragraph a line (Mono's WebBrowser needs a browser engine this machine lacks)
                string text = Regex.Replace(Regex.Replace(Regex.Replace(html, @"\s+", " "), @"</p>|<br\s*/?>", "\n"), "<[^>]+>", "");
                var message = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = Regex.Replace(text.Trim(), @" *\n *", "\n") };
                form.Controls.Add(message);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                return form.ShowDialog();
            }
        }
    }
}
