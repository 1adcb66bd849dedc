// Stand-in for the Winkey CW keyer (a serial-port device), which can't be had here. It takes
// text and stays busy for as long as sending it takes at the given speed, then goes idle.
using System;
using System.Collections.Generic;

namespace ZalleDor
{
    public static class StandInKeyer
    {
        public static List<string> Sent = new List<string>();
        private static DateTime busyUntil;

        // PARIS timing: 1200/wpm ms a dot unit, about 10 units a character with its spacing.
        public static void Send(string text, int wpm)
        {
            Sent.Add(text);
            busyUntil = (Busy ? busyUntil : DateTime.Now).AddMilliseconds(text.Length * 12000.0 / wpm);
        }

        public static bool Busy
        {
            get { return DateTime.Now < busyUntil; }
        }
    }
}
