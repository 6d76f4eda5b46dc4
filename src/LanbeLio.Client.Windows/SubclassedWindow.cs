/*
 * Hooks an existing native window with a comctl32 subclass procedure and turns the raw window
 * messages it sees into .NET events. AssignHandle installs WinProc under an id unique to the
 * instance and pins the object with a GCHandle. Dispose, or the finalizer, calls ReleaseHandle,
 * which removes the subclass and frees that handle. For each message, WinProc first raises
 * MessageReceived, then one event chosen by message type, and logs any handler exception. It then
 * either swallows a suppressed message by returning 0 or forwards it with DefSubclassProc, raising
 * PostLeftMouseButtonDown only after the default handling of WM_LBUTTONDOWN.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LanbeLio.Client.Native;
using LanbeLio.Client.Native.Constants;
using FENDALIO.Logging;

namespace LanbeLio.Client.Windows
{
    /// <summary>
    /// This class serves as the base for many of the classes which make use
    /// of subclassing to alter the behavior of Microsoft Excel.  
    /// </summary>
    public class SubclassedWindow : IDisposable
    {
        #region Delegates

        /// <summary>
        /// For ChildAdded and ChildRemoved the handle passed is the lParam of WM_PARENTNOTIFY, the
        /// child window; for MessageReceived it is the subclassed window's own handle.
        /// </summary>
        public delegate void ChildWindowEventHandler(IntPtr childHwnd, WindowMessage childMsg);

        #endregion

        #region Events

        public event EventHandler Activated;
        public event EventHandler SetCursor;
        public event EventHandler NonClientPaint;
        public event EventHandler LeftMouseButtonDown;
        public event EventHandler PostLeftMouseButtonDown;
        public event EventHandler RightMouseButtonDown;
        public event EventHandler LeftMouseButtonUp;
        public event EventHandler RightMouseButtonUp;
        public event EventHandler SizeChanged;
        public event ChildWindowEventHandler MessageReceived;
        public event EventHandler VisibilityChanged;
        public event EventHandler Closed;
        public event EventHandler Destroyed;
        public event EventHandler SizeOrPositionchanged;
        public event EventHandler Painted;
        public event ChildWindowEventHandler ChildAdded;
        public event ChildWindowEventHandler ChildRemoved;
        #endregion

        #region Fields

        private IntPtr _windowHandle;
        private List<IntPtr> _messagesToSuppress = new List<IntPtr>();
        /// <summary>
        /// Held in a field so the delegate stays reachable while native code holds a pointer to it;
        /// the same instance must be passed to RemoveWindowSubclass.
        /// </summary>
        private Native.ComCtl32.Win32SubClassProc _winProc;
        /// <summary>
        /// Counter shared by all instances; each AssignHandle takes the next value, so the first
        /// subclassed window gets id 1 and the second gets id 2.
        /// </summary>
        private static int _nextSubclassId;
        private int _subclassId;

        /// <summary>
        /// Keeps this object alive while the window is subclassed, so that it is never finalized while Windows still calls its procedure.
        /// </summary>
        private GCHandle _root;

        private bool _disposed = false;

        #endregion 

        #region Constructors

        /// <summary>
        /// Leaves the handle at zero, so no messages arrive until a derived class calls
        /// AssignHandle, and disposing before that does nothing.
        /// </summary>
        protected SubclassedWindow() { }
        
        public SubclassedWindow(IntPtr hWnd)
        {
            AssignHandle(hWnd);
        }

        protected void AssignHandle(IntPtr hWnd)
        {
            // Increments the shared counter and keeps the result for this instance: if the counter
            // is 3, both become 4.
            _subclassId = _nextSubclassId = _nextSubclassId + 1;
            _windowHandle = hWnd;
            _winProc = new Native.ComCtl32.Win32SubClassProc(WinProc);
            // A normal GCHandle roots this object, so it cannot be collected or finalized until
            // ReleaseHandle frees the handle; Dispose is what ends the subclassing.
            _root = GCHandle.Alloc(this);
            ComCtl32.SetWindowSubclass(hWnd, _winProc, (IntPtr)_subclassId, IntPtr.Zero);
        }

        #endregion

        #region Handles

        /// <summary>
        /// Returns the Window Handle used by the sub-classed window.
        /// </summary>
        public IntPtr WindowHandle
        {
            get
            {
                return _windowHandle;
            }
        }

        #endregion

        #region Suppress Messaging

        /// <summary>
        /// Defines a list of messages that should not be passed on to Excel.
        /// They are still delivered to the subclassed window.
        /// </summary>
        public void SuppressMessages(params IntPtr[] messages)
        {
            // Replaces the whole list rather than adding to it; calling with no arguments stops
            // all suppression.
            _messagesToSuppress.Clear();
            _messagesToSuppress.AddRange(messages);
        }

        #endregion

        #region WinProc

        /// <summary>
        /// The windows subclassing procedure, which processes all the raw 
        /// windows messages which arrive via Windows.
        /// </summary>
        protected virtual int WinProc(IntPtr hWnd, IntPtr msg, 
            IntPtr wParam, IntPtr lParam, IntPtr uIdSubclass, IntPtr dwRefData)
        {
            try
            {
                // Raised for every message before the type-specific events, with the raw message
                // number cast to WindowMessage.
                if (MessageReceived != null)
                    MessageReceived(hWnd, (WindowMessage)(uint)msg);

                WindowMessage wm = (WindowMessage)(uint)msg;
                switch (wm)
                {
                    case WindowMessage.WM_SETCURSOR:
                        OnSetCursor();
                        break;
                    case WindowMessage.WM_NCPAINT:
                        OnNonClientPaint();
                        break;
                    case WindowMessage.WM_ACTIVATE:
                        OnActivated();
                        break;
                    case WindowMessage.WM_SIZE:
                        OnSizeChanged();
                        OnSizeOrPositionchanged();
                        break;
                    case WindowMessage.WM_SHOWWINDOW:
                        OnVisibilityChanged();
                        break;
                    case WindowMessage.WM_MOVE:
                        OnSizeOrPositionchanged();
                        break;
                    case WindowMessage.WM_WINDOWPOSCHANGED:
                        OnSizeOrPositionchanged();
                        break;
                    case WindowMessage.WM_PARENTNOTIFY:
                        // The low word of wParam names the child event and the high word holds a
                        // child identifier. For wParam 0x00050001, childMsg is 0x0001 and the high
                        // word is 5.
                        OnChildMessageReceived((WindowMessage)(wParam.ToInt32() & 0xFFFF), wParam.ToInt32() >> 0x10, lParam);
                        break;
                    case WindowMessage.WM_PAINT:
                        OnPainted();
                        break;
                    case WindowMessage.WM_CLOSE:
                        OnClosed();
                        break;
                    case WindowMessage.WM_LBUTTONDOWN:
                        OnLeftMouseButtonDown();
                        break;
                    case WindowMessage.WM_RBUTTONDOWN:
                        OnRightMouseButtonDown();
                        break;
                    case WindowMessage.WM_LBUTTONUP:
                        OnLeftMouseButtonUp();
                        break;
                        case WindowMessage.WM_RBUTTONUP:
                        OnRightMouseButtonUp();
                        break;

                    case WindowMessage.WM_DESTROY:
                        OnDestroyed();
                        break;

                    default:
                        break;

                }
            }
            catch (Exception ex)
            {
                // Handler exceptions are logged and not rethrown, so they never escape into the
                // native caller, and the message is still suppressed or forwarded below.
                FENDALIO.Logging.Logger.Default.Error(ex);
            }

            // Suppressed messages never reach DefSubclassProc, so the window's original procedure
            // does not see them, though the events above have already fired. A suppressed
            // WM_LBUTTONDOWN also skips PostLeftMouseButtonDown.
            if (_messagesToSuppress.Contains(msg))
                return 0;

            // Passes the message down the subclass chain toward the window's original procedure.
            int retVal = ComCtl32.DefSubclassProc(hWnd, msg, wParam, lParam);

            // Raised after default processing, so handlers see the state the window produced for
            // the click.
            if ((uint) msg == (uint) WindowMessage.WM_LBUTTONDOWN)
            {
                OnPostLeftMouseButtonDown();
            }

            return retVal;
        }

        private void OnLeftMouseButtonDown()
        {
            if (LeftMouseButtonDown != null)
            {
                LeftMouseButtonDown(this, null);
            }
        }

        private void OnPostLeftMouseButtonDown()
        {
            if (PostLeftMouseButtonDown != null)
            {
                PostLeftMouseButtonDown(this, null);
            }
        }

        private void OnRightMouseButtonDown()
        {
            if (RightMouseButtonDown != null)
            {
                RightMouseButtonDown(this, null);
            }
        }

        private void OnLeftMouseButtonUp()
        {
            if (LeftMouseButtonUp != null)
            {
                LeftMouseButtonUp(this, null);
            }
        }

        private void OnRightMouseButtonUp()
        {
            if (RightMouseButtonUp != null)
            {
                RightMouseButtonUp(this, null);
            }
        }

        private void OnClosed()
        {
            if (Closed != null)
            {
                Closed(this, null);
            }
        }

        private void OnSizeChanged()
        {
            if (SizeChanged != null)
            {
                SizeChanged(this, null);
            }
        }
        private void OnActivated()
        {
            if (Activated != null)
            {
                Activated(this, EventArgs.Empty);
            }
        }

        private void OnSetCursor()
        {
            if (SetCursor != null)
            {
                SetCursor(this, EventArgs.Empty);
            }
        }

        private void OnNonClientPaint()
        {
            if (NonClientPaint != null)
            {
                NonClientPaint(this, EventArgs.Empty);
            }
        }
        private void OnVisibilityChanged()
        {
            if (VisibilityChanged != null)
            {
                VisibilityChanged(this, null);
            }
        }

        private void OnDestroyed()
        {
            if (Destroyed != null)
            {
                Destroyed(this, null);
            }
        }

        private void OnSizeOrPositionchanged()
        {
            if (SizeOrPositionchanged != null)
            {
                SizeOrPositionchanged(this, null);
            }
        }

        private void OnPainted()
        {
            if (Painted != null)
            {
                Painted(this, null);
            }
        }

        /// <summary>
        /// Only child creation and destruction notifications raise events; lParam carries the
        /// child's handle.
        /// </summary>
        private void OnChildMessageReceived(WindowMessage childMsg, int wParamHI, IntPtr lParam)
        {
            switch (childMsg)
            {
                case WindowMessage.WM_CREATE:
                    if (ChildAdded != null)
                        ChildAdded(lParam, childMsg);
                    break;
                case WindowMessage.WM_DESTROY:
                    if (ChildRemoved != null)
                        ChildRemoved(lParam, childMsg);
                    break;
                default:
                    break;
            }
        }
       
        #endregion

        /// <summary>
        /// On dispose, this method unsubclasses this window before destroying the
        /// subclassed window object.
        /// </summary>
        private void ReleaseHandle()
        {
            if (_windowHandle != IntPtr.Zero)
            {
                // Removal must use the same procedure delegate and id that SetWindowSubclass
                // received, or the subclass is not found.
                ComCtl32.RemoveWindowSubclass(_windowHandle, _winProc, (IntPtr)_subclassId);
                _windowHandle = IntPtr.Zero;
                _winProc = null;
                // Reached only while the handle is nonzero, and the handle is cleared just above,
                // so Free runs at most once per AssignHandle.
                _root.Free();
            }
        }

        /// <summary>
        /// Overrides Objects.Equals to compare two subclassed window objects using
        /// their handles.
        /// </summary>
        public override bool Equals(object obj)
        {
            SubclassedWindow subclassedWindow = obj as SubclassedWindow;
            // Equality depends only on the window handle: two wrappers on the same window are
            // equal, and every released wrapper has a zero handle.
            return (subclassedWindow != null)
                    && (subclassedWindow._windowHandle == this._windowHandle);
        }


        public override int GetHashCode()
        {
            // Derived from the same handle as Equals, so equal objects share a hash code.
            return (int)_windowHandle;
        }

        /// <summary>
        /// Because of the GCHandle root, this can run only after ReleaseHandle has freed the root,
        /// or when AssignHandle was never called.
        /// </summary>
        ~SubclassedWindow()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls, or a finalizer run after Dispose, a no-op.
            if (!_disposed)
            {
                ReleaseHandle();
                _disposed = true;
            }
        }
    }
}
