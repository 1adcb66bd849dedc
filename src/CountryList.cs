/*
 * Loads the country and state tables once, when CountryList is first used. Both come from
 * semicolon-separated files beside the assembly. Every space-separated prefix on a country line
 * maps to the single entity built from that line. Lookup then matches a call against those
 * prefixes, trying its longest leading part first. States are kept by abbreviation, and a
 * non-empty Prefix marks a Canadian province.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ZalleDor
{
    // CountryList.txt: prefixes;name;continent;CQ;ITU;lat;lon. StateList.txt: abbr;name;lat;lon[;VE prefixes].
    public static class CountryList
    {
        public static List<CountryEntity> Entities = new List<CountryEntity>();
        public static Dictionary<string, CountryEntity> States = new Dictionary<string, CountryEntity>();
        private static Dictionary<string, CountryEntity> byPrefix = new Dictionary<string, CountryEntity>();
        public static string[] countryNameUnique;
        public static int countryCounterUnique;

        static CountryList()
        {
            foreach (string[] f in Lines("CountryList.txt"))
            {
                // Only the first listed prefix is kept on the entity. The CQ zone is padded to two
                // digits, so "5" becomes "05".
                CountryEntity c = new CountryEntity { Prefix = f[0].Split(' ')[0], Name = f[1], Continent = f[2], CQZone = f[3].PadLeft(2, '0'), ITUZone = f[4], Latitude = ParseNumber(f[5]), Longitude = ParseNumber(f[6]) };
                Entities.Add(c);
                // A prefix that appears on a later line overwrites the earlier line's mapping.
                foreach (string p in f[0].Split(' ')) byPrefix[p] = c;
            }
            countryNameUnique = Entities.Select(c => c.Name).ToArray();
            countryCounterUnique = countryNameUnique.Length;
            foreach (string[] f in Lines("StateList.txt"))
            {
                // Without a fifth field, Prefix stays "", which CheckIfStateOrProvince reads as a
                // state rather than a province. A repeated abbreviation keeps the last line.
                States[f[0]] = new CountryEntity { Prefix = f.Length > 4 ? f[4] : "", Name = f[1], Latitude = ParseNumber(f[2]), Longitude = ParseNumber(f[3]) };
            }
        }

        private static IEnumerable<string[]> Lines(string file)
        {
            return File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(CountryList).Assembly.Location), file)).Select(l => l.Split(';'));
        }

        private static double ParseNumber(string text)
        {
            // The invariant culture makes "41.5" parse the same under any locale. Malformed text
            // throws, and because this runs inside the static constructor, the failure surfaces as
            // a TypeInitializationException.
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>The entity whose prefix is the longest match for the call, or null.</summary>
        public static CountryEntity Lookup(string call)
        {
            CountryEntity c = null;
            // For "K1ABC" the loop tries K1ABC, K1AB, K1A, K1 and then K, and stops at the first
            // hit. An empty call or no match returns null.
            for (int n = call.Length; n > 0 && !byPrefix.TryGetValue(call.Substring(0, n), out c); n--) { }
            return c;
        }

        public static CountryEntity Find(string name)
        {
            // Compares names exactly and returns the first entity with that name, or null.
            return Entities.Find(c => c.Name == name);
        }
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
