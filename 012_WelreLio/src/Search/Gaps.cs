// Gaps of Search/: types its records carry that no file declares. TimestampedItem.Item holds a
// WelreLio.Storage.StoredItem; ThoughtHistoryEntry.History a WelreLio.ThoughtHistory.ThoughtHistoryLogicModel.
// SearchRequestedEventArgs.Filters a list of WelreLio.Model.SearchFilter; SearchCompletedEventArgs.Results a list of
// WelreLio.SearchResults.SearchResultItem; TimedEntry.Key
// (Services.Query.cs) a WelreLio.Data.ItemKey. Their callers read no member of them.
namespace WelreLio.Storage
{
    public class StoredItem
    {
    }
}

namespace WelreLio.ThoughtHistory
{
    public class ThoughtHistoryLogicModel
    {
    }
}

namespace WelreLio.Model
{
    public class SearchFilter
    {
    }
}

namespace WelreLio.SearchResults
{
    public class SearchResultItem
    {
    }
}

namespace WelreLio.Data
{
    public class ItemKey
    {
    }
}
