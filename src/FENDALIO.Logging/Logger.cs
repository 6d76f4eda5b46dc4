/*
 * Appends timestamped, level-tagged lines to a log file, and Logger.Default writes LanbeLio.log
 * under the office app-data folder. Every public method funnels into Write, which formats one line
 * and appends it under a per-instance lock, so concurrent calls on one Logger do not interleave.
 * DEBUG lines are written only while the trace logger accepts verbose events.
 */
using System;
using System.Globalization;
using System.IO;
using LanbeLio.Client;

namespace FENDALIO.Logging
{
    /// <summary>
    /// Writes the add-in's log to a file in the add-in's data folder.
    /// </summary>
    public class Logger : ILogger
    {
        private static readonly Logger _default = new Logger(Path.Combine(Constants.OFFICE_APPDATA_DIR, "LanbeLio.log"));
        private readonly object _lock = new object();

        public Logger(string logFilePath)
        {
            LogFilePath = logFilePath;
        }

        public static Logger Default
        {
            get { return _default; }
        }

        public string LogFilePath { get; private set; }

        public bool IsDebugEnabled
        {
            // Debug output follows the trace logger's verbose level, so changing the trace level
            // turns DEBUG lines on or off without a separate setting.
            get { return TraceLogger.Instance.ShouldTrace(System.Diagnostics.TraceEventType.Verbose); }
        }

        public void Debug(string message)
        {
            if (IsDebugEnabled)
            {
                Write("DEBUG", message);
            }
        }

        public void Info(string message)
        {
            Write("INFO", message);
        }

        public void Error(string message)
        {
            Write("ERROR", message);
        }

        public void Error(Exception exception)
        {
            Write("ERROR", exception.ToString());
        }

        public void Error(Exception exception, string message)
        {
            Write("ERROR", message + Environment.NewLine + exception);
        }

        public void ErrorWithNoDebugMessage(Exception exception)
        {
            // Writes only the exception's type name and message, with no stack trace or inner
            // exceptions, unlike Error(Exception).
            Write("ERROR", exception.GetType().FullName + ": " + exception.Message);
        }

        private void Write(string level, string message)
        {
            // The line is built before the lock is taken, so formatting is not serialized; it uses
            // local time with milliseconds, then "[LEVEL]", the message and a newline.
            string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, level, message, Environment.NewLine);
            // The lock belongs to this instance, so two Logger objects on the same path are not
            // serialized against each other.
            lock (_lock)
            {
                // Runs on every write, so logging continues if the folder is deleted while
                // running; CreateDirectory does nothing when the folder exists.
                Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                // others may read the log while it is written
                using (var writer = new StreamWriter(new FileStream(LogFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)))
                {
                    writer.Write(line);
                }
            }
        }
    }
}
