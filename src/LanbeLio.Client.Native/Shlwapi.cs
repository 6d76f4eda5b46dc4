using System.Runtime.InteropServices;

namespace LanbeLio.Client.Native
{
    /// <summary>
    /// Native methods exported by shlwapi.dll
    /// </summary>
    public static class Shlwapi
    {
        /// <summary>
        /// Compare two strings as Windows Explorer sorts file names: digits by their numeric value
        /// </summary>
        [DllImport("shlwapi.dll", EntryPoint = "StrCmpLogicalW", CharSet = CharSet.Unicode)]
        public static extern int StrCmpLogicalW(string psz1, string psz2);
    }
}
