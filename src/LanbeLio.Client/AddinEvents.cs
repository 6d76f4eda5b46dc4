/*
 * Relays add-in host lifecycle callbacks to subscribers. Each On method raises the event of the
 * same name only when at least one handler is attached, so a call with no subscribers does
 * nothing. The events cover host self-initialization, connection, disconnection, startup
 * completion, enabling and window initialization.
 */
using System;
using IqAddinLib;

namespace LanbeLio.Client
{
    public sealed class AddinEvents
    {
        public delegate void InitializeSelfHandler(IMelmefenAddinHost pHost);

        public event InitializeSelfHandler InitializeSelf;

        public void OnInitializeSelf(IMelmefenAddinHost pHost)
        {
            // The null check skips raising when nothing is subscribed; invoking a null delegate
            // would throw NullReferenceException.
            if (InitializeSelf != null)
            {
                InitializeSelf(pHost);
            }
        }

        /// <summary>
        /// custom is passed by ref through the event, so a handler that assigns a new array changes
        /// the caller's variable, and later handlers in the invocation list see that assignment.
        /// </summary>
        public delegate void ConnectionHandler(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom);

        public event ConnectionHandler Connection;

        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            if (Connection != null)
            {
                Connection(application, connectMode, addInInst, ref custom);
            }
        }

        public delegate void DisconnectionHandler(Extensibility.ext_DisconnectMode removeMode, ref Array custom);

        public event DisconnectionHandler Disconnection;

        public void OnDisconnection(Extensibility.ext_DisconnectMode removeMode, ref Array custom)
        {
            if (Disconnection != null)
            {
                Disconnection(removeMode, ref custom);
            }
        }

        /// <summary>
        /// As with Connection, the ref parameter lets handlers replace the array the caller passed
        /// in.
        /// </summary>
        public delegate void StartupCompleteHandler(ref Array custom);

        public event StartupCompleteHandler StartupComplete;

        public void OnStartupComplete(ref Array custom)
        {
            if (StartupComplete != null)
            {
                StartupComplete(ref custom);
            }
        }

        public delegate void EnableHandler();

        public event EnableHandler Enable;

        public void OnEnable()
        {
            if (Enable != null)
            {
                Enable();
            }
        }

        public delegate void WindowInitializedHandler();

        public event WindowInitializedHandler WindowInitialized;

        public void OnWindowInitialized()
        {
            if (WindowInitialized != null)
            {
                WindowInitialized();
            }
        }
    }
}
