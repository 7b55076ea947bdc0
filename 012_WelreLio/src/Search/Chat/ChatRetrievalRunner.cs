/*
 * Measures how long three kinds of search take for a series of queries and returns their average
 * durations, the queries used and any errors. RunRetrievalAsync first resolves a brain context
 * through the injected provider. Each iteration then takes a query from QueryProvider, or builds a
 * random one, and runs three timed searches in a fixed order: the chosen brain, the other listed
 * brains, and all of them together. The instance field holding the cancellation source is shared
 * by RunRetrievalAsync and Cancel, so Cancel stops whichever run most recently replaced it. Logger
 * names and log texts are produced at run time by DecodeString.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Searching;
using WelreLio.Brains;
using WelreLio.Sys.Logging;

namespace WelreLio.Search.Chat
{
    /// <summary>
    /// Runs timed chat retrieval searches
    /// </summary>
    public class ChatRetrievalRunner
    {
        /// <summary>
        /// Passed as the result-count argument to each of the three searches, so every stage asks
        /// for the same limit.
        /// </summary>
        private const int MaxResults = 150;
        private readonly ISearcher _searcher;
        /// <summary>
        /// Used once per run to turn the account and brain ids into a BrainContext; without a
        /// context the run records no timings.
        /// </summary>
        private BrainContextProvider _brainContextProvider;
        /// <summary>
        /// Reassigned at the start of each successful run, so a Cancel call made before a run
        /// starts does not affect that run.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Initializes a new instance with the specified searcher
        /// </summary>
        public ChatRetrievalRunner(ISearcher searcher, BrainContextProvider brainContextProvider)
        {
            _searcher = searcher;
            _brainContextProvider = brainContextProvider;
        }

        /// <summary>
        /// Resolved once, when the type is initialized, with a name produced by DecodeString.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("KNHvI# >y\r\0\r\u0001\u0019é¦ÜóüÖÈÚí¥´º°®", "k\u008DXÍ\u0087²"));
        /// <summary>
        /// Character pool for CreateRandomQuery; each random query character is drawn from this
        /// string.
        /// </summary>
        private static readonly string QueryCharacters = "\u00C8\u00D2\u00D4\u00DA\u00E0\u00EA\u00F4\u00F2\u0088\u0082\u0084\u009A\u0090\u00AA\u00A4\u00A2\u00A8S[[CKsskc!%-19\u0005\r\u0019\u0011\u0015\u00ED\u00E1\u00F9\u00F5\u00CD\u00D9\u00C1\u00C5\u00CD\u00B1\u00B9\u00A5\u00AD\u0099\u0091\u0095";

        /// <summary>
        /// Reverses a per-character XOR: each output character is the input character XORed with a
        /// mask that depends on the key and the character's position, so applying the same key
        /// twice restores the text.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // Only the first four key characters matter, and the key must have at least four;
            // their sum is truncated to a char and becomes the seed.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The modulo binds tighter than the XOR, so the mask is (seed + 7i) % 255; with a
                // seed of 100, index 2 is XORed with 114 and index 30 with (100 + 210) % 255 = 55.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Builds a query of exactly length characters chosen independently and uniformly from
        /// QueryCharacters; a length of 0 yields an empty string.
        /// </summary>
        private static string CreateRandomQuery(int length)
        {
            var builder = new System.Text.StringBuilder();
            for (int i = 0; i < length; i++)
            {
                // Random.Next's upper bound is exclusive, so index always falls within
                // QueryCharacters.
                int index = RandomGenerator.Next(0, QueryCharacters.Length);
                builder.Append(QueryCharacters[index]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Shared by every instance and every call of CreateRandomQuery.
        /// </summary>
        private static Random RandomGenerator = new Random();

        /// <summary>
        /// Runs the retrieval searches repeatedly and collects their average durations
        /// </summary>
        public async Task<ChatRetrievalResult> RunRetrievalAsync(Guid accountId, Guid brainId, List<Guid> brainIds, int iterationCount)
        {
            var result = new ChatRetrievalResult();
            // -1 marks a stage with no successful sample; it is what the result reports when the
            // context lookup fails or a stage never succeeds.
            double averageTotal = -1;
            double averageBrainSearch = -1;
            double averageOtherBrainsSearch = -1;
            double averageAllBrainsSearch = -1;
            // Each stage keeps its own list because a failed stage skips the later stages of that
            // iteration, so the lists can end up with different lengths.
            List<long> brainSearchTimes = new List<long>();
            List<long> otherBrainsSearchTimes = new List<long>();
            List<long> allBrainsSearchTimes = new List<long>();
            List<long> totalTimes = new List<long>();
            BrainContext brainContext;
            bool brainFlag;
            // When no context is found, only an error is logged and the loop is skipped, so the
            // result carries no queries and all averages stay at -1.
            if (!_brainContextProvider.TryGetBrainContext(accountId, brainId, out brainContext, out brainFlag))
            {
                Logger.Error(LogFormatter.Format("\u0018\fHVd`RXVJ\u0010pf\u0015\u0007\u000BM\rOW@YLCI]J\n_\u0001\r\u0002\u007F\u0017sx~\u0004\u0003\u0005\u0014#+12sgaPZpsmwxq\u0085\u008C\u008Ab\u0080in`$'/ur\u0082\u0002\u000F" + $"{brainId}"), 73);
            }
            else
            {
                // A fresh source per run keeps a cancellation from an earlier run from stopping
                // this one.
                _cancellationTokenSource = new CancellationTokenSource();
                var totalStopwatch = System.Diagnostics.Stopwatch.StartNew();
                for (int iteration = 0; iteration < iterationCount; iteration++)
                {
                    // Cancellation is checked before each stage; breaking out still logs the total
                    // elapsed time and returns the averages gathered so far.
                    if (_cancellationTokenSource.IsCancellationRequested) break;
                    string query = QueryProvider.GetNextQuery();
                    // A missing query falls back to six random characters, so the following empty
                    // check only guards against QueryCharacters itself being empty.
                    if (string.IsNullOrEmpty(query)) query = CreateRandomQuery(6);
                    if (string.IsNullOrEmpty(query))
                    {
                        Logger.Error(LogFormatter.Format(DecodeString("\u0004L&}~`rl`bnYPv|ey}wv\u0002\u008C\u008A\u0001\u0017\u0015\u000B\u005C\u0003        \u0016\u000E\u001C\u0004\n\u0002\u0005x\u008D\u0013\u007F\u0083{\u000E\u000CHP^d!UW[Y@^jlz/\bNDR\u0082\u0083O5[q=:98\u0012>\u0014\u0004\u0018\u0001\u001D[?PJMG<&+A[:74d{\"|p~v\u0004\u0002\u0004\u001D\u0006\f\u000B", "ÇËÜÐÁ8")), 90);
                        continue;
                    }
                    // The query is recorded before any search runs, so queries whose searches fail
                    // still appear in Queries.
                    result.Queries.Add(query);
                    // The iteration stopwatch starts before the first search and covers all three
                    // searches plus their logging.
                    System.Diagnostics.Stopwatch iterationStopwatch = System.Diagnostics.Stopwatch.StartNew();
                    System.Diagnostics.Stopwatch brainSearchStopwatch = System.Diagnostics.Stopwatch.StartNew();
                    SearchResults brainResults;
                    try
                    {
                        brainResults = await _searcher.SearchBrainAsync(query, MaxResults, brainContext, null, _cancellationTokenSource, SearchParameters.SearchKind.Default);
                    }
                    catch (Exception exception)
                    {
                        string errorMessage = DecodeString("\u0019=?\u0019\u0018\n\u0015\táï²üÒÕÁÇ\u009C´¢¸´ºÆ\u009D\u0091\u0089eecuvHJ\u0014X7;\"20\u0011L\u0011\u0008àáá¶îÁÊÀÚ¨ç¨º®Ã\u009B\u0084\u009Dr~.7", "?J\u008D5,\u0081?r") + query + DecodeString("âéî\u0086·\u008A\u009A\u0081\u0091n` ;<fRR]O2$;5XI", "!\u0002g\u0001\u0004\u0005y#vW+\u000E\u0007@Y@MS(") + exception.Message;
                        // Errors are keyed by query text; the catch then moves to the next
                        // iteration, so the remaining stages and the total time for this query are
                        // not measured.
                        result.Errors.Add(query, errorMessage);
                        Logger.Error(LogFormatter.Format(DecodeString("\u000B\u008F\u0087\u009F\u009D\u0093\u0099\u009F\u0089\u0084닯뵩\u00BF\u00BA\u0097\u00A0\u00DD\u00C1\u00F2]]g}}px$\u000F)=:((4\u0012=~\u008C\u0082━鷪릅멮\uE1EA", "W\u001Bî\u007F\u0017Ç,") + query + DecodeString("\u0018oh\u001C=4\u0014\u001B\u001B\u0017ç©\u00A0µÙÛÉÔÈË¯¢ºáÂ", "") + $"{exception}"), 106);
                        continue;
                    }
                    brainSearchTimes.Add(brainSearchStopwatch.ElapsedMilliseconds);
                    // The average is recomputed over every successful sample so far, so it is a
                    // running mean: brain times of 40 and 60 ms give 50.
                    averageBrainSearch = System.Linq.Enumerable.Average(brainSearchTimes);
                    Logger.Info(LogFormatter.Format(DecodeString("sJWQ\u007FmoUS^]es9c\u007Fy>", "Ús\u0015<é[)Í¦\u0010") + query + DecodeString("1:HF\u000F", "\u0013K`T\u0094}") + $"{brainSearchStopwatch.ElapsedMilliseconds}" + DecodeString(")NT\u007F@BI!U_QS[bY{}{ufplrkDbTKcNn`HernoTi43m\u00FD\u00F0\u0009\u0005\007lq{rj", "@jÐLª\u001A©\u000CÍ\u0084") + $"{brainResults?.Items?.Count}" + DecodeString("", "U\rN¶ÆÓ¼â\u0087¸KÅ")), 113);
                    Logger.Info(LogFormatter.Format(DecodeString("4\u000B÷þöôÕ\u0088ÍÄÜ\u00AD¥òª\u0085\u0086\u009C\u0096\u0094$jd|RFIP\u0006c", "\u0003-öP¬.") + $"{averageBrainSearch}" + DecodeString("Ï", "yª\u00AD\u0010£\u0083)")), 114);

                    if (_cancellationTokenSource.IsCancellationRequested) break;
                    System.Diagnostics.Stopwatch otherBrainsSearchStopwatch = System.Diagnostics.Stopwatch.StartNew();
                    SearchResults otherBrainsResults;
                    try
                    {
                        // The current brain is removed from the caller's own list, so the
                        // other-brains search excludes it and the caller sees the list without it
                        // afterwards.
                        brainIds.Remove(brainContext.BrainId);
                        // The user id comes from the resolved context, so every search in the run
                        // acts for the context's user.
                        otherBrainsResults = await _searcher.SearchOtherBrainsAsync(query, MaxResults, brainContext.Client.User.UserId, brainIds, null, _cancellationTokenSource, SearchParameters.SearchKind.Default);
                    }
                    catch (Exception exception)
                    {
                        string errorMessage = DecodeString("瑹궷\u00DD\u00A5\u00AC\u00B8\u00A2\u00A4\u00B8\u00B3\u00A7\u00B1\\:rm|mi\u001F*$<'получа : \uED4F \uE615", "\uD14F\uF65Aхла") + query + DecodeString("\u0085\u0080\u0095ï¨£¡¨¶\u0088\u008AÚÕ#Oi{zVY]T,sp", "ç<\u0085ý÷") + exception.Message;
                        result.Errors.Add(query, errorMessage);
                        Logger.Error(LogFormatter.Format(DecodeString("ñÅ×Á°¢\u00AD¡¹\u0087Ê\u0094\u008Arh|5kKC]]\u001F6(&=\r\u001B\u001D\u001E\u0010â¬üîÉÍÝ\u0096ß¶ª»·\u0093Ç\u009D\u0090\u009Dvhz9FH\\\u0015M6/#!\u007FD", "ËË¬`Ð:<#\u001C§") + query + DecodeString("·²\u0083ùÚÑÏ¶¤º¼ÌÇÐ²\u0086ehdoKF^\r\u001E", "\u000BcÎX6\"\u0091Ñ\u0019") + $"{exception}"), 130);
                        continue;
                    }
                    otherBrainsSearchTimes.Add(otherBrainsSearchStopwatch.ElapsedMilliseconds);
                    averageOtherBrainsSearch = System.Linq.Enumerable.Average(otherBrainsSearchTimes);
                    Logger.Info(LogFormatter.Format(DecodeString("4\u000E\0\u001Fïõãðø\u0083ùÔÙÍ¥¥ô²\u008CÉ\u009F\u0083\u0096c\u007F4yPHYYMe*<(AJ", "늺\u1753홚ﹿ맰маుŭԥޭ") + query + DecodeString("âç§»ü", "Â\u0004ã\u0016") + $"{otherBrainsSearchStopwatch.ElapsedMilliseconds}" + DecodeString("6pW\u000BEP4/n", "/t[\u0017\u0087") + $"{otherBrainsResults?.Items?.Count}" + DecodeString("\tBRM0 ')O", "\u00ADXZÈw\u000C")), 137);
                    Logger.Info(LogFormatter.Format(DecodeString("=\rèâüµþÑËØÖÌæ¾±º\u0090\u008A\u0098×\u009FphfzEL\n\u0017", "|8íÏ¥ì\u0010V") + $"{averageOtherBrainsSearch}" + DecodeString("¶", "\r\u0007\\(ï9¢Ø=ÅÒuõ\u00A0")), 138);

                    if (_cancellationTokenSource.IsCancellationRequested) break;
                    System.Diagnostics.Stopwatch allBrainsSearchStopwatch = System.Diagnostics.Stopwatch.StartNew();
                    SearchResults allBrainsResults;
                    try
                    {
                        // A copy is made so that adding the current brain back does not change
                        // brainIds, which later iterations reuse.
                        List<Guid> allBrainIds = new List<Guid>(brainIds);
                        // The all-brains list is the other brains plus the current one, so this
                        // stage covers the union of the first two.
                        allBrainIds.Add(brainContext.BrainId);
                        allBrainsResults = await _searcher.SearchAllBrainsAsync(query, MaxResults, brainContext.Client.User.UserId, allBrainIds, null, _cancellationTokenSource, SearchParameters.SearchKind.Default);
                    }
                    catch (Exception exception)
                    {
                        string errorMessage = DecodeString("", "%3ÆUÝ:Ð\u0086gÓ\u0016ì¨\u0008iU¸É\\") + query + DecodeString("", "") + exception.Message;
                        result.Errors.Add(query, errorMessage);
                        Logger.Error(LogFormatter.Format(DecodeString("#\u0013áóâüÃÓËÑ\u009C¦¸£·\u00ADÆ\u009A\u009C\u0092oo1hzTK[I/ >0~\u0015\u0019\u0011\u0016èë¯ôïÅÂÜÊà´«´®\u0080\u0082Ñ\u009Eou.diFXH\u0018\u001D", "B\u000CgÀG\u0019X") + query + DecodeString("", "£ü§\u0011v®Øeà3") + $"{exception}"), 154);
                        continue;
                    }
                    // Reached only when all three searches succeeded in this iteration, which is
                    // also the only case where a total time is recorded.
                    allBrainsSearchTimes.Add(allBrainsSearchStopwatch.ElapsedMilliseconds);
                    averageAllBrainsSearch = System.Linq.Enumerable.Average(allBrainsSearchTimes);
                    Logger.Info(LogFormatter.Format(DecodeString("xJD[+9?<\u0004G=\u0010\u001Dñéù¸öÈ\u008DÄÎ\u00A0¥¹´þ\u0087\u009E\u0092\u0093lz0qqW\u000C\u0011", "êµ.YëìÐq©ë1d") + query + DecodeString("þÃ\u0083\u009FØ", "2\"ÂÅ\u0012ÀúfF") + $"{allBrainsSearchStopwatch.ElapsedMilliseconds}" + DecodeString("", "") + $"{allBrainsResults?.Items?.Count}" + DecodeString("Ë\u0080\u009Cr}cbn\n", "\u001B¡4ú9mfíj")), 161);
                    Logger.Info(LogFormatter.Format(DecodeString("", "ð\u0088¹\u001F´×yFï") + $"{averageAllBrainsSearch}" + DecodeString("\u008D", "\u0086ÖmØ,\u008C³Òu\u00AD")), 162);

                    // The total per iteration is measured from before the first search, so it is
                    // at least the sum of the three stage times.
                    totalTimes.Add(iterationStopwatch.ElapsedMilliseconds);
                    // With totals of 120 and 180 ms recorded, the average total is 150.
                    averageTotal = System.Linq.Enumerable.Average(totalTimes);
                    Logger.Info(LogFormatter.Format(DecodeString("/ãÿòôÐÄÕÓ\u009E£¹¿¶Á\u008A\u009D\u0097\u0094k,@\u007F@ZL^\u001D\"$ yB", "õ¸ðß6j\u0096ûáR") + query + DecodeString("\u0085\u008EÜÒã", "!{ÁI\u009A\u001BÜ\u009Fv") + $"{iterationStopwatch.ElapsedMilliseconds}" + DecodeString("j<+q", "")), 168);
                    Logger.Info(LogFormatter.Format(DecodeString("¿tdc6\u007FVJ[W`4+4.\0\u0002Q\u0019\tãÿõüÇ\u0093\u0090", "ÓoåÐ£µ^ÎNûËB7y") + $"{averageTotal}" + DecodeString("\u0091", "")), 169);
                }
                // Logs the wall-clock time for the whole loop, which includes skipped and failed
                // iterations as well as successful ones.
                Logger.Info(LogFormatter.Format(DecodeString("»\u0097\u008Bgg}{x@\u000BA\\!5-=|\u0017\u000F\u0002\u000C_ïã´", "ô\t3º|q\u000B\u0095jâ¥\u0091") + $"{totalStopwatch.ElapsedMilliseconds}" + DecodeString("}d0", "")), 172);
            }
            // Averages are copied into the result only here, after the loop or the failed lookup,
            // so stages that never succeeded report -1.
            result.AverageTotalMilliseconds = averageTotal;
            result.AverageBrainSearchMilliseconds = averageBrainSearch;
            result.AverageOtherBrainsSearchMilliseconds = averageOtherBrainsSearch;
            result.AverageAllBrainsSearchMilliseconds = averageAllBrainsSearch;
            return result;
        }

        /// <summary>
        /// Cancels the current retrieval operation
        /// </summary>
        public void Cancel() => _cancellationTokenSource.Cancel();
    }
}
