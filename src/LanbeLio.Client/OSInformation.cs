/*
 * Identifies the running Windows release from the version reported by Environment.OSVersion, using
 * the product type from the native GetVersionEx call to tell workstation from server editions
 * where they share major and minor numbers. GetVersion maps major.minor and product type to the
 * Version enum, GetVersionName turns that into display text through a fixed table, and the other
 * methods report the raw version number and the operating system's bitness. Unrecognised
 * combinations come back as WinUndefined.
 */
using System;
using System.Runtime.InteropServices;
using LanbeLio.Client.Native;
using LanbeLio.Client.Native.Types;
using FENDALIO.Logging;
using System.Collections.Generic;
using FENDALIO.SystemConfiguration;

namespace LanbeLio.Client
{
    public class OSInformation
    {
        /// <summary>
        /// Values of wProductType in OSVERSIONINFOEX: workstation, domain controller and server.
        /// </summary>
        private const byte VER_NT_WORKSTATION = 1;
        private const byte VER_NT_DOMAIN_CONTROLLER = 2;
        private const byte VER_NT_SERVER = 3;

        public enum Version
        {
            WinUndefined = -1,
            Win2000 = 0,
            WinXP,
            Win2003,
            WinVista,
            Win2008,
            Win7,
            Win2008R2,
            Win8,
            Win81,
            Win2012,
            Win2012R2,
            Win10
        }

        /// <summary>
        /// Holds a display name for each of the 13 Version members, so GetVersionName returns null
        /// only for a value cast from an integer outside the enum.
        /// </summary>
        private static Dictionary<Version, string> _versionToNameMap = new Dictionary<Version, string>()
        {
            {Version.WinUndefined, "Unknown" },
            {Version.Win2000, "2000"},
            {Version.WinXP, "XP"},
            {Version.Win2003, "Server 2003"},
            {Version.WinVista, "Vista"},
            {Version.Win2008, "Server 2008"},
            {Version.Win7, "7"},
            {Version.Win2008R2, "Server 2008 R2"},
            {Version.Win8, "8"},
            {Version.Win81, "8.1"},
            {Version.Win2012, "Server 2012"},
            {Version.Win2012R2, "Server 2012 R2" },
            {Version.Win10, "10"}
        };

        /// <summary>
        /// Returns false, with resProductType left at 0 and the Win32 error text logged, when
        /// GetVersionEx fails; otherwise returns true with the product type byte.
        /// </summary>
        public static bool ProductType(out byte resProductType)
        {
            resProductType = 0;
            OSVERSIONINFOEX os = new OSVERSIONINFOEX();
            os.Initialize();

            if (Kernel32.GetVersionEx(ref os))
            {
                resProductType = os.wProductType;
                return true;
            }
            else
            {
                string strErrorMessage = new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error()).Message;
                Logger.Default.Error("Call to Kernel32.GetVersionEx() failed with message: '" + strErrorMessage + "'.  Cannot determine Windows OS.");
                return false;
            }
        }

        public static Version GetVersion()
        {
            Version resOsId = Version.WinUndefined;
            byte productType = 0;

            int dwMaj = Environment.OSVersion.Version.Major;
            int dwMin = Environment.OSVersion.Version.Minor;

            // Product type is only needed for majors 6 to 9, where one version number covers both
            // desktop and server releases, and a failed query then yields WinUndefined at once;
            // for majors 5 and 10, productType stays 0.
            if (dwMaj > 5 && dwMaj < 10)
            {
                if (!ProductType(out productType))
                    return Version.WinUndefined;
            }

            switch (dwMaj)
            {
                // Major 5 uses the minor number alone: 0, 1 and 2 map to Win2000, WinXP and
                // Win2003, and any other minor stays undefined.
                case 5:
                    switch (dwMin)
                    {
                        case 0:
                            resOsId = Version.Win2000;
                            break;
                        case 1:
                            resOsId = Version.WinXP;
                            break;

                        case 2:
                            resOsId = Version.Win2003;
                            break;
                    }
                    break;
                // Example: 6.1 with a workstation product type gives Win7, and with server or
                // domain controller gives Win2008R2; any other product type or an unlisted minor
                // leaves WinUndefined.
                case 6:
                    switch (dwMin)
                    {
                        case 0:
                            switch (productType)
                            {
                                case VER_NT_WORKSTATION:
                                    resOsId = Version.WinVista;
                                    break;

                                case VER_NT_DOMAIN_CONTROLLER:
                                case VER_NT_SERVER:
                                    resOsId = Version.Win2008;
                                    break;
                            }
                            break;

                        case 1:
                            switch (productType)
                            {
                                case VER_NT_WORKSTATION:
                                    resOsId = Version.Win7;
                                    break;

                                case VER_NT_DOMAIN_CONTROLLER:
                                case VER_NT_SERVER:
                                    resOsId = Version.Win2008R2;
                                    break;
                            }
                            break;
                        case 2:
                            switch (productType)
                            {
                                case VER_NT_WORKSTATION:
                                    resOsId = Version.Win8;
                                    break;

                                case VER_NT_DOMAIN_CONTROLLER:
                                case VER_NT_SERVER:
                                    resOsId = Version.Win2012;
                                    break;
                            }
                            break;
                        case 3:
                            switch(productType)
                            {
                                case VER_NT_WORKSTATION:
                                    resOsId = Version.Win81;
                                    break;

                                case VER_NT_DOMAIN_CONTROLLER:
                                case VER_NT_SERVER:
                                    resOsId = Version.Win2012R2;
                                    break;
                            }
                            break;
                    }
                    break;
                case 10:
                    // productType is never queried for major 10, so it is always 0 here and only
                    // the minor number decides; 10.0 maps to Win10 for desktop and server alike.
                    if (dwMin == 0 && productType == 0)
                        resOsId = Version.Win10;
                    break;
            }

            return resOsId;
        }

        

        public static string GetVersionName()
        {
            return GetVersionName(GetVersion());
        }

        public static string GetVersionName(Version version)
        {
            if(_versionToNameMap.ContainsKey(version))
            {
                return _versionToNameMap[version];
            }
            return null;
        }

        /// <summary>
        /// Returns the raw version object that GetVersion interprets, without any mapping.
        /// </summary>
        public static System.Version VersionNumber()
        {
            return Environment.OSVersion.Version;
        }

        /// <summary>
        /// Checks the bitness of the operating system, not of the current process, so a 32-bit
        /// process on a 64-bit OS still gets X64; every 64-bit OS is reported as X64.
        /// </summary>
        public static CpuArchitecture GetArchitecture()
        {
            if (!Environment.Is64BitOperatingSystem)
                return CpuArchitecture.X86;

            return CpuArchitecture.X64;
        }
    }
}
