/*
 * Station setup dialog with five boxes filled from the user's call, state, CQ zone, country and
 * continent, plus a show-on-start box. OK stores the values, saves the settings and closes the
 * dialog with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmSetup : Form
    {
        public TextBox[] txt = new TextBox[5];
        public CheckBox chkShowOnStartup;
        public Button btnOK = new Button { Text = "OK", Bounds = new Rectangle(215, 180, 75, 25) };

        public frmSetup()
        {
            Text = "Station Setup";
            ClientSize = new Size(300, 215);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            string[] captions = { "Call", "State", "CQ Zone", "Country", "Continent" };
            // Captions and values line up by index with the txt boxes, one row every 28 px.
            string[] values = { Variables.userCall, Variables.userState, Variables.userCQZone, Variables.userCountry, Variables.userContinent };
            for (int n = 0; n < txt.Length; n++)
            {
                Controls.Add(new Label { Text = captions[n], Bounds = new Rectangle(10, 13 + n * 28, 110, 20) });
                txt[n] = new TextBox { Text = values[n], Bounds = new Rectangle(120, 10 + n * 28, 170, 22) };
                Controls.Add(txt[n]);
            }
            // Unticked on the first setup (no call yet).
            chkShowOnStartup = new CheckBox { Text = "Show this window on start-up", Bounds = new Rectangle(10, 150, 280, 20), Checked = Variables.userShowSettingsFormOnStartup && Variables.userCall.Length > 0 };
            btnOK.Click += (s, e) =>
            {
                // All five values are trimmed and upper-cased, but country is taken straight from
                // its box and keeps the case it was typed in.
                string[] v = Array.ConvertAll(txt, t => t.Text.Trim().ToUpper());
                Variables.userCall = v[0];
                Variables.userState = v[1];
                Variables.userCQZone = v[2];
                Variables.userCountry = txt[3].Text.Trim();
                Variables.userContinent = v[4];
                // The tick is stored as shown, so on first setup it stays off unless the user
                // ticks it.
                Variables.userShowSettingsFormOnStartup = chkShowOnStartup.Checked;
                MainWorker.SaveSettings();
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { chkShowOnStartup, btnOK });
            AcceptButton = btnOK;
        }
    }
}
