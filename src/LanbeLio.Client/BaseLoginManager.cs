using System;
using System.Net;
using System.Xml;
using LanbeLio.Client.Groups;
using LanbeLio.Client.Regional;
using LanbeLio.Client.Services;
using LanbeLio.Client.SAML;
using LanbeLio.Utilities;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;
using System.Diagnostics.CodeAnalysis;

namespace LanbeLio.Client
{
    /// <summary>
    /// Abstract base class to handle login requirements for MELMEFEN.
    /// </summary>
    /// <remarks>Common to all users. Handles expirations.
    /// Override to add UI specific interface.
    /// Set SAML handling flag based on transaction response </remarks>
    public abstract class  BaseLoginManager
    {
        protected static object _lock = new object();

        /// <summary>
        /// This flag will be set only when renew meldedex session call is required. Will be reset to false once the call is initiated.
        /// </summary>
        public bool RenewMeldeDexSession;

        /// <summary>
        /// Keeps track of whether a login 'EnsureLogin' has occured during the lifetime of this object.
        /// </summary>
        protected bool _hasLoggedInSinceStartup;

        /// <summary>
        /// The asmx login call on first login. Child classes need to implement.
        /// </summary>
        protected abstract bool OnLogin(bool requestFirstLoginSettingsOnSuccess);

        /// <summary>
        /// Method to process first login from Excel.
        /// </summary>
        protected abstract void OnFirstLogin();

        /// <summary>
        /// This needs to be implemented by the child classes.
        /// </summary>
        protected abstract void SendLoginRequest();

        /// <summary>
        /// Displays the specified string using message box.
        /// </summary>
        /// <param name="message">The string to print on message box.</param>
        protected abstract void ShowOfficeMessageBox(String message);

        /// <summary>
        /// Called when the group is explicitly changed by the user
        /// </summary>
        public static event ActiveGroupChangedHandler ActiveGroupChanged;

        /// <summary>
        /// Event to indicate a successful login.
        /// </summary>
        public event EventHandler LoginSuccessful;

        /// <summary>
        /// Flag set to indicate if SAML User
        /// </summary>
        public bool IsSAMLUser;

        /// <summary>
        /// Event to indicate a successful login.
        /// </summary>
        public event EventHandler RefreshUI;

        /// <summary>
        /// Event to indicate successfull logout.
        /// </summary>
        public event EventHandler LogoutComplete;
        /// <summary>
        /// Delegate required for the active group changed event
        /// </summary>
        /// <param name="newActiveGroup">New Valid Active Group</param>
        public delegate void ActiveGroupChangedHandler(OfficeUserGroup newActiveGroup);


        /// <summary>
        /// Default ctor, taking no args
        /// </summary>
        /// <remarks>No initialization required for use, but some methods may need access to an authentication service or
        /// other global methods within LanbeLio.Client</remarks>
        protected BaseLoginManager()
        {
            _hasLoggedInSinceStartup = false;
            // Read once from registry settings at construction; later changes to the setting are
            // not seen unless this field is set.
            IsSAMLUser = RegistryOfficeSettings.Default.SP_IS_SAML_USER;
        }

        /// <summary>
        /// Queries if the Login Manager has logged in at least once
        /// </summary>
        /// <returns>True if EnsureLogin() has been called and succeeeded at least once, else false.</returns>
        public bool HasLoggedIn()
        {
            return _hasLoggedInSinceStartup;
        }

        protected bool IsFirstLogin()
        {
            return RegistryOfficeSettings.Default.IsFirstLogin;
        }

        public void CheckFirstLogin()
        {
            if(IsFirstLogin())
            {
                OnFirstLogin();
            }
        }

        /// <summary>
        /// Checks if the SSO Token is present or not.
        /// </summary>
        /// <returns>True if the SSO Token is present, otherwise false.</returns>
        public bool IsSAMLTokenAvailable()
        {
            return !string.IsNullOrEmpty(SAMLTokens.Default.SP_SAML_JWT_COOKIE);
        }

        /// <summary>
        /// EnsureLogin or user. SAML handling.
        /// </summary>
        public bool EnsureLogin(Boolean requestFirstLoginSettingsOnSuccess = true)
        {
            bool loginHadSuccess = false;

            // Only WebException is caught and logged, and the result is false. Any other exception
            // reaches the caller.
            try
            {
                if (!IsSAMLUser)
                {
                    loginHadSuccess = EnsureStandardLogin(requestFirstLoginSettingsOnSuccess);
                }
                else
                {
                    loginHadSuccess = EnsureSamlLogin(requestFirstLoginSettingsOnSuccess);
                }

            }
            catch (WebException wex)
            {
                Logger.Default.Error(wex);
            }
            
            return loginHadSuccess;
        }

