namespace System.Runtime.InteropServices.ComTypes
{
    /// <summary>
    /// Access and creation modes of a structured storage (STGM).
    /// </summary>
    [Flags]
    public enum STGM : uint
    {
        STGM_READ = 0x0,
        STGM_WRITE = 0x1,
        STGM_READWRITE = 0x2,
        STGM_SHARE_EXCLUSIVE = 0x10,
        STGM_SHARE_DENY_WRITE = 0x20,
        STGM_SHARE_DENY_READ = 0x30,
        STGM_SHARE_DENY_NONE = 0x40,
        STGM_CREATE = 0x1000,
        STGM_TRANSACTED = 0x10000
    }
}
