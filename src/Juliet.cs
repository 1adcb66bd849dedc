using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZalleDor
{
    /// <summary>
    /// A chat window: the question goes to the chat service as JSON and its answer is shown.
    /// </summary>
    public class Juliet : Form
    {
        public TextBox txtQuestion, txtAnswers;
        public Button btnAsk;

        public Juliet(Form owner)
        {
            Text = "Ask Juliet";
            ClientSize = new Size(500, 360);
            txtAnswers = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Bounds = new Rectangle(8, 8, 484, 310), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            txtQuestion = new TextBox { Bounds = new Rectangle(8, 328, 400, 22), Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            btnAsk = new Button { Text = "Ask", Bounds = new Rectangle(416, 326, 76, 25), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnAsk.Click += (s, e) => Ask();
            Controls.AddRange(new Control[] { txtAnswers, txtQuestion, btnAsk });
            AcceptButton = btnAsk;
            Owner = owner;
            Show();
            txtQuestion.Focus();
        }

        private void Ask()
        {
            string question = txtQuestion.Text.Trim();
            if (question.Length == 0)
            {
                return;
            }
            JObject request = new JObject { ["call"] = Variables.userCall, ["band"] = Variables.currentBand, ["question"] = question };
            JObject reply = JObject.Parse(ChatService.Ask(JsonConvert.SerializeObject(request)));
            txtAnswers.AppendText("You: " + question + "\r\nJuliet: " + reply["answer"] + "\r\n\r\n");
            txtQuestion.Clear();
        }
    }
}
