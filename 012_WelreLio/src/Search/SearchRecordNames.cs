// Join: the element types of 012's record twins, declared nowhere under these names.
// The search event args copies (__x_xxx____x_xxx___xx__x/SearchEventArgs.cs, _xxxxx_x__xx_xx_xx_____/ElementByTextEventArgs.cs,
// __xx_xx_xxxx___xxx_x_x__/SearchQueryEventArgs.cs) list the results that the built copy (Search/Services.Setup.cs) lists as
// WelreLio.Search.SearchResult, and so do the access filter copies (_x_xxx_____xx____x__x/ and
// _xxxx_x_xx__xxx_xx__xx_x/ISearchResultAccessControlFilter.cs) that filter those results; the timestamped-item records (Crawling/ItemSnapshot.cs, Search/SearchCacheEntry.cs)
// pair with a time what Search/TimestampedItem.cs holds
// as WelreLio.Storage.StoredItem; so does __x_xxx____x_xxx___xx__x/LBSearchEvent.cs (its search event, named by a namespace declared nowhere).
global using ___x___xxxx_______xx_x = WelreLio.Search.SearchResult;
global using __xxx_xxxxx______xxxx_x_ = WelreLio.Search.SearchResult;
global using _x__x__xx_____xx_xxx____ = WelreLio.Search.SearchResult;
global using AccessScope = WelreLio.Storage.StoredItem;
global using _x__xx_xxx_xxxxxx__xx_ = WelreLio.Storage.StoredItem;
// The results that the client's readable searcher contract (010 Search/ISearcher.cs: its partial-results callbacks and
// DiscussionSearchResponse.Items) lists as NewsItem are these same found results.
