using System;
using FENDALIO.Logging;

namespace LanbeLio.Client
{
    public class LoginManagerFactory
    {
        /// <summary>
        /// Static instance of login manager
        /// </summary>
        private static BaseLoginManager _loginManager;

        /// <summary>
        /// Event to subscribe to when the LoginManagerFactory has been Initialized
        /// </summary>
        public static event EventHandler Initialized;

        /// <summary>
        /// flag indicating login manager factory has been initialized.
        /// </summary>
        private static Boolean IsInitialized = false;

        /// <summary>
        /// Object to lock the initialization
        /// </summary>
        private static Object _initLock = new Object();

        /// <summary>
        /// Initializes login manager with the specified instance.
        /// </summary>
        public static void Initialize(BaseLoginManager loginManagerInstance)
        {
            lock (_initLock)
            {
                // Re-initializing with the same instance does nothing. A different instance
                // throws, so the manager can be set only once.
                if (!IsInitialized)
                {
                    _loginManager = loginManagerInstance;
                    IsInitialized = true;

                    if (Initialized != null)
                    {
                        // Raised only on the first initialization and inside the lock. Subscribers
                        // added later never see it, and a handler on another thread that calls
                        // GetLoginManager waits until this returns.
                        Initialized(null, EventArgs.Empty);
                    }
                }
                else
                {
                    if (_loginManager != loginManagerInstance)
                    {
                        throw new InvalidOperationException("Login Manager Factory is already initialized with a different login manager instance.");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the login manual instance.
        /// </summary>
        /// <returns>An Instance of an object that inherits from us )<see cref="BaseLoginManager"/></returns>
        /// <remarks>Note that no assumptions are made that the Login Manager has been initalized.  If the instance is queried
        /// before it is initalized, this method will return null.  while that is not generally the way to go about things, it is 
        /// allowed here - and can also be used to query initialization state.</remarks>
        /// 
        public static BaseLoginManager GetLoginManager()
        {
            lock (_initLock)
            {
                return _loginManager;
            }
        }
    }
}
