/*
 * Bundles a proxy's host, port, user name, password, domain and an optional status code into one
 * object whose values are set once by a constructor and can't be changed from outside the class.
 */
using FENDALIO.Utilities.Enums;

namespace LanbeLio.Client.Net
{
    public class ProxyParameters
    {
        public ProxyParameters(string proxyHost, string proxyPort, string proxyUsername, string proxyPassword, string proxyDomain, ProxyStatusCode proxyStatusCode)
        {
            ProxyHost = proxyHost;
            ProxyPort = proxyPort;
            ProxyUsername = proxyUsername;
            ProxyPassword = proxyPassword;
            ProxyDomain = proxyDomain;
            ProxyStatusCode = proxyStatusCode;
        } 

        /// <summary>
        /// Leaves ProxyStatusCode unset, so it keeps the enum's default value.
        /// </summary>
        public ProxyParameters(string proxyHost, string proxyPort, string proxyUsername, string proxyPassword, string proxyDomain)
        {
            ProxyHost = proxyHost; 
            ProxyPort = proxyPort;
            ProxyUsername = proxyUsername;
            ProxyPassword = proxyPassword;
            ProxyDomain = proxyDomain;
        }

        public string ProxyHost { get; private set; }
        /// <summary>
        /// The port is kept as text; nothing here parses it or checks its range.
        /// </summary>
        public string ProxyPort { get; private set; }
        public string ProxyUsername { get; private set; }
        public string ProxyPassword { get; private set; }
        public string ProxyDomain { get; private set; }
        public ProxyStatusCode ProxyStatusCode { get; private set; }
    }
}
