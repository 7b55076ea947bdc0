/*
 * Runs a paged keyword search over the Lucene index and turns the matching documents into search
 * results in batches, publishing each batch through a callback as soon as it is ready. The private
 * page method calls SearchDocuments repeatedly, hands each fetched set to the conversion method,
 * and keeps fetching while fetches come back full and the page is not yet filled. The conversion
 * method builds IndexRecord entries from stored fields and sends them through _accessFilter
 * BatchSize at a time before sorting. The public method chains up to three searches in order and
 * merges their results and log messages.
 */
namespace WelreLio.Search.Indexing;

using Lucene.Net.Documents;
using Lucene.Net.Search;
using System.Diagnostics;
using System.Threading.Tasks;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using ______x___x_x__x__x__x = WelreLio.Core.Model.Attachment.SourceKind;
using _x__x__xx_____xx_xxx____ = WelreLio.Search.SearchResult;

public partial class LuceneSearcher : ISearcher, IDisposable {

    #region 具体方法

    /// <summary>
    /// Asks for pageSize + pageSize / 2 documents per fetch, so a page size of 20 asks for 30 and a
    /// page size of 1 asks for 1, leaving room for documents that conversion drops. Results grow
    /// only inside the callbacks given to SearchDocuments; the returned outcome holds those results
    /// and the collected log lines.
    /// </summary>
    SearchOutcome ___x_______x_x_x_xx_xxx(string keyword, int pageSize, Guid brainId
        , List<Guid> excludedIds
        , List<Guid> includedIds
        , bool alternate
        , Action<List<_x__x__xx_____xx_xxx____>> onResults
        , CancellationTokenSource? cancellation
        , ThoughtSearchMode searchMode = default
        , bool? filterFlag = default
    ) {

        var results = new List<_x__x__xx_____xx_xxx____>();
        var logs = new List<string>();

        // 规定拿取范围
        int fetchCount = pageSize + pageSize / 2;

        // An aborted searcher returns an empty outcome before any timing, logging or index access.
        if (IsAborted) {
            return new(results, logs);
        }

        // Search modes 1 and 2 make conversion keep only documents whose kind is 2.
        bool matchOnly = (int)searchMode is 1 or 2;

        var totalWatch = Stopwatch.StartNew();

        string startMessage = DecodeString("eI%9&0\u000E\0N", "×aË1ØK\u0003\u009E³")
            + (alternate ? DecodeString("", "11V¨}ya×") : DecodeString("µvaue", ""))
            + DecodeString("", "7\u0012I\u0094ÛUU")
            + keyword
            + DecodeString("Ð×", "¢\u001A¿v");
        Log.Write(StringFormat.Format(startMessage), 1854);
        logs.Add(startMessage);
        logs.Add(DecodeString("u", "")
            + (alternate ? DecodeString("", "ì\u0008°1lü") : DecodeString("1ñäöè", ""))
            + DecodeString("", "CxX9\u00A0È\u008B_a")
            + keyword
            + DecodeString("\u0018{", "\u0088xCõ\u0081¾XHPJ1éò("));

        // The eight cursors start null and are passed by ref to every SearchDocuments call, so any
        // position SearchDocuments stores in them carries over into the follow-up calls made in
        // the loop.
        ScoreDoc? cursor1 = null;
        ScoreDoc? cursor2 = null;
        ScoreDoc? cursor3 = null;
        ScoreDoc? cursor4 = null;
        ScoreDoc? cursor5 = null;
        ScoreDoc? cursor6 = null;
        ScoreDoc? cursor7 = null;
        ScoreDoc? cursor8 = null;

        // Counts per Guid that the access filter receives by ref across every batch of this
        // search; the loop reads it to find saturated ids.
        var hitCounts = new Dictionary<Guid, int>();

        List<Document> documents = SearchDocuments(keyword, fetchCount, null, excludedIds, includedIds
            , ref cursor1, ref cursor2, ref cursor3, ref cursor4, ref cursor5, ref cursor6, ref cursor7, ref cursor8
            , logs, searchMode, alternate, cancellation
            , docs => {
                // Each fetched set is first narrowed by FilterNewDocuments against the results
                // gathered so far.
                docs = FilterNewDocuments(results, docs);
                string fetchedMessage = (alternate ? DecodeString("±½\u00ADº´\u0087", "\tå\u0094>\u0015âÊ") : DecodeString("uU@JD", "Î\u0001\u00164¼w½1"))
                    + DecodeString("è\u00AD¤¼\u008D\u0085\u0081Ùrmnd~L\u000BTV5)*u8\u000C\t\u0002X\u0016è\u00AD", "")
                    + totalWatch.ElapsedMilliseconds
                    + DecodeString("\u008AÜË\u009F±¤\u00A0³Â", "j\u001EÖK\u0006p{¿Ò")
                    + docs.Count
                    + DecodeString("\u0002[UDK)8 t", "");
                logs.Add(fetchedMessage);

                // The cap is what the page still lacks, e.g. pageSize 20 with 12 results already
                // gathered gives 8.
                var converted = _xxx___x_xx___xx_x_x____(keyword, docs, pageSize - results.Count, brainId, ref hitCounts, cancellation, onResults, matchOnly, filterFlag);

                string convertedMessage = DecodeString("", "JAgU\u0004AÐ\u0092Z")
                    + (alternate ? DecodeString("BL\"+'6", "") : DecodeString("\u0002\0\u0013çû", "\u0093Øþ\u0002ò×"))
                    + DecodeString("", "")
                    + totalWatch.ElapsedMilliseconds
                    + DecodeString("\u0003GB\u0018H/9<{", "\u0010\u0015Ý 7è¹üê¹û\u0090D")
                    + converted.Count
                    + DecodeString("", "'$ôx÷$-#xjÞP");
                logs.Add(convertedMessage);

                // Conversion has already published these through onResults batch by batch;
                // appending them here is what lets the loop condition and the next remaining cap
                // see them.
                results.AddRange(converted);
            });

        // With nothing fetched on the first call the loop has nothing to continue from, so the
        // outcome gathered so far is returned at once.
        if (documents.Count == 0) {
            return new(results, logs);
        }

        // The loop below runs only while the last fetch returned a full set of fetchCount
        // documents, the page still has fewer than pageSize results, and less than 10 seconds have
        // passed since this watch started; a short fetch ends it.
        var loopWatch = Stopwatch.StartNew();
        // 拿取分页数据
        while (documents.Count >= fetchCount
            && results.Count < pageSize
            && loopWatch.ElapsedMilliseconds < 10_000) {

            // 手动取消退出
            if (cancellation is not null && cancellation.IsCancellationRequested) break;

            // Ids whose hit count has reached SearchLimits.____x__x_______xx_xx_x are taken out of
            // scope before the next fetch: added to excludedIds and removed from includedIds. The
            // caller's lists are changed in place, and a null list stays null.
            var saturatedIds = hitCounts.Keys.Where(id => hitCounts[id] >= SearchLimits.____x__x_______xx_xx_x).ToList();
            excludedIds?.AddRange(saturatedIds);
            includedIds?.RemoveAll(id => saturatedIds.Contains(id));

            // 继续拿取
            documents = SearchDocuments(keyword, fetchCount, null, excludedIds, includedIds
                , ref cursor1, ref cursor2, ref cursor3, ref cursor4, ref cursor5, ref cursor6, ref cursor7, ref cursor8
                , logs, searchMode, alternate, cancellation
                , docs => {
                    // Same per-fetch handling as the first call: filter, convert with the
                    // remaining cap, log timing and counts, then append.
                    docs = FilterNewDocuments(results, docs);
                    string fetchedMessage = (alternate ? DecodeString("¶¸¶·\u008B\u008A", "xî\u008BÓ¨î\u0084") : DecodeString("-=82,", "G8,\u0096V>¸\u007F"))
                        + DecodeString("x=\u0014\u000C\u001D\u0015ñ©ãòÿ×ÏÛ\u009A§§º¸¹Ä\u0086\u009D\u008Bd(ky~W\u000B[W`", "}²1öÞ\u001C{EJÛ\u0086B¶sR")
                        + totalWatch.ElapsedMilliseconds
                        + DecodeString("\u0012T3g9<(\u000BJ", "Ìú\u0008bè¸¿")
                        + docs.Count
                        + DecodeString("c84+*\n\u0019\u0007U", "£ÛuN¶±Ò");
                    logs.Add(fetchedMessage);

                    var converted = _xxx___x_xx___xx_x_x____(keyword, docs, pageSize - results.Count, brainId, ref hitCounts, cancellation, onResults, matchOnly, filterFlag);

                    string convertedMessage = DecodeString("", "yÅ\u0093\u0015Ë¬P")
                        + (alternate ? DecodeString("", "XóÇÑßå\u000EvS") : DecodeString("", "R\u00AD\u000BVvÂ}¥W¼a"))
                        + DecodeString("", "xr\u009D+Zk\u00A0\u009BXF")
                        + totalWatch.ElapsedMilliseconds
                        + DecodeString("\n\\K\u001F1$ 3B", "")
                        + converted.Count
                        + DecodeString("¸íÃÞÁ×¶ºþ", "");
                    logs.Add(convertedMessage);

                    results.AddRange(converted);
                });
        }

        return new(results, logs);
    }

