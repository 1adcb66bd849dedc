using System;

namespace ZalleDor
{
    // The radio: frequency, tuning, and the band plan's modes.
    public static class RigInterface
    {
        // MHz, a band a row: start of CW, RTTY/digital, phone; top.
        private static readonly double[,] BandPlan =
        {
            { 1.8, 1.838, 1.843, 2.0 }, { 3.5, 3.57, 3.6, 4.0 }, { 7.0, 7.04, 7.1, 7.3 },
            { 14.0, 14.07, 14.15, 14.35 }, { 21.0, 21.07, 21.2, 21.45 }, { 28.0, 28.07, 28.3, 29.7 },
        };

        // Polled while enabled in the settings; the stand-in radio always answers.
        public static bool PollingRig
        {
            get { return MainWorker.GetSetting("RigEnabled", false); }
            set { MainWorker.SetSetting("RigEnabled", value); }
        }

        public static string strFrequency
        {
            // Empty when polling is off; otherwise the frequency in MHz with five decimals.
            get { return PollingRig ? StandInRadio.Frequency.ToString("N5") : ""; }
        }

        public static void ChangeFrequency(double mhz, bool setMode, bool updateTelnet)
        {
            if (PollingRig)
            {
                StandInRadio.Frequency = mhz;
            }
        }

        public static string DetermineMode(double mhz, string mode, bool option)
        {
            for (int b = 0; b < BandPlan.GetLength(0); b++)
            {
                // Both band edges are inclusive.
                if (mhz >= BandPlan[b, 0] && mhz <= BandPlan[b, 3])
                {
                    // For example, 14.08 MHz falls in the 20 m row; it is not below 14.07 but is
                    // below 14.15, so the result is RTTY.
                    return mhz < BandPlan[b, 1] ? "CW" : mhz < BandPlan[b, 2] ? "RTTY" : "SSB";
                }
            }
            // A frequency outside every row keeps the mode the caller passed in.
            return mode;
        }

        public static string PH_CWorDig(string mode)
        {
            mode = mode.ToUpper();
            if (mode == "CW")
            {
                return "CW";
            }
            // Any mode that is neither CW nor one of these phone modes counts as DIG, including an
            // empty string.
            return Array.IndexOf(new[] { "SSB", "USB", "LSB", "AM", "FM", "PH" }, mode) >= 0 ? "PH" : "DIG";
        }
    }
}
