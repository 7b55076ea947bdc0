/*
 * Keeps up to fifteen page factories in an LRU cache keyed by workspace id and target entry id. On
 * a miss it creates a factory through the dependency resolver and caches it. When the cache evicts
 * one, the eviction handler calls PrepareDispose on it. ReleasePage passes a page to the cache's
 * Release, and CleanupCache empties the cache.
 */
using System;
using WelreLio.Core;
using WelreLio.Pages;
using WelreLio.Sys;

namespace WelreLio.Common
{
    public class PageFactory
    {
        private const int MaxCacheSize = 15;
        private readonly IDependencyResolver _dependencyResolver;

        private readonly LruCache<Tuple<Guid, Guid>, IPageFactory> _pageCache =
            new LruCache<Tuple<Guid, Guid>, IPageFactory>(MaxCacheSize, false);

        public PageFactory(IDependencyResolver dependencyResolver)
        {
            _dependencyResolver = dependencyResolver;
            // The handler casts every evicted item to SpawnPageFactory, so only that type may be
            // cached; GetPageNoCache creates only that type.
            _pageCache.ItemExpired += PageCacheItemExpired;
        }

        public void CleanupCache()
        {
            _pageCache.RemoveAll();
        }

        private void PageCacheItemExpired(object sender, IPageFactory e)
        {
            ((SpawnPageFactory)e).PrepareDispose(false);
        }

        /// <summary>
        /// A null target yields false and a null page, which GetPage returns without caching.
        /// </summary>
        private bool GetPageNoCache(SpawnTarget type, out IPageFactory page)
        {
            if (type != null)
            {
                page = (IPageFactory)_dependencyResolver.Resolve<SpawnPageFactory>();
                ((SpawnPageFactory)page).SetEntry(type, null, false);
                return true;
            }
            page = null;
            return false;
        }

        public IPageFactory GetPage(SpawnTarget entry)
        {
            // The key reads entry.Workspace and entry.TargetEntry.Id, so entry and its TargetEntry
            // must be non-null here, before GetPageNoCache's null check.
            var key = new Tuple<Guid, Guid>(entry.Workspace, entry.TargetEntry.Id);
            var page = _pageCache.Get(key);
            if (page == null)
            {
                if (GetPageNoCache(entry, out page))
                {
                    _pageCache.Add(key, page);
                }
                else
                {
                    return null;
                }
            }
            return page;
        }

        public void ReleasePage(IPageFactory currentPage)
        {
            if (currentPage == null)
            {
                return;
            }
            _pageCache.Release(currentPage);
        }
    }
}
