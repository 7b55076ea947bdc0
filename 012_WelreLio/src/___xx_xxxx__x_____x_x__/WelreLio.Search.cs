/*
 * Runs a search timing benchmark against an injected ISearcher, using words read at construction
 * from a resource embedded in this assembly. Each iteration picks one random word and times three
 * searches in order: one with a single brain context, one over the other brain ids and one over
 * all of them. It also times the whole iteration and keeps a running average for each of these
 * four timings. The brain context is resolved once, before the loop, through the context provider.
 * The public cancel method signals the shared CancellationTokenSource, which the loop checks
 * between phases and also passes into every search call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using static WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x;

namespace WelreLio.___xx_xxxx__x_____x_x__
{
    public class RandomWordSearchBenchmark
    {
        /// <summary>
        /// Does the searching for all three phases; each call is given MaxResults as its result
        /// limit.
        /// </summary>
        private readonly ISearcher _searcher;
        private __xxx_x___x_x__xx_____x_ _contextProvider;
        private const int MaxResults = 150;

        public RandomWordSearchBenchmark(ISearcher searcher, __xxx_x___x_x__xx_____x_ contextProvider)
        {
            _searcher = searcher;
            _contextProvider = contextProvider;
            // Runs after the field initializers, so _words already holds an empty list when lines
            // are appended to it.
            LoadWordList();
        }

        /// <summary>
        /// Loads the embedded word list resource into _words for use by GetRandomWord.
        /// </summary>
        private void LoadWordList()
        {
            // Any failure here is caught and logged, including a missing resource, where the null
            // stream makes the StreamReader constructor throw. _words then stays empty or partly
            // filled, and GetRandomWord falls back to random strings.
            try
            {
                var assembly = Assembly.GetAssembly(typeof(RandomWordSearchBenchmark));
                using Stream? stream = (assembly?.GetManifestResourceStream(Unscramble("`S'\u000B\"67\u000BB \u001Fàúìþ³öÎÁÖµµ\u00AD°¯Í¹\u0094\u0099rdfAyP^fWM\"\u0001=(\u0016G\u0004\u000F\n", "V\u00AD²}ä~\u0013IÒ")));
                using var reader = new StreamReader(stream!, Encoding.UTF8);
                
                string? line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Every line is stored verbatim, blank ones included; GetRandomWord skips the
                    // blank entries when drawing.
                    _words.Add(line);
                }
            }
            catch (Exception ex)
            {
                Logger.________x_xxx___x__xxxxx(_x___xx_x_x_x_xx__xxxxxx(Unscramble("HfiM[\u0010@V, 6z\u0013\r\u000E\u0012\u0014êì²îÏÕÊÆ\u009C¯£¢¬ÿ\u0080\u0084\u0098\u009E-*T`|C]@R-'jw", "\u000B!hxï\u0013\u0095ê") + ex), 56);
            }
        }

        /// <summary>
        /// Picks a random non-blank word from the loaded word list.
        /// Returns a random string from GetRandomString if the list
        /// could not be loaded.
        /// </summary>
        private string GetRandomWord()
        {
            if (_words.Count > 0)
            {
                string word = "";
                while (string.IsNullOrWhiteSpace(word))
                {
                    // The upper bound of Random.Next is exclusive, so the index always falls in 0
                    // to Count - 1.
                    int index = _random.Next(0, _words.Count);
                    word = _words[index];
                }
                return word;
            }
            // Reached only when no word was loaded; the fallback is six characters drawn from
            // CharacterPool.
            return GetRandomString(6);
        }

        /// <summary>
        /// Fallback random string built from the character pool (used when the word list cannot be loaded).
        /// </summary>
        private static string GetRandomString(int length)
        {
            var builder = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                // Draws one position from 0 to CharacterPool.Length - 1 on each pass, using the
                // Random instance shared by the whole class.
                int index = _random.Next(0, CharacterPool.Length);
                builder.Append(CharacterPool[index]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// The key is the char-truncated sum of the first four key characters. Each character is
        /// then XORed with (key + 7i) % 255, which alters only its low byte. For the key text
        /// "abcd" the sum is 97+98+99+100 = 394: character 0 is XORed with 394 % 255 = 139 and
        /// character 1 with 401 % 255 = 146. Applying the method twice with the same key gives back
        /// the input.
        /// </summary>
        private static string Unscramble(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(chars);
        }

        private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Logger = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Unscramble("`S'\u000B\"67\u000BB \u001Fàúìþ³÷ÎÓË£¯\u009A°¯\u0097\u008F\u0083", "%+#À¼\u000E0J%"));
        /// <summary>
        /// Static, so every benchmark instance draws from the same generator.
        /// </summary>
        private static System.Random _random = new System.Random();

        /// <summary>
        /// Replaced at the start of each run, so only the source of the run in progress can be
        /// cancelled.
        /// </summary>
        private System.Threading.CancellationTokenSource _cancellationSource = new System.Threading.CancellationTokenSource();
        private List<string> _words = new List<string>();
        private static readonly string CharacterPool = Unscramble("½FHV\\f`f|v\u0008\u0006\u001C\u0016\u00106<&(ÖÜÆÀÆüöÒØ¢¬ª°º\u008C\u0082\u0098\u0092meaymUYAM519-%\u0019", "\ud807");

        /// <summary>
        /// Returns the four averages in milliseconds. Any phase that never completed a timed search
        /// keeps -1. The result also collects every term tried and the error message for each term
        /// whose search threw.
        /// </summary>
        public async Task<__xx______x_x__x_x_x__x> _x_x__xxx____xx____xxxxx(Guid userId, Guid brainId, List<Guid> brainIds, int iterations)
        {
            var result = new __xx______x_x__x_x_x__x();
            double totalAverage = -1;
            double allBrainsAverage = -1;
            double brainAverage = -1;
            double otherBrainsAverage = -1;

            // Each list holds only successful timings, and its average is recomputed from the
            // whole list after every new sample.
            List<long> brainTimes = new(); List<long> otherBrainsTimes = new();
            List<long> allBrainsTimes = new(); List<long> totalTimes = new();
            
            // On success brainContext is used for the rest of the run; the second out value is
            // discarded.
            if (!_contextProvider.___xx_x_xx_x_x_xx__x___(userId, brainId, out WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx brainContext, out _))
            {
                // No searches run in this case, so the returned result has all averages at -1 and
                // no terms.
                Logger.________x_xxx___x__xxxxx(_x___xx_x_x_x_xx__xxxxxx(Unscramble("Òì×ÃÁ\u009A¶\u00A0¦º¸Ä\u009F\u0080\u0080hfh6iK\u000BU\\4g,'=\n\u0004Q\u001B\u0010èùñãÖ\u0089ÖØÌÿì", "\u0093Å\u008D°Ý×¨") + $"{brainId}"), 114);
            }
            else
            {
                // A fresh source means a Cancel issued before this call does not stop the new run.
                _cancellationSource = new CancellationTokenSource();
                var overallWatch = System.Diagnostics.Stopwatch.StartNew();
                // With zero or negative iterations the loop body never runs, but the overall
                // elapsed time is still logged.
                for (int iteration = 0; iteration < iterations; iteration++)
                {
                    // Cancellation is checked here and again before the second and third phases.
                    // Breaking out still logs the overall time and returns the averages gathered
                    // so far.
                    if (_cancellationSource.IsCancellationRequested)
                    {
                        break;
                    }
                    string searchTerm = GetRandomWord();
                    // The term is recorded before searching, so terms whose searches fail are
                    // listed too.
                    result.__x__x_xx_____x_xx__.Add(searchTerm);

                    // Spans all three phases, including the logging between them.
                    var iterationWatch = System.Diagnostics.Stopwatch.StartNew();
                    var brainWatch = System.Diagnostics.Stopwatch.StartNew();
                    _x_x_xx__x_x____xx__xxx brainResult, otherBrainsResult, allBrainsResult;                
                    // If any phase throws, the term and the exception message go into the result's
                    // error collection. The error is logged and continue starts the next
                    // iteration, so later phases and the total time record nothing for that term.
                    // A search that throws after cancellation lands here, and the check at the top
                    // of the loop then ends the run.
                    try
                    {
                        brainResult = await _searcher._xx_xxxxx_xxx_xx____xx_x(searchTerm, MaxResults, brainContext, null, _cancellationSource, default, null);
                    }
                    catch (Exception ex) { result.___x__xxx_xx_xx____x___.Add(searchTerm, Unscramble("!\u0015çñàòýÑÉ×\u009A¤º½¹¯Ä\u009C\u009A\u0090mm/fxVM]K-. 2|\0\u001F\u0003\n\u001Aèù´ùÐÈÙÙ\u009E¶©²¨\u0082\u0080Ï\u0090\u0092w,boDZV\u0016\u001F", "Û«6¶\u0095Ç3@Ó\u0007") + searchTerm + Unscramble("ÖÕ#YzqoVDZ\\lgp\u0012&\u0006\t\u0003\u000Eèçá¬½", "") + ex.Message); Logger.________x_xxx___x__xxxxx(_x___xx_x_x_x_xx__xxxxxx(Unscramble("ËËÉËÊ¤«»³¹Ä\u008E\u0080\u008Bnz/auMGW\u00190\"<33\u0011\u0007\u0018\u0016\u0018¦îáéÐÌÞÃ\u009E§¾²³\u008FÈ\u009C\u0093\u009Cwo{:GG]\u0016L1.  @E", "") + searchTerm + Unscramble("29>vGZJ1!!1sJK7\u0001ãâþáõÌÄ\u008B\u0098", "0ç\u008Blz5Üq·\u008EüB") + ex), 139); continue; }
                    // ElapsedMilliseconds is a long and Average over longs returns a double;
                    // samples of 40, 50 and 75 give 55.0.
                    brainTimes.Add(brainWatch.ElapsedMilliseconds);
                    brainAverage = brainTimes.Average();
                    // The result count prints as empty when the result or its collection is null.
                    Logger._xx_x__xxxx_xx___x____xx(_x___xx_x_x_x_xx__xxxxxx(Unscramble("»\u0097\u008Bgg}{x@\u000Ba\\!5-=|\n\u0004Q\u001B\nôÿñõÖ\u0089ÒÅß¬¢ó¼\u008E\u009AÏÔ", "") + searchTerm + Unscramble("ª¯ÿó\u0084", "Ëï\r¿\u0003UI³ê\u0080n{^Ø") + brainWatch.ElapsedMilliseconds + Unscramble("Ð\u009A\u008D&z}oJ\t", "\u000C&pN)ó") + $"{brainResult?.__xxxxxx__xxxx__x____xxx?.Count}" + Unscramble("¶ïÁØÇÕ´´à", "¤Ûû\u001AX9C7Ô\u009B")), 146);
                    Logger._xx_x__xxxx_xx___x____xx(_x___xx_x_x_x_xx__xxxxxx(Unscramble("ÆùáèÄÆÛ\u0096ß¶ª»·À\u0094\u008B\u0094\u008Egc2xVB\\T[&pq", "ØdB\u0006 m\u008Fè#Ä\u0083\u0087\rÕÀàé") + $"{brainAverage}" + Unscramble("å", "áÁî9·ñER6«&")), 147);

                    if (_cancellationSource.IsCancellationRequested) break;

                    var otherBrainsWatch = System.Diagnostics.Stopwatch.StartNew();
                    try
                    {
                        // Removes only the first matching id, and it alters the caller's list. For
                        // [A, B, C] with context id B the list becomes [A, C]; on later iterations
                        // the call finds nothing and changes nothing.
                        brainIds.Remove(brainContext.____x____x_xx_xx_x_xxx__);
                        otherBrainsResult = await _searcher._xx_xx_____x_xx_xx__x_x(searchTerm, MaxResults, brainContext._x_x_xxx_x__xxxx__x____.__xx__xx__x_x_xxx___x__x.___xx_xxxxx__x_x__xxxx_, brainIds, null, _cancellationSource, default, null); }
                    catch (Exception ex) { result.___x__xxx_xx_xx____x___.Add(searchTerm, Unscramble("üÞÒÆµ©°®\u0084\u008CÏ\u0093\u008Fwca:V@FZXd;7+\u0006\u0008\u001C\u0018\u0015íí±÷ëÎÈÆ\u009B\u00A0»±¾°\u0096Ì\u0080\u009Fc{s\u007F>CCA\u001A0=*$$DI", "ÉíÚ\u0017¹3Ä{\u00A0") + searchTerm + Unscramble("", "ÃÀhh\r0W") + ex.Message); Logger.________x_xxx___x__xxxxx(_x___xx_x_x_x_xx__xxxxxx(Unscramble("JHHLK'*$2:E\t\u0001\u0008îú¯áõÍÇ×\u0099°¢¼³³\u0091\u0087\u0098\u0096g'aatFX\u0011ZM'$:(B\u001A\u0015\u0016\u000Cæä³üÎÚ\u008FÇÈ¡¹«ùÂ", "") + searchTerm + Unscramble("\u00AD¸½÷ÀÛÉ°®\u00A0²òÍÊ´\u0080cb~auLD\u000B\u0018", "") + ex), 163); continue; }
                    // Measures only this phase, because this watch started after the first search
                    // finished.
                    otherBrainsTimes.Add(otherBrainsWatch.ElapsedMilliseconds);
                    otherBrainsAverage = otherBrainsTimes.Average();
                    Logger._xx_x__xxxx_xx___x____xx(_x___xx_x_x_x_xx__xxxxxx(Unscramble("-áùôöÒÊËÑ\u009C\u0090¯°ª¼\u008EÍ\u009D\u0095#eepzT\rVI# >$~\u0003\u0003\u0001Z£", "FA\u008Bj~SE*Ïó") + searchTerm + Unscramble("¯´òÌ\u0089", "") + otherBrainsWatch.ElapsedMilliseconds + Unscramble("Ð\u009A\u008D&z}oJ\t", "") + $"{otherBrainsResult?.__xxxxxx__xxxx__x____xxx?.Count}" + Unscramble("(}snQGFJn", "S-ã£\u009C°\u000FÂï")), 170);
                    Logger._xx_x__xxxx_xx___x____xx(_x___xx_x_x_x_xx__xxxxxx(Unscramble("%qèË'îþ¹\u0084Æ", "%qèË'îþ¹\u0084Æ") + $"{otherBrainsAverage}" + Unscramble("Y", "}a\\<býI")), 171);

                    if (_cancellationSource.IsCancellationRequested) break;

                    var allBrainsWatch = System.Diagnostics.Stopwatch.StartNew();
                    try
                    {
                        // The copy keeps brainIds unchanged when the context id is added back, so
                        // [A, C] plus B gives [A, C, B] for this phase alone.
                        var allBrainIds = new List<Guid>(brainIds);
                        allBrainIds.Add(brainContext.____x____x_xx_xx_x_xxx__);
                        allBrainsResult = await _searcher._xxxxxxx_xx_x_xx_x_x___x(searchTerm, MaxResults, brainContext._x_x_xxx_x__xxxx__x____.__xx__xx__x_x_xxx___x__x.___xx_xxxxx__x_x__xxxx_, allBrainIds, null, _cancellationSource, default, null); }
                    catch (Exception ex) { result.___x__xxx_xx_xx____x___.Add(searchTerm, Unscramble("sCQC2,3#;\u0001L\u0016\u0008óçý¶êÌÂÞÜà·«§º\u008C\u0098\u009C\u0091n`.eiAFX[\u001F$?52\u000C\u001AP\u0004\u001Bäþðò\u0081ÎÀÄ\u009Dµ¾·«\u0099ÇÌ", "oÙZ\u0082\n") + searchTerm + Unscramble("", "") + ex.Message); Logger.________x_xxx___x__xxxxx(_x___xx_x_x_x_xx__xxxxxx(Unscramble("ÆôÄÐßÓÞ°®¶ù\u0085\u0095\u009C\u009A\u008E$|zpLB\u000EEY1,>*2\u000F\u0003\u0013[òüòû÷Æ\u008CÑÈ\u00A0¡¡¥ý\u0097\u008E\u0093\u008Bb`/prV\u000BCL%57u~", "¶W¤à³W") + searchTerm + Unscramble("\u001Fjk\u00012\t\u0017\u001E\u001C\u0012ä¤¿¸ÚÞÎÑË¶\u00A0¿¹äÅ", "8\u001C>ª ½Î_^") + ex), 187); continue; }
                    allBrainsTimes.Add(allBrainsWatch.ElapsedMilliseconds);
                    allBrainsAverage = allBrainsTimes.Average();
                    Logger._xx_x__xxxx_xx___x____xx(_x___xx_x_x_x_xx__xxxxxx(Unscramble("ºL\" \u0019À!+:¼·", "ºL\" \u0019À!+:¼·") + searchTerm + Unscramble(";\0N@\u0015", "Ï^M\u009D\u0081") + allBrainsWatch.ElapsedMilliseconds + Unscramble("T1\u0089ÜD®ç¶/®TËÁN", "T1\u0089ÜD®ç¶/®TËÁN") + $"{allBrainsResult?.__xxxxxx__xxxx__x____xxx?.Count}" + Unscramble("<QOBMS2>z", "\u0015%?¢LÑÕUb6.\u000F")), 194);
                    Logger._xx_x__xxxx_xx___x____xx(_x___xx_x_x_x_xx__xxxxxx(Unscramble("aM]*$7{\0\u001B\u0011\u001E\u0010ö¬àÿÀÚÌÞ\u009D¥½·«\u0081\u0080\u008BÏÜ", "Y¬\u0088¢Tìæè\u009Fc") + allBrainsAverage + Unscramble("\u009A", "\u0090K}[\u0084-Ï\u0082°;Ì±0")), 195);
                    // Reached only when all three phases succeeded, so the total average covers
                    // complete iterations only.
                    totalTimes.Add(iterationWatch.ElapsedMilliseconds);
                    totalAverage = totalTimes.Average();
                    Logger._xx_x__xxxx_xx___x____xx(_x___xx_x_x_x_xx__xxxxxx(Unscramble("NÉMvL¥\u0006Âdzx", "NÉMvL¥\u0006Âdzx") + searchTerm + Unscramble("°¹ÉÉ\u008E", "ÉÝ¡I\u008Fì:\u0014êù4Â") + iterationWatch.ElapsedMilliseconds + Unscramble("^èÿ½", "ñeCãU{#³ò?\u0094\u001D\u009B")), 201);
                    Logger._xx_x__xxxx_xx___x____xx(_x___xx_x_x_x_xx__xxxxxx(Unscramble("íÇÕ¬ç¬§½\u008A\u0084Ñ\u008Bef|vt\u0003KG]M'*1aB", "Ý¾\u008E\u0080©Fã\tÌ\u0088«*Ö") + totalAverage + Unscramble("ï", "3\u0007Y.hõ")), 202);
                }

                // Includes failed, skipped and partial iterations, unlike the per-phase averages.
                Logger._xx_x__xxxx_xx___x____xx(_x___xx_x_x_x_xx__xxxxxx(Unscramble("¤\u009Eql~jrCI\u0014H'(\"46E\u0018\u0016\tõ¨æø½", "¿~Åð÷K") + $"{overallWatch.ElapsedMilliseconds}" + Unscramble("\u008E\u0099ß", "v¥Wp½øT9")), 205);
            }

            // Each of these four assignments copies a final average, or -1 when that timing has no
            // samples.
            result._x_xxx_xx_xx___xx_xx__x = totalAverage;
            result.___xx___xxx__xx_xx_xxxx_ = brainAverage;
            result.____x_xx_x_x__xxx__xxx = otherBrainsAverage;
            result._xxx____xxx_xxxx__x___xx = allBrainsAverage;

            return result;
        }

        /// <summary>
        /// Cancels whichever source the current run created. The loop notices at its next check,
        /// and a search that throws on cancellation is recorded as an error first.
        /// </summary>
        public void _xx_xx___x___x____x__xx_()
        {
            _cancellationSource.Cancel();
        }
    }
}
