// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FENVIDEX_RTTY_Logger
{
    public static class DupeCheck
    {
        public static void ListPrevousContacts(string call, ListView listView) { }
        public static void ListPrevousContactsIncludingPartials(string part, ListView listView) { }
    }
}
