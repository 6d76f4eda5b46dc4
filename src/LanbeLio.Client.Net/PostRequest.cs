using System;
using System.Text;
using System.Security;
using System.Threading;
using System.Globalization;
using System.Security.Cryptography;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Helper;
using FENDALIO.Utilities.Enums;

namespace LanbeLio.Client.Net
{
    /// <summary>
    /// The post request which posts an envelope with header items and a body to the server.
    /// </summary>
    public class PostRequest : IRequest
    {
        /// <summary>
        /// Whether do the client compression
        /// </summary>
        private bool _doClientCompress;

        /// <summary>
        /// Whether the server should do the compression
        /// </summary>
        private bool _doServerCompress;

        /// <summary>
        /// the link id
        /// </summary>
        private ExcelLinkId _linkId;

        /// <summary>
        /// The body of the post request
        /// </summary>
        private string _postBody;

        /// <summary>
        /// The string of the post request
        /// </summary>
        private string _postString;

        /// <summary>
        /// The timeout of the request
        /// </summary>
        private int _timeout;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="linkId">The link id of the request</param>
        /// <param name="requestBody">The post request body</param>
        /// <param name="doClientCompression">whether do client compression</param>
        /// <param name="doServerCompression">whether the server should compress the data</param>
        public PostRequest(ExcelLinkId linkId, string requestBody, bool doClientCompression, bool doServerCompression)
        {
            this._linkId = linkId;
            this._postBody = requestBody;
            this._postString = null;
            this._doClientCompress = doClientCompression;
            this._doServerCompress = doServerCompression;

            // Connectivity checks get the short timeout, metric-name fetches the long data timeout
            // and login its own timeout. Every other link gets the default.
            switch(linkId)
            {
                case ExcelLinkId.linkMELMEFENIsConnected:
                case ExcelLinkId.linkMELMEFENIsConnected_SAML:
                    this._timeout = HttpWebRequestUtilities.NOOP_TIMEOUT;
                    break;
                case ExcelLinkId.linkMELMEFENAllFormulaMetricNamesGet:
                case ExcelLinkId.linkMELMEFENAllFormulaMetricNamesGet_SAML:
                    this._timeout = HttpWebRequestUtilities.DATA_GET_TIMEOUT;
                    break;
                case ExcelLinkId.linkMELMEFENLogin:
                    this._timeout = HttpWebRequestUtilities.LOGIN_TIMEOUT;
                    break;
                default:
                    this._timeout = HttpWebRequestUtilities.DEFAULT_HTTP_TIMEOUT;
                    break;     
            }
        }

        #region IRequest Members
        /// <summary>
        /// Get the url of the request
        /// </summary>
        /// <returns>The url</returns>
        public Uri Url()
        {
            // Login and click-through links resolve against URLRoot. All other links resolve
            // against XMLRoot.
            switch(this._linkId)
            {
                case ExcelLinkId.linkMELMEFENLogin:
                case ExcelLinkId.linkMELMEFENClickThrough:
                case ExcelLinkId.linkMELMEFENLogin_SAML:
                case ExcelLinkId.linkMELMEFENClickThrough_SAML:
                    return HttpWebRequestUtilities.UrlLink(this._linkId);
                default:
                    return HttpWebRequestUtilities.XmlLink(this._linkId);
            }
        }

        /// <summary>
        /// Get the method of the request
        /// </summary>
        /// <returns>The method</returns>
        public string Method()
        {
            return "POST";
        }

        /// <summary>
        /// Get the message to post based on the encoding type
        /// </summary>
        /// <returns>The message to post</returns>
        public byte[] PostMessage()
        {
            // Encoding happens on every call, but the string itself comes from the cache.
            return CompressionMgr.ServerRequestEncoding.GetBytes(this.PostString());
        }

