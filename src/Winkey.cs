namespace ZalleDor
{
    // The Winkey keyer (its stand-in here): 0 while idle.
    public static class Winkey
    {
        public static int WKStatus
        {
            get { return StandInKeyer.Busy ? 1 : 0; }
        }
    }
}
