namespace ZalleDor
{
    /// <summary>
    /// The Winkey keyer (here its stand-in). WKStatus is 0 while it is idle.
    /// </summary>
    public static class Winkey
    {
        public static int WKStatus
        {
            get { return StandInKeyer.Busy ? 1 : 0; }
        }

        public static void Send(string text, int wpm)
        {
            StandInKeyer.Send(text, wpm);
        }
    }
}
