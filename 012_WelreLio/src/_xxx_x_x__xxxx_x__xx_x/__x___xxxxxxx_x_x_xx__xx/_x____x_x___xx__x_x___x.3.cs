/*
 * Runs a background indexing pass over one brain's items and prepares search query text. The
 * indexing method uses two collections keyed by the brain's id to refuse a run that is already
 * listed, then works on a thread-pool task in four ordered passes. First it maps parents to their
 * children, then it processes thoughts (using that map), links and attachments. Progress is
 * throttled and reported through the caller's callbacks, and a stored status value decides in the
 * finally block whether the run counts as completed or failed. The query helpers shield
 * token-pattern matches behind guid placeholders, split the text into words, hand them to a
 * builder, and then put the original tokens back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;

namespace WelreLio._xxx_x_x__xxxx_x__xx_x.__x___xxxxxxx_x_x_xx__xx
{
    /// <summary>
    /// This class implements a search function to find matching thoughts, links or attachments.
    /// </summary>
    public partial class _x____x_x___xx__x_x___x : ISearcher, IDisposable
    {
        public async Task __xx_xx_xxxx_x____x___(_xxx_xxxxxxxx____xx___x brain, Guid requestId, Action<Guid> onStarted, Action<Guid, int, int, int> onCompleted, Action<Guid, int, int, int> onProgress, Action<Guid, string> onFailed)
        {
            // If the id is in the first collection, the method logs a message with code 2129 and
            // returns before any callback fires, so neither onStarted nor onFailed is raised.
            if (_xxx_x_xxx__xx_xx_xxx_.Contains(brain.___x___xxxx___xx_xx____))
            {
                _xx___xx_x_xxxxx_xx__xx._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(__xx_xx___x_xx_x_xxxx_x(";\u0013÷ªøöûÃÕÝÕ¥é²¥¿\u008C\u0082ÉÚ", "ðæ£ù\u007F") + $"{brain.___x___xxxx___xx_xx____}" + __xx_xx___x_xx_x_xxxx_x("ì±¿\u0082\u0089\u009A\u0085\u0098%eg:H[\u000FPQ%,5<\u0004G\u000F\u0006\\âªáêðÄÁÑÖâ«¢¶·\u008BÂ", "\n.éªr"), Array.Empty<object>()), 2129);
                return;
            }
            if (___x_x___xxx__xx_xxx_x_.Contains(brain.___x___xxxx___xx_xx____))
            {
                _xx___xx_x_xxxxx_xx__xx._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(__xx_xx___x_xx_x_xxxx_x("", "") + $"{brain.___x___xxxx___xx_xx____}" + __xx_xx___x_xx_x_xxxx_x("", "B¹N!hÌÆ\u000FÃ)\u000E"), Array.Empty<object>()), 2134);
                return;
            }
            // The id is handed to the second collection checked above before any work starts; the
            // finally block passes the same id to another method once the run ends.
            ___x_x___xxx__xx_xxx_x_._x___x_xxx__x_x_xx_x_xxx(brain.___x___xxxx___xx_xx____);
            // Every callback receives this fresh guid, generated per call, as its operation id.
            var operationId = Guid.NewGuid();
            // These counters are captured by the lambdas and local functions below; noteCount and
            // attachmentCount are also passed by ref to the per-item method, which may add to
            // them.
            int thoughtCount = 0;
            int linkCount = 0;
            int noteCount = 0;
            int attachmentCount = 0;
            // All exceptions are caught inside the delegate, so the awaited task completes
            // normally and failures reach the caller only through onFailed.
            await Task.Run(() =>
            {
                string errorMessage = "";
                try
                {
                    Stopwatch totalTimer = Stopwatch.StartNew();
                    DateTime startedAt = DateTime.UtcNow;
                    onStarted?.Invoke(operationId);
                    // Status 0 is stored at the start. The finally block treats the run as failed
                    // unless this value has been replaced by 14, which happens only after all four
                    // passes finish.
                    __xxx___xx_x_xxxx_xx___x._x__xxxx___x_x_x__xxx__(brain.___x___xxxx___xx_xx____, 0);
                    ___x_____xxxx___xx____x_(brain.___x___xxxx___xx_xx____);

                    var cancellation = new CancellationTokenSource();
                    // TryAdd does not overwrite, so if a source is already stored under this id,
                    // this run's source is not reachable through the dictionary.
                    _xx_x_xx_xxx_x_xx___xx__.TryAdd(brain.___x___xxxx___xx_xx____, cancellation);

                    // Maps each parent id to the ids of its children. It is filled in the first
                    // pass and only read in the thought pass.
                    Dictionary<Guid, List<Guid>> childrenByParent = new Dictionary<Guid, List<Guid>>();

                    Stopwatch progressTimer = Stopwatch.StartNew();
                    int parentCount = 0;

                    // Stores the current UTC time as the brain's last activity, inserting or
                    // overwriting the entry.
                    void MarkActivity()
                    {
                        ____x__xx__x_x__xxx__.AddOrUpdate(brain.___x___xxxx___xx_xx____, DateTime.UtcNow, (_, _) => DateTime.UtcNow);
                    }

                    // Fires at most once per 500 ms. For example, calls at 100 ms and 400 ms do
                    // nothing, while a call at 600 ms marks activity, reports and restarts the
                    // timer. attachmentCount is not part of the progress callback.
                    void ReportProgress()
                    {
                        if (progressTimer.ElapsedMilliseconds > 500)
                        {
                            MarkActivity();
                            onProgress?.Invoke(operationId, thoughtCount, linkCount, noteCount);
                            progressTimer.Restart();
                        }
                    }

                    brain.__xxxx_x_x_x_xxx__x__x(brain._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx, (_____xxxxx______xx_x___ parent) =>
                    {
                        WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__xx_xx_x_xxxxxx_____xxx details = null;
                        try
                        {
                            // If fetching details throws, the error is logged with code 2176 and
                            // details stays null. The parent is then skipped in the map but still
                            // counted.
                            details = brain.__xx_x__x__xx_x___x__xx(((__xxxx___xxx_xx_xxx_xx__)parent).Id, true, true).Data;
                        }
                        catch (Exception ex)
                        {
                            _xx___xx_x_xxxxx_xx__xx.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(ex.Message, Array.Empty<object>()), 2176);
                        }
                        if (details != null && details.__xxx_xx_x__xx_xxx_x___.Count > 0)
                        {
                            // Dictionary.Add throws ArgumentException if the same parent id is
                            // delivered twice in this pass.
                            childrenByParent.Add(((__xxxx___xxx_xx_xxx_xx__)parent).Id, details.__xxx_xx_x__xx_xxx_x___.Select(child => ((__xxxx___xxx_xx_xxx_xx__)child).Id).ToList());
                        }
                        parentCount++;
                        // During this pass only the activity timestamp is refreshed; onProgress is
                        // not called.
                        if (progressTimer.ElapsedMilliseconds > 500)
                        {
                            MarkActivity();
                            progressTimer.Restart();
                        }
                    }, cancellation);

                    // Returning here still runs the finally block. There the status is still 0 and
                    // errorMessage is empty, so onFailed receives the fallback text.
                    if (cancellation.IsCancellationRequested) { return; }

                    _xx___xx_x_xxxxx_xx__xx._x__xxx_xx_______x_xxxx_(_xx_xxxx__x_xxx__x______.FormatMessage(__xx_xx___x_xx_x_xxxx_x("", "¨\u0092\u0083\u000Cêe¾7EfïÆ") + $"{brain.___x___xxxx___xx_xx____}" + __xx_xx___x_xx_x_xxxx_x("Ê×¹iy4", "Ëì(\u0010[x¿Ü") + $"{parentCount}" + __xx_xx___x_xx_x_xxxx_x("Ñ\u008Ca`}5uM\nSJ^/#t", "5\u0096¶oõ?º") + $"{brain.___x___xxxx___xx_xx____}" + __xx_xx___x_xx_x_xxxx_x("¬çõ\u0081ÁÁÒØ¼å", "a\u0002Ê^\u000Cj\u009FÀ¬"), Array.Empty<object>()), 2195);

                    brain._____xxx____x__x_xx_xx_(brain._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx, (_____xxxxx______xx_x___ thought) =>
                    {
                        // The query is lazy and runs again each time it is enumerated. Each run
                        // scans every map entry and its child list, so cost grows with parents
                        // times children for every thought.
                        IEnumerable<Guid> parentIds = childrenByParent.Where(pair => pair.Value.Contains(((__xxxx___xxx_xx_xxx_xx__)thought).Id)).Select(pair => pair.Key);
                        // ReportProgress is passed along so the per-item method can report during
                        // long items; the counters are updated through the refs.
                        _xx_xx_x__xxx____x_x_xxx(brain, thought, parentIds, ref noteCount, ref attachmentCount, false, ReportProgress);
                        thoughtCount++;
                        ReportProgress();
                    }, cancellation);

                    if (cancellation.IsCancellationRequested) { return; }

                    _xx___xx_x_xxxxx_xx__xx._x__xxx_xx_______x_xxxx_(_xx_xxxx__x_xxx__x______.FormatMessage($"{brain.___x___xxxx___xx_xx____}" + __xx_xx___x_xx_x_xxxx_x("\u0006c\u001E97*\u0001\u0005\0[ëçôòæÌÂÔ\u009A¢§¢¦±\u0081\u009F\u0097×!Ikrx@\u000B", "îä¢ÅÆÊ") + $"{thoughtCount}" + __xx_xx___x_xx_x_xxxx_x("", "\nêb\u0001\u0006A"), Array.Empty<object>()), 2223);

                    brain._xxxxx_____x____xxx__xxx(brain._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx, (__x_xx_xx__xx__x_x_xxx link) =>
                    {
                        // Links are processed with no parent ids.
                        _xx_xx_x__xxx____x_x_xxx(brain, link, null, ref noteCount, ref attachmentCount, false, ReportProgress);
                        linkCount++;
                        ReportProgress();
                    }, cancellation);

                    if (cancellation.IsCancellationRequested) { return; }

                    _xx___xx_x_xxxxx_xx__xx._x__xxx_xx_______x_xxxx_(_xx_xxxx__x_xxx__x______.FormatMessage($"{brain.___x___xxxx___xx_xx____}" + __xx_xx___x_xx_x_xxxx_x("", "\u007F\u001B'\u0005KÝ") + $"{linkCount}" + __xx_xx___x_xx_x_xxxx_x("", "o?o.>/Ã\u001C½\tl"), Array.Empty<object>()), 2250);

                    brain._x_xx_xxxx_xxx_____xxx(brain._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx, (_xxx____xxx_xxxxxx_xxx_ attachment) =>
                    {
                        // Attachments with a non-empty SourceId are skipped and not counted; the
                        // rest are processed and counted.
                        if (attachment.SourceId.HasValue && attachment.SourceId != Guid.Empty)
                        {
                            return;
                        }
                        // Attachments go to a different method, with another brain field, an empty
                        // string and 0 as arguments.
                        ______xxxx_xxx_x____x_(attachment, brain._xxxx____x__x_xxx_x_x__._xx___x__xxx__xx, "", 0);
                        attachmentCount++;
                        ReportProgress();
                    }, cancellation);

                    if (cancellation.IsCancellationRequested) { return; }

                    _xx___xx_x_xxxxx_xx__xx._x__xxx_xx_______x_xxxx_(_xx_xxxx__x_xxx__x______.FormatMessage($"{brain.___x___xxxx___xx_xx____}" + __xx_xx___x_xx_x_xxxx_x("ZG+\u0003\u0019íþ±ññÂÈÌÒ¬®ð´±\u0088\u009C\u009F\u009Fvl>7_AHV^a", "") + $"{attachmentCount}" + __xx_xx___x_xx_x_xxxx_x("?C[QU6:p#1E\u0005\u001D\u001Eäð¡", "®%UõÆÑn)Z¥_\u0099\u0004\u009A"), Array.Empty<object>()), 2274);

                    _____xxxx_xxxxx_____xxx();
                    // Status 14 is stored only here, after all passes. That makes the finally
                    // block skip onFailed.
                    __xxx___xx_x_xxxx_xx___x._x__xxxx___x_x_x__xxx__(brain.___x___xxxx___xx_xx____, 14);
                    __xxx___xx_x_xxxx_xx___x.___x_xx__xx___x_x___xxx_(brain.___x___xxxx___xx_xx____, brain._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx, startedAt);
                    // onCompleted receives the thought, link and note counts; attachmentCount
                    // appears only in the log above.
                    onCompleted?.Invoke(operationId, thoughtCount, linkCount, noteCount);

                    _xx___xx_x_xxxxx_xx__xx._x_xxx_xx__xxx______x__(_xx_xxxx__x_xxx__x______.FormatMessage($"{brain.___x___xxxx___xx_xx____}" + __xx_xx___x_xx_x_xxxx_x("", "Tß\rq¿ØzÐä¢\r") + $"{totalTimer.ElapsedMilliseconds}" + __xx_xx___x_xx_x_xxxx_x("ºÌÛ\u0081", ""), Array.Empty<object>()), 2284);
                    return;
                }
                catch (Exception ex)
                {
                    // The message is added to a collection and logged with the full exception text
                    // (code 2289). Because the status is not 14, the finally block passes this
                    // message to onFailed.
                    errorMessage = __xx_xx___x_xx_x_xxxx_x("]mTBF\u001B5!9;;E\u0005\u001D\u001Eäðæøú\u0084ÉÀØ©©î÷", "~©C¬U") + $"{brain.___x___xxxx___xx_xx____}" + __xx_xx___x_xx_x_xxxx_x("MX]ÁóñüÐÓÇÚÒùê", "Y©Â©'\u0090y:\u0010") + ex.Message;
                    _x__xx___x_x_x_____xx__.Add(errorMessage);
                    _xx___xx_x_xxxxx_xx__xx.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(__xx_xx___x_xx_x_xxxx_x("iAH.:o!5\r\u0007\u0017YééêðäÊÄÖ\u0098Ý´¬½µÂË", "\u0003míÍe_j") + $"{brain.___x___xxxx___xx_xx____}" + __xx_xx___x_xx_x_xxxx_x("#&/SeGNBM)( o|", "_\u001D\"b8Wºv\u0013)\"\u009Fã¥") + $"{ex}", Array.Empty<object>()), 2289);
                    return;
                }
                finally
                {
                    // Runs on every exit path: success, the cancellation returns and exceptions.
                    // The counter below is incremented once per run.
                    _x_x_____x_x__xx_x_xxxx_(brain.___x___xxxx___xx_xx____);
                    _xxxx__xxx_xx_____xx_xx_++;
                    if (__xxx___xx_x_xxxx_xx___x._xxxx_x_x_x___xxxxxxx__(brain.___x___xxxx___xx_xx____) != 14)
                    {
                        // An empty errorMessage means the run ended through a cancellation return,
                        // so a fixed fallback text is sent instead.
                        onFailed?.Invoke(operationId, !string.IsNullOrEmpty(errorMessage) ? errorMessage : __xx_xx___x_xx_x_xxxx_x("8î§ëçîÌØ\u0091×Ü¥¸¦¾\u0086É\u009F\u0085Þocp~Z@^P\u001E2- z\u0002\t\u0001\u0015\u0018èç÷ý\u0080ÆÀÑ\u009Cª¤µ½§Æ\u0080\u0095\u0082#d~l?DH\u0014X-$ ;;\u0011\t]", ""));
                    }
                    // The brain method is called with false on every exit path.
                    brain._xx_x___x__xx___xx_x__x(false);
                }
            });
        }

        /// <summary>
        /// Builds the placeholder text that stands in for a replaced piece of text.
        /// </summary>
        private static string BuildPlaceholder(Guid id)
        {
            // The id is appended in Guid's default hyphenated 36-character form.
            return $"{__xx_xx___x_xx_x_xxxx_x("G+=7ÖÌÂº×á\u0091", "")}{id}";
        }

        /// <summary>
        /// Replaces each match of the shared token pattern by a placeholder built from a unique guid and stores this mapping in a dictionary, so that the original can be restored afterwards.
        /// </summary>
        private string ReplaceSpecialTokens(string text, out Dictionary<Guid, string> replacements)
        {
            var matches = WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x._xxx__x___x_x__xx_x__.Matches(text);
            replacements = new Dictionary<Guid, string>();


            var result = text;
            // Walks the matches from last to first so that earlier match indices stay valid. With
            // matches at index 2 (length 3) and index 10 (length 4), replacing the one at 10 first
            // leaves index 2 untouched. A forward walk would shift the later match by the
            // placeholder length minus 3.
            for (int index = matches.Count - 1; index >= 0; index--)
            {
                var match = matches[index];
                var id = Guid.NewGuid();
                // Each match gets its own guid, so identical tokens appearing twice get two
                // separate entries.
                replacements.Add(id, match.Value);
                // Remove(index) keeps the text before the match, and the range slice keeps
                // everything after its end.
                result = result.Remove(match.Index) + BuildPlaceholder(id) + result[(match.Index + match.Length)..];
            }
            return result;


        }


        /// <summary>
        /// Restores the original pieces of text in place of the placeholders found in the given text.
        /// </summary>
        private static string RestoreSpecialTokens(string text, Dictionary<Guid, string> replacements)
        {

            // Splitting on single spaces with empty entries removed collapses runs of spaces, so
            // the output never keeps the original spacing.
            var words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);

            StringBuilder result = new StringBuilder();
            foreach (var word in words)
            {
                var placeholderMatch = _x___xx___xx_____x_xxx_.Match(word);
                if (!placeholderMatch.Success)
                {
                    result.Append(word + $"{__xx_xx___x_xx_x_xxxx_x("\u0094", "\"2Ä\u009B»\u0096")}");
                }
                else
                {
                    var guidMatch = __x_xxx____xxxxxxx_x_.Match(word);
                    // If no guid is found in the word, or the guid is not in the dictionary,
                    // original stays null and the word is kept as it is.
                    var id = guidMatch.Success ? new Guid(guidMatch.Value) : Guid.Empty;
                    string original;
                    replacements.TryGetValue(id, out original);
                    // Keeps the text before the placeholder and after the guid, so a word such as
                    // "(" + placeholder + ")" becomes "(" + original + ")". Only the first
                    // placeholder in a word is restored.
                    var restored = original is null ? word : word.Remove(placeholderMatch.Index) + original + word.Substring(guidMatch.Index + guidMatch.Length);
                    result.Append(restored + $"{__xx_xx___x_xx_x_xxxx_x("7", "S\u0097»p~s \u000EÝ")}");
                }
            }
            // Each word is followed by a separator, and Trim strips leading and trailing
            // whitespace from the joined result.
            return result.ToString().Trim();
        }

        /// <summary>
        /// Joins the terms with the given operator, leaving out ignored terms and not placing the operator next to another operator.
        /// </summary>
        private static string JoinTerms(string[] terms, string operatorText, bool trimWildcards = false)
        {
            List<string> words = terms.ToList();
            // Ignored terms are removed before the wildcard trim, so a term such as "*" becomes an
            // empty word that stays in the list.
            words.RemoveAll(word => _____xxx_x_xxxxxx_x_x__.Contains(word));
            if (trimWildcards)
            {
                words = words.Select(word => word.Trim('*')).ToList();
            }

            StringBuilder result = new StringBuilder();
            for (int index = 0; index < words.Count; index++)
            {
                string word = words[index];
                // The operator goes only between two neighbours that are both absent from the
                // operator set (compared lowercased), and never after the last word. For example,
                // ["cat","dog","fish"] gives cat op dog op fish, but if "dog" is in the set the
                // result has no inserted operator.
                if (index != words.Count - 1 && !_x____x__x_x____xxxxx__.Contains(word.ToLowerInvariant()) && !_x____x__x_x____xxxxx__.Contains(words[index + 1].ToLowerInvariant()))
                {
                    result.Append(word + __xx_xx___x_xx_x_xxxx_x("Í", "Å2»:øÓ\u0091äI-") + operatorText + __xx_xx___x_xx_x_xxxx_x("k", "ËTn¼¬ÊUóú`"));
                }
                else
                {
                    result.Append(word + __xx_xx___x_xx_x_xxxx_x("k", "ß~p|Òj\u0017\u008B"));
                }
            }
            // An empty word list yields an empty string.
            return result.ToString().Trim();
        }

        /// <summary>
        /// Prepares the query text: protects special tokens, builds the query from the words and restores the protected tokens.
        /// </summary>
        private string PrepareQuery(string text, bool firstOption, bool secondOption)
        {
            Dictionary<Guid, string> replacements;
            // Tokens are swapped out before splitting, so each matched token passes through the
            // split and the builder as its placeholder word rather than as its own text.
            string[] words = ReplaceSpecialTokens(text, out replacements).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // The same dictionary made during replacement is used for the restore, and both
            // options are forwarded to the builder unchanged.
            return RestoreSpecialTokens(__xx__x_x_x_xxx__x_x____(words, replacements, firstOption, secondOption), replacements);
        }
    }
}