        /// <summary>
        /// Ensures the standard login.
        /// </summary>
        /// <param name="requestFirstLoginSettingsOnSuccess">if set to <c>true</c> [request first login settings on success].</param>
        private bool EnsureStandardLogin(bool requestFirstLoginSettingsOnSuccess)
        {
            // Standard users call OnLogin at most until it succeeds once. After that this returns
            // true without contacting the server.
            var loginHadSuccess = _hasLoggedInSinceStartup;

            if (!_hasLoggedInSinceStartup)
            {
                if (OnLogin(requestFirstLoginSettingsOnSuccess))
                {
                    _hasLoggedInSinceStartup = true;

                    loginHadSuccess = true;
                }
            }
            return loginHadSuccess;
        }

        /// <summary>
        /// Ensures the SAML login.
        /// </summary>
        /// <param name="requestFirstLoginSettingsOnSuccess">if set to <c>true</c> [request first login settings on success].</param>
        private bool EnsureSamlLogin(bool requestFirstLoginSettingsOnSuccess)
        {

            // Starts from the earlier-success flag. A failed OnLogin below does not clear it.
            var loginHadSuccess = _hasLoggedInSinceStartup;
            
            // Unlike standard login, a SAML user logs in again when the token is missing or the
            // session has expired, even after an earlier success.
            if(!_hasLoggedInSinceStartup || !IsSAMLTokenAvailable() || IsSessionExpired())
            {
                if (OnLogin(requestFirstLoginSettingsOnSuccess))
                {
                    _hasLoggedInSinceStartup = true;

                    loginHadSuccess = true;
                }
            }

            // The access token refresh and the session renewal run only after a successful login.
            if (loginHadSuccess)
            {
                if (IsATCookieExpired())
                {
                    //Access token refreshed/renewed here
                    SAMLAccessTokenUpdateManager.Default.AcquireAccessToken();
                }

                // The flag is cleared only after SendLoginRequest returns. If it throws, the flag
                // stays set and the next call retries.
                if (RenewMeldeDexSession)
                {
                    SendLoginRequest();
                    RenewMeldeDexSession = false;
                }
            }

            return loginHadSuccess;           
        }

