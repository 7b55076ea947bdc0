// Types that the event-args classes of this folder carry and that no file of the tree declares.
// Their callers only hand them on, so each is declared with no members.

namespace WelreLio.Client.Events
{
    /// <summary>The kind of change that <see cref="ItemChangedEventArgs"/> reports.</summary>
    public enum ItemChangeKind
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
