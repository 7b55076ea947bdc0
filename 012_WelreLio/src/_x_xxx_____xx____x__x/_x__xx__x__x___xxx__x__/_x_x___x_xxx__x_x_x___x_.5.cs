/*
 * Keeps a search index in step with a brain's attachments, thoughts and topics. The batch method
 * keeps only the items for which __xx_x_xxx_xx__x_x__xx returns false when given the item's id and
 * modification ticks. It then records the brain's id in a shared collection, so an overlapping
 * call for the same brain logs and returns. Each kept item has its old entry removed by id, is
 * indexed again, and bumps a shared counter. Removed ids are handled last. _x__xxx_xx____xx__x_x_x
 * runs once if anything was added, and then an awaited call receives the brain id. The
 * single-thought method uses the same remove-then-add step, gated by a flag and an indexing-mode
 * setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using WelreLio.__xxx_x_xxxx_____x_xxx_;
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
namespace WelreLio._x_xxx_____xx____x__x._x__xx__x__x___xxx__x__
{
    public partial class _x_x___x_xxx__x_x_x___x_ : ISearcher, IDisposable
    {
        /// <summary>
        /// Each state has an explicit integer value, so reordering the members does not change
        /// their numbers.
        /// </summary>
        private enum IndexingState : int
        {
            None = 0,
            Queued = 1,
            InProgress = 2,
            Completed = 3,
            Failed = 4
        }

        /// <summary>
        /// Reindexes only the items that pass the change check and drops the removed ids, allowing
        /// one run per brain at a time.
        /// </summary>
        public async Task ReindexChangedItemsAsync(List<IAttachmentSource> attachments, List<_____xx_xx_xxx___xx_x> thoughts, List<_xx_xx_x__x___xx____x_> topics, List<Guid> removedIds, _x_xx___xxxx__xx__xxxx_ brain)
        {
            // The check gets both the id and the modification time in ticks, so together they
            // decide whether an item is kept. Thoughts and topics are cast to reach the same two
            // members.
            List<IAttachmentSource> changedAttachments = attachments.Where(attachment => !__xx_x_xxx_xx__x_x__xx(attachment.Id, attachment.ModificationDateTime.Ticks)).ToList();
            List<_____xx_xx_xxx___xx_x> changedThoughts = thoughts.Where(thought => !__xx_x_xxx_xx__x_x__xx(((_xx_xxx__xxx_xx___xxxx_)thought).Id, ((_x_xxx___xxxx_xx__xx_xxx)thought).ModificationDateTime.Ticks)).ToList();
            List<_xx_xx_x__x___xx____x_> changedTopics = topics.Where(topic => !__xx_x_xxx_xx__x_x__xx(((_xx_xxx__xxx_xx___xxxx_)topic).Id, ((_x_xxx___xxxx_xx__xx_xxx)topic).ModificationDateTime.Ticks)).ToList();
            // When there is no work, the method returns before the brain id is recorded, so
            // nothing is logged, added or awaited.
            if (changedAttachments.Count == 0 && changedThoughts.Count == 0 && changedTopics.Count == 0 && removedIds.Count == 0)
            {
                return;
            }

            // The brain id is already in the collection this method adds to below, so this call
            // logs and returns without changing the index.
            if (_xxx_x_xx_xxx__xxx_x_xx.Contains(brain.__x_xx__x_x_xxxxxxx_xxx_))
            {
                __xx__xx____xxxx__xx_xxx._xxxx_xx_x_x__x_x(__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(
                    ____x__x___x_x_xxx_xxxxx("âÜÎá½¿²¼\u0090\u0082\u009C\u009E!gzbyE_W]`\" !5\u0017\u0003\u0014\u000B_ïã´ùÐÈÙÙ\u0084å", "ò\u001D«ðÔ\u009Fë"),
                    $"{brain.__x_xx__x_x_xxxxxxx_xxx_}",
                    ____x__x___x_x_xxx_xxxxx("î·¹\u0080\u008B\u0084\u008Be'ga<JY\u0011YS4(5?\u001BI\u0012\u0012\u0017ëë³óÏÌÊÎØ\u00A0å", "\u008F·Ý\u0084½Õí;"))));
                return;
            }

            // The id is recorded before any indexing starts, so a concurrent or reentrant call for
            // the same brain is stopped by the check above.
            _xxx_x_xx_xxx__xxx_x_xx._xxx_xxxx_x_x__xx__xx(brain.__x_xx__x_x_xxxxxxx_xxx_);
            var hasChanges = false;
            foreach (IAttachmentSource attachment in changedAttachments)
            {
                var indexedParts = 0;
                var skippedParts = 0;
                IEnumerable<Guid> linkedIds = null;
                // Only thought-typed attachments collect linked ids; all other attachments pass
                // null.
                if (attachment._xxxxx_xxxxx_____xxxxxx == _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.Thought)
                {
                    ___x__xx______x______x._xx_xx__x_xxxx_x_x_x_ thoughtData = null;
                    // A failed lookup is logged and leaves thoughtData null. linkedIds is then
                    // null, and the attachment is still indexed.
                    try
                    {
                        thoughtData = brain._x___x_____xx__x____x_xx(attachment.Id, false, false).Data;
                    }
                    catch (Exception exception)
                    {
                        __xx__xx____xxxx__xx_xxx.__xx_xxx_x_xxxxx__xxxx(__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(exception.Message));
                    }

                    linkedIds = thoughtData?.___x_x___x_xxx___xxxxx_x.Select(item => ((_xx_xxx__xxx_xx___xxxx_)item).Id);
                }

                // Both counters are passed by ref and filled by the call, and indexedParts is
                // logged afterwards. skippedParts is not read after the call.
                ___xxx_x_x__x_x__x_x_xx_(brain, attachment, linkedIds, ref indexedParts, ref skippedParts, true, null);
                // The shared count goes up once per attachment, however many parts were indexed.
                _x___x___xxxxx_xx_xxx_x++;
                hasChanges = true;
                __xx__xx____xxxx__xx_xxx.__x__x__xx_xx_xx___xx__(__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(
                    ____x__x___x_x_xxx_xxxxx("Add to index attachment ", "¿{z\u0080\u008A"),
                    $"{brain.__x_xx__x_x_xxxxxxx_xxx_}",
                    ____x__x___x_x_xxx_xxxxx("ª«×÷ÔÎÚÌ\u009Cª®ëø", "á\u001E\u0098ëâ ±("),
                    $"{attachment.Id}",
                    ____x__x___x_x_xxx_xxxxx("Å\u0088ÆÜý\\ovm#!68<8:3!\u008D", "\u00ADbhD\u00021"),
                    attachment.Name,
                    ____x__x___x_x_xxx_xxxxx("¡ÿããâÆ\u007F, ,1186J\b", "#Ö]~àËjò[+"),
                    $"{indexedParts}",
                    ____x__x___x_x_xxx_xxxxx("\u0093øäâä«ó", "ÀõÖÂĤù"))));
            }

            foreach (_____xx_xx_xxx___xx_x thought in changedThoughts)
            {
                IAttachmentSource source = null;
                // A source type other than Link or Thought skips the thought entirely: there is no
                // removal, no counter change and no log.
                switch (thought.SourceType)
                {
                    case _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.Link:
                        source = brain._xx___x__xxxx____xxxx_(thought.SourceId, true).Link;
                        break;
                    case _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.Thought:
                        source = brain._x_x_xxx_xxxx__xxxxxx__(thought.SourceId).Thought;
                        break;
                    default:
                        continue;
                }

                // The access-control type falls back to 1 when the source is null or is not a
                // _xx__x_x_x_x___xx__.
                var acType = (source as _xx__x_x_x_x___xx__)?.ACType ?? 1;
                // The existing entry is removed by id first, then the thought is added again with
                // its current data.
                ______x_x_x___xxx_____(((_xx_xxx__xxx_xx___xxxx_)thought).Id);
                // A missing source or a null property becomes an empty string here, while the
                // topic path passes null through.
                __x_x_x_____xx_x_x_x__xx(thought, brain, source?.__xxx_xxxx_x_xxx___x__x_ ?? "", acType, _x_____x___xx_x_x_______);
                _x___x___xxxxx_xx_xxx_x++;
                hasChanges = true;
                __xx__xx____xxxx__xx_xxx.__x__x__xx_xx_xx___xx__(__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(
                    ____x__x___x_x_xxx_xxxxx("ÉéêðäêÄÅÝØ´¤\u00A0¢¡\u0081\u0095\u0094\u0095c\u007F4nRMQC[!l2.\u0015\t\u000C\u001E\u0010áåæ¹ÔÏÏÁ\u009C´«¢ø°\u0093\u0099Ô\u0094e*uykC\r]Ub+\"67\u000BL", "\u00A0Ó¸SÂ\u009A\u0086!î"),
                    $"{brain.__x_xx__x_x_xxxxxxx_xxx_}",
                    ____x__x___x_x_xxx_xxxxx("CIdyC?", "\u000F>À=`d"),
                    $"{((_xx_xxx__xxx_xx___xxxx_)thought).Id}",
                    ____x__x___x_x_xxx_xxxxx("óâÜÜÏ#ª", "¯#}z§Iê"),
                    thought.Name,
                    ____x__x___x_x_xxx_xxxxx("Á", "ìðÛ³÷%¹"))));
            }

            foreach (_xx_xx_x__x___xx____x_ topic in changedTopics)
            {
                IAttachmentSource topicSource = null;
                // A topic without a SourceId keeps a null source, so acType becomes 0 and null is
                // passed to the add call.
                if (topic.SourceId.HasValue)
                {
                    topicSource = topic.SourceType switch
                    {
                        _xx_xx_x__x___xx____x_.__xx_xx___x_xx__x__x_x.Link => brain._xx___x__xxxx____xxxx_(topic.SourceId.Value, true).Link,
                        _xx_xx_x__x___xx____x_.__xx_xx___x_xx__x__x_x.Thought => brain._x_x_xxx_xxxx__xxxxxx__(topic.SourceId.Value).Thought,
                        _ => null
                    };
                }

                // The default here is 0, not the 1 used for thoughts and attachments' thought
                // sources.
                var acType = (topicSource as _xx__x_x_x_x___xx__)?.ACType ?? 0;
                ______x_x_x___xxx_____(((_xx_xxx__xxx_xx___xxxx_)topic).Id);
                ____xx_xx_x__xxx___x__xx(topic, brain._xx__x_xx______x_x_x_.___xx_x_x_xx_xx__x__, topicSource?.__xxx_xxxx_x_xxx___x__x_, acType);
                _x___x___xxxxx_xx_xxx_x++;
                hasChanges = true;
                __xx__xx____xxxx__xx_xxx.__x__x__xx_xx_xx___xx__(__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(
                    ____x__x___x_x_xxx_xxxxx("ÈæëóåíÅÆÜ§µ§¡¥\u00A0\u0082\u0094\u009Bkb|5iSNPLZ\"m1-\u0007\u0007\u0004W\nííçºÖÉÜ\u0096Ò±¿ò¶\u0086Ç\u008A\u0094\u0088a+{w\0E\\TU-j", "\u008Bå²]ã^\u0082;{"),
                    $"{brain.__x_xx__x_x_xxxxxxx_xxx_}",
                    ____x__x___x_x_xxx_xxxxx("=:d^JXId\"6c@", "\u0001s¿³ÔÑ"),
                    $"{((_xx_xxx__xxx_xx___xxxx_)topic).Id}",
                    ____x__x___x_x_xxx_xxxxx("Ñ¿»¶¶³×Û", "81Y\u0002m\u001D"),
                    topic.NameForSearch,
                    ____x__x___x_x_xxx_xxxxx("\u008D\u0098", "¹¥º¼§\u009F\u0007"))));
            }

            // Removals neither set hasChanges nor bump the counter. A call with only removed ids
            // therefore skips _x__xxx_xx____xx__x_x_x but still reaches the awaited call.
            foreach (Guid removedId in removedIds)
            {
                ______x_x_x___xxx_____(removedId);
                __xx__xx____xxxx__xx_xxx.__x__x__xx_xx_xx___xx__(__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(
                    ____x__x___x_x_xxx_xxxxx(".\0\u0011\u0019ûÃÿìúÁßÝÏ»\u008A¸²½\u008E\u0089\u0081Úpl}xh@H\u0013^$$*\"8\0K\u0017\u0017ôîúì¼×ÂÐÌ\u009F±¬§û\u008D\u009C\u0084×\u0091`-pzVL\u0010^Pe.!;\u0008\u0006O", "\u001A\u0014~º1³kÎ-"),
                    $"{brain.__x_xx__x_x_xxxxxxx_xxx_}",
                    ____x__x___x_x_xxx_xxxxx("O#d`\\Dzx{", "°À¡»»¾"),
                    $"{removedId}",
                    ____x__x___x_x_xxx_xxxxx("É", "\u009CüD\n¿Â"))));
            }

            // Runs once after all additions rather than once per item.
            if (hasChanges) _x__xxx_xx____xx__x_x_x();
            // Every call that gets past both early returns ends here with the brain id.
            await __xxxxxx_xx__xx___x_xx(brain.__x_xx__x_x_xxxxxxx_xxx_);
        }

        /// <summary>
        /// Reindexes one thought straight away, with no change check, no per-brain guard and no
        /// awaited follow-up.
        /// </summary>
        public async Task UpdateThoughtIndexAsync(_____xx_xx_xxx___xx_x thought, IAttachmentSource source, _x_xx___xxxx__xx__xxxx_ brain)
        {
            // When this flag is set, the method does nothing.
            if (_xxxxx_xxx_x_xxxxxxxx___)
            {
                return;
            }

            // Never turns indexing off. OnlyMarked indexes only thoughts whose
            // __xx__xxxxx__xx____xx is true. Any other mode indexes every thought.
            if (___x_xx_x_xx_xxx_x__xx == _xxx_x_x_xxxx_x____x____.Never || (___x_xx_x_xx_xxx_x__xx == _xxx_x_x_xxxx_x____x____.OnlyMarked && !thought.__xx__xxxxx__xx____xx))
            {
                return;
            }

            // Uses the same default of 1 and the same empty-string fallback as the batch path.
            var acType = (source as _xx__x_x_x_x___xx__)?.ACType ?? 1;
            ______x_x_x___xxx_____(((_xx_xxx__xxx_xx___xxxx_)thought).Id);
            __x_x_x_____xx_x_x_x__xx(thought, brain, source?.__xxx_xxxx_x_xxx___x__x_ ?? "", acType, _x_____x___xx_x_x_______);
            // Called after every single update; the shared counter is not incremented on this
            // path.
            _x__xxx_xx____xx__x_x_x();
        }
    }
}
