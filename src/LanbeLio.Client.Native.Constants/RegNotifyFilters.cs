using System;

namespace LanbeLio.Client.Native.Constants
{
    /// <summary>
    /// The changes of a registry key that RegNotifyChangeKeyValue reports.
    /// </summary>
    [Flags]
    public enum RegNotifyFilters
    {
        REG_NOTIFY_CHANGE_NAME = 0x1,
        REG_NOTIFY_CHANGE_ATTRIBUTES = 0x2,
        REG_NOTIFY_CHANGE_LAST_SET = 0x4,
        REG_NOTIFY_CHANGE_SECURITY = 0x8
    }
}
