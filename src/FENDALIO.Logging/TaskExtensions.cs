using System.Threading.Tasks;

namespace FENDALIO.Logging
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Logs the exceptions of the task when it faults; returns the task itself.
        /// </summary>
        public static Task LogErrors(this Task task)
        {
            task.ContinueWith(t => Logger.Default.Error(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
            return task;
        }
    }
}
