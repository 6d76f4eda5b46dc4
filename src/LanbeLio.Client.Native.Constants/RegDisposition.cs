namespace LanbeLio.Client.Native.Constants
{
    /// <summary>
    /// Whether RegCreateKeyEx created the key or opened an existing one.
    /// </summary>
    public enum RegDisposition
    {
        REG_CREATED_NEW_KEY = 1,
        REG_OPENED_EXISTING_KEY = 2
    }
}
