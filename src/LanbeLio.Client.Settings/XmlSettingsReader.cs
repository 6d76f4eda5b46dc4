namespace LanbeLio.Client.Settings
{
    using System;

    /// <summary>
    /// Mode for the Update function
    /// </summary>
    [Flags]
    public enum XmlSettingsReaderUpdateMode
    {
        /// <summary>
        /// NoUpdate is 0x01, not zero, so a default-initialised value matches no named member.
        /// </summary>
        NoUpdate = 0x01,
        QuickKeysUpdateNamespacesFromOldVersion14 = 0x02,
        QuickKeysUpdateNamespacesFromOldVersion15 = 0x04
    }
}
