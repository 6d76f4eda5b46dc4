/*
 * Registry access rights, as combinable flags for native registry calls.
 */
using System;

namespace LanbeLio.Client.Native.Constants
{
    /// <summary>
    /// Access rights of a registry key (REGSAM).
    /// </summary>
    [Flags]
    public enum RegSecurity
    {
        KEY_QUERY_VALUE = 0x0001,
        KEY_SET_VALUE = 0x0002,
        KEY_CREATE_SUB_KEY = 0x0004,
        KEY_ENUMERATE_SUB_KEYS = 0x0008,
        KEY_NOTIFY = 0x0010,
        KEY_WOW64_64KEY = 0x0100,
        KEY_WOW64_32KEY = 0x0200,
        KEY_WRITE = 0x20006,
        /// <summary>
        /// 0x20019 is the standard read right 0x20000 plus KEY_QUERY_VALUE, KEY_ENUMERATE_SUB_KEYS
        /// and KEY_NOTIFY.
        /// </summary>
        KEY_READ = 0x20019,
        KEY_ALL_ACCESS = 0xF003F
    }
}
