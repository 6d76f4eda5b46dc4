using System;
using System.Windows.Forms;

namespace FENDALIO.UIHelper
{
    /// <summary>
    /// Runs code on the add-in's UI thread: the thread that first asks for <see cref="Default"/> (the start does, on Excel's thread).
    /// </summary>
    public class MainUiThreadInvoker
    {
        private static readonly object _lock = new object();
        private static MainUiThreadInvoker _default;
        private readonly Control _control = new Control();

        private MainUiThreadInvoker()
        {
            _control.CreateControl();
        }

        public static MainUiThreadInvoker Default
        {
            get
            {
                lock (_lock)
                {
                    return _default ?? (_default = new MainUiThreadInvoker());
                }
            }
        }

        public bool InvokeRequired
        {
            get { return _control.InvokeRequired; }
        }

        public T Invoke<T>(Func<T> func)
        {
            return InvokeRequired ? (T)_control.Invoke(func) : func();
        }
    }
}
