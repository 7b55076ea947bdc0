// Gap: the access check of the searcher's paged search (Search/Indexing: LuceneSearcher.3.cs hands each batch of
// index records to the registered filter, 015 DesktopServiceRegistrar.cs binds WelreLio.ISearchResultAccessControlFilter to
// this class). Its rule is BrainAccessSearchFilter.FilterResults (015 SearchFilters/BrainAccessSearchFilter.cs, out: about
// fifteen of its names stand nowhere), read on the records and on the built brain access entries: a brain that already
// has its full count of hits is skipped; a record passes while the user holds read, write or owner access to its brain
// (Owner, ReadWrite, ReadOnly there); a restricted access (its parent check answers false) or none drops it; each hit
// that passes counts for its brain, up to the page's count. The user's access to a brain is the client's access entry
// (010 Client/BrainAccessEntryProvider.cs, as the same registration binds it); the filter's brain token and the opening of
// the brain to read the hit's name stand in no built class, so a hit keeps what the index record holds.
using System;
using System.Collections.Generic;
using System.Threading;
using WelreLio.Core.Model;
using IndexRecord = WelreLio._xxxxxx__x_xxxxx__xxx__.IndexRecord;
using ItemKind = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ClientSearchableEntityKind;
using SearchableEntityType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType;

namespace WelreLio.Search
{
    public partial class SearchResultAccessControlFilter
    {
        readonly WelreLio.Client.IBrainAccessEntryProvider _accessEntries;

        public SearchResultAccessControlFilter(WelreLio.Client.IBrainAccessEntryProvider accessEntries)
        {
            _accessEntries = accessEntries;
        }

        public List<SearchHitRecord> _xx_x_xxxx__x_x_xxxx_xxx(Guid userId, List<IndexRecord> records, ref Dictionary<Guid, int> resultCountPerBrain,
            int maxResults, CancellationTokenSource cancellation, bool? includeForgotten = null)
        {
            var accessTypes = new Dictionary<Guid, AccessType>();
            foreach (var record in records)
            {
                if (cancellation != null && cancellation.IsCancellationRequested)
                    break;
                var brainId = record.BrainId;
                if (accessTypes.ContainsKey(brainId) || AtLimit(resultCountPerBrain, brainId))
                    continue;
                var entry = _accessEntries?.GetBrainAccessEntry(userId, brainId, new List<Guid>());
                if (entry != null)
                    accessTypes[brainId] = entry.AccessType;
            }

            var filtered = new List<SearchHitRecord>();
            var count = 0;
            foreach (var record in records)
            {
                if (count == maxResults)
                    break;
                if (cancellation != null && cancellation.IsCancellationRequested)
                    break;
                var brainId = record.BrainId;
                if (AtLimit(resultCountPerBrain, brainId))
                    continue;
                accessTypes.TryGetValue(brainId, out var accessType);
                if (accessType != AccessType.Owner && accessType != AccessType.Write && accessType != AccessType.Read)
                    continue;

                filtered.Add(ToHit(record));
                count++;
                resultCountPerBrain[brainId] = resultCountPerBrain.TryGetValue(brainId, out var hits) ? hits + 1 : 1;
            }
            return filtered;
        }

        static bool AtLimit(Dictionary<Guid, int> resultCountPerBrain, Guid brainId) =>
            resultCountPerBrain.TryGetValue(brainId, out var hits) && hits >= WelreLio.Search.Indexing.LuceneSearcher.SearchLimits.____x__x_______xx_xx_x;

        // An attachment hit is its attachment, owned by its item; any other hit is its item.
        static SearchHitRecord ToHit(IndexRecord record)
        {
            var kind = record.Kind;
            var isAttachment = kind == ItemKind.Thing;
            return new SearchHitRecord
            {
                Id = isAttachment ? record.AttachmentId : record.ItemId,
                OwnerId = isAttachment ? record.ItemId : Guid.Empty,
                EntityType = kind switch
                {
                    ItemKind.Thought => SearchableEntityType.Thought,
                    ItemKind.Link => SearchableEntityType.Link,
                    ItemKind.Thing => SearchableEntityType.Attachment,
                    _ => SearchableEntityType.CalendarEvent,
                },
                Kind = isAttachment ? WelreLio.Search.Model.SearchResultKind.Attachment : WelreLio.Search.Model.SearchResultKind.Entity,
            };
        }
    }
}
