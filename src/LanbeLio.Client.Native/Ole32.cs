using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace LanbeLio.Client.Native
{
    /// <summary>
    /// Native methods exported by ole32.dll
    /// </summary>
    public static class Ole32
    {
        /// <summary>
        /// The name of the native library
        /// </summary>
        private const string c_dllName = "ole32.dll";

        /// <summary>
        /// The reserved argument must be zero. The return value is an HRESULT.
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "GetRunningObjectTable")]
        private static extern int GetRunningObjectTable(uint reserved, out IRunningObjectTable pprot);

        /// <summary>
        /// Create a file moniker for the given path
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "CreateFileMoniker")]
        public static extern int CreateFileMoniker([MarshalAs(UnmanagedType.LPWStr)] string lpszPathName, out IMoniker ppmk);

        /// <summary>
        /// Create a bind context
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "CreateBindCtx")]
        public static extern int CreateBindCtx(int reserved, out IBindCtx ppbc);

        /// <summary>
        /// Load an object from a stream
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "OleLoadFromStream")]
        public static extern int OleLoadFromStream(IStream pStream, [In] ref Guid rIid, [MarshalAs(UnmanagedType.IUnknown)] out object ppvObj);

        /// <summary>
        /// Get the program id of a class id
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "ProgIDFromCLSID")]
        public static extern int ProgIDFromCLSID([In] ref Guid clsid, [MarshalAs(UnmanagedType.LPWStr)] out string lplpszProgID);

        /// <summary>
        /// Get the class id of a program id
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "CLSIDFromProgID")]
        public static extern int CLSIDFromProgID([MarshalAs(UnmanagedType.LPWStr)] string lpszProgID, out Guid pclsid);

        /// <summary>
        /// Get the running object table
        /// </summary>
        /// <param name="pprot">The running object table</param>
        /// <returns>The result code</returns>
        public static int GetRunningObjectTable(out IRunningObjectTable pprot)
        {
            // The return value is an HRESULT. pprot is only usable when the call succeeds.
            return GetRunningObjectTable(0u, out pprot);
        }
    }
}
