// Gap: the channel that the message holders keep one of per kind; no file declares it, and no caller names a member.
namespace WelreLio.Eventing
{
    public class Channel<T>
    {
    }
}
