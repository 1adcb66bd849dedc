/*
 * Read-only monospace text window with a Close button that Esc also triggers.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// A read-only text window. wordWrap folds long lines.
    /// </summary>
    public class frmViewText : Form
    {
        public TextBox txtView;

        public frmViewText(string text, string title, bool wordWrap)
        {
            Text = title.Trim();
            ClientSize = new Size(600, 500);
            txtView = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = wordWrap, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9F), Text = text };
            Button btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom };
            btnClose.Click += (s, e) => Close();
            Controls.Add(txtView);
            // The button is added after the text box so docking places it at the bottom and the
            // text fills the rest.
            Controls.Add(btnClose);
            CancelButton = btnClose;
            // Puts the caret at the start with nothing selected, clearing any selection left when
            // the box takes focus.
            Shown += (s, e) => txtView.Select(0, 0);
        }
    }
}
