using System;

namespace LanbeLio.Client.SharedMemory
{
    /// <summary>
    /// A shared-memory operation failed (e.g. its mutex timed out).
    /// </summary>
    public class SharedMemoryManagerException : Exception
    {
        public SharedMemoryManagerException(string message)
            : base(message) { }
    }
}
