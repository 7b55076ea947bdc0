/*
 * Handles search text, escaping of Lucene query syntax, status reporting and id lookups against
 * the index. NormalizeText turns special characters into word breaks and drops excluded words,
 * while EscapeTerm keeps those characters by putting a backslash before each one. GetStatusReport
 * reads shared state (recorded errors, counters, pending ids, flags) and the index directory on a
 * thread-pool task and returns the text. Each lookup method acquires an IndexSearcher from
 * searcherManager and releases it in a finally block. PrepareIndexBatch finds documents by request
 * id and passes them to BuildResults.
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
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._xxxx__xxx_x___x__xx_xx;

namespace WelreLio.Search
{
    public partial class LuceneSearcher : ISearcher, IDisposable
    {
        /// <summary>
        /// Each special character is replaced with a space, the text is split on spaces, words
        /// found in ExcludedTerms are dropped, and each kept word is appended followed by a
        /// separator. Trim then removes leading and trailing whitespace from the joined result. For
        /// example, if '+' is a special character, "a+b  c" becomes "a b  c" and then the words a,
        /// b and c.
        /// </summary>
        private string NormalizeText(string text)
        {
            // Replacing rather than escaping means a special character splits a word in two
            // instead of staying part of it.
            foreach (char specialChar in LuceneSpecialChars)
                text = text.Replace(specialChar, ' ');

            // RemoveEmptyEntries stops runs of spaces, including those left by replaced
            // characters, from producing empty words.
            string[] words = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var normalized = new StringBuilder();
            foreach (var word in words)
            {
                // Words are checked exactly as split, and this method does no case folding of its
                // own.
                if (!ExcludedTerms.Contains(word))
                    normalized.Append(word + "\u0096".Descramble("êéåûÃ\n<\\8\u0003\u008F°¦"));
            }
            return normalized.ToString().Trim();
        }

        /// <summary>
        /// Always asks for the quoted form, so the whole query is escaped and wrapped as one unit.
        /// </summary>
        public string EscapeQuery(string query)
        {
            return EscapeTerm(query, true);
        }

        /// <summary>
        /// Puts a backslash before each character found in LuceneSpecialChars and copies every
        /// other character unchanged. For example, "a:b" becomes "a\:b" if ':' is in the set. When
        /// quote is true, the escaped text is placed between a fixed prefix and a fixed suffix.
        /// </summary>
        public static string EscapeTerm(string term, bool quote)
        {
            var escaped = new StringBuilder();
            foreach (char c in term)
            {
                if (LuceneSpecialChars.Contains(c))
                    escaped.Append('\\');
                escaped.Append(c);
            }

            if (!quote)
                return escaped.ToString();

            return "\u008F".Descramble("&geºÜ\u0091ç0") + escaped.ToString() + "\u0007".Descramble("[\u0015©\u000B7W\u0096ð\"!£Æ");
        }

        /// <summary>
        /// The whole report is built inside Task.Run. Any exception is logged with code 1404 and
        /// its message is appended, so the caller gets the lines written before the failure plus
        /// the error text, not a thrown exception.
        /// </summary>
        public async Task<string> GetStatusReport()
        {
            StringBuilder report = new StringBuilder();

            await Task.Run(() =>
            {
                try
                {
                    // The error sections appear only when an error has been recorded.
                    if (LastIndexError != null)
                    {
                        report.AppendLine("_TMJC¸±®§\u009C\u0095\u0092\u008B\u0080ùöïäÝÚÓÈÁ96/$\u001D\u001A\u0013\u0008\u0001~wleb[PIF¿´".Descramble("\"üIù¶}¢í°+Ñ\u0097"));
                        report.AppendLine("ð®£«\u00ADü\u0080\u0085\u0083\u008Auwz|sM\nT@\\#= 2\r\u0007J}".Descramble("¬vè\u00AD¨´Þ¤") + $"{LastIndexError}");

                        report.AppendLine("JB_69FT7    í»ÖÙãèÏÆ:2>q".Descramble("r8ª@\u0095"));
                    }

                    if (LastSearchError != null)
                    {
                        report.AppendLine("\0yvod]ZSHA¾·¬¥¢\u009B\u0090\u0089\u0086ÿôíêãØÑÎÇ?4-*#\u0018\u0011\u000E\u0007|urk`Y".Descramble(""));
                        report.AppendLine(
                        "æÙ¢¸²°º\u0094Í¹\u009Amkv}m\u0006nF^#=5w\u001B\u001D\u000F\u0016\nõáàø§®".Descramble("\u0095ÍsÞ.Vst\u0093") + $"{LastSearchError}");

                        report.AppendLine("»°©¦\u009F\u0094\u008D\u008A\u0083øñîçÜÕÒËÀ81.'\u001C\u0015\u0012\u000B\0yvod]ZSHA¾·¬¥¢\u009B\u0090".Descramble("\u008F´SîÃ"));
                    }

                    report.AppendLine(
                        "CwnP\u000BaM!3;&| \u0002\u0014\u001B\u0014¼\u00AD".Descramble("qVIý¶±½PÝ") + $"{StartedAt}");

                    report.AppendLine(
                        "\u0013\u0007\u001E\0[Ñì÷úûËØ\u0093ù®½¡¢çÄ".Descramble("¾#ü\u0080gù²\u008F") + $"{FailureCount}");

                    // DateTime.MinValue is treated as "not yet updated", and fixed text is printed
                    // in place of a timestamp.
                    report.AppendLine(
                        "\u00060++F+\u001B\táì°Úû×ËÖ\u0080á".Descramble("t\u0093Yèm")
                        + (LastUpdated == DateTime.MinValue ? "£\u0091\u008Dfx".Descramble("~\u00A0q]ÚüëNêuM") : LastUpdated.ToString())
                        + "UQ£".Descramble("\u009DÊ2ÚDÓm")
                        + $"{Uptime}");

                    report.AppendLine(
                        @"\u0006\u00001+*:&\u001A\ná­ØøØÊ\u007FÄ".Descramble("#oGÐí»;}ßHx .*") + $"{CacheLookups:N0}");

                    report.AppendLine(
                        @"\u008Dü±úðÄ\u008A°´\u008D´\u0089\u008Evkmrs/\u0002V@X`=".Descramble("’þ×<>‹šÐÜÔ¿æ")
                        + $"{(double)CacheHits / (double)CacheLookups:N0}"
                        + "ý\u0089\u0098".Descramble("jZ-ëuj"));

                    report.AppendLine(
                        "A|VF[W'g\u001D0=\u0011\t\u0019X6èéñã\u0098\u0089".Descramble("hZcï\u00805\u001A\u008BÉD®å°»K") + $"{IsRebuilding}");

                    report.AppendLine(
                        "Ü×ÍÚÔ²è\u008D³´\u008A\u008CÒ°oljnx@\u000B|V7}n".Descramble("ù¥h\u0096\u000B?`q³±É\u0013Ç") + $"{IndexedIds.Count}");

                    report.AppendLine(
                        "y0(99-E%\u001D\u001Eäðêò§\u0084".Descramble(" 'Ç@Æà&‚šã") + $"{PendingCount}");

                    report.AppendLine(
                        "Ocp~Z\tyYJ +!3\u0015\u0011O5\u0015áèùüÒ\u0087ÆÔÏã¬¸\u00A0º\u0082Í".Descramble("\u008D¾\u00872\u008D¤æap\u00A0]2o")
                        + $"{ProcessedCount}"
                        + "P\u001E\röùöé\u008F".Descramble("¹¶Ý\"<\u009B"));

                    report.AppendLine(
                        @"\u009B¬pÆ¦\u0002«KäÃ¤µ\u0081lo6|pvm;F^P\u0002\u0014VO".Descramble(">«B®\u0018~CRø\u0004") + $"{Warnings.Count}");

                    report.AppendLine(
                        "B|}E_\u000EvS18$(+\\M".Descramble("VÖ*³0\u001C\u009AL¦²vw") + $"{IsWarm}");

                    report.AppendLine(
                        "\u0013\u000F\u000C\n\u000E]ÅýóðÌÆÌÙÙùê".Descramble("/@\u001BÏ\u0013\u0081") + $"{IsReady}");

                    // Pending ids are listed one per line, and only when there is at least one.
                    if (PendingIds.Count > 0)
                    {
                        report.AppendLine(
                            "\u0017fYSP.4n&(\u0016\t\u001AX\u0016èéñãËÇ×\u008D".Descramble("ó;G¦\u0088\u0008¦»a"));
                        foreach (Guid pendingId in PendingIds)
                        {
                            report.AppendLine(
                                "\u0099".Descramble("B\u00ADJ\u0081õ©ý")
                                + pendingId.ToString()
                                + "9".Descramble("\u008D)uîº"));
                        }
                    }

                    // The index size is the sum of the lengths of every file in the directory.
                    // Dividing by 1e+06 gives decimal megabytes with two places, so 2,500,000
                    // bytes prints as 2.50.
                    long indexSize = 0;
                    foreach (string fileName in directory.ListAll())
                        indexSize += directory.FileLength(fileName);

                    report.AppendLine(
                        "ãÞÄ\u00A0ì¼¼Á¡\u0081\u0092\u0098}63".Descramble("N\u0015È\u0084\rØ")
                        + $"{indexSize / 1e+06:N2}"
                        + "\u001F\u000B\u000F".Descramble("îfO\u009A¦.¬·Å\n\u009D"));

                    // Opens its own DirectoryReader instead of using searcherManager, and the
                    // using block disposes it. NumDocs excludes deleted documents, while
                    // NumDeletedDocs counts deletions that merges have not yet removed.
                    using (IndexReader reader = DirectoryReader.Open(directory))
                    {
                        int documentCount = reader.NumDocs;
                        report.AppendLine(
                            "M\u007F|zzT\r[]b\r?4+\u0008\t\u001D\u000Eò²¯".Descramble("çÄ\u0094Áhóo¾¡\u0097Ç\u0081\u000C") + $"{documentCount:N0}");

                        int deletedCount = reader.NumDeletedDocs;
                        report.AppendLine(
                            "".Descramble("Æ\u008D)e¤O") + $"{deletedCount:N0}");
                    }
                }
                catch (Exception ex)
                {
                    // The same text goes to the log and into the report.
                    var message = "".Descramble("") + ex.Message;
                    logger.Error(MessageFormatter.Format(message), 1404);
                    report.AppendLine(message);
                }
            });

            return report.ToString();
        }

        /// <summary>
        /// Returns true when one document matches both the id term on idFieldName and the numeric
        /// range on the field named by Count, from sinceTicks to the current UTC ticks with both
        /// ends included. If sinceTicks is later than now, the range is empty and the result is
        /// false. Asking for one hit is enough because only existence matters.
        /// </summary>
        private bool HasRecentEntry(Guid id, long sinceTicks)
        {
            if (IsDisabled)
                return false;

            var stopwatch = Stopwatch.StartNew();
            IndexSearcher searcher = searcherManager.Acquire();
            try
            {
                var idQuery = new TermQuery(new Term(idFieldName, id.ToString()));
                // ConstantScoreQuery makes the range filter add no scoring work, because only
                // whether a document matches is used.
                var recentQuery = new ConstantScoreQuery(NumericRangeQuery.NewInt64Range(Count, sinceTicks, DateTime.UtcNow.Ticks, true, true));
                var query = new BooleanQuery();
                query.Add(idQuery, Occur.MUST);
                query.Add(recentQuery, Occur.MUST);
                return searcher.Search(query, 1).ScoreDocs.Length != 0;
            }
            finally
            {
                // Release runs even when the search throws, which keeps every Acquire matched and
                // stops the searcher's reader from staying referenced.
                searcherManager.Release(searcher);
                long elapsed = stopwatch.ElapsedMilliseconds;
                // The elapsed time is logged with code 1542 on every call, including calls where
                // the search failed.
                logger.Warning(MessageFormatter.Format(
                    "#\u000F\u000B\u0016\u0017æî±ñù\u0086ÈÚÏ«½©÷".Descramble("q\u001CÅ\rIÓg°þ¼")
                    + $"{id}"
                    + "".Descramble("ì?î«²6")
                    + $"{elapsed:N0}"
                    + "+\u007Fj\u000E".Descramble("0\u0088\u000EDï_\u0011j<>ã;óÃ")), 1542);
                // Removing the oldest entry before adding keeps RecentTimings as a sliding window.
                // For example, with a size of 50 and 50 entries held, index 0 is dropped and the
                // new entry is appended, so the count stays at 50.
                if (RecentTimings.Count == TimingWindowSize)
                    RecentTimings.RemoveAt(0);
                RecentTimings.Add(elapsed);
            }
        }

        /// <summary>
        /// Matches on DocumentIdField using the Guid's default string form, and returns false when
        /// searching is disabled.
        /// </summary>
        public async Task<bool> ExistsInIndex(Guid id)
        {
            if (IsDisabled)
                return false;

            IndexSearcher searcher = searcherManager.Acquire();
            try
            {
                var query = new TermQuery(new Term(DocumentIdField, id.ToString()));
                return searcher.Search(query, 1).ScoreDocs.Length != 0;
            }
            finally
            {
                searcherManager.Release(searcher);
            }
        }

        /// <summary>
        /// One acquired searcher serves every id, so all checks see the same snapshot of the index.
        /// Ids come back in input order, and an id given twice is listed twice if it is missing.
        /// When disabled, the method returns an empty list, which reports nothing as missing.
        /// </summary>
        public async Task<List<Guid>> FindMissingIds(List<Guid> ids)
        {
            if (IsDisabled)
                return new List<Guid>();

            var missing = new List<Guid>();
            IndexSearcher searcher = searcherManager.Acquire();
            try
            {
                foreach (Guid id in ids)
                {
                    var query = new TermQuery(new Term(DocumentIdField, id.ToString()));
                    if (searcher.Search(query, 1).ScoreDocs.Length == 0)
                        missing.Add(id);
                }
                return missing;
            }
            finally
            {
                searcherManager.Release(searcher);
            }
        }

        /// <summary>
        /// Checks only the in-memory IndexedIds collection and never queries the index.
        /// </summary>
        public async Task<bool> IsIndexed(Guid id)
        {
            return IndexedIds.Contains(id);
        }

        /// <summary>
        /// Becomes true only when the id is in the index but not in IndexedIds. Not in the index
        /// gives false, and in the index and in IndexedIds also gives false.
        /// </summary>
        public async Task<bool> IsStale(Guid id)
        {
            bool stale = await ExistsInIndex(id);
            if (stale)
                stale = !await IsIndexed(id);
            return stale;
        }

        /// <summary>
        /// Logs a start message with code 1610 and records it and a second message in messages.
        /// That same list is passed to SearchById and returned in every SearchResult.
        /// </summary>
        public async Task<SearchResult> PrepareIndexBatch(SearchRequest request,
                                                          CancellationTokenSource cancellation,
                                                          NumericPrecision.SearchMode mode = default,
                                                          bool? strict = null)
        {
            var results = new List<AttachmentRecord>();
            var messages = new List<string>();
            // expanded is true only for Fuzzy and FuzzyAll, and any other mode gives false.
            var expanded = mode == NumericPrecision.SearchMode.Fuzzy ||
                           mode == NumericPrecision.SearchMode.FuzzyAll;

            var startMessage = "ÅéÅÙÆÐ®\u00A0î²¹\u0097Ê\u0090\u0094l'g{<AXPQQf>1:\u0010\n\u0018Y".Descramble("\u0008ì?b6=y#\u0081");
            logger.Warning(MessageFormatter.Format(startMessage), 1610);
            messages.Add(startMessage);
            messages.Add("k/\n\u0002]åçþ¹ÉÉ\u008E×Î¢£¿ø¬\u0083\u008C\u0086\u0098k*xvyI\u0017".Descramble("k1ôÏ¦?\u0085\u00813~þq\u0017"));

            // int.MaxValue removes any cap on the number of documents fetched for the id.
            List<Document> documents = SearchById(request.Id, int.MaxValue, messages, cancellation);
            // With no documents, an empty result list is returned along with the messages gathered
            // so far.
            if (documents.Count == 0)
                return new SearchResult(results, messages);

            // The documents found, the expanded flag and strict are passed to BuildResults, also
            // with no cap on the result count.
            results = BuildResults(request, documents, int.MaxValue, cancellation, expanded, null, strict);
            return new SearchResult(results, messages);
        }
    }
}
