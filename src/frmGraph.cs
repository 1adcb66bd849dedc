/*
 * Counts the log's contacts per clock hour once, when the window opens, and paints them as a bar
 * chart scaled to the busiest hour. Contacts whose date and time don't parse are left out. Hours
 * with no contacts get no bar, so gaps in time don't show.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Contacts in each hour of the log, one bar an hour that has contacts.
    /// </summary>
    public class frmGraph : Form
    {
        public List<KeyValuePair<DateTime, int>> Hours;

        public frmGraph()
        {
            Text = "Contacts per Hour";
            ClientSize = new Size(700, 360);
            DoubleBuffered = true;
            ResizeRedraw = true;
            DateTime t;
            List<DateTime> times = new List<DateTime>();
            foreach (VariablesQSORecord q in QSOList.QSOlist)
            {
                // Adding the hour to the date drops the minutes, so a contact at 14:37 counts
                // under 14:00 of that day.
                if (DateTime.TryParse(q.fldDateStr + " " + q.fldTimeOnStr, out t)) times.Add(t.Date.AddHours(t.Hour));
            }
            Hours = times.GroupBy(h => h).OrderBy(h => h.Key).Select(h => new KeyValuePair<DateTime, int>(h.Key, h.Count())).ToList();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int left = 30, bottom = ClientSize.Height - 30, height = bottom - 30;
            g.DrawLine(Pens.Gray, left, bottom, ClientSize.Width - 10, bottom);
            if (Hours.Count == 0)
            {
                g.DrawString("No contacts with a valid date and time.", Font, Brushes.Gray, left, 10);
                return;
            }
            int max = Hours.Max(h => h.Value);
            // Bars are at most 60 px wide; e.g. a 700 px window with 20 hours gives (700 - 30 -
            // 10) / 20 = 33 px each.
            float width = Math.Min(60F, (ClientSize.Width - left - 10F) / Hours.Count);
            for (int i = 0; i < Hours.Count; i++)
            {
                float x = left + i * width, h = height * Hours[i].Value / (float)max;
                g.FillRectangle(Brushes.SteelBlue, x + 2, bottom - h, width - 4, h);
                g.DrawString(Hours[i].Value.ToString(), Font, Brushes.Black, x + 2, bottom - h - 15);
                // The label shows only the hour, so the same hour on two days reads the same.
                g.DrawString(Hours[i].Key.ToString("HH"), Font, Brushes.Black, x + 2, bottom + 3);
            }
        }
    }
}
