/*
 * Sends each message of the window to the caller's delegate first. If the delegate sets handled,
 * m.Result becomes the answer to the message; otherwise the message goes on to the base window
 * procedure.
 */
using System;
using System.Windows.Forms;

namespace LanbeLio.Client.Windows
{
    /// <summary>
    /// Runs a window procedure on the messages of a window (subclassing it) until disposed.
    /// </summary>
    public class WndProcHook : SubclassedWindow
    {
        private readonly WndProc _proc;

        public WndProcHook(IWin32Window window, WndProc proc)
        {
            // The delegate is stored before the handle is assigned, so it is set for any message
            // the hook receives.
            _proc = proc;
            AssignHandle(window.Handle);
        }

        protected override int WinProc(IntPtr hWnd, IntPtr msg, IntPtr wParam, IntPtr lParam, IntPtr uIdSubclass, IntPtr dwRefData)
        {
            Message m = Message.Create(hWnd, msg.ToInt32(), wParam, lParam);
            bool handled = false;
            _proc(ref m, ref handled);
            if (handled)
            {
                return m.Result.ToInt32();
            }
            return base.WinProc(hWnd, msg, wParam, lParam, uIdSubclass, dwRefData);
        }
    }
}
