/*
 * One step of a restore, run against the shared RestoreContext.
 */
namespace WelreLio.Client.ServerDataChangeRestorManager
{
    abstract class RestoreStep
    {
        public abstract void Execute(RestoreContext context);
    }
}
