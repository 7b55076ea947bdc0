/*
 * Updates a search index with one brain's changed items, and watches for indexing runs that stall.
 * IndexChangesAsync keeps only the links, thoughts and notes that fail an id-and-ticks check. It
 * then records the brain in a shared collection, reindexes each changed item, removes deleted ids
 * and finally awaits a per-brain call. WatchStalledIndexingAsync loops forever over that same
 * collection. It stamps each brain the first time it sees it and forces that per-brain call once
 * the brain has stayed there longer than a set span.
 */
using WelreLio.__xx__x_xxxx__x_xxx_xx_.____xxxx___xx__xx_x____;
using WelreLio.__xx_xx__xx___xxxxx_x_.__x_xxxx__x_xx___xx_x_;
using WelreLio.__xxx_xx_xxxxx_x_x___x_.__x_xx__x__x______xxxxx;
using WelreLio.__xxx_xx_xxxxx_x_x___x_.__xx____x__xx_xx___xx_;
using WelreLio.__xxx_xx_xxxxx_x_x___x_.__xx___xx_____x__x_xxx;
using WelreLio.__xxx_xx_xxxxx_x_x___x_.__xx_xxxxx__x_x__xxxxx;
using WelreLio.__xxx_xx_xxxxx_x_x___x_.__xxx_xxxx_x___xx___x_;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxx___xx__x_____x_x_xx;
using WelreLio._xxxx____xxx____x_x_x__;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x;
using WelreLio._xxxxxxx__xxx_x_xx__x__.___x___x___x_x__x_x_;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___._____x_x__x_xx_xxx_x_x.____xxx_x__xx_xx__xxx_x;
using WelreLio._____xx_x_xxxx___xx_xx.__xx__x_xxxx__x_xxx_xx_;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace WelreLio._xxx_x_x_x_xx___xx___xx.__x___xxx__x_xxxxx_x____;

