using System;

namespace LanbeLio.Client.Settings
{
    /// <summary>
    /// Whether complex setting values are serialized and deserialized in parallel.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConcurrentSerializationAttribute : Attribute
    {
        public ConcurrentSerializationAttribute(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; private set; }
    }
}
