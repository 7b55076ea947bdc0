/*
 * Times three search paths (hybrid, plain, and plain with upgrade) against one brain over repeated
 * queries and returns average milliseconds per path, the queries used and any per-query errors.
 * RunAsync resolves the brain context, then for each iteration takes a query from BenchmarkQueries
 * (or random text), runs the three searches in order and records each elapsed time. Every stage
 * shares one cancellation source, which Cancel triggers and which is checked between stages. Log
 * messages and the logger name are built at run time by Decode.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Context;
using WelreLio.Search;
using WelreLio.Sys.Logging;

namespace WelreLio.SearchBenchmarks;

/// <summary>
/// Runs hybrid, plain and upgraded plain searches a given number of times and aggregates average timings in milliseconds.
/// </summary>
public class SearchBenchmarkRunner
{
    /// <summary>
    /// Static logger shared by every runner instance; its name comes from Decode.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetLogger(Decode(")ìîÐëÁÎÀ\u009Bï¦«£»·È¾\u0091\u009AqiyLzUYQI", ""));
    /// <summary>
    /// The same result cap goes to all three searches, so their timings are measured against equal
    /// limits.
    /// </summary>
    private const int MaxResults = 150;
    /// <summary>
    /// Shared generator used by RandomText for fallback queries.
    /// </summary>
    private static Random _random = new Random();
    /// <summary>
    /// Pool of characters that RandomText draws from.
    /// </summary>
    private static readonly string RandomAlphabet = Decode("=ÁÉÕÝÙáåýñ\u0089\u0085\u009D\u0099\u0091µ½¡©V\\F@F|vRX\",*0:\u000C\u0002\u0018\u0012ìêàúìÒØÂÌÊ°º¬¢\u0098", "Ç{\t0\u000C4\u0091©|Í\u0015.");

    /// <summary>
    /// Searcher under test.
    /// </summary>
    private readonly ISearcher _searcher;
    /// <summary>
    /// Resolves welrelio context for a run.
    /// </summary>
    private readonly IBrainContextProvider _contextProvider;
    /// <summary>
    /// Cancellation source of the current run.
    /// </summary>
    private CancellationTokenSource _cancellation = new();
    /// <summary>
    /// Query list.
    /// </summary>
    private readonly List<string> _queries = new();

    /// <summary>
    /// Creates a benchmark runner.
    /// </summary>
    /// <param name="searcher">Searcher under test</param>
    /// <param name="contextProvider">Brain context provider</param>
    public SearchBenchmarkRunner(ISearcher searcher, IBrainContextProvider contextProvider)
    {
        _searcher = searcher;
        _contextProvider = contextProvider;
    }

    /// <summary>
    /// Builds a random text of the given length.
    /// </summary>
    /// <param name="length">Number of characters</param>
    private static string RandomText(int length)
    {
        System.Text.StringBuilder builder = new();
        for (int i = 0; i < length; i++)
        {
            // Next has an exclusive upper bound, so the index always lies in 0..Length-1 and each
            // character is equally likely.
            int index = _random.Next(0, RandomAlphabet.Length);
            builder.Append(RandomAlphabet[index]);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Runs the benchmark for the specified brain.
    /// </summary>
    /// <param name="ownerId">Owner of welrelio</param>
    /// <param name="brainId">Brain to search</param>
    /// <param name="searchBrainIds">Brains included in plain searches</param>
    /// <param name="iterations">Number of runs</param>
    /// <returns>Average timings, queries and errors</returns>
    public async Task<SearchBenchmarkResult> RunAsync(Guid ownerId, Guid brainId, List<Guid> searchBrainIds, int iterations)
    {
        SearchBenchmarkResult result = new();

        // -1 marks a stage that never completed; it stays in the result if no sample of that stage
        // is ever recorded, for example when iterations is zero or below.
        double totalAverage = -1, hybridAverage = -1, plainAverage = -1, upgradeAverage = -1;
        // Each list holds only the timings of successful calls for its stage, so an average
        // reflects only successful calls.
        List<long> hybridTimes = new();
        List<long> plainTimes = new();
        List<long> upgradeTimes = new();
        List<long> totalTimes = new();

        // Resolve brain context via provider
        if (!_contextProvider.TryGetBrainContext(ownerId, brainId, out BrainContext brainContext, out _))
        {
            // No exception is thrown here; the run ends with an empty query list, no errors and
            // all four averages at -1.
            Logger.Error(LogText.Format(Decode("\u0095¥¬\u008A\u009EÓ\u008Dj`|r>Q^JS//o\"2D\u000C\u0017\r\u00A0åüôõÍ\u008AÒ×Ñ²¨¬¯Â\u008F\u009F\u0085Ä&", "VßPJ³\u0004ûÄî§X") + $"{brainId}"));
        }
        else
        {
            // A new source per run means a Cancel issued before this point does not stop the new
            // run.
            _cancellation = new();

            // Wall time of the whole loop, including failed iterations and logging, reported once
            // after the loop.
            Stopwatch totalWatch = Stopwatch.StartNew();
            for (int i = 0; i < iterations; i++)
            {
                // Cancellation is polled here and between stages, so a stage already awaiting
                // finishes or throws through the passed source rather than being cut off by this
                // check.
                if (_cancellation.IsCancellationRequested) break;

                // Build a query; fallback to random text
                string query = BenchmarkQueries.NextQuery();
                if (string.IsNullOrEmpty(query))
                {
                    // Fallback query of six characters from RandomAlphabet.
                    query = RandomText(6);
                }

                if (string.IsNullOrEmpty(query))
                {
                    // Skips the iteration without recording a query or a timing.
                    Logger.Error(LogText.Format(Decode("<àáãóù\u0084ßÝ\u0099§¢ºõ®\u0082\u0084\u0095\u0097m'K{{OCBP\u001F1\"&?L", "GM\u001FÆ\u007FQ&\u009D\nñã^|")));
                    continue;
                }

                // Added before searching, so queries that later fail still appear in Queries
                // alongside their Errors entry.
                result.Queries.Add(query);

                // Hybrid (optimized path)
                Stopwatch iterationWatch = Stopwatch.StartNew();
                // iterationWatch, started just above, spans all three stages of this iteration and
                // the logging between them.
                Stopwatch hybridWatch = Stopwatch.StartNew();
                SearchResult hybridResult, plainResult, upgradeResult;
                try
                {
                    // The cancellation source itself is passed, not its token.
                    hybridResult = await _searcher.HybridSearchAsync(query, MaxResults, brainContext, null, _cancellation);
                }
                catch (Exception ex)
                {
                    string message = Decode("HJNJI%$:08C\u000F\u0003\n\u0010ô\u00ADãóËÅÕ\u0097Î\u00A0¾µµ\u0093\u0085\u0086\u0098\u009A%ofhSMAB\u001D&930\u000EG\u001D\u0010\u001Dñéù¸ùÉß\u0094Ê·¬¢®þÇ", "") + query + Decode("", "ã\u009ET[_\u0090Ãl§#") + ex.Message;
                    result.Errors.Add(query, message);
                    Logger.Error(LogText.Format(Decode("PbvbQMLBX k7+\u0012\u0008\u001CU\u000Bëãýý¿ÖÈÆÝ\u00AD»½¾°\u0082Ì\u0090\u008Fp{uyj\u0005NA[(&o%8\u0005\u0019\u0011\u0011\u00A0ááç¼ÒßÔÊÆæï", "¡\u0008\u009AÀ;(") + query + Decode("'\"3IJA_FT*,|w@\"\u0016\u0016\u0019óþø÷ñ\u009C\u008D", "c}<çÃ") + $"{ex}"));
                    // A failing stage skips the later stages and the total timing of this
                    // iteration.
                    continue; // skip timing this failing run
                }
                // Read after the await completes, in whole milliseconds. The average is recomputed
                // over all samples so far, e.g. samples 12 and 18 give 15.
                hybridTimes.Add(hybridWatch.ElapsedMilliseconds);
                hybridAverage = hybridTimes.Average();

                // Null-conditional access logs an empty count when the result or its hits are null
                // instead of throwing.
                Logger.Info(LogText.Format(Decode("\u0088º\u0094\u008B\u009B\u0089nou8LCLFX*i99~\u0006\u0019\u0001\u0008äæû¶ÿÖÊÛ×à¡¡§üÁ", "¥²ò\u008D\u009A^§-wx") + query + Decode("\u00A0©ùù¾", "") + $"{hybridWatch.ElapsedMilliseconds}" + Decode("", "}©ñOîa\"\u00ADX") + $"{hybridResult?.Hits?.Count}" + Decode("\u0084Ù×Êµ«º¦ò", "\u0014åfDR\u009C")));
                Logger.Info(LogText.Format(Decode("", "\u0081Gò\u009Cq\rÆ") + $"{hybridAverage}" + Decode("k", "")));

                if (_cancellation.IsCancellationRequested) break;

                // Plain path
                Stopwatch plainWatch = Stopwatch.StartNew();
                try
                {
                    // Removes the first occurrence of the searched brain from the caller's own
                    // list, so the list passed in is changed by the run.
                    searchBrainIds.Remove(brainContext.BrainId);
                    // The plain search uses the search index from the brain's options and the
                    // remaining brain ids.
                    plainResult = await _searcher.PlainSearchAsync(query, MaxResults, brainContext.Brain.Options.SearchIndex, searchBrainIds, null, _cancellation);
                }
                catch (Exception ex)
                {
                    string message = Decode("¿\u009F\u009DxwkvhFN\u0011]M4\"&{\u0015\u0001\u0019\u001B\u001B¥üöèÇÇÝÛÔª¬ò¶\u0094\u008F\u008B\u0087ÜfyspNT\u000EFY\"820\u007F\0\u0002\u0006[óüõåç\u0085\u008E", "Å±\u0005nâ*í\u000F") + query + Decode("", ".b~M¡è`w)y£\u00070") + ex.Message;
                    result.Errors.Add(query, message);
                    Logger.Error(LogText.Format(Decode("", "") + query + Decode("\u0001\u0004\u0011kT/=$2\u000C\u000E^Y^ÀôðÿÑÜÆÙÓþë", "ü\u008ADWÊò") + $"{ex}"));
                    continue;
                }
                plainTimes.Add(plainWatch.ElapsedMilliseconds);
                plainAverage = plainTimes.Average();

                Logger.Info(LogText.Format(Decode("\u00195%8\n\u001E\u001E\u001Få¨ÜóüÖÈÚ\u0099©©îº¨\u008B\u008F\u0083Øbuo|rP\nWWMfo", "") + query + Decode("NS\u0013ï¨", "°ÇÔ\u001Fü¥:Ï") + $"{plainWatch.ElapsedMilliseconds}" + Decode("£çâ¸èÏÙÜ\u009B", "|}s\u0016Õ") + $"{plainResult?.Hits?.Count}" + Decode("Ñ\u008Aet{yhP\u0004", "\u001DØ#Øç\u001Dk¡N]²ÃQ~")));
                Logger.Info(LogText.Format(Decode("\\nIM]\u0016_6*;7\u0013G\u001D\u0010\u001Dñéù¸þÐÈÆÚ¥¬ê÷", "z\"\u001CZr3\u000CgQ¯") + $"{plainAverage}" + Decode("ã", "NL¶|\u0003a®")));

                if (_cancellation.IsCancellationRequested) break;

                // Plain + DynamicUpgrade
                Stopwatch upgradeWatch = Stopwatch.StartNew();
                try
                {
                    // A copy of the list with the searched brain appended, e.g. caller list [A, B,
                    // C] with searched brain B becomes [A, C] after the removal above and [A, C,
                    // B] here. The caller's list is not altered by this step.
                    List<Guid> upgradeBrainIds = new(searchBrainIds) { brainContext.BrainId }; // ensure included
                    upgradeResult = await _searcher.PlainSearchWithUpgradeAsync(query, MaxResults, brainContext.Brain.Options.SearchIndex, upgradeBrainIds, default, _cancellation);
                }
                catch (Exception ex)
                {
                    string message = Decode("FtDP_S^0.6y\u0005\u0015\u001C\u001A\u000E£ýùñóÃ\u008DÄÞ°¯¿¥³\u008C\u0082\u0094Úr|r{wF\u000CQH !!%}\u0017\u000E\u0013\u000Bãï®óóÑ\u008AÀÍÚ´´ôù", "ß-ÃB\u0081t\u0012") + query + Decode("UP¥ßøóÑØÆØÚêåò\u009C\u0098\u0084\u008B\u0085\u0088md|#\0", "") + ex.Message;
                    result.Errors.Add(query, message);
                    Logger.Error(LogText.Format(Decode("", "") + query + Decode("ÅÀÕ¯obbiIII\u001B\u0012c\u000F);:\u0016\u0019\u001D\u0014ì³°", "`oÕB{\u0082ôt\u0007P^") + $"{ex}"));
                    continue;
                }
                upgradeTimes.Add(upgradeWatch.ElapsedMilliseconds);
                upgradeAverage = upgradeTimes.Average();

                Logger.Info(LogText.Format(Decode("í¡¹´¶\u0092\u008A\u008B\u0091ÜWnskCO\u000E\\Rc:$:3\u000F\u000ET\u0019ðèùùí\u0085ÊÜÈáê", "") + query + Decode("ÅÎ\u009C\u0092$", "") + $"{upgradeWatch.ElapsedMilliseconds}" + Decode("", "\u009Asð:\u008FèÏQê") + $"{upgradeResult?.Hits?.Count}" + Decode("", "")));
                Logger.Info(LogText.Format(Decode("CoCDFU\u001D&930\u000E\u0014N\u0006\u0019âøòð¿ÇÛÑÉ£®µíþ", "Èu¹\u001B") + $"{upgradeAverage}" + Decode("`", "\u0010á³¨ÈØ7Þ")));
                // A total sample exists only for iterations where all three stages succeeded, so
                // totalAverage can be based on fewer samples than hybridAverage.
                totalTimes.Add(iterationWatch.ElapsedMilliseconds);
                totalAverage = totalTimes.Average();

                Logger.Info(LogText.Format(Decode("øÊÄÛ«¹¿¼\u0084Ç\u0088\u0080\u0090h+pkAN@\u0015o&+#;7F\u000B\u001B\t¢«", "(\u008CK¨½&ÇÐnîÄ¡dA\u000B\u0080/à\u008D") + query + Decode("", "DÎ\u00AD_\u0011qù¶c") + $"{iterationWatch.ElapsedMilliseconds}" + Decode("R\u0014ó©", "")));
                Logger.Info(LogText.Format(Decode("b^^U`%<45\rJ\u0002\u001D\u001Eôîü»ÃßÕÅß¢©éú", "[øjeA^Åzª_\u0002") + $"{totalAverage}" + Decode("\u0095", "V ¹\u008BÀþ'")));
            }
            // Elapsed time of the whole loop, logged once per run.
            Logger.Info(LogText.Format(Decode("", "") + $"{totalWatch.ElapsedMilliseconds}" + Decode("\u0007\u0002V", "³å\u00AD#ôÑX")));
        }

        // Populate aggregates
        result.AverageTotalMs = totalAverage;
        // Each average is the last value computed in the loop, or -1 if that stage never
        // succeeded.
        result.AverageHybridMs = hybridAverage;
        result.AveragePlainMs = plainAverage;
        result.AveragePlainUpgradeMs = upgradeAverage;

        return result;
    }

    /// <summary>
    /// Decodes an encoded text with the given key.
    /// </summary>
    /// <param name="text">Encoded text</param>
    /// <param name="key">Key</param>
    private static string Decode(string text, string key)
    {
        // The seed is the sum of the first four key characters, truncated to 16 bits by the char
        // cast.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // Each character is XORed with (seed + 7i) mod 255, a value in 0..254, so only the low
            // byte changes; e.g. seed 100 gives masks 100, 107, 114 for positions 0, 1, 2.
            // Applying the same key again restores the input.
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }
        return new string(chars);
    }

    /// <summary>
    /// Cancels the current run.
    /// </summary>
    public void Cancel()
    {
        // Affects only the source of the current or most recent run, since RunAsync replaces it at
        // the start of each run.
        _cancellation.Cancel();
    }
}
