namespace LanbeLio.Client.Native.Constants
{
    /// <summary>
    /// Background mix mode of a device context (SetBkMode).
    /// </summary>
    public enum BackgroundMode
    {
        TRANSPARENT = 1,
        OPAQUE = 2
    }
}
