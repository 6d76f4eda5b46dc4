/*
 * String extension helpers. LogicalComparison delegates to Shlwapi.StrCmpLogicalW, and
 * StripWhitespace removes every whitespace run.
 */
namespace System
{
    public static class StringExtensions
    {
        public static int LogicalComparison(this string a, string b)
        {
            return LanbeLio.Client.Native.Shlwapi.StrCmpLogicalW(a, b);
        }
        public static string StripWhitespace(this string a)
        {
            return System.Text.RegularExpressions.Regex.Replace(a, @"\s+", string.Empty);
        }
        public static string StripNonAlphaNumeric(this string str)
        {
            // The trailing hyphen in the class is literal, so letters, digits, spaces and hyphens
            // survive; "a-b_c!" becomes "a-bc".
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[^a-zA-Z0-9 -]");
            return regex.Replace(str, string.Empty);
        }
    }
}
