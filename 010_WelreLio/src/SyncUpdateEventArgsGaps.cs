// Gaps of SyncUpdateEventArgs.cs (declared nowhere in the tree): the kind of a sync update and the change
// kinds of an item, which the event arguments carry. No caller names a value.
namespace WelreLio.Model
{
    public enum SyncUpdateKind
    {
    }

    public static class ItemChange
    {
        public enum ChangeKind
        {
        }
    }
}
