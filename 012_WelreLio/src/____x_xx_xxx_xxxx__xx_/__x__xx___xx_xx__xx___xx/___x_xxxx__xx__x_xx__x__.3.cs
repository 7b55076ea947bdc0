/*
 * Runs a paged text search against an index and turns each page of hits into result items:
 * thoughts, links, attachments and calendar events looked up through the brain object. The first
 * public method drives the loop. It repeatedly calls the paging method with eight shared cursors
 * and, for each page it receives, calls ResolveDocuments, which filters out forgotten items and
 * streams results to a caller callback in batches. The loop stops on a short page, enough results,
 * cancellation or a time cap, and returns the results together with diagnostic strings. Two
 * further public entry points check guard flags and then hand their thought id list to another
 * search method.
 */
using Lucene.Net.Documents;
using Lucene.Net.Search;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;

namespace WelreLio.____x_xx_xxx_xxxx__xx_.__x__xx___xx_xx__xx___xx;

public partial class ___x_xxxx__xx__x_xx__x__ : ISearcher, IDisposable {

    /// <summary>
    /// Nothing in this method is awaited, so it runs synchronously and the returned task is already
    /// complete. Results reach the caller both through onResults as each batch is resolved and
    /// through the returned object.
    /// </summary>
    public async Task<_x___x___xxxxx__x_xx__x> _xxx_x__x___x_xxxxxxx_x_(
        string query, int maxResults,
        _xx_x___xx_xx____xx_xxx_ brain,
        Action<List<___x__x_____xx_xxxx_xxx_>> onResults,
        CancellationTokenSource cancellation,
        _x_x__x_xxx__x_______x_ scope = _x_x__x_xxx__x_______x_.All,
        bool? includeForgotten = null)
    {
        _x_x____xxxx_x___x__x___?._____x_x_xx_x_xxx__x_();

        List<___x__x_____xx_xxxx_xxx_> results = new();
        List<string> diagnostics = new();
        // Each page asks for half again as many hits as wanted, so filtering can drop some without
        // needing another page. With maxResults 10 the page size is 10 + 5 = 15; with maxResults 1
        // it is 1 + 0 = 1.
        int pageSize = maxResults + maxResults / 2;
        // For Note or Task scope, ResolveDocuments keeps only thought hits and skips links,
        // attachments and calendar events.
        bool thoughtsOnly = scope is _x_x__x_xxx__x_______x_.Note or _x_x__x_xxx__x_______x_.Task;
        Stopwatch stopwatch = Stopwatch.StartNew();

        // The message wrapped around the query is both logged and kept as the first diagnostic
        // entry.
        string searchInfo = _xxxxx_xx_xx_xxxx______x("ÐþðêëÏÃÓ\u009B¡¼¢¥»\u008B\u0098Ó\u0098phyy>VIRH\" o02\u0016KP", "Ó\u00AD'Ú¾#&è1\u00AD\u0018") + query + _xxxxx_xx_xx_xxxx______x("\u0015\u0010", "O\u0081a\u0005jXlé-¼p,s\u008C-");
        ____x_x__x_xx___x_x_xx_.____xx___x_x__xxxx__xx_x(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(searchInfo));
        diagnostics.Add(searchInfo);

        diagnostics.Add(_xxxxx_xx_xx_xxxx______x("", "") + query + _xxxxx_xx_xx_xxxx______x("9\u0018", "Î\u0003lÜÂÚ.¥4\n\n:"));
        // The cursors are passed by ref, so whatever positions the paging method leaves in them
        // carry into the next call in the loop. Resetting them would restart the search from the
        // first page.
        ScoreDoc? after1 = null, after2 = null, after3 = null, after4 = null, after5 = null, after6 = null, after7 = null, after8 = null;
        List<Document> documents = ___xx__x_xxx___x_x_x_(query, pageSize, brain._xx__x___x__x__xx____x_, null, null, ref after1, ref after2, ref after3, ref after4, ref after5, ref after6, ref after7, ref after8, diagnostics, scope, false, cancellation, page =>
        {
            // The page is replaced by what this method returns when given the results collected so
            // far, before anything is resolved.
            page = ___x__xxxxx______xxxx_(results, page);
            string pageInfo = _xxxxx_xx_xx_xxxx______x("", "") + stopwatch.ElapsedMilliseconds + _xxxxx_xx_xx_xxxx______x("", "\u008FH\u0012öõmgÕû°\u0091\u001CÙ$)sT¤4\u00A0¦") + page.Count + _xxxxx_xx_xx_xxxx______x("*c}lSA@Hl", "¦/\u0090£@¦}¬EÁyÒ=");
            diagnostics.Add(pageInfo);
            // The remaining quota, maxResults minus the results so far, caps this call, so the
            // total never goes past maxResults. Example: with 10 wanted and 7 already found, at
            // most 3 more are added.
            List<___x__x_____xx_xxxx_xxx_> found = ResolveDocuments(brain, page, maxResults - results.Count, cancellation, thoughtsOnly, onResults, includeForgotten);
            string resolveInfo = _xxxxx_xx_xx_xxxx______x("", "") + stopwatch.ElapsedMilliseconds + _xxxxx_xx_xx_xxxx______x("", "RU9\u008D@C[µÄE\u0091Ðf") + found.Count + _xxxxx_xx_xx_xxxx______x("", "\"¾½¨F)\u000CJ\u0004");
            diagnostics.Add(resolveInfo);
            results.AddRange(found);
        });

        // With no hits on the first page there is nothing to continue from, so the results and
        // diagnostics gathered so far are returned.
        if (documents.Count == 0)
        {
            return new _x___x___xxxxx__x_xx__x(results, diagnostics);
        }

        Stopwatch pagingTime = Stopwatch.StartNew();
        // A page shorter than pageSize means the index has run out of hits. The 10-second cap is
        // timed from here, so it excludes the first page.
        while (documents.Count >= pageSize && results.Count < maxResults && pagingTime.ElapsedMilliseconds < 10000)
        {
            // A null token source counts as not cancelled because the property pattern fails on
            // null. Cancellation is only checked between pages.
            if (cancellation is { IsCancellationRequested: true })
            {
                break;
            }

            documents = ___xx__x_xxx___x_x_x_(query, pageSize, brain._xx__x___x__x__xx____x_, null, null, ref after1, ref after2, ref after3, ref after4, ref after5, ref after6, ref after7, ref after8, diagnostics, scope, false, cancellation, page =>
            {
                page = ___x__xxxxx______xxxx_(results, page);
                string pageInfo = _xxxxx_xx_xx_xxxx______x("ðÏ³ºª¸©Ä\u0089\u0080\u0098hf/exEYQQ`!! 2\u0007J\u001C\u0017\rã\u00ADðôÁÚ\u0090ÞÐå", "Gq\u0097cÍ+") + stopwatch.ElapsedMilliseconds + _xxxxx_xx_xx_xxxx______x("¿ËÞ\u0094Ì«½¸÷", "\"c\u000C\u000E¡V\u0007") + page.Count + _xxxxx_xx_xx_xxxx______x("", "");
                diagnostics.Add(pageInfo);

                List<___x__x_____xx_xxxx_xxx_> found = ResolveDocuments(brain, page, maxResults - results.Count, cancellation, thoughtsOnly, onResults, includeForgotten);
                string resolveInfo = _xxxxx_xx_xx_xxxx______x("", "lD\u0007\u0017Ë¡") + stopwatch.ElapsedMilliseconds + _xxxxx_xx_xx_xxxx______x("", "µ~=y9N\u0082^[\u0008Ã$") + found.Count + _xxxxx_xx_xx_xxxx______x("§üðïÖÆÅË\u0091", "-+\r\"Ø\u0008£\u00162");
                diagnostics.Add(resolveInfo);
                results.AddRange(found);
            });
        }
        return new _x___x___xxxxx__x_xx__x(results, diagnostics);
    }

