using Microsoft.Win32.SafeHandles;

namespace LanbeLio.Client.Native.Types
{
    /// <summary>
    /// A module handle returned by LoadLibrary, freed with FreeLibrary.
    /// </summary>
    public sealed class SafeLibraryHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        private SafeLibraryHandle()
            : base(true)
        {
        }

        protected override bool ReleaseHandle()
        {
            return Kernel32.FreeLibrary(handle);
        }
    }
}
