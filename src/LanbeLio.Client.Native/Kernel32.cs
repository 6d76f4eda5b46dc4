using System;
using System.Runtime.InteropServices;
using LanbeLio.Client.Native.Types;

namespace LanbeLio.Client.Native
{
    /// <summary>
    /// Native methods exported by kernel32.dll
    /// </summary>
    public static class Kernel32
    {
        /// <summary>
        /// The name of the native library
        /// </summary>
        private const string c_dllName = "kernel32.dll";

        /// <summary>
        /// Free memory allocated with LocalAlloc (or by a call that allocates for its caller)
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "LocalFree", SetLastError = true)]
        public static extern IntPtr LocalFree(IntPtr hMem);

        /// <summary>
        /// Load a native library
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "LoadLibraryW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern SafeLibraryHandle LoadLibrary(string lpFileName);

        /// <summary>
        /// Free a library loaded with LoadLibrary
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "FreeLibrary", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Close a kernel object handle
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "CloseHandle", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Get the version of the operating system
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "GetVersionExW", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetVersionEx(ref OSVERSIONINFOEX osVersionInfo);
    }
}
