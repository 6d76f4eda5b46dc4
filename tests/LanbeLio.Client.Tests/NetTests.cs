using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using FENDALIO.Logging;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;
using LanbeLio.Client.Net;
using LanbeLio.Client.Regional;
using LanbeLio.Client.Services;
using LanbeLio.Client.UI;
using LanbeLio.Excel.External;
using Microsoft.Win32;
using Xunit;

namespace LanbeLio.Client.Tests
{
    /// <summary>
    /// Data requests to the LanbeLio server stand-in, the connection-error prompt and the proxy choice.
    /// </summary>
    [Collection("LanbeLio server")]
    public class NetTests
    {
        public NetTests()
        {
            // xUnit builds a new object for each test, so every test starts with these
            // credentials, even after WrongPasswordIsRefused changes them.
            ServerFixture.UseServer("alice", "Alice#2024");
        }

        [Fact]
        public void SendRequestComesBackAsText()
        {
            string response = new HttpRequestCOM().SendRequest(@"<Param id=""1"">IQ_TOTAL_REV</Param>", ExcelLinkId.linkMELMEFENData, false, false);

            XElement answer = XElement.Parse(response);
            Assert.Equal("alice", (string)answer.Attribute("Username"));
            Assert.Equal("IQ_TOTAL_REV", (string)answer.Element("Param"));
        }

        [Fact]
        public void SendRequestThatFailsBeforeSendingGivesNoResponse_NotTheLastOne()
        {
            var request = new HttpRequestCOM();
            // A first successful request makes sure a later null cannot be mistaken for a missing
            // earlier response.
            Assert.NotNull(request.SendRequest(@"<Param id=""1"">IQ_TOTAL_REV</Param>", ExcelLinkId.linkMELMEFENData, false, false));

            // a proxy address without its scheme has no host
            string response = WithStoreItems(() => request.SendRequest(@"<Param id=""1"">IQ_TOTAL_REV</Param>", ExcelLinkId.linkMELMEFENData, false, false),
                "melmefenProxyPreference", "doNotUseMIProxy",
                "melmefenProxyUri", "office-proxy");

            Assert.Null(response);
        }

        [Fact]
        public void SendRequestWithClientAndServerCompression()
        {
            // Both compression flags are on; the reply still parses as XML, so it arrives
            // decompressed.
            string response = new HttpRequestCOM().SendRequest(@"<Param id=""2"">IQ_NET_INCOME</Param>", ExcelLinkId.linkMELMEFENData, true, true);

            Assert.Equal("IQ_NET_INCOME", (string)XElement.Parse(response).Element("Param"));
        }

        [Fact]
        public void ProtobufRequestComesBackDeserialized()
        {
            var request = new ProtobufHttpRequest<OfficePermissions>();
            OfficePermissions permissions = request.SendProtobufRequest(string.Empty, ExcelLinkId.linkMELMEFENOfficeFunctionalityItemPermissions, false, true);

            Assert.Contains((int)OfficeFunctionalityItem.Charting, permissions.FunctionalityPermissions);
            Assert.Contains((int)OfficeCapability.EnhancedUsageTrackingEnabled, permissions.Capabilities);
            // The order of the estimate capabilities is not fixed, so they are sorted before
            // comparing.
            Assert.Equal(new[] { 1, 2 }, permissions.EstimatesCapabilitiesDTS.OrderBy(i => i));

            // the same request object then gives text again
            string response = request.SendRequest(@"<Param id=""1"">IQ_TOTAL_REV</Param>", ExcelLinkId.linkMELMEFENData, false, false);
            Assert.Equal("IQ_TOTAL_REV", (string)XElement.Parse(response).Element("Param"));
        }

        [Fact]
        public void CommLogMasksThePasswordAndNamesTheChosenProxy()
        {
            // A "N" formatted GUID is 32 hex digits with no dashes; it finds this request's
            // transaction in the shared log.
            string marker = Guid.NewGuid().ToString("N");
            // CommLog set to 1 turns on the comm log; the finally block sets it back to 0.
            SetRegistryValue("CommLog", 1);
            try
            {
                // the stand-in is on localhost, which the proxy bypasses
                WithStoreItems(() => new HttpRequestCOM().SendRequest("<Param id=\"1\">" + marker + "</Param>", ExcelLinkId.linkMELMEFENData, false, false),
                    "melmefenProxyPreference", "useMIProxy",
                    "proxyUri", "http://office-proxy.test:8080",
                    "proxyUsername", "corp/joe",
                    "proxyPassword", "pw");

                string transaction = WaitForLogged(marker);
                // The chosen proxy is logged even though the localhost request bypasses it. The
                // password item is masked, and the stored encrypted password never appears.
                Assert.Contains("<Proxy>http://office-proxy.test:8080/</Proxy>", transaction);
                Assert.Contains(@"<Item name=""Password"" value=""####""/>", transaction);
                Assert.DoesNotContain(RegistryOfficeSettings.Default.EncryptedPassword, transaction);
                Assert.Contains("<ResponseString", transaction);
            }
            finally
            {
                SetRegistryValue("CommLog", 0);
            }
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            ServerFixture.UseServer("alice", "not her password");

            string response = new HttpRequestCOM().SendRequest("<Param id=\"1\">IQ_TOTAL_REV</Param>", ExcelLinkId.linkMELMEFENData, false, false);

            // The failure comes back as the response text, not as an exception.
            Assert.Contains("(401) Unauthorized", response);
        }

