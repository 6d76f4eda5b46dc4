/*
 * P/Invoke declarations for the OLE32 structured-storage functions StgIsStorageFile, which tests
 * whether a file is a compound storage file, and StgOpenStorage, which opens one. Both return
 * HRESULT codes as int.
 */
using System;
using System.Runtime.InteropServices;

namespace System.Runtime.InteropServices.ComTypes
{
    public class StorageUtilities
    {
        [DllImport("ole32.dll", EntryPoint = "StgIsStorageFile")]
        public static extern int StgIsStorageFile([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);

        [DllImport("ole32.dll", EntryPoint = "StgOpenStorage")]
        public static extern int StgOpenStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgPriority, STGM grfMode, IntPtr snbExclude, uint reserved, out IStorage ppstgOpen);
    }
}