    /// <summary>
    /// Converts documents in order until maxCount of them have been queued, skipping other kinds
    /// when matchOnly is set; queued records pass through _accessFilter BatchSize at a time, so the
    /// returned list can be shorter than maxCount. Each converted batch is sorted with an
    /// ExactNameFirstComparer built from the first argument, which the page method fills with the
    /// keyword, then published through onResults and appended.
    /// </summary>
    List<_x__x__xx_____xx_xxx____> _xxx___x_xx___xx_x_x____(string sortOrder, List<Document> documents, int maxCount, Guid brainId
         , ref Dictionary<Guid, int> hitCounts
         , CancellationTokenSource? cancellation
         , Action<List<_x__x__xx_____xx_xxx____>> onResults
        , bool matchOnly = false
        , bool? filterFlag = default
    ) {
        List<IndexRecord> pending = [];

        List<_x__x__xx_____xx_xxx____> results = [];

        string message = DecodeString("~@Z0=53~\u0002\t\u0007\u000Eèæè¶øÜß×Ë®¦¢õ¾\u0091\u008B\u0098\u0096s'}p}QIY\u0018M#>!7\u0016\u001AP\u0011\u000Cêá³þÎËÚÛØª¿¡ù\u0097\u008E\u009A\u009DÜ", "MnU\u001CÄ?\\Yhâ?")
            + documents.Count
            + DecodeString("\u008EÇÙ°¿½¬¬È", "\u0001Ù_t\u0007?PYö8Ê\u0088a");
        Log.Write(StringFormat.Format(message), 1936);

        var taken = 0;

        for (int index = 0; index < documents.Count; index++) {
            // taken counts documents queued, not results kept after filtering; a maxCount of zero
            // stops before the first document.
            if (taken == maxCount) break;
            if (cancellation is not null && cancellation.IsCancellationRequested) break;

            var document = documents[index];

            // A missing or unparseable kind field leaves kind at the enum's default value, because
            // the TryParse result is discarded.
            _ = Enum.TryParse(document.Get(DocumentKindField), out ClientSearchableEntityKind kind);
            if (matchOnly && kind != (ClientSearchableEntityKind)2) {
                continue;
            }

            var item = new IndexRecord();

            // BrainIdField must hold a valid Guid string; new Guid throws on null or malformed
            // text.
            item.BrainId = new Guid(document.Get(BrainIdField));
            item.Kind = kind;

            _ = Enum.TryParse(document.Get(AccessTypeField), out ______x___x_x__x__x__x level);
            item.SourceKind = level;

            // Kind 4 records point ItemId at the owner id and AttachmentId at the document's own
            // id; every other kind uses the document id as ItemId.
            if (kind == (ClientSearchableEntityKind)4) {
                item.ItemId = new Guid(document.Get(OwnerIdField));
                item.AttachmentId = new Guid(document.Get(IdField));
            }
            else if (kind == (ClientSearchableEntityKind)3) {
                item.ItemId = new Guid(document.Get(IdField));
            }
            else {
                item.ItemId = new Guid(document.Get(IdField));
            }
            pending.Add(item);

            taken++;

            // Once BatchSize records are pending they are filtered, mapped with FromHitRecord,
            // sorted and published, and pending is cleared so the next batch starts empty.
            // hitCounts goes by ref, so counts the filter changes reach the page loop's saturation
            // check.
            if (pending.Count >= BatchSize) {
                List<_x__x__xx_____xx_xxx____> batch = _accessFilter._xx_x_xxxx__x_x_xxxx_xxx(brainId, pending
                    , ref hitCounts
                    , maxCount
                    , cancellation
                    , filterFlag
                    ).Select(x => _x__x__xx_____xx_xxx____.FromHitRecord(x)).ToList();

                batch.Sort(new ExactNameFirstComparer(sortOrder));

                // 发布结果
                onResults?.Invoke(batch);
                results.AddRange(batch);
                pending.Clear();
            }
        }

        // The leftover records below BatchSize are always sent through the filter, even when none
        // are pending; only a non-empty result is published.
        var rest = _accessFilter._xx_x_xxxx__x_x_xxxx_xxx(brainId, pending
            , ref hitCounts
            , maxCount
            , cancellation
            , filterFlag
            ).Select(x => _x__x__xx_____xx_xxx____.FromHitRecord(x)).ToList();

        rest.Sort(new ExactNameFirstComparer(sortOrder));

        // 发布结果
        if (rest.Count > 0) {

            onResults?.Invoke(rest);
            results.AddRange(rest);
        }

        return results;
    }

