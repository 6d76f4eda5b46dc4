using Microsoft.Win32.SafeHandles;

namespace LanbeLio.Client.Native.Types
{
    /// <summary>
    /// A handle of a process or of its access token, closed with CloseHandle.
    /// </summary>
    public sealed class SafeProcessHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        private SafeProcessHandle()
            : base(true)
        {
        }

        protected override bool ReleaseHandle()
        {
            return Kernel32.CloseHandle(handle);
        }
    }
}
