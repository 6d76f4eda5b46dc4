/*
 * Wraps an Action as an object-returning function so it can go through MainUiThreadInvoker's
 * generic Invoke on the add-in's UI thread.
 */
using System;
using FENDALIO.UIHelper;
using LanbeLio.Client.InternalServices.Interfaces;

namespace LanbeLio.OfficeFormula.UI
{
    /// <summary>
    /// Runs work on the add-in's UI thread.
    /// </summary>
    public class UserInteractionService : IUserInteractionService
    {
        private readonly MainUiThreadInvoker _invoker = MainUiThreadInvoker.Default;

        public void InvokeOnUIThread(Action action)
        {
            _invoker.Invoke<object>(() =>
            {
                action();
                // The null is only a placeholder result that the caller discards.
                return null;
            });
        }
    }
}
