/*
 * Answers lookups against the tables that CountryList and OtherMultiplierLists load: a state key
 * from a call prefix, whether a name is a state, and a band from a frequency.
 */
using System;
using System.Globalization;
using System.Linq;
using ZalleDor;

namespace FENVIDEX_RTTY_Logger
{
    public static class BandSectionStateLookup
    {
        public static string CanadianSectionFromCall(string prefix, int option)
        {
            // An empty prefix always yields "", because the condition fails for every entry and
            // FirstOrDefault's default key is null.
            return CountryList.States.FirstOrDefault(s => prefix != "" && s.Value.Prefix.Split(' ').Contains(prefix)).Key ?? "";
        }

        public static byte CheckIfStateOrProvince(string state, bool statesOnly)
        {
            CountryEntity s;
            return (byte)(CountryList.States.TryGetValue(state, out s) && (!statesOnly || s.Prefix == "") ? 1 : 0);
        }

        // The contest band within a tenth of the wavelength, 300 / MHz.
        public static string BandFromFrequency(string frequency)
        {
            double f;
            double.TryParse(frequency, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
            // For "14.025", 300 / 14.025 / 20 is about 1.07, which is within 0.1 of 1, so the
            // result is "20". Text that does not parse leaves f at 0, so the wavelength is
            // infinite, nothing matches and the result is "".
            return OtherMultiplierLists.Bands.FirstOrDefault(b => Math.Abs(300 / f / int.Parse(b) - 1) < 0.1) ?? "";
        }
    }
}
