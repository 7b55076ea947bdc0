/*
 * Queue states 0 to 3 with implicit values; Pending is the default.
 */
namespace WelreLio.Core.Enums
{
    public enum QueueState
    {
        Pending,
        Processing,
        Succeeded,
        Failed
    }
}
