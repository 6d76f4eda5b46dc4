using System;

namespace LanbeLio.Client.InternalServices.Interfaces
{
    /// <summary>
    /// The user's login to the server.
    /// </summary>
    public interface IAuthenticationService
    {
        bool HasLoggedIn { get; }

        bool EnsureLogin();

        event EventHandler LoginSuccessful;
    }
}