    /// <summary>
    /// Runs the owning brain's search first and blocks on each Task with .Result, so the passes run
    /// one after another. IsAborted is checked once, after the first pass; when it is set, only the
    /// first pass's results are returned.
    /// </summary>
    public async Task<SearchOutcome> _x__xx__x__xx_xxxx___xx_(string keyword, int pageSize, ___x__x_x____xxxx__x_xxx context, List<Guid> scopeIds, Action<List<_x__x__xx_____xx_xxx____>> onResults, CancellationTokenSource cancellation
        , ThoughtSearchMode searchMode = default
        , bool? filterFlag = default
    ) {

        List<_x__x__xx_____xx_xxx____> results = [];

        List<string> logs = [];

        var ownResult = SearchBrainAsync(keyword, pageSize, context, onResults, cancellation, searchMode, filterFlag).Result;

        // results and logs become the first pass's own lists, so the later AddRange calls grow
        // those same lists.
        results = ownResult.Results;
        logs = ownResult.Messages;

        // Each pass's non-empty results are handed to onResults again here as a whole, besides the
        // onResults passed into that pass's own call.
        if (ownResult.Results.Count > 0) {
            onResults?.Invoke(ownResult.Results);
        }

        if (!IsAborted) {

            // The second pass needs scopeIds and is skipped when _skipSecondPass is set.
            if (!_skipSecondPass && scopeIds is not null) {

                var publicResult = SearchThoughtsAsync(keyword, pageSize, context.Brain.UserId
                    , scopeIds
                    , onResults, cancellation, searchMode, filterFlag).Result;

                results.AddRange(publicResult.Results);
                logs.AddRange(publicResult.Messages);

                if (publicResult.Results.Count > 0) {
                    onResults?.Invoke(publicResult.Results);
                }
            }

            // 添加思想库结果
            if (!_skipFallbackPass) {

                // The fallback pass searches scopeIds plus context.BrainId, so it still runs with
                // just the brain id when scopeIds is null.
                List<Guid> libraryIds = new();
                if (scopeIds is not null)
                    libraryIds.AddRange(scopeIds);
                // 加入思想库搜索
                libraryIds.Add(context.BrainId);

                var libraryResult = __x_xx__x__xxx_xx(keyword, pageSize, context.Brain.UserId
                    , libraryIds
                    , onResults, cancellation, searchMode, filterFlag).Result;

                results.AddRange(libraryResult.Results);
                logs.AddRange(libraryResult.Messages);

                if (libraryResult.Results.Count > 0) {
                    onResults?.Invoke(libraryResult.Results);
                }
            }
        }

        return new(results, logs);
    }

    #endregion 具体方法

}
