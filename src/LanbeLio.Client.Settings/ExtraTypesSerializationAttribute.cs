using System;

namespace LanbeLio.Client.Settings
{
    /// <summary>
    /// Whether complex setting values are serialized with the extra types that the settings class gives for them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ExtraTypesSerializationAttribute : Attribute
    {
        public ExtraTypesSerializationAttribute(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; private set; }
    }
}