public partial class __xxx__x___xx___x_x__x : ISearcher, IDisposable
{
    /// <summary>
    /// All four lists must be non-null, because Where and Count are called on each one without a
    /// check.
    /// </summary>
    private async Task IndexChangesAsync(List<IAttachmentSource> links, List<__xx___xxxx__xx__xxxxxx> thoughts, List<____x_xxx__x_xx_x___x__> notes, List<Guid> deletedIds, _xxx__xxx__x____x____x__ brain)
    {
        // An item counts as changed only when the check on its id and its ModificationDateTime
        // ticks returns false, so an item whose ticks pass the check is skipped.
        List<IAttachmentSource> changedLinks = links.Where(link => !__x_xxxxx______xx_xx_x(link.Id, link.ModificationDateTime.Ticks)).ToList();
        // Thoughts and notes are cast to two interfaces to read Id and ModificationDateTime, so an
        // item that implements neither throws InvalidCastException here.
        List<__xx___xxxx__xx__xxxxxx> changedThoughts = thoughts.Where(thought => !__x_xxxxx______xx_xx_x(((_xx___x_xxx_______x_x__)thought).Id, ((_xx_xx_x_x_xxx_xx_x_x___)thought).ModificationDateTime.Ticks)).ToList();
        List<____x_xxx__x_xx_x___x__> changedNotes = notes.Where(note => !__x_xxxxx______xx_xx_x(((_xx___x_xxx_______x_x__)note).Id, ((_xx_xx_x_x_xxx_xx_x_x___)note).ModificationDateTime.Ticks)).ToList();
        // Returning here leaves the shared collection untouched, and the awaited per-brain call at
        // the end does not run.
        if (changedLinks.Count == 0 && changedThoughts.Count == 0 && changedNotes.Count == 0 && deletedIds.Count == 0)
        {
            return;
        }
        // When this brain is already in the collection, the method only logs, so nothing passed to
        // this call is indexed or removed.
        if (________x__xx_x_x__xx_x_.Contains(brain.__xx_xx_xxxxx___xx_xxx__))
        {
            _xxx____xx__xxx_xxxx__xx.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__x_xx_xxx____x_x("Nhz5iSNPLV(*t4\u0017\u001D\u0014\u0016\nàè³ÿÏÜÆÂÔ¡¸ò°\u008EÇ\u008C\u0087\u009Dme(9", "") + $"{brain.__xx_xx_xxxxx___xx_xxx__}" + _x___xx__x_xx_xxx____x_x("¢ëõôÿÐßÖ\u009A¨¼ï¿®Ä\u008A\u009E\u008Bdiko=FN[W'g';8\u0006\u0012\u0014\u001CQ", "µB\u009DìÖìd\u0019"), Array.Empty<object>()), 1424);
        }
        else
        {
            // The brain id goes into the same collection that WatchStalledIndexingAsync scans, so
            // a second call for this brain takes the branch above while it stays there.
            ________x__xx_x_x__xx_x_.__xx_xxxx_xx__xxx____x__(brain.__xx_xx_xxxxx___xx_xxx__);
            bool anyIndexed = false;
            foreach (IAttachmentSource link in changedLinks)
            {
                int notLoaded = 0;
                int failed = 0;
                IEnumerable<Guid> thoughtIds = null;
                // Only links of the Copy kind fetch their document to collect the entry ids; every
                // other link passes null thoughtIds.
                if (link.__xx__xxxxx_xxxx_x______ == __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Copy)
                {
                    __x__xxxxx__x_xxx_____x document = null;
                    try
                    {
                        document = brain.___xx___xx_x_x__xxx__x(link.Id, false, false).Data;
                    }
                    catch (Exception ex)
                    {
                        _xxx____xx__xxx_xxxx__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(ex.Message, Array.Empty<object>()), 1446);
                    }
                    thoughtIds = (document == null) ? null : document._x___xx___xx__x_x__x___.Select(entry => ((_xx___x_xxx_______x_x__)entry).Id);
                }
                // notLoaded and failed are filled by reference; only notLoaded appears in the log
                // line below.
                _x_xx_x_xxx_xx_______xxx(brain, link, thoughtIds, ref notLoaded, ref failed, true, null);
                // The shared counter rises once for each indexed link, thought and note, but not
                // for deletions.
                ___x_x__x__xx__x________ = ___x_x__x__xx__x________ + 1;
                anyIndexed = true;
                _xxx____xx__xxx_xxxx__xx._xxxxx_xxxx___x__xxx__(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__x_xx_xxx____x_x("QI\r]U&,(w.\u0017\u0003\u0014\u0008äûü¶ôÊ\u008B", "") + $"{brain.__xx_xx_xxxxx___xx_xxx__}" + _x___xx__x_xx_xxx____x_x("í\u001B¶×o\tq", "") + $"{link.Id}" + _x___xx__x_xx_xxx____x_x("", "+#Õ·%.xå5=I") + link.Name + _x___xx__x_xx_xxx____x_x("\u009F\u0098è¯¹¼û", "") + $"{notLoaded}" + _x___xx__x_xx_xxx____x_x("Î\u0094\u0088pjqqMB@AOm", "»©_*Ê\u0082\u0017%h"), Array.Empty<object>()), 1459);
            }
            foreach (__xx___xxxx__xx__xxxxxx thought in changedThoughts)
            {
                IAttachmentSource source;
                // A Drag source is looked up as a link and a Copy source as a thought; any other
                // source type skips the thought entirely, without removal or indexing.
                switch (thought.SourceType)
                {
                    case __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Drag:
                        source = brain._xxxxxx__xxxx___x__x_xx(thought.SourceId, true).Link;
                        break;
                    case __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Copy:
                        source = brain._xx_xxxx_xx__x__x_xx_xx_(thought.SourceId).Thought;
                        break;
                    default:
                        continue;
                }
                // When the source is missing or not that type, acType falls back to 1, whereas
                // notes fall back to 0.
                int acType = (source as _xxxx_____xx____xxx)?.ACType ?? 1;
                // The thought's id goes through the same removal call used for deleted ids before
                // the thought is indexed again.
                _xx___x_xx_xxxx___xx___x(((_xx___x_xxx_______x_x__)thought).Id);
                // A missing source passes an empty string here, while notes pass null in the same
                // position.
                ___x_x_xx__xx_xxx_xxx__x(thought, brain, source?.___x__xx____xxxxx_xxxx ?? "", acType, ___xx_xxx__x_____x____x);
                ___x_x__x__xx__x________ = ___x_x__x__xx__x________ + 1;
                anyIndexed = true;
                _xxx____xx__xxx_xxxx__xx._xxxxx_xxxx___x__xxx__(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__x_xx_xxx____x_x("0îãëíÕÍÞÔßÍ¯¹\u00AD\u0098\u008A\u008C\u0093\u009C\u009Bt-akFHDRZe-'.\0\u000B\u0007\u001B\u0018êÿ²íÈÆÚ\u0095Ë¢¹ñ·ª\u0092Í\u009B\u009D#nplz\u0006DZ\u001B ;1>0E", "ò<)!\u0095") + $"{brain.__xx_xx_xxxxx___xx_xxx__}" + _x___xx__x_xx_xxx____x_x(".-.-.---.--.-", "") + $"{((_xx___x_xxx_______x_x__)thought).Id}" + _x___xx__x_xx_xxx____x_x("Ó%Mgn@KG[X*?r\u0017\u0001\n\u000BO\\", "8F(WÜ!\u0006UfîVÝV") + thought.Name + _x___xx__x_xx_xxx____x_x("º", ""), Array.Empty<object>()), 1484);
            }
            foreach (____x_xxx__x_xx_x___x__ note in changedNotes)
            {
                IAttachmentSource thoughtSource = null;
                // A note without a SourceId, or with a source type other than Drag or Copy, keeps
                // a null source.
                Guid? sourceId = note.SourceId;
                if (sourceId.HasValue)
                {
                    if (note.SourceType == ____x_xxx__x_xx_x___x__._xx_xx_xxx__x_x_xxx__x_x.Drag)
                    {
                        thoughtSource = brain._xxxxxx__xxxx___x__x_xx(sourceId.Value, true).Link;
                    }
                    else if (note.SourceType == ____x_xxx__x_xx_x___x__._xx_xx_xxx__x_x_xxx__x_x.Copy)
                    {
                        thoughtSource = brain._xx_xxxx_xx__x__x_xx_xx_(sourceId.Value).Thought;
                    }
                }
                int aCType = (thoughtSource as _xxxx_____xx____xxx)?.ACType ?? 0;
                _xx___x_xx_xxxx___xx___x(((_xx___x_xxx_______x_x__)note).Id);
                _x_x__x_xxxx_x___xxx___(note, brain._xxxxxx_x__xxxxxxxx_xxx_._x_x__x_xxxxx_xxx_____xx, thoughtSource?.___x__xx____xxxxx_xxxx, aCType);
                ___x_x__x__xx__x________ = ___x_x__x__xx__x________ + 1;
                anyIndexed = true;
                _xxx____xx__xxx_xxxx__xx._xxxxx_xxxx___x__xxx__(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__x_xx_xxx____x_x("&\u0018\u0019áóÛ÷ÔÂÉÇÕ·³\u0092°º\u0085\u0086\u0091\u0089#\u007Fa|~RHP\u001B'?59*E\u0018\u001B\u001Bõ¨ø÷î\u0084ÄÇÍà¨¨õ¸\u0082\u009E\u0094Øii.wnBC_\u0018", "d\u009Ao\u0001t¤?È\u00AD$e") + $"{brain.__xx_xx_xxxxx___xx_xxx__}" + _x___xx__x_xx_xxx____x_x("", "]¿¸\u007Fu¯!²") + $"{((_xx___x_xxx_______x_x__)note).Id}" + _x___xx__x_xx_xxx____x_x("", "¨ßå;ÚB") + note.NameForSearch + _x___xx__x_xx_xxx____x_x("\u0018o", ""), Array.Empty<object>()), 1508);
            }
            // Deletions do not set anyIndexed, so a run with only deletions skips the call guarded
            // below.
            foreach (Guid deletedId in deletedIds)
            {
                _xx___x_xx_xxxx___xx___x(deletedId);
                _xxx____xx__xxx_xxxx__xx._xxxxx_xxxx___x__xxx__(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__x_xx_xxx____x_x("ÄúÿÇÑùÙÊ\u00A0«¡³\u0095\u0091¬\u009E\u0098fgvh\u0001ZJ[R2.6y\u0004\u0002\u0002\u0010\u0008æî±ýñÒÄÀÂâ½¸¶ªÅ\u009B\u0092\u0089\"fec>JJ\u0013^ <*v4\nK\u0010\u000Báîàµ", "(µJeU") + $"{brain.__xx_xx_xxxxx___xx_xxx__}" + _x___xx__x_xx_xxx____x_x("+,VtUA[O\u001D-/hy", "") + $"{deletedId}" + _x___xx__x_xx_xxx____x_x("°", "Ñý\u0082LèÐïÏ¡0hoe"), Array.Empty<object>()), 1514);
            }
            if (anyIndexed)
            {
                _xx_xxx______x_x_x_xxxxx();
            }
            // This call is awaited only after every list is processed, and the watchdog awaits the
            // same call for a brain it considers stalled.
            await _______x___x_xx_x___xxxx(brain.__xx_xx_xxxxx___xx_xxx__);
        }
    }

    /// <summary>
    /// The loop has no exit, so the returned task never completes; each pass is followed by a
    /// two-minute delay.
    /// </summary>
    private async Task WatchStalledIndexingAsync()
    {
        while (true)
        {
            foreach (Guid brainId in ________x__xx_x_x__xx_x_)
            {
                // The stored time is when the watchdog first saw the brain, not when indexing
                // began. For example, with a ten-minute span and a first sighting at minute 0,
                // passes come every two minutes, and the first pass where the elapsed time exceeds
                // ten minutes is at minute 12.
                if (_xxx_____xx_x_xx_xx_x_x_.TryGetValue(brainId, out DateTime startedAt))
                {
                    if (DateTime.UtcNow - startedAt > _x__x___x_xxx_x___x_)
                    {
                        _xxx____xx__xxx_xxxx__xx._x_x__xxxxx_xxxxxxx(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__x_xx_xxx____x_x("QI\r]U&,(w.\u0017\u0003\u0014\u0008äûü¶ôÊ\u008B", "") + $"{_x__x___x_xxx_x___x_}" + _x___xx__x_xx_xxx____x_x("", "í\u001B¶×o\tq") + $"{brainId}" + _x___xx__x_xx_xxx____x_x("", "ÇðÖF$\u001C¥\u0014ié³¨ç"), Array.Empty<object>()), 2150);
                        await _______x___x_xx_x___xxxx(brainId);
                        // After forcing the per-brain call, the brain id is also passed to a
                        // second collection's method.
                        _x_xxx__xx__xxx___xx_xx_.__xx_xxxx_xx__xxx____x__(brainId);
                    }
                }
                else
                {
                    // TryAdd keeps the first timestamp, so later passes measure from the first
                    // sighting.
                    _xxx_____xx_x_xx_xx_x_x_.TryAdd(brainId, DateTime.UtcNow);
                }
            }
            // This runs once per pass, after every brain in the collection has been checked.
            __xx___x____x__xxxxx_();
            // 120000 milliseconds is two minutes between passes.
            await Task.Delay(120000);
        }
    }
}
