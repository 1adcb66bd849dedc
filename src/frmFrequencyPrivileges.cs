/*
 * Shows the privileges table in a read-only text window without word wrap, each row padded into
 * columns.
 */
using System.Linq;

namespace ZalleDor
{
    // The band edges (MHz) of each US licence class on the contest's bands (47 CFR 97.301).
    public class frmFrequencyPrivileges : frmViewText
    {
        private static readonly string[] Rows =
        {
            "Band|Class|CW/RTTY/data|Phone",
            "160|Extra, General|1.800-2.000|1.800-2.000",
            "80|Extra|3.500-3.600|3.600-4.000", "80|General|3.525-3.600|3.800-4.000", "80|Technician/Novice|3.525-3.600 CW only|-",
            "40|Extra|7.000-7.125|7.125-7.300", "40|General|7.025-7.125|7.175-7.300", "40|Technician/Novice|7.025-7.125 CW only|-",
            "20|Extra|14.000-14.150|14.150-14.350", "20|General|14.025-14.150|14.225-14.350",
            "15|Extra|21.000-21.200|21.200-21.450", "15|General|21.025-21.200|21.275-21.450", "15|Technician/Novice|21.025-21.200 CW only|-",
            "10|Extra, General|28.000-28.300|28.300-29.700", "10|Technician/Novice|28.000-28.300|28.300-28.500",
        };

        /// <summary>
        /// Each row splits at "|" into four strings. The string array passes as Format's argument
        /// array, filling {0} to {3} at widths 6, 20 and 24 with the phone range last. Each line
        /// ends in \r\n for the text box.
        /// </summary>
        public frmFrequencyPrivileges() : base(string.Concat(Rows.Select(r => string.Format("{0,-6}{1,-20}{2,-24}{3}\r\n", r.Split('|')))), "Frequency Privileges (US)", false)
        {
        }
    }
}
