/*
 * Shows all spots in a large list, last-added first, and hands a clicked spot to the main form's
 * SelectSpot.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    // The spot list, large; a click acts as on lvDXSpot.
    public class frmDXSpots : Form
    {
        public frmDXSpots(Form1 main)
        {
            Text = "DX Spots";
            ClientSize = new Size(700, 700);
            // AsEnumerable makes this the LINQ Reverse, which yields the spots last-first without
            // changing the collection.
            ListView lvSpots = MainWorker.telnetWorker.SpotList(this, () => MainWorker.telnetWorker.Spots.AsEnumerable().Reverse());
            lvSpots.Click += (s, e) => main.SelectSpot((TelnetWorker.Spot)lvSpots.SelectedItems[0].Tag);
        }
    }
}
