/*
 * Sends IRequest objects over HTTP without blocking the caller, using a chain of thread-pool work
 * and HttpWebRequest asynchronous callbacks that share one State per request. Send queues
 * SendImpl, which builds the request. A POST then goes through RequestCallback (get the body
 * stream) and RequestWrittenCallback (write the body) before ResponseCallback; other methods go
 * straight to ResponseCallback, which hands the response stream to GotResponse. The waits for the
 * request stream and for the response are each guarded by a timer that aborts the request.
 * WebExceptions reach HandleWebException, where retry and proxy decisions shared by all in-flight
 * requests may rebuild the request; DoneSending resets that shared session state.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Text;
using System.Globalization;

using FENDALIO.Settings;
using FENDALIO.Logging;

namespace LanbeLio.Client.Net
{

    //-------------------------------------------------------------------------

    public class AsyncConnectionMgr
        {
            #region Support types
            //---------------------------------------------------------------------

            public delegate void ResponseHandler(Stream responseData, string contentType, CommLogger.CommLogEntry cLogger);
            public delegate void ErrorHandler(Exception e);

            //---------------------------------------------------------------------

            private class State
            {
                public IRequest MELMEFENRequest;

                /// <summary>
                /// Session-unique id from Interlocked.Increment, used only to tag trace lines;
                /// numbering restarts after DoneSending.
                /// </summary>
                public int requestId;

                // For outgoing requests
                public HttpWebRequest webRequest;
                /// <summary>
                /// POST body bytes, compressed when the request asks for it, rebuilt by every
                /// SendImpl call including retries.
                /// </summary>
                public byte[] requestData;
                public Stream requestStream;
                public bool keepAlive;
                /// <summary>
                /// Set when this request made the session's retry decision in HandleWebException;
                /// it then re-decides on later failures and is the only request that looks up a new
                /// proxy.
                /// </summary>
                public bool isFirstThreadToFail = false;
                /// <summary>
                /// Each of these limits a request to one retry of its kind, except that the
                /// deciding request may retry repeatedly on non-proxy failures.
                /// </summary>
                public bool retriedWithNewProxy = false;
                public bool retriedAfterFailure = false;

                // For incoming responses
                public Stream responseStream;
                public HttpWebResponse webResponse;

                /// <summary>
                /// Null unless comm logging was on when SendImpl ran; replaced by a fresh entry on
                /// each retry.
                /// </summary>
                public CommLogger.CommLogEntry CommLog;

                /// <summary>
                /// Milliseconds, as passed to ThreadPool.RegisterWaitForSingleObject.
                /// </summary>
                public int timeout;
                /// <summary>
                /// When true, any WebException is reported straight to GotError with no retry or
                /// proxy detection.
                /// </summary>
                public bool suppressProxyPrompt;
                //-----------------------------------------------------------------

                public State(IRequest r, int t, int reqId, bool spp, bool ka)
                {

                    MELMEFENRequest = r;
                    requestId = reqId;
                    keepAlive = ka;
                    timeout = t;
                    suppressProxyPrompt = spp;
                }

                //-----------------------------------------------------------------

                private State()
                {
                }

                //-----------------------------------------------------------------
            } // class State

            #endregion

            #region Method API

            /// <summary>
            /// Receives the open response stream, its content type and the comm-log entry (null
            /// unless logging was on); this class does not close the stream on success, so the
            /// handler owns it.
            /// </summary>
            public event ResponseHandler GotResponse;
            /// <summary>
            /// Raised for failures that are not retried; raised synchronously on the caller's
            /// thread only when Send fails before queueing.
            /// </summary>
            public event ErrorHandler GotError;

            //---------------------------------------------------------------------

            public AsyncConnectionMgr()
            {
                // Initializes the session flags and request counter through the same reset used
                // between sessions, which also flushes the comm log.
                DoneSending();
                _webProxy = null;
            }

            //---------------------------------------------------------------------

            public void SetWebProxy(WebProxy newProxy)
            {
                // Affects only requests built after this call; requests in flight keep the proxy
                // they were created with.
                _webProxy = newProxy;
            }

            //---------------------------------------------------------------------

            public void Send(IRequest r)
            {
                // Defaults: proxy prompt allowed, keep-alive on.
                Send(r, false, true);
            }

            //---------------------------------------------------------------------

            /// <summary>
            /// Sends the request asynchronously.
            /// </summary>
            /// <param name="r">The request</param>
            /// <param name="suppressProxyPrompt">if set to <c>true</c> we don't show the proxy prompt, but we still try to detect and use the proxy from IE settings.</param>
            /// <param name="keepAlive">Should we open a persistent connection for this request (Where appropriate use false to speed up connection setup time).</param>
            public void Send(IRequest r, bool suppressProxyPrompt, bool keepAlive)
            {
                try
                {
                    // Timeout() is read on the caller's thread, so an exception from it reaches
                    // GotError synchronously instead of through a callback.
                    State state = new State(r, r.Timeout(), Interlocked.Increment(ref _requestId), suppressProxyPrompt, keepAlive);

                    if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                        TraceLogger.Instance.Get(TraceCategory.CommunicationLogging)
                            .TraceEvent(TraceEventType.Verbose, 8,
                                string.Format("RequestId: {0} - EnqueueSend", state.requestId));

                    // From here on, all work and event raising happen off the caller's thread.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(SendImpl), state);
                }
                catch (Exception e)
                {
                    GotError(e);
                }
            }

            //---------------------------------------------------------------------

            public void DoneSending()
            {
                // Clears the verdict shared by all requests so the next failure is handled as the
                // session's first.
                _doRetry = false;
                _aThreadHasFailedThisSession = false;
                _isProxyIssue = false;

                // Ids are unique only within a session.
                _requestId = 0;

                CommLogger.Default.Flush();
            }

            #endregion
            #region Private methods

            //---------------------------------------------------------------------

            private void SendImpl(Object stateObj)
            {
                State state = (State)stateObj;

                try
                {

                    if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                        TraceLogger.Instance.Get(TraceCategory.CommunicationLogging)
                            .TraceEvent(TraceEventType.Verbose, 9, string.Format("RequestId: {0} - DequeueSend", state.requestId));

                    // Prepare the request
                    IRequest melmefenReq = state.MELMEFENRequest;
                    // A new HttpWebRequest is built on every call, including retries, because
                    // CleanupNetworkResources has dropped the previous one.
                    HttpWebRequest wreq = (HttpWebRequest)WebRequest.Create(melmefenReq.Url());
                    // The shared proxy is read at build time, so a retry picks up a proxy
                    // published by the deciding request.
                    wreq.Proxy = _webProxy;

                    // If POST, just go ahead and set up the POST data now
                    // (we have to do this in the calling thread for thread-safety reasons)
                    if (melmefenReq.Method() == "POST")
                    {
                        byte[] binaryPostMsg;
                        if (melmefenReq.DoClientCompression())
                        {
                            if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                                TraceLogger.Instance.Get(TraceCategory.CommunicationLogging)
                                    .TraceEvent(TraceEventType.Verbose, 10, string.Format("RequestId: {0} - CompressBegin", state.requestId));

                            var fmt = CompressionMgr.GetFormat();
                            binaryPostMsg = CompressionMgr.Compress(melmefenReq.PostMessage());
                            // The content type names the compression format so the server can
                            // decode the body.
                            wreq.ContentType = CompressionMgr.CompressionFormatToContentType(fmt);

                            if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                                TraceLogger.Instance.Get(TraceCategory.CommunicationLogging)
                                    .TraceEvent(TraceEventType.Verbose, 11, string.Format("RequestId: {0} - CompressEnd", state.requestId));
                        }
                        else
                        {
                            binaryPostMsg = melmefenReq.PostMessage();
                            // Uncompressed bodies are labelled as XML in the server request
                            // encoding, e.g. "text/xml; charset=utf-8" when that encoding is
                            // UTF-8.
                            wreq.ContentType = "text/xml; charset=" + CompressionMgr.ServerRequestEncoding.WebName;
                        }

                        // Must match the number of bytes later written in RequestWrittenCallback.
                        wreq.ContentLength = binaryPostMsg.Length;

                        state.requestData = binaryPostMsg;
                    }
                    // The branch below tests this property, so it must agree with the body
                    // handling above.
                    wreq.Method = state.MELMEFENRequest.Method();
                    wreq.CookieContainer = Services.CookieJar.Get();
                    wreq.UserAgent = "MELMEFEN Excel Plug-In";
                    wreq.KeepAlive = state.keepAlive;

                    // The current access token is read on each build, so a retry uses the newest
                    // value.
                    wreq.Headers.Add("Authorization", string.Format(CultureInfo.InvariantCulture, "Bearer {0}", CoreSettings.Instance.MelmefenAccessToken));

                    state.webRequest = wreq;

                    wreq.Accept = LanbeLio.Excel.External.HttpAcceptType.ProtobuffString;

                    // The logged body is decoded from a second PostMessage() call, so the log
                    // shows uncompressed text even when the wire body is compressed.
                    if (CommLogger.Default.IsCommLoggingOn)
                    {
                        //Masking the password
                        string requestBody = CompressionMgr.ServerRequestEncoding.GetString(state.MELMEFENRequest.PostMessage());
                        string passwordXMLTag = "<Item name=\"Password\" value=\"";
                        // Example: for <R><Item name="Password" value="abc"/></R>, temp first
                        // becomes abc"/></R>, then starts one character before "/>, at the closing
                        // quote, giving <R><Item name="Password" value="####"/></R>.
                        if ((!string.IsNullOrWhiteSpace(requestBody)) && (requestBody.IndexOf(passwordXMLTag) > 0))
                        {
                            string temp = requestBody.Substring(requestBody.IndexOf(passwordXMLTag) + passwordXMLTag.Length);
                            temp = temp.Substring(temp.IndexOf(@"/>") - 1);
                            requestBody = requestBody.Substring(0, requestBody.IndexOf(passwordXMLTag)) + passwordXMLTag + "####" + temp;
                        }

                        state.CommLog = CommLogger.Default.GetReferenceToNewLogEntry();
                        // The proxy address is recorded only when a proxy is set.
                        state.CommLog.SetRequestData(DateTime.Now, state.MELMEFENRequest.Url().ToString(), requestBody, _webProxy != null ? _webProxy.Address : null);
                    }

                    IAsyncResult asyncResult;
                    if (wreq.Method == "POST")
                    {
                        if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                            TraceLogger.Instance.Get(TraceCategory.CommunicationLogging)
                                .TraceEvent(TraceEventType.Verbose, 12, string.Format("RequestId: {0} - GetRequestBegin", state.requestId));

                        // The POST path defers writing the body until RequestCallback has the
                        // stream.
                        asyncResult = wreq.BeginGetRequestStream(
                            new AsyncCallback(RequestCallback),
                            state);
                    }
                    else
                    {
                        if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                            TraceLogger.Instance.Get(TraceCategory.CommunicationLogging)
                                .TraceEvent(TraceEventType.Verbose, 14, string.Format("RequestId: {0} - GetResponseBegin", state.requestId));

                        asyncResult = wreq.BeginGetResponse(
                            new AsyncCallback(ResponseCallback),
                            state);
                    }

                    // The timer receives the HttpWebRequest itself rather than State, so it still
                    // targets this request after a retry replaces state.webRequest;
                    // executeOnlyOnce means it fires at most once.
                    ThreadPool.RegisterWaitForSingleObject(asyncResult.AsyncWaitHandle, (new WaitOrTimerCallback(TimeoutCallback)), state.webRequest, state.timeout, true);
                }
                catch (Exception e)
                {
                    // Failures while building or starting the request bypass the retry logic.
                    CleanupNetworkResources(state);

                    GotError(e);
                }
            } // SendImpl

            //---------------------------------------------------------------------

            /// <summary>
            /// Called after the request stream for a POST has been gotten.
            /// </summary>
            /// <param name="ar">The ar.</param>
            private void RequestCallback(IAsyncResult ar)
            {
                State state = (State)ar.AsyncState;

                try
                {
                    if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                        TraceLogger.Instance.Get(TraceCategory.CommunicationLogging)
                            .TraceEvent(TraceEventType.Verbose, 13, string.Format("RequestId: {0} - GetRequestEnd", state.requestId));

                    // Ends the wait started in SendImpl; a timeout abort or a network failure
                    // surfaces here as a WebException.
                    state.requestStream = state.webRequest.EndGetRequestStream(ar);

                    if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                        TraceLogger.Instance.Get(TraceCategory.CommunicationLogging)
                            .TraceEvent(TraceEventType.Verbose, 16, string.Format("RequestId: {0} - WriteRequestBegin", state.requestId));

                    // Writes the prepared body asynchronously; no timeout timer covers this write.
                    state.requestStream.BeginWrite(state.requestData, 0, state.requestData.Length, new AsyncCallback(RequestWrittenCallback), state);
                }
                catch (WebException we)
                {
                    // Only WebExceptions go through the retry logic; any other exception ends the
                    // request.
                    HandleWebException(we, state);
                }
                catch (Exception e)
                {
                    CleanupNetworkResources(state);

                    GotError(e);
                }
            }

            //-----------------------------------------------------------------

            private void RequestWrittenCallback(IAsyncResult ar)
            {
                State state = (State)ar.AsyncState;

                try
                {
                    if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                        TraceLogger.Instance.Get(TraceCategory.CommunicationLogging)
                            .TraceEvent(TraceEventType.Verbose, 17, string.Format("RequestId: {0} - WriteRequestEnd", state.requestId));

                    state.requestStream.EndWrite(ar);

                    if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                        TraceLogger.Instance.Get(TraceCategory.CommunicationLogging)
                            .TraceEvent(TraceEventType.Verbose, 14, string.Format("RequestId: {0} - GetResponseBegin", state.requestId));

                    // The response wait gets its own timeout timer just below.
                    IAsyncResult asyncResult = state.webRequest.BeginGetResponse(
                        new AsyncCallback(ResponseCallback),
                        state);
                    ThreadPool.RegisterWaitForSingleObject(asyncResult.AsyncWaitHandle, (new WaitOrTimerCallback(TimeoutCallback)), state.webRequest, state.timeout, true);
                }
                catch (Exception e)
                {
                    // Errors here, including WebExceptions, go straight to GotError with no retry,
                    // unlike the other callbacks.
                    CleanupNetworkResources(state);

                    GotError(e);
                }
                finally
                {
                    // Closed on both paths, after the response has been requested.
                    if (state.requestStream != null)
                        state.requestStream.Close();
                }
            }

            //-----------------------------------------------------------------

            private void ResponseCallback(IAsyncResult ar)
            {
                State state = (State)ar.AsyncState;

                try
                {
                    if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                        TraceLogger.Instance.Get(TraceCategory.CommunicationLogging)
                            .TraceEvent(TraceEventType.Verbose, 15, string.Format("RequestId: {0} - GetResponseEnd", state.requestId));

                    // A timeout abort or an HTTP error status surfaces here as a WebException.
                    state.webResponse = (HttpWebResponse)state.webRequest.EndGetResponse(ar);
                    // The response and its stream stay open after GotResponse returns; nothing
                    // here cleans them up on success.
                    state.responseStream = state.webResponse.GetResponseStream();

                    // Now that we have the response, send it to the callback                    
                    GotResponse(state.responseStream, state.webResponse.ContentType, state.CommLog);
                }
                catch (WebException we)
                {
                    HandleWebException(we, state);
                }
                catch (Exception e)
                {
                    CleanupNetworkResources(state);

                    GotError(e);
                }
            }

            //-----------------------------------------------------------------

            private void HandleWebException(WebException we, State state)
            {
                try
                {
                    // With the prompt suppressed, the request fails at once and the shared session
                    // state is left untouched.
                    if (state.suppressProxyPrompt)
                    {
                        CleanupNetworkResources(state);
                        GotError(we);
                        return;
                    }

                    // All shared decisions and the SendImpl retries below run while _lock is held,
                    // so concurrent failures are handled one at a time, and errors raised by those
                    // retries are raised inside the lock.
                    lock (_lock)
                    {
                        // Only the first failing thread decides how the failure is handled
                        if (!_aThreadHasFailedThisSession || (!_isProxyIssue && state.isFirstThreadToFail))
                        {
                            // Entered by the session's first failure, or again by that same
                            // request when the last verdict was not a proxy problem, so it gets a
                            // fresh verdict on each repeat failure.
                            state.isFirstThreadToFail = true;
                            _aThreadHasFailedThisSession = true;
                            try
                            {
                                // The helper returns whether to retry and reports through out
                                // parameters whether the cause was the proxy; the URL scheme is
                                // passed in.
                                _doRetry = HttpWebRequestUtilities.HandleException(we, out _isProxyIssue, out _userCanceled, state.MELMEFENRequest.Url().Scheme);
                            }
                            catch (WebException)
                            {
                                // If reaching a verdict itself throws, the session's verdict
                                // becomes no retry.
                                _doRetry = false;
                            }
                        }

                        if (_doRetry && _isProxyIssue)
                        {
                            // On a proxy problem, each request gets a single retry.
                            if (!state.retriedWithNewProxy)
                            {
                                if (state.isFirstThreadToFail)
                                {
                                    // Only the deciding request looks up and publishes a proxy;
                                    // the barrier orders the lookup's writes before the store, so
                                    // rebuilt requests read a complete object.
                                    WebProxy newProxy = HttpWebRequestUtilities.GetCurrentWebProxy(HttpWebRequestUtilities.LanbeLioXmlUri);
                                    Thread.MemoryBarrier();
                                    _webProxy = newProxy;
                                }

                                // Set before SendImpl so a second proxy failure of this request
                                // takes the else branch.
                                state.retriedWithNewProxy = true;
                                CleanupNetworkResources(state);
                                // Reuses the same State, so requestId and the retry flags carry
                                // over into the rebuilt request.
                                SendImpl(state);
                            }
                            else
                            {
                                CleanupNetworkResources(state);
                                GotError(we);
                            }
                        }
                        // the other threads retry once on the first failing thread's decision
                        else if (_doRetry && !_isProxyIssue && (state.isFirstThreadToFail || !state.retriedAfterFailure))
                        {
                            // Other requests retry once on the deciding request's verdict; the
                            // deciding request retries each time it is told to.
                            state.retriedAfterFailure = true;
                            CleanupNetworkResources(state);
                            SendImpl(state);
                        }
                        else
                        {
                            CleanupNetworkResources(state);
                            GotError(we);
                        }
                    }
                }
                catch (Exception e)
                {
                    CleanupNetworkResources(state);

                    GotError(e);
                }
                finally
                {
                    // The error response is closed whichever branch ran.
                    if (we.Response != null)
                        we.Response.Close();
                }
            }

            //-----------------------------------------------------------------

            private void TimeoutCallback(object state, bool timedOut)
            {
                // When the stage completes in time, nothing is done.
                if (timedOut)
                {
                    // The wait state is the HttpWebRequest given at registration; Abort makes the
                    // pending End call throw a WebException, which then goes through
                    // HandleWebException.
                    HttpWebRequest req = state as HttpWebRequest;
                    if (req != null)
                    {
                        req.Abort();
                    }
                }
            }

            //-----------------------------------------------------------------

            private void CleanupNetworkResources(State state)
            {
                // Accepts null and partly built states; it closes the streams and response without
                // aborting the request, then drops all references so SendImpl starts from scratch.
                if (state != null)
                {
                    if (state.requestStream != null)
                        state.requestStream.Close();
                    if (state.responseStream != null)
                        state.responseStream.Close();
                    if (state.webResponse != null)
                        state.webResponse.Close();

                    state.webResponse = null;
                    state.responseStream = null;
                    state.requestStream = null;
                    state.webRequest = null;
                }
            }
            //-----------------------------------------------------------------

            #endregion

            #region Private variables

            private WebProxy _webProxy; // The working proxy, if there is one

            /// <summary>
            /// The deciding request's verdict on whether to retry and whether the proxy is the
            /// cause, shared by every request; written under _lock except in DoneSending.
            /// </summary>
            private bool _doRetry;
            private bool _aThreadHasFailedThisSession;
            private bool _isProxyIssue;
            private bool _userCanceled;
            /// <summary>
            /// Incremented with Interlocked in Send and reset by DoneSending.
            /// </summary>
            private int _requestId;

            #endregion

            /// <summary>
            /// Serializes HandleWebException's decision block across callback threads.
            /// </summary>
            private object _lock = new object();

        } // class AsyncConnectionMgr
}
