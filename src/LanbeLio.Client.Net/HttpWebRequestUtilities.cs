/*
 * Gathers the static HTTP plumbing shared by the client's web requests: process-wide
 * ServicePointManager setup, base and link URIs built from registry settings, proxy selection from
 * a stored preference, sorting of WebExceptions into retry, proxy and cancel outcomes, optional
 * SOAP trace logging, and probes that test plain HTTP and SSL connectivity. Proxy and connect
 * failures reach the user through HandleException, which either raises ProxyConnectionFailed or
 * shows a connect-error dialog on the UI thread, then reports whether the caller should retry.
 * ConfigureServicePointMgr changes global settings for the whole process.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using FENDALIO.UIHelper;
using FENDALIO.Utilities.Helper;
using FENDALIO.Utilities.Enums;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using FENDALIO.Settings;
using FENDALIO.Logging;
using LanbeLio.Client.Services;
using System.Diagnostics;
using System.Web.Services.Configuration;
using System.Reflection;
using System.Configuration;

namespace LanbeLio.Client.Net
{
    public class HttpWebRequestUtilities
    {
        // HttpTimeout for verifying HTTP connections via valid login
        public static readonly int NOOP_TIMEOUT = 15000;

        // HttpTimeout for normal web request
        public static readonly int DEFAULT_HTTP_TIMEOUT = 100000;

        // HttpTimeout for data requests
        public static readonly int DATA_GET_TIMEOUT = 180000;

        // HttpTimeout for verifying HTTP connections via valid login
        public static readonly int LOGIN_TIMEOUT = 20000;

        /// <summary>
        /// Raised by OnProxyConnectionFailed with a null sender; handlers ask for a retry by
        /// setting Retry on the args above zero, which the raiser reads back once all handlers have
        /// run.
        /// </summary>
        public static event EventHandler<ProxyConnectionFailedArgs> ProxyConnectionFailed;

        /// <summary>
        /// The protocol ConfigureServicePointMgr tries to set; Tls11 and Tls12 are named aliases
        /// for the platform values.
        /// </summary>
        public const SecurityProtocolType DefaultSecurityProtocol = SecurityProtocolType.Tls12;
        public const SecurityProtocolType Tls11 = SecurityProtocolType.Tls11;
        public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;
        /// <summary>
        /// UrlLink checks whether URLRoot contains one of these identity hosts to pick the matching
        /// web root for the redirect link.
        /// </summary>
        public const string devWebURI = "https://www.dev-portal.example";
        public const string stageWebURI = "https://www.stage-portal.example";
        public const string prodWebURI = "https://www.portal.example";
        public const string devIdmHost = @"idm.dev-portal.example";
        public const string stageIdmHost = @"idm.stage-portal.example";
        public const string prodIdmHost = @"idm.portal.example";


        /// <summary>
        /// Takes the charset parameter when present: for 'text/html; charset="utf-8"; x=1' the text
        /// after 'charset=' is cut at the first ';' and trimmed of spaces and quotes, giving
        /// 'utf-8'. Without a charset, a type containing 'xml' (case-sensitive) gives UTF-8;
        /// otherwise, and for null or empty input, the result is UTF-16 (Encoding.Unicode). An
        /// unknown charset name makes Encoding.GetEncoding throw.
        /// </summary>
        public static Encoding GetEncoding(string contentType)
        {
            Encoding encoding = Encoding.Unicode;

            if (!string.IsNullOrEmpty(contentType))
            {
                int pos = -1;
                if ((pos = contentType.IndexOf("charset=", StringComparison.OrdinalIgnoreCase)) > -1)
                {
                    // Get encoding format
                    encoding = Encoding.GetEncoding(contentType.Substring(pos + 8).Split(';')[0].Trim().Trim('"'));
                }
                else if (contentType.IndexOf("xml") > -1)
                {
                    // Get encoding format
                    encoding = Encoding.UTF8;
                }
            }

            return encoding;
        }

        /// <summary>
        /// Registers the certificate callback, sets the connection limit from the registry, and
        /// turns off Expect: 100-continue so request bodies go out without waiting for an interim
        /// response. It then tries to set TLS 1.2 and puts back the previous protocol set if that
        /// assignment throws.
        /// </summary>
        public static void ConfigureServicePointMgr()
        {
            ServicePointManager.ServerCertificateValidationCallback
                += new RemoteCertificateValidationCallback(ServerCertificateValidationCallback);

            ServicePointManager.DefaultConnectionLimit = RegistryOfficeSettings.Default.DefaultConnectionLimit;
            ServicePointManager.Expect100Continue = false;

            SecurityProtocolType original = ServicePointManager.SecurityProtocol;

            try
            {
                ServicePointManager.SecurityProtocol = DefaultSecurityProtocol;
            }
            catch
            {
                ServicePointManager.SecurityProtocol = original;
            }
        }

        /// <summary>
        /// Accepts a server certificate only when the platform reported no SSL policy errors, so a
        /// name mismatch, a chain failure or a missing certificate rejects the connection.
        /// </summary>
        static bool ServerCertificateValidationCallback
            (object sender, X509Certificate certificate, X509Chain chain,
             SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Each getter builds a new Uri from the current settings on every read, so changes to
        /// XMLRoot or URLRoot take effect at once; a root that does not form a valid URI throws
        /// UriFormatException.
        /// </summary>
        public static Uri LanbeLioXmlUri
        {
            get { return new Uri("https://" + RegistryOfficeSettings.Default.XMLRoot); }
        }

        public static Uri LanbeLioUrlUri
        {
            get { return new Uri("https://" + RegistryOfficeSettings.Default.URLRoot); }
        }

        /// <summary>
        /// Same host as LanbeLioUrlUri but over plain http; AttemptHttpConnection probes this
        /// address.
        /// </summary>
        public static Uri HttpUri
        {
            get { return new Uri("http://" + RegistryOfficeSettings.Default.URLRoot); }

        }

        public static Uri HttpsUri
        {
            get
            {   // httpsUrl is simply an alias for melmefenUrlUri. Confusing
                return LanbeLioUrlUri;
            }
        }

        /// <summary>
        /// All four public overloads share one handler path and differ only in which enum supplies
        /// the numeric id used as a path segment.
        /// </summary>
        public static Uri XmlLink(OutlookLinkId linkId)
        {
            return XmlLink("/Excel/", (int)linkId);
        }

        public static Uri UrlLink(OutlookLinkId linkId)
        {
            return UrlLink("/Excel/", (int)linkId);
        }

        public static Uri XmlLink(ExcelLinkId linkId)
        {
            return XmlLink("/Excel/", (int)linkId);
        }

        public static Uri UrlLink(ExcelLinkId linkId)
        {
            return UrlLink("/Excel/", (int)linkId);
        }

        /// <summary>
        /// Builds handler + id + '/' + Version + '.axd' against the XML root; e.g. handler '/H/',
        /// id 5 and Version '2' give '/H/5/2.axd'. Because the relative part starts with '/', it
        /// replaces any path already in the root URI.
        /// </summary>
        private static Uri XmlLink(string handler, int linkId)
        {
            return new Uri(LanbeLioXmlUri, handler + linkId + "/" + RegistryOfficeSettings.Default.Version + ".axd");
        }

        /// <summary>
        /// Only the redirect link id can move to a web root: URLRoot is checked against the dev,
        /// stage and prod identity hosts in that order, the first match wins, and the path gains an
        /// extra leading root segment. Any other id, or a URLRoot that matches none of the hosts,
        /// falls through to the URL root.
        /// </summary>
        private static Uri UrlLink(string handler, int linkId)
        {
            if (linkId == (int)ExcelLinkId.linkMELMEFENRedirect)
            {
                if (RegistryOfficeSettings.Default.URLRoot.Contains(devIdmHost))
                {
                    Uri devWebHttpsUri = new Uri(devWebURI);
                    return new Uri(devWebHttpsUri, @"/MELMEFENDotNet" + handler + linkId + "/" + RegistryOfficeSettings.Default.Version + ".axd");
                }
                if (RegistryOfficeSettings.Default.URLRoot.Contains(stageIdmHost))
                {
                    Uri stageWebHttpsUri = new Uri(stageWebURI);
                    return new Uri(stageWebHttpsUri, @"/MELMEFENDotNet" + handler + linkId + "/" + RegistryOfficeSettings.Default.Version + ".axd");
                }
                if (RegistryOfficeSettings.Default.URLRoot.Contains(prodIdmHost))
                {
                    Uri prodWebHttpsUri = new Uri(prodWebURI);
                    return new Uri(prodWebHttpsUri, @"/MELMEFENDotNet" + handler + linkId + "/" + RegistryOfficeSettings.Default.Version + ".axd");
                }
            }                                         
            return new Uri(LanbeLioUrlUri, handler + linkId + "/" + RegistryOfficeSettings.Default.Version + ".axd");
        }

        /// <summary>
        /// Uses the http proxy settings for http targets, and also for https targets when the SSL
        /// status is useIEProxy; every other case, including other schemes, gets the SSL settings.
        /// </summary>
        private static ProxyParameters GetProxyParameters(Uri targetUri)
        {

            if (targetUri.Scheme == "http" ||
                (targetUri.Scheme == "https" && RegistryOfficeSettings.Default.ProxyStatusSsl == ProxyStatusCode.useIEProxy))
            {
                return new ProxyParameters(
                    RegistryOfficeSettings.Default.ProxyHostHttp,
                    RegistryOfficeSettings.Default.ProxyPortHttp,
                    RegistryOfficeSettings.Default.ProxyUsernameHttp,
                    RegistryOfficeSettings.Default.ProxyPasswordHttp,
                    RegistryOfficeSettings.Default.ProxyDomainHttp,
                    RegistryOfficeSettings.Default.ProxyStatusHttp);
            }
            else
            {
                return new ProxyParameters(
                    RegistryOfficeSettings.Default.ProxyHostSsl,
                    RegistryOfficeSettings.Default.ProxyPortSsl,
                    RegistryOfficeSettings.Default.ProxyUsernameSsl,
                    RegistryOfficeSettings.Default.ProxyPasswordSsl,
                    RegistryOfficeSettings.Default.ProxyDomainSsl,
                    RegistryOfficeSettings.Default.ProxyStatusSsl);
            }
        }

        /// <summary>
        /// Picks the proxy from the stored preference and treats a missing or empty value as
        /// doNotUseMIProxy. That choice uses the system proxy when no proxy URI is configured, and
        /// an explicit proxy otherwise. useMIProxy builds one from the provider's ProxyUri
        /// settings. disableProxy and any unrecognized value (which is also logged) return a
        /// WebProxy with no address, which does not route requests through a proxy.
        /// </summary>
        public static WebProxy GetCurrentWebProxy(Uri destination)
        {
            WebProxy proxy = null;

                string proxyStatusCode = WELRINIX.Clients.Office.Common.Storage.Folder.StorageFolderUtilities.GetStoreItemValue<String>(FENDALIO.Settings.CoreSettings._melmefenSecurityProvider.OfficeSettingsFolder, "melmefenProxyPreference");
                if (proxyStatusCode == null || proxyStatusCode == "")
                {
                    proxyStatusCode = "doNotUseMIProxy";
                }
                string proxyHost = "";

                if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                {
                    TraceLogger.Instance.Get(TraceCategory.BL).TraceEvent(TraceEventType.Verbose, 123, "LanbeLio.Client.Net.HttpWebRequestUtilities.GetCurrentWebProxy(" + destination + ") - Enter.  ProxyStatusCode = " + proxyStatusCode);
                }


                switch (proxyStatusCode)
                {
                    case "doNotUseMIProxy":
                        if (CoreSettings._melmefenSecurityProvider.MelmefenProxyUri == null || CoreSettings._melmefenSecurityProvider.MelmefenProxyUri.Host == null)
                        {
                            proxy = GetAutoDetectWebProxy(destination);
                        }
                        else
                        {

                            // pull the Domain out.  The UI allows the user to enter Domain Name and Username fields in a single field by
                            // setup domain backslash username (e.g. domain\username).
                            var melmefenProxyUsernameDomain = "";
                            var melmefenProxyUsername = CoreSettings._melmefenSecurityProvider.MelmefenProxyUsername;
                            if (!string.IsNullOrEmpty(CoreSettings._melmefenSecurityProvider.MelmefenProxyUsername))
                            {
                                melmefenProxyUsernameDomain =
                                    (CoreSettings._melmefenSecurityProvider.MelmefenProxyUsername.Contains(@"\")) ?
                                        CoreSettings._melmefenSecurityProvider.MelmefenProxyUsername.Split('\\')[0].Trim() : "";
                                melmefenProxyUsername = melmefenProxyUsername.Substring(melmefenProxyUsername.IndexOf('\\') + 1);
                            }  
                            string proxyHostName = CoreSettings._melmefenSecurityProvider.MelmefenProxyUri == null ? string.Empty : CoreSettings._melmefenSecurityProvider.MelmefenProxyUri.Host;
                            // The port comes from the Uri, so a proxy URI with no explicit port
                            // yields the scheme's default, e.g. 80 for http.
                            string melmefenProxyPort = CoreSettings._melmefenSecurityProvider.MelmefenProxyUri == null ? string.Empty : CoreSettings._melmefenSecurityProvider.MelmefenProxyUri.Port.ToString();
                            proxy = GetEnabledWebProxy(new ProxyParameters(proxyHostName, melmefenProxyPort, melmefenProxyUsername, CoreSettings._melmefenSecurityProvider.MelmefenProxyPassword, melmefenProxyUsernameDomain));
                        }
                        break;

                    // This branch splits on a forward slash: 'CORP/jo' gives domain 'CORP' and
                    // user 'jo'. ProxyUsername must be non-null here, or Contains throws.
                    case "useMIProxy":

                        // pull the Domain out.  The UI allows the user to enter Domain Name and Username fields in a single field by
                        // setup domain slash username (e.g. domain/username).
                        string proxyUsernameDomain = ((CoreSettings._melmefenSecurityProvider.ProxyUsername.Contains(@"/")) ? CoreSettings._melmefenSecurityProvider.ProxyUsername.Split('/')[0] : "");
                        string proxyHostUri = CoreSettings._melmefenSecurityProvider.ProxyUri == null ? string.Empty : CoreSettings._melmefenSecurityProvider.ProxyUri.Host;
                        string proxyPort = CoreSettings._melmefenSecurityProvider.ProxyUri == null ? string.Empty : CoreSettings._melmefenSecurityProvider.ProxyUri.Port.ToString();

                        proxy = GetEnabledWebProxy(new ProxyParameters(proxyHostUri, proxyPort,
										CoreSettings._melmefenSecurityProvider.ProxyUsername.Substring(CoreSettings._melmefenSecurityProvider.ProxyUsername.IndexOf('/') + 1), CoreSettings._melmefenSecurityProvider.ProxyPassword, proxyUsernameDomain));
                        break;        

                    case "disableProxy":
                        proxy = new WebProxy();
                        break;

                    // Logs the bad preference together with the destination, then falls back to a
                    // proxy with no address.
                    default:
                        StringBuilder sb = new StringBuilder();
                        sb.Append("Proxy Error - Invalid ProxyStatusCode: ");
                        sb.AppendLine((string.IsNullOrEmpty(proxyStatusCode)) ? "" : proxyStatusCode);
                        sb.Append("Destination: ").AppendLine(destination.ToString());
                        sb.Append("ProxyHost: ").AppendLine(proxyHost);
                        Logger.Default.Error(sb.ToString());
                        proxy = new WebProxy();
                        break;
                }

            if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
            {
                TraceLogger.Instance.Get(TraceCategory.BL).TraceEvent(TraceEventType.Verbose, 124, "LanbeLio.Client.Net.HttpWebRequestUtilities.GetCurrentWebProxy(" + destination + ") - Exit");
            }

            return proxy;
        }

        /// <summary>
        /// Asks the system proxy configuration about the destination. When it hands back the
        /// destination itself, no proxy applies and an empty WebProxy is returned; otherwise the
        /// returned address is used with the logged-on user's default credentials.
        /// </summary>
        private static WebProxy GetAutoDetectWebProxy(Uri destination)
        {
            Uri proxyUri = WebRequest.GetSystemWebProxy().GetProxy(destination);
            var webProxy = new WebProxy();

            if (destination.ToString() != proxyUri.ToString())
            {
                webProxy = new WebProxy(proxyUri);
                webProxy.Credentials = CredentialCache.DefaultCredentials;
            }
            return webProxy;
        }

        /// <summary>
        /// An empty host gives a WebProxy with no address. The proxy URI always uses http and adds
        /// the port only when one is given. With no username the current user's default credentials
        /// apply; a username without a domain gives a two-part NetworkCredential, and with a domain
        /// all three parts are used.
        /// </summary>
        private static WebProxy GetEnabledWebProxy(ProxyParameters proxyParm)
        {
            if (String.IsNullOrEmpty(proxyParm.ProxyHost))
                return new WebProxy();

            Uri proxyUri;
            if (String.IsNullOrEmpty(proxyParm.ProxyPort))
            {
                proxyUri = new Uri("http://" + proxyParm.ProxyHost);
            }
            else
            {
                proxyUri = new Uri("http://" + proxyParm.ProxyHost + ":" + proxyParm.ProxyPort);
            }
            WebProxy proxy = new WebProxy(proxyUri);
            if (string.IsNullOrEmpty(proxyParm.ProxyUsername))
            {
                proxy.Credentials = CredentialCache.DefaultCredentials;
            }
            else if (String.IsNullOrEmpty(proxyParm.ProxyDomain))
            {
                proxy.Credentials = new NetworkCredential(proxyParm.ProxyUsername, proxyParm.ProxyPassword);
            }
            else
            {
                proxy.Credentials = new NetworkCredential(proxyParm.ProxyUsername, proxyParm.ProxyPassword, proxyParm.ProxyDomain);
            }
            return proxy;
        }

        /// <summary>
        /// A response that is present must be an HttpWebResponse, because the cast is direct and
        /// throws otherwise.
        /// </summary>
        public static bool WebExceptionIsProxyAuthIssue(WebException e)
        {
            return (e.Response != null &&
                ((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.ProxyAuthenticationRequired);
        }

        /// <summary>
        /// Checks only the exception status, so it covers failures that occur before any response
        /// arrives.
        /// </summary>
        public static bool WebExceptionIsProxyIssue(WebException e)
        {
            return (e.Status == WebExceptionStatus.RequestProhibitedByProxy || e.Status == WebExceptionStatus.ProxyNameResolutionFailure);
        }

        /// <summary>
        /// A 407 response is checked first and raises ProxyConnectionFailed flagged as an
        /// authentication problem. Proxy-status failures raise the event unflagged; both cases set
        /// isProxyIssue. Cancel, timeout, connect and name-resolution failures show the
        /// connect-error dialog and pass back whether the user cancelled. Any other exception is
        /// rethrown. The return value tells the caller whether to retry.
        /// </summary>
        public static bool HandleException(WebException we, out bool isProxyIssue, out bool userCanceled, string scheme)
        {
            bool retry = false;
            isProxyIssue = false;
            userCanceled = false;

            HttpWebResponse response = we.Response as HttpWebResponse;

            if (WebExceptionIsProxyAuthIssue(we))
            {
                // ProxyAuthenticationRequired means that this has to be a proxy issue
                isProxyIssue = true;
                retry = OnProxyConnectionFailed(new ProxyConnectionFailedArgs(true, scheme));
            }
            else if (WebExceptionIsProxyIssue(we))
            {
                // someone has specified that this should be treated as a proxy issue
                isProxyIssue = true;
                retry = OnProxyConnectionFailed(new ProxyConnectionFailedArgs(false, scheme));
            }
            else if (we.Status == WebExceptionStatus.RequestCanceled
                || we.Status == WebExceptionStatus.Timeout
                || we.Status == WebExceptionStatus.ConnectFailure
                || we.Status == WebExceptionStatus.NameResolutionFailure)
            {
                var e = new ProxyConnectionFailedArgs(false, scheme);
                retry = ShowConnectErrorFormDialog(e);
                userCanceled = e.UserCanceled;
            }
            else
            {
                throw we;
            }
            return retry;
        }

        /// <summary>
        /// Runs the dialog synchronously on the main UI thread through the invoker and returns its
        /// result; Retry is read from the args after the dialog closes, and the cancel flag is
        /// copied into the args for HandleException.
        /// </summary>
        private static bool ShowConnectErrorFormDialog(ProxyConnectionFailedArgs e)
        {
            return MainUiThreadInvoker.Default.Invoke<bool>(delegate
            {
                using (var dlg = new Client.UI.ConnectErrorPrompt(e))
                {

                    dlg.ShowDialog();
                    e.UserCanceled = dlg.UserCanceled;
                    return e.Retry > 0;
                }
            });
        }

        /// <summary>
        /// Runs only when DebugSoap is set and adds the trace SOAP extension, at high priority, to
        /// the current web services section. That collection is read-only once loaded, so
        /// reflection clears its private bReadOnly field, adds the element, then calls the
        /// non-public ResetModified and SetReadOnly to put its state back. Any failure, including a
        /// null FieldInfo or MethodInfo, is logged and swallowed, and requests then run without
        /// tracing.
        /// </summary>
        public static void SetupSOAPLogging()
        {
            if (RegistryOfficeSettings.Default.DebugSoap)
            {
                try
                {
                    WebServicesSection soapWsSection = WebServicesSection.Current;

                    // Ensure that the soap extension collection is writable
                    FieldInfo readOnly = typeof(ConfigurationElementCollection).GetField("bReadOnly", BindingFlags.Instance | BindingFlags.NonPublic);
                    readOnly.SetValue(soapWsSection.SoapExtensionTypes, false);

                    // add the new extension
                    soapWsSection.SoapExtensionTypes.Add(
                        new SoapExtensionTypeElement(typeof(PlugTraceExtension), 1, PriorityGroup.High));

                    // Ensure that we can reset the state of soapWsSection.SoapExtensionTypes
                    MethodInfo resetModified = typeof(ConfigurationElement).GetMethod("ResetModified", BindingFlags.Instance | BindingFlags.NonPublic);
                    resetModified.Invoke(soapWsSection.SoapExtensionTypes, null);

                    // Ensure that the soap extension collection is read only again
                    MethodInfo  setReadOnly = typeof(ConfigurationElement).GetMethod("SetReadOnly", BindingFlags.Instance | BindingFlags.NonPublic);
                    setReadOnly.Invoke(soapWsSection.SoapExtensionTypes,null);
                }
                catch (Exception ex)
                {
                    Logger.Default.Error(ex);
                }
            }
        }

        /// <summary>
        /// Will attempt to GET the landing page without following
        /// redirects. The purpose of this method is to test proxy settings
        /// </summary>
        public static bool AttemptHttpConnection()
        {
            // Redirects are not followed, so a 301 or 302 counts as success just as 200 does,
            // while other non-error statuses give false. Only UriFormatException is caught; the
            // WebException that GetResponse throws for error statuses and network failures
            // propagates to the caller.
            bool success = false;
            try
            {
                if (Logger.Default.IsDebugEnabled)
                    Logger.Default.Debug("Attempting HttpConnection");
                var lanbeLioUrlUri = LanbeLioUrlUri;
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(HttpUri);
                request.Proxy = HttpWebRequestUtilities.GetCurrentWebProxy(HttpUri);
                request.AllowAutoRedirect = false;
                var response = (HttpWebResponse)request.GetResponse();
                if (Logger.Default.IsDebugEnabled)
                    Logger.Default.Debug("Got HttpConnection response. Response StatusCode: " + response.StatusCode);
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Found ||
                    response.StatusCode == HttpStatusCode.MovedPermanently)
                {
                    success = true;
                }
                else
                {
                    success = false;
                }
                response.Close();
            }
            catch (UriFormatException ufe)
            {
                Logger.Default.Error(ufe);
            }
            return success;
        }

        /// <summary>
        /// Calls NoOp on the authentication service with the short NOOP timeout and proxy prompts
        /// suppressed, and returns its result. All exceptions are logged: a WebException is
        /// rethrown to the caller, and any other error leaves the result false.
        /// </summary>
        public static bool AttemptSslConnection()
        {
            bool success = false;
            try
            {
                if (Logger.Default.IsDebugEnabled)
                    Logger.Default.Debug("Attempting SslConnection");
                AuthenticateService authService = new AuthenticateService();
                authService.SuppressProxyPrompt = true;
                authService.Timeout = HttpWebRequestUtilities.NOOP_TIMEOUT;
                success = authService.NoOp();
                if (Logger.Default.IsDebugEnabled)
                    Logger.Default.Debug("Got SslConnection response");
            }
            catch (Exception e)
            {
                Logger.Default.Error(e);
                // re-throw any WebException
                if (e is WebException)
                    throw;
            }
            return success;
        }

        /// <summary>
        /// Invokes the handlers synchronously through a local copy of the delegate, so a handler
        /// removed on another thread cannot null it between the check and the call. With no
        /// subscribers, the result depends only on the Retry value the args were created with.
        /// </summary>
        public static bool OnProxyConnectionFailed(ProxyConnectionFailedArgs e)
        {
            // fire the event
            EventHandler<ProxyConnectionFailedArgs> evt = ProxyConnectionFailed;
            if (evt != null)
            {
                evt(null, e);
            }

            // interpret the result
            if (e.Retry > 0)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// A bare marker exception with no message or extra data.
    /// </summary>
    public class UserCanceledException : SystemException
    {
        public UserCanceledException()
            : base()
        {
        }
    }

}
