// Types that the event-args classes of this folder carry and that no file of the tree declares.
// Their callers only hand them on, so each is declared with no members.

namespace WelreLio.Client.Model
{
    /// <summary>The item that <see cref="WelreLio.Client.ClientItemEventArgs"/> carries.</summary>
    public class ClientItem
    {
    }
}

namespace WelreLio.Client.Models
{
    /// <summary>The error that <see cref="WelreLio.Client.ApplicationErrorEventArgs"/> carries.</summary>
    public class ApplicationError
    {
    }
}

namespace WelreLio.Client.Output
{
    /// <summary>The message that <see cref="WelreLio.Client.WelreLioOutputEventArgs"/> carries.</summary>
    public class OutputMessage
    {
    }
}

namespace WelreLio.SearchPanel
{
    /// <summary>The chosen entry that <see cref="WelreLio.Client.SearchResultEventArgs"/> carries.</summary>
    public class ResultEntry
    {
    }
}
