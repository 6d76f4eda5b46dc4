/*
 * Declares COM structured-storage interop types: a status record laid out for marshalling, enums
 * for its type and flags and for seek origins, and an enumerator interface that fills
 * caller-supplied record arrays.
 */
namespace System.Runtime.InteropServices.ComTypes
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sequential layout keeps fields in declared order to match the native record.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CustomSTATSTG
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public String pwcsName;
        public STGTY type;
        public long cbSize;
        public System.Runtime.InteropServices.ComTypes.FILETIME mtime;
        public System.Runtime.InteropServices.ComTypes.FILETIME ctime;
        public System.Runtime.InteropServices.ComTypes.FILETIME atime;
        public int grfMode;
        public int grfLocksSupported;
        public Guid clsid;
        public int grfStateBits;
        public int reserved;
    }

    public enum STREAM_SEEK
    {
        STREAM_SEEK_SET = 0,

        STREAM_SEEK_CUR = 1,

        STREAM_SEEK_END = 2,
    }

    public enum STGTY
    {
        STGTY_STORAGE = 1,
        STGTY_STREAM = 2,
        STGTY_LOCKBYTES = 3,
        STGTY_PROPERTY = 4
    }

    public enum STATFLAG : uint
    {
        STATFLAG_DEFAULT = (0),

        /// <summary>
        /// Each value adds one to the previous, giving 0, 1 and 2.
        /// </summary>
        STATFLAG_NONAME = (STATFLAG_DEFAULT + 1),

        STATFLAG_NOOPEN = (STATFLAG_NONAME + 1)
    }

    /// <summary>
    /// Methods bind by vtable position, so their order must stay as declared.
    /// </summary>
    [ComImport, Guid("0000000d-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumSTATSTG
    {
        // The user needs to allocate an STATSTG array whose size is celt.
        [PreserveSig]
        uint Next(
            uint celt,
            [Out, MarshalAs(UnmanagedType.LPArray)] CustomSTATSTG[] rgelt,
            out uint pceltFetched);
        /// <summary>
        /// Without PreserveSig, a failing result here surfaces as an exception.
        /// </summary>
        void Skip(
            uint celt);
        void Reset();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumSTATSTG Clone();
    }
}