        /// <summary>
        /// Determines whether [is session expired].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is session expired] [the specified SSO sess expire UTC]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsSessionExpired()
        {
            // A missing expiry counts as expired, which forces a login.
            if (string.IsNullOrEmpty(SAMLTokens.Default.SP_SAML_SSO_SESS_EXPIRE_UTC))
            {
                return true;
            }
            var expiration = DateFunctions.ConvertStringToDateTime(SAMLTokens.Default.SP_SAML_SSO_SESS_EXPIRE_UTC);
            // Compared with UtcNow, so the stored value is treated as UTC. An expiry equal to the
            // current time is not yet expired.
            if (DateTime.UtcNow > expiration)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether [is AT cookie expired].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is AT cookie expired] [the specified AT cookie]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsATCookieExpired()
        {
            // A missing cookie counts as expired. Otherwise it expires once now passes the expiry:
            // with an expiry of 10:00:00 and now at 10:00:01, the difference is 1 second, which is
            // greater than 0, so it is expired.
            if (string.IsNullOrEmpty(SAMLTokens.Default.SP_SAML_AT_COOKIE) ||
                ( (!string.IsNullOrEmpty(SAMLTokens.Default.SP_SAML_AT_COOKIE)) && (DateTime.UtcNow - SAMLTokens.Default.SP_SAML_AT_EXPIRE_DATETIME_UTC).TotalSeconds > 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Updates the SAML Access token metadata details after login success.
        /// </summary>
        protected void GetSAMLAccessTokenMetaData()
        {
            var sourceDoc = RefDataManager.Default.GetRefData<XmlDocument>(RefDataType.PluginUtilities);
            // Requires a Response element. Without one SelectSingleNode returns null and reading
            // ChildNodes throws. Only the two named children are copied; if one repeats, the last
            // value wins.
            foreach (XmlNode node in sourceDoc.SelectSingleNode(@"//Response").ChildNodes)
            {
                if (node.Name == @"SP_SAML_Excel_AT_URL")
                {
                    SAMLTokens.Default.SP_SAML_Excel_AT_URL = node.InnerText;
                }
                if (node.Name == @"SP_SAML_Excel_AT_AuthorizationHeader")
                {
                    SAMLTokens.Default.SP_SAML_Excel_AT_AuthorizationHeader = node.InnerText;
                }
            }
        }


        /// <summary>
        /// Flag used to signal that the current session has expired and will need to be refreshed
        /// based on the next refresh event.
        /// </summary>
        /// <remarks>
        /// This is set at startup, and we should listen for a session expiration event and reset
        /// this expiry so that the reloads are correctly triggered.  The ultimate goal is to have
        /// a set of events that can be framed and have versioning baked in to the login manager, so
        /// that we can listen for things like explicit pre-login hygiene, data dump expiries etc.
        /// </remarks>
        public bool FormulasExpired { get; set; }

        /// <summary>
        /// Flag to indicate a 'login available' state that can be checked globally for property formula expiration
        /// </summary>
        public bool PropFormulasExpired { get; set; }

        /// <summary>
        /// Flag used to signal that the current session charting configuration has expired
        /// based on the next refresh event.
        /// </summary>
        public bool ChartingRefDataExpired { get; set; }

        /// <summary>
        /// Flag to determine if the formulas should be reloaded after an expiration refresh has occurred.
        /// Used by EnsureLogin and RefDataManager.
        /// </summary>
        public bool RefreshFormulasAfterLogin { get; set; }


        public OfficeUserGroupCollection AvailableGroups { get; set; }

        /// <summary>
        /// Static event, so handlers are shared across every login manager instance.
        /// </summary>
        public static void RaiseActiveGroupChanged(OfficeUserGroup newGroup)
        {
            if(ActiveGroupChanged != null)
            {
                ActiveGroupChanged(newGroup);
            }
        }


        /// <summary>
        /// Raises the LoginSuccessful event
        /// </summary>
        /// <param name="requestFirstLoginSettingsOnSuccess">Whether first login settings (utilities workbook, etc) should be requested when the event is raised.</param>
        protected virtual void OnLoginSuccessful(Boolean requestFirstLoginSettingsOnSuccess)
        {
            var loginEventArgs = new LoginEventArgs();
            loginEventArgs.RequestFirstLoginSettingsOnSuccess = requestFirstLoginSettingsOnSuccess;
            // LoginSuccessful handlers are invoked on the UI thread when the service is available.
            // RefreshUI below is always raised on the calling thread.
            if (LoginSuccessful != null)
            {
                TraceLogger.Instance.Get(TraceCategory.Service).TraceEvent(System.Diagnostics.TraceEventType.Information, (int)TraceEventId.ServiceCall_LoginSuccessfulEvent, "LanbeLio.Client.BaseLoginManager.LoginSuccessful() event being raised.");

                var uiService = CommonServiceLocator.ServiceLocator.Current.GetInstance<LanbeLio.Client.InternalServices.Interfaces.IUserInteractionService>();
                if (uiService != null)
                {
                    uiService.InvokeOnUIThread(new Action(() => LoginSuccessful(this, loginEventArgs)));
                }
                else
                {
                    LoginSuccessful(this, loginEventArgs);
                }
            }

            if (RefreshUI != null)
            {
                // Both events get the same args instance, so a change one handler makes to it is
                // seen by the other.
                RefreshUI(this, loginEventArgs); //reuse same event args
            }
        }

        /// <summary>
        /// Informs us that first login has been successfully processed.
        /// </summary>
        public void FinishFirstLogin()
        {
            // Clears the registry flag so that CheckFirstLogin no longer calls OnFirstLogin.
            RegistryOfficeSettings.Default.IsFirstLogin = false;
        }

        /// <summary>
        /// Logs out by calling OnLogOut.
        /// </summary>
        /// <param name="suppressResponseMessage">Suppresses the widnow from showing if set to true.</param>
        public void Logout(bool suppressResponseMessage)
        {
            // Local login state is reset when the server logout succeeds, or whenever the message
            // is suppressed, even if the server call failed.
            if(OnLogout(suppressResponseMessage) || suppressResponseMessage)
            {
                _hasLoggedInSinceStartup = false;
            }
        }

        /// <summary>
        /// Raises the LogoutComplete event.
        /// </summary>
        protected void OnLogoutComplete()
        {
            if (LogoutComplete != null)
            {
                LogoutComplete(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Calls the SOAP Web Service to log out.
        /// </summary>
        /// <param name="suppressResponseMessage">if set to <c>true</c> suppresses response message.</param>
        protected virtual bool OnLogout(bool suppressResponseMessage)
        {
            var serv = PlugEnsureLoginProxy.GetAuthenticatedService<AuthenticateService>();
            try
            {
                serv.SuppressProxyPrompt = true; // Suppress a possible login screen
                serv.Logout();
                // LogoutComplete is raised only after the server logout returns without throwing.
                OnLogoutComplete();

                if(!suppressResponseMessage)
                {
                    ShowOfficeMessageBox(LocalString.Get("General_Logout_Success"));
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by a LogoutComplete handler, is logged and
                // reported as a failed logout.
                if(!suppressResponseMessage)
                {
                    ShowOfficeMessageBox(LocalString.Get("General_Logout_Failure"));
                }

                Logger.Default.Error(ex);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the suitable password.
        /// </summary>
        protected bool ValidateSuitablePassword()
        {
           // Only the password is checked here; AreAnyCredentialsNullOrEmpty also checks the
           // username.
           return !(string.IsNullOrEmpty(RegistryOfficeSettings.Default.Password));
        }

        protected bool AreAnyCredentialsNullOrEmpty()
        {
            return (string.IsNullOrEmpty(RegistryOfficeSettings.Default.Username) || (string.IsNullOrEmpty(RegistryOfficeSettings.Default.Password)));
        }
    }
}
