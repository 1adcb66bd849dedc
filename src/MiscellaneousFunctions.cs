/*
 * Works out the great-circle bearing and distance from the user's location to a worked station and
 * shows them on two labels, with a short/long path toggle. StateAndSectionLatLong computes and
 * keeps the bearing, the miles and the miles label. ToggleLongPath reuses them, so it needs that
 * call to have run first.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class MiscellaneousFunctions
    {
        // Bearing -1: none.
        private static double bearing = -1, miles;
        private static bool longPath;
        private static Label milesLabel;

        // From the user's state or country to the state, else the country, worked.
        public static void StateAndSectionLatLong(string state, string country, Label lblFormBearing, Label lblFormMiles)
        {
            CountryEntity a, b;
            if (!CountryList.States.TryGetValue(Variables.userState, out a)) a = CountryList.Find(Variables.userCountry);
            if (!CountryList.States.TryGetValue(state, out b)) b = CountryList.Find(country);
            milesLabel = lblFormMiles;
            bearing = -1;
            if (a != null && b != null)
            {
                double r = Math.PI / 180, lat1 = a.Latitude * r, lat2 = b.Latitude * r, dLon = (b.Longitude - a.Longitude) * r;
                // Initial-bearing formula in degrees. Adding 360 and taking the remainder maps
                // Atan2's -180 to 180 onto 0 to 360, so -90 becomes 270.
                bearing = (Math.Atan2(Math.Sin(dLon) * Math.Cos(lat2), Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon)) / r + 360) % 360;
                // Spherical law of cosines with an earth radius of 3958.8 miles. Math.Min stops
                // rounding from pushing the argument above 1, where Acos returns NaN.
                miles = 3958.8 * Math.Acos(Math.Min(1, Math.Sin(lat1) * Math.Sin(lat2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Cos(dLon)));
            }
            Show(lblFormBearing, false);
        }

        public static void ToggleLongPath(Label lblFormBearing)
        {
            if (bearing >= 0) Show(lblFormBearing, !longPath);
        }

        private static void Show(Label lblFormBearing, bool longPath)
        {
            MiscellaneousFunctions.longPath = longPath;
            // Long path points the opposite way, so 45 shows 225 and 300 wraps to 120. Its miles
            // are 24901 minus the short path, so 3000 shows 21901.
            lblFormBearing.Text = bearing < 0 ? "Bearing:" : "Bearing: " + Math.Round(bearing + (longPath ? 180 : 0)) % 360;
            milesLabel.Text = bearing < 0 ? "Miles:" : "Miles: " + Math.Round(longPath ? 24901 - miles : miles) + (longPath ? " long path" : "");
        }

        public static void DisplayHelpAbout()
        {
            MessageBox.Show("CQ WW DX RTTY Contest Log " + typeof(Variables).Assembly.GetName().Version, "About");
        }

        public static string ConvertBearingToLetters(double bearing)
        {
            return "N NNE NE ENE E ESE SE SSE S SSW SW WSW W WNW NW NNW".Split()[(int)Math.Round(bearing / 22.5) % 16];
        }
    }
}
