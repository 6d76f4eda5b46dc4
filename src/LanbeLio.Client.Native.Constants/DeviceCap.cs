namespace LanbeLio.Client.Native.Constants
{
    /// <summary>
    /// Device capabilities that GetDeviceCaps returns.
    /// </summary>
    public enum DeviceCap
    {
        HORZRES = 8,
        VERTRES = 10,
        LOGPIXELSX = 88,
        LOGPIXELSY = 90
    }
}
