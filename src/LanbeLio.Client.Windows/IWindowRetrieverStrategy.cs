namespace LanbeLio.Client.Windows
{
    /// <summary>
    /// Summary description for IWindowRetrieverStrategy.
    /// </summary>
    public interface IWindowRetrieverStrategy
    {
        /// <summary>
        /// The false default applies only to calls made through this interface type.
        /// </summary>
        nint GetWindow(string className, string captionName,
            nint parent, bool throwOnNotFound = false);
    }
}
