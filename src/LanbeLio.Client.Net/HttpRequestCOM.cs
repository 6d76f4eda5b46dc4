using System;
using System.IO;
using System.Text;
using System.Security;
using System.Threading;
using System.Diagnostics;
using FENDALIO.Logging;
using FENDALIO.Settings;
using FENDALIO.UIHelper;
using LanbeLio.Client.Net;
using FENDALIO.Utilities.Helper;

namespace LanbeLio.Client.Net
{
    /// <summary>
    /// A COM class to handle excel data request and response
    /// </summary>
    public class HttpRequestCOM
    {
        /// <summary>
        /// Whether startup is complete
        /// </summary>
        public static ApplicationState AppState = ApplicationState.Normal;

        /// <summary>
        /// The enum of result mode
        /// </summary>
        private enum ResultMode
        {
            /// <summary>
            /// The result is expected to be binary data.
            /// </summary>
            Binary,
            /// <summary>
            /// The result is expected to be a string.
            /// </summary>
            String
        }

        /// <summary>
        /// Application state
        /// </summary>
        public enum ApplicationState
        {
            Normal,
            StartUpComplete
        }

        /// <summary>
        /// The result mode
        /// </summary>
        private ResultMode _mode;

        /// <summary>
        /// The wait handle to wait on the gateway to finish getting data
        /// </summary>
        private EventWaitHandle _trafficWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);

        /// <summary>
        /// The asyn http connection manager
        /// </summary>
        private AsyncConnectionMgr _connMgr;

        /// <summary>
        /// Store response of string type
        /// </summary>
        private string _responseString;

        /// <summary>
        /// Store response of stream type
        /// </summary>
        private Stream _responseData;

        /// <summary>
        /// Constructor
        /// </summary>
        public HttpRequestCOM()
        {
            // Binary mode is set only for the duration of SendRequestAndReturnStream.
            this._mode = ResultMode.String;
            this._connMgr = new AsyncConnectionMgr();
            // Each handler ends by setting _trafficWaitHandle; SendRequest waits on it with no
            // timeout, so a handler path that skips the Set leaves the caller waiting.
            this._connMgr.GotResponse += new AsyncConnectionMgr.ResponseHandler(ResponseHandler);
            this._connMgr.GotError += new AsyncConnectionMgr.ErrorHandler(ErrorHandler);
        }

        /// <summary>
        /// Send a request and get a response.
        /// </summary>
        /// <param name="requestBody">The body of the request</param>
        /// <param name="linkId">The link id of the request</param>
        /// <param name="doClientCompression">Whether do the client side compression</param>
        /// <param name="doServerCompression">Whether the server should compress the data</param>
        /// <returns>The string type result of the request</returns>
        public string SendRequest(string requestBody, ExcelLinkId linkId, bool doClientCompression, bool doServerCompression)
        {
            return SendRequest(requestBody, linkId, doClientCompression, doServerCompression, false, true);
        }

        /// <summary>
        /// Send a request and get a response.
        /// </summary>
        /// <param name="requestBody">The body of the request</param>
        /// <param name="linkId">The link id of the request</param>
        /// <param name="doClientCompression">Whether do the client side compression</param>
        /// <param name="doServerCompression">Whether the server should compress the data</param>
        /// <returns>The stream type result of the request</returns>
        public Stream SendRequestAndReturnStream(string requestBody, ExcelLinkId linkId, bool doClientCompression, bool doServerCompression)
        {
            _mode = ResultMode.Binary;

            bool persistentProxyError = false;

            String result = SendRequest(requestBody, linkId, doClientCompression, doServerCompression, false, true);
            // Binary mode leaves _responseString null on success, so this only fires when
            // ErrorHandler stored an error message. Each SendRequest call here can itself retry
            // once, so a lasting 401 can send the request up to four times.
            if (!string.IsNullOrEmpty(result) && result.Contains("(401) Unauthorized") && !persistentProxyError && CoreSettings.Instance.IsValidMELMEFENUser)
            {
                SendRequest(requestBody, linkId, doClientCompression, doServerCompression, false, true);
                persistentProxyError = true;
            }
            // Restores the default so later string calls on this instance read text again.
            _mode = ResultMode.String;
            // Null if the request failed, since SendRequest clears it first. The stream is not
            // disposed here; the caller owns it.
            return _responseData;
        }
        /// <summary>
        /// Send a request and get a response.
        /// </summary>
        /// <param name="requestBody">The body of the request</param>
        /// <param name="linkId">The link id of the request</param>
        /// <param name="doClientCompression">Whether do the client side compression</param>
        /// <param name="doServerCompression">Whether the server should compress the data</param>
        /// <param name="suppressProxyPrompt">True to suppress the User Interface prompts if the credentials fail, False otherwise</param>
        /// <returns>The string type result of the request</returns>
        public string SendRequest(string requestBody, ExcelLinkId linkId, bool doClientCompression, bool doServerCompression,
                                  bool suppressProxyPrompt,  bool keepAlive)
        {
            PostRequest request = new PostRequest(linkId, requestBody, doClientCompression, doServerCompression);
            bool persistentProxyError = false;

            String result = SendRequest(request, suppressProxyPrompt, keepAlive);
            // ErrorHandler puts the exception text in the result, which is what this match reads.
            // At most one retry per call, and only while CoreSettings.Instance.IsValidMELMEFENUser
            // is true.
            if (!string.IsNullOrEmpty(result) && result.Contains("(401) Unauthorized") && !persistentProxyError && CoreSettings.Instance.IsValidMELMEFENUser)
            {
                result = SendRequest(request, suppressProxyPrompt, keepAlive);
                persistentProxyError = true;
            }
            return result;
        }

