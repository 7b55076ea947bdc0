/*
 * Searches a Lucene index in rounds and turns matching documents into BackupRecord results, within
 * a result limit, a cancellation token and a per-brain hit cap. RunSearch asks FetchDocuments for
 * batches of limit plus half. It passes eight ScoreDoc cursors by ref, so whatever one call leaves
 * in them carries into the next. Each batch goes through FilterNewDocuments against the results so
 * far and then to CollectHits. CollectHits turns documents into IndexRecords, runs them through
 * accessFilter in groups of batchSize, sorts each group with RelevanceComparer and reports it to a
 * callback. SearchAsync runs a local pass, an optional selected-brains pass and an optional
 * fallback pass one after another and merges their results and diagnostics.
 */
namespace WelreLio.AccessControl.Indexing
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using WelreLio._x____xx_x__x_____x__;
    using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
    using WelreLio._xx_xx_x___xxx_x_xx__;
    using Lucene.Net.Documents;
    using Lucene.Net.Search;
    using WelreLio.AccessControl;
    using Document = Lucene.Net.Documents.Document;

    public partial class DocumentArchiver : ISearcher, IDisposable
    {
        /// <summary>
        /// Searches the index for the query in repeated rounds until enough results are collected.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="limit">The maximum number of results.</param>
        /// <param name="currentBrain">The current brain.</param>
        /// <param name="excludedBrains">The excluded brains.</param>
        /// <param name="preferredBrains">The preferred brains.</param>
        /// <param name="searchThoughts">If set to <c>true</c> [search thoughts].</param>
        /// <param name="searchCompleted">Called with every batch of results.</param>
        /// <param name="cancelling">The cancelling.</param>
        /// <param name="mode">The search mode.</param>
        /// <param name="dontShowJumps">if set to <c>true</c> [dont show jumps].</param>
        /// <returns></returns>
        private SearchOutcome RunSearch(
            string query,
            int limit,
            Guid currentBrain,
            List<Guid>? excludedBrains,
            List<Guid>? preferredBrains,
            bool searchThoughts,
            Action<List<BackupRecord>>? searchCompleted,
            CancellationTokenSource? cancelling,
            FetchMode.SearchMode mode = default,
            bool? dontShowJumps = null
            )
        {
            // Accumulates hits across every round; each batch callback appends to it, and later
            // rounds read its Count to size what they may still add.
            List<BackupRecord> results =
                new List<BackupRecord>();
            // Trace lines returned to the caller with the outcome; only the first of them is also
            // written to the logger.
            List<string> diagnostics = new List<string>();

            // Integer division makes the fetch size 1.5 times the limit, rounded down: limit 20
            // gives 30, limit 1 gives 1. The loop below also uses it as the full-batch threshold.
            var fetchSize = limit + limit / 2;

            // An aborted archiver returns an empty outcome without touching the index.
            if (isAborted)
            {
                return new SearchOutcome(results, diagnostics);
            }

            // Passed to CollectHits as its thoughtsOnly argument, so for these two modes
            // CollectHits keeps only documents whose kind parses as Thought.
            var isTagFiltered = mode == FetchMode.SearchMode.TagsOnly
                                || mode == FetchMode.SearchMode.TagFiltered;

            // Started once per search, so the elapsed times in the progress lines are cumulative
            // from the start, not per batch.
            var stopwatch = Stopwatch.StartNew();
            // The header combines decoded pieces with the query, and the middle piece depends on
            // searchThoughts; it is logged at debug level and stored as the first diagnostic.
            var message = DecodeString("Ããÿ×ØÚÔ¦è", "<¾>WOß")
                          + (searchThoughts ? DecodeString("k7+<>=", "") : DecodeString("ÕÕÀÊÄ", "7]Å@¸CYÜO-\u0018Ô&_"))
                          + DecodeString("\u009C¡¸°±±\u0095Í\u0087\u009Ebxrp?@BF\u001B`", "ÈðT®s´\u0014Ð")
                          + query
                          + DecodeString("43", "QvQühùjV\u0018=\u0083/");
            logger.Debug(Messages.Format(message, Array.Empty<object>()), 1854);
            diagnostics.Add(message);

            // A second, separately composed header that goes only into diagnostics.
            diagnostics
                .Add(DecodeString("z", "¸[\nR\u00A0\u0082E")
                     + (searchThoughts ? DecodeString("pRLYU ", "Óè$?0G;\u000C·è") : DecodeString("{O*,\"", "¡\u0095L°jCy[P ¡ôðoíú"))
                     + DecodeString(">G^RS/;o%8\u0005\u0019\u0011\u0011\u00A0ãëáýÊÆÂ\u0098Ù©¿ôù", "?Ü}\u0084\u0011õªË2\u001B")
                     + query
                     + DecodeString("ÅÔ", ""));

            // All eight cursors start null and are handed by ref to every FetchDocuments call, so
            // the values left after one round are the starting point of the next.
            ScoreDoc? firstCursor = null;
            ScoreDoc? secondCursor = null;
            ScoreDoc? thirdCursor = null;
            ScoreDoc? fourthCursor = null;
            ScoreDoc? fifthCursor = null;
            ScoreDoc? sixthCursor = null;
            ScoreDoc? seventhCursor = null;
            ScoreDoc? eighthCursor = null;
            // Per-brain hit counts shared by ref with CollectHits and accessFilter.Filter; the
            // loop reads it between rounds to find brains that reached the cap.
            var hitsPerBrain = new Dictionary<Guid, int>();

            // The callback handles each fetched batch. The returned list's Count decides whether
            // another round is worth running.
            var documents = FetchDocuments(query,
                fetchSize, null, excludedBrains, preferredBrains,
                ref firstCursor, ref secondCursor, ref thirdCursor, ref fourthCursor,
                ref fifthCursor, ref sixthCursor, ref seventhCursor, ref eighthCursor,
                diagnostics, mode, searchThoughts,
                cancelling, batch =>
                {
                    // Narrowed against the results gathered so far before any hits are collected
                    // from it.
                    batch = FilterNewDocuments(results, batch);

                    var progress = string.Concat(
                        searchThoughts ? DecodeString("", "\u00870\u000E&AçFôÂ@å") : DecodeString("ÎÜÇÓÏ", "Ý¯ÏDÑJ<êZÕÚB"),
                        DecodeString("¼ÁØÐÑÑµí§¾\u0083\u009B\u0093\u009FÞ`bauF\tTX]6l:4A", "i¹²Æ~Kaú"),
                        $"{stopwatch.ElapsedMilliseconds}",
                        DecodeString("", "Ð\u009A\tÓ\u00A0>"),
                        $"{batch.Count}",
                        DecodeString("", ";\u0089M5/k"));
                    diagnostics.Add(progress);

                    // The remaining room is passed as maxHits: with limit 20 and 15 results
                    // already, CollectHits may take at most 5 documents.
                    var found = CollectHits(query,
                        batch,
                        limit - results.Count, currentBrain,
                        ref hitsPerBrain, cancelling,
                        searchCompleted, isTagFiltered, dontShowJumps);

                    var summary = string.Concat(
                        DecodeString("ñØ°¿»·\u0087Ç", "\u0014W\u001B0\u008F"),
                        searchThoughts ? DecodeString("HJ$!=8", "ãÅÃÊ ã") : DecodeString("dfqEU", "â>Ì\u001D×x1¹9\u0091íîm"),
                        DecodeString("", ""),
                        $"{stopwatch.ElapsedMilliseconds}",
                        DecodeString("", "Ã¾\u0083Øm\u001B×\u0084"),
                        $"{found.Count}",
                        DecodeString("", ""));
                    diagnostics.Add(summary);

                    // CollectHits has already passed each group to searchCompleted; this only
                    // records the group in the combined result.
                    results.AddRange(found);
                });
            // Nothing fetched in the first round means no further rounds; whatever the callback
            // added is returned.
            if (documents.Count == 0)
            {
                return new SearchOutcome(results, diagnostics);
            }
            // A separate clock for the follow-up rounds. The 10-second cap is checked only before
            // each round, so a round already under way can run past it.
            var total = Stopwatch.StartNew();
            // Another round runs only if the last fetch returned a full batch. With fetchSize 30,
            // a fetch of 24 documents ends the search even if fewer than limit results were found.
            while (documents.Count >= fetchSize
                   && results.Count < limit
                   && total.ElapsedMilliseconds < 10_000)
            {
                // Cancellation is checked once per round here; the token is also passed down so
                // fetching and collecting can stop early.
                if (cancelling != null && cancelling.IsCancellationRequested)
                {
                    break;
                }

                // Brains whose count reached SearchLimits.MaxHitsPerBrain are pushed out of the
                // following rounds.
                var saturatedBrains = hitsPerBrain.Keys
                    .Where(brainId => hitsPerBrain[brainId] >= SearchLimits.MaxHitsPerBrain)
                    .ToList();
                // Changes the caller's lists in place. With a null list the step is skipped, so
                // saturated brains are neither excluded nor removed from preference.
                excludedBrains?.AddRange(saturatedBrains);
                preferredBrains?.RemoveAll(brainId => saturatedBrains.Contains(brainId));

                // Same call as the first round, but with the updated cursors and brain lists.
                documents = FetchDocuments(query,
                    fetchSize, null, excludedBrains, preferredBrains,
                    ref firstCursor, ref secondCursor, ref thirdCursor, ref fourthCursor,
                    ref fifthCursor, ref sixthCursor, ref seventhCursor, ref eighthCursor,
                    diagnostics, mode, searchThoughts,
                    cancelling, batch =>
                    {
                        batch = FilterNewDocuments(results, batch);

                        var progress = string.Concat(
                            searchThoughts ? DecodeString("", "{\u0097\u000BD\u001B") : DecodeString("_CV >", ""),
                            DecodeString("U\u001Eñëøöì\u0086ÞÑÚ°ª¸÷¸\u008A\u0099\u009D\u009E\"d\u007Fe{\u0005H\\Y2h&8}", ""),
                            $"{stopwatch.ElapsedMilliseconds}",
                            DecodeString("Ã\u0087\u0082Øwnz}<", ""),
                            $"{batch.Count}",
                            DecodeString("", "\u0003\n\u000B)"));
                        diagnostics.Add(progress);

                        var found = CollectHits(query,
                            batch,
                            limit - results.Count, currentBrain,
                            ref hitsPerBrain, cancelling,
                            searchCompleted, isTagFiltered, dontShowJumps);

                        var summary = string.Concat(
                            DecodeString("", ")\u0083ü\u00AD"),
                            searchThoughts ? DecodeString("", "") : DecodeString(")9<>\u0010", "34qmÓx\u0095lK"),
                            DecodeString("¯ôïÅÂÜÊà´«´®\u0080\u0082Ñ\u008Aet{yhP\nRWR6!1/\u0007\rP\u001E\u0010¥", "Qt§\"õä\u0005m¸¶R\u0012\u0013þ"),
                            $"{stopwatch.ElapsedMilliseconds}",
                            DecodeString("U\u0011ðªæñëÎ\u008D", "t¢¯®¦È\u0013\u0016Ã"),
                            $"{found.Count}",
                            DecodeString("+`|SRBAOm", ""));
                        diagnostics.Add(summary);

                        results.AddRange(found);
                    });
            }

            return new SearchOutcome(results, diagnostics);
        }

        #region Private Helpers

        /// <summary>
        /// Walks the documents in order and takes at most maxHits of them, keeping only Thought
        /// documents when thoughtsOnly is true. Each taken document becomes an IndexRecord. Records
        /// are flushed through accessFilter in groups of batchSize, converted, sorted by relevance,
        /// passed to found and appended. The returned list is sorted within each group but not
        /// across groups.
        /// </summary>
        private List<BackupRecord> CollectHits(
            string query,
            List<Document> documents,
            int maxHits,
            Guid currentBrain,
            ref Dictionary<Guid, int> hitsPerBrain,
            CancellationTokenSource? cancelling,
            Action<List<BackupRecord>>? found,
            bool thoughtsOnly = false,
            bool? dontShowJumps = null
        )
        {
            List<IndexRecord> pending = new List<IndexRecord>();
            List<BackupRecord> results = new List<BackupRecord>();

            var message = string.Concat(
                DecodeString("ËëÇßÀÞ¦é·²ª\u0091\u0085\u009D\u009D\"lhc{WBRVa*=74\n\u0018R\nåæüöô\u0083ØÔËÊª¹§û\u0084\u009B\u009F\u009AÞbbwnOL^CMe;:.\tH", "#CIè\u0010È\u0086«ÕX"),
                $"{documents.Count}",
                DecodeString("", "áúb\u0092iÊÊ>ÒÜèH@5"));
            logger.Debug(Messages.Format(message, Array.Empty<object>()), 1936);
            // Counts documents taken before access filtering, so maxHits caps candidates; the
            // filter also receives maxHits and the shared per-brain counts.
            var taken = 0;
            for (var index = 0; index < documents.Count; index++)
            {
                // A maxHits of 0 breaks out on the first document, leaving only the empty final
                // flush.
                if (taken == maxHits ||
                    (cancelling != null && cancelling.IsCancellationRequested))
                {
                    break;
                }

                var document = documents[index];
                // The TryParse result is ignored, so an unparsable or missing state leaves kind at
                // the enum's default value; statusField is handled the same way below.
                Enum.TryParse(document.Get(StateFieldName), out FetchMode.ItemKind kind);
                // Documents skipped by the thought filter do not count toward taken.
                if (!thoughtsOnly ||
                    kind == FetchMode.ItemKind.Thought)
                {
                    IndexRecord record = new IndexRecord();
                    // The Guid(string) constructor throws on a null or malformed field value,
                    // which ends the whole collection.
                    record.ItemId = new Guid(document.Get(guidField));
                    record.Kind = kind;

                    Enum.TryParse(document.Get(statusField), out FetchMode.AttachmentBatch.ItemStatus status);
                    record.Status = status;

                    // Attachments take ParentId and SourceId from two fields. Links and every
                    // other kind take ParentId from IdFieldName and leave SourceId unset.
                    if (kind == FetchMode.ItemKind.Attachment)
                    {
                        record.ParentId = new Guid(document.Get(ParentFieldName));
                        record.SourceId = new Guid(document.Get(IdFieldName));
                    }
                    else if (kind == FetchMode.ItemKind.Link)
                    {
                        record.ParentId = new Guid(document.Get(IdFieldName));
                    }
                    else
                    {
                        record.ParentId = new Guid(document.Get(IdFieldName));
                    }
                    pending.Add(record);

                    taken++;
                    // With batchSize 50 and 120 taken documents, two groups of 50 are flushed here
                    // and the last 20 by the final flush.
                    if (pending.Count >= batchSize)
                    {
                        List<BackupRecord> batch = accessFilter.Filter(
                            currentBrain,
                            pending, ref hitsPerBrain, maxHits,
                            cancelling, dontShowJumps).Select(item =>
                                BackupRecord.FromIndexRecord(item))
                            .ToList();
                        batch.Sort(new RelevanceComparer(query));
                        if (found != null)
                        {
                            found(batch);
                        }
                        results.AddRange(batch);
                        // Cleared so the next group starts empty and no record passes the filter
                        // twice.
                        pending.Clear();
                    }
                }
            }

            // The final flush calls the filter even when nothing is pending; found is called only
            // if something survives.
            List<BackupRecord> remaining = accessFilter.Filter(
                currentBrain,
                pending, ref hitsPerBrain, maxHits,
                cancelling, dontShowJumps).Select(item =>
                BackupRecord.FromIndexRecord(item)).ToList();
            remaining.Sort(new RelevanceComparer(query));
            if (remaining.Count > 0)
            {
                if (found != null)
                {
                    found(remaining);
                }
                results.AddRange(remaining);
            }

            return results;
        }

        #endregion

        #region Public ISearcher

        /// <summary>
        /// The three passes are waited on one after another through Result rather than awaited, so
        /// any pass's exception surfaces wrapped in an AggregateException.
        /// </summary>
        public async Task<SearchOutcome> SearchAsync(
            string query, int limit,
            IRequestContext context, List<Guid> brainIds,
            Action<List<BackupRecord>>? found,
            CancellationTokenSource cancelling,
            FetchMode.SearchMode mode = default,
            bool? dontShowJumps = null
            )
        {
            List<BackupRecord> results =
                new List<BackupRecord>();
            List<string> diagnostics = new List<string>();

            // found is handed to the local pass and is also called again below with that pass's
            // full result when it is not empty.
            var local = SearchLocalAsync(query, limit,
                context, found, cancelling,
                mode, dontShowJumps).Result;

            // results becomes the local pass's own list, so the AddRange calls below grow that
            // same list object.
            results = local.Results;
            diagnostics = local.Diagnostics;
            if (local.Results.Count > 0)
            {
                found?.Invoke(local.Results);
            }

            // An aborted archiver still returns the local results but skips both later passes.
            if (!isAborted)
            {
                if (!skipSecondPass)
                {
                    // The selected-brains pass needs a non-null brainIds list and uses the
                    // session's BrainId.
                    if (brainIds != null)
                    {
                        var selected = SearchSelectedBrainsAsync(query, limit,
                            context.Session.BrainId, brainIds, found,
                            cancelling, mode, dontShowJumps).Result;

                        results.AddRange(selected.Results);
                        diagnostics.AddRange(selected.Diagnostics);

                        if (selected.Results.Count > 0)
                        {
                            found?.Invoke(selected.Results);
                        }
                    }
                }

                if (!skipFallbackPass)
                {
                    // The fallback covers the given brains plus the local brain; with brainIds
                    // null it searches only context.LocalBrainId.
                    List<Guid> allBrainIds = new List<Guid>();
                    if (brainIds != null)
                    {
                        allBrainIds.AddRange(brainIds);
                    }
                    allBrainIds.Add(context.LocalBrainId);


                    var remaining = SearchBrainsAsync(query, limit,
                        context.Session.BrainId, allBrainIds, found, cancelling,
                        mode, dontShowJumps).Result;

                    results.AddRange(remaining.Results);
                    diagnostics.AddRange(remaining.Diagnostics);

                    if (remaining.Results.Count > 0)
                    {
                        found?.Invoke(remaining.Results);
                    }
                }
            }

            // Results and diagnostics are concatenated in pass order: local, selected, then
            // fallback.
            return new SearchOutcome(results, diagnostics);
        }

        #endregion
    }
}
