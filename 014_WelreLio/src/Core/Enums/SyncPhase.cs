/*
 * Sync phases in implicit order, None at 0 through Finished at 5.
 */
namespace WelreLio.Core.Enums
{
    public enum SyncPhase
    {
        None,
        Starting,
        Uploading,
        Downloading,
        Finishing,
        Finished
    }
}
