// The hit type that SearchResult and ISearcher hand on in lists; no file of the tree declares it.

namespace WelreLio.Indexing
{
    public class SearchHit
    {
    }
}
