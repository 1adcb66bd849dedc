// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        private void CompletedBandMapClicking() { }
        private void StartDXSpots() { }
        private void AfterContactLoggedDX(VariablesQSORecord qso) { }
        private void ShowSeparateDXForm() { }
        private void DisplaySpotOnMouseHover(string zone) { }
        private void TuneToLastSpotAfterLblSectionClick(string zone) { }
    }
}
