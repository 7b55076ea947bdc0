/*
 * Answers search and status questions against a Lucene index whose documents are keyed by Guid
 * strings. The lookup methods take an IndexSearcher from the shared searcherManager and return it
 * in a finally block, so each query uses the manager's current view and every Acquire is paired
 * with a Release. RebuildIndex and SearchInBatches both turn retrieved Lucene documents into
 * ResultItem lists through CollectSearchItems. SearchInBatches pages through matches with eight
 * ScoreDoc cursors passed by reference between SearchDocuments calls. GetStatusReport combines
 * figures read from the index directory with the class's in-memory counters and id collections.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;

using WelreLio.Brains;
using WelreLio.Model;
using WelreLio.Model.Content;

using static WelreLio.Utilities.Logging.MessageFormatter;

namespace WelreLio.Retention
{
    public partial class LuceneSearcher : ISearcher, IDisposable
    {
        /// <summary>
        /// Puts a backslash before each character found in SpecialChars and copies every other
        /// character unchanged. If '+' is in SpecialChars, "a+b" becomes "a\+b". With quote set,
        /// the escaped text is placed between two fixed strings. An empty term gives an empty
        /// string, or only the two surrounding strings when quoting.
        /// </summary>
        public static string EscapeTerm(string term, bool quote)
        {
            StringBuilder builder = new StringBuilder();
            string text = term;
            for (int i = 0; i < text.Length; ++i)
            {
                char c = text[i];
                if (SpecialChars.Contains(c)) builder.Append('\\');
                builder.Append(c);
            }
            return !quote ? builder.ToString() : DecodeString("\u000F", "\u0089K,,lb\u0017BgcQmþ#I\u0012") + builder + DecodeString("\u0012", "");
        }

        /// <summary>
        /// Builds the report on a thread-pool task. It opens its own DirectoryReader, disposed by
        /// the using block, instead of borrowing from searcherManager. Any exception is logged and
        /// swallowed, so the caller still gets every line appended before the failure.
        /// </summary>
        public async Task<string> GetStatusReport()
        {
            StringBuilder report = new StringBuilder();
            await Task.Run(() =>
            {
                try
                {
                    using (IndexReader reader = DirectoryReader.Open(indexDirectory))
                    {
                        // NumDocs leaves out deleted documents. NumDeletedDocs counts documents
                        // marked deleted that merging has not yet removed.
                        int documentCount = reader.NumDocs;
                        report.AppendLine(DecodeString(":\u000Eïëõå¾ÊÊ\u0093þ®«º»¸\u008A\u009F\u0081Ã!", "\u0003\u0016^üÉ") + $"{documentCount:N0}");
                        int deletedCount = reader.NumDeletedDocs;
                        report.AppendLine(DecodeString("¿\u008Dmekg<LL\u0011|Z*( >\u0006I4\u0018\u001DðáöôÕÛ\u0095\u0096", "") + $"{deletedCount:N0}");
                    }
                    // Index size is the sum of the lengths of every file the directory lists.
                    string[] files = indexDirectory.ListAll();
                    long indexSize = 0;
                    foreach (string file in files)
                        indexSize += indexDirectory.FileLength(file);

                    // Dividing by 1e+06 reports millions of bytes: 2,500,000 bytes prints as
                    // "2.50".
                    report.AppendLine(DecodeString("¢\u0091zb.zz\u0003c_\\Z>wt", "\u0015Åº\\¡Â¸ºËN}bf\u008B+å\\") + $"{indexSize / 1e+06:N2}" + DecodeString("\u001A\u000C\n", "\u0001jÚó\u0080ÔÑµ9g"));
                    report.AppendLine(DecodeString("»\u009Fuy4HVHDBMe\u000F;?\u0002\u0003UV", "`¹¶'¿öU") + $"{lastIndexed}");

                    report.AppendLine(DecodeString("_{R\\\u000FeX#&77\u0014G-\u001A\tíþ«¸", "¢ô$WÎúÙæ\u0006") + $"{refreshCount}");
                    // DateTime.MinValue marks a force-merge time that was never set, so a fixed
                    // string is printed in its place.
                    report.AppendLine(DecodeString("\u00AD\u0089\u009C\u0082ÝCcayD\u0008bSO#.hy", "\u0096¾q\u001B8&CÆ") + (lastForceMergeTime == DateTime.MinValue ? DecodeString("dTNZ4", "Ìrëþ§¬\nç\u009A½") : lastForceMergeTime.ToString()) + DecodeString("èâö", "\u000B\u00A0c¹Ú\u0089ò%V#ÀÏ") + $"{lastMergeDuration}");
                    report.AppendLine(DecodeString("ø×Ø²¤¦°¯Ãº\u0094\u008Afh|xyG\u0010\u0011", "\u001Büú\u0098*ê\u000F") + $"{totalSize:N0}");
                    report.AppendLine(DecodeString("WkAYS^%g\u0007;(\u0006\u0018\u001F\u0019\u0013¦ÞñúÐÊØ\u0097ê¬¡¶àÁ", "\u0083kì:S¶÷®>|å[¥f{") + $"{(double)freeSize / (double)totalSize:N0}" + DecodeString(">H_", "Fz\rP\\\nJß"));
                    report.AppendLine(DecodeString("", "") + $"{isDisposed}");
                    report.AppendLine(DecodeString("ÔïÅÂÜÊà\u0085«¼²\u0084Ê¸\u0096dbvpx\u0003d^O\u0005f", "|ÝØc¤T") + $"{indexedIds.Count}");
                    report.AppendLine(DecodeString("", "õMê´73ñ") + $"{maxResults}");
                    report.AppendLine(DecodeString("ÅýþÄÐ\u008FÿÓ°®µ«\u0089\u0093\u0097Õ¿lnqrEU\u000E]]0j71'\u0003\tT", "\u0017\"\u001B8µ¦Ì{ÞLªP") + $"{queryCount}" + DecodeString("\u008DÝÈ±¼µ¤ð", "¾þ\u00A0OÕ"));
                    report.AppendLine(DecodeString("ÃÿüúÞ\u008DñÉ°¦¢¤äÅ", "×ßÓþÊÆ\u0003w") + $"{Warnings.Count}");
                    // Failed ids are listed one per line, and only when there is at least one.
                    if (failedIds.Count > 0)
                    {
                        report.AppendLine(DecodeString("", "r\"Ñ!Ç~µ¢!\u000E\u009B"));
                        foreach (Guid failedId in failedIds) report.AppendLine(DecodeString("=", "\r±cü0\u0002*\u0081") + failedId.ToString() + DecodeString("%", ""));
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(Format(DecodeString("ÚÂÃÝÝÛæ¹»û\u0085\u008C\u0084×\u0097hiqc\u0002ZDVJ0?iz", "û?*7JÐ¼\n,4WiX") + ex.Message));
                }
            });
            return report.ToString();
        }

        /// <summary>
        /// True when a single document has this id in the ValueSeparator field and a RangeOperator
        /// value between sinceTicks and the current UTC ticks, both ends inclusive. Both clauses
        /// are MUST, and the range is wrapped in ConstantScoreQuery because only whether a document
        /// matches counts. Asking for one hit is enough to test that. If sinceTicks is later than
        /// now the range is empty and the result is false.
        /// </summary>
        private bool HasRecentDocument(Guid id, long sinceTicks)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            IndexSearcher searcher = searcherManager.Acquire();
            try
            {
                TermQuery idQuery = new TermQuery(new Term(ValueSeparator, id.ToString()));
                ConstantScoreQuery rangeQuery = new ConstantScoreQuery(NumericRangeQuery.NewInt64Range(RangeOperator, sinceTicks, DateTime.UtcNow.Ticks, true, true));
                BooleanQuery query = new BooleanQuery { { idQuery, Occur.MUST }, { rangeQuery, Occur.MUST } };
                return searcher.Search(query, 1).ScoreDocs.Length > 0;
            }
            finally
            {
                // Release sits in finally to keep the manager's reference count balanced even when
                // Search throws. The debug line comes after it, so elapsed milliseconds are logged
                // on both success and failure.
                searcherManager.Release(searcher);
                logger.Debug(Format(DecodeString("©\u0099\u009Dclkq<JL\u0011]Q2$ \"B", "\u0088³\u001C\u0092`ª\u001BX¢'>%Ï") + id + DecodeString("\u0010^Me/&(\u0013\r\u0001\u0002]íå²ðÎÃËÍ\u009Cª¤ñ", "¦\u0080@È)ß°¨Ðä") + $"{stopwatch.ElapsedMilliseconds:N0}" + DecodeString("\u0099\u00AD´à", "")));
            }
        }

        /// <summary>
        /// Looks up the id's default Guid.ToString form in the EscapeMarker field, so a document
        /// matches only if its term was stored in that same form. The body runs synchronously on
        /// the caller's thread.
        /// </summary>
        public async Task<bool> DocumentExists(Guid id)
        {
            Stopwatch.StartNew();
            IndexSearcher searcher = searcherManager.Acquire();
            try
            {
                return (searcher.Search(new TermQuery(new Term(EscapeMarker, id.ToString())), 1)).ScoreDocs.Length > 0;
            }
            finally { searcherManager.Release(searcher); }
        }

        /// <summary>
        /// One searcher serves the whole loop, so every id is checked against the same
        /// point-in-time view. Missing ids come back in input order. An id that appears twice in
        /// the input and is missing appears twice in the result. An empty input gives an empty
        /// list.
        /// </summary>
        public async Task<List<Guid>> GetMissingIds(List<Guid> ids)
        {
            List<Guid> missing = new List<Guid>();
            Stopwatch.StartNew();
            IndexSearcher searcher = searcherManager.Acquire();
            try
            {
                foreach (Guid id in ids)
                    if ((searcher.Search(new TermQuery(new Term(EscapeMarker, id.ToString())), 1)).ScoreDocs.Length == 0)
                        missing.Add(id);
                return missing;
            }
            finally { searcherManager.Release(searcher); }
        }
        /// <summary>
        /// Consults only the in-memory indexedIds collection, not the index on disk.
        /// </summary>
        public async Task<bool> IsIndexed(Guid id) => indexedIds.Contains(id);

        /// <summary>
        /// True only when the document is in the index but its id is absent from indexedIds. A
        /// document missing from the index returns false without IsIndexed being consulted.
        /// </summary>
        public async Task<bool> NeedsReindex(Guid id) {
            var result = await DocumentExists(id);
            if (result) 
                result = !await IsIndexed(id);
            return result;
        }

        /// <summary>
        /// Reads every document for context.BrainId, with no limit (int.MaxValue), and turns them
        /// into result items. Content is included only for SearchMode.Content or SearchMode.All.
        /// When nothing is found, only the progress messages are returned.
        /// </summary>
        public async Task<SearchResult> RebuildIndex(BrainContext context, CancellationTokenSource cancellation, SearchMode mode = default, bool? includeArchived = null)
        {
            List<ResultItem> items = new List<ResultItem>();
            List<string> messages = new List<string>();
            bool includeContent = mode == SearchMode.Content || mode == SearchMode.All;
            Stopwatch.StartNew();
            string message = DecodeString("ÁíÁÕÚÜÒ¤ê¶½«Æ\u008C\u0098\u0097#c\u007F8}TL]Ub:56,\u0006\u0004]", "");
            logger.Debug(Format(message));
            messages.Add(message);
            messages.Add(DecodeString("ºðÛ±ì²¶\u008DÈ\u0086\u0098Ýg~rsO\u0008\\S\\6(:y\t\t\u0008\u001AF", "æ|cé\u0082b7\u008D\tx"));
            List<Document> documents = GetAllDocuments(context.BrainId, int.MaxValue, messages, cancellation);
            if (documents.Count == 0)
                return new SearchResult(items, messages);
            // Passing null for onResults means no items are delivered incrementally; the caller
            // gets everything in the returned result.
            items = CollectSearchItems(context, documents, int.MaxValue, cancellation, includeContent, null, includeArchived);
            return new SearchResult(items, messages);
        }

        /// <summary>
        /// Each page asks for one and a half times the limit, using integer division: a limit of 10
        /// requests 15 and a limit of 1 requests 1. Each page is filtered and converted inside the
        /// callback, and results accumulate in the shared results list.
        /// </summary>
        public async Task<SearchResult> SearchInBatches(string queryText, int limit, BrainContext context, Action<List<ResultItem>> onResults, CancellationTokenSource cancellation, SearchMode mode = default, bool? includeArchived = null)
        {
            List<ResultItem> results = new List<ResultItem>();
            List<string> messages = new List<string>();
            int batchSize = limit + limit / 2;
            bool includeContent = mode == SearchMode.Content || mode == SearchMode.All;
            Stopwatch stopwatch = Stopwatch.StartNew();
            string message = DecodeString("", "çp\u008E\u00AD\u00AD2") + queryText + DecodeString("CF", "");
            logger.Debug(Format(message));
            messages.Add(message);
            messages.Add(DecodeString("}=ðþáÿÏÜ\u008FÔÏ¥¢¼ù\u0093\u0082\u008F\u0087\u009Fl+{wFH\u000ESS1js", "") + queryText + DecodeString("'6", "èëý2Ò¨Í5òF"));

            // The eight cursors start null and are passed by ref, so SearchDocuments can update
            // them and the next call receives the updated values.
            ScoreDoc cursor1 = null, cursor2 = null, cursor3 = null, cursor4 = null;
            ScoreDoc cursor5 = null, cursor6 = null, cursor7 = null, cursor8 = null;

            List<Document> documents = SearchDocuments(queryText, batchSize, context.BrainId, null, null,
                ref cursor1, ref cursor2, ref cursor3, ref cursor4, ref cursor5, ref cursor6, ref cursor7, ref cursor8,
                messages, mode, false, cancellation, batch =>
                {
                    // Filters the page against items already collected, so a document is not added
                    // to results twice.
                    batch = RemoveKnownDocuments(results, batch);
                    messages.Add(DecodeString("ÎáéÐÌÞÃ\u009E§¾²³\u008FÈ\u009C\u0093\u009Cwo{:GGZXYd/=:\u0013G\u0007\u001B\\", "&2¹{\t8M\u0091T") + $"{stopwatch.ElapsedMilliseconds}" + DecodeString("", "A¯y\u0083«æ\u001F¬") + $"{batch.Count}" + DecodeString("-f~Q\\\\CMk", "¶R2ÑËÉT"));
                    // The remaining budget is limit minus items already found. With a limit of 20
                    // and 12 collected, at most 8 more are requested.
                    List<ResultItem> found = CollectSearchItems(context, batch, limit - results.Count, cancellation, includeContent, onResults, includeArchived);
                    messages.Add(DecodeString("", ",fñºGÖ>º\u0014\u0004½qv\u0012>l") + $"{stopwatch.ElapsedMilliseconds}" + DecodeString("", "") + $"{found.Count}" + DecodeString("¬áÿÒÝÃÂÎê", "kó\u0015\u0018"));
                    results.AddRange(found);
                });
            // An empty first page ends the search immediately.
            if (documents.Count == 0)
                return new SearchResult(results, messages);

            Stopwatch loopTimer = Stopwatch.StartNew();
            // Another page is fetched only while the last page held at least batchSize documents,
            // results are still below the limit, and the loop has run under 10 seconds. With
            // batchSize 15, a page of 9 ends the loop.
            while (documents.Count >= batchSize && results.Count < limit && loopTimer.ElapsedMilliseconds < 10000)
            {
                // Cancellation is checked once per page, and a null source is allowed.
                if (cancellation != null && cancellation.IsCancellationRequested)
                    break;
                documents = SearchDocuments(queryText, batchSize, context.BrainId, null, null,
                    ref cursor1, ref cursor2, ref cursor3, ref cursor4, ref cursor5, ref cursor6, ref cursor7, ref cursor8,
                    messages, mode, false, cancellation, batch =>
                    {
                        batch = RemoveKnownDocuments(results, batch);
                        messages.Add(DecodeString("þ±¹\u00A0¼\u008E\u0093Î\u0097\u008Eeb|9SBOG_+j77*\u0008\tT\u0016íûõ·úÊÏÀ\u009A¨¦ï", "Á^Ý¿§ÉþÜ") + $"{stopwatch.ElapsedMilliseconds}" + DecodeString("", "") + $"{batch.Count}" + DecodeString("µîÆÙÄÔËµã", ""));
                        List<ResultItem> found = CollectSearchItems(context, batch, limit - results.Count, cancellation, includeContent, onResults, includeArchived);
                        messages.Add(DecodeString("\u0099\u0080\u0098\u0087\u0093ln0zqWI\u0013Y4:=33\u0010K\u0010\u000BáîàµïÆËÃÛ×æ¿±¨\u0097\u0085\u0084\u0084ÞebykNLDRZe%=z", "$±ä$î$é\u009C") + $"{stopwatch.ElapsedMilliseconds}" + DecodeString("", "\u0086\u008Eêcà\tË") + $"{found.Count}" + DecodeString("", "Í¦Xô½P|\u0082Æ"));
                        results.AddRange(found);
                    });
            }
            // Results can fall short of the limit when the time cap, cancellation or a short page
            // ends the loop.
            return new SearchResult(results, messages);
        }
    }
}
