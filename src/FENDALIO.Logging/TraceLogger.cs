/*
 * Hands out one cached TraceSource per category, created on first request under a lock on the
 * dictionary. All sources share one switch, which is named "LanbeLio" and defaults to Warning, so
 * ShouldTrace lets callers check the common level before building a message. Each source writes
 * only through a private listener that forwards text to Logger.Default as info.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace FENDALIO.Logging
{
    /// <summary>
    /// Gives a <see cref="TraceSource"/> for each trace category; all of them write to the add-in's log.
    /// </summary>
    public class TraceLogger
    {
        private static readonly TraceLogger _instance = new TraceLogger();
        private readonly Dictionary<TraceCategory, TraceSource> _sources = new Dictionary<TraceCategory, TraceSource>();
        private readonly SourceSwitch _switch = new SourceSwitch("LanbeLio", "Warning");

        public static TraceLogger Instance
        {
            get { return _instance; }
        }

        public bool ShouldTrace(TraceEventType eventType)
        {
            return _switch.ShouldTrace(eventType);
        }

        public TraceSource Get(TraceCategory category)
        {
            lock (_sources)
            {
                TraceSource source;
                if (!_sources.TryGetValue(category, out source))
                {
                    source = new TraceSource(category.ToString()) { Switch = _switch };
                    // Removing the default listeners leaves the logger as the only output of the
                    // source.
                    source.Listeners.Clear();
                    source.Listeners.Add(new LoggerTraceListener());
                    _sources.Add(category, source);
                }
                return source;
            }
        }

        private class LoggerTraceListener : TraceListener
        {
            /// <summary>
            /// Text written without a line end is dropped, so only WriteLine and TraceEvent text
            /// reach the log.
            /// </summary>
            public override void Write(string message)
            {
            }

            public override void WriteLine(string message)
            {
                Logger.Default.Info(message);
            }

            public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
            {
                // Source "Http", eventType Warning, id 3 and message "slow" log as "Http Warning
                // 3: slow".
                Logger.Default.Info(string.Format("{0} {1} {2}: {3}", source, eventType, id, message));
            }
        }
    }
}
