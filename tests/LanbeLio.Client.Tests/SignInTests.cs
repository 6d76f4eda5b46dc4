/*
 * Drives the login manager through password and SAML sign-in, logout, first-login handling,
 * forgotten-password mail and SOAP tracing against the server the fixture sets up. The manager,
 * settings, cookie jar and SAML tokens are process-wide, so the constructor resets them before
 * every test: it points the fixture at the default user, empties the cookie jar and tokens, clears
 * the SAML flag and logs out. Session changes are detected through the ASP.NET session cookie in
 * the shared cookie jar, and a second login from a client with its own cookie container makes the
 * server end the first session. Membership in the xUnit collection keeps these tests from running
 * in parallel with others in it.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;
using LanbeLio.Client.Net;
using LanbeLio.Client.Regional;
using LanbeLio.Client.SAML;
using LanbeLio.Client.Services;
using LanbeLio.Client.Services.Objects;
using LanbeLio.Client.Settings.Events;
using LanbeLio.Client.Windows;
using LanbeLio.Utilities;
using LanbeLio.Web.Services;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace LanbeLio.Client.Tests
{
    /// <summary>
    /// Log in, log out, forgot password and SAML tokens against the LanbeLio server stand-in, through the login manager the start made.
    /// </summary>
    [Collection("LanbeLio server")]
    public class SignInTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so the reset in the constructor runs
        /// before every test.
        /// </summary>
        private readonly BaseLoginManager _manager = LoginManagerFactory.GetLoginManager();

        public SignInTests()
        {
            // Undoes tests that switch user, change the password or point at a closed root.
            ServerFixture.UseServer("alice", "Alice#2024");
            CookieJar.Dump();
            SAMLTokens.Default.ClearTokens();
            _manager.IsSAMLUser = false;
            // Logout(true) is used where no message box is wanted; LogoutMessage shows that
            // Logout(false) displays one.
            _manager.Logout(true);
        }

        [Fact]
        public void EnsureLoginWithTheRightPasswordRaisesLoginSuccessfulOnce()
        {
            // The handler is removed in finally so it cannot count logins made by later tests.
            int raised = 0;
            EventHandler count = (sender, e) => raised++;
            _manager.LoginSuccessful += count;
            try
            {
                Assert.True(_manager.EnsureLogin());
                // A second EnsureLogin on a live session succeeds without raising LoginSuccessful
                // again, so the count stays at 1.
                Assert.True(_manager.EnsureLogin());
            }
            finally
            {
                _manager.LoginSuccessful -= count;
            }

            Assert.Equal(1, raised);
            Assert.True(_manager.HasLoggedIn());
            Assert.True(CoreSettings.Instance.IsValidMELMEFENUser);
            Assert.True(CoreSettings.Instance.IsMELMEFENLoggedIn);
            Assert.NotNull(SessionCookie());
        }

        [Fact]
        public void EnsureLoginWithAWrongPasswordFails()
        {
            // A different stored password makes the server refuse; the manager and the settings
            // flags then stay logged out.
            RegistryOfficeSettings.Default.Password = "Alice#2023";

            Assert.False(_manager.EnsureLogin());
            Assert.False(_manager.HasLoggedIn());
            Assert.False(CoreSettings.Instance.IsValidMELMEFENUser);
        }

        [Fact]
        public void EnsureLoginWithoutCredentialsDoesNotCallTheServer()
        {
            // With an empty password EnsureLogin fails and no session cookie appears, so no
            // request reached the server.
            RegistryOfficeSettings.Default.Password = "";

            Assert.False(_manager.EnsureLogin());
            Assert.Null(SessionCookie());
        }

        [Fact]
        public void SoapCallAfterTheServerDroppedTheSessionLogsInAgain()
        {
            Assert.True(_manager.EnsureLogin());
            string session = SessionCookie();
            // The second login ends this client's session; the NoOp call through the proxy must
            // still succeed by logging in again, which the new session cookie proves.
            LogInElsewhere("alice", "Alice#2024");

            Assert.True(PlugEnsureLoginProxy.GetAuthenticatedService<AuthenticateService>().NoOp());
            Assert.NotEqual(session, SessionCookie());
        }

        [Fact]
        public void LogoutShowsTheSuccessMessageAndRaisesLogoutComplete()
        {
            Assert.True(_manager.EnsureLogin());
            bool completed = false;
            EventHandler complete = (sender, e) => completed = true;
            _manager.LogoutComplete += complete;
            try
            {
                // LogoutMessage runs the logout on the UI thread and returns the text of the
                // message box it showed.
                Assert.Equal(LocalString.Get("General_Logout_Success"), LogoutMessage());
            }
            finally
            {
                _manager.LogoutComplete -= complete;
            }

            // Checked after unsubscribing, because the event fired during the logout itself.
            Assert.True(completed);
            Assert.False(_manager.HasLoggedIn());
        }

        [Fact]
        public void FailedLogoutShowsTheFailureMessage()
        {
            Assert.True(_manager.EnsureLogin());
            // Against the closed root the logout request fails, so the failure message shows and
            // the manager still counts as logged in.
            ServerFixture.UseServer("alice", "Alice#2024", ServerFixture.ClosedRoot());

            Assert.Equal(LocalString.Get("General_Logout_Failure"), LogoutMessage());
            Assert.True(_manager.HasLoggedIn());
        }

        [Fact]
        public void LoginSendsTheCurrentExpenseCode()
        {
            // A unique code means the server log line can only come from this test's login.
            string code = "EXP-" + Guid.NewGuid().ToString("N");
            ExpenseCodeManager.Default.SetExpenseCode(code);
            try
            {
                Assert.True(_manager.EnsureLogin());
            }
            finally
            {
                // Cleared in finally so later logins send no expense code.
                ExpenseCodeManager.Default.ClearCurrentExpenseCode();
            }

            // The server records user, MAC address, the EXCEL host tag and the expense code, and
            // the line must match exactly.
            Assert.True(ServerFixture.ServerLogs("alice logged in from " + MachineInformation.GetMacAddress() + " (EXCEL), expense code '" + code + "'"));
        }

        [Fact]
        public void SendMailForAKnownUser()
        {
            // A user the server knows gets Success.
            Assert.Equal(ForgotPasswordStatus.Success, new ForgotPasswordService().SendMail("bob"));
        }

        [Fact]
        public void FirstLoginLogsInRequestsTheFirstLoginSettingsAndFinishes()
        {
            // With IsFirstLogin set, CheckFirstLogin must log in, publish
            // RequestFirstLoginSettingsEvent once and then clear the flag.
            RegistryOfficeSettings.Default.IsFirstLogin = true;
            int requested = 0;
            var requestEvent = AddinStart.Locator.GetInstance<IEventAggregator>().GetEvent<RequestFirstLoginSettingsEvent>();
            // The token lets finally remove exactly this subscriber, so later tests are not
            // counted.
            SubscriptionToken token = requestEvent.Subscribe(payload => requested++);
            try
            {
                _manager.CheckFirstLogin();
            }
            finally
            {
                requestEvent.Unsubscribe(token);
            }

            Assert.True(_manager.HasLoggedIn());
            Assert.Equal(1, requested);
            Assert.False(RegistryOfficeSettings.Default.IsFirstLogin);
        }

        [Fact]
        public void FirstLoginThatFailsStaysTheFirstLogin()
        {
            RegistryOfficeSettings.Default.IsFirstLogin = true;
            RegistryOfficeSettings.Default.Password = "wrong";

            // The wrong password makes the login fail, and the flag must stay set.
            _manager.CheckFirstLogin();

            Assert.True(RegistryOfficeSettings.Default.IsFirstLogin);
            // Reset by hand, since the constructor does not touch IsFirstLogin.
            RegistryOfficeSettings.Default.IsFirstLogin = false;
        }

        [Fact]
        public void SamlLoginGetsTheSamlTokensAndTheAccessTokenUrl()
        {
            // This user signs in through SAML: the login marks the manager and settings as SAML,
            // stores tokens with an SSO expiry in the future, and builds the access-token URL from
            // the server root.
            ServerFixture.UseServer("carol", "Carol#2024");

            Assert.True(_manager.EnsureLogin());

            Assert.True(_manager.IsSAMLUser);
            Assert.True(RegistryOfficeSettings.Default.SP_IS_SAML_USER);
            Assert.True(_manager.IsSAMLTokenAvailable());
            Assert.True(DateFunctions.ConvertStringToDateTime(SAMLTokens.Default.SP_SAML_SSO_SESS_EXPIRE_UTC) > DateTime.UtcNow);
            Assert.Equal("https://" + ServerFixture.Root + "/MELMEFENDotNet/oauth/token", SAMLTokens.Default.SP_SAML_Excel_AT_URL);
        }

        [Fact]
        public void SamlUserHasTheAccessTokenAfterTheFirstLoginAndLogsInAgainAfterALogout()
        {
            ServerFixture.UseServer("carol", "Carol#2024");

            Assert.True(_manager.EnsureLogin());
            Assert.False(string.IsNullOrEmpty(SAMLTokens.Default.SP_SAML_AT_COOKIE));
            // the background renewal runs
            Assert.Throws<InvalidOperationException>(() => SAMLAccessTokenUpdateManager.Default.Start());
            string session = SessionCookie();

            // The logout drops the tokens and the logged-in flag, and a new login must start the
            // renewal again with a new session.
            _manager.Logout(true);
            Assert.False(_manager.IsSAMLTokenAvailable());
            Assert.False(CoreSettings.Instance.IsMELMEFENLoggedIn);

            // the logout stopped the renewal: the login starts it again
            Assert.True(_manager.EnsureLogin());
            Assert.True(_manager.IsSAMLTokenAvailable());
            Assert.Throws<InvalidOperationException>(() => SAMLAccessTokenUpdateManager.Default.Start());
            Assert.NotEqual(session, SessionCookie());
        }

        [Fact]
        public void SamlUserWhoseLogoutFailedLogsInAgainWithTheTokensKept()
        {
            ServerFixture.UseServer("carol", "Carol#2024");
            Assert.True(_manager.EnsureLogin());
            ServerFixture.UseServer("carol", "Carol#2024", ServerFixture.ClosedRoot());
            // Against the closed root the logout fails, and the tokens stay available.
            _manager.Logout(true);
            Assert.True(_manager.IsSAMLTokenAvailable());
            ServerFixture.UseServer("carol", "Carol#2024");

            // With the server back, the login succeeds with those tokens kept.
            Assert.True(_manager.EnsureLogin());
            Assert.True(_manager.HasLoggedIn());
        }

        [Fact]
        public void SamlUserWhoseTokenExpiredGetsANewOne()
        {
            ServerFixture.UseServer("carol", "Carol#2024");
            Assert.True(_manager.EnsureLogin());
            string first = SAMLTokens.Default.SP_SAML_AT_COOKIE;
            Assert.False(string.IsNullOrEmpty(first));

            // An expiry of -1 makes the access token count as expired, so EnsureLogin fetches a
            // new one; its lifetime is 3600 seconds, so its expiry lands about an hour ahead, and
            // the 59-minute check leaves slack for the test's own run time.
            SAMLTokens.Default.Set_SP_SAML_AT_EXPIRE(-1);
            Assert.True(_manager.EnsureLogin());

            Assert.NotEqual(first, SAMLTokens.Default.SP_SAML_AT_COOKIE);
            Assert.Equal(3600, SAMLTokens.Default.SP_SAML_AT_EXPIRE);
            Assert.True(SAMLTokens.Default.SP_SAML_AT_EXPIRE_DATETIME_UTC > DateTime.UtcNow.AddMinutes(59));
        }

        [Fact]
        public void SamlSessionDroppedByTheServerIsRenewedThroughTheLoginLink()
        {
            ServerFixture.UseServer("carol", "Carol#2024");
            Assert.True(_manager.EnsureLogin());
            string session = SessionCookie();
            LogInElsewhere("carol", "Carol#2024");

            // The dropped SAML session is renewed during the call, giving a new session cookie,
            // and RenewMeldeDexSession ends false.
            Assert.True(PlugEnsureLoginProxy.GetAuthenticatedService<AuthenticateService>().NoOp());
            Assert.NotEqual(session, SessionCookie());
            Assert.False(_manager.RenewMeldeDexSession);
        }

        [Fact]
        public void SoapTraceWritesEachMessageToItsFile()
        {
            // A unique unknown name makes the server answer UserNotFound and makes this request
            // findable in a log that may hold other messages.
            string username = "trace-" + Guid.NewGuid().ToString("N");

            Assert.Equal(ForgotPasswordStatus.UserNotFound, new TracedForgotPasswordService().SendMail(username));

            string log = File.ReadAllText(Path.Combine(Constants.OFFICE_APPDATA_DIR, "SoapTrace.log"));
            int request = log.IndexOf("<username>" + username + "</username>", StringComparison.Ordinal);
            Assert.True(request > 0);
            // The response must come after the request in the log, so both messages of the call
            // were traced, in order.
            Assert.True(log.IndexOf("<SendMailResult>UserNotFound</SendMailResult>", request, StringComparison.Ordinal) > request);
        }

        /// <summary>
        /// Reads the ASP.NET session cookie for the service URI from the shared jar, or null when
        /// there is no session.
        /// </summary>
        private static string SessionCookie()
        {
            Cookie cookie = CookieJar.Get().GetCookies(HttpWebRequestUtilities.LanbeLioXmlUri)["ASP.NET_SessionId"];
            return cookie == null ? null : cookie.Value;
        }

        /// <summary>
        /// The same user logs in from another place: the server ends the session of this one.
        /// </summary>
        private static void LogInElsewhere(string username, string password)
        {
            // A fresh CookieContainer keeps this second login from reusing the shared session
            // cookie; it sends the encrypted password from settings with the client name
            // "elsewhere".
            var elsewhere = new AuthenticateService { CookieContainer = new CookieContainer() };
            Assert.True(elsewhere.PluginWebServiceAuth(username, RegistryOfficeSettings.Default.EncryptedPassword, "elsewhere", "EXCEL"));
        }

        /// <summary>
        /// The trace extension, always on.
        /// </summary>
        public class AlwaysOnTraceExtension : TraceExtension
        {
            /// <summary>
            /// Returning true turns tracing on for every call through this extension.
            /// </summary>
            protected override bool IsEnabled()
            {
                return true;
            }
        }

        [AttributeUsage(AttributeTargets.Method)]
        public class AlwaysOnTraceAttribute : SoapExtensionAttribute
        {
            /// <summary>
            /// A SoapExtensionAttribute names the extension type the SOAP pipeline applies to the
            /// method it decorates.
            /// </summary>
            public override Type ExtensionType
            {
                get { return typeof(AlwaysOnTraceExtension); }
            }

            public override int Priority { get; set; }
        }

        /// <summary>
        /// ForgotPasswordService.SendMail with the trace extension applied.
        /// </summary>
        public class TracedForgotPasswordService : PlugService
        {
            public TracedForgotPasswordService()
                : base("ForgotPassword.asmx")
            {
            }

            /// <summary>
            /// The action and namespaces match the server's SendMail so the call is accepted;
            /// Invoke returns the result array, whose first element is the status.
            /// </summary>
            [SoapDocumentMethod("https://www.lanbelio.com/MELMEFENDotNet/ForgotPassword.asmx/SendMail", RequestNamespace = "https://www.lanbelio.com/MELMEFENDotNet/ForgotPassword.asmx", ResponseNamespace = "https://www.lanbelio.com/MELMEFENDotNet/ForgotPassword.asmx", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
            [AlwaysOnTrace]
            public ForgotPasswordStatus SendMail(string username)
            {
                return (ForgotPasswordStatus)Invoke("SendMail", new object[] { username })[0];
            }
        }

        /// <summary>
        /// Logs out on the add-in's UI thread and gives the message that the message box over the Office window showed
        /// (the host's main window).
        /// </summary>
        private string LogoutMessage()
        {
            // Started before the logout, so it is already waiting when the message box opens; it
            // reads the box's text and closes it, which lets the logout on the UI thread finish.
            Task<string> reading = Task.Run(() => AddinStart.WithOpenForm(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                // Mono's message box keeps its text in msgbox_text
                var text = (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                f.Close();
                return text;
            }));
            AddinStart.OnUiThread(() =>
            {
                _manager.Logout(false);
                return true;
            });
            // Blocks until the box has been read and closed.
            return reading.Result;
        }
    }
}
