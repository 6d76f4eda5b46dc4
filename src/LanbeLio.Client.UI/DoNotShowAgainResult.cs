namespace LanbeLio.Client.UI
{
    using System;

    /// <summary>
    /// Used in conjuction with dialogs that have a "Do not show again" checkbox
    /// to tell if the "Do not show again" checkbox was checked.
    /// </summary>
    [Flags]
    public enum DoNotShowAgainResult
    {
        /// <summary>
        /// Powers of two so they combine; Yes | DoNotShowAgain is 5.
        /// </summary>
        Yes = 1,
        No = 2,
        DoNotShowAgain = 4
    }
}
