using System;

namespace ZalleDor
{
    /// <summary>
    /// The radio: its frequency for the label, tuning, and the band plan's mode for a frequency.
    /// </summary>
    public static class RigInterface
    {
        // Band plan, MHz: start of CW, start of RTTY/digital, start of phone, top of the band.
        private static readonly double[,] BandPlan =
        {
            { 1.800, 1.838, 1.843, 2.000 },      //160
            { 3.500, 3.570, 3.600, 4.000 },      //80
            { 7.000, 7.040, 7.100, 7.300 },      //40
            { 14.000, 14.070, 14.150, 14.350 },  //20
            { 21.000, 21.070, 21.200, 21.450 },  //15
            { 28.000, 28.070, 28.300, 29.700 },  //10
        };

        // The radio is polled while it is enabled in the settings; the stand-in always answers.
        public static bool PollingRig
        {
            get { return MainWorker.GetSetting("RigEnabled", false); }
            set { MainWorker.SetSetting("RigEnabled", value); }
        }

        public static string strFrequency
        {
            get { return PollingRig ? StandInRadio.Frequency.ToString("N5") : ""; }
        }

        public static void ChangeFrequency(double mhz, bool setMode, bool updateTelnet)
        {
            if (!PollingRig)
            {
                return;
            }
            StandInRadio.Frequency = mhz;
            if (setMode)
            {
                StandInRadio.Mode = DetermineMode(mhz, StandInRadio.Mode, false);
            }
        }

        // option is kept for the callers; the band plan alone decides.
        public static string DetermineMode(double mhz, string mode, bool option)
        {
            for (int band = 0; band < BandPlan.GetLength(0); band++)
            {
                if (mhz >= BandPlan[band, 0] && mhz <= BandPlan[band, 3])
                {
                    return mhz < BandPlan[band, 1] ? "CW" : mhz < BandPlan[band, 2] ? "RTTY" : "SSB";
                }
            }
            return mode;
        }

        public static string PH_CWorDig(string mode)
        {
            switch (mode.ToUpper())
            {
                case "CW":
                    return "CW";
                case "SSB":
                case "USB":
                case "LSB":
                case "AM":
                case "FM":
                case "PH":
                    return "PH";
                default:
                    return "DIG";
            }
        }
    }
}
