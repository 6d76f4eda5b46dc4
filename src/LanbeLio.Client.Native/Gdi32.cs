/*
 * Declares P/Invoke signatures for GDI calls: drawing text, reading enhanced metafile bits,
 * selecting and deleting objects, creating device contexts and compatible bitmaps, and bit block
 * transfers. Callers release the handles they create with the matching delete call.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using LanbeLio.Client.Native.Constants;
using LanbeLio.Client.Native.Types;


namespace LanbeLio.Client.Native
{
    public static class Gdi32
    {
        #region private constants
        private const string c_dllName = "gdi32.dll";

        /// <summary>
        /// Represents the value returned on failure by quite a few of this DLL's calls.
        /// </summary>
        public const int CLR_INVALID = -1;

        #endregion

        #region managed wrappers

        [DllImport("gdi32.dll",
        CharSet = CharSet.Auto) ]
        public static extern bool TextOut(IntPtr hdc, int nXStart, int nYStart,
                                          [MarshalAs(UnmanagedType.LPTStr)] string lpString, int cbString);

        /// <summary>
        /// Called with a zero size and a null buffer, it returns the byte count needed. Callers can
        /// therefore call it once to size the buffer and again to fill it.
        /// </summary>
        [DllImport(c_dllName, SetLastError = true)]
        public static extern uint GetEnhMetaFileBits(
            IntPtr       hemf,
            uint         bufferSize,
            [Out] byte[] buffer);

        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern bool DeleteEnhMetaFile(
            IntPtr hemf);

        // Select an object into the specified device context (DC). The new object replaces the 
        // previous object of the same type.
        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern IntPtr SelectObject(
            IntPtr hdc, 
            IntPtr hGdiObj);
            
        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern bool DeleteObject(
            IntPtr hObj);

        /// <summary>
        /// Returns the previous text color, or CLR_INVALID on failure.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern int SetTextColor(
            IntPtr hdc, 
            int color);

        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern int SetBkMode(
            IntPtr hdc, 
            BackgroundMode mode);
        
        /// <summary>
        /// Returns a safe handle type, while CreateCompatibleDC below returns a raw IntPtr that the
        /// caller must pass to DeleteDC.
        /// </summary>
        [DllImport(c_dllName, CharSet = CharSet.Auto)]
        public static extern DCSafeHandle CreateDC(string lpszDriver,
            string lpszDeviceName,
            string ignored,
            IntPtr devMode);

        [DllImport(c_dllName)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport(c_dllName)]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

        [DllImport(c_dllName, ExactSpelling = true)]
        public static extern int GetDeviceCaps(DCSafeHandle hDC, DeviceCap nIndex);

        /// <summary>
        /// The reliability contract lets DeleteDC be called inside constrained execution regions,
        /// such as a safe handle's release.
        /// </summary>
        [DllImport(c_dllName)]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        public static extern bool DeleteDC(IntPtr hDC);

        /// <summary>
        /// dwRop selects the raster operation that combines source and destination pixels; a
        /// nonzero return means success.
        /// </summary>
        [DllImport(c_dllName)]
        public static extern int BitBlt(IntPtr hDestDC, int x, int y, int nWidth, int nHeight, IntPtr hSrcDC, int xSrc, int ySrc, int dwRop);

        #endregion
    }
}