        [Fact]
        public void NoServerListeningCancelGivesUserCanceledException()
        {
            ServerFixture.UseServer("alice", "Alice#2024", ServerFixture.ClosedRoot());
            var service = new AuthenticateService();

            // The button press runs on another task because service.NoOp only returns, here by
            // throwing, once the prompt is answered. The task returns the prompt's title.
            Task<string> pressing = Task.Run(() => AddinStart.WithOpenForm(f => f is ConnectErrorPrompt, f => Press(f, "Cancel")));

            Assert.Throws<UserCanceledException>(() => service.NoOp());
            // Result waits for the task, and the title shows the cancelled form was the
            // can't-connect prompt.
            Assert.Equal(LocalStringCantConnectTitle, pressing.Result);
        }

        [Fact]
        public void NoServerListeningRetryCountsAndTriesAgain()
        {
            ServerFixture.UseServer("alice", "Alice#2024", ServerFixture.ClosedRoot());
            var service = new ForgotPasswordService();
            ConnectErrorPrompt first = null;

            // The first prompt is answered Retry and its retry count is read. The next, distinct
            // prompt is answered Cancel, which ends SendMail with UserCanceledException.
            Task<int> pressing = Task.Run(() =>
            {
                int retries = AddinStart.WithOpenForm(f => f is ConnectErrorPrompt, f =>
                {
                    first = (ConnectErrorPrompt)f;
                    Press(f, "Retry");
                    return first.ProxyConnectionFailedArgs.Retry;
                });
                AddinStart.WithOpenForm(f => f is ConnectErrorPrompt && f != first, f => Press(f, "Cancel"));
                return retries;
            });

            Assert.Throws<UserCanceledException>(() => service.SendMail("alice"));
            Assert.Equal(1, pressing.Result);
            Assert.True(first.UserRequestedRetry);
        }

        [Fact]
        public void NoProxyPreferenceDetectsTheSystemProxy()
        {
            var destination = new Uri("https://" + ServerFixture.Root);
            // GetProxy returns the destination itself when no proxy applies, and the code must
            // then give no proxy address.
            Uri systemProxy = WebRequest.GetSystemWebProxy().GetProxy(destination);

            // With no store items there is no proxy preference, so the system proxy is used.
            WebProxy proxy = WithStoreItems(() => HttpWebRequestUtilities.GetCurrentWebProxy(destination));

            Assert.Equal(systemProxy == destination ? null : systemProxy, proxy.Address);
        }

        [Fact]
        public void DoNotUseMIProxyTakesTheMelmefenProxyWithItsDomain()
        {
            // A backslash in "CORP\jane" splits the user name into domain and user.
            WebProxy proxy = WithStoreItems(() => HttpWebRequestUtilities.GetCurrentWebProxy(new Uri("https://" + ServerFixture.Root)),
                "melmefenProxyPreference", "doNotUseMIProxy",
                "melmefenProxyUri", "http://proxy.lanbelio.test:3128",
                "melmefenProxyUsername", @"CORP\jane",
                "melmefenProxyPassword", "secret");

            Assert.Equal(new Uri("http://proxy.lanbelio.test:3128"), proxy.Address);
            var credential = (NetworkCredential)proxy.Credentials;
            Assert.Equal("CORP", credential.Domain);
            Assert.Equal("jane", credential.UserName);
            Assert.Equal("secret", credential.Password);
        }

        [Fact]
        public void UseMIProxyTakesTheProxyWithItsDomain()
        {
            // A forward slash in "corp/joe" splits the same way.
            WebProxy proxy = WithStoreItems(() => HttpWebRequestUtilities.GetCurrentWebProxy(new Uri("https://" + ServerFixture.Root)),
                "melmefenProxyPreference", "useMIProxy",
                "proxyUri", "http://office-proxy.test:8080",
                "proxyUsername", "corp/joe",
                "proxyPassword", "pw");

            Assert.Equal(new Uri("http://office-proxy.test:8080"), proxy.Address);
            Assert.Equal("corp", ((NetworkCredential)proxy.Credentials).Domain);
            Assert.Equal("joe", ((NetworkCredential)proxy.Credentials).UserName);
        }

