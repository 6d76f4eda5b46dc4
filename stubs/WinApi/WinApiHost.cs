// Stand-in for the Windows API, host side: wraps the stand-in-only entries of libwinapi.so (winapi.c)
// for the Excel host stand-in and the tests, for this project's runs and tests.
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WinApiStub
{
    /// <summary>
    /// Fills the stand-in's table of windows and drives it the way Windows would.
    /// </summary>
    public static class WinApiHost
    {
        private const string c_library = "libwinapi.so";

        private delegate int DeliverProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam, IntPtr result);

        private static readonly MethodInfo s_wndProc = typeof(NativeWindow).GetMethod("WndProc",
            BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Message).MakeByRefType() }, null);

        private static DeliverProc s_deliver;

        [DllImport(c_library, CharSet = CharSet.Unicode)]
        private static extern IntPtr winapi_stub_create_window(IntPtr hwnd, IntPtr parent, string className, string caption,
            int x, int y, int width, int height, int processId, [MarshalAs(UnmanagedType.Bool)] bool enabled);

        [DllImport(c_library)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool winapi_stub_destroy_window(IntPtr hWnd);

        [DllImport(c_library)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool winapi_stub_set_enabled(IntPtr hWnd, [MarshalAs(UnmanagedType.Bool)] bool enabled);

        [DllImport(c_library, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool winapi_stub_set_caption(IntPtr hWnd, string caption);

        [DllImport(c_library)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool winapi_stub_set_focus(IntPtr hWnd);

        [DllImport(c_library)]
        private static extern void winapi_stub_clipboard_changed();

        [DllImport(c_library)]
        private static extern void winapi_stub_set_format_listeners([MarshalAs(UnmanagedType.Bool)] bool available);

        [DllImport(c_library)]
        private static extern void winapi_stub_set_delivery(DeliverProc deliver);

        /// <summary>
        /// Creates a window: a top-level one when parent is IntPtr.Zero, else a child of parent;
        /// with <paramref name="handle"/>, the window of the host that has that handle stands for it.
        /// </summary>
        /// <returns>Its handle</returns>
        public static IntPtr CreateWindow(IntPtr parent, string className, string caption, Rectangle bounds, int processId, bool enabled = true, IntPtr handle = default(IntPtr))
        {
            return winapi_stub_create_window(handle, parent, className, caption, bounds.X, bounds.Y, bounds.Width, bounds.Height, processId, enabled);
        }

        /// <summary>
        /// Destroys a window and its children; each gets WM_DESTROY.
        /// </summary>
        public static bool DestroyWindow(IntPtr hWnd)
        {
            return winapi_stub_destroy_window(hWnd);
        }

        /// <summary>
        /// Enables or disables a window (a modal dialog of Excel disables its main window).
        /// </summary>
        public static bool SetEnabled(IntPtr hWnd, bool enabled)
        {
            return winapi_stub_set_enabled(hWnd, enabled);
        }

        /// <summary>
        /// Changes the caption of a window.
        /// </summary>
        public static bool SetCaption(IntPtr hWnd, string caption)
        {
            return winapi_stub_set_caption(hWnd, caption);
        }

        /// <summary>
        /// Gives the keyboard focus to a window (IntPtr.Zero: to none): WM_KILLFOCUS to the window that had it,
        /// WM_SETFOCUS to the window that gets it; its top-level window becomes the foreground window.
        /// </summary>
        public static bool SetFocus(IntPtr hWnd)
        {
            return winapi_stub_set_focus(hWnd);
        }

        /// <summary>
        /// Something was copied: WM_CLIPBOARDUPDATE to each clipboard format listener and WM_DRAWCLIPBOARD
        /// to the head of the clipboard viewer chain.
        /// </summary>
        public static void ClipboardChanged()
        {
            winapi_stub_clipboard_changed();
        }

        /// <summary>
        /// Makes the clipboard format listeners unavailable (AddClipboardFormatListener fails, as before
        /// Windows Vista) or available again.
        /// </summary>
        public static void SetClipboardFormatListenersAvailable(bool available)
        {
            winapi_stub_set_format_listeners(available);
        }

        /// <summary>
        /// From now on the messages sent to windows that are not in the table reach the Windows Forms window
        /// (NativeWindow) of that handle in this process, through its WndProc.
        /// </summary>
        public static void ConnectNativeWindows()
        {
            if (s_deliver == null)
            {
                s_deliver = Deliver;
                winapi_stub_set_delivery(s_deliver);
            }
        }

        private static int Deliver(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam, IntPtr result)
        {
            NativeWindow window = NativeWindow.FromHandle(hWnd);
            if (window == null)
            {
                return 0;
            }
            if (result == IntPtr.Zero)
            {
                return 1;
            }
            object[] args = { Message.Create(hWnd, (int)msg, wParam, lParam) };
            try
            {
                s_wndProc.Invoke(window, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            Marshal.WriteIntPtr(result, ((Message)args[0]).Result);
            return 1;
        }
    }
}
