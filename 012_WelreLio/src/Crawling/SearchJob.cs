/*
 * Times three kinds of search for each of a series of queries and reports their mean durations.
 * SearchAsync first builds one SearchRequest from the source and target ids. For each iteration it
 * then runs a request search, a scoped search and an excluding search in that order, timing each
 * with its own Stopwatch and keeping a running mean per stage and for the whole iteration. Stop
 * cancels the token source that SearchAsync creates at its start and passes to every searcher
 * call. Log text is held in scrambled form and turned back into readable text by Unscramble.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
namespace WelreLio.Crawling
{
    /// <summary>
    /// Runs a series of searches and records the mean duration of each search path.
    /// </summary>
    public class SearchJob
    {
        /// <summary>
        /// Passed as the result limit to all three searcher calls.
        /// </summary>
        private const int MaxResults = 150;
        /// <summary>
        /// Built during static initialisation, so Unscramble must succeed on this text and key
        /// before the class can be used.
        /// </summary>
        private static readonly ILogger _log = LogManager.GetLogger(Unscramble("÷ÂÔúÍ§¤ºõ±\u008C\u0091\u0085\u009Dn#G~C[S_j ?'?\u0013", ""));

        private readonly ISearcher _searcher;
        private ItemCounter _itemCounter;
        /// <summary>
        /// Cancel this to stop a running job.
        /// </summary>
        private System.Threading.CancellationTokenSource _cancellation = new System.Threading.CancellationTokenSource();

        /// <summary>
        /// Initialised to an empty list.
        /// </summary>
        private System.Collections.Generic.List<string> _names = new System.Collections.Generic.List<string>();

        public SearchJob(ISearcher searcher, ItemCounter itemCounter)
        {
            _searcher = searcher;
            _itemCounter = itemCounter;
        }

        /// <summary>
        /// Picks length characters, each uniformly from Charset via the shared _random. A length of
        /// 0 or less gives an empty string.
        /// </summary>
        private static string RandomString(int length)
        {
            var builder = new StringBuilder();
            for (int index = 0; index < length; index++)
            {
                var position = _random.Next(0, Charset.Length);
                builder.Append(Charset[position]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Runs the given number of searches and returns the collected queries, errors and mean durations.
        /// </summary>
        public async Task<SearchResult> SearchAsync(Guid sourceId, Guid targetId, List<Guid> excludedIds, int iterations)
        {
            // Queries and Errors are filled as the loop runs. The four means are copied in only at
            // the end.
            var result = new SearchResult();

            // -1 marks a stage with no successful sample. It is returned as-is if request creation
            // fails, if iterations is 0 or less, or if every attempt at that stage failed.
            double meanTotalTime = -1;
            double meanRequestSearchTime = -1;
            double meanScopedSearchTime = -1;
            double meanExcludingSearchTime = -1;

            var requestSearchTimes = new List<long>();
            var scopedSearchTimes = new List<long>();
            var excludingSearchTimes = new List<long>();
            var totalTimes = new List<long>();

            // If the request cannot be built, no search runs and the result comes back with no
            // queries and every mean at -1.
            if (!_itemCounter.TryCreateRequest(sourceId, targetId, out SearchRequest request, out _))
            {
                _log.Error(MessageFormatter.Format(Unscramble("\u008B§®\u008C\u0098Ñ\u008Fhnbp<WXHQQ!m 4B\u000E\u0015\u0003^çþòóÏ\u0088ÌÙÓ°®ª\u00ADÀ\u0081\u0081\u0087Æ$", "") + $"{targetId}"));
            }
            else
            {
                // A fresh source is made per run. A Stop called before this point therefore
                // cancels only the previous source and does not stop this run.
                _cancellation = new System.Threading.CancellationTokenSource();
                var overallWatch = Stopwatch.StartNew();
                for (var iteration = 0; iteration < iterations; iteration++)
                {
                    // Checked at the top of each iteration and again between stages. A cancel
                    // stops the loop at the next check, and means already computed are kept.
                    if (_cancellation.IsCancellationRequested) break;

                    var query = QueryGenerator.Next();
                    // Falls back to a six-character random query when the generator yields
                    // nothing. Only a still-empty value is skipped, and it is not counted as a
                    // query.
                    if (string.IsNullOrEmpty(query)) query = RandomString(6);
                    if (string.IsNullOrEmpty(query))
                    {
                        _log.Error(MessageFormatter.Format(Unscramble("XDE__%h;9}\u0003\u000E\u0006YòæàñóÎ\u008AôÖØª¤§³Â\u009E\u009F\u0085\u009A(", "wåÞá£Ý")));
                        continue;
                    }

                    // Recorded before any search runs, so queries that fail at any stage still
                    // appear in Queries.
                    result.Queries.Add(query);

                    // The total watch starts before the request watch and runs across all three
                    // stages and the trace logging between them.
                    var totalWatch = Stopwatch.StartNew();
                    var requestWatch = Stopwatch.StartNew();
                    SearchHits requestHits;
                    try
                    {
                        requestHits = await _searcher.RequestSearchAsync(
                            query, MaxResults,
                            request,
                            null,
                            _cancellation,
                            NumericPrecision.SearchMode.Default
                        );
                    }
                    catch (Exception ex)
                    {
                        var message = Unscramble(".ììèçûÆØÖÞá\u00AD½¤²\u0096Ë\u0085\u0091hdj6mAYTV2*';;C\t\u0004\n\rããà»ÀÛÑÞÐå¿¶»\u0093\u008B\u0087Ö\u009Bj~3kTM]O\u001Df", "¬\u001CÔÝ\u008AÇ") + query + Unscramble("", "6¾\u0004^") + ex.Message;
                        result.Errors.Add(query, message);
                        _log.Error(MessageFormatter.Format(Unscramble("", "ï±ìÜ\u00867\u007FAò") + query + Unscramble("·²\u0083ùÚÑÏ¶¤º¼ÌÇÐ²\u0086ehdoKF^\r\u001E", "\tù[7]|") + $"{ex}"));
                        continue;
                    }

                    requestSearchTimes.Add(requestWatch.ElapsedMilliseconds);
                    // Re-averages every sample so far after each success. For example, samples of
                    // 10, 20 and 30 ms give a mean of 20.
                    meanRequestSearchTime = requestSearchTimes.Average();

                    _log.Trace(MessageFormatter.Format(Unscramble("", "ð¯Rv\u008C?Ö") + query + Unscramble("GL\u001A\u0014¡", "Â\u0008í¬\u0091ÉW¤¦") + $"{requestWatch.ElapsedMilliseconds}" + Unscramble("Ä\u0086\u0081Ùva{~=", "qý U×R¼\u008D(uLÁ4\u0081") + $"{requestHits?.Results?.Count}" + Unscramble("\u00ADæþÑÜÜÃÍë", "")));
                    _log.Trace(MessageFormatter.Format(Unscramble("óÂÌ·©½®Á\u008A\u009D\u0097\u0094k,`\u007F@ZL^\u001D%=7+\u0001\0\u000BO\\", "") + $"{meanRequestSearchTime}" + Unscramble("`", "\u009C÷Z_JøÈpÊ")));

                    if (_cancellation.IsCancellationRequested) break;

                    var scopedWatch = Stopwatch.StartNew();
                    SearchHits scopedHits;
                    try
                    {
                        // Removes the context id from the caller's own list, and the change
                        // persists after the method returns. The scoped search therefore runs
                        // without that id excluded.
                        excludedIds.Remove(request.ContextId);
                        scopedHits = await _searcher.ScopedSearchAsync(
                            query, MaxResults,
                            request.Source.Scope.Id,
                            excludedIds,
                            null,
                            _cancellation,
                            NumericPrecision.SearchMode.Default
                        );
                    }
                    catch (Exception ex)
                    {
                        var message = Unscramble("dVZ>=18\u0016\u000C\u0014W\u001B÷þüè\u0081ßÇßÑ¡ë¢¼\u0092\u0081\u0081\u0087\u0091meu9OSFPNc(#96\u0008\u001ET\u0008çèâôö\u0085ÊÜÈá¹º³¯\u009DËÐ", "y1R4Ág7cÌ") + query + Unscramble("ª¡¶ÎÏÂÂÉ©©©ûòÃ¯\u0089\u009Bewz|sM\u0010\u0011", "Mðeä¶çß(\u0004Ëp\u0085ÃW") + ex.Message;
                        result.Errors.Add(query, message);
                        _log.Error(MessageFormatter.Format(Unscramble("tFJNM!(&<\u0004G\u000B\u0007\u000Eìø±ï÷ÏÁÑ\u009B²¬¢±±\u0097\u0081\u009A\u0094e)\u007Fcv@^\u0013X3)&8.D\u0018\u0017\u0018òäæµúÌØ\u0091ÉÊ£¿\u00ADûÀ", ".1IxOQb") + query + Unscramble("º±\u0086þßÒ²¹¹¹¹ËÂÓ¿zjugjLC]\0a", "Ò±Ó@\u0080") + $"{ex}"));
                        continue;
                    }

                    scopedSearchTimes.Add(scopedWatch.ElapsedMilliseconds);
                    meanScopedSearchTime = scopedSearchTimes.Average();

                    _log.Trace(MessageFormatter.Format(Unscramble("ØêäûËÙßÜ¤ç\u009D°½\u0091\u0089\u0099Øii.zhKOC\u0018]4,=5\u0011I\u0016\u0018\u000C¥®", "") + query + Unscramble("©²ðÎ\u0087", "³>¾Ú1¹%V\u0013") + $"{scopedWatch.ElapsedMilliseconds}" + Unscramble("\u000C^Ia?&\"5D", "\u009D\u0015Ë\u00AD¦gá~") + $"{scopedHits?.Results?.Count}" + Unscramble("©âòíÐÀÇÉï", "ìÃ\u009C<\u0005\r;´")));
                    _log.Trace(MessageFormatter.Format(Unscramble("", "c|\u000CÍ\u0087(\u009D¤\u000CÇ\t") + $"{meanScopedSearchTime}" + Unscramble(":", "äÕ4%\u001C-©xU\u0095")));

                    if (_cancellation.IsCancellationRequested) break;

                    var excludingWatch = Stopwatch.StartNew();
                    SearchHits excludingHits;
                    try
                    {
                        // Copies the list and appends the context id. The excluding search leaves
                        // it out while the caller's list gains nothing.
                        var excluded = new List<Guid>(excludedIds) { request.ContextId };
                        excludingHits = await _searcher.ExcludingSearchAsync(
                            query, MaxResults,
                            request.Source.Scope.Id,
                            excluded,
                            null,
                            _cancellation,
                            NumericPrecision.SearchMode.Default
                        );
                    }
                    catch (Exception ex)
                    {
                        var message = Unscramble("ðÂÖÂ±\u00AD¬¢¸\u0080Ë\u0097\u008Bsg}6jLB^\\`7+':\u000C\u0018\u001C\u0011\u0011á\u00ADäîÀÅÙÔ\u009E§¾²³\u008F\u009BÏ\u0085\u0098d~pr\u0001N@D\u001D5>7+\u0019GL", "öaãi6\u0006ò±ÜÂçVb") + query + Unscramble("¬»¼ðÁØÈÏ¯£³õÌÉµ\u008F\u009Dc}`rMG\n\u0017", "Z(ÅF\u0005íz5óå") + ex.Message;
                        result.Errors.Add(query, message);
                        _log.Error(MessageFormatter.Format(Unscramble("Dvz^]QX6,4w;\u0017\u001E\u001C\u0008¡ÿçÿñÁ\u008BÂÜ²¡¡§±\u008A\u0084\u0096Øprlyu@\nSJ^/#'{\u0011\u000C\u0011\u0005\u001Dí¬õõÓ\u0088ÞÃØ¶²òû", "\u00964\u00142¨x") + query + Unscramble("", "`\u001D\u007FºðÛq ") + $"{ex}"));
                        continue;
                    }

                    excludingSearchTimes.Add(excludingWatch.ElapsedMilliseconds);
                    meanExcludingSearchTime = excludingSearchTimes.Average();

                    _log.Trace(MessageFormatter.Format(Unscramble("", "Ü\u007FzÒ9t7¿Õ+") + query + Unscramble("8\u0001AA\u0016", "") + $"{excludingWatch.ElapsedMilliseconds}" + Unscramble("", "HÏ_ö,tÒÆü+\u0084.D") + $"{excludingHits?.Results?.Count}" + Unscramble("Q\n\u001AõøøïÑ\u0087", "½\u0006u8¶")));
                    _log.Trace(MessageFormatter.Format(Unscramble("", "Ãë_HGq=V") + $"{meanExcludingSearchTime}" + Unscramble("Ó", "6¨ê4\u009D1vêK")));

                    // Only iterations where all three stages succeeded add a total sample.
                    totalTimes.Add(totalWatch.ElapsedMilliseconds);
                    meanTotalTime = totalTimes.Average();

                    _log.Trace(MessageFormatter.Format(Unscramble("úÔÊÙ©¿¹¾\u0086É\u0096\u0082\u0092j-viC@^\u0017m -!9\tH\t\u0019\u000F¤©", "") + query + Unscramble("ÏÔ\u0092m*", "TÃ\\y1Óü\u0088p") + $"{totalWatch.ElapsedMilliseconds}" + Unscramble("©ýä°", "Ö×â÷`\u008A³n\u0011Ç")));
                    _log.Trace(MessageFormatter.Format(Unscramble("ÑëÉÀ\u0093Ø³©¦¸ý\u0097\u008E\u0093\u008Bb`/wkAYS^%}n", "/¦2\u008F\u000EyA") + $"{meanTotalTime}" + Unscramble("\u009A", "")));
                }
                // Logs the wall time of the whole loop, including skipped and failed iterations.
                _log.Trace(MessageFormatter.Format(Unscramble("", "zßqys:\u009D") + $"{overallWatch.ElapsedMilliseconds}" + Unscramble("#&r", "ò\r\\ñÀ\u000BÇ@BZøÞu")));
            }

            result.MeanTotalTime = meanTotalTime;
            result.MeanRequestSearchTime = meanRequestSearchTime;
            result.MeanScopedSearchTime = meanScopedSearchTime;
            result.MeanExcludingSearchTime = meanExcludingSearchTime;
            return result;
        }

        /// <summary>
        /// Cancel the current job if it is running.
        /// </summary>
        public void Stop()
        {
            // Cancels whichever source the latest SearchAsync created, or the initial one if no
            // run has started. The loop sees this at its next check, and any searcher call that
            // watches the source may also end early.
            _cancellation.Cancel();
        }

        /// <summary>
        /// Sums the first four characters of key into a char seed. Each character is then XORed
        /// with (seed + index * 7) % 255. For example, with seed 300 the masks are 45, 52, 59 and
        /// so on. XOR undoes itself, so applying the same key twice returns the input.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Shared by every RandomString call.
        /// </summary>
        private static Random _random = new Random();
        /// <summary>
        /// Unscrambled once at type initialisation and used by RandomString as its alphabet.
        /// </summary>
        private readonly static string Charset = Unscramble("abcdefghijklmnopqrstuvwxyz0123456789", "å¡H÷S\u0091\u009Ev\u001BÝ");


    }
}
