using System.Net;
using System.Windows.Forms;
using CommonServiceLocator;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;
using LanbeLio.Client.Net;
using LanbeLio.Client.Regional;
using LanbeLio.Client.SAML;
using LanbeLio.Client.Services;
using LanbeLio.Client.Settings.Events;
using LanbeLio.Client.Windows;
using Microsoft.Practices.Prism.Events;

namespace LanbeLio.Client
{
    /// <summary>
    /// The login manager of the Excel add-in: logs in through the Authenticate web service with the credentials
    /// stored in the registry, and shows its messages over the Excel window.
    /// </summary>
    public class ExcelLoginManager : BaseLoginManager
    {
        private const string SAML_JWT_COOKIE = "SP_SAML_JWT_COOKIE";
        private const string SAML_SSO_SESS_EXPIRE_UTC_COOKIE = "SP_SAML_SSO_SESS_EXPIRE_UTC";

        /// <summary>
        /// Whether the access token of the logged-in SAML user is renewed in the background.
        /// </summary>
        private bool _isRenewingAccessToken;

        /// <summary>
        /// Logs in through the Authenticate web service, with the current expense code when one is set. The SAML cookies of
        /// the response mark a SAML user, who then gets the access token and keeps it renewed.
        /// </summary>
        protected override bool OnLogin(bool requestFirstLoginSettingsOnSuccess)
        {
            if (AreAnyCredentialsNullOrEmpty())
            {
                return false;
            }

            bool loggedIn;
            try
            {
                var auth = new AuthenticateService();
                auth.CookieContainer = CookieJar.Get();
                loggedIn = PlugEnsureLoginProxy.Authenticate(auth, RegistryOfficeSettings.Default.Username, RegistryOfficeSettings.Default.EncryptedPassword,
                                                             MachineInformation.GetMacAddress(), WebUtility.HtmlEncode(ExpenseCodeManager.Default.GetExpenseCode()));
            }
            catch (UserCanceledException)
            {
                return false;
            }

            CoreSettings.Instance.IsValidMELMEFENUser = loggedIn;
            CoreSettings.Instance.IsMELMEFENLoggedIn = loggedIn;
            CoreSettings.Instance.Save();

            if (loggedIn)
            {
                CookieCollection cookies = CookieJar.Get().GetCookies(HttpWebRequestUtilities.LanbeLioXmlUri);
                IsSAMLUser = cookies[SAML_JWT_COOKIE] != null;
                RegistryOfficeSettings.Default.SP_IS_SAML_USER = IsSAMLUser;
                if (IsSAMLUser)
                {
                    SAMLTokens.Default.SP_SAML_JWT_COOKIE = cookies[SAML_JWT_COOKIE].Value;
                    SAMLTokens.Default.SP_SAML_SSO_SESS_EXPIRE_UTC = cookies[SAML_SSO_SESS_EXPIRE_UTC_COOKIE].Value;
                    GetSAMLAccessTokenMetaData();
                    SAMLAccessTokenUpdateManager.Default.AcquireAccessToken();
                    if (!_isRenewingAccessToken)
                    {
                        SAMLAccessTokenUpdateManager.Default.Start();
                        _isRenewingAccessToken = true;
                    }
                }
                OnLoginSuccessful(requestFirstLoginSettingsOnSuccess);
            }
            return loggedIn;
        }

        /// <summary>
        /// Logs out; a successful logout ends the SAML session and marks the user as logged out.
        /// </summary>
        protected override bool OnLogout(bool suppressResponseMessage)
        {
            bool loggedOut = base.OnLogout(suppressResponseMessage);
            if (loggedOut)
            {
                SAMLAccessTokenUpdateManager.Default.Shutdown();
                _isRenewingAccessToken = false;
                SAMLTokens.Default.ClearTokens();
                CoreSettings.Instance.IsMELMEFENLoggedIn = false;
                CoreSettings.Instance.Save();
            }
            return loggedOut;
        }

        /// <summary>
        /// The first login after the install: logs in, asks for the first login settings, and marks the first login done.
        /// </summary>
        protected override void OnFirstLogin()
        {
            if (EnsureLogin(true))
            {
                ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<RequestFirstLoginSettingsEvent>().Publish(null);
                FinishFirstLogin();
            }
        }

        /// <summary>
        /// Renews the session of a SAML user through the SAML login link.
        /// </summary>
        protected override void SendLoginRequest()
        {
            new HttpRequestCOM().SendRequest(string.Empty, ExcelLinkId.linkMELMEFENLogin_SAML, false, false);
        }

        /// <summary>
        /// Shows the message in a message box over the Office window.
        /// </summary>
        protected override void ShowOfficeMessageBox(string message)
        {
            MessageBox.Show(OfficeApplicationWindow.Default, message, LocalString.Get("General_General_CompanyName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
