// Stand-in for the radio (a transceiver read and tuned over its serial CAT port), which can't be
// had here. It keeps the frequency and mode that RigInterface sets; polling reads them back.
namespace ZalleDor
{
    public static class StandInRadio
    {
        public static double Frequency = 14.085;   //MHz
        public static string Mode = "RTTY";
    }
}
