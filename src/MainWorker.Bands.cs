using System.Linq;

namespace ZalleDor
{
    public static partial class MainWorker
    {
        /// <summary>
        /// The zone's contacts on each band, e.g. "160: 0  80: 1  40: 0  20: 2  15: 0  10: 0".
        /// </summary>
        public static string SectionContactTotals(string zone)
        {
            return string.Join("  ", OtherMultiplierLists.Bands.Select(b => b + ": " + QSOList.QSOlist.Count(q => q.fldBand == b && q.fldCQZone == zone)));
        }
    }
}
