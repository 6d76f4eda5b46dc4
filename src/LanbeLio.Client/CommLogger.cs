/*
 * Collects communication transactions in a process-wide queue and writes them to the application
 * logger in batches. A caller asks the shared instance for an entry, which is enqueued at once,
 * fills in its request and response data, then calls Flush, which hands the drain to a thread-pool
 * thread. That thread removes every queued entry, renders each through LogText and logs the joined
 * text in one Info call. Entry creation and flushing both read the comm-log setting on each call,
 * so while it is off nothing is queued or written.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;

using FENDALIO.Logging;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Helper;

namespace LanbeLio.Client
{
    /// <summary>
    /// Manages communication with the comm log. Users should obtain an entry via
    /// Default.GetReferenceToNewLogEntry() and populate it.  Callers must then call
    /// Default.Flush().  Calling Flush() as necessary is the users responsibility to optimize performance.
    /// </summary>
    public sealed class CommLogger
    {
        public readonly string LANBELIO_COMMLOG_APPENDER_NAME = "CommLog";

        private CommLogger()
        {
            _logQueue = new ConcurrentQueue<CommLogEntryImpl>();
        }

        private static CommLogger _default;
        public static CommLogger Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }


        private static object _singletonCtorLock = new object();
        private ConcurrentQueue<CommLogEntryImpl> _logQueue;

        /// <summary>
        /// Double-checked locking: the outer null test skips the lock after the first call, and the
        /// inner test stops two threads that both saw null from each building an instance.
        /// </summary>
        private static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_singletonCtorLock)
                {
                    if (_default == null)
                    {
                        CommLogger newLogger = new CommLogger();
                        // The barrier keeps the constructor's writes, including the queue, from
                        // being reordered after publication, so a thread that skips the lock never
                        // sees an instance without its queue.
                        Thread.MemoryBarrier();
                        _default = newLogger;
                    }
                }
            }
        }

        public bool IsCommLoggingOn
        {
            get { return RegistryOfficeSettings.Default.CommLog; }
        }

        /// <summary>
        /// The entry is queued before the caller populates it, so fill it in before calling Flush;
        /// the background drain takes whatever is queued at that moment, including other threads'
        /// entries. When comm logging is off this returns null, so callers must check for null.
        /// </summary>
        public CommLogEntry GetReferenceToNewLogEntry()
        {
            if (IsCommLoggingOn)
            {
                CommLogEntryImpl newEntry = new CommLogEntryImpl();
                _logQueue.Enqueue(newEntry);
                return newEntry;
            }
            return null;
        }

        /// <summary>
        /// Flushes unit of work of comm logs to comm.log.  If CommLogging is off == noop.
        /// </summary>
        public void Flush()
        {
            // If the setting is turned off after entries were queued, this does nothing and those
            // entries stay queued until a later Flush made with logging on.
            if (IsCommLoggingOn)
            {
                ThreadPool.QueueUserWorkItem(FlushImpl);
            }
        }        

        private void FlushImpl(Object state)
        {
            bool loggedAnything = false;
            FENDALIO.Logging.ILogger logger = FENDALIO.Logging.Logger.Default;
            StringBuilder sb = new StringBuilder();
            CommLogEntryImpl entryToLog;
            // TryDequeue hands each entry to exactly one drainer, so overlapping flushes split the
            // queue rather than logging an entry twice; entries added while the loop runs are
            // picked up by it.
            while (_logQueue.TryDequeue(out entryToLog))
            {
                loggedAnything = true;
                sb.Append(entryToLog.LogText());
            }
            if (loggedAnything)
            {
                logger.Info(sb.ToString());
            }
        }

        public abstract class CommLogEntry
        {
            public abstract void SetRequestData(DateTime time, string url, string request, Uri proxy);

            public abstract void SetResponseData(DateTime time, string response);

            public abstract string LogText();
        }

        private sealed class CommLogEntryImpl : CommLogEntry
        {
            /// <summary>
            /// Formatting the enum with "d" yields its numeric value as text, which IsLoginUrl
            /// matches against the start of a URL path segment.
            /// </summary>
            private static readonly string _logonLinkId = ExcelLinkId.linkMELMEFENLogin.ToString("d");

            private DateTime _requestTime;
            private DateTime _responseTime;
            private string _url;
            private string _request;
            private string _response;
            private Uri _proxy;

            public override void SetRequestData(DateTime time, string url, string request, Uri proxy)
            {
                _requestTime = time;
                // A missing URL is logged as this text, and because it is not an absolute URI,
                // IsLoginUrl returns false for it.
                _url = url ?? "Null URL";
                _request = request;
                _proxy = proxy;
            }

            public override void SetResponseData(DateTime time, string response)
            {
                _responseTime = time;
                _response = response;
            }

            public override string LogText()
            {
                StringBuilder result = new StringBuilder("<Transaction ");
                result.AppendFormat(" version=\"{0}\">{1}", RegistryOfficeSettings.Default.Version.ToString(), Environment.NewLine);

                result.AppendFormat("<Url>{0}</Url>{1}", _url, Environment.NewLine);

                result.AppendFormat("<Proxy>{0}</Proxy>{1}", _proxy, Environment.NewLine);


                // The request timestamp is written even if SetRequestData was never called,
                // showing the default DateTime value; only requests to the login URL pass through
                // masking.
                result.AppendFormat("<RequestString date=\"{0}\" time=\"{1}\">{2}</RequestString>{3}",
                                _requestTime.ToShortDateString(),
                                _requestTime.ToLongTimeString(),
                                IsLoginUrl() ? GetMaskedRequestForLog(_request) : _request,
                                Environment.NewLine);




                if (_response == null)
                {
                    result.AppendFormat("<ResponseString />{0}", Environment.NewLine);
                }
                else
                {
                    result.AppendFormat("<ResponseString date=\"{0}\" time=\"{1}\">{2}</ResponseString>{3}",
                                    _responseTime.ToShortDateString(),
                                    _responseTime.ToLongTimeString(),
                                    _response,
                                    Environment.NewLine);
                }
                result.AppendLine("</Transaction>");

                return result.ToString();
            }

            /// <summary>
            /// Mask password in the request string in log file
            /// </summary>
            /// <param name="request"></param>
            /// <returns></returns>
            private string GetMaskedRequestForLog(string request)
            {

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                StringBuilder sb = new StringBuilder();
                // The request is streamed node by node from reader to writer, with XmlResolver set
                // to null so external resources are not resolved. Malformed XML makes the reader
                // throw, and nothing here catches it.
                using (StringReader stringReader = new StringReader(request))
                using (StringWriter sWriter = new StringWriter(sb))
                using (XmlReader reader = new XmlTextReader(stringReader) { XmlResolver = null })
                using (XmlWriter writer = new XmlTextWriter(sWriter))
                {
                    while (reader.Read())
                    {
                        // For example, <Item name="Password" value="x"/> is written out as an Item
                        // with name="Password" value="####".
                        if (reader.IsStartElement("Item") && reader.GetAttribute("name") == "Password")
                        {
                            writer.WriteStartElement("Item");
                            writer.WriteAttributeString("name", "Password");
                            writer.WriteAttributeString("value", "####");
                            writer.WriteEndElement();
                        }
                        else
                        {
                            XMLHelper.WriteShallowNode(reader, writer);
                        }
                    }
                    sWriter.Flush();
                }

                return sb.ToString();

            }

            /// <summary>
            /// Determine whether the URL for the logged transaction was the login URL
            /// </summary>
            /// <returns></returns>
            private bool IsLoginUrl()
            {
                Uri requestUri;
                // Segments keeps the trailing slashes, so a path of /a/b/123x gives "/", "a/",
                // "b/", "123x"; four segments are needed before index 3 can be read, and relative
                // or unparseable URLs are rejected.
                if (!Uri.TryCreate(_url, UriKind.Absolute, out requestUri) || requestUri.Segments.Length <= 3)
                {
                    return false;
                }

                if (requestUri.Segments[3].StartsWith(_logonLinkId))
                {
                    return true;
                }

                return false;
            }
        }
    }
}
