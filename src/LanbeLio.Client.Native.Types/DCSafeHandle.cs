using Microsoft.Win32.SafeHandles;

namespace LanbeLio.Client.Native.Types
{
    /// <summary>
    /// A device context handle (HDC) made by CreateDC, deleted with DeleteDC.
    /// </summary>
    public sealed class DCSafeHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        private DCSafeHandle()
            : base(true)
        {
        }

        protected override bool ReleaseHandle()
        {
            return Gdi32.DeleteDC(handle);
        }
    }
}
