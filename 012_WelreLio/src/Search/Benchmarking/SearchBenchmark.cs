/*
 * Runs a search timing benchmark that, for a set number of iterations, picks a query and runs a
 * brain search, a master search and a combined search with it in turn, timing each with its own
 * stopwatch. RunAsync first looks the brain up in the registry and returns an empty result if that
 * fails. Each successful phase adds a sample and refreshes a running average, and the averages are
 * copied into the BenchmarkResult at the end. Cancel trips the token source that RunAsync creates
 * anew and passes to every search call, and the loop checks it before each phase.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Model;
using WelreLio.Search.Engine;
using WelreLio.Sys.Logging;

namespace WelreLio.Search.Benchmarking
{
    /// <summary>
    /// One instance keeps one searcher and registry, while the cancellation source field is the
    /// state shared between RunAsync and Cancel.
    /// </summary>
    public class SearchBenchmark
    {
        /// <summary>
        /// Passed as the result limit to each of the three search calls.
        /// </summary>
        private const int MaxResults = 150;
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("", ""));
        /// <summary>
        /// Static, so every instance draws fallback query characters from the same generator.
        /// </summary>
        private static Random _random = new Random();

        private readonly ISearcher _searcher;
        private BrainRegistry _brainRegistry;
        /// <summary>
        /// Set up front so Cancel can be called before any run without a null source; RunAsync
        /// replaces it at its start.
        /// </summary>
        private CancellationTokenSource _cancellationSource = new CancellationTokenSource();
        private List<string> _queries = new List<string>();

        public SearchBenchmark(ISearcher searcher, BrainRegistry brainRegistry)
        {
            _searcher = searcher;
            _brainRegistry = brainRegistry;
        }

        /// <summary>
        /// Appends length characters, each drawn uniformly from QueryCharacters, so a length of 6
        /// yields a six-character string and a length of 0 yields an empty one.
        /// </summary>
        static private string GenerateRandomQuery(int length)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                int index = _random.Next(0, QueryCharacters.Length);
                builder.Append(QueryCharacters[index]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Returns the result object with empty queries and averages when the brain lookup fails,
        /// and averages of -1 for any phase that never succeeded, for example when iterations is
        /// zero or negative.
        /// </summary>
        public async Task<BenchmarkResult> RunAsync(Guid userId, Guid brainId, List<Guid> brainIds, int iterations)
        {
            BenchmarkResult result = new BenchmarkResult();
            double averageTotalTime = -1; // Initialize to -1 to indicate not set
            double averageBrainSearchTime = -1;  // Initialize to -1 to indicate not set
            double averageMasterSearchTime = -1; // Initialize to -1 to indicate not set
            double averageCombinedSearchTime = -1;     // Initialize to -1 to indicate not set
            List<long> brainSearchTimes = new List<long>();
            List<long> masterSearchTimes = new List<long>();
            List<long> combinedSearchTimes = new List<long>();
            List<long> totalTimes = new List<long>();

            if (!_brainRegistry.TryGetBrain(userId, brainId, out Brain brain, out bool isOwner))
            {
                Logger.LogError(LogMessage.Create(Decode("\u0014*-\t\u001FT\u000Cêàüò¾ÑÞÊÓ¯¯ï¢²Ä\u008C\u0097\u008D!j}wtJ\u000BQV.3+-(C\u000C\u001E\nE¦", "ãTi¯\u000EÜÎ") + $"{brainId}"));

                return result;
            }

            // A fresh source per run means a Cancel made before this call does not stop it, while
            // a Cancel made during the run does.
            _cancellationSource = new CancellationTokenSource();

            Stopwatch overallStopwatch = Stopwatch.StartNew();

            for (int iteration = 0; iteration < iterations; iteration++)
            {
                if (_cancellationSource.IsCancellationRequested)
                {
                    break;
                }

                // The query generator is tried first, and the local random generator is used only
                // when it gives null or empty.
                string query = QueryGenerator.GetRandomQuery();

                if (string.IsNullOrEmpty(query))
                {
                    query = GenerateRandomQuery(6);

                    // Guards against an empty character set; the iteration is then skipped without
                    // recording a query.
                    if (string.IsNullOrEmpty(query))
                    {
                        Logger.LogError(LogMessage.Create(Decode("", "ºÉrWZ2ªb÷V9")));
                        continue;
                    }
                }

                // Recorded before any search so that queries that later fail still appear in the
                // result.
                result.Queries.Add(query);

                // The query stopwatch spans all three phases, so its time is the sum of the phases
                // plus logging in between.
                Stopwatch queryStopwatch = Stopwatch.StartNew();
                Stopwatch brainStopwatch = Stopwatch.StartNew();
                SearchResult brainResult;
                SearchResult masterResult;
                SearchResult combinedResult;

                try
                {
                    brainResult = await _searcher.SearchBrainAsync(query, MaxResults, brain, null, _cancellationSource);
                }
                catch (Exception ex)
                {
                    string errorMessage = Decode("R`pdSORLZ\"m1)\u0010\u0006\u0002W\tíåÿÿ\u0081ØÊÄÛ«¹¿°\u008E\u0080Î\u0096\u0089vywwT\u0007LG]*$q+:\u0007\u001F\u0017\u0013¢ïÿå¾ÔÙÖÈ¸èí", "ä5½/ëï¬î3a") + query + Decode("!$1KtO]DR,.~y~ \u0014\u0010\u001Fñüæùó\u009E\u008B", "ay^MKMB}") + ex.Message;
                    // Errors are keyed by the query text, and the same message is logged with the
                    // full exception below.
                    result.Errors.Add(query, errorMessage);

                    Logger.LogError(LogMessage.Create(Decode("\u0081µ\u0087\u0091\u0080\u0092\u009Drhp;G[BXLe;;3\r\rO\u0006\u0018öíýëÍÎÀÒ\u009C\u00A0¿£ªº\u0088\u0099Ô\u0099qkxv?UHUI!!p11\u0017L\u0002\u000Fäúö¶¿", "\u000C!G`\u008AôÞõôÛP") + query + Decode("ÅÀÕ¯obbiIII\u001B\u0012c\u000F);:\u0016\u0019\u001D\u0014ì³°", "æû¯U¯ÏÀE}") + $"{ex}"));

                    // Skips the master and combined phases and the total time for this query, so
                    // the phase averages can be based on different sample counts.
                    continue;
                }

                brainSearchTimes.Add(brainStopwatch.ElapsedMilliseconds);
                // Recomputed after each sample, so the value left after the loop is the mean of
                // all successful brain searches; samples of 40 and 60 ms give 50.
                averageBrainSearchTime = brainSearchTimes.Average();

                Logger.LogInfo(LogMessage.Create(Decode("", "\u0093#\u0097ú") + query + Decode("", "w") + $"{brainStopwatch.ElapsedMilliseconds}" + Decode("¡åü¶êÍßÚ\u0099", "C3\u0085\u0085Öûñ\u00AD") + $"{brainResult?.Results?.Count}" + Decode("\u008CÁß²½£¢®Ê", "\u0014ûy#")));
                Logger.LogInfo(LogMessage.Create(Decode("WnP[UYJe.!;\u0008\u0006O\u0005\u0018åùññ\u0080ÆØÐÎ¢\u00AD´âÿ", "éÈæz°") + $"{averageBrainSearchTime}" + Decode("Z", "\"wsugq\"jەߴ")));

                // Cancellation is checked between phases as well as before each iteration, so a
                // cancelled run stops before starting the next search.
                if (_cancellationSource.IsCancellationRequested)
                {
                    break;
                }

                Stopwatch masterStopwatch = Stopwatch.StartNew();

                try
                {
                    // Removes the first occurrence of the brain's id from the caller's own list,
                    // so the change persists after the call and across iterations, and the master
                    // search gets only the other brains.
                    brainIds.Remove(brain.Id);
                    masterResult = await _searcher.SearchMasterAsync(query, MaxResults, brain.Account.Master.Id, brainIds, null, _cancellationSource);
                }
                catch (Exception ex)
                {
                    string errorMessage = Decode("ÀòÆÒÁÝÜ²¨°û\u0087\u009B\u0082\u0098\u008C&z|rNL\u0010G[7*<(\u000C\u0001\u0001\u0011]ëÿúüÒ\u0087ÌÇÝª¤¢ø¬\u0083\u008C\u0086\u0098k*wwm\u0006\\A^00pu", "½f1@²Q3Çh\u0082î£") + query + Decode("¸\u008F\u0088üÝÔ´»»·\u0087ÉÀÕ¹|hwiTNA[\u0006c", " \ne\u000B1!\u001AÔoIH") + ex.Message;
                    result.Errors.Add(query, errorMessage);

                    Logger.LogError(LogMessage.Create(Decode("õðýùÙð÷ÝØÞÎÙÃÊÞ×ÅÁÅÏ½Óµ", "÷¥Ìà\u0083.") + query + Decode("÷òÃ¹\u009A\u0091pwg{{\r\u0004\u0011}G%($/\u000B\u0006\u001EM^", "Ír¥ï¦o«") + $"{ex}"));

                    continue;
                }

                masterSearchTimes.Add(masterStopwatch.ElapsedMilliseconds);
                averageMasterSearchTime = masterSearchTimes.Average();

                Logger.LogInfo(LogMessage.Create(Decode("\u00068\u0016\r\u001D\u000BíâêµÏÆËÃÛ×æ¤ºû\u008D\u009D\u0098\u0092\u008C&ofzKGC\u0017X*>sx", "Mù¢lÏ=?ãã±oÁk«") + query + Decode("\u008D\u0096Ôªë", "I»\u009A\u0010<Ûs)") + $"{masterStopwatch.ElapsedMilliseconds}" + Decode("Ýh\u007F3mH\\G\u0016", "3\u00ADq«Þña¯d«\u0008\u0004") + $"{masterResult?.Results?.Count}" + Decode("³èÄÛÚÚÉ·å", "K")));
                Logger.LogInfo(LogMessage.Create(Decode("äÆÑ¥µî·®\u0082\u0083\u009F\u008B tktn@B\u0011YI#?5<\u0007SP", "w'#éù\u001BLÖ\u0080}") + $"{averageMasterSearchTime}" + Decode("5", "Æï22ÃCâ")));

                if (_cancellationSource.IsCancellationRequested)
                {
                    break;
                }

                Stopwatch combinedStopwatch = Stopwatch.StartNew();

                try
                {
                    // A copy is taken so that adding the current brain's id does not put it back
                    // into the caller's list used by the master phase.
                    List<Guid> allBrainIds = new List<Guid>(brainIds);
                    allBrainIds.Add(brain.Id);

                    combinedResult = await _searcher.SearchCombinedAsync(query, MaxResults, brain.Account.Master.Id, allBrainIds, null, _cancellationSource);
                }
                catch (Exception ex)
                {
                    string errorMessage = Decode("ØúþÚÙÕÔÊ\u00A0¨ó¿\u0093\u009A\u0080\u0084ÝrdzvD\u0008_SO\"$ 4\t\t\tU\u000Cöèýñü\u0086ÏÆÚ«§£÷\u00AD\u0080\u008D\u0081\u0099j)vxl\u0005]F_31ot", "T\u0080][wb!h") + query + Decode("\u008A\u0081\u0096î¯¢¢©\u0089\u0089\u0089ÛÒ$NjzEWZ\\S-pq", "qSόơüƱćíūˆjâÍs") + ex.Message;
                    result.Errors.Add(query, errorMessage);

                    Logger.LogError(LogMessage.Create(Decode("ÙýÿÙØÊÕÉ¡¯ò¼\u0092\u0095\u0081\u0087Üsc{uE\u0007^PN%%#56\u0008\nT\u000B÷ëüþý\u0085ÎÁÛ¨¦¼ö®\u0081\u008A\u0080\u009Ai(iyo\u0004ZG\\2>nw", "Ǹ֥ղϳЩ¶Ϋǽ") + query + Decode("ÇÂÓ©i``gwKK\u001D\u0014a\r758\u0014\u001F\u001B\u0016î½®", "\t9·ë%-æ") + $"{ex}"));

                    continue;
                }

                combinedSearchTimes.Add(combinedStopwatch.ElapsedMilliseconds);
                averageCombinedSearchTime = combinedSearchTimes.Average();

                Logger.LogInfo(LogMessage.Create(Decode("B|RAAGQ&.q\u000B:\u0007\u001F\u0017\u0013¢àþ·îÐÎßÓ¢è\u00AD¤¼\u008D\u0085\u0081Ùgg}6?", "ì0\u008Bi\u001AÅ") + query + Decode("\u001Ce%=z", "c\u007Fãw/") + $"{combinedStopwatch.ElapsedMilliseconds}" + Decode("@\n\u001DU\u000Bêþù¸", "<\u009F±Ò4G8v") + $"{combinedResult?.Results?.Count}" + Decode("\u000EGY0?=,,H", "\u008B«®HÛñ\u0083")));
                Logger.LogInfo(LogMessage.Create(Decode("óùÜåëç#okiqq!2.ïāĈŌğÔÊ˒ҜЧԽԴβМШ", "Ѻ܀ΜǶýҤ֒ґ\u008E") + $"{averageCombinedSearchTime}" + Decode("\u009C", "úKôw)ÃumÇ")));

                // Reached only when all three phases succeeded, so failed queries never count
                // toward the average total time.
                totalTimes.Add(queryStopwatch.ElapsedMilliseconds);

                averageTotalTime = totalTimes.Average();

                Logger.LogInfo(LogMessage.Create(Decode(",æø÷÷íËÈÐ\u009B¤¼¼»þ\u0087\u009E\u0092\u0093l)Cr\u007FWO[\u001A''=v\u007F", "ÞÛ\u0005¼'ß\u00AD-³") + query + Decode("úÿ\u008F\u0083Ô", "ê\u0095´£:7") + $"{queryStopwatch.ElapsedMilliseconds}" + Decode("Ð\u009A\u008D(", "\u000B\u0012)ª-´")));
                Logger.LogInfo(LogMessage.Create(Decode("WmsJ\rVI# >w-\0\r\u0001\u0019é¨îàøÖÊÕÜúç", "Άʹ٩ܼڒޝޮς") + $"{averageTotalTime}" + Decode(".", "<ÍÙ\u001Cr÷#Õk")));
            }

            // The overall time also covers failed and skipped iterations and all logging, so it
            // can exceed the sum of the per-query totals.
            Logger.LogInfo(LogMessage.Create(Decode("ԹՃü¯Ú·нП", "7ËwjA|YpN¿") + $"{overallStopwatch.ElapsedMilliseconds}" + Decode("¾©Ï", "²ß\u007FÁZq\u0084x4")));

            result.AverageTotalTime = averageTotalTime;
            result.AverageBrainSearchTime = averageBrainSearchTime;
            result.AverageMasterSearchTime = averageMasterSearchTime;
            result.AverageCombinedSearchTime = averageCombinedSearchTime;
            return result;
        }

        /// <summary>
        /// Cancels whichever source the latest run created; the loop stops at its next check and
        /// the token is also passed to the search calls.
        /// </summary>
        public void Cancel() => _cancellationSource.Cancel();

        // Helper method for XOR decryption using a rolling key
        static private string Decode(string encoded, string key)
        {
            // The seed is the sum of the first four key characters, wrapped to a char, and
            // character i is XORed with (seed + 7i) mod 255, so the mask stays between 0 and 254;
            // with a seed of 10, index 3 uses mask 31.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)((chars[i] ^ ((seed + (i * 7)) % 255)));
            }
            return new string(chars);
        }

        /// <summary>
        /// Static initializers run in textual order, but this set is only read when
        /// GenerateRandomQuery runs, so the Logger initializer above does not depend on it.
        /// </summary>
        static readonly string QueryCharacters = Decode("£«³³»@J\\Rhb|zp\n\u001C\u0002\u00082<: *ÜÒÈøÂÄÊÐÚ¤¢¸²´\u008A\u0080\u009A\u0094s{ckkS[CC;3", "@1>3\"");
    }
}
