using System;
using System.Collections.Generic;

// Stand-in for the Winkey CW keyer (a serial-port device), which can't be had here. It takes
// text and stays busy for as long as sending it takes at the given speed, then goes idle.
namespace ZalleDor
{
    public static class StandInKeyer
    {
        public static List<string> Sent = new List<string>();
        private static DateTime busyUntil = DateTime.MinValue;

        // PARIS timing: a dot unit is 1200/wpm ms; a character with its spacing is about 10 units.
        public static void Send(string text, int wpm)
        {
            Sent.Add(text);
            DateTime start = busyUntil > DateTime.Now ? busyUntil : DateTime.Now;
            busyUntil = start.AddMilliseconds(text.Length * 10 * 1200.0 / wpm);
        }

        public static bool Busy
        {
            get { return DateTime.Now < busyUntil; }
        }
    }
}
