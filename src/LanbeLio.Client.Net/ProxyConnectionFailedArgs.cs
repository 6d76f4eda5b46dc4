using System;
using System.Threading;

namespace LanbeLio.Client.Net
{
    /// <summary>
    /// Event class implementation for proxy connection failed event
    /// </summary>
    public class ProxyConnectionFailedArgs : EventArgs
    {
        /// <summary>
        /// The count is only ever changed through Interlocked in IncrementRetry.
        /// </summary>
        private int _retry;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="explicitAuthRequested">Whether the call explicitly requested the authentication dialogue</param>
        /// <param name="protocol">The failed protocol("HTTP" or "SSL")</param>
        public ProxyConnectionFailedArgs(bool explicitAuthRequested, string protocol)
        {
            ExplicitAuthRequested = explicitAuthRequested;
            Protocol = protocol;
        }

        /// <summary>
        /// Whether the call explicitly requested the authentication dialogue
        /// </summary>
        public bool ExplicitAuthRequested { get; private set; }

        /// <summary>
        /// The failed protocol("HTTP" or "SSL")
        /// </summary>
        public string Protocol { get; private set; }

        /// <summary>
        /// Whether the user presses cancel
        /// </summary>
        public bool UserCanceled { get; set; }

        /// <summary>
        /// Retry count
        /// </summary>
        public void IncrementRetry()
        {
            // The increment is atomic, so increments from handlers running on different threads
            // are not lost.
            Interlocked.Increment(ref _retry);
        }

        /// <summary>
        /// Retry count
        /// </summary>
        public int Retry
        {
            // This read is not synchronized with IncrementRetry, so an increment on another thread
            // may not be visible yet.
            get
            {
                return _retry;
            }
        }
    }
}
