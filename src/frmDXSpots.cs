using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor;

// The spot list, large; a click loads the spot as a click on the main list does.
public class frmDXSpots : Form
{
    public ListView lvSpots;

    public frmDXSpots(Form1 main)
    {
        Text = "DX Spots";
        ClientSize = new Size(700, 500);
        lvSpots = MainWorker.telnetWorker.SpotList(this, () => MainWorker.telnetWorker.Spots.AsEnumerable().Reverse());
        lvSpots.Font = new Font(Font.FontFamily, 14);
        lvSpots.Click += (s, e) => main.SelectSpot((TelnetWorker.Spot)lvSpots.SelectedItems[0].Tag);
    }
}
