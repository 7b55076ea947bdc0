using System;
using Ixlerio.Collections;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioLruCacheTests
    {
        private sealed class Entry : IDisposable
        {
            public bool Disposed;

            public void Dispose()
            {
                Disposed = true;
            }
        }

        // Every `threshold` writes the cache turns one page; an entry neither written nor read during the last
        // size - 1 pages is dropped and disposed, while one read in between stays.
        [Fact]
        public void Set_DropsAndDisposesEntriesNotUsedForAFullTurn()
        {
            var cache = new LruCache<string, Entry>(2, 3);
            var read = new Entry();
            var unused = new Entry();
            cache.Set("read", read);
            cache.Set("unused", unused);
            cache.Set("c", new Entry());
            Assert.Same(read, cache.Get("read"));

            cache.Set("d", new Entry());

            Assert.False(cache.TryGetValue("unused", out _));
            Assert.True(unused.Disposed);
            Assert.True(cache.TryGetValue("read", out var kept));
            Assert.False(kept.Disposed);
        }
    }
}
