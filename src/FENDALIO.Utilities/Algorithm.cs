using System;
using FENDALIO.Logging;

namespace FENDALIO.Utilities
{
    public static class Algorithm
    {
        /// <summary>
        /// Runs the action; an exception it throws is logged, not passed on.
        /// </summary>
        public static void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Logger.Default.Error(e);
            }
        }
    }
}
