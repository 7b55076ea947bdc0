/*
 * SearchBrainAsync runs a paged Lucene search over one brain. The lambda it passes to
 * SearchDocuments filters each set of matched documents against the results gathered so far, turns
 * them into result entries and logs timings. It asks for further pages while the last page came
 * back full, fewer than maxResults entries are held, under ten seconds of paging have passed and
 * no cancellation is requested. The private conversion method looks up each document's entity in
 * the brain by its kind, drops missing entities and, when asked, ones tied to forgotten thoughts,
 * and hands entries to the callback in batches of BatchSize. SearchThoughtsAsync and
 * __x_xx__x__xxx_xx each return an empty outcome when their skip flag is set, and otherwise call
 * one shared helper with the thought list in a different argument slot.
 */
using Lucene.Net.Documents;
using Lucene.Net.Search;
using System.Diagnostics;
using System.Threading.Tasks;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio.__xx_xxxx_xx_________x;
using WelreLio._x_x_x_xxxx_x_xxxxxxxx_;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using ___xxxxxx__x__xxx.__x_xxx_x_x_xx__xxxxxx.Extensions;
using Document = Lucene.Net.Documents.Document;
using Guid = System.Guid;
using ____xx_xxxxx__x__xx_ = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;

namespace WelreLio.Search.Indexing;