    /// <summary>
    /// Walks the documents in order and maps each one by its kind field to a result item. It stops
    /// once maxCount items have been added or cancellation is requested. Items are grouped into
    /// batches that go to onBatch and are also collected into the returned list.
    /// </summary>
    List<___x__x_____xx_xxxx_xxx_> ResolveDocuments(
        _xx_x___xx_xx____xx_xxx_ brain,
        List<Document> documents,
        int maxCount,
        CancellationTokenSource cancellation,
        bool thoughtsOnly,
        Action<List<___x__x_____xx_xxxx_xxx_>>? onBatch,
        bool? includeForgotten = null)
    {
        List<___x__x_____xx_xxxx_xxx_> all = new();
        List<___x__x_____xx_xxxx_xxx_> batch = new();
        // An explicit includeForgotten overrides the brain's own setting. Example: with
        // includeForgotten null and the brain flag false, hideForgotten is true and forgotten
        // items are dropped.
        bool hideForgotten = includeForgotten.HasValue ? !includeForgotten.Value : !brain._x_x___xx__xx_xxx___xxx;
        int added = 0;
        for (int i = 0; i < documents.Count; i++)
        {
            // With maxCount 0, nothing is added and the list comes back empty.
            if (added == maxCount)
            {
                break;
            }

            if (cancellation is { IsCancellationRequested: true })
            {
                break;
            }

            Document document = documents[i];
            // The parse result is ignored, so an unparsable kind leaves the enum's zero value, and
            // the switch then handles it like whichever case has that value.
            Enum.TryParse(document.Get(__xx_xxxx_xx_xx___xxx_x_), out __xxxxxxxxx_x_x_x_xx__x kind);
            switch (kind)
            {
                case __xxxxxxxxx_x_x_x_xx__x.Thought:
                    // Thoughts are kept in every scope. new Guid throws if the stored id is
                    // missing or malformed.
                    _xxx_xxx__xxx___xx_x___x? thought = brain.__xxx__x____x__xx_xx___x(new Guid(document.Get(___xx_x__x_x_____xxxx_xx))).Thought;
                    if (thought != null)
                    {
                        if (!hideForgotten || thought.ForgottenDateTime == null)
                        {
                            batch.Add(___x__x_____xx_xxxx_xxx_._xxxx_x_xxx_x_xxx__x(thought));
                            added++;
                        }
                    }
                    break;
                case __xxxxxxxxx_x_x_x_xx__x.Relation:
                    {
                        if (!thoughtsOnly)
                        {
                            _xx_xxx_xx_xxxxxxxxxx_xx? link = brain._x_x__xxx____x_x_xxxx_xx(new Guid(document.Get(___xx_x__x_x_____xxxx_xx)), true).Link;
                            if (link != null)
                            {
                                if (hideForgotten)
                                {
                                    // A link is kept only when neither end thought is forgotten.
                                    // An end whose lookup returns no thought also passes, since
                                    // the pattern does not match null.
                                    if ((brain.__xxx__x____x__xx_xx___x(link.ThoughtIdA).Thought is not { ForgottenDateTime: not null }) &&
                                        (brain.__xxx__x____x__xx_xx___x(link.ThoughtIdB).Thought is not { ForgottenDateTime: not null }))
                                    {
                                        batch.Add(___x__x_____xx_xxxx_xxx_._xxxx_x_xxx_x_xxx__x(link));
                                        added++;
                                    }
                                }
                                else
                                {
                                    batch.Add(___x__x_____xx_xxxx_xxx_._xxxx_x_xxx_x_xxx__x(link));
                                    added++;
                                }
                            }
                        }
                        break;
                    }
                case __xxxxxxxxx_x_x_x_xx__x.Global:
                    if (!thoughtsOnly)
                    {
                        __x___x_xxxx_xx_xx____x_? attachment = brain.____xx_x__x_xxx_xx_xxx_(new Guid(document.Get(___xx_x__x_x_____xxxx_xx)));
                        if (attachment != null)
                        {
                            // Only attachments whose source is a thought are checked for a
                            // forgotten source. The continue also skips the batch-size check at
                            // the end of the loop for this document.
                            if (hideForgotten && attachment.SourceType == __x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.Thought)
                            {
                                var source = brain.__xxx__x____x__xx_xx___x(attachment.SourceId).Thought;
                                if (source is { ForgottenDateTime: not null })
                                    continue;
                            }
                            // The attachment's flag picks one of two factory methods, and only the
                            // second one is given the name.
                            batch.Add(attachment.__x__xxxx_xxxx____x_xxx ? ___x__x_____xx_xxxx_xxx_._x______xx__xx_x_x__x__x(
                                        attachment.SourceId, ((______x__xx_x_x__xxx__x_)attachment).Id, attachment.SourceType) :
                                ___x__x_____xx_xxxx_xxx_._xxxx__xxx____xx___x_xxx(
                                        attachment.SourceId, attachment.Name, ((______x__xx_x_x__xxx__x_)attachment).Id, attachment.SourceType));
                            added++;
                        }
                    }
                    break;
                case __xxxxxxxxx_x_x_x_xx__x.CalendarEvent:
                    if (!thoughtsOnly)
                    {
                        ______xxxxx_xxx__x___x_x? calendarEvent = brain._x_x__xxx_x___x____x_x(new Guid(document.Get(___xx_x__x_x_____xxxx_xx))).CalendarEvent;
                        if (calendarEvent != null)
                        {
                            if (hideForgotten && calendarEvent.SourceType == ______xxxxx_xxx__x___x_x._xxx_xxxx_xxxxx____xx___.Thought)
                            {
                                // A thought-sourced event with no SourceId cannot be checked, so
                                // it is kept.
                                if (calendarEvent.SourceId.HasValue)
                                {
                                    var source = brain.__xxx__x____x__xx_xx___x(calendarEvent.SourceId.Value).Thought;
                                    if (source is { ForgottenDateTime: not null })
                                    {
                                        continue;
                                    }
                                }
                            }
                            batch.Add(___x__x_____xx_xxxx_xxx_._xxxx_x_xxx_x_xxx__x(calendarEvent));
                            added++;
                        }
                    }
                    break;
                // In Note or Task scope, unknown kinds are skipped without error; in any other
                // scope they raise an exception.
                default:
                    if (!thoughtsOnly)
                        throw new Exception(_xxxxx_xx_xx_xxxx______x(",îâöåùÀÞÔÜ\u009F££\u00A0²\u0096\u0090Ð\u0083\u0087vh4rL\tCR_7/;z\u0013\r\u001C\u0003\u0011ð¥", "feKb\u0097éf2¦\u0007"));
                    break;
            }

            // Once the batch reaches the threshold held in this field, it is sent to the callback,
            // moved into the full list and cleared for the next group.
            if (batch.Count >= __x__________xx_xxx_x___)
            {
                onBatch?.Invoke(batch);
                all.AddRange(batch);
                batch.Clear();
            }
        }
        // Flushes the last, partly filled batch, so every added item reaches onBatch exactly once.
        if (batch.Count > 0)
        {
            onBatch?.Invoke(batch);
            all.AddRange(batch);
        }
        return all;
    }

