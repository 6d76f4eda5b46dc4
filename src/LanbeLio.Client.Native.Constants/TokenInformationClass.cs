namespace LanbeLio.Client.Native.Constants
{
    /// <summary>
    /// The kind of information GetTokenInformation returns (TOKEN_INFORMATION_CLASS).
    /// </summary>
    public enum TokenInformationClass
    {
        TokenUser = 1,
        TokenGroups = 2,
        TokenElevationType = 18,
        TokenElevation = 20
    }
}
