/*
 * Lists every entity from CountryList on one line each, in fixed-width columns: prefix, name,
 * continent, CQ zone and ITU zone.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmCountryList : Form
    {
        public ListBox lstCountries = new ListBox { Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9) };

        public frmCountryList()
        {
            Text = "Country List";
            Size = new Size(500, 600);
            // The monospace font keeps the padded columns aligned; the prefix pads to 6 characters
            // and the name to 30.
            lstCountries.Items.AddRange(CountryList.Entities.Select(c => $"{c.Prefix,-6}{c.Name,-30}{c.Continent}  {c.CQZone}  {c.ITUZone}").ToArray());
            Controls.Add(lstCountries);
        }
    }
}
