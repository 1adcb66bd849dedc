using System.Linq;
using System.Windows.Forms;
using ZalleDor;

namespace FENVIDEX_RTTY_Logger
{
    public static class DupeCheck
    {
        // Earlier contacts with exactly this call, newest first.
        public static void ListPrevousContacts(string call, ListView listView)
        {
            MainWorker.FillContactList(listView, Enumerable.Reverse(QSOList.QSOlist).Where(q => q.fldCall == call));
        }

        // Every contact whose call contains the text, newest first.
        public static void ListPrevousContactsIncludingPartials(string part, ListView listView)
        {
            MainWorker.FillContactList(listView, Enumerable.Reverse(QSOList.QSOlist).Where(q => q.fldCall.Contains(part)));
        }
    }
}
