using System;
using System.Windows.Forms;

namespace LanbeLio.Client.Windows
{
    /// <summary>
    /// A class extending <code>NativeWindow</code> that simply dispatches windows messages
    /// to those that are interested by raising an event.
    /// Singleton.
    /// </summary>
    public class EventDispatchingNativeWindow : NativeWindow
    {
        /// <summary>
        /// All subscribers share the same ref handled flag in subscription order, so later ones see
        /// what earlier ones set. The clipboard strategies return early when it is already true.
        /// </summary>
        public event WndProcEventHandler EventHandler;

        private static object myLock = new Object();
        private static EventDispatchingNativeWindow _instance;

        public static EventDispatchingNativeWindow Instance
        {
            get
            {
                lock (myLock)
                {
                    if (_instance == null)
                    {
                        _instance = new EventDispatchingNativeWindow();
                    }
                    return _instance;
                }
            }
        }

        private EventDispatchingNativeWindow()
        {
            // Created once with default CreateParams and an empty caption, and used only to
            // receive messages.
            CreateHandle(new CreateParams { Caption = string.Empty });
        }

        protected override void WndProc(ref Message m)
        {
            bool handled = false;
            if (EventHandler != null)
            {
                // this is a hack to handle empty here in order to get those important
                // pass through windows messages (like the clipboard ones) that don't matter
                // to .NET to not cause errors when they stop at the end of us. Otherwise
                // we can pass them into base and get the default windows handling whatever that
                // is.
                EventHandler(ref m, ref handled);
            }
            // Only messages that no subscriber marked handled get the default processing.
            if (!handled)
            {
                base.WndProc(ref m);
            }
        }
    }
}
