using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The band edges (MHz) of each US licence class on the contest's bands.
    /// </summary>
    public class frmFrequencyPrivileges : Form
    {
        public TextBox txtPrivileges;

        // Band, class, CW/RTTY/data edges, phone edges (47 CFR 97.301 and 97.305).
        private static readonly string[] Rows =
        {
            "160|Extra|1.800-2.000|1.800-2.000", "160|General|1.800-2.000|1.800-2.000",
            "80|Extra|3.500-3.600|3.600-4.000", "80|General|3.525-3.600|3.800-4.000", "80|Technician/Novice|3.525-3.600 CW only|-",
            "40|Extra|7.000-7.125|7.125-7.300", "40|General|7.025-7.125|7.175-7.300", "40|Technician/Novice|7.025-7.125 CW only|-",
            "20|Extra|14.000-14.150|14.150-14.350", "20|General|14.025-14.150|14.225-14.350",
            "15|Extra|21.000-21.200|21.200-21.450", "15|General|21.025-21.200|21.275-21.450", "15|Technician/Novice|21.025-21.200 CW only|-",
            "10|Extra|28.000-28.300|28.300-29.700", "10|General|28.000-28.300|28.300-29.700", "10|Technician/Novice|28.000-28.300|28.300-28.500",
        };

        public frmFrequencyPrivileges()
        {
            Text = "Frequency Privileges (US)";
            ClientSize = new Size(600, 400);
            string table = string.Format("{0,-6}{1,-20}{2,-24}{3}\r\n", "Band", "Class", "CW/RTTY/data", "Phone") +
                string.Concat(Rows.Select(r => string.Format("{0,-6}{1,-20}{2,-24}{3}\r\n", r.Split('|')))) +
                "\r\nTechnician and Novice have no 160 m or 20 m privileges. Advanced class:\r\nGeneral's CW/RTTY/data edges, and phone from 3.700, 7.125, 14.175, 21.225 MHz.";
            txtPrivileges = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9F), Text = table };
            Controls.Add(txtPrivileges);
        }
    }
}
