/*
 * Runs full-text searches over a brain's indexed documents and turns the hits into result items.
 * Two public entry points check a flag and their ID lists, then call one shared private routine:
 * the scoped search passes included IDs and all entity types, and the other passes excluded IDs
 * and asks for thoughts only. The shared routine fetches documents page by page, keeping six
 * ScoreDoc cursors passed by ref across fetches. A callback filters each page against the results
 * gathered so far, converts it to items and appends them. The converter resolves each document
 * from the brain by entity type, can drop forgotten entities, and hands items out in batches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Search.Spans;
using Lucene.Net.Util;
using WelreLio.garvabex;
using static WelreLio.garvabex.____xxx___xx__xxx___x_;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
using Entities = WelreLio.garvabex._x____x___x__x__xx_xx__;

namespace WelreLio.__x_xx_x__xx_x___xx____x.__x__xx_xx_xx_x__x_xx__;
public partial class _xxx_x_xx_x__xxx__xx_x_x : ISearcher, IDisposable
{
    //------------------------------------------------------------------------------------------
    private List<_xx__xx_x______x_xxxxxxx> _x___xx___x__x__x__x(
        ___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_ brain, List<Document> documents, int maxCount,
        CancellationTokenSource cancellation, bool thoughtsOnly,
        Action<List<_xx__xx_x______x_xxxxxxx>> onBatch, bool? includeForgotten = null)
    {
        // results holds every kept item for the return value, while batch holds items not yet
        // handed to onBatch, so callers see progress in chunks and still get the full list back.
        var results = new List<_xx__xx_x______x_xxxxxxx>();
        var batch = new List<_xx__xx_x______x_xxxxxxx>();
        // The negation is lifted over bool?, so a null includeForgotten stays null and the brain's
        // own flag decides instead. For example, includeForgotten true gives false, and null with
        // the brain flag false gives true.
        bool hideForgotten = !includeForgotten ?? !brain._x___xx_xxxx__xxxx_x_x__;
        // Only kept items are counted, so documents that are skipped (unresolved, forgotten or of
        // an unwanted type) do not use up maxCount.
        int added = 0;
        for (int i = 0; i < documents.Count; i++)
        {
            // A maxCount of zero returns an empty list at once. A negative maxCount never equals
            // added, so it sets no limit.
            if (added == maxCount || cancellation != null && cancellation.IsCancellationRequested)  break;
            var document = documents[i];
            // The result of TryParse is ignored. On failure entityType keeps the enum's default
            // value and goes to whichever case matches that value.
            Enum.TryParse(document.Get(_x_____xx_____x__x_xx_xx), out Entities._x__x_____x_x_x____xx_x entityType);
            switch (entityType)
            {
                case Entities._x__x_____x_x_x____xx_x.Thought:
                {
                    // The stored ID text must parse as a Guid, or the constructor throws
                    // FormatException. A null Thought from the lookup is skipped without error.
                    var thought = brain.___x_xxxx____x_x_xxx_xx(new Guid(document.Get(_____xx__x_xxx__x_xxx_xx))).Thought;
                    if (thought is null || hideForgotten && thought.ForgottenDateTime.HasValue)  break;
                    batch.Add(_xx__xx_x______x_xxxxxxx._xxxxx_x___xx_x_xx__x_x(thought));
                    added++;
                    break;
                }
                case Entities._x__x_____x_x_x____xx_x.Link:
                {
                    // Links, attachments and calendar events are collected only when thoughtsOnly
                    // is false.
                    if (thoughtsOnly)  break;
                    var link = brain.__xx_x_xx__x__x_xx_x____(new Guid(document.Get(_____xx__x_xxx__x_xxx_xx)), true).Link;
                    if (link is null)  break;
                    // A link is hidden if either endpoint thought is forgotten. An endpoint that
                    // resolves to null does not hide the link.
                    if (hideForgotten)
                    {
                        var thoughtA = brain.___x_xxxx____x_x_xxx_xx(link.ThoughtIdA).Thought;
                        if (thoughtA is not null && thoughtA.ForgottenDateTime.HasValue)  break;
                        var thoughtB = brain.___x_xxxx____x_x_xxx_xx(link.ThoughtIdB).Thought;
                        if (thoughtB is not null && thoughtB.ForgottenDateTime.HasValue)  break;
                    }
                    batch.Add(_xx__xx_x______x_xxxxxxx._xxxxx_x___xx_x_xx__x_x(link));
                    added++;
                    break;
                }
                case Entities._x__x_____x_x_x____xx_x.Attachment:
                {
                    if (thoughtsOnly)  break;
                    var attachment = brain.__xx_xxx_xxxxx__x_xxx___(new Guid(document.Get(_____xx__x_xxx__x_xxx_xx)));
                    if (attachment is null)  break;
                    // Only attachments whose source is a thought are checked for forgetting.
                    // Attachments from other source types are kept regardless.
                    if (hideForgotten && attachment.SourceType == Entities.____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.Thought)
                    {
                        var source = brain.___x_xxxx____x_x_xxx_xx(attachment.SourceId).Thought;
                        if (source is not null && source.ForgottenDateTime.HasValue)  break;
                    }
                    // The attachment's flag picks between two factory methods, and only the second
                    // one receives the attachment's name.
                    batch.Add(attachment.___x_x___x_xxxxxx__x_x
                        ? _xx__xx_x______x_xxxxxxx._xx_xxxxx_________x____(attachment.SourceId, attachment.Id, attachment.SourceType)
                        : _xx__xx_x______x_xxxxxxx._x__x__xxxxx__x__xxx___x(attachment.SourceId, attachment.Name, attachment.Id, attachment.SourceType));
                    added++;
                    break;
                }
                case Entities._x__x_____x_x_x____xx_x.CalendarEvent:
                {
                    if (thoughtsOnly)  break;
                    var calendarEvent = brain._xx__x_x_xx_x__x_x_x__xx(new Guid(document.Get(_____xx__x_xxx__x_xxx_xx))).CalendarEvent;
                    if (calendarEvent is null)  break;
                    // The source thought is checked only when the event has a thought source type
                    // and a SourceId value. An event without a SourceId is kept.
                    if (hideForgotten && calendarEvent.SourceType == Entities._x_x_x_x___x_x_x__xxx_xx._x_xxxxx_xxxx__x__x__xx.Thought && calendarEvent.SourceId.HasValue)
                    {
                        var source = brain.___x_xxxx____x_x_xxx_xx(calendarEvent.SourceId.Value).Thought;
                        if (source is not null && source.ForgottenDateTime.HasValue)  break;
                    }
                    batch.Add(_xx__xx_x______x_xxxxxxx._xxxxx_x___xx_x_xx__x_x(calendarEvent));
                    added++;
                    break;
                }
                default:
                    // Unrecognised types throw only when every entity type is wanted. In
                    // thoughts-only mode they are skipped.
                    if (!thoughtsOnly)  throw new Exception(_x___xx_x_xx_x__xxx_xx("", ""));
                    break;
            }
            // Batches are flushed once they reach the size constant. With a size of 10 and 25 kept
            // items, onBatch sees 10, then 10, then 5 after the loop.
            if (batch.Count >= _xxxxx__xx____xx__xxxx_)
            {
                // The list passed to onBatch is the same instance that is cleared two lines later,
                // so a callback must copy it rather than keep the reference.
                onBatch?.Invoke(batch);
                results.AddRange(batch);
                batch.Clear();
            }
        }
        // The last partial batch is flushed here. No Clear is needed, since the list is not used
        // again.
        if (batch.Count > 0)
        {
            onBatch?.Invoke(batch);
            results.AddRange(batch);
        }
        return results;
    } //_x___xx___x__x__x__x
    //------------------------------------------------------------------------------
    public async Task<_xx_______x_x_x___xxxx__> _x_x_xxx_xx____xxx___x_(
        string query, int maxResults,
        Guid brainId, List<Guid> scopeIds,
        Action<List<_xx__xx_x______x_xxxxxxx>> onBatch, CancellationTokenSource cancellation, 
        Entities._xxxx_______x_xx____xxx searchMode = default, 
        bool? includeForgotten = null)
    {
        // An empty or null scope returns an empty result, so it never widens into an unscoped
        // search. The method contains no await, so the work runs synchronously before the task is
        // returned.
        if (__xx_xxxx__xxx___xxxxx_x || scopeIds == null || scopeIds.Count == 0)  return new _xx_______x_x_x___xxxx__(new List<_xx__xx_x______x_xxxxxxx>(), new List<string>());
        // scopeIds becomes the included list, with no excluded list and all entity types.
        return _xxxx___x_xx_x__x____xxx(query, maxResults, brainId, null, scopeIds, false, onBatch, cancellation, searchMode, includeForgotten);
    } //_x_x_xxx_xx____xxx___x_
    //------------------------------------------------------------------------------
    public async Task<_xx_______x_x_x___xxxx__> _xx__x_xx___x_x_x__xx_x(
        string query, int maxResults,
        Guid brainId, List<Guid> excludedIds,
        Action<List<_xx__xx_x______x_xxxxxxx>> onBatch, CancellationTokenSource cancellation,
        Entities._xxxx_______x_xx____xxx searchMode = default,
        bool? includeForgotten = null)
    {
        // excludedIds is passed through without a null check, and the search is restricted to
        // thoughts.
        if (__x__xx____x_________x)  return new _xx_______x_x_x___xxxx__(new List<_xx__xx_x______x_xxxxxxx>(), new List<string>());
        return _xxxx___x_xx_x__x____xxx(query, maxResults, brainId, excludedIds, null, true, onBatch, cancellation, searchMode, includeForgotten);
    } //_xx__x_xx___x_x_x__xx_x
    //------------------------------------------------------------------------------------------
    private _xx_______x_x_x___xxxx__ _xxxx___x_xx_x__x____xxx(
        string query, int maxResults,
        Guid brainId, List<Guid> excludedIds, 
        List<Guid> includedIds, bool thoughtsOnly,
        Action<List<_xx__xx_x______x_xxxxxxx>> onBatch, CancellationTokenSource cancellation,
        Entities._xxxx_______x_xx____xxx searchMode = default,
        bool? includeForgotten = null)
    {
        var results = new List<_xx__xx_x______x_xxxxxxx>(); // Those will be returned
        var debug = new List<string>();
        // Integer division applies, so maxResults 20 fetches 30 and maxResults 1 fetches 1.
        var fetchCount = maxResults + maxResults / 2; // we ask for more than we need as some items are duplicated
        if (__x_xxx____xx___x_xxxxx_) return new _xx_______x_x_x___xxxx__(results, debug);

        // Quick and Preview modes both set quick, which is passed to every conversion call.
        bool quick = searchMode is Entities._xxxx_______x_xx____xxx.Quick or Entities._xxxx_______x_xx____xxx.Preview;
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();

        // The description is logged with a fixed numeric code and also stored as the first debug
        // line.
        string queryDescription = _x___xx_x_xx_x__xxx_xx("ÈÖÈÂÃ×««ó", "")
            + (thoughtsOnly ? _x___xx_x_xx_x__xxx_xx("", "") : _x___xx_x_xx_x__xxx_xx("÷Ë®¨¦", "ÖåX£\nb\u0091"))
            + _x___xx_x_xx_x__xxx_xx("", "") + query + _x___xx_x_xx_x__xxx_xx("36", "¾\u0097Eu|4»Õ¼º");
        ____xxx____x_xx___xxxx_x._xx_x_x__xx_xx___xxx___x(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(queryDescription), 1533);

        debug.Add(queryDescription);

        var searchDescription = _x___xx_x_xx_x__xxx_xx("z", "") + (thoughtsOnly ? _x___xx_x_xx_x__xxx_xx("øÚÔÑ\u00AD¨", "S2\u0001\"µ¹") : _x___xx_x_xx_x__xxx_xx("\u008A¸»¿\u0093", "o,l½\u0085òo\u0082VÓ")) + 
                _x___xx_x_xx_x__xxx_xx("µþÑËØÖÌæ¾±º\u0090\u008A\u0098×\u009AcyurNZ\u0010QQ7lq", "") + query + _x___xx_x_xx_x__xxx_xx("ml", "õ\u0085\u0087L&¼i");
        debug.Add(searchDescription);

        // Each cursor starts null and is passed by ref into every fetch, so the fetch can update
        // it and the loop below carries the updated cursor into the next fetch, as in Lucene's
        // search-after paging.
        ScoreDoc lastDoc1 = null;
        ScoreDoc lastDoc2 = null;
        ScoreDoc lastDoc3 = null;
        ScoreDoc lastDoc4 = null;
        ScoreDoc lastDoc5 = null;
        ScoreDoc lastDoc6 = null;

        // We are using this to keep the items who have too many revisions to be displayed
        var revisionCounts = new Dictionary<Guid, int>();

        // The callback runs for each page a fetch produces. The page is passed, together with the
        // results gathered so far, through a helper whose returned list replaces it, and only then
        // converted.
        var documents = _x___x_xxxxx_xx__x_xx__x(query, fetchCount, default, 
            excludedIds, includedIds, ref lastDoc1,
            ref lastDoc2, ref lastDoc3, ref lastDoc4,
            ref lastDoc5, ref lastDoc6,
            debug, searchMode,
            thoughtsOnly, cancellation, batchDocuments =>
            {
                batchDocuments = ___xxxx_xxx___xx___xxxxx(results, batchDocuments);
                string foundMessage = (thoughtsOnly ? _x___xx_x_xx_x__xxx_xx("µ¹±¶\u0088\u008B", "W\u001B=\u0016") : _x___xx_x_xx_x__xxx_xx("B@S';", "9½ÑdT¼\u001Aì\u009D¦\u0008ë°£ÐiVÏ\u009E"))
                    + _x___xx_x_xx_x__xxx_xx("\rVI# >$~\u0016\t\u0012\u0008âà¯ðòÑÅÖ\u0099¤¨\u00AD¦ü\u008A\u0084Ñ", "")
                    + stopwatch.ElapsedMilliseconds
                    + _x___xx_x_xx_x__xxx_xx("¢äã·éÌØÛ\u009A", "·âðöª¸üï")
                    + batchDocuments.Count
                    + _x___xx_x_xx_x__xxx_xx("", "à\"ùóÂóg");
                debug.Add(foundMessage);
                // The limit shrinks as results grow. With maxResults 20 and 12 results already
                // held, at most 8 more items are requested.
                var items = _xxx_xx____x___x_x_xxx__(query, batchDocuments, maxResults - results.Count, brainId, ref revisionCounts, cancellation, onBatch, quick, includeForgotten);
                string addedMessage = _x___xx_x_xx_x__xxx_xx("", "¢Ï\u0014=\u008E")
                    + (thoughtsOnly ? _x___xx_x_xx_x__xxx_xx("\u000EðîÿóÂ", "\u0091Ç\u007F¥³\\ù") : _x___xx_x_xx_x__xxx_xx("jx{\u007FS", ""))
                    + _x___xx_x_xx_x__xxx_xx("", "\u0012ÍkàÄÔ")
                    + stopwatch.ElapsedMilliseconds
                    + _x___xx_x_xx_x__xxx_xx("", "\u001DO`\u001DÁîÜ")
                    + items.Count
                    + _x___xx_x_xx_x__xxx_xx("", "");
                debug.Add(addedMessage);
                // Results are appended inside the callback, so a later page in the same fetch sees
                // a smaller remaining limit.
                results.AddRange(items);
            });
        // An empty first fetch ends the search with only the description lines in debug.
        if (documents.Count == 0)  return new _xx_______x_x_x___xxxx__(results, debug);

        var loopTimer = System.Diagnostics.Stopwatch.StartNew();
        // A page shorter than fetchCount is taken as the end of the matches. The 10-second timer
        // is only checked between fetches, so one slow fetch can run past it.
        while (documents.Count >= fetchCount && (results.Count < maxResults && loopTimer.ElapsedMilliseconds < 10000))
        {
            if (cancellation != null && cancellation.IsCancellationRequested)  break;
            // IDs whose revision count reached the threshold are taken out of later fetches. They
            // are added to the excluded list or removed from the included list, whichever is not
            // null. Both lists belong to the caller and are changed in place.
            var tooManyRevisions = revisionCounts.Keys.Where(id => revisionCounts[id] >= ____xxx___xx__xxx___x_.____x_xx_xxxx_xx_x_x__x).ToList();
            excludedIds?.AddRange(tooManyRevisions);
            includedIds?.RemoveAll(id => tooManyRevisions.Contains(id));

            // The same fetch is repeated with the updated ID lists and the cursors left by the
            // previous call.
            documents = _x___x_xxxxx_xx__x_xx__x(query, fetchCount, default,
                excludedIds, includedIds, ref lastDoc1,
                ref lastDoc2, ref lastDoc3, ref lastDoc4,
                ref lastDoc5, ref lastDoc6,
                debug, searchMode,
                thoughtsOnly, cancellation, batchDocuments =>
                {
                    // The steps match the first callback, and only the logged message text
                    // differs.
                    batchDocuments = ___xxxx_xxx___xx___xxxxx(results, batchDocuments);
                    string foundMessage = (thoughtsOnly ? _x___xx_x_xx_x__xxx_xx("", "6\u00A0Ð¿\u0019¬²E÷zn¨â%") : _x___xx_x_xx_x__xxx_xx("", "`\u0099åø¼|*6\u0008e\u008CÇÔÐ0?"))
                        + _x___xx_x_xx_x__xxx_xx("4yPHYYMe?6;\u0013\u000B\u0007V\u001Bëþüý\u0080ÊÁÇÙã®¾»¬Æ\u0084\u009AÛ", "5Îä+[î;÷³")
                        + stopwatch.ElapsedMilliseconds
                        + _x___xx_x_xx_x__xxx_xx("¦àç»ÕÀÄß\u009E", "")
                        + batchDocuments.Count
                        + _x___xx_x_xx_x__xxx_xx("", "4%h\u0082L+\u0016ÊÉ");
                    debug.Add(foundMessage);
                    var items = _xxx_xx____x___x_x_xxx__(query, batchDocuments, maxResults - results.Count, brainId, ref revisionCounts, cancellation, onBatch, quick, includeForgotten);
                    string addedMessage = _x___xx_x_xx_x__xxx_xx("", "U÷\u00AD»}EÛV\u0017!ää")
                        + (thoughtsOnly ? _x___xx_x_xx_x__xxx_xx("4>05\t\u0004", "\u0011/\u0093pë\u00A0!Í") : _x___xx_x_xx_x__xxx_xx("ÚÈ«¯£", "9~\u0084yâ"))
                        + _x___xx_x_xx_x__xxx_xx("\u0099¢µ¯¼²\u0090Ê\u0082\u009Daum}<QOBMS2>t8\r\u0004\0\u001B\u001Bñé÷ºÈÆ\u008F", "®%5°\u001B_%Ä¬")
                        + stopwatch.ElapsedMilliseconds
                        + _x___xx_x_xx_x__xxx_xx("\u0001E\\\u0016J-?:y", "£7fß}\u0093\u0002(¢")
                        + items.Count
                        + _x___xx_x_xx_x__xxx_xx(" ukfiO^B\u0016", "\u00112We¾Ñ");
                    debug.Add(addedMessage);
                    results.AddRange(items);
                });
        }
        // debug holds the description lines plus a found and an added line for each page
        // converted.
        return new _xx_______x_x_x___xxxx__(results, debug);
    } //_xxxx___x_xx_x__x____xxx
    
} //_xxx_x_xx_x__xxx__xx_x_x
