/*
 * Maps a CpuArchitecture value to a display label: X86 gives "(32 bit)", X64 gives "(64 bit)", and
 * any other value an empty string.
 */
using System;
namespace LanbeLio.Client
{
    public static class CpuArchitectureHelper
    {
        public static string GetDisplayString(CpuArchitecture bitness)
        {
            switch(bitness)
            {
                case CpuArchitecture.X86:
                    return "(32 bit)";
                case CpuArchitecture.X64:
                    return "(64 bit)";
                default:
                    return String.Empty;
            }
        }
    }
}
