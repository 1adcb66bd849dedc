using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The gray line: day, twilight and night on a latitude and longitude grid for the current
    /// UTC time, redrawn each minute.
    /// </summary>
    public class SolarTerminatorForm : Form
    {
        private Timer timer = new Timer { Interval = 60000 };

        public SolarTerminatorForm(Form owner)
        {
            ClientSize = new Size(720, 360);
            DoubleBuffered = true;
            ResizeRedraw = true;
            timer.Tick += (s, e) => Invalidate();
            timer.Start();
            FormClosed += (s, e) => timer.Dispose();
            Owner = owner;
            Show();
        }

        // The sun's altitude in degrees at a place, from its declination and the hour angle
        // (the equation of time is left out: at most about four degrees of longitude).
        public static double SunAltitude(DateTime utc, double latitude, double longitude)
        {
            double rad = Math.PI / 180;
            double declination = -23.44 * Math.Cos(rad * 360 / 365.0 * (utc.DayOfYear + 10));
            double hourAngle = (utc.TimeOfDay.TotalHours - 12) * 15 + longitude;
            return Math.Asin(Math.Sin(latitude * rad) * Math.Sin(declination * rad) + Math.Cos(latitude * rad) * Math.Cos(declination * rad) * Math.Cos(hourAngle * rad)) / rad;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DateTime utc = DateTime.UtcNow;
            Text = "Gray Line " + utc.ToString("yyyy-MM-dd HH:mm") + " UTC";
            float w = ClientSize.Width / 180f, h = ClientSize.Height / 90f;
            // Two-degree cells: night, the gray line (sun 0 to 6 degrees below the horizon), day.
            for (int x = 0; x < 180; x++)
            {
                for (int y = 0; y < 90; y++)
                {
                    double altitude = SunAltitude(utc, 89 - y * 2, -179 + x * 2);
                    e.Graphics.FillRectangle(altitude < -6 ? Brushes.MidnightBlue : altitude < 0 ? Brushes.SlateGray : Brushes.LightYellow, x * w, y * h, w + 1, h + 1);
                }
            }
            for (int lon = -150; lon < 180; lon += 30)
            {
                float x = (lon + 180) * w / 2;
                e.Graphics.DrawLine(Pens.Gray, x, 0, x, ClientSize.Height);
                e.Graphics.DrawString(lon.ToString(), Font, Brushes.Red, x + 2, ClientSize.Height / 2f + 2);
            }
            for (int lat = -60; lat < 90; lat += 30)
            {
                float y = (90 - lat) * h / 2;
                e.Graphics.DrawLine(Pens.Gray, 0, y, ClientSize.Width, y);
                e.Graphics.DrawString(lat.ToString(), Font, Brushes.Red, ClientSize.Width / 2f + 2, y + 2);
            }
        }
    }
}