        [Fact]
        public void ResponseEncodingIsTheContentTypesCharset_QuotedOrFollowedByOtherParameters()
        {
            Assert.Equal(Encoding.UTF8, HttpWebRequestUtilities.GetEncoding("text/xml; charset=utf-8"));
            Assert.Equal(Encoding.UTF8, HttpWebRequestUtilities.GetEncoding("text/xml; charset=\"utf-8\""));
            Assert.Equal(Encoding.UTF8, HttpWebRequestUtilities.GetEncoding("text/xml; charset=utf-8; format=flowed"));
        }

        [Fact]
        public void DisableProxyGoesDirect()
        {
            // With proxies disabled, the configured proxyUri is ignored.
            WebProxy proxy = WithStoreItems(() => HttpWebRequestUtilities.GetCurrentWebProxy(new Uri("https://" + ServerFixture.Root)),
                "melmefenProxyPreference", "disableProxy",
                "proxyUri", "http://office-proxy.test:8080");

            Assert.Null(proxy.Address);
        }

        [Fact]
        public void UnknownProxyPreferenceIsLoggedAndGoesDirect()
        {
            // An unrecognized preference is written to the log, and the request goes direct.
            WebProxy proxy = WithStoreItems(() => HttpWebRequestUtilities.GetCurrentWebProxy(new Uri("https://" + ServerFixture.Root)),
                "melmefenProxyPreference", "bogusPreference");

            Assert.Null(proxy.Address);
            Assert.Contains("Invalid ProxyStatusCode: bogusPreference", AddinStart.ReadLog());
        }

        /// <summary>
        /// Used to tell the can't-connect prompt from other forms by its localized title.
        /// </summary>
        private static string LocalStringCantConnectTitle
        {
            get { return LocalString.Get("General_General_CantConnectToServerTitle"); }
        }

        /// <summary>
        /// Presses the button <paramref name="name"/> of the form; gives the form's title.
        /// </summary>
        private static string Press(Form form, string name)
        {
            ((Button)form.Controls[name]).PerformClick();
            // The title is read after the click and returned to the caller, which checks which
            // prompt was answered.
            return form.Text;
        }

        /// <summary>
        /// Runs <paramref name="func"/> with the given items (key, value, ...) in the office settings folder's store.
        /// </summary>
        private static T WithStoreItems<T>(Func<T> func, params string[] items)
        {
            // items alternate key and value, so their count must be even. Each key becomes a file
            // name holding its value, and the finally block deletes those files even when func
            // throws.
            string folder = CoreSettings._melmefenSecurityProvider.OfficeSettingsFolder;
            for (int i = 0; i < items.Length; i += 2)
            {
                File.WriteAllText(Path.Combine(folder, items[i]), items[i + 1]);
            }
            try
            {
                return func();
            }
            finally
            {
                for (int i = 0; i < items.Length; i += 2)
                {
                    File.Delete(Path.Combine(folder, items[i]));
                }
            }
        }

        private static void SetRegistryValue(string name, int value)
        {
            // CreateSubKey opens the key under HKEY_CURRENT_USER, or creates it if it is missing.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Constants.OFFICE_APPDATA_FULL_KEY))
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// The comm log's transaction that holds <paramref name="marker"/>, once it is written to the log.
        /// </summary>
        private static string WaitForLogged(string marker)
        {
            // Polls the log every 100 ms for up to 20 seconds, then gives up with a
            // TimeoutException.
            var stopwatch = Stopwatch.StartNew();
            while (stopwatch.Elapsed < TimeSpan.FromSeconds(20))
            {
                string log = AddinStart.ReadLog();
                int at = log.IndexOf(marker, StringComparison.Ordinal);
                if (at >= 0)
                {
                    // LastIndexOf starting at the marker finds the nearest "<Transaction" before
                    // it. IndexOf finds the first "</Transaction>" after it. While that closing
                    // tag is still missing, the loop keeps waiting for the rest of the transaction
                    // to be written.
                    int start = log.LastIndexOf("<Transaction", at, StringComparison.Ordinal);
                    int end = log.IndexOf("</Transaction>", at, StringComparison.Ordinal);
                    if (end > 0)
                    {
                        // Example: with "<Transaction" at 420 and "</Transaction>" at 900, this
                        // returns Substring(420, 480), which leaves out the closing tag.
                        return log.Substring(start, end - start);
                    }
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("The comm log has no transaction with " + marker);
        }
    }
}
