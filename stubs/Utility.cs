// Stand-in for the page framework's conversion helpers (BraraRia.N_MISPRO.Utility.CMISproConvert):
// tolerant string-to-number and date conversions, as src/ calls them.
using System;
using System.Globalization;

namespace BraraRia.N_MISPRO.Utility
{
    public static partial class CMISproConvert
    {
        public static double StrToFloat(string s)
        {
            return StrToFloat(s, 0);
        }

        public static double StrToFloat(string s, double defaultValue)
        {
            double d;
            if (s != null && double.TryParse(s.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out d)) return d;
            return defaultValue;
        }

        public static int StrToInt(string s)
        {
            return StrToInt(s, 0);
        }

        public static int StrToInt(string s, int defaultValue)
        {
            int i;
            if (s != null && int.TryParse(s.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out i)) return i;
            return defaultValue;
        }

        public static DateTime StrToDateTime(string s)
        {
            DateTime d;
            if (s != null && DateTime.TryParse(s.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            return new DateTime(1900, 1, 1);
        }

        /// <summary>The time as the framework stores it: yyyy-MM-dd HH:mm:ss.</summary>
        public static string ConvertTime(DateTime d)
        {
            return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static string ConvertTime(string s)
        {
            return ConvertTime(StrToDateTime(s));
        }

        /// <summary>The date part as yyyy-MM-dd.</summary>
        public static string ConvertDate(string s)
        {
            return StrToDateTime(s).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public static string ConvertDate(DateTime d)
        {
            return d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
