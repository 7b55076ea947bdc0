// Gaps of Search/: types its records carry that no file declares. TimestampedItem.Item holds a
// WelreLio.Storage.StoredItem; SearchRequestedEventArgs.Filters a list of WelreLio.Model.SearchFilter;
// TimedEntry.Key (Services.Query.cs) a WelreLio.Data.ItemKey. Their callers read no member of them.
namespace WelreLio.Storage
{
    public class StoredItem
    {
    }
}

namespace WelreLio.Model
{
    public class SearchFilter
    {
    }
}

namespace WelreLio.Data
{
    public class ItemKey
    {
    }
}
