/*
 * Builds client URLs from an ordered list of path segments that always starts with a fixed root
 * segment, plus optional query-string pairs. AbsoluteUrl puts these under https and the XML root
 * from settings, while RootRelativeUrl gives only the path.
 */
using System.Collections.Generic;
using System.Text;
using FENDALIO.Utilities.Helper;
using System.Linq;

namespace LanbeLio.Client.Net
{
    public class LanbeLioUrl
    {
        private List<string> _urlSegments = new List<string>();

        /// <summary>
        /// Exposes the live list, so segments added after construction show up in both URL
        /// properties.
        /// </summary>
        public ICollection<string> UrlSegments { get { return _urlSegments; } }

        public Dictionary<string, string> QueryString { get; private set; }

        public LanbeLioUrl(Application a, params string[] segments) : this(a, null, segments) { }

        public LanbeLioUrl(Application a, Dictionary<string, string> queryStringVariables, params string[] segments)
        {
            string rootUrl = "MELMEFENDotNet";

            _urlSegments.Add(rootUrl);
            _urlSegments.AddRange(segments);

            // The caller's dictionary is kept by reference rather than copied, so later changes to
            // it appear in the URL; null becomes an empty dictionary.
            QueryString = queryStringVariables == null ? new Dictionary<string, string>() : queryStringVariables;
        }

        public string AbsoluteUrl
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("https://")
                    .Append(RegistryOfficeSettings.Default.XMLRoot).Append("/")
                    .Append(_urlSegments.Join("/"));

                // Keys and values are appended as given, without URL encoding; e.g. segment 'x'
                // with pairs a=1 and b=2 gives '/root/x?a=1&b=2' after the host. Pair order
                // follows the dictionary's enumeration.
                if (QueryString.Count > 0)
                {
                    KeyValuePair<string, string> parm = QueryString.First();
                    sb.Append("?").Append(parm.Key).Append("=").Append(parm.Value);
                    foreach (var next in QueryString.Skip(1))
                    {
                        sb.Append("&").Append(next.Key).Append("=").Append(next.Value);
                    }
                }

                return sb.ToString();
            }
        }

        public string RootRelativeUrl
        {
            get { return "/" + UrlSegments.Join("/"); }
        }

        public enum Application
        {
            MELMEFENDotNet,
        }
    }
}
