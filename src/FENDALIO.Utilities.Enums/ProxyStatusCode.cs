namespace FENDALIO.Utilities.Enums
{
    /// <summary>
    /// How the add-in reaches the server through a proxy.
    /// </summary>
    public enum ProxyStatusCode
    {
        noProxy = 0,
        useIEProxy = 1,
        CredentialUpdatesRequired = 2,
        CredentialUpdatesExceeded = 3
    }
}
