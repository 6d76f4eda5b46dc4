/*
 * Raises ClipboardChanged for the process by listening to messages on the native window from
 * EventDispatchingNativeWindow. The single instance first tries AddClipboardFormatListener. If
 * that returns false or the entry point is missing, it joins the older clipboard viewer chain,
 * whose membership is recorded in ClipboardChainRepairer so dead viewers can be spliced out later.
 * Each message goes to the chosen strategy's Handle, which answers true for a change to report,
 * false to ignore, or null on WM_DESTROY, which tears the notifier down. Changes are debounced by
 * a one-shot timer whose delay grows while changes keep arriving, and the event is raised from the
 * timer thread.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Runtime.InteropServices;
using FENDALIO;
using FENDALIO.Logging;
using LanbeLio.Client.Native;

namespace LanbeLio.Client.Windows
{
    [DefaultEvent("ClipboardChanged")]
    public class ClipboardNotifier : Component
    {
        #region static implementation

        static object _lock = new object();
        private static ClipboardNotifier _instance;

        /// <summary>
        /// Builds the notifier on first use under _lock. After DestroyNotifierImpl clears
        /// _instance, the next call builds and registers a fresh one.
        /// </summary>
        public static ClipboardNotifier Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new ClipboardNotifier();
                    }
                }

                return _instance;
            }
        }
        #endregion        

        /// <summary>
        /// Raised on a thread-pool timer thread, not on the thread that owns the window.
        /// </summary>
        public event EventHandler ClipboardChanged;

        /// <summary>
        /// Delay in milliseconds before the notification that follows the first change.
        /// </summary>
        private static int INIT_CLIPBOARD_TIMEOUT = 100;
        /// <summary>
        /// Growth stops once the delay reaches this value, though the last step can pass it: 1522
        /// grows to 1826 and then stays there.
        /// </summary>
        private static int MAX_CLIPBOARD_TIMEOUT = 1600;
        /// <summary>
        /// The current debounce delay. It grows by a factor of 1.2 each time the timer is
        /// rescheduled and returns to 100 when the timer fires.
        /// </summary>
        private int _currentTimeout = INIT_CLIPBOARD_TIMEOUT;
        /// <summary>
        /// When false, the strategy still handles messages but no ClipboardChanged is scheduled.
        /// </summary>
        private bool _isEnabled = true;
        private readonly IntPtr _hWnd;
        private readonly EventDispatchingNativeWindow _ednw;
        private IClipboardNotifierStrategy _notificationStrategy;
        /// <summary>
        /// Created on the first reported change and moved with Change after that; disposed on
        /// teardown.
        /// </summary>
        private System.Threading.Timer _clipboardTimer;

        /// <summary>
        /// Tries the listener API first, and only when its Initialize returns false does the viewer
        /// chain strategy take over. Exceptions are logged rather than thrown, so Instance still
        /// returns an object.
        /// </summary>
        private ClipboardNotifier()
        {
            _ednw = EventDispatchingNativeWindow.Instance;
            _hWnd = _ednw.Handle;
            _ednw.EventHandler += clipboardEventHandler;
            try
            {
                _notificationStrategy = new FormatListenerStrategy();
                if (!_notificationStrategy.Initialize(_hWnd))
                {
                    _notificationStrategy = new SetClipboardViewerStrategy();
                    _notificationStrategy.Initialize(_hWnd);
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "ClipboardNotifier::ClipboardNotifier()");
            }
        }

        /// <summary>
        /// Reverses the construction: unregisters from the clipboard, unsubscribes from the window,
        /// clears _instance so the next Instance call rebuilds, and disposes the timer so a
        /// notification not yet due is cancelled.
        /// </summary>
        private void DestroyNotifierImpl()
        {
            try
            {
                _notificationStrategy.Destroy();
                _ednw.EventHandler -= clipboardEventHandler;
                _instance = null;
                if (_clipboardTimer != null)
                {
                    _clipboardTimer.Dispose();
                    _clipboardTimer = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "ClipboardNotifier::DistroyNotifierImpl()");
            }
        }

        /// <summary>
        /// Unregister clipboard event notifications. This should be called before the application ends
        /// to avoid Excel crashing.
        /// In theory, if the code is run in Excel's app domain, each managed dll in the chain would need to 
        /// unregister and set to null. Luckily this is not the case... yet. :|
        /// </summary>
        /// <method>DestroyNotifier</method>
        /// <returns>VOID</returns>
        public static void DestroyNotifier()
        {
            // Does nothing if no notifier exists; it never creates one just to tear it down.
            if (_instance != null)
            {
                _instance.DestroyNotifierImpl();
            }
        }

        /// <summary>
        /// Receives every message of the shared window and lets the strategy decide. A change is
        /// debounced only when Handle returned true, a subscriber exists and the notifier is
        /// enabled. For the listener strategy that means WM_CLIPBOARDUPDATE; for the viewer
        /// strategy it means an outer WM_DRAWCLIPBOARD.
        /// </summary>
        private void clipboardEventHandler(ref Message m, ref bool handled)
        {
            bool? retVal = _notificationStrategy.Handle(ref m, ref handled);
            if (!retVal.HasValue)
            {
                // The viewer chain was broken with a WM_DESTROY so we have to re-init
                DestroyNotifierImpl();
                return;
            }
            switch (m.Msg)
            {
                case User32.WM_DRAWCLIPBOARD:
                case User32.WM_CHANGECBCHAIN:
                case User32.WM_CLIPBOARDUPDATE:    // new in Windows Vista / Office 2007 / Office 2010 handles shift + enter to add multiple formulas.
                    if (retVal.Value && ClipboardChanged != null && _isEnabled)
                    {
                        OnClipboardChanged();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Skips the trace call when the logger is not tracing at eventType. Otherwise it writes to
        /// the IL category, with eventId passed as an int.
        /// </summary>
        internal static void LogAThing(System.Diagnostics.TraceEventType eventType, TraceEventId eventId, string thing)
        {
            if (TraceLogger.Instance.ShouldTrace(eventType))
            {
                TraceLogger.Instance.Get(TraceCategory.IL).TraceEvent(eventType, (int) eventId, thing);
            }
        }
        
        /// <summary>
        /// The first change creates a one-shot timer due in 100 ms; a period of -1 means it never
        /// repeats. Each later change moves the due time out by _currentTimeout and then raises
        /// that delay by 1.2 (100, 120, 144, 172, ...), so a burst of changes yields one
        /// notification after it settles.
        /// </summary>
        private void OnClipboardChanged()
        {
            if (_clipboardTimer == null)
            {
                // The state argument is not used; the callback reads the ClipboardChanged field
                // when it fires.
                _clipboardTimer = new System.Threading.Timer(new TimerCallback(OnClipboardChanged), ClipboardChanged, INIT_CLIPBOARD_TIMEOUT, -1);
            }
            else
            {
                lock (_lock)
                {
                    _clipboardTimer.Change(_currentTimeout, -1);
                    if (_currentTimeout < MAX_CLIPBOARD_TIMEOUT)
                    {
                        _currentTimeout = (int) (_currentTimeout * 1.2);
                    }
                }
            }
        }

        /// <summary>
        /// Timer callback. It resets the delay first, so the next change after this notification
        /// waits only 100 ms again, then raises the event. Copying the delegate to a local keeps
        /// the null check and the call on the same value.
        /// </summary>
        private void OnClipboardChanged(object state)
        {
            ResetTimeout();
            EventHandler handler = ClipboardChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.ClipboardNotifier__OnClipboardChanged, "ClipboardNotifier::OnClipboardChanged() - Notified Clipboard Changed");
        }

        private void ResetTimeout()
        {
            lock (_lock)
            {
                _currentTimeout = INIT_CLIPBOARD_TIMEOUT;
            }
        }
		
        /// <summary>
        /// Disable and Enable act only when a notifier exists, so they never create one. Neither
        /// unregisters from the clipboard; they only gate the ClipboardChanged scheduling.
        /// </summary>
        public static void Disable()
        {
            if (_instance != null)
            {
                ClipboardNotifier.Instance._isEnabled = false;
                LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.ClipboardNotifier__Disable, "ClipboardNotifier::Disable() - Disabled Clipboard Viewer");
            }
        }

        public static void Enable()
        {
            if (_instance != null)
            {
                ClipboardNotifier.Instance._isEnabled = true;
                LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.ClipboardNotifier__Enable, "ClipboardNotifier::Enable() - Enabled Clipboard Viewer");
            }
        }

        /// <summary>
        /// Handle returns true for a clipboard change to report, false to ignore the message, and
        /// null on WM_DESTROY to ask for teardown. Setting handled stops the base WndProc from
        /// processing the message.
        /// </summary>
        private interface IClipboardNotifierStrategy
        {
            bool Initialize(IntPtr hWnd);
            bool? Handle(ref Message m, ref bool handled);
            void Destroy();
        }

        /// <summary>
        /// Uses the clipboard format listener API, where the system sends WM_CLIPBOARDUPDATE and
        /// there is no chain to maintain.
        /// </summary>
        private class FormatListenerStrategy : IClipboardNotifierStrategy
        {
            private bool _isDestroyed;
            protected IntPtr _hwnd;

            /// <summary>
            /// Returns false both when the API call fails and when user32 lacks the entry point.
            /// Either way the constructor falls back to the viewer chain.
            /// </summary>
            public bool Initialize(IntPtr hWnd)
            {
                bool retVal = true;
                try
                {
                    _hwnd = hWnd;
                    retVal = User32.AddClipboardFormatListener(hWnd);
                }
                catch (EntryPointNotFoundException)
                {
                    retVal = false;
                }
                finally
                {
                    LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.FormatListenerStrategy__Initialize, string.Format("ClipboardNotifier.FormatListenerStrategy::Initalize() - Added Clipboard Listener: {0}", retVal ? "Succeeded" : "Failed"));
                }
                return retVal;
            }

            public bool? Handle(ref Message m, ref bool handled)
            {
                // A message that another subscriber already handled is not reported again.
                if (handled)
                {
                    return false;
                }
                if (m.Msg == User32.WM_CLIPBOARDUPDATE)
                {
                    LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.FormatListenerStrategy__HandleClipboardUpdate, "ClipboardNotifier.FormatListenerStrategy::Handle() - Handled WM_CLIPBOARDUPDATE");
                    handled = true;
                    return true;
                }
                if (m.Msg == User32.WM_DESTROY)
                {
                    LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.FormatListenerStrategy__HandleDestroy, "ClipboardNotifier.FormatListenerStrategy::Handle() - Handled WM_DESTROY");
                    return null;
                }
                return false;
            }

            /// <summary>
            /// _isDestroyed makes repeated teardown unregister only once.
            /// </summary>
            public void Destroy()
            {
                if (!_isDestroyed)
                {
                    _isDestroyed = true;
                    bool retVal = User32.RemoveClipboardFormatListener(_hwnd);
                    LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.FormatListenerStrategy__DestroyRemoveListener, string.Format("ClipboardNotifier.FormatListenerStrategy::Destroy() - Removed Clipboard Listener: {0}", retVal ? "Succeeded" : "Failed"));
                }
            }
        }

        /// <summary>
        /// Joins the classic clipboard viewer chain, in which each viewer passes WM_DRAWCLIPBOARD
        /// and WM_CHANGECBCHAIN on to the next window it remembers.
        /// </summary>
        private class SetClipboardViewerStrategy : IClipboardNotifierStrategy
        {
            private bool _isDestroyed;
            protected IntPtr _hwnd;
            private IntPtr _nextHWnd;
            /// <summary>
            /// Set while WM_DRAWCLIPBOARD is being forwarded. If the message comes back to this
            /// window during the SendMessage, it is not forwarded again.
            /// </summary>
            private bool _halpImInALoop;
            /// <summary>
            /// Does the same for WM_CHANGECBCHAIN while that message is being forwarded.
            /// </summary>
            private bool _changeCBChainLoop;

            /// <summary>
            /// Repairs the chain first, so entries left by windows that no longer exist are removed
            /// before this window joins. SetClipboardViewer returns the previous first viewer,
            /// which becomes this window's next window and is recorded with it. Always returns
            /// true.
            /// </summary>
            public bool Initialize(IntPtr hWnd)
            {
                ClipboardChainRepairer.Default.RepairChain();
                _hwnd = hWnd;
                _nextHWnd = User32.SetClipboardViewer(hWnd);
                ClipboardChainRepairer.Default.AddActiveClipboardHandle(_hwnd, _nextHWnd);
                LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.SetClipboardViewerStrategy__InitializeSetClipboardViewer, string.Format("ClipboardNotifier.SetClipboardViewerStrategy::Initialize() - SetClipboardViewer; Me: {0}, Next: {1}", _hwnd, _nextHWnd));
                return true;
            }

            public bool? Handle(ref Message m, ref bool handled)
            {
                if (handled)
                {
                    return false;
                }
                // msg 781
                if (m.Msg == User32.WM_CHANGECBCHAIN)
                {
                    LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.FormatListenerStrategy__HandleClipboardUpdate, "WM_CHANGECBCHAIN");
                    // wParam is the window leaving the chain and lParam is the window after it.
                    // When the leaving window is this window's next, it links to that successor
                    // and records the new pair instead of forwarding.
                    if (m.WParam == _nextHWnd)
                    {
                        _nextHWnd = m.LParam;
                        ClipboardChainRepairer.Default.UpdateActiveClipboardHandle(_hwnd, _nextHWnd);
                        LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.SetClipboardViewerStrategy__HandleUpdatedCHANGECBCHAIN, string.Format("ClipboardNotifier.SetClipboardViewerStrategy::Handle() - Handled WM_CHANGECBCHAIN; Me: {0}, Next: {1}", _hwnd, _nextHWnd));
                    }
                    else if (!_changeCBChainLoop)
                    {
                        try
                        {
                            _changeCBChainLoop = true;
                            // Otherwise the notice concerns a window further down, so it is passed
                            // to the next viewer. The flag stops a copy that returns to this
                            // window from being forwarded again.
                            User32.SendMessage(_nextHWnd, m.Msg, m.WParam, m.LParam);
                            LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.SetClipboardViewerStrategy__HandledSendMessageDRAWCLIPBOARD, string.Format("ClipboardNotifier.SetClipboardViewerStrategy::Handle() - SendMessage WM_CHANGECBCHAIN; Me: {0}, Next: {1}", _hwnd, _nextHWnd));
                        }
                        finally
                        {
                            _changeCBChainLoop = false;
                        }
                    }
                    else
                    {
                        LogAThing(System.Diagnostics.TraceEventType.Warning, TraceEventId.SetClipboardViewerStrategy__HandledWarningDRAWCLIPBOARDLoop, "ClipboardNotifier.SetClipboardViewerStrategy::Handle() - Stopped infinite recursion WM_CHANGECBCHAIN");
                    }
                }
                // msg 776
                else if (m.Msg == User32.WM_DRAWCLIPBOARD)
                {
                    LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.FormatListenerStrategy__HandleClipboardUpdate, "ClipboardNotifier.SetClipboardViewerStrategy::Handle() - Handled WM_DRAWCLIPBOARD");
                    // Marked handled so the base WndProc leaves it alone, because it is forwarded
                    // by hand below.
                    handled = true;
                    if (!_halpImInALoop)
                    {
                        try
                        {
                            _halpImInALoop = true;
                            User32.SendMessage(_nextHWnd, m.Msg, m.WParam, m.LParam);
							LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.SetClipboardViewerStrategy__HandledSendMessageDRAWCLIPBOARD, string.Format("ClipboardNotifier.SetClipboardViewerStrategy::Handle() - SendMessage WM_DRAWCLIPBOARD; Me: {0}, Next: {1}", _hwnd, _nextHWnd));
                        }
                        finally
                        {
                            _halpImInALoop = false;
                        }
                        // Reports a change only for the outer call; a reentrant copy returns false
                        // below and raises nothing.
                        return true;
                    }
                    else
                    {
                        LogAThing(System.Diagnostics.TraceEventType.Warning, TraceEventId.SetClipboardViewerStrategy__HandledWarningDRAWCLIPBOARDLoop, "ClipboardNotifier.SetClipboardViewerStrategy::Handle() - Stopped infinite recursion WM_DRAWCLIPBOARD");
						return false;
                    }
                }
                // The null result makes clipboardEventHandler tear the notifier down.
                if (m.Msg == User32.WM_DESTROY)
                {
                    LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.FormatListenerStrategy__HandleDestroy, "ClipboardNotifier.SetClipboardViewerStrategy::Handle() - Handled WM_DESTROY");
                    return null;
                }
                return false;
            }

            /// <summary>
            /// ChangeClipboardChain gives the system this window's next window, so the viewer
            /// before it links past it. The record is removed to match, and _isDestroyed keeps this
            /// to a single run.
            /// </summary>
            public void Destroy()
            {
                if (!_isDestroyed)
                {
                    _isDestroyed = true;
                    User32.ChangeClipboardChain(_hwnd, _nextHWnd);
                    ClipboardChainRepairer.Default.RemoveActiveClipboardHandle(_hwnd);
                    LogAThing(System.Diagnostics.TraceEventType.Verbose, TraceEventId.SetClipboardViewerStrategy__DestroyChangeClipboardChain, string.Format("ClipboardNotifier.SetClipboardViewerStrategy::Destroy() - Removed self from clipboard chain; Me: {0}, Next: {1}", _hwnd, _nextHWnd));
                }
            }
        }
    }
}
