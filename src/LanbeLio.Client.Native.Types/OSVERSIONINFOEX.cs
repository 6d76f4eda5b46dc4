using System.Runtime.InteropServices;

namespace LanbeLio.Client.Native.Types
{
    /// <summary>
    /// The operating system version information that GetVersionEx fills (OSVERSIONINFOEXW).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct OSVERSIONINFOEX
    {
        public int dwOSVersionInfoSize;
        public int dwMajorVersion;
        public int dwMinorVersion;
        public int dwBuildNumber;
        public int dwPlatformId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szCSDVersion;
        public short wServicePackMajor;
        public short wServicePackMinor;
        public short wSuiteMask;
        public byte wProductType;
        public byte wReserved;

        /// <summary>
        /// Sets the size field, as GetVersionEx requires.
        /// </summary>
        public void Initialize()
        {
            dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
        }
    }
}
