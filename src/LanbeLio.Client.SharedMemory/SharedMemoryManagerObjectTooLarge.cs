using System;

namespace LanbeLio.Client.SharedMemory
{
    /// <summary>
    /// An object does not fit in a shared-memory block; Size is the block size it needs.
    /// </summary>
    public class SharedMemoryManagerObjectTooLarge : SharedMemoryManagerException
    {
        public SharedMemoryManagerObjectTooLarge(string message, Int64 size)
            : base(message)
        {
            Size = size;
        }

        public Int64 Size { get; private set; }
    }
}
