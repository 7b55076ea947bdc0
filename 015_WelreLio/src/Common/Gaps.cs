// Gap: TaskLogging.EnableExceptionLogging(task), called by 118 files of 015 on the background tasks they start and do not
// await (and as task.EnableExceptionLogging() by a few); declared nowhere. The task runs on; if it fails, its exception
// goes to the program's log instead of being lost.
using System.Threading.Tasks;

namespace WelreLio
{
    public static class TaskLogging
    {
        static readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(typeof(TaskLogging));

        public static void EnableExceptionLogging(this Task task)
        {
            task.ContinueWith(t => Logger.Error("Background task failed", t.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
