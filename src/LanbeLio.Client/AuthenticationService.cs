/*
 * Adapts the login manager held by LoginManagerFactory to IAuthenticationService. It forwards
 * HasLoggedIn and EnsureLogin to that manager and re-raises the manager's LoginSuccessful event
 * with itself as sender. The forwarding subscription is made only when the factory raises
 * Initialized after this object exists.
 */
using System;
using LanbeLio.Client;
using LanbeLio.Client.InternalServices.Interfaces;
using FENDALIO.Logging;

namespace LanbeLio.Client
{

    class AuthenticationService : IAuthenticationService
    {
        private event EventHandler LoginSuccessful;

        public AuthenticationService()
        {
            LoginManagerFactory.Initialized += LoginManagerFactory_Initialized;
        }

        private void LoginManagerFactory_Initialized(object sender, EventArgs e)
        {
            LoginManagerFactory.GetLoginManager().LoginSuccessful += AuthenticationService_LoginSuccessful;
        }

        public bool HasLoggedIn
        {
            // Requires the factory to be initialized first, because GetLoginManager returns null
            // until then.
            get { return LoginManagerFactory.GetLoginManager().HasLoggedIn(); }
        }

        public bool EnsureLogin()
        {
            return LoginManagerFactory.GetLoginManager().EnsureLogin();
        }

        private void AuthenticationService_LoginSuccessful(object sender, EventArgs e)
        {
            if (LoginSuccessful != null)
            {
                LoginSuccessful(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The explicit interface implementation routes add and remove to the private event, so
        /// subscribers reach it only through IAuthenticationService.
        /// </summary>
        event EventHandler IAuthenticationService.LoginSuccessful
        {
            add { LoginSuccessful += value; }
            remove { LoginSuccessful -= value; }
        }
    }
}
