// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class OtherMultiplierLists
    {
        public static System.Collections.Generic.List<string> OtherMultipliersSections160 = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> OtherMultipliersSections80 = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> OtherMultipliersSections40 = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> OtherMultipliersSections20 = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> OtherMultipliersSections15 = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> OtherMultipliersSections10 = new System.Collections.Generic.List<string>();
        public static void ClearMultiplierLists() { }
        public static void AddToList(string band, string name, string zone) { }
        public static void AddSingleToList(string band, string name, Form form, ListBox listBox, string zone) { }
        public static void RefreshListboxForCurrentBand(Form form, ListBox listBox, string band) { }
        public static int TotalMultipliers() { return 0; }
        public static void ColorSectionsOnLoad(Form form) { }
        public static void ColorSectionsSingle(Form form, string zone) { }
        public static string Scores3830Calculator() { return ""; }
    }
}
