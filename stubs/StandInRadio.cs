// Stand-in for the radio (a transceiver read and tuned over its serial CAT port), which can't be
// had here. It keeps the frequency that RigInterface sets; polling reads it back.
namespace ZalleDor
{
    public static class StandInRadio
    {
        public static double Frequency = 14.085;   //MHz
    }
}