public partial class LuceneSearcher : ISearcher, IDisposable
{
    /// <summary>
    /// No await appears in the body, so the whole search, every page included, runs to completion
    /// on the calling thread before the returned task finishes.
    /// </summary>
    public async Task<SearchOutcome> SearchBrainAsync(string searchText, int maxResults, ___x__x_x____xxxx__x_xxx brain, Action<List<_x__x__xx_____xx_xxx____>> resultsCallback, CancellationTokenSource cancellationTokenSource, ____xx_xxxxx__x__xx_.ThoughtSearchMode searchMode = ____xx_xxxxx__x__xx_.ThoughtSearchMode.Standard, bool? includeForgotten = null)
    {
        // Runs before any search work in each public entry point; the null-conditional call does
        // nothing when no searcher state is set.
        _searcherState?.ConfirmRecovery();

        var results = new List<_x__x__xx_____xx_xxx____>();

        var logMessages = new List<string>();

        // Asks for half again as many documents as results wanted, since some are filtered out;
        // integer division gives 20 → 30 but 1 → 1, and 0 → 0.
        var pageSize  = maxResults + maxResults / 2;

        // Both thought-only modes set this flag, which makes the conversion skip links,
        // attachments and calendar events.
        var thoughtsOnly = searchMode == ____xx_xxxxx__x__xx_.ThoughtSearchMode.ThoughtsOnly || searchMode == ____xx_xxxxx__x__xx_.ThoughtSearchMode.ThoughtNamesOnly;

        var stopwatch = Stopwatch.StartNew();

        var startMessage = DecodeString("Ï×ËÃÌÖ¨ªô¸\u0097\u009B\u0082\u0092\u0090r-viC@^" + "\u0017M -!9\tH\t\u0019\u000F¤©", "Òb\\\u000BÊË\u0001") + searchText + DecodeString("\u0092\u0099", "òc`ù~b2\u0081z×");

        Log.Write(StringFormat.Format(startMessage, Array.Empty<object>()), 1643);

        logMessages.Add(startMessage);

        logMessages.Add(DecodeString("", "á~nv\u0016\u001CxM") + searchText + DecodeString("ùØ", "\u0080¦dP\n\\\u001E"));

        // These eight cursors are passed by ref to every SearchDocuments call, so any position it
        // stores in them carries over to the next page request in the loop.
        ScoreDoc searchAfter1 = null;

        ScoreDoc searchAfter2 = null;

        ScoreDoc searchAfter3 = null;

        ScoreDoc searchAfter4 = null;

        ScoreDoc searchAfter5 = null;

        ScoreDoc searchAfter6 = null;

        ScoreDoc searchAfter7 = null;

        ScoreDoc searchAfter8 = null;

        var documents = SearchDocuments(searchText, pageSize, brain.BrainId, null, null, ref searchAfter1, ref searchAfter2, ref searchAfter3, ref searchAfter4, ref searchAfter5, ref searchAfter6, ref searchAfter7, ref searchAfter8, logMessages, searchMode, false, cancellationTokenSource, (List<Document> docs) =>
        {
            // docs becomes whatever FilterNewDocuments returns for the results collected so far,
            // and only that list is counted and converted.
            docs = FilterNewDocuments(results, docs);

            var searchMessage = DecodeString("|3?&>\u000C\u001DP\u0015\u000CäåýºÒÍÎÄÞ¬ë´¶\u0095\u0089\u008AÕ\u0091kyw9DHMF\u001C*$q", "/\u0007\tq\u008Bô\u00AD") + $"{stopwatch.ElapsedMilliseconds}" + DecodeString("\u0086ÀÇ\u009Bµ\u00A0¤¿þ", " ¬þÚnß\u00866") + $"{docs.Count}" + DecodeString("K\0\u001Cóòâáï\u008D", "");

            logMessages.Add(searchMessage);

            // The remaining room, maxResults minus results already held, caps how many entries
            // this set may add; resultsCallback gets each batch as it fills.
            var converted = _xxxxx__xx____xx__x_xxx_(brain, docs, maxResults - results.Count, cancellationTokenSource, thoughtsOnly, resultsCallback, includeForgotten);

            var resultMessage = DecodeString("S~V]YYYe/&(\u0013\r\u0001\u0002]æùóðÎ\u0087ÝÐÝ±©¹ø\u00AD\u0083\u009E\u0081\u0097wy1{pK]X^6,4w7\u000BL", "TÑ}p\u00089a\u0010{&'í") + $"{stopwatch.ElapsedMilliseconds}" + DecodeString("¸òÕ\u008DÃÒ¶¡ð", "®\u000B\u009DA5?Éêðj[®") + $"{converted.Count}" + DecodeString("#xtkjJYG\u0015", "óü~SN");

            logMessages.Add(resultMessage);

            results.AddRange(converted);
        });

        if (documents.Count == 0)
        {
            return new SearchOutcome(results, logMessages); // No results found
        }

        // The ten-second limit counts from here, after the first page, so time spent on the first
        // page does not use up the paging budget.
        var loopStopwatch = Stopwatch.StartNew();

        // A page shorter than pageSize means the index has no more matches, which ends paging;
        // with maxResults 0 the results check fails at once.
        while (documents.Count >= pageSize && results.Count < maxResults && loopStopwatch.ElapsedMilliseconds < 10000)
        {
            // Cancellation is checked only between pages; the conversion method also checks it
            // before each document.
            if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
            {
                break;
            }

            documents = SearchDocuments(searchText, pageSize, brain.BrainId, null, null, ref searchAfter1, ref searchAfter2, ref searchAfter3, ref searchAfter4, ref searchAfter5, ref searchAfter6, ref searchAfter7, ref searchAfter8, logMessages, searchMode, false, cancellationTokenSource, (List<Document> docs) =>
            {
                docs = FilterNewDocuments(results, docs);

                var searchMessage = DecodeString("|3?&>\u000C\u001DP\u0015\u000CäåýºÒÍÎÄÞ¬ë´¶\u0095\u0089\u008AÕ\u0091kyw9DHMF\u001C*$q", "") + $"{stopwatch.ElapsedMilliseconds}" + DecodeString("\"dc7iLX[\u001A", "¡¢}@\u0086)ë\u008A;") + $"{docs.Count}" + DecodeString("K\0\u001Cóòâáï\u008D", "");

                logMessages.Add(searchMessage);

                var converted = _xxxxx__xx____xx__x_xxx_(brain, docs, maxResults - results.Count, cancellationTokenSource, thoughtsOnly, resultsCallback, includeForgotten);

                var resultMessage = DecodeString("ðÛ±¸º´\u0086È\u0082\u0099\u008F`,poSZJXId) 8\t\tN\u0006\u0019âøòð¿ÔÈÇÎ®½£÷½\u008A\u0081\u0083\u0096g}us>LB\u0013", "?§|T¥»\u0083\u00AD") + $"{stopwatch.ElapsedMilliseconds}" + DecodeString("", "ÔK\u000B«Ú9ÞY") + $"{converted.Count}" + DecodeString("#xtkjJYG\u0015", "O¶\u001Dß\"4áÇ¯\u0004+wWz\u001BÉ");

                logMessages.Add(resultMessage);

                results.AddRange(converted);
            });
        }

        return new SearchOutcome(results, logMessages);
    }

