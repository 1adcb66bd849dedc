// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class CountryList
    {
        public static string[] countryNameUnique = new string[0];
        public static int countryCounterUnique = 0;

        /// <summary>The entity whose prefix is the longest match for the call, or null.</summary>
        public static CountryEntity Lookup(string call) { return null; }
    }

    /// <summary>One DXCC entity of the country data.</summary>
    public class CountryEntity
    {
        public string Prefix = "";
        public string Name = "";
        public string Continent = "";
        public string CQZone = "";
        public string ITUZone = "";
        public double Latitude;
        public double Longitude;
    }
}
