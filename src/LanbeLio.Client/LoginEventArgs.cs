/*
 * Carries whether first-login settings should be requested after a successful login.
 */
using System;
namespace LanbeLio.Client
{
    public class LoginEventArgs : EventArgs
    {
        public bool RequestFirstLoginSettingsOnSuccess { get; set; }
    }
}
