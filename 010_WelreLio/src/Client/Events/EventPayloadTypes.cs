// Types that the event-args classes of this folder carry and that no file of the tree declares.
// Their callers only hand them on, so each is declared with no members.

namespace WelreLio.Client.Events
{
    /// <summary>The kind of change that <see cref="ItemChangedEventArgs"/> reports.</summary>
    public enum ItemChangeKind
    {
    }

    /// <summary>The kind of data that <see cref="DataChangedEventArgs"/> reports on.</summary>
    public enum DataType
    {
    }

    /// <summary>The operation that <see cref="DataChangedEventArgs"/> reports.</summary>
    public enum OperationType
    {
    }
}

namespace WelreLio.Client.Model
{
    /// <summary>The item state that <see cref="WelreLio.Client.Events.ItemChangedEventArgs"/> carries.</summary>
    public enum ItemState
    {
    }
}
