using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ZalleDor;

namespace ZalleDor.Tests
{
    /// <summary>
    /// Starts the program's main window as a user would, in a scratch settings folder, and
    /// drives its controls and dialogs.
    /// </summary>
    public static class TestApp
    {
        public static string NewSettingsFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "zalledor-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            MainWorker.userPathSettings = folder;
            MainWorker.userPathShared = Path.Combine(folder, "Voice");
            return folder;
        }

        /// <summary>
        /// Shows Form1 and runs its start-up tick; the registration dialog is closed with
        /// Continue. A new settings folder is used unless one is given.
        /// </summary>
        public static Form1 Start(string folder = null, string band = "20")
        {
            if (folder == null)
            {
                NewSettingsFolder();
            }
            else
            {
                MainWorker.userPathSettings = folder;
            }
            Variables.userShowSettingsFormOnStartup = false;
            Form1 form = new Form1();
            form.Show();
            OnDialog<frmSplash>(splash => splash.btnContinue.PerformClick());
            Pump(() => !Get<System.Windows.Forms.Timer>(form, "tmrOnStartAfterLoad").Enabled && Get<Label>(form, "lblDialogue").Text.StartsWith("Ready"));
            if (band != null)
            {
                Variables.currentBand = band;
                Call(form, "mnuBandChangeActions");
            }
            return form;
        }

        /// <summary>
        /// Restarts the program on the same settings folder, as closing and starting it again does.
        /// </summary>
        public static Form1 Restart(Form1 form)
        {
            string folder = MainWorker.userPathSettings;
            form.Close();
            form.Dispose();
            return Start(folder, null);
        }

        /// <summary>
        /// Lets the message loop run until the condition holds or the time runs out.
        /// </summary>
        public static bool Pump(Func<bool> until, int milliseconds = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (until()) return true;
                Thread.Sleep(10);
            }
            Application.DoEvents();
            return until();
        }

        /// <summary>
        /// Acts once on the first open window of type T, as a user would answer a dialog; this
        /// also works while a modal dialog runs its own message loop.
        /// </summary>
        public static void OnDialog<T>(Action<T> act, Func<T, bool> which = null) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => !(f is Form1) && (which == null || which(f)));
                if (dialog != null && dialog.Visible)
                {
                    timer.Stop();
                    act(dialog);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next InputBox (a plain Form holding txtInput) with OK.
        /// </summary>
        public static void AnswerInput(string answer)
        {
            OnDialog<Form>(box =>
            {
                box.Controls["txtInput"].Text = answer;
                box.DialogResult = DialogResult.OK;
            }, box => box.Controls.ContainsKey("txtInput"));
        }

        /// <summary>
        /// Closes every message box that appears while the action runs and returns their texts.
        /// </summary>
        public static List<string> AnswerMessageBoxes(Action action, DialogResult answer = DialogResult.OK)
        {
            List<string> texts = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add(string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text)) + " " + box.Text);
                    box.DialogResult = answer;
                    box.Close();
                }
            };
            timer.Start();
            try
            {
                action();
                Pump(() => false, 200);
            }
            finally
            {
                timer.Stop();
            }
            return texts;
        }

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>
        /// Fills entry boxes from pairs of box and text, e.g. "Call JA1B CQZone 25".
        /// </summary>
        public static void Fill(Form1 form, string boxesAndTexts)
        {
            string[] p = boxesAndTexts.Split();
            for (int n = 0; n < p.Length; n += 2)
            {
                Get<TextBox>(form, "txtEntry" + p[n]).Text = p[n + 1];
            }
        }

        /// <summary>
        /// Types text into a box key by key, through the box's own KeyPress handlers.
        /// </summary>
        public static void Type(Form1 form, string boxName, string text)
        {
            TextBox box = Get<TextBox>(form, boxName);
            box.Focus();
            foreach (char c in text)
            {
                Key(form, boxName, c);
            }
        }

        /// <summary>
        /// Presses one key in a box: its KeyPress handlers run, and an unhandled printable key
        /// is inserted at the caret.
        /// </summary>
        public static void Key(Form1 form, string boxName, char key)
        {
            TextBox box = Get<TextBox>(form, boxName);
            KeyPressEventArgs args = new KeyPressEventArgs(key);
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { args });
            if (!args.Handled && !char.IsControl(args.KeyChar))
            {
                box.SelectedText = args.KeyChar.ToString();
            }
            Application.DoEvents();
        }
    }
}
