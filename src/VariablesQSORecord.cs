/*
 * Holds one contact as strings plus an integer key. XmlSerializer writes each public field as an
 * element of Log.xml, and reads it back into a field of the same name.
 */
namespace ZalleDor
{
    /// <summary>
    /// One contact of the log. Public fields so that XmlSerializer writes the log file.
    /// </summary>
    public class VariablesQSORecord
    {
        /// <summary>
        /// Set by QSOList.AddContact to one more than the last key, and written with the record.
        /// </summary>
        public int fldPrimaryKey;
        /// <summary>
        /// Every string starts as empty, so no field is null after construction.
        /// </summary>
        public string fldCall = "";
        public string fldNameR = "";
        public string fldSPCNum = "";
        public string fldState = "";
        public string fldCountryWorked = "";
        public string fldPrefix = "";
        public string fldContinent = "";
        public string fldCQZone = "";
        public string fldITUZone = "";
        /// <summary>
        /// Compared with band strings such as "20" when multipliers are counted per band.
        /// </summary>
        public string fldBand = "";
        public string fldMode = "";
        public string fldFrequency = "";
        public string fldRSTS = "";
        public string fldRSTR = "";
        /// <summary>
        /// Read as a number with the invariant culture in OtherMultiplierLists; a value that does
        /// not parse counts as no points.
        /// </summary>
        public string fldPoints = "";
        public string fldComments = "";
        public string fldCountyR = "";
        public string fldDateStr = "";
        public string fldTimeOnStr = "";
        public string fldComputerName = "";
    }
}
