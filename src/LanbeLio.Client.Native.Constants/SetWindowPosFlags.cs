using System;

namespace LanbeLio.Client.Native.Constants
{
    /// <summary>
    /// Flags of SetWindowPos.
    /// </summary>
    [Flags]
    public enum SetWindowPosFlags : uint
    {
        SWP_NOSIZE = 0x0001,
        SWP_NOMOVE = 0x0002
    }
}
