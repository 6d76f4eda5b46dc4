using System;
using System.Globalization;

namespace LanbeLio.Utilities
{
    public static class DateFunctions
    {
        /// <summary>
        /// Reads a date and time written in the invariant culture (ISO 8601 or the general form), as UTC.
        /// </summary>
        public static DateTime ConvertStringToDateTime(string value)
        {
            return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }
    }
}