        /// <summary>
        /// Get the post string
        /// </summary>
        /// <returns>The string to post</returns>
        protected string PostString()
        {
            // The envelope is built once and cached. Settings and culture values are captured at
            // the first call, and later changes are not picked up.
            if (_postString == null)
            {
                CultureInfo currentCultureInfo = CultureInfo.CurrentCulture;
                StringBuilder sb = new StringBuilder();

                sb.Append("<Envelope><Header>");
                // Only Username and Password are XML-escaped. The other header values are inserted
                // as is.
                sb.AppendFormat(@"<Item name=""Username"" value=""{0}""/>", SecurityElement.Escape(RegistryOfficeSettings.Default.Username));
                sb.AppendFormat(@"<Item name=""Password"" value=""{0}""/>", SecurityElement.Escape(RegistryOfficeSettings.Default.EncryptedPassword));
                sb.AppendFormat(@"<Item name=""ReleaseID"" value=""{0}""/>", RegistryOfficeSettings.Default.MELMEFENExcelReleaseId);
                // bool.ToString gives "True" or "False".
                sb.AppendFormat(@"<Item name=""Compression"" value=""{0}""/>", _doServerCompress.ToString());
                sb.AppendFormat(@"<Item name=""SessionID"" value=""{0}""/>", MachineInformation.GetMacAddress());
                sb.AppendFormat(@"<Item name=""RequestType"" value=""{0}""/>", (int)_linkId);
                sb.AppendFormat(@"<Item name=""DateFormatID"" value=""{0}""/>", GetDateFormatId(currentCultureInfo.DateTimeFormat.ShortDatePattern));
                sb.AppendFormat(@"<Item name=""DecimalSeparator"" value=""{0}""/>", currentCultureInfo.NumberFormat.NumberDecimalSeparator);
                // LCID is the numeric culture id, for example 1033 for en-US.
                sb.AppendFormat(@"<Item name=""LocaleID"" value=""{0}""/>", currentCultureInfo.LCID);
                sb.AppendFormat(@"<Item name=""ListSeparator"" value=""{0}""/>", currentCultureInfo.TextInfo.ListSeparator);
                sb.AppendFormat(@"<Item name=""ExcelVersion"" value=""{0}""/>", (int)RegistryOfficeSettings.Default.MsoVersion);
                sb.AppendFormat(@"<Item name=""expenseCode"" value=""{0}""/>", "");
                sb.AppendFormat(@"<Item name=""OSVer"" value=""{0}""/>", OSInformation.VersionNumber().ToString());
                sb.AppendFormat(@"<Item name=""OSBits"" value=""{0}""/>", OSInformation.GetArchitecture().ToString());
                sb.Append("</Header>");
                AddPostBody(sb);
                sb.Append("</Envelope>");
                _postString = sb.ToString();
            }
            return _postString;
        }

        /// <summary>
        /// Add the body to the post string
        /// </summary>
        /// <param name="sb">The post string</param>
        protected virtual void AddPostBody(StringBuilder sb)
        {
            sb.Append("<Body>");
            // The body is appended verbatim, so it must already be valid XML content or CDATA.
            // Subclasses can override this to change the body.
            sb.Append(_postBody);
            sb.Append("</Body>");
        }

        /// <summary>
        /// Whether the client should do the compression
        /// </summary>
        /// <returns>True if the client should do the compression, False otherwise</returns>
        public bool DoClientCompression()
        {
            return _doClientCompress;
        }

        /// <summary>
        /// Get the timeout
        /// </summary>
        /// <returns>The timeout</returns>
        public int Timeout()
        {
            return _timeout;
        }
        #endregion

        private int GetDateFormatId(string datePattern)
        {
            int retVal = 0;
            string dateSeparator = CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
            // Lowercasing lets 'M' match "m". Examples: "M/d/yyyy" gives 0, "dd.MM.yyyy" gives 1,
            // "yyyy-MM-dd" gives 2. If the culture's separator does not occur in the pattern, the
            // whole pattern is tested, and any month letter in it gives 0.
            string[] splitPatterns = datePattern.ToLower().Split(new string[] { dateSeparator }, StringSplitOptions.None);
            if (splitPatterns != null)
            {
                if (splitPatterns[0].Contains("m"))
                {
                    retVal = 0;
                }
                else if (splitPatterns[0].Contains("d"))
                {
                    retVal = 1;
                }
                else if (splitPatterns[0].Contains("y"))
                {
                    retVal = 2;
                }
            }
            // A first segment with none of m, d or y leaves 0.
            return retVal;
        }
    }
}
