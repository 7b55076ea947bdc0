/*
 * Declares a Guid-keyed cache with three put/get pairs: CacheEntry records, LinkCacheEntry
 * records, and lists of related Guids stored under an id.
 */
using System;
using System.Collections.Generic;
using WelreLio;
using WelreLio.Core.Services;

namespace WelreLio.Core.Services {
    public interface ICoreCache {
        void PutEntry(WelreLio.Core.Model.Records.CacheEntry entry);
        WelreLio.Core.Model.Records.CacheEntry GetEntry(System.Guid id);
        void PutLinkEntry(WelreLio.Core.Model.Records.LinkCacheEntry entry);
        WelreLio.Core.Model.Records.LinkCacheEntry GetLinkEntry(System.Guid id);
        void PutRelated(System.Guid id, List<System.Guid> relatedIds);
        List<System.Guid> GetRelated(System.Guid id);
    }
}
