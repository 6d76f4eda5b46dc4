/*
 * Declares P/Invoke signatures for ComCtl32 window subclassing: installing a callback on a window,
 * forwarding unhandled messages to the default procedure, and removing the callback.
 */
using System;
using System.Runtime.InteropServices;

namespace LanbeLio.Client.Native
{
    public static class ComCtl32
    {
        #region private constants
        private const string c_dllName = "ComCtl32.dll";

        #endregion


        #region Delegates

        /// <summary>
        /// The managed delegate given to SetWindowSubclass must stay referenced while it is
        /// installed, or the garbage collector can free its native thunk.
        /// </summary>
        public delegate int Win32SubClassProc(
            IntPtr hWnd,
            IntPtr Msg,
            IntPtr wParam,
            IntPtr lParam,
            IntPtr uIdSubclass,
            IntPtr dwRefData);

        #endregion

        #region managed wrappers

        [DllImport("ComCtl32.dll",
        CharSet = CharSet.Auto) ]
        public static extern int SetWindowSubclass(IntPtr hWnd, Win32SubClassProc newProc, IntPtr uIdSubclass, IntPtr dwRefData);

        [DllImport("ComCtl32.dll",
        CharSet = CharSet.Auto) ]
        public static extern int RemoveWindowSubclass(IntPtr hWnd, Win32SubClassProc newProc, IntPtr uIdSubclass);

        [DllImport("ComCtl32.dll",
        CharSet = CharSet.Auto) ]
        public static extern int DefSubclassProc(IntPtr hWnd, IntPtr Msg, IntPtr wParam, IntPtr lParam);

        #endregion
    }
}
