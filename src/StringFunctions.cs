using System;
using System.Globalization;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class StringFunctions
    {
        public static void CapitalForce(KeyPressEventArgs e)
        {
            e.KeyChar = char.ToUpper(e.KeyChar);
        }

        /// <summary>
        /// Lets only digits through. allowControlKeys keeps backspace and the other control keys,
        /// allowDecimal keeps the decimal point.
        /// </summary>
        public static void NumberForce(KeyPressEventArgs e, bool allowControlKeys, bool allowDecimal)
        {
            if (char.IsDigit(e.KeyChar)) return;
            if (allowControlKeys && char.IsControl(e.KeyChar)) return;
            if (allowDecimal && e.KeyChar == '.') return;
            e.Handled = true;
        }

        /// <summary>
        /// True for a time "HH:MM" or a date "yyyy/MM/dd".
        /// </summary>
        public static bool CheckValidDateTime(string text)
        {
            DateTime result;
            return DateTime.TryParseExact(text, new[] { "HH:mm", "yyyy/MM/dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
        }

        /// <summary>
        /// Hours, minutes and seconds, the hours counting past a day. Example: 26:03:09.
        /// </summary>
        public static string FormatElapsedTime(TimeSpan elapsed)
        {
            return ((int)elapsed.TotalHours).ToString("00") + ":" + elapsed.Minutes.ToString("00") + ":" + elapsed.Seconds.ToString("00");
        }

        /// <summary>
        /// Completes the text of the box with the first of the names that starts with what is
        /// typed so far plus this key. The completed part is left selected, so the next key
        /// replaces it.
        /// </summary>
        public static void InStringKeyPressLookup(KeyPressEventArgs e, TextBox box, string[] names, int nameCount)
        {
            if (char.IsControl(e.KeyChar) || names == null) return;
            string typed = box.Text.Substring(0, box.SelectionStart) + e.KeyChar;
            for (int n = 0; n < nameCount && n < names.Length; n++)
            {
                if (names[n] != null && names[n].StartsWith(typed, StringComparison.OrdinalIgnoreCase))
                {
                    box.Text = names[n];
                    box.SelectionStart = typed.Length;
                    box.SelectionLength = names[n].Length - typed.Length;
                    e.Handled = true;
                    return;
                }
            }
        }
    }
}