    /// <summary>
    /// Returns an empty result when the guard flag is set or thoughtIds is null or empty. Otherwise
    /// it passes the ids in the second id slot with false and returns that call's result directly.
    /// </summary>
    public async Task<_x___x___xxxxx__x_xx__x> __xxxxxx__x_x____xx__x_x(
        string query, int maxResults,
        Guid brainId,
        List<Guid> thoughtIds,
        Action<List<___x__x_____xx_xxxx_xxx_>> onResults,
        CancellationTokenSource cancellation,
        _x_x__x_xxx__x_______x_ scope = _x_x__x_xxx__x_______x_.All,
        bool? includeForgotten = null)
    {
        _x_x____xxxx_x___x__x___?._____x_x_xx_x_xxx__x_();
        if (__xx___x_xx_xx__xxx_x_x_ || thoughtIds is not { Count: > 0 })
            return new(new(), new());

        return _xx_x___x_x_x__x_x__xxx_(
            query, maxResults,
            brainId,
            null, thoughtIds, false,
            onResults, cancellation,
            scope, includeForgotten);
    }

    /// <summary>
    /// Guarded only by its own flag, with no check on thoughtIds. It passes the ids in the first id
    /// slot with true, the reverse of the method above.
    /// </summary>
    public async Task<_x___x___xxxxx__x_xx__x> __xx_x_x_xx__xx_x_xxxx(
        string query, int maxResults,
        Guid brainId,
        List<Guid> thoughtIds,
        Action<List<___x__x_____xx_xxxx_xxx_>> onResults,
        CancellationTokenSource cancellation,
        _x_x__x_xxx__x_______x_ scope = _x_x__x_xxx__x_______x_.All,
        bool? includeForgotten = null)
    {
        _x_x____xxxx_x___x__x___?._____x_x_xx_x_xxx__x_();
        if (_xxx__xxx_x____x_x_x__x_)
            return new(new(), new());

        return _xx_x___x_x_x__x_x__xxx_(
            query, maxResults,
            brainId,
            thoughtIds, null, true,
            onResults, cancellation,
            scope, includeForgotten);
    }
}
