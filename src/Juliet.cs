/*
 * A non-modal chat window owned by the given form, with a question box, an Ask button and a
 * read-only transcript. Each ask wraps the trimmed question in a JSON object and passes it to
 * ChatService.Ask. The answer field of the JSON reply is then appended to the transcript.
 */
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZalleDor
{
    public class Juliet : Form
    {
        public TextBox txtQuestion = new TextBox { Bounds = new Rectangle(8, 328, 400, 22) };
        public TextBox txtAnswers = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Bounds = new Rectangle(8, 8, 484, 310) };

        public Juliet(Form owner)
        {
            Text = "Ask Juliet";
            ClientSize = new Size(500, 360);
            Button ask = new Button { Text = "Ask", Bounds = new Rectangle(416, 326, 76, 25) };
            ask.Click += (s, e) =>
            {
                // A blank or space-only question sends nothing. The box is cleared only after the
                // reply has been appended.
                if (txtQuestion.Text.Trim().Length > 0)
                {
                    JObject request = new JObject { ["question"] = txtQuestion.Text.Trim() };
                    JObject reply = JObject.Parse(ChatService.Ask(JsonConvert.SerializeObject(request)));
                    txtAnswers.AppendText("You: " + request["question"] + "\r\nJuliet: " + reply["answer"] + "\r\n\r\n");
                    txtQuestion.Clear();
                }
            };
            Controls.AddRange(new Control[] { txtQuestion, ask, txtAnswers });
            AcceptButton = ask;
            Owner = owner;
            Show();
        }
    }
}