    /// <summary>
    /// Walks documents in order, resolving each to its brain entity by the kind stored in
    /// DocumentKindField and the id in IdField; any break inside the switch skips only that
    /// document, and the batch check after the switch still runs.
    /// </summary>
    private List<_x__x__xx_____xx_xxx____> _xxxxx__xx____xx__x_xxx_(___x__x_x____xxxx__x_xxx brain, List<Document> documents, int maxCount, CancellationTokenSource cancellationTokenSource, bool thoughtsOnly, Action<List<_x__x__xx_____xx_xxx____>> batchCallback, bool? includeForgotten = null)
    {
        var allResults = new List<_x__x__xx_____xx_xxx____>();
        var batch = new List<_x__x__xx_____xx_xxx____>();

        // An explicit includeForgotten wins; when it is null the brain's own flag decides, so a
        // brain flag of false gives excludeForgotten true.
        var excludeForgotten = includeForgotten == null ? !brain._x___xxxxxxxxxx_x_xx_xxx : !includeForgotten.Value;
        int addedCount = 0;

        for (int index = 0;
            index < documents.Count;
            index++)
        {
            // Uses equality against maxCount, so the count is checked before each document and the
            // loop stops as soon as the cap is reached.
            if (addedCount == maxCount || (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested))
                break;

            var document = documents[index];

            // The parse result is ignored; if the field does not parse, entityType keeps the
            // enum's default value and falls into whichever case matches it.
            Enum.TryParse(document.Get(DocumentKindField), out ____xx_xxxxx__x__xx_.ClientSearchableEntityKind entityType);

            switch (entityType)
            {
                case ____xx_xxxxx__x__xx_.ClientSearchableEntityKind.Thought:

                    var thought = brain
                        .GetThought(new Guid(document.Get(IdField))).Thought;

                    // A thought that no longer exists in the brain is skipped, as is a forgotten
                    // one while forgotten items are excluded.
                    if (thought == null || (excludeForgotten && thought.ForgottenDateTime != null))
                    {
                        break;
                    }

                    batch.Add(_x__x__xx_____xx_xxx____.___xxx___x_x___xxxx_xxxx(thought));
                    addedCount++;

                break;


                case ____xx_xxxxx__x__xx_.ClientSearchableEntityKind.Link:

                    // In thought-only modes links are left out and do not count toward maxCount.
                    if (thoughtsOnly)
                    {
                        break;
                    }

                    var link = brain
                        .LoadLink(new Guid(document.Get(IdField)), true).Link;

                    if (link == null)
                    {
                        break;
                    }

                    // A link is dropped if either end thought is forgotten; an end thought that
                    // cannot be found does not cause the link to be dropped.
                    if (excludeForgotten)
                    {
                        var thoughtA = brain.GetThought(link.ThoughtIdA).Thought;
                        var thoughtB = brain.GetThought(link.ThoughtIdB).Thought;

                        if ((thoughtA != null && thoughtA.ForgottenDateTime != null) ||
                            (thoughtB != null && thoughtB.ForgottenDateTime != null))
                        {
                            break;
                        }
                    }

                    batch.Add(_x__x__xx_____xx_xxx____.___xxx___x_x___xxxx_xxxx(link));

                    addedCount++;
                break;


                case ____xx_xxxxx__x__xx_.ClientSearchableEntityKind.Thing:

                    if (thoughtsOnly)
                    {
                        break;
                    }

                    var thing = brain
                        .____xxxx_xxx_x___x_xxx_x(new Guid(document.Get(IdField)));

                    if (thing == null)
                    {
                        break;
                    }

                    // Only attachments whose source is a thought are checked for forgetting; other
                    // source kinds always pass.
                    if (excludeForgotten && thing.SourceType == WelreLio.Core.Model.Attachment.SourceKind.Thought)
                    {
                        var sourceThought = brain.GetThought(thing.SourceId).Thought;

                        if (sourceThought != null && sourceThought.ForgottenDateTime != null)
                        {
                            break;
                        }
                    }

                    // Hidden attachments get an entry without their name, visible ones get an
                    // entry that carries the name; Id is read through the IIdEntity interface.
                    batch.Add(thing.IsHidden ?
                        _x__x__xx_____xx_xxx____.FromAttachment(thing.SourceId, ((____xx_xxxxx__x__xx_.IIdEntity)thing).Id, thing.SourceType)
                        :
                        _x__x__xx_____xx_xxx____.FromNamedAttachment(thing.SourceId, thing.Name, ((____xx_xxxxx__x__xx_.IIdEntity)thing).Id, thing.SourceType));

                    addedCount++;

                break;


                case ____xx_xxxxx__x__xx_.ClientSearchableEntityKind.CalendarEvent:

                    if (thoughtsOnly)
                    {
                        break;
                    }

                    var calendarEvent = brain
                        .GetCalendarEvent(new Guid(document.Get(IdField))).CalendarEvent;

                    if (calendarEvent == null)
                    {
                        break;
                    }

                    // A thought-sourced event with a null SourceId has no thought to check, so it
                    // is kept.
                    if (excludeForgotten && calendarEvent.SourceType == ____xx_xxxxx__x__xx_.BrainCalendarEvent.EventSourceKind.Thought)
                    {
                        if (calendarEvent.SourceId != null)
                        {
                            var eventThought = brain.GetThought(calendarEvent.SourceId.Value).Thought;

                            if (eventThought != null && eventThought.ForgottenDateTime != null)
                            {
                                break;
                            }
                        }
                    }

                    batch.Add(_x__x__xx_____xx_xxx____.___xxx___x_x___xxxx_xxxx(calendarEvent));

                    addedCount++;
                break;


                // An unrecognised kind throws in other modes, while thought-only modes skip it
                // without error.
                default:
                    if (!thoughtsOnly)
                        throw new Exception(DecodeString("(êîêéÅÄÚÐØã¯¿¬¶\u0092\u0094Ô\u008Fzzt8vH\rG^#;3?~\u0017\t" + "\0\u000Fíü¡", "ô\u0018§È,Á+øgië"));
                    break;
            }

            // The callback receives the live batch list, which is copied into allResults and then
            // cleared, so a callback must copy entries it wants to keep; if BatchSize were 10, 25
            // entries would arrive as 10, 10 and 5.
            if (batch.Count >= BatchSize)
            {
                batchCallback?.Invoke(batch);
                allResults.AddRange(batch);
                batch.Clear();
            }
        }

        // Add any remaining results
        if (batch.Count > 0)
        {
            // The final partial batch is passed on and copied but not cleared, since the method
            // returns right after.
            batchCallback?.Invoke(batch);
            allResults.AddRange(batch);
        }

        return allResults;
    }
    
