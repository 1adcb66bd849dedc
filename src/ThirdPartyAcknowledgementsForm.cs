using System.Windows.Forms;

namespace ZalleDor
{
    public class ThirdPartyAcknowledgementsForm : frmViewText
    {
        public ThirdPartyAcknowledgementsForm(Form owner) : base(
            "Newtonsoft.Json 13.0.3 - Copyright (c) 2007 James Newton-King - MIT License\r\n\r\n" +
            "Mono (runtime on Linux) - Copyright (c) .NET Foundation and Contributors - MIT License\r\n\r\n" +
            ".NET Framework 4.8 (runtime on Windows) - Copyright (c) Microsoft Corporation - Windows licence terms\r\n\r\n" +
            "MIT License: Permission is hereby granted, free of charge, to any person obtaining a copy of this software and associated documentation files (the \"Software\"), " +
            "to deal in the Software without restriction, including without limitation the rights to use, copy, modify, merge, publish, distribute, sublicense, " +
            "and/or sell copies of the Software, and to permit persons to whom the Software is furnished to do so, subject to the following conditions:\r\n\r\n" +
            "The above copyright notice and this permission notice shall be included in all copies or substantial portions of the Software.\r\n\r\n" +
            "THE SOFTWARE IS PROVIDED \"AS IS\", WITHOUT WARRANTY OF ANY KIND, EXPRESS OR IMPLIED, INCLUDING BUT NOT LIMITED TO THE WARRANTIES OF MERCHANTABILITY, " +
            "FITNESS FOR A PARTICULAR PURPOSE AND NONINFRINGEMENT. IN NO EVENT SHALL THE AUTHORS OR COPYRIGHT HOLDERS BE LIABLE FOR ANY CLAIM, DAMAGES OR OTHER " +
            "LIABILITY, WHETHER IN AN ACTION OF CONTRACT, TORT OR OTHERWISE, ARISING FROM, OUT OF OR IN CONNECTION WITH THE SOFTWARE OR THE USE OR OTHER DEALINGS " +
            "IN THE SOFTWARE.", "Third Party Acknowledgements", true)
        {
            // Setting Owner before Show keeps the window in front of its owner and closes it
            // together with the owner.
            Owner = owner;
            Show();
        }
    }
}
