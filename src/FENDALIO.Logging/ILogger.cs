/*
 * Declares the logging contract: a debug switch, debug and info messages, and error messages built
 * from text, an exception, or both.
 */
using System;

namespace FENDALIO.Logging
{
    /// <summary>
    /// The add-in's log.
    /// </summary>
    public interface ILogger
    {
        bool IsDebugEnabled { get; }

        void Debug(string message);

        void Info(string message);

        void Error(string message);

        void Error(Exception exception);

        void Error(Exception exception, string message);

        void ErrorWithNoDebugMessage(Exception exception);
    }
}
