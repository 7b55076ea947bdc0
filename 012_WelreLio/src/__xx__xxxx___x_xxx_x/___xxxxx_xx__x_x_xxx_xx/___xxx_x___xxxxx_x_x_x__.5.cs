/*
 * Runs a multi-pass indexing job for one brain on a worker thread, and turns query text into
 * search text. IndexBrainAsync first refuses brains whose id is already in either of two
 * collections. It then walks the brain's items to map each owner to its member ids. Next it
 * processes thoughts with those owners, then links, then attachments. After each pass it checks a
 * shared cancellation source and logs a count, and callbacks receive progress at most about every
 * 500 ms. The query helpers swap regex matches for GUID-keyed placeholders, let another method
 * rework the words, and then put the original text back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.____xxxxx_x_x__x_x___;
using Logging = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace WelreLio.__xx__xxxx___x_xxx_x.___xxxxx_xx__x_x_xxx_xx
{
    public partial class ___xxx_x___xxxxx_x_x_x__ : ISearcher, IDisposable
    {
        /// <summary>
        /// Awaits one Task.Run holding all four passes, so the returned task completes only after
        /// the finally block has run. Every callback receives runId, a new GUID created for this
        /// call. The four counters are locals captured by the lambdas, so progress callbacks always
        /// read the current totals.
        /// </summary>
        public async Task IndexBrainAsync(_x_x_x__xx_xxxx_xx__x_xx brain, Guid operationId, Action<Guid> onStarted, Action<Guid, int, int, int> onCompleted, Action<Guid, int, int, int> onProgress, Action<Guid, string> onFailed)
        {
            // A brain id already in this collection is logged with code 2103, and the method
            // returns before any callback fires.
            if (_xxx_xxx__x_x__x_xx__x_x.Contains(brain._xxxx____x__xx____x_x_x))
            {
                ___x___x_xx_xxx___xx._xxxx_x_x__xx_xx_x__x_(Logging._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                    "Indexing already in progress. ~®@\u0080Z" + $"{brain._xxxx____x__xx____x_x_x}" + ".wy@KDKZf$ {\u000B\u001AP\u0011\u0012äëôÿÅ\u0088ÎÅ\u009D¥ë¢«\u008F\u0085\u0082\u0090\u0091$i`xII\0"),
                    2103);
                return;
            }
            if (___x_xxx_x_xxxx_xxxx_x_.Contains(brain._xxxx____x__xx____x_x_x))
            {
                ___x___x_xx_xxx___xx._xxxx_x_x__xx_xx_x__x_(Logging._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                    "cleanup already in progress." + $"{brain._xxxx____x__xx____x_x_x}" + "ÿ\u0084\u0088\u0097\u009Avyt8vR\r]Hb(<%;\u0004\u0008\nZãíæøú\u0084ÂÜÝ¥¿«±òã¹Ïr\u0004Ú~4-½\"ç\u000E"),
                    2108);
                return;
            }
            ___x_xxx_x_xxxx_xxxx_x_._xxx_xxxx___x__x_xx_____(brain._xxxx____x__xx____x_x_x);
            var runId = Guid.NewGuid();
            // These counters live outside the worker lambda so they can be passed by ref to
            // _xxx__xx__xx__x_xx____, which may raise contentCount and attachmentCount while an
            // item is processed.
            int thoughtCount = 0;
            int linkCount = 0;
            int contentCount = 0;
            int attachmentCount = 0;
            await Task.Run(() =>
            {
                // error stays empty unless the catch block fills it, and the finally block uses
                // that to choose the onFailed message.
                var error = "";
                try
                {
                    var totalWatch = Stopwatch.StartNew();
                    var startedAt = DateTime.UtcNow;
                    onStarted?.Invoke(runId);
                    _x_x_x__x__x_____x_xx_x_.___xx_____x_xxx__xxx_(brain._xxxx____x__xx____x_x_x, 0);
                    ___x_x___x_xx__xxxx_x_x(brain._xxxx____x__xx____x_x_x);
                    // A fresh source is created for each run. TryAdd never replaces an existing
                    // entry, so if the id is already present, the stored source is not the one
                    // these passes check.
                    var cancellation = new CancellationTokenSource();
                    _xxx________x_xxxxxx___x.TryAdd(brain._xxxx____x__xx____x_x_x, cancellation);
                    // This is filled during the first pass and read during the thoughts pass.
                    // Dictionary.Add throws if the same item id is added twice.
                    var membersByOwner = new Dictionary<Guid, List<Guid>>();
                    // One stopwatch is shared by all passes and nested callbacks. Each time more
                    // than 500 ms have passed, it refreshes the brain's timestamp and restarts.
                    var throttleWatch = Stopwatch.StartNew();
                    int scannedCount = 0;

                    // In the first pass a failed detail lookup is logged with code 2150 and the
                    // item is skipped. Only items with at least one member become entries.
                    brain.___xx_xx_xxx____xx__x__(brain.__x_x_xx_xxxx_____x_xx__.__xx_xx____x_xxxx__xx__, item =>
                    {
                        WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._xx_xx___xx_xxx_x_x_x_ details = null;
                        try
                        {
                            details = brain._xxx_x_x__xx_xx__x__x(((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)item).Id, true, true).Data;
                        }
                        catch (Exception ex)
                        {
                            ___x___x_xx_xxx___xx.____xx____x____xx_______(Logging._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(ex.Message), 2150);
                        }
                        if (details != null && details._xx___x__x_xxx__xx__x_.Count > 0)
                        {
                            membersByOwner.Add(((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)item).Id, details._xx___x__x_xxx__xx__x_
                                .Select(member => ((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)member).Id).ToList());
                        }
                        scannedCount++;
                        // This pass only refreshes the timestamp and sends no onProgress, because
                        // none of the reported counters change here.
                        if (throttleWatch.ElapsedMilliseconds > 500)
                        {
                            __x_xxx____xxxxx_xxxxxx_.AddOrUpdate(brain._xxxx____x__xx____x_x_x, DateTime.UtcNow, (_, _) => { return DateTime.UtcNow; });
                            throttleWatch.Restart();
                        }
                        return;
                    }, cancellation);
                    // Returning here skips the later passes and status 14, so the finally block
                    // reports failure.
                    if (cancellation.IsCancellationRequested) { return; }
                    ___x___x_xx_xxx___xx.______x_x_____x____x___x(Logging._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                        "Indexing [¾\u0088\u00108y" + $"{brain._xxxx____x__xx____x_x_x}" + "):fG[\u0016\u0081\u0085¹R" + $"{scannedCount}" +
                        "¤ÿóþÓ\u0087ÇÛ\u009C¡¸°±±ÆÐ\u0096ö&¿" + $"{brain._xxxx____x__xx____x_x_x}" + "gà¢È"),
                        2169);

                    brain.____xxxx_xxx_x___x_x___x(brain.__x_x_xx_xxxx_____x_xx__.__xx_xx____x_xxxx__xx__, thought =>
                    {
                        // This collects every owner whose member list contains the thought's id.
                        // For {A:[t1,t2], B:[t2]}, t2 yields A and B, t1 yields only A, and an
                        // unlisted thought yields an empty sequence. The query is deferred and
                        // scans all owners each time it is enumerated.
                        var ownerIds = membersByOwner
                            .Where(entry => entry.Value.Contains(((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)thought).Id))
                            .Select(entry => entry.Key);
                        // The nested callback applies the same 500 ms throttle, so long items
                        // still report progress partway through.
                        _xxx__xx__xx__x_xx____(brain, thought, ownerIds,
                            ref contentCount, ref attachmentCount, false, () =>
                            {
                                if (throttleWatch.ElapsedMilliseconds > 500)
                                {
                                    __x_xxx____xxxxx_xxxxxx_.AddOrUpdate(brain._xxxx____x__xx____x_x_x, DateTime.UtcNow, (_, _) => { return DateTime.UtcNow; });
                                    onProgress?.Invoke(runId, thoughtCount, linkCount, contentCount);
                                    throttleWatch.Restart();
                                }
                                return;
                            });
                        // The count rises only after the item is processed, so progress sent from
                        // inside the call shows the previous total.
                        thoughtCount++;
                        if (throttleWatch.ElapsedMilliseconds > 500)
                        {
                            __x_xxx____xxxxx_xxxxxx_.AddOrUpdate(brain._xxxx____x__xx____x_x_x, DateTime.UtcNow, (_, _) => { return DateTime.UtcNow; });
                            onProgress?.Invoke(runId, thoughtCount, linkCount, contentCount);
                            throttleWatch.Restart();
                        }
                        return;
                    }, cancellation);
                    if (cancellation.IsCancellationRequested) { return; }
                    ___x___x_xx_xxx___xx.______x_x_____x____x___x(Logging._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                        $"{brain._xxxx____x__xx____x_x_x}" + $"{thoughtCount}" + "ZõààãúÌßÁ\u0099´¨î¼²\u0087\u008F\u0089Ö%nÄ\"Ó¦½\u0084õ`L"),
                        2197);

                    brain.___x_xx_xx_x_xx______xx_(brain.__x_x_xx_xxxx_____x_xx__.__xx_xx____x_xxxx__xx__, link =>
                    {
                        // Links go through the same path as thoughts but with null owners.
                        _xxx__xx__xx__x_xx____(brain, link, null,
                            ref contentCount, ref attachmentCount, false, () =>
                            {
                                if (throttleWatch.ElapsedMilliseconds > 500)
                                {
                                    __x_xxx____xxxxx_xxxxxx_.AddOrUpdate(brain._xxxx____x__xx____x_x_x, DateTime.UtcNow, (_, _) => { return DateTime.UtcNow; });
                                    onProgress?.Invoke(runId, thoughtCount, linkCount, contentCount);
                                    throttleWatch.Restart();
                                }
                                return;
                            });
                        linkCount++;
                        if (throttleWatch.ElapsedMilliseconds > 500)
                        {
                            __x_xxx____xxxxx_xxxxxx_.AddOrUpdate(brain._xxxx____x__xx____x_x_x, DateTime.UtcNow, (_, _) => { return DateTime.UtcNow; });
                            onProgress?.Invoke(runId, thoughtCount, linkCount, contentCount);
                            throttleWatch.Restart();
                        }
                        return;
                    }, cancellation);
                    if (cancellation.IsCancellationRequested) { return; }
                    ___x___x_xx_xxx___xx.______x_x_____x____x___x(Logging._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                        $"{brain._xxxx____x__xx____x_x_x}" + "º§ÂüòÈ\u008AØÖÛ£µ½µ\u0085É\u0093\u0098\u0093vaqoG\u0007\u0010vZ!)7z\tA\u00A0\u0095ÀØdÃ" + $"{linkCount}" + "½\u0016C²ð"),
                        2224);

                    brain._x__x_xxxx_x_x_x_x__x__(brain.__x_x_xx_xxxx_____x_xx__.__xx_xx____x_xxxx__xx__, attachment =>
                    {
                        // Attachments with a SourceId that is neither null nor Guid.Empty are
                        // skipped, and only the others are processed and counted.
                        if (attachment.SourceId != null && attachment.SourceId != Guid.Empty) { return; }
                        ___xxx_____x____x__xxx_(attachment, brain.__x_x_xx_xxxx_____x_xx__._xx_xx_x_____xxxxx_xxx__, "", 0);
                        // attachmentCount may already include additions from the by-ref calls in
                        // the earlier passes, so the logged total covers both.
                        attachmentCount++;
                        if (throttleWatch.ElapsedMilliseconds > 500)
                        {
                            __x_xxx____xxxxx_xxxxxx_.AddOrUpdate(brain._xxxx____x__xx____x_x_x, DateTime.UtcNow, (_, _) => { return DateTime.UtcNow; });
                            onProgress?.Invoke(runId, thoughtCount, linkCount, contentCount);
                            throttleWatch.Restart();
                        }
                        return;
                    }, cancellation);
                    if (cancellation.IsCancellationRequested) { return; }
                    ___x___x_xx_xxx___xx.______x_x_____x____x___x(Logging._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                        $"{brain._xxxx____x__xx____x_x_x}" + "yìWl1\u0006\n" + $"{attachmentCount}" + "\u008DÑÍ§§¤¤þ\u0091\u0083Ó\u0093lmuo0"),
                        2248);

                    _x____xx_x__x__x_x_xx_xx();
                    _x_x_x__x__x_____x_xx_x_.___xx_____x_xxx__xxx_(brain._xxxx____x__xx____x_x_x, 14);
                    // startedAt was taken before the first pass, so the recorded time is when the
                    // run began, not when it ended.
                    _x_x_x__x__x_____x_xx_x_.__xxx__xxxx__xxx____x__x(brain._xxxx____x__xx____x_x_x,
                        brain.__x_x_xx_xxxx_____x_xx__.__xx_xx____x_xxxx__xx__, startedAt);
                    // onCompleted receives the thought, link and content counts; attachmentCount
                    // is only logged.
                    onCompleted?.Invoke(runId, thoughtCount, linkCount, contentCount);
                    ___x___x_xx_xxx___xx._x__x_xx_x_xxx__x_xx_xxx(Logging._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                        $"{brain._xxxx____x__xx____x_x_x}" + "%\u0006oFZ+'p\u001E0\u0001\t\u000B\u0013ïï¯õòÉÛÞÜ´¢ªõµ\u008DÊ\u000CPÀ\u0002\u0093D6" + $"{totalWatch.ElapsedMilliseconds}" + "Ó\u0097q'×\u008D4Zrèíaº8&"),
                        2258);
                }
                catch (Exception ex)
                {
                    // The message is appended to a shared list, and the full exception, not just
                    // its message, is logged with code 2263.
                    error = "oCJP4m#3\u000B\u0005\u0015W\u0017ëèöâÈÆÈ\u0096ß¶ª»·ÀÅÉI3ãî¶s " + $"{brain._xxxx____x__xx____x_x_x}" + " task Trace: ûO½¢Ë&ç\u0091" +
                        ex.Message;
                    _x_xxxx_x_xxxxxx_xxx_x__.Add(error);
                    ___x___x_xx_xxx___xx.____xx____x____xx_______(Logging._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                        "Error in 8\u0084Î:¹ñVö" + $"{brain._xxxx____x__xx____x_x_x}" + "'\"3_YKJFI-$<c@" + $"{ex}"),
                        2263);
                }
                finally
                {
                    // This block runs after success, after a cancellation return and after an
                    // exception.
                    __xx_xx___x_____x____x_x(brain._xxxx____x__xx____x_x_x);
                    // This counter rises once for every finished run, whatever its outcome.
                    _x_xx_xxx_xxx__xx_xxxx++;
                    // After a cancellation return error is empty, so the fixed message is sent
                    // instead of the caught one.
                    if (_x_x_x__x__x_____x_xx_x_._x_x__xx_xx_xxx___xxxxx_(brain._xxxx____x__xx____x_x_x) != 14)
                    {
                        onFailed?.Invoke(runId, !string.IsNullOrEmpty(error) ? error :
                            "\u008F»ü\u0086\u0098\u0083\u0097r'av\u007FVXT\\\u001F)?t2\u000C\r\u0015\u000F\u0017ëë³íÀÛ\u008FÕÜª¨·µ\u008C\u0082\u008AÕ\u009Djo2pNCKM\u001C.+(x1\t\u0019T\u0019ç©óøóÕÀÖÎ¤æD5\u001B:¤\u0098{È");
                    }
                    brain._x_xxx__xxx_x__xx___x_x(false);
                }
            });
        }

        /// <summary>
        /// The key is appended in its default hyphenated GUID format after a fixed prefix.
        /// </summary>
        private static string MakePlaceholder(Guid key) => "3_ikzpnn\u0003\u0015eö1\u001BÎ`\u0011#\u0014" + $"{key}";

        /// <summary>
        /// Matches are replaced from last to first, so the Index of each earlier match stays valid
        /// even when a placeholder's length differs from the text it replaces. For matches at 2 and
        /// 6, replacing the one at 6 first leaves position 2 unchanged. Each match gets a new key,
        /// so two identical matches are stored under different keys.
        /// </summary>
        private string ProtectMatches(string text, out Dictionary<Guid, string> originals)
        {
            var matches = _x_x_x__xx_xxxx_xx__x_xx.___x__xx____xx_x__xx_xxx.Matches(text);
            originals = new Dictionary<Guid, string>();
            var result = text;
            for (var index = matches.Count - 1; index >= 0; index--)
            {
                var match = matches[index];
                var key = Guid.NewGuid();
                originals.Add(key, match.Value);
                result = result.Remove(match.Index) + MakePlaceholder(key) + result.Substring(match.Index + match.Length);
            }
            return result;
        }

        /// <summary>
        /// Splitting on spaces drops empty entries, so runs of spaces collapse, and every word gets
        /// a fixed suffix before the final Trim.
        /// </summary>
        private static string RestoreMatches(string text, Dictionary<Guid, string> originals)
        {
            var words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var builder = new StringBuilder();
            foreach (var word in words)
            {
                var placeholderMatch = _xx_xxxxxxxxx__x__x__xx_.Match(word);
                if (!placeholderMatch.Success)
                {
                    builder.Append(word + "ã¶¦\u0094ÑME¶");
                }
                else
                {
                    var keyMatch = _xxx__x__x__xxx_xxxxx.Match(word);
                    // If no key is found, or the key is not in originals, original stays null and
                    // the word is kept unchanged.
                    var key = keyMatch.Success ? new Guid(keyMatch.Value) : Guid.Empty;
                    originals.TryGetValue(key, out var original);
                    // Only the span from the placeholder's start to the key's end is replaced.
                    // Text before or after it within the same word is kept.
                    var restored = original == null ? word : word.Remove(placeholderMatch.Index) + original + word[(keyMatch.Index + keyMatch.Length)..];
                    builder.Append(restored + "\u0008íä\u001C9]¨\u0094\r");
                }
            }
            return builder.ToString().Trim();
        }

        /// <summary>
        /// Terms found in the first set are removed before any '*' is trimmed, so "*x*" is checked
        /// as written. A term gets the separator-wrapped suffix only when it is not last and
        /// neither it nor the next term, lowercased, is in the second set. For ["cat","dog"] with
        /// neither term listed, cat gets the separator and dog gets the plain suffix.
        /// </summary>
        private static string JoinTerms(string[] terms, string separator, bool trimWildcards = false)
        {
            var list = terms.ToList();
            list.RemoveAll(term => __xx__x_xxx_________xx.Contains(term));
            if (trimWildcards)
            {
                list = list.Select(term => term.Trim('*')).ToList();
            }
            var builder = new StringBuilder();
            for (int index = 0; index < list.Count; index++)
            {
                var term = list[index];
                if (index != list.Count - 1 && !__x_x_xxxxx_x_____xx_x_x.Contains(term.ToLowerInvariant()) && !__x_x_xxxxx_x_____xx_x_x.Contains(list[index + 1].ToLowerInvariant()))
                {
                    builder.Append(term + "X-j\u0086Z¬DÔîTi" + separator + "\u009E°\u0014]\u009CDj0³t");
                }
                else
                {
                    builder.Append(term + "\u0007\u0007}Ê×µ\u008B6");
                }
            }
            return builder.ToString().Trim();
        }

        private string BuildQueryText(string query, bool firstOption, bool secondOption)
        {
            // Matches are protected before splitting, so a matched span, which may contain spaces,
            // travels as one placeholder token while _x_xxx___x___x_x____xx_ reworks the words.
            // The same originals map is then used to restore it.
            var words = ProtectMatches(query, out var originals).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            return RestoreMatches(_x_xxx___x___x_x____xx_(words, originals, firstOption, secondOption), originals);
        }
    }
}
