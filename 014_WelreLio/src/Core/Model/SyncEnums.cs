/*
 * Declares scope, sort direction and sync status enums whose members are listed out of numeric
 * order. The explicit numbers, not positions, give each value.
 */
namespace WelreLio.Core.Model
{
    public enum ItemScope
    {
        Remote = 2,
        Shared = 4,
        Local = 1,
    }

    public enum SortDirection
    {
        Descending = 2,
        Ascending = 1,
    }

    /// <summary>
    /// Enum.GetValues yields None, Pending, InProgress, Completed, in value order rather than
    /// declaration order.
    /// </summary>
    public enum SyncStatus
    {
        InProgress = 2,
        Completed = 3,
        Pending = 1,
        None = 0,
    }
}
