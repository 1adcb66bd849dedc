/*
 * Builds a small fixed-size modal dialog in code, with a prompt, one text box and OK and Cancel
 * buttons. It is shown centred on its parent and returns the button that closed it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class InputBox
    {
        /// <summary>
        /// Asks for one line of text. The box starts with value, and value holds the answer after
        /// OK; Cancel leaves it as it was.
        /// </summary>
        public static DialogResult Display(string title, string prompt, ref string value)
        {
            using (Form form = new Form { Text = title, ClientSize = new Size(400, 150), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                Label label = new Label { Text = prompt, Bounds = new Rectangle(10, 10, 380, 60) };
                TextBox textBox = new TextBox { Name = "txtInput", Text = value, Bounds = new Rectangle(10, 75, 380, 22) };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(230, 110, 75, 25) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(315, 110, 75, 25) };
                form.Controls.AddRange(new Control[] { label, textBox, ok, cancel });
                // Enter presses OK and Esc presses Cancel. Each button's DialogResult closes the
                // form with that result.
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                DialogResult result = form.ShowDialog();
                // Only OK copies the text back, so any other result, such as closing the window,
                // leaves value untouched.
                if (result == DialogResult.OK)
                {
                    value = textBox.Text;
                }
                return result;
            }
        }
    }
}
