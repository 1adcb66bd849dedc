/*
 * Draws one bar for each band in OtherMultiplierLists.Bands, its height scaled to the busiest
 * band's spot count. It repaints whenever the spot list changes or the window is resized.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    // The number of spots on each band, as bars.
    public class frmDXSpottingGraph2 : Form
    {
        public frmDXSpottingGraph2()
        {
            Text = "Spots by Band";
            ClientSize = new Size(480, 300);
            ResizeRedraw = true;
            Action redraw = Invalidate;
            MainWorker.telnetWorker.SpotsChanged += redraw;
            // Removing the handler on close keeps the worker from holding and repainting the
            // closed form.
            FormClosed += (s, e) => MainWorker.telnetWorker.SpotsChanged -= redraw;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            string[] bands = OtherMultiplierLists.Bands;
            int[] counts = bands.Select(b => MainWorker.telnetWorker.Spots.Count(s => s.Band == b)).ToArray();
            // Max is at least 1, so an empty spot list divides by 1, not 0. For example, 480 px
            // over 6 bands gives w = 80, and with h = 250 a band with 4 spots beside a top count
            // of 10 draws a 100 px bar.
            int max = Math.Max(1, counts.Max()), w = ClientSize.Width / bands.Length, h = ClientSize.Height - 50;
            for (int i = 0; i < bands.Length; i++)
            {
                int bar = h * counts[i] / max;
                e.Graphics.FillRectangle(Brushes.SteelBlue, i * w + 8, 20 + h - bar, w - 16, bar);
                e.Graphics.DrawString(bands[i] + " m: " + counts[i], Font, Brushes.Black, i * w + 8, h + 25);
            }
        }
    }
}
