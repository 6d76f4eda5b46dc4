namespace LanbeLio.Client.Settings
{
    /// <summary>
    /// Raised before a setting changes; setting <see cref="Cancel"/> keeps the old value.
    /// </summary>
    public class PropertyChangingEventArgs : System.ComponentModel.PropertyChangingEventArgs
    {
        public PropertyChangingEventArgs(string propertyName)
            : base(propertyName)
        {
        }

        public bool Cancel { get; set; }
    }
}
