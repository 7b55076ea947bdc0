/*
 * Runs a timed search benchmark for one brain and one user. After the brain context is checked,
 * each iteration picks a word and runs three searches in a fixed order: within the brain, across
 * the other brains, then across all of them. Each phase's duration in milliseconds is kept, and
 * running averages go into a SearchBenchmarkResult. Failures are recorded per word, and a shared
 * cancellation source stops the loop between phases. Log text and the generator alphabet are
 * stored encoded and rebuilt at runtime by DecodeString.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Search.Engine;
using WelreLio.Sys.Logging;

namespace WelreLio.Search.Benchmark
{
    public class SearchBenchmark
    {
        /// <summary>
        /// Result cap passed unchanged to all three search calls, so the phases ask for the same
        /// number of items.
        /// </summary>
        private const int MaxResults = 150;
        /// <summary>
        /// Search engine used for all three timed phases.
        /// </summary>
        private readonly ISearcher _searcher;

        /// <summary>
        /// Checks whether the user may use the brain and builds the context that the in-brain
        /// search and the brain and user ids come from.
        /// </summary>
        private BrainContextProvider _brainContextProvider;
        /// <summary>
        /// Replaced at the start of each run. Cancel works on whichever source is current, so it
        /// reaches only a run that has already got past that point.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        private List<string> _words = new List<string>();

        public SearchBenchmark(ISearcher searcher, BrainContextProvider brainContextProvider)
        {
            _searcher = searcher;
            _brainContextProvider = brainContextProvider;
        }

        /// <summary>
        /// Builds a word of the given length, each character drawn uniformly from Alphabet with the
        /// shared static Random. A length of zero gives an empty string.
        /// </summary>
        static string GenerateRandomWord(int length)
        {
            var result = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                int randomIndex = _random.Next(0, Alphabet.Length);
                result.Append(Alphabet[randomIndex]);
            }
            return result.ToString();
        }

        /// <summary>
        /// Returns averages of -1 for any phase with no successful sample. This is also the whole
        /// result when the context cannot be set up, since the loop is then skipped.
        /// </summary>
        public async Task<SearchBenchmarkResult> RunBenchmarkAsync(Guid brainId, Guid userId, List<Guid> brainIds, int iterations)
        {
            SearchBenchmarkResult searchResult = new();
            double avgTotal = -1;
            double avgRR1 = -1;
            double avgRR3 = -1;
            double avgRR4 = -1;

            List<long> allTotalDuration = new();
            List<long> allRR1Duration = new();
            List<long> allRR3Duration = new();
            List<long> allRR4Duration = new();
            BrainContext brainContext;
            bool isAllowed;
            if (!_brainContextProvider.TryInitBrainContext(brainId, userId, out brainContext, out isAllowed))
            {
                Logger.LogError(DecodeString("\u0088¦©\u008D\u009BÐ\u0080\u0096oaq;V[I^P\"l'5A\u000F\n\u0002]æùóðÎ\u0087ÍÚÒ·¯©¬ÿ\u0080\u0082\u0086Á#", "2fª\u008A8Þh¦") + $"{userId}");
            }
            else
            {
                // Fresh source per run, so a cancellation from an earlier run does not stop this
                // one.
                _cancellationTokenSource = new CancellationTokenSource();
                Stopwatch stopwatch = Stopwatch.StartNew();
                for (int i = 0; i < iterations; i++)
                {
                    // Cancellation is checked here and after each phase, so a running search call
                    // finishes before the loop exits.
                    if (_cancellationTokenSource.IsCancellationRequested)
                        break;

                    var word = RandomWords.GetRandomWord();
                    // Falls back to a generated six-letter word when the word list gives nothing.
                    if (string.IsNullOrEmpty(word))
                        word = GenerateRandomWord(6);
                    // Only an empty Alphabet can make the fallback empty. In that case the
                    // iteration is skipped without timing anything.
                    if (string.IsNullOrEmpty(word))
                    {
                        Logger.LogError(DecodeString("`L]W'-p#1E\u000B\u0016\u000E¡úîøùËÆ\u0092ü®\u00A0¢¼¯\u008BÊ\u0086\u0097rc ", "<ê*Ô/$pî"));
                        continue;
                    }
                    searchResult.Words.Add(word);

                    // total duration check
                    Stopwatch totalStopwatch = Stopwatch.StartNew();
                    // Started just after totalStopwatch, so the total also covers the time spent
                    // setting up the first phase.
                    Stopwatch rr1Stopwatch = Stopwatch.StartNew();
                    SearchResult rr1Result;
                    try
                    {
                        rr1Result = await _searcher.SearchAsync(word, MaxResults, brainContext, null, _cancellationTokenSource);
                    }
                    catch (Exception ex)
                    {
                        string error = DecodeString("@rFRA]\\2(0{\u0007\u001B\u0002\u0018\u000C¥ûûóÍÍ\u008FÆØ¶\u00AD½«\u008D\u008E\u0080\u0092Üg~`kEIZ\u0015^1+86\u007F\u0015\u0008\u0015\táá°ññ×\u008CÂÏ¤º¶öÿ", "") + word + DecodeString("¦¥²ÊËÎÞÅÕ\u00AD\u00ADÿöÿ£\u0095\u0097\u009Es~xwq\u001C\r", "") + ex.Message;
                        searchResult.Errors.Add(word, error);
                        Logger.LogError("SearchLinks Exception: " + word + DecodeString("\u00AD¸½÷ÀÛÉ°®\u00A0²òÍÊ´\u0080cb~auLD\u000B\u0018", "¸\u0098\u008D°%x>ôÔûR%£") + ex.ToString());
                        // Skips the rest of the iteration, so neither the later phases nor the
                        // total get a sample for this word.
                        continue;
                    }

                    allRR1Duration.Add(rr1Stopwatch.ElapsedMilliseconds);
                    // Recomputed over every sample so far. For example, 40 ms and 60 ms give an
                    // average of 50.
                    avgRR1 = allRR1Duration.Average();
                    Logger.LogDebug(DecodeString("(\u001AôëûéÏÌÔ\u0097í\u00A0\u00AD¡¹\u0089È\u0086\u0098ÝfyahDF[\u0016_6*;7@\u0001\u0001\u0007\\¡", "2P³Bè\u000F¨") + word + DecodeString("ª¯ÿó\u0084", "SHV\u0096\u0006JLö|") + rr1Stopwatch.ElapsedMilliseconds + DecodeString("7sV\u000CDS5 o", "õL+©o¶yy\u000Bûå") + rr1Result?.Items?.Count + DecodeString("", ""));
                    Logger.LogDebug(DecodeString("", "Ù1ùäût.¦=÷9ã÷À") + avgRR1 + DecodeString("\u0011", "\u000C\u000Eú*n2Z"));

                    if (_cancellationTokenSource.IsCancellationRequested)
                        break;

                    // RR3 duration check
                    Stopwatch rr3Stopwatch = Stopwatch.StartNew();
                    SearchResult rr3Result;
                    try
                    {
                        // Changes the caller's list itself. The first iteration removes the
                        // current brain and later iterations find nothing to remove, so this phase
                        // searches only the other brains.
                        brainIds.Remove(brainContext.BrainId);
                        rr3Result = await _searcher.SearchOtherBrainsAsync(word, MaxResults, brainContext.Client.User.Id, brainIds, null, _cancellationTokenSource);
                    }
                    catch (Exception ex)
                    {
                        string error = DecodeString("", "h¡õ:ËK") + word + DecodeString("\u0088\u009F\u0098ì\u00AD¤¤«\u008B\u0087\u0097ÙÐ&HlxGYD^Q+vs", "") + ex.Message;
                        searchResult.Errors.Add(word, error);
                        Logger.LogError(DecodeString("", "") + word + DecodeString("\u000E\u001D\u001A\u0012#&&-\r\u0005\u0015W®§ËíÿÆÚÅÑÐ¨÷ô", "\u0098«b\u0085û^V?üX") + ex.ToString());
                        // Because of this skip, RR1 can hold more samples than RR3, and each
                        // phase's average is over its own successful calls.
                        continue;
                    }

                    allRR3Duration.Add(rr3Stopwatch.ElapsedMilliseconds);
                    avgRR3 = allRR3Duration.Average();
                    Logger.LogDebug(DecodeString("ÉÅÕÈÚÎ®¯µø\u008C\u0083\u008C\u0086\u0098k*xv?IY\\^0i2%?\u000C\u0002\0Zççý¶¿", "x|ÛÈæÚÜR\u008C\u00A0Xji") + word + DecodeString("Z_ïã´", "") + rr3Stopwatch.ElapsedMilliseconds + DecodeString("7sV\u000CDS5 o", "\u0093\u00AF\u008E\u00B92\u009E\u0091\u009F") + rr3Result?.Items?.Count + DecodeString("Ó\u0088gze{jV\u0002", "\u0081:IîªÂÅ"));
                    Logger.LogDebug(DecodeString("ÑÑÄÖÈáª½·´\u008A\u0098Ò\u008Adi}uu\u0004JD\\2&)0fC", "") + avgRR3 + DecodeString("Ø", ""));

                    if (_cancellationTokenSource.IsCancellationRequested)
                        break;

                    // RR4 duration check
                    Stopwatch rr4Stopwatch = Stopwatch.StartNew();
                    SearchResult rr4Result;
                    try
                    {
                        // Copy of the trimmed list with the current brain added back, so the
                        // caller's list is not grown and this phase covers every brain.
                        List<Guid> searchBrainIds = new List<Guid>(brainIds);
                        searchBrainIds.Add(brainContext.BrainId);
                        rr4Result = await _searcher.SearchBrainsAsync(word, MaxResults, brainContext.Client.User.Id, searchBrainIds, null, _cancellationTokenSource);
                    }
                    catch (Exception ex)
                    {
                        string error = DecodeString("", "7:ÏþÙx¼bK") + word + DecodeString("", "R°\u0088×»Ï\u000E") + ex.Message;
                        searchResult.Errors.Add(word, error);
                        Logger.LogError(DecodeString("", "ß\u001DNë$") + word + DecodeString("ÇÂÓ©i``gwKK\u001D\u0014a\r758\u0014\u001F\u001B\u0016î½®", "") + ex.ToString());
                        continue;
                    }

                    allRR4Duration.Add(rr4Stopwatch.ElapsedMilliseconds);
                    avgRR4 = allRR4Duration.Average();
                    Logger.LogDebug(DecodeString("", "") + word + DecodeString("\u0096\u009B«§ð", "") + rr4Stopwatch.ElapsedMilliseconds + DecodeString("7sV\u000CDS5 o", "T*2fÃv") + rr4Result?.Items?.Count + DecodeString("\u0087ÜÐÏ¶¦¥«ñ", "Ï\u0012²\u0013h¼I°"));
                    Logger.LogDebug(DecodeString("", "6ÝÐ_") + avgRR4 + DecodeString("\u0084", "¬#¶$\u0085¼\u0083Ó"));

                    // Recorded only after all three phases succeed, so the total average covers
                    // only words where no phase failed or was skipped.
                    allTotalDuration.Add(totalStopwatch.ElapsedMilliseconds);
                    avgTotal = allTotalDuration.Average();
                    Logger.LogDebug(DecodeString("LFXWWM+(0{\u0004\u001C\u001C\u001B^çþòóÏ\u0088üÓÜ¶¨ºù\u0086\u0088\u009CÕÞ", "ULc\u0017¿\u009Cè") + word + DecodeString("09II\u000E", "") + totalStopwatch.ElapsedMilliseconds + DecodeString("w3\u0016B", "Âî¸ìÂñ\u0001"));
                    Logger.LogDebug(DecodeString("", "") + avgTotal + DecodeString("\u0007", "ÙqX\u0085ã¢0¢±cj©"));
                }
                // Whole run's wall-clock time, including iterations that failed part way.
                Logger.LogDebug(DecodeString("\"\u001CòááçñÆÎ\u0091ËÚ§¿·³Â\u009D\u0095\u0084\u008A&dz;", "XtÏÕÐ9") + stopwatch.ElapsedMilliseconds + DecodeString(":-K", ""));
            }
            searchResult.AverageTotal = avgTotal;
            searchResult.AverageRR1 = avgRR1;
            searchResult.AverageRR3 = avgRR3;
            searchResult.AverageRR4 = avgRR4;
            return searchResult;
        }

        /// <summary>
        /// Signals the current run's source; the loop notices it at its next check.
        /// </summary>
        public void Cancel()
        {
            _cancellationTokenSource.Cancel();
        }

        /// <summary>
        /// XORs each character with (seed + 7·i) mod 255, where seed is the char-wrapped sum of the
        /// key's first four characters. The % binds tighter than ^, so the reduced value is what
        /// gets XORed. For example, with seed 100 the character at i = 2 is XORed with 114. XOR
        /// undoes itself, so the same key turns a string back and forth.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Static fields are initialised in textual order, and each one calls DecodeString, which
        /// uses no static state.
        /// </summary>
        private static readonly ILogger Logger = LoggerFactory.CreateLogger(DecodeString("", "u\u000C )4.>"));
        private static Random _random = new Random();
        /// <summary>
        /// Decoded once when the type is initialised. Its length sets the range of
        /// GenerateRandomWord's index.
        /// </summary>
        private static readonly string Alphabet = DecodeString("Z`jtrx\u0002\u0004\u001A\u0010*$\"82ÔÚÀÊôòøâä\u009A\u0090°º¼\u0082\u0088\u0092\u009Ckc{ssKC[K3;##+\u0013\u001B\u000B\u0003û", "\u00A0\u001Beù,Ù¤5");
    }
}
