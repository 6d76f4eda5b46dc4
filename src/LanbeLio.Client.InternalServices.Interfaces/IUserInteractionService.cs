using System;

namespace LanbeLio.Client.InternalServices.Interfaces
{
    /// <summary>
    /// The add-in's user interface.
    /// </summary>
    public interface IUserInteractionService
    {
        /// <summary>
        /// Runs the action on the add-in's UI thread.
        /// </summary>
        void InvokeOnUIThread(Action action);
    }
}
