using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using LanbeLio.Client.Exceptions;
using LanbeLio.Client.Native.Constants;

namespace LanbeLio.Client.Native
{
    /// <summary>
    /// Native methods exported by user32.dll
    /// </summary>
    public static class User32
    {
        /// <summary>
        /// The name of the native library
        /// </summary>
        private const string c_dllName = "user32.dll";

        public const int WM_DESTROY = 0x0002;
        public const int WM_DRAWCLIPBOARD = 0x0308;
        public const int WM_CHANGECBCHAIN = 0x030D;
        public const int WM_CLIPBOARDUPDATE = 0x031D;

        /// <summary>
        /// Called for each window of an enumeration; return false to stop it.
        /// </summary>
        public delegate bool EnumThreadWindowsCallback(IntPtr hWnd, IntPtr lParam);

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Enumerate the top-level windows
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "EnumWindows")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumWindows(EnumThreadWindowsCallback callback, IntPtr lParam);

        /// <summary>
        /// Enumerate the child windows of a window, and their children
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "EnumChildWindows")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumChildWindows(IntPtr hWndParent, EnumThreadWindowsCallback callback, IntPtr lParam);

        /// <summary>
        /// Find a top-level window by class name and caption (null matches any)
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "FindWindowW", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string className, string windowName);

        /// <summary>
        /// Find a child window of a parent after the given child by class name and caption (null matches any)
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "FindWindowExW", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindowEx(IntPtr hWndParent, IntPtr hWndChildAfter, string className, string windowName);

        [DllImport(c_dllName, EntryPoint = "GetClassNameW", CharSet = CharSet.Unicode)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);

        [DllImport(c_dllName, EntryPoint = "GetWindowTextW", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);

        [DllImport(c_dllName, EntryPoint = "GetWindowTextLengthW", CharSet = CharSet.Unicode)]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport(c_dllName, EntryPoint = "GetWindowRect", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

        /// <summary>
        /// Get the ids of the thread and of the process that created a window
        /// </summary>
        /// <returns>The thread id, 0 if the window does not exist</returns>
        [DllImport(c_dllName, EntryPoint = "GetWindowThreadProcessId")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out int processId);

        /// <summary>
        /// Whether the handle is that of an existing window
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "IsWindow")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindow(IntPtr hWnd);

        /// <summary>
        /// Get the window the user works with
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "GetForegroundWindow")]
        public static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Bring a window to the foreground
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "SetForegroundWindow")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Change the position, size and Z order of a window
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "SetWindowPos", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlags flags);

        /// <summary>
        /// Have WM_CLIPBOARDUPDATE sent to the window when the clipboard changes
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "AddClipboardFormatListener", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool AddClipboardFormatListener(IntPtr hWnd);

        /// <summary>
        /// Stop sending WM_CLIPBOARDUPDATE to the window
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "RemoveClipboardFormatListener", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool RemoveClipboardFormatListener(IntPtr hWnd);

        /// <summary>
        /// Put the window at the head of the clipboard viewer chain
        /// </summary>
        /// <returns>The next window in the chain</returns>
        [DllImport(c_dllName, EntryPoint = "SetClipboardViewer", SetLastError = true)]
        public static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);

        /// <summary>
        /// Remove a window from the clipboard viewer chain
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "ChangeClipboardChain")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);

        /// <summary>
        /// Send a message to a window and wait until it is processed
        /// </summary>
        [DllImport(c_dllName, EntryPoint = "SendMessageW")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Get the class name of a window
        /// </summary>
        public static string GetClassName(IntPtr hWnd)
        {
            StringBuilder className = new StringBuilder(256);
            GetClassName(hWnd, className, className.Capacity);
            return className.ToString();
        }

        /// <summary>
        /// Get the caption of a window
        /// </summary>
        public static string GetWindowText(IntPtr hWnd)
        {
            return GetWindowText(hWnd, GetWindowTextLength(hWnd) + 1);
        }

        /// <summary>
        /// Get the caption of a window, at most maxLength - 1 characters of it
        /// </summary>
        public static string GetWindowText(IntPtr hWnd, int maxLength)
        {
            StringBuilder text = new StringBuilder(maxLength);
            GetWindowText(hWnd, text, maxLength);
            return text.ToString();
        }

        /// <summary>
        /// Get the rectangle of a window in screen coordinates
        /// </summary>
        /// <exception cref="WindowNotFoundException">The window does not exist</exception>
        public static Rectangle GetWindowRectangle(IntPtr hWnd)
        {
            RECT rect;
            if (!GetWindowRect(hWnd, out rect))
            {
                throw new WindowNotFoundException(string.Format("GetWindowRect failed for window {0} (error {1})", hWnd, Marshal.GetLastWin32Error()));
            }
            return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }
    }
}
