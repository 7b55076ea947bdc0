/*
 * Runs a background scan over one object, passed as brain, and holds query-rewriting helpers that
 * protect regex matches behind Guid placeholders. The scan keys all shared state by the same id:
 * the busy check, the cancellation-source map, the timestamp map, the state tracker and the error
 * list. It makes four passes in a fixed order, each taking a callback and the same cancellation
 * source. First it collects related ids, then processes thoughts, then links, then attachments.
 * Progress callbacks are throttled to roughly one every 500 ms; completion, error and cleanup are
 * decided in a single finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace WelreLio.__x_xx_x__xx_x___xx____x.__x__xx_xx_xx_x__x_xx__
{
    public partial class _xxx_x_xx_x__xxx__xx_x_x : ISearcher, IDisposable
{
    /// <summary>
    /// If the id is already in the busy collection, it logs and returns at once, and none of the
    /// callbacks are invoked. Otherwise all work runs inside Task.Run, so awaiting this method
    /// waits for the whole scan.
    /// </summary>
    public async Task _xxxx__xxx_x__xxxx_x_x__(WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_ brain, Guid requestId, Action<Guid> onStarted, Action<Guid, int, int, int> onCompleted, Action<Guid, int, int, int> onProgress, Action<Guid, string> onError)
    {
        if (_xx__xxxx__x___xxx___.Contains(brain._______x__xxx__xx_x_x__))
        {
            ____xxx____x_xx___xxxx_x._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_x___xx_x_xx_x__xxx_xx("", "") + $"{brain._______x__xxx__xx_x_x__}" + _x___xx_x_xx_x__xxx_xx("\u001B ,36+\u0016\tS\u0013õ¨æå½ÂÇÓÞ§¢ªõ½\u0090Ê\u0090ØpuawpFG\u0011ZM'$:u", "ö\u0002KöÄþIw")));

            return;
        }

        __x_x_xx__x_x_xx__xxx___._____xx____xx___xxx___(brain._______x__xxx__xx_x_x__);
        // A fresh searchId ties together every callback raised by this run, so a caller can tell
        // concurrent runs apart.
        Guid searchId = Guid.NewGuid();
        int thoughtCount = 0;
        int linkCount = 0;
        int wordCount = 0;
        // These counters are captured by the lambdas below; wordCount and attachmentCount are also
        // passed by ref into the per-item helper, which can add to them.
        int attachmentCount = 0;

        await Task.Run(() =>
        {
            string error = "";
            try
            {
                Stopwatch totalWatch = Stopwatch.StartNew();
                DateTime startedAt = DateTime.UtcNow;

                onStarted?.Invoke(searchId);
                _x_x__x_x__x__x________.__x___xxxxx_xx_xxxx_xx_(brain._______x__xxx__xx_x_x__, ActionStates.Started);
                ___xxx_x_xx_x__x_____x(brain._______x__xxx__xx_x_x__);
                CancellationTokenSource cancellation = new CancellationTokenSource();
                // TryAdd keeps any entry already stored under this id and returns false rather
                // than replacing it.
                _x___xx__x_x___x__xx__x.TryAdd(brain._______x__xxx__xx_x_x__, cancellation);
                Dictionary<Guid, List<Guid>> relatedIds = new Dictionary<Guid, List<Guid>>();
                // The first pass maps each thought id to the ids of its related items, but only
                // when the details call succeeds and returns at least one. A failing details
                // lookup is logged and that thought is simply left out of the map.
                brain.___xxx_xxxx__x_xxxxx_xx(brain.__xx_x_xx_x_xxxxxxxx__x_._x___xxx__x___xxx__xx_, thought =>
                {
                    WelreLio.garvabex._x____x___x__x__xx_xx__.__xxx_x_____x___x__xx_xx._x________xx_xx_____x___ details = null;
                    try
                    {
                        details = brain._________x__xxx_xx____x(thought.Id, true, true).Data;
                    }
                    catch (Exception ex)
                    {
                        ____xxx____x_xx___xxxx_x.__xxx__xx_x____xx__x_xx(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(ex.Message));
                    }
                    if (details != null && details._xx_____x_x____xx___x_x.Count > 0)
                    {
                        relatedIds.Add(thought.Id, details._xx_____x_x____xx___x_x.Select(related => related.Id).ToList());
                    }
                }, cancellation);
                // Each pass is followed by this check, and returning here still runs the finally
                // block. Because Complete is only set after the last pass, a cancelled run ends
                // with onError and the fallback message.
                if (cancellation.IsCancellationRequested)
                {
                    return;
                }

                Stopwatch progressWatch = Stopwatch.StartNew();

                brain._x__xx__xx___x_x____x___(brain.__xx_x_xx_x_xxxxxxxx__x_._x___xxx__x___xxx__xx_, thought =>
                {
                    // Parents are the keys whose related list contains this thought, so the lookup
                    // relies on the first pass having finished. Here the query is lazy and scans
                    // the whole map, so its cost grows with the number of entries.
                    IEnumerable<Guid> parentIds = relatedIds.Where(pair => pair.Value.Contains(thought.Id)).Select(pair => pair.Key);
                    // The callback given to the helper lets progress be reported while a single
                    // large item is still being processed, not only between items.
                    _xxx_x___x__x_xx____x_(brain, thought, parentIds, ref wordCount, ref attachmentCount, false, () =>
                    {
                        // For example, if 620 ms have passed since the last report, it touches the
                        // timestamp for this id, reports the counts and restarts the timer. The
                        // next report then waits another 500 ms.
                        if (progressWatch.ElapsedMilliseconds > 500)
                        {
                            ______x_xxxxxx_xx_xx_x_.AddOrUpdate(brain._______x__xxx__xx_x_x__, DateTime.UtcNow, (_, _) => DateTime.UtcNow);

                            onProgress?.Invoke(searchId, thoughtCount, linkCount, wordCount);
                            progressWatch.Restart();
                        }
                    });
                    // The count goes up only after the helper returns, so progress raised from
                    // inside the helper shows the thoughts finished so far.
                    thoughtCount++;

                    if (progressWatch.ElapsedMilliseconds > 500)
                    {
                        ______x_xxxxxx_xx_xx_x_.AddOrUpdate(brain._______x__xxx__xx_x_x__, DateTime.UtcNow, (_, _) => DateTime.UtcNow);

                        onProgress?.Invoke(searchId, thoughtCount, linkCount, wordCount);
                        progressWatch.Restart();
                    }
                }, cancellation);
                if (cancellation.IsCancellationRequested)
                {
                    return;
                }

                ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x($"{brain._______x__xxx__xx_x_x__}" + _x___xx_x_xx_x__xxx_xx("", "Þ¡Çéé@7»Â\n¾") + $"{thoughtCount}" + _x___xx_x_xx_x__xxx_xx("Q\u000C\u0017éøóóÖÚ\u0090ÃÑå¥½¾\u0084\u0090Á", "")));

                // Links go through the same helper with null parents, so they contribute to
                // wordCount and attachmentCount the same way thoughts do.
                brain.__xx_xx__x___x__xx_(brain.__xx_x_xx_x_xxxxxxxx__x_._x___xxx__x___xxx__xx_, link =>
                {
                    _xxx_x___x__x_xx____x_(brain, link, null, ref wordCount, ref attachmentCount, false, () =>
                    {
                        if (progressWatch.ElapsedMilliseconds > 500)
                        {
                            ______x_xxxxxx_xx_xx_x_.AddOrUpdate(brain._______x__xxx__xx_x_x__, DateTime.UtcNow, (_, _) => DateTime.UtcNow);

                            onProgress?.Invoke(searchId, thoughtCount, linkCount, wordCount);
                            progressWatch.Restart();
                        }
                    });
                    linkCount++;

                    if (progressWatch.ElapsedMilliseconds > 500)
                    {
                        ______x_xxxxxx_xx_xx_x_.AddOrUpdate(brain._______x__xxx__xx_x_x__, DateTime.UtcNow, (_, _) => DateTime.UtcNow);

                        onProgress?.Invoke(searchId, thoughtCount, linkCount, wordCount);
                        progressWatch.Restart();
                    }
                }, cancellation);
                if (cancellation.IsCancellationRequested)
                {
                    return;
                }

                ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x($"{brain._______x__xxx__xx_x_x__}" + _x___xx_x_xx_x__xxx_xx("dE \u001A\u0014ê¨æøùÁÓÛ×§ç\u00ADº±\u0093\u0086\u0094\u008Ce).TxGOU\u0018", "") + $"{linkCount}" + _x___xx_x_xx_x__xxx_xx("", "R¿Xï¢")));

                brain._xx_xx_____xx___x__xx_x_(brain.__xx_x_xx_x_xxxxxxxx__x_._x___xxx__x___xxx__xx_, attachment =>
                {
                    // Only attachments without a SourceId, or whose SourceId is Guid.Empty, are
                    // handled and counted in this pass.
                    if (attachment.SourceId.HasValue && attachment.SourceId != Guid.Empty)
                    {
                        return;
                    }

                    _xxxxx_xx_xxx__xxx_x_x(attachment, brain.__xx_x_xx_x_xxxxxxxx__x_.__xx___xx_x___x_xx___xxx, "", 0);
                    attachmentCount++;

                    if (progressWatch.ElapsedMilliseconds > 500)
                    {
                        ______x_xxxxxx_xx_xx_x_.AddOrUpdate(brain._______x__xxx__xx_x_x__, DateTime.UtcNow, (_, _) => DateTime.UtcNow);

                        onProgress?.Invoke(searchId, thoughtCount, linkCount, wordCount);
                        progressWatch.Restart();
                    }
                }, cancellation);
                if (cancellation.IsCancellationRequested)
                {
                    return;
                }

                ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x($"{brain._______x__xxx__xx_x_x__}" + _x___xx_x_xx_x__xxx_xx("Á#Og}qR\r]U&,(>0\u0002L\u0010\u0015ìøãóéÁ\u0085\u0092ø¤£«±ü", "ED\nhv&\u0095\u009FCV\nnA") + $"{attachmentCount}" + _x___xx_x_xx_x__xxx_xx("a-933\u0010\u0018R\rï§çûøÆÒ\u009F", "b\u001B\u0007¼\u001F»Ã")));

                _xxxxxxxx__xxx_xx__xxx_x();
                _x_x__x_x__x__x________.__x___xxxxx_xx_xxxx_xx_(brain._______x__xxx__xx_x_x__, ActionStates.Complete);
                _x_x__x_x__x__x________._x_____xxxx_xxxxxxxxx___(brain._______x__xxx__xx_x_x__, startedAt);
                // onCompleted receives the thought, link and word counts, but not attachmentCount.
                onCompleted?.Invoke(searchId, thoughtCount, linkCount, wordCount);
                ____xxx____x_xx___xxxx_x._xx_x_x__xx_xx___xxx___x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x($"{brain._______x__xxx__xx_x_x__}" + _x___xx_x_xx_x__xxx_xx("\u000E\u001B\0;1>0E%\u001D\u001Eäðæøú\u0084ÈÝÔ°««¡¹\u0087Ê\u0098\u0096 ", "73*\u009F\u008Bò") + $"{totalWatch.ElapsedMilliseconds}" + _x___xx_x_xx_x__xxx_xx("Zìû¡", "/ÊÛ¤±HæÛ\u0016")));
            }
            catch (Exception ex)
            {
                // The message combines the id with the exception's Message and is kept so the
                // finally block can pass it to onError.
                error = _x___xx_x_xx_x__xxx_xx("B|gsQ\nFPV*(t2\u000C\r\u0015\u000F\u0017ëë³øÓÉÆØ\u009Dæ", "ü¡Q\u0017\u0088Ò®à¿#\u0080úªÍ") + $"{brain._______x__xxx__xx_x_x__}" + _x___xx_x_xx_x__xxx_xx("", "ni½?\u0008\u007FU") + ex.Message;

                _xx_xxxx__x___x_xxxxx.Add(error);
                ____xxx____x_xx___xxxx_x.__xxx__xx_x____xx__x_xx(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_x___xx_x_xx_x__xxx_xx("", "") + $"{brain._______x__xxx__xx_x_x__}" + _x___xx_x_xx_x__xxx_xx("WR£ÏéûúÖÙÝÔ¬óð", "'náýx\u0015£Æ") + $"{ex}"));
            }
            finally
            {
                // This cleanup and the counter increment run on every exit path, including
                // cancellation and exceptions.
                __x__x_xx_x__xx__xxxxx_x(brain._______x__xxx__xx_x_x__);
                ___xxxxxxx____x_xxx_____++;
                // Whenever the tracked state is not Complete, onError fires, using the captured
                // exception message or an encoded fallback when none was caught.
                if (_x_x__x_x__x__x________._xx__x___xx__x__x_x_(brain._______x__xxx__xx_x_x__) != ActionStates.Complete)
                {
                    onError?.Invoke(searchId, !string.IsNullOrEmpty(error) ? error : _x___xx_x_xx_x__xxx_xx("ú¬éµ¥¬\u008A\u009EÓ\u0095ajee{A\u000C\\Ha!!28\u001C\u0002\u001C\u001E\u00A0ðïæ¼ÀËßÛÚª¡±¿Â\u0088\u009E\u0093Þocp~Z\t]VGe\"<.A\n\nV\u001EëæâõÅÓË\u009B", "Á3ae¾Ñ4©"));
                }

                brain._x__xx__xxxxx_x_xx______(false);
            }
        });
    }

    /// <summary>
    /// Builds a placeholder token from an encoded prefix followed by the Guid's default string
    /// form.
    /// </summary>
    private static string __xxx___x___x___xx_x____(Guid id)
{
return _x___xx_x_xx_x__xxx_xx("Õ½JFE]M\u000Bdp\u0006", "\rº¸tÌ\u001CU!Á") + $"{id}";
}

/// <summary>
/// Matches are replaced from last to first, so each earlier match's Index still points into
/// unchanged text. Each replacement keeps the text before the match, inserts a token for a new Guid
/// and keeps the text after the match. The original match is stored under that Guid for later
/// restoring.
/// </summary>
private string _x_xx____x_xx___xxxxxx_(string query, out Dictionary<Guid, string> placeholders)
{
MatchCollection matches = WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_._x_xxx___xx__x_x_x_xxxx_.Matches(query);
placeholders = new Dictionary<Guid, string>();
string result = query;
for (int index = matches.Count - 1; index >= 0; index--)
{
Match match = matches[index];
Guid key = Guid.NewGuid();
placeholders.Add(key, match.Value);
result = result.Remove(match.Index) + __xxx___x___x___xx_x____(key) + result.Substring(match.Index + match.Length);

}
return result;
}

/// <summary>
/// Words are split on spaces with empty entries removed, then rebuilt one by one with an encoded
/// separator after each, and the result is trimmed.
/// </summary>
private static string _x____xxx_____x__x_x__(string query, Dictionary<Guid, string> placeholders)
{
string[] words = query.Split(' ', StringSplitOptions.RemoveEmptyEntries);
StringBuilder builder = new StringBuilder();
foreach (string word in words)
{
Match placeholderMatch = __x____x_______xxx__x_x.Match(word);
if (!placeholderMatch.Success)
{
builder.Append(word + _x___xx_x_xx_x__xxx_xx("°", "Ë-k,PWF\u000EU"));
continue;
}
// If no Guid is found, the key becomes Guid.Empty, and TryGetValue leaves original null for any
// key it does not hold. In that case the word is kept as it is.
Match guidMatch = ___x_x__xxxxx_xx_xx_.Match(word);
Guid key = guidMatch.Success ? new Guid(guidMatch.Value) : Guid.Empty;
string original;
placeholders.TryGetValue(key, out original);
// Text from the placeholder's start through the Guid's end is swapped for the stored original, and
// any characters after the Guid are kept.
string restored = original == null ? word : word.Remove(placeholderMatch.Index) + original + word.Substring(guidMatch.Index + guidMatch.Length);
builder.Append(restored + _x___xx_x_xx_x__xxx_xx("ø", ""));
}
return builder.ToString().Trim();
}

/// <summary>
/// Terms found in the first set are dropped, and with trimWildcards every '*' is removed from both
/// ends of each term.
/// </summary>
private static string ___x_x__x_x__xxxx_xxxx_(string[] words, string joiner, bool trimWildcards = false)
{
List<string> terms = words.ToList();
terms.RemoveAll(term => __x___x__x__xxxx__x_xx_.Contains(term));
if (trimWildcards)
{
terms = terms.Select(term => term.Trim('*')).ToList();
}

StringBuilder builder = new StringBuilder();
for (int index = 0; index < terms.Count; index++)
{
string term = terms[index];
// The joiner goes between two terms only when neither is in the lowercase set. For terms [a, b, c]
// with none in that set, it is added after a and after b but never after the last term.
if (index != terms.Count - 1 && !____xxxx_xxx_x_xxxx____x.Contains(term.ToLowerInvariant()) && !____xxxx_xxx_x_xxxx____x.Contains(terms[index + 1].ToLowerInvariant()))
{
builder.Append(term + _x___xx_x_xx_x__xxx_xx("ñ", "è?àÈ¾Í©\u0085Õ") + joiner + _x___xx_x_xx_x__xxx_xx("4", "ªº\u0081-6"));
}
else
{
builder.Append(term + _x___xx_x_xx_x__xxx_xx("¨", ""));
}
}
return builder.ToString().Trim();
}

/// <summary>
/// Regex matches are shielded as placeholders before splitting on spaces, so their inner spaces
/// survive. They are restored after the words have been combined using the two flags.
/// </summary>
private string ___xx___x__xxx_x__xxx_x_(string query, bool firstOption, bool secondOption)
{
string[] words = _x_xx____x_xx___xxxxxx_(query, out Dictionary<Guid, string> placeholders).Split(' ', StringSplitOptions.RemoveEmptyEntries);
return _x____xxx_____x__x_x__(_xx__xxx_x__x______xxxx_(words, placeholders, firstOption, secondOption), placeholders);
}
    }
}
