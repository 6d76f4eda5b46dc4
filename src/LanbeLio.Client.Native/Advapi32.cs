using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32;

namespace LanbeLio.Client.Native
{
    /// <summary>
    /// Native methods exported by advapi32.dll
    /// </summary>
    public static class Advapi32
    {
        /// <summary>
        /// The name of the native library
        /// </summary>
        private const string c_dllName = "advapi32.dll";

        /// <summary>
        /// The return value is the Win32 error code, with zero meaning success. CharSet.Auto binds
        /// the Unicode entry point on Unicode platforms.
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "RegOpenKeyEx", CharSet = CharSet.Auto)]
        private static extern int RegOpenKeyEx(IntPtr hKey, string lpSubKey, int ulOptions, Constants.RegSecurity samDesired, ref IntPtr phkResult);

        /// <summary>
        /// The error code is also the return value, so callers can read it directly instead of
        /// using the last error.
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "RegCreateKeyEx", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int RegCreateKeyEx(IntPtr hKey, string lpSubKey, int reserved, string @class, int dwOptions, Constants.RegSecurity regSecurity, IntPtr lpSecurityAttributes, ref IntPtr phkResult, ref Constants.RegDisposition lpdwDisposition);

        /// <summary>
        /// samDesired selects the 32-bit or 64-bit registry view to delete from. The reserved
        /// argument must be zero.
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "RegDeleteKeyEx", CharSet = CharSet.Auto)]
        private static extern int RegDeleteKeyEx(IntPtr hKey, string lpSubKey, Constants.RegSecurity samDesired, int reserved);

        /// <summary>
        /// Close a registry key handle
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "RegCloseKey")]
        public static extern int RegCloseKey(IntPtr hKey);

        /// <summary>
        /// Get notified when a registry key changes
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "RegNotifyChangeKeyValue")]
        public static extern int RegNotifyChangeKeyValue(IntPtr hKey, bool bWatchSubtree, Constants.RegNotifyFilters dwNotifyFilter, IntPtr hEvent, bool fAsynchronous);

        /// <summary>
        /// Open the access token of a process
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "OpenProcessToken", SetLastError = true)]
        public static extern bool OpenProcessToken(IntPtr processHandle, TokenAccessLevels desiredAccess, out Types.SafeProcessHandle tokenHandle);

        /// <summary>
        /// Get information about an access token
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "GetTokenInformation", SetLastError = true)]
        public static extern bool GetTokenInformation(Types.SafeProcessHandle TokenHandle, Constants.TokenInformationClass TokenInformationClass, IntPtr TokenInformation, int TokenInformationLength, out int ReturnLength);

        /// <summary>
        /// No CharSet is given, so the default Ansi marshaling binds the ANSI entry point. The
        /// wrapper below therefore reads the result with PtrToStringAnsi.
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "ConvertSidToStringSid", SetLastError = true)]
        private static extern bool ConvertSidToStringSid(IntPtr pSID, out IntPtr ptrSid);

        /// <summary>
        /// Open a registry key under the given hive
        /// </summary>
        /// <param name="hive">The registry hive</param>
        /// <param name="lpSubKey">The sub key</param>
        /// <param name="samDesired">The access rights</param>
        /// <param name="phkResult">The opened key handle</param>
        /// <returns>The error code</returns>
        public static int RegOpenKeyEx(RegistryHive hive, string lpSubKey, Constants.RegSecurity samDesired, ref IntPtr phkResult)
        {
            // RegistryHive values are the predefined root key handles. Casting through int
            // sign-extends them on 64-bit processes, which matches how those handles are defined.
            // The reserved options argument is always passed as zero.
            return RegOpenKeyEx(new IntPtr((int)hive), lpSubKey, 0, samDesired, ref phkResult);
        }

        /// <summary>
        /// Create or open a registry key under the given hive
        /// </summary>
        /// <returns>The error code</returns>
        public static int RegCreateKeyEx(RegistryHive hKey, string lpSubKey, string @class, int dwOptions, Constants.RegSecurity regSecurity, IntPtr lpSecurityAttributes, ref IntPtr phkResult, ref Constants.RegDisposition lpdwDisposition)
        {
            // The reserved argument must be zero, so this overload hides it from callers.
            return RegCreateKeyEx(new IntPtr((int)hKey), lpSubKey, 0, @class, dwOptions, regSecurity, lpSecurityAttributes, ref phkResult, ref lpdwDisposition);
        }

        /// <summary>
        /// Delete a registry key under the given hive
        /// </summary>
        /// <returns>The error code</returns>
        public static int RegDeleteKeyEx(RegistryHive hKey, string lpSubKey, Constants.RegSecurity samDesired)
        {
            // The reserved argument is passed as zero, as the native function requires.
            return RegDeleteKeyEx(new IntPtr((int)hKey), lpSubKey, samDesired, 0);
        }

        /// <summary>
        /// Convert a security identifier to its string form
        /// </summary>
        /// <param name="pSID">The security identifier</param>
        /// <param name="sid">The string form, empty if the conversion failed</param>
        /// <returns>True if the conversion succeeded, False otherwise</returns>
        public static bool ConvertSidToStringSid(IntPtr pSID, out string sid)
        {
            // The defaults below give the "false with an empty string" result when the conversion
            // fails.
            bool converted = false;
            string sidString = string.Empty;
            IntPtr ptrSid = IntPtr.Zero;
            // ptrSid only points to a native buffer when the call succeeds, so it is read and
            // freed only inside this branch.
            if (ConvertSidToStringSid(pSID, out ptrSid))
            {
                converted = true;
                sidString = Marshal.PtrToStringAnsi(ptrSid);
                // The native buffer belongs to the caller and is released with LocalFree. This
                // must happen after the string has been copied into managed memory.
                Kernel32.LocalFree(ptrSid);
            }
            sid = sidString;
            return converted;
        }
    }
}
