namespace LanbeLio.Client.Settings
{
    /// <summary>
    /// How to retrieve existing settings
    /// </summary>
    /// 
    public enum PropertyUpgradeMode
    {
        /// <summary>
        /// Members take implicit values 0 and 1, so default(PropertyUpgradeMode) is Upgrade.
        /// </summary>
        Upgrade,
        UseDefaultValue
    }
}
