using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace ZalleDor.Tests
{
    public class LoggingTests
    {
        // Call, Space to leave it, the DX fields, Enter.
        static void LogByKeys(Form1 form, string call)
        {
            TestApp.Type(form, "txtEntryCall", call);
            TestApp.Key(form, "txtEntryCall", ' ');
            TestApp.Type(form, "txtEntryCountryWorked", "Japan");
            TestApp.Type(form, "txtEntryContinent", "AS");
            TestApp.Type(form, "txtEntryCQZone", "25");
            TestApp.Key(form, "txtEntryCQZone", '\r');
        }

        static TextBox Box(Form1 form, string name) => TestApp.Get<TextBox>(form, name);
        static string Dialogue(Form1 form) => TestApp.Get<Label>(form, "lblDialogue").Text;
        static System.Collections.Generic.IEnumerable<string> Listed(Form1 form) => TestApp.Get<ListView>(form, "listView1").Items.Cast<ListViewItem>().Select(i => i.Text);

        [Fact]
        public void EnterLogsTypedContactToFileListAndScore()
        {
            Form1 form = TestApp.Start();
            LogByKeys(form, "ja1abc");
            VariablesQSORecord q = Assert.Single(QSOList.QSOlist);
            // Leaving the call fills both reports with the digital default.
            string rst = Variables.RSTDefaultDIG;
            // Band 20 and mode RTTY come from the state the form starts in; the reports match the
            // digital default rather than a typed value.
            Assert.Equal("JA1ABC 20 RTTY " + rst + " " + rst + " 25 Japan AS", string.Join(" ", q.fldCall, q.fldBand, q.fldMode, q.fldRSTS, q.fldRSTR, q.fldCQZone, q.fldCountryWorked, q.fldContinent));
            Assert.Contains("<fldCall>JA1ABC</fldCall>", System.IO.File.ReadAllText(QSOList.LogFilePath));
            Assert.Equal(new[] { "JA1ABC" }, Listed(form));
            Assert.Equal("1 " + q.fldPoints, TestApp.Get<Label>(form, "lblQSO1").Text + " " + TestApp.Get<Label>(form, "lblQSO2").Text);
            // After logging, focus returns to an empty call box, ready for the next contact.
            Assert.Equal("txtEntryCall ", form.ActiveControl.Name + " " + form.ActiveControl.Text);
            form.Close();
        }

        [Fact]
        public void DupeOnSameBandRefused()
        {
            Form1 form = TestApp.Start();
            // This seeded contact is on 15 m, so it is no dupe for the first entry on 20 m, which
            // logs and brings the count to 2. The second entry on 20 m is refused and the count
            // stays 2.
            QSOList.QSOlist.Add(new VariablesQSORecord { fldCall = "JA1ABC", fldBand = "15" });
            LogByKeys(form, "JA1ABC");
            LogByKeys(form, "JA1ABC");
            Assert.Equal(2, QSOList.QSOlist.Count);
            Assert.Contains("Dupe", Dialogue(form));
            // Escape clears the call and the zone boxes and also the dupe message.
            TestApp.Key(form, "txtEntryCQZone", (char)Keys.Escape);
            Assert.Equal("", Box(form, "txtEntryCall").Text + Box(form, "txtEntryCQZone").Text + Dialogue(form));
            form.Close();
        }

        [Fact]
        public void IncompleteOrInvalidEntriesShowTheirMessages()
        {
            Form1 form = TestApp.Start();
            Action<string, string, string> enter = (box, text, message) =>
            {
                Box(form, box).Text = text;
                TestApp.Key(form, "txtEntryCall", '\r');
                Assert.Contains(message, Dialogue(form));
            };
            // Each step fills in the field the previous message asked for. The messages therefore
            // appear in the order the checks run: call sign, RST received, CQ zone, RST sent, and
            // then state or province.
            enter("txtEntryCountryWorked", "USA", "type a call sign");
            enter("txtEntryCall", "K1ABC", "RST received");
            // Setting the call at 502 can fill the zone by lookup, as LookupsTests shows, so the
            // zone is cleared here to make its message appear.
            Box(form, "txtEntryCQZone").Text = "";
            enter("txtEntryRSTR", "599", "CQ zone");
            enter("txtEntryCQZone", "05", "RST sent");
            enter("txtEntryRSTS", "599", "state or province abbreviation");
            enter("txtEntryState", "XX", "Please enter the state abbreviation as listed");
            // The same bad "XX" gets the province wording once the country is Canada.
            enter("txtEntryCountryWorked", "Canada", "province abbreviation as listed");

            Action<string, string> leave = (box, text) =>
            {
                Box(form, box).Focus();
                Box(form, box).Text = text;
                // Moving focus away is what runs the box's leave check.
                Box(form, "txtEntryCall").Focus();
            };
            leave("txtEntryClass", "A2");
            Assert.Contains("Invalid class", Dialogue(form));
            // "2561" is refused with a message box, which AnswerMessageBoxes answers and collects.
            Assert.Contains(TestApp.AnswerMessageBoxes(() => leave("txtEntryTimeOn", "2561")), text => text.Contains("Invalid Time Format"));
            Box(form, "txtEntryTimeOn").Text = "";
            form.Close();
        }

        [Fact]
        public void FindListsEveryCallHoldingTheText()
        {
            Form1 form = TestApp.Start();
            QSOList.QSOlist.AddRange(new[] { "JA1ABC", "K1XYZ", "7J1JAB" }.Select(c => new VariablesQSORecord { fldCall = c }));
            // The queued answer is the text the Find prompt will receive. The match ignores case,
            // so "ja" finds JA1ABC and 7J1JAB but not K1XYZ.
            TestApp.AnswerInput("ja");
            TestApp.Get<Button>(form, "btnFind").PerformClick();
            // The list shows the newest contact first, so 7J1JAB, which was added last, comes
            // before JA1ABC.
            Assert.Equal(new[] { "7J1JAB", "JA1ABC" }, Listed(form));
            form.Close();
        }

        [Fact]
        public void ListShowsLast20OrAllAndUnregisteredStopsAt30()
        {
            Form1 form = TestApp.Start();
            try
            {
                QSOList.QSOlist.AddRange(Enumerable.Range(1, 30).Select(n => new VariablesQSORecord { fldCall = "W" + n }));
                TestApp.Get<RadioButton>(form, "radioButtonAl").Checked = true;
                Assert.Equal(30, Listed(form).Count());
                TestApp.Get<RadioButton>(form, "radioButtonLast20").Checked = true;
                // Last 20 of W1 to W30 shows W30 down to W11, newest first.
                Assert.Equal(Enumerable.Range(11, 20).Reverse().Select(n => "W" + n), Listed(form));

                LogByKeys(form, "JA1ABC");
                Assert.Equal(30, QSOList.QSOlist.Count);
                Assert.Contains("limited to 30", Dialogue(form));
                // A TCP server refuses a client's contact by the same rule.
                StringWriter xml = new StringWriter();
                new XmlSerializer(typeof(VariablesQSORecord)).Serialize(xml, new VariablesQSORecord { fldCall = "K1ZZ" });
                // An ADD frame carrying an XML-serialized record goes through the same limit as a
                // typed contact.
                TestApp.Call(form, "NetworkFrameReceived", "<TRANSACTION>ADD</TRANSACTION><XMLDATA>" + xml + "</XMLDATA>", null);
                Assert.Equal(30, QSOList.QSOlist.Count);

                Variables.currentBand = "";
                // The log is emptied first so the 30-contact limit does not answer before the band
                // check.
                QSOList.QSOlist.Clear();
                TestApp.Key(form, "txtEntryCQZone", '\r');
                Assert.Contains("select your band", Dialogue(form));
                Assert.Empty(QSOList.QSOlist);
            }
            finally
            {
                // The band is static, so it is put back to 20 for the other tests.
                Variables.currentBand = "20";
                form.Close();
            }
        }
    }
}
