// Gap: ICoreQueue and ICoreCache hand these records on by name and use no member of them;
// no file declares them.
namespace WelreLio.Core.Model.Records
{
    public class QueueItem
    {
    }

    public class CacheEntry
    {
    }

    public class LinkCacheEntry
    {
    }
}
