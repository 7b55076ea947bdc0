// Stand-in for the Windows Search COM library (Microsoft.Search.Interop, Windows only): catalogs keep the
// crawl scope rules they are given; no index is built.
using System.Collections.Generic;

namespace Microsoft.Search.Interop
{
    public interface ISearchManager
    {
        ISearchCatalogManager GetCatalog(string pszCatalog);
    }

    public interface ISearchCatalogManager
    {
        // The crawl scope manager comes back as a COM object: each caller casts it to its own embedded copy of the
        // interface (NoPIA: 006's ISearchCrawlScopeManager carries [TypeIdentifier]).
        dynamic GetCrawlScopeManager();
    }

    public class CSearchManager : ISearchManager
    {
        static readonly Dictionary<string, Catalog> catalogs = new Dictionary<string, Catalog>();

        public ISearchCatalogManager GetCatalog(string pszCatalog)
        {
            lock (catalogs)
            {
                if (!catalogs.TryGetValue(pszCatalog, out var catalog))
                    catalogs[pszCatalog] = catalog = new Catalog();
                return catalog;
            }
        }

        sealed class Catalog : ISearchCatalogManager, ISearchCrawlScopeManager
        {
            readonly List<(string Url, bool Include, uint FollowFlags)> pending = new List<(string, bool, uint)>();
            readonly List<(string Url, bool Include, uint FollowFlags)> saved = new List<(string, bool, uint)>();

            public dynamic GetCrawlScopeManager() => this;

            public void AddDefaultScopeRule(string pszUrl, int fInclude, uint fFollowFlags)
            {
                lock (pending)
                    pending.Add((pszUrl, fInclude != 0, fFollowFlags));
            }

            public void SaveAll()
            {
                lock (pending)
                {
                    saved.AddRange(pending);
                    pending.Clear();
                }
            }
        }
    }
}