    public async Task<SearchOutcome> SearchThoughtsAsync(string searchText, int maxResults, Guid brainId, List<Guid> thoughtIds, Action<List<_x__x__xx_____xx_xxx____>> resultsCallback, CancellationTokenSource cancellationTokenSource, ____xx_xxxxx__x__xx_.ThoughtSearchMode searchMode = ____xx_xxxxx__x__xx_.ThoughtSearchMode.Standard, bool? includeForgotten = null)
    {
        _searcherState?.ConfirmRecovery();

        // A null or empty thought list, or the _skipSecondPass flag, returns an empty outcome
        // without searching.
        if (_skipSecondPass || thoughtIds == null || thoughtIds.Count == 0)
        {
            return new SearchOutcome(new List<_x__x__xx_____xx_xxx____>(), new List<string>());
        }

        // The thought list goes in the fifth argument with null in the fourth and false for the
        // flag; the helper returns the SearchOutcome directly.
        return ___x_______x_x_x_xx_xxx(searchText, maxResults, brainId, null, thoughtIds, false, resultsCallback, cancellationTokenSource, searchMode, includeForgotten);
    }

    public async Task<SearchOutcome> __x_xx__x__xxx_xx(string searchText, int maxResults, Guid brainId, List<Guid> scopeThoughtIds, Action<List<_x__x__xx_____xx_xxx____>> resultsCallback, CancellationTokenSource cancellationTokenSource, ____xx_xxxxx__x__xx_.ThoughtSearchMode searchMode = ____xx_xxxxx__x__xx_.ThoughtSearchMode.Standard, bool? includeForgotten = null)
    {
        _searcherState?.ConfirmRecovery();

        // When _skipFallbackPass is set, no search runs and the outcome holds no results and no
        // log lines.
        if (_skipFallbackPass)
        {
            return new SearchOutcome(new List<_x__x__xx_____xx_xxx____>(), new List<string>());
        }

        // Unlike SearchThoughtsAsync, the scope list goes in the fourth argument with null in the
        // fifth and true for the flag, and a null or empty scope list is still searched.
        return ___x_______x_x_x_xx_xxx(searchText, maxResults, brainId, scopeThoughtIds, null, true, resultsCallback, cancellationTokenSource, searchMode, includeForgotten);
    }

}
