using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Lists the third-party components the program uses, with their licence notices.
    /// </summary>
    public class ThirdPartyAcknowledgementsForm : Form
    {
        public TextBox txtNotices;

        private const string Notices =
            "This program uses the following third-party components.\r\n\r\n" +
            "Newtonsoft.Json 13.0.3\r\nCopyright (c) 2007 James Newton-King\r\nMIT License\r\n\r\n" +
            "Mono runtime and class libraries (when run on Linux or macOS)\r\nCopyright (c) .NET Foundation and Contributors\r\nMIT License\r\n\r\n" +
            ".NET Framework 4.8 (when run on Windows)\r\nCopyright (c) Microsoft Corporation\r\nPart of Windows, under its licence terms; not shipped with this program.\r\n\r\n" +
            "MIT License\r\n\r\n" +
            "Permission is hereby granted, free of charge, to any person obtaining a copy of this software and associated documentation files (the \"Software\"), " +
            "to deal in the Software without restriction, including without limitation the rights to use, copy, modify, merge, publish, distribute, sublicense, " +
            "and/or sell copies of the Software, and to permit persons to whom the Software is furnished to do so, subject to the following conditions:\r\n\r\n" +
            "The above copyright notice and this permission notice shall be included in all copies or substantial portions of the Software.\r\n\r\n" +
            "THE SOFTWARE IS PROVIDED \"AS IS\", WITHOUT WARRANTY OF ANY KIND, EXPRESS OR IMPLIED, INCLUDING BUT NOT LIMITED TO THE WARRANTIES OF MERCHANTABILITY, " +
            "FITNESS FOR A PARTICULAR PURPOSE AND NONINFRINGEMENT. IN NO EVENT SHALL THE AUTHORS OR COPYRIGHT HOLDERS BE LIABLE FOR ANY CLAIM, DAMAGES OR OTHER " +
            "LIABILITY, WHETHER IN AN ACTION OF CONTRACT, TORT OR OTHERWISE, ARISING FROM, OUT OF OR IN CONNECTION WITH THE SOFTWARE OR THE USE OR OTHER DEALINGS " +
            "IN THE SOFTWARE.";

        public ThirdPartyAcknowledgementsForm(Form owner)
        {
            Text = "Third Party Acknowledgements";
            ClientSize = new Size(560, 440);
            txtNotices = new TextBox { Multiline = true, ReadOnly = true, WordWrap = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Text = Notices };
            Controls.Add(txtNotices);
            Owner = owner;
            Show();
        }
    }
}
