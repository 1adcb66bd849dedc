using System;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        // The zone the lookup filled; a typed zone stays.
        private string lookupFilledZone = "";

        private void txtEntryCall_TextChanged(object sender, EventArgs e)
        {
            string call = txtEntryCall.Text.ToUpper().Split('/')[0];
            CountryEntity c = CountryList.Lookup(call) ?? new CountryEntity();
            txtEntryPrefix.Text = c.Name == "" ? "" : call.Substring(0, call.LastIndexOfAny("0123456789".ToCharArray()) + 1);
            txtEntryCountryWorked.Text = c.Name;
            txtEntryContinent.Text = c.Continent;
            txtEntryITUz.Text = c.ITUZone;
            if (txtEntryCQZone.TextLength == 0 || txtEntryCQZone.Text == lookupFilledZone)
            {
                txtEntryCQZone.Text = lookupFilledZone = c.CQZone;
            }
            MiscellaneousFunctions.StateAndSectionLatLong(txtEntryState.Text, c.Name, lblFormBearing, lblFormMiles);
        }
    }
}
