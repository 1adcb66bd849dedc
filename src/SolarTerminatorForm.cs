/*
 * Paints a world map of night, twilight and day for the moment of each paint, in a window owned by
 * the given form. Each paint also puts the current UTC time in the title. ResizeRedraw repaints
 * the whole map when the window size changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    // Night, the gray line (twilight) and day on a latitude and longitude grid, now.
    public class SolarTerminatorForm : Form
    {
        public SolarTerminatorForm(Form owner)
        {
            ClientSize = new Size(720, 360);
            DoubleBuffered = ResizeRedraw = true;
            // Setting Owner keeps the window in front of its owner and closes it together with the
            // owner.
            Owner = owner;
            Show();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DateTime utc = DateTime.UtcNow;
            Text = "Gray Line " + utc.ToString("HH:mm") + " UTC";
            float w = ClientSize.Width / 360f, h = ClientSize.Height / 180f;
            // The declination is approximated as −23.44° times the cosine of the year's angle,
            // shifted by 10 days. Day 355 gives (355+10)·360/365 = 360°, so the result is −23.44°;
            // day 1 gives about −23.0°.
            double rad = Math.PI / 180, declination = -23.44 * rad * Math.Cos(rad * 360 / 365 * (utc.DayOfYear + 10));
            // Two-degree cells; the sun's altitude from its declination and the hour angle.
            for (int lon = -179; lon < 180; lon += 2)
            {
                // 15° per hour measured from noon UTC, plus the longitude. At 12:00 UTC and
                // longitude 0 this gives 0, where the sun is at its highest.
                double hourAngle = ((utc.TimeOfDay.TotalHours - 12) * 15 + lon) * rad;
                for (int lat = -89; lat < 90; lat += 2)
                {
                    // The sun's altitude in degrees.
                    double altitude = Math.Asin(Math.Sin(lat * rad) * Math.Sin(declination) + Math.Cos(lat * rad) * Math.Cos(declination) * Math.Cos(hourAngle)) / rad;
                    // Below −6° is night and from −6° up to 0° is twilight. Each cell is one pixel
                    // wider and taller than its step, so rounding leaves no gaps between cells.
                    e.Graphics.FillRectangle(altitude < -6 ? Brushes.MidnightBlue : altitude < 0 ? Brushes.SlateGray : Brushes.LightYellow, (lon + 179) * w, (89 - lat) * h, 2 * w + 1, 2 * h + 1);
                }
            }
            // Grid lines every 30°. Longitude labels run along the equator and latitude labels
            // along the prime meridian.
            for (int n = 30; n < 360; n += 30)
            {
                e.Graphics.DrawLine(Pens.Gray, n * w, 0, n * w, ClientSize.Height);
                e.Graphics.DrawLine(Pens.Gray, 0, n * h, ClientSize.Width, n * h);
                e.Graphics.DrawString((n - 180).ToString(), Font, Brushes.Red, n * w, 90 * h);
                e.Graphics.DrawString((90 - n).ToString(), Font, Brushes.Red, 180 * w, n * h);
            }
        }
    }
}