        /// <summary>
        /// Send a request and get a response
        /// </summary>
        /// <param name="request">The request</param>
        /// <param name="suppressProxyPrompt">True to suppress the User Interface prompts if the credentials fail, False otherwise</param>
        /// <returns>The result of the request in string type</returns>
        public string SendRequest(IRequest request, bool suppressProxyPrompt, bool keepAlive)
        {
            // Cleared so a request that fails without a response cannot return the previous call's
            // data. Results live in fields, so one instance handles one request at a time.
            _responseString = null;
            _responseData = null;
            try
            {
                if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                {
                    TraceLogger.Instance.Get(TraceCategory.HttpRequestCOM).TraceEvent(TraceEventType.Verbose, 18,
                        "HttpRequestCOM.BeginSendRequest: url = " + request.Url().ToString());
                }

                // The proxy is looked up again on each send, so changed proxy settings apply to
                // the next request.
                _connMgr.SetWebProxy(HttpWebRequestUtilities.GetCurrentWebProxy(HttpWebRequestUtilities.LanbeLioXmlUri));
                _connMgr.Send(request, true, keepAlive);

                // Waits in 50 ms slices; between them, Windows messages are pumped only on the UI
                // thread while AppState is Normal, so the Excel UI keeps responding. After
                // StartUpComplete nothing is pumped. The AutoReset handle clears itself once this
                // wait consumes the signal.
                while (!_trafficWaitHandle.WaitOne(50))
                {
                    Thread.Sleep(1);
                    if ((!MainUiThreadInvoker.Default.InvokeRequired) && (AppState == ApplicationState.Normal))
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                _connMgr.DoneSending();

                if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                {
                    TraceLogger.Instance.Get(TraceCategory.HttpRequestCOM).TraceEvent(TraceEventType.Verbose, 19,
                        "HttpRequestCOM.EndSendRequest: url = " + request.Url().ToString());
                }
            }
            catch (Exception e)
            {
                // Errors are logged, not thrown; the caller then gets whatever _responseString
                // holds.
                Logger.Default.Error(e);
            }
            return this._responseString;
        }

        /// <summary>
        /// The async http request response handler
        /// </summary>
        /// <param name="responseStream">The http response in stream type</param>
        /// <param name="contentType">The content type of the response</param>
        /// <param name="commLog">The communication log</param>
        private void ResponseHandler(Stream responseStream, string contentType, CommLogger.CommLogEntry commLog)
        {
            string responseText = null;
            Stream returnStream = responseStream;
            bool isCompressed = true;

            // isCompressed starts true and is passed by ref, so the content type check decides
            // whether to decompress.
            CompressionMgr.ContentTypeToCompressionFormat(contentType, ref isCompressed);
            Encoding enc = HttpWebRequestUtilities.GetEncoding(contentType);

            if (isCompressed)
            {
                returnStream = CompressionMgr.Decompress(responseStream);
            }

            // Kept in both modes; in String mode the using block below disposes it, so only the
            // text is usable.
            _responseData = returnStream;

            if (this._mode == ResultMode.String)
            {
                StreamReader reader;
                try
                {
                    using (returnStream)
                    {
                        // Create an instance of StreamReader to read from our response.	

                        reader = new StreamReader(returnStream, enc);

                        // Use the StreamReader instance to read all the data.
                        responseText = reader.ReadToEnd();
                        _responseString = responseText;
                    }
                    if (CommLogger.Default.IsCommLoggingOn)
                    {
                        commLog.SetResponseData(DateTime.Now, responseText);
                    }
                }
                catch (Exception e)
                {
                    Logger.Default.ErrorWithNoDebugMessage(e);
                }
            }
            // Set after the catch so a read failure still releases the waiting SendRequest.
            this._trafficWaitHandle.Set();
        }

        /// <summary>
        /// The http request error handler
        /// </summary>
        /// <param name="e">The http request error</param>
        private void ErrorHandler(Exception e)
        {
            // The message becomes SendRequest's return value; callers match it against "(401)
            // Unauthorized".
            _responseString = e.Message;

            Logger.Default.ErrorWithNoDebugMessage(e);
            _trafficWaitHandle.Set();
        }

    }
}
