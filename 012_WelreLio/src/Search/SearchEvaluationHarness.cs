/*
 * Benchmarks an ISearcher by running randomly chosen query terms through three searches in turn
 * (memory, documents, URLs) and timing each one. The constructor loads a word list from an
 * embedded resource, and the terms are drawn from it; if it is empty, random six-character strings
 * are used instead. Evaluate fetches the search context once and then loops, adding each stage's
 * elapsed milliseconds to its own list and recomputing a running average. A failing stage records
 * the error and skips the rest of that query. Cancel works through the shared _cancellationToken,
 * which Evaluate replaces at the start of each run, and every text literal is passed through
 * _L2Decode before use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Model;
using WelreLio.Shared;
using WelreLio.Search.Models;

namespace WelreLio.Search
{
    /// <summary>
    /// An evaluation harness for the search algorithm.
    /// </summary>
    public class SearchEvaluationHarness
    {
        /// <summary>
        /// Maximum result count passed to every search call, so each stage is timed for the same
        /// requested size.
        /// </summary>
        private const int _resultCount = 150;

        private readonly ISearcher _searcher;

        /// <summary>
        /// The logger name is produced at type initialization by _L2Decode, so that method must
        /// stay static and free of instance state.
        /// </summary>
        private static readonly Lib.Log.ILogger _logger = Lib.Log.LogManager.GetLogger(_L2Decode("\u00ADimMd|ME\u001Cj%&<64M9\u0014\u0019\rååÀþÑÝÕÅ", "Ò\u0008³kï8G3W"));

        /// <summary>
        /// Provides the search context for a user and a brain
        /// </summary>
        private ISearchContextDataProvider _searchContextDataProvider;

        /// <summary>
        /// Shared by every instance, both for picking words and for building fallback strings.
        /// </summary>
        private static Random _random = new Random();

        /// <summary>
        /// Replaced at the start of each Evaluate, so Cancel affects only the run in progress or
        /// the most recent one.
        /// </summary>
        private CancellationTokenSource _cancellationToken = new CancellationTokenSource();

        /// <summary>
        /// Filled once by the constructor and only read after that; it can stay empty if loading
        /// fails.
        /// </summary>
        private List<string> _words = new List<string>();

        /// <summary>
        /// Character set for _GetRandomString; each generated character is picked from it at a
        /// uniform random index.
        /// </summary>
        private static readonly string _pool = _L2Decode(
            "BUCE7lIJ4KSHs4HXAJnAS2isTPtGq7HFT5kdqP0y49f5wvlJoTRxqb8ne3W2ZX5a",
            "lcI\u000ELA");

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchEvaluationHarness"/> class.
        /// </summary>
        /// <param name="searcher">The searcher we are using</param>
        /// <param name="searchContextDataProvider">The provider of the search context</param>
        public SearchEvaluationHarness(ISearcher searcher, ISearchContextDataProvider searchContextDataProvider)
        {
            _searcher = searcher;
            _searchContextDataProvider = searchContextDataProvider;
            // Runs at construction so the word list is ready before the first Evaluate call.
            _LoadWords();
        }

        /// <summary>
        /// Loads the words from the embedded word list
        /// </summary>
        private void _LoadWords()
        {
            try
            {
                // The resource is read from the assembly that defines this type, not from the
                // caller's assembly.
                var thisAssambly = Assembly.GetAssembly(typeof(SearchEvaluationHarness));
                using (var ss = thisAssambly.GetManifestResourceStream(_L2Decode("WelreLio.w0dea7m0b5", "^\u008Côö¼ï\u0083")))
                {
                    using (var sr = new StreamReader(ss, Encoding.UTF8))
                    {
                        // Reads line by line until ReadLine returns null at end of stream; blank
                        // lines are kept and are filtered out later by _GetRandomTerm.
                        while (true)
                        {
                            var line = sr.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            _words.Add(line);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing resource (a null stream makes the StreamReader
                // constructor throw), is only logged. Lines read before the error stay in _words,
                // and an empty list makes queries fall back to random strings.
                _logger.LogError(_L2Decode("ª\u0084\u008Fj~3mIACS\u001D6.3=\t\t\tU\u000Bìøõë¿ÊÄÇÏâ¯¹»»ËÌ¶\u0082al`cwJB\t\u001A", "\x7241\x137b\u1440\x245d\x247a\x6941\x027a\x3367") + ex.ToString());
            }
        }

        /// <summary>
        /// We get a word from a list
        /// </summary>
        /// <returns></returns>
        private string _GetRandomTerm()
        {
            if (_words.Count > 0)
            {
                string result = "";
                // Draws again until it gets a non-blank entry, so whitespace-only lines in the
                // resource are never used as queries.
                while (string.IsNullOrWhiteSpace(result))
                {
                    var i = _random.Next(0, _words.Count);
                    result = _words[i];
                }

                return result;
            }

            // Fallback when no words loaded: with _words.Count == 0 every query is a fresh
            // 6-character string from _pool.
            return _GetRandomString(6);
        }

        /// <summary>
        /// Gets a random string.
        /// </summary>
        /// <param name="rlen">The length of the string.</param>
        /// <returns></returns>
        private static string _GetRandomString(int rlen)
        {
            var builder = new StringBuilder();
            // Characters are drawn independently with repetition, so a length of 0 gives an empty
            // string.
            for (var i = 0; i < rlen; i++)
            {
                var intValue = _random.Next(0, _pool.Length);
                builder.Append(_pool[intValue]);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Evaluates the search algorithm.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="brainId">Welrelio identifier.</param>
        /// <param name="tagIds">The tag identifiers.</param>
        /// <param name="numberOfQueries">The number of queries to run.</param>
        /// <returns>Returns the evaluation results.</returns>
        public async Task<SearchEvaluationHarnessResult> Evaluate(
            Guid userId,
            Guid brainId,
            List<Guid> tagIds,
            int numberOfQueries)
        {
            var result = new SearchEvaluationHarnessResult();

            // -1 means no successful sample: an average stays -1 if its stage never completed, for
            // example when the context lookup fails or every query fails at that stage.
            double totalSeconds = -1;
            double textSeconds = -1;
            double documentSeconds = -1;
            double urlSeconds = -1;

            var timings = new List<long>();
            var documentTimings = new List<long>();
            var memory = new List<long>();
            var memoryDocument = new List<long>();

            // The context is fetched once and used for every query; if it cannot be obtained, the
            // loop is skipped and the result keeps empty query lists and -1 averages.
            if (!_searchContextDataProvider.GetSearchContext(
                userId, brainId, out var brainContext, out var userHasWriteAccess))
            {
                _logger.LogError(_L2Decode("ôÊÍ©¿ô¬\u008A\u0080\u009C\u0092Þr\u007FmrLN\u0010CQe+6.A\n\u001D\u0017\u0014ê«ñöÎÓËÍÈã¬¾ªåÆ", "Rî_\u0011¿iÆ\u0001R") + brainId);
            }
            else
            {
                // A fresh source ensures that a Cancel from an earlier run does not stop this one
                // straight away.
                _cancellationToken = new CancellationTokenSource();
                var watch = Stopwatch.StartNew();
                for (var i = 0; i < numberOfQueries; i++)
                {
                    // Cancellation is checked before each query and between stages, so a stage
                    // that has started is stopped only if the searcher itself honours the token.
                    if (_cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }

                    var q = _GetRandomTerm();
                    // The term is recorded even if a later stage fails, so Queries can be longer
                    // than any timing list.
                    result.Queries.Add(q);

                    // Started before all three searches, so the per-query total includes every
                    // stage plus the logging between them.
                    var memoryWatch = Stopwatch.StartNew();

                    var watchText = Stopwatch.StartNew();
                    ResultHolder searchResults;
                    try
                    {
                        searchResults = await _searcher.SearchMemory(
                            q,
                            _resultCount,
                            brainContext,
                            null,
                            _cancellationToken);
                    }
                    catch (Exception ex)
                    {
                        var msg = _L2Decode("ÖäôàïÃÎÀÞ¦éµ¥¬\u008A\u009EÓ\u008Dj`|r>UIA\\.:\"?3\u0003K\u0011\u000Còõëûè\u0083ÈÃÙÖ¨í§¾\u0083\u009B\u0093\u009FÞ`bf;S\\UEGen", "KEY_PLACEHOLDER") +
                                  q +
                                  _L2Decode("\u001Ckl\01\u0008\u0018\u001F\u001F\u0013ã¥¼¹åßÍÐÌ·£¾¶åÆ", "¬\u0096}}\u0013»\u00A0ù.Á") +
                                  ex.Message;
                        // The message combines the term and the exception text; the full exception
                        // goes only to the log.
                        result.QueryExceptions.Add(q, msg);
                        _logger.LogError(_L2Decode("æÔ¤°¿³¾\u0090\u008E\u0096Ùdz}yo\u0004\\ZP,\"n%9\u0011\u000C\u001E\n\u0012ïãó»ÁÜÂÅÛ«¸ó¸\u0093\u0089\u0086\u0098ÝvirhB@\u000FPR6k#,\u0005\u0015\u0017U^", "cü\u0019:°\u0014Ç") + q + _L2Decode("\x461f\x1c08*% <?\x7a1fg35x", "Ð\u000C^t²ò³á6Ì") + ex);
                        continue;
                    }

                    timings.Add(watchText.ElapsedMilliseconds);
                    // Running mean over successful memory searches, in milliseconds: timings [120,
                    // 80] gives 100.
                    textSeconds = timings.Average();

                    _logger.LogInformation(_L2Decode("?,4:8\x60\x67c!\x7136 , ( + \x3126( \x307c/1L52 ", "ÞùnÒáÅ\u007F") + q + _L2Decode("5>LB\u0013", "ÍöÍ\u0084^") + watchText.ElapsedMilliseconds + _L2Decode("o;.D\u001C\u001B\rè§", "Çþ\u00ADÚ@\u0017ûì\u0001Q") +
                                                   searchResults?.Words?.Count + ",");

                    _logger.LogInformation(_L2Decode(">ñùàüÎÓ\u008E×Î¢£¿ø¬\u0083\u008C\u0086\u0098k*pnzTLS^xi", "KEY_PLACEHOLDER") +
                                           textSeconds + _L2Decode("\u00A0", "1âØ¡GÈÌ×\u00A0\t"));

                    if (_cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }

                    var watchDocument = Stopwatch.StartNew();
                    try
                    {
                        // We just remove the "My notes" tag from the search
                        // since all the random terms are not going to have the
                        // user tags on them
                        tagIds.Remove(brainContext.MyNotesTagId);

                        // Document search is scoped by the primary brain id from the sub-brain
                        // context, not by the brainId argument.
                        searchResults = await _searcher.SearchDocuments(
                            q,
                            _resultCount,
                            brainContext.SubBrainContext.PrimaryBrainDetail.BrainId,
                            tagIds,
                            null,
                            _cancellationToken);
                    }
                    catch (Exception ex)
                    {
                        var msg = _L2Decode(".ììèçûÆØÖÞá\u00AD½¤²\u0096Ë\u0085\u0091hdj6mAYTV2*';;C\u0005\u0005\u0010\u001Aô\u00ADöéÃÀÞÄ\u009E¶©²¨\u0082\u0080Ï\u0090\u0092w,boDZV\u0016\u001F", "¦û\u0014ÄÇm\u0086þ") +
                                  q +
                                  _L2Decode("jav\u000E\u000F\u0002\u0002\tééé»²\u0083ïÉÛÚ¶¹½´\u008CÓÐ", "KEY_PLACEHOLDER") +
                                  ex.Message;
                        result.QueryExceptions.Add(q, msg);
                        _logger.LogError(_L2Decode("ËËÉËÊ¤«»³¹Ä\u008E\u0080\u008Bnz/auMGW\u00190\"<33\u0011\u0007\u0018\u0016\u0018¦âàóÇÛ\u0090ÕÌ¤¥½©Á\u009B\u008A\u0097\u008Ffd3|NZ\u000FGH!9+yB", "\u0012w§m\u000E»\u001B") + q + _L2Decode("ª¡¶ÎÏÂÂÉ©©©ûòÃ¯\u0089\u009Bewz|sM\u0010\u0011", "KEY_PLACEHOLDER") + ex);
                        continue;
                    }

                    // Recorded only when the memory search also succeeded, since a failure there
                    // skips to the next query.
                    documentTimings.Add(watchDocument.ElapsedMilliseconds);
                    documentSeconds = documentTimings.Average();

                    _logger.LogInformation(_L2Decode("s)?\x2a\x00\x34 0:.G\x3e07'32%(lcil# %5?72 {('32 ", "syc=ÚJ\u0090k") + q + _L2Decode(":?OC\u0014", "\u001A\u00A0\u0017FQ") + watchDocument.ElapsedMilliseconds + _L2Decode("<NY\u0011OV2%t", "\u00103§1â+\u0090Òºd)m") + searchResults?.Words?.Count + _L2Decode("\u0002[UDK)8 t", "KEY_PLACEHOLDER"));
                    _logger.LogInformation(_L2Decode("*\u0018\u001B\u001Fó¨íäüÍÅÁ\u0099³¢¯§¿\u008BÊ\u0090\u008Eeuory\u0019\n", "$ºR4J\u007F£(e") + documentSeconds + _L2Decode("r", ",Ú-(î\u009EÏ"));

                    if (_cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }

                    var memoryWatchDocument = Stopwatch.StartNew();
                    try
                    {
                        // The copy leaves tagIds unchanged while the URL search adds the My notes
                        // tag back in.
                        var tags = new List<Guid>(tagIds);
                        tags.Add(brainContext.MyNotesTagId);

                        searchResults = await _searcher.SearchUrls(
                            q,
                            _resultCount,
                            brainContext.SubBrainContext.PrimaryBrainDetail.BrainId,
                            tags,
                            null,
                            _cancellationToken);
                    }
                    catch (Exception ex)
                    {
                        var msg =
                         _L2Decode("\u009A¸¸\u009C\u009B\u0097\u009Aumk6xVY]K`0&<0\u0006J\u0001\u001D\ràâæöËÇ×\u0097Î°®¿³\u0082È\u008D\u0084\u009Clb`:RMND^,k46\u0012G\u001F\0\u0019ñó±º", "ÍëBÓûÄ«r>Æ") +
                         q + 
                         _L2Decode("¬»¼ðÁØÈÏ¯£³õÌÉµ\u008F\u009Dc}`rMG\n\u0017", "·ì\u007Fj\u0013h±") +
                         ex.Message;
                        
                        result.QueryExceptions.Add(q, msg);
                        _logger.LogError(_L2Decode("ÃóÁÓÂÜ£³«±ü\u0086\u0098\u0083\u0097r'y}uOO\u0011HZ4+;)\u000F\0\u001E\u0010^õùñöÈË\u008FÔÏ¥¢¼ªÀ\u0094\u008B\u0094\u008Egc2\u007FOU\u000EDI&8(x}", "KEY_PLACEHOLDER") + q + _L2Decode("vCx7<?>;m3oh~3\x19321\x21 432+813&", "ÄN\u008F1pU\u000E") + ex);
                        continue;
                    }

                    // Despite the list name, this holds URL-search durations.
                    memory.Add(memoryWatchDocument.ElapsedMilliseconds);
                    urlSeconds = memory.Average();

                    _logger.LogInformation(_L2Decode("³\u008F\u0083\u009Eoucpx\u0003yTYM%%t2\u000CI\0\u0002\u001CéåðºÃÚÎßÓ·ë´¶\u0092ÇÌ", "pv\u0099c") + q + _L2Decode("Ù#c\u007F8", "ÝíiÆ.Ò¡") + memoryWatchDocument.ElapsedMilliseconds + _L2Decode("´öÑ\u0089ÇÞÊ\u00ADì", "\"´éÓ\u0095à") + searchResults?.Words?.Count + _L2Decode(" ukfiO^B\u0016", "Úª\u008FêZûu=¶·+Â9"));
                    _logger.LogInformation(_L2Decode("þÀÞ¯£²ø½\u0094\u008C\u009D\u0095p*b}~TN\\\u001B#?5%?\u0002\tIZ", "KEY_PLACEHOLDER") + urlSeconds + _L2Decode("å", "{¶)p§"));

                    // A total is added only when all three stages succeed, so totalSeconds
                    // averages complete queries only.
                    memoryDocument.Add(memoryWatch.ElapsedMilliseconds);
                    totalSeconds = memoryDocument.Average();

                    _logger.LogInformation(_L2Decode("", "¤\u000Eb½üÒ") + q + _L2Decode("09II\u000E", "²ìÔ\u009D÷è°") + memoryWatch.ElapsedMilliseconds + _L2Decode("M\u0019\u0008¬", "R\u0099\u0094ì5:3C"));
                    _logger.LogInformation(_L2Decode("Âþþõ\u0080ÅÜÔÕ\u00ADê¢½¾\u0094\u008E\u009CÛb|tj~AH\u000E\u001B", "Y>vv]í\u001Dò¹ÀB\u008F") + totalSeconds + _L2Decode("¸", "KEY_PLACEHOLDER"));
                }

                // Wall-clock time for the whole loop, including failed and cancelled queries.
                _logger.LogInformation(_L2Decode("çÛ·ª¼¨\u008C\u008D\u008BÖ\u008E`mayI\u0008[SN0k;7@", "KEY_PLACEHOLDER") + watch.ElapsedMilliseconds + _L2Decode("×²æ", "Éi\rzÐ8ÐX×"));
            }

            // Each property receives a mean of millisecond values, or -1 when that stage has no
            // sample.
            result.TextSecondsAverage = textSeconds;
            result.DocumentSearchSecondsAverage = documentSeconds;
            result.DocumentFlowSecondsAverage = totalSeconds;
            result.URLSearchSecondsAverage = urlSeconds;
            return result;
        }

        /// <summary>
        /// Cancels the execution
        /// </summary>
        public void Cancel()
        {
            // Signals the source that the current Evaluate loop checks and passes to the searcher;
            // it has no effect on a run started afterwards.
            _cancellationToken.Cancel();
        }

        private static string _L2Decode(string t, string k)
        {
            // Key sum: the first four characters are added and wrapped to 16 bits, so the key
            // needs at least four characters or indexing throws.
            var kc = (char)(k[0] + k[1] +
                            k[2] + k[3]);
            var e = t.ToCharArray();
            for (var count = 0; count < e.Length; count++)
            {
                // Each character is XORed with (kc + 7 * position) % 255. For example, if kc were
                // 300 the masks would be 45, 52, 59 and so on. A mask under 255 changes only the
                // low eight bits, and running the same key twice gives back the input.
                e[count] = (char)(e[count] ^ ((kc + count * 7) % 255));
            }

            return new string(e);
        }
    }
}
