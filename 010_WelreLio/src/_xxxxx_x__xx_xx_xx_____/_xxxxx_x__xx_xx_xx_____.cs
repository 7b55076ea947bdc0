/*
 * Declares the search-engine contract (ISearcher), the result type that pairs hits with messages,
 * and a per-process usage counter tied to one searcher. SearchUsageMonitor counts calls to
 * RegisterSearch and sorts the count into None, Moderate or High. Once the count reaches the
 * threshold and enough time has passed since the last check, it fires a quick brain search through
 * its searcher without awaiting it. StatusText then reports the level, the check state and the
 * cooldown timing, using strings that Decode rebuilds at run time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Humanizer;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio._xxx_____xx_x_x_xx__x;

namespace WelreLio._xxxxx_x__xx_xx_xx_____
{
    public interface ISearcher
    {
        static Regex UrlPattern { get; }
        bool IsReady { get; }
        List<string> Messages { get; }
        /// <summary>
        /// Lets an implementation hold a SearchUsageMonitor, whose RegisterSearch calls back into
        /// SearchBrainQuickAsync on this same interface.
        /// </summary>
        void SetUsageMonitor(SearchUsageMonitor monitor);
        void Dispose();
        Task<string> GetStatusAsync();
        Task<bool> IsAvailableAsync();
        Task<bool> IsEnabledAsync();
        Task<bool> IsIndexReadyAsync();
        Task<double> GetProgressAsync();
        Task<bool> IsThoughtIndexedAsync(Guid thoughtId);
        Task<bool> IsAttachmentIndexedAsync(Guid attachmentId);
        Task<List<Guid>> GetUnindexedAsync(List<Guid> ids);
        Task<bool> IsBrainIndexedAsync(Guid brainId);
        Task<SearchResult> SearchAllAsync(___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ brain, CancellationTokenSource cancellation, __xxx_xx_x____x_xxxx__x_._xx_x_xx____xx__x__xx__x mode = default, bool? option = null);
        Task<SearchResult> SearchAsync(string query, int maxResults, ___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ brain, Action<List<__xxx_xxxxx______xxxx_x_>> onResults, CancellationTokenSource cancellation, __xxx_xx_x____x_xxxx__x_._xx_x_xx____xx__x__xx__x mode = default, bool? option = null);
        Task<SearchResult> SearchBrainAsync(string query, int maxResults, Guid brainId, List<Guid> scopeIds, Action<List<__xxx_xxxxx______xxxx_x_>> onResults, CancellationTokenSource cancellation, __xxx_xx_x____x_xxxx__x_._xx_x_xx____xx__x__xx__x mode = default, bool? option = null);
        Task<SearchResult> SearchBrainQuickAsync(string query, int maxResults, Guid brainId, List<Guid> scopeIds, Action<List<__xxx_xxxxx______xxxx_x_>> onResults, CancellationTokenSource cancellation, __xxx_xx_x____x_xxxx__x_._xx_x_xx____xx__x__xx__x mode = default, bool? option = null);
        Task<SearchResult> SearchWithinAsync(string query, int maxResults, ___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ brain, List<Guid> scopeIds, Action<List<__xxx_xxxxx______xxxx_x_>> onResults, CancellationTokenSource cancellation, __xxx_xx_x____x_xxxx__x_._xx_x_xx____xx__x__xx__x mode = default, bool? option = null);
        Task IndexAttachmentAsync(___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ brain, __xxx_xx_x____x_xxxx__x_.IAttachmentSource source, IEnumerable<Guid> ownerIds = null);
        Task IndexItemAsync(___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ brain, __xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x item, __xxx_xx_x____x_xxxx__x_.IAttachmentSource source);
        Task IndexEntryAsync(___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ brain, __xxx_xx_x____x_xxxx__x_.____xxxx______x_____xx__ entry, __xxx_xx_x____x_xxxx__x_.IAttachmentSource source);
        Task RemoveAsync(Guid id);
        Task RemoveAttachmentAsync(Guid attachmentId);
        Task IndexBrainAsync(___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ brain, Guid brainId, Action<Guid> onStarted, Action<Guid, int, int, int> onProgress, Action<Guid, int, int, int> onCompleted, Action<Guid, string> onFailed, bool force = false);
        Task DeleteBrainIndexAsync(Guid brainId);
        Task<string> GetIndexPathAsync();
        string NormalizeQuery(string query);
        List<string> Tokenize(string text);
        Task IndexBatchAsync(___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ brain, List<__xxx_xx_x____x_xxxx__x_.IAttachmentSource> sources, List<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x> items, List<__xxx_xx_x____x_xxxx__x_.____xxxx______x_____xx__> entries, List<Guid> removedIds);
        Task<bool> OptimizeAsync();
        Task<bool> InitializeAsync(string path = null, bool force = false);
        Task<List<string>> GetOptionsAsync(bool includeAll = true);
        Task<bool> SelectAsync(string name);
    }

    /// <summary>
    /// Immutable from outside after construction. It keeps the very list references it is given, so
    /// later changes to those lists show through Hits and Messages.
    /// </summary>
    public class SearchResult
    {
        public List<__xxx_xxxxx______xxxx_x_> Hits { get; private set; }
        public List<string> Messages { get; private set; }

        public SearchResult(List<__xxx_xxxxx______xxxx_x_> hits, List<string> messages)
        {
            Hits = hits;
            Messages = messages;
        }
    }

    public class SearchUsageMonitor
    {
        /// <summary>
        /// Count at which Level becomes High and RegisterSearch may start a check. These are static
        /// and not readonly, so one change affects every monitor.
        /// </summary>
        static int Threshold = 30;
        static int MinIntervalMinutes = 2;
        static int CooldownMinutes = 5;

        enum UsageLevel { None, Moderate, High }

        readonly ISearcher searcher;
        Guid brainId;
        DateTime lastCheck;
        bool checkPassed;

        /// <summary>
        /// lastCheck stays at its default DateTime.MinValue until RegisterSearch first starts a
        /// check, so this is false until then.
        /// </summary>
        bool HasChecked { get { return lastCheck > DateTime.MinValue; } }

        /// <summary>
        /// Before any check this spans nearly the whole DateTime range, so the interval test in
        /// RegisterSearch passes on the first trigger.
        /// </summary>
        TimeSpan SinceLastCheck { get { return DateTime.UtcNow - lastCheck; } }

        bool CooldownElapsed { get { return SinceLastCheck > TimeSpan.FromMinutes(CooldownMinutes); } }

        /// <summary>
        /// Minutes left in the five-minute cooldown, to one decimal. For example, 1.5 minutes after
        /// a check this gives 3.5, followed by a decoded suffix.
        /// </summary>
        string CooldownRemainingText { get { return $"{(TimeSpan.FromMinutes(CooldownMinutes) - SinceLastCheck).TotalMinutes:N1}" + Decode("K\u001F\u0010îòúðï", "\u000B§\u00817\u0019g'UØK¼="); } }

        /// <summary>
        /// Chooses among three texts: one once MarkCheckPassed has been called, one after the
        /// cooldown has elapsed, and otherwise a text built around the remaining minutes.
        /// </summary>
        string CheckStatusText { get { if (checkPassed) { return Decode("\u00048\u0017\u001F\u0013\u000Bô§ØàðÀËß\u0096\u009F\u0092¥±µÎÉ\u0099\u0091Þo~gnG\tYD\u001E+#'z\u0013\r\u001C\u0019\u0011òîöµ\u0080ÓËÇÑª¤°¬ºÆ\u009E\u0091\u009Aqiy8lC_B^0ix>8E\u001C\u001C\tòáíúø\u008D\u008BÓ×¤ç¼°¯\u0097\u008B\u0083\u008C tktn@B\u0011KZ4;1)L", "\u0003Ô´É\u000C\rÊZ\u008Aýª"); } if (CooldownElapsed) { return Decode("\u0007?\u0013\u0005\u0006\u0018\u001Cðî²êÅÆÜÖÔã¹´ª©\u0083\u009FÔÓjl1hpU^]Y.,yw?\u000B\u0008S\u0008äûû÷ïÐ\u008BÁÜ¡µ\u00AD½ü\u0090\u008F\u0083\u008Eeu ", ""); } return Decode("h'$ {", "Kù'Òv!TÁ") + CooldownRemainingText + Decode("", "J\u0081'à}\u008ER"); } }

        /// <summary>
        /// A count of 0 or less gives None, 1 to 29 gives Moderate, and 30 or more gives High. For
        /// example, a Count of 30 gives High.
        /// </summary>
        UsageLevel Level { get { if (Count < Threshold) { if (Count <= 0) { return UsageLevel.None; } return UsageLevel.Moderate; } return UsageLevel.High; } }

        public string StatusText
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                // The enum name is humanized in sentence case, for example "Moderate".
                builder.Append(Level.ToString().Humanize(LetterCasing.Sentence));
                // At None, only the level name is returned.
                if (Level == UsageLevel.None)
                    return builder.ToString();
                builder.Append(Decode("ú", ""));
                // The middle part is inserted only while checkPassed is false.
                builder.Append(Decode("õÈÕÉ¡¡ð¥»\u0094\u0099\u0096\u0089vz0qlJA\u0013l4$,73D\u001C\u0017\u000Bå§", "òÓ,³²[·6\u0096ÚP") + (checkPassed ? "" : Decode("»³P+", "")) + Decode("ÖÎÑÜ©±«±òé", "ekÒ\u0001"));
                if (HasChecked)
                    builder.Append(Decode("/çúä·ìÀÝÆß²¼ï¡¼\u0097Ë\u009F\u0098em/", "p\u0081i \u0080»") + $"{SinceLastCheck.TotalMinutes:N1}" + Decode("\0JG[I7/\"x>\u0001\u0002T\u001Aö©", "\u0085·³/«") + $"{lastCheck}" + Decode("æÅ", ""));
                else
                    builder.Append(Decode("", "¢Sµ±ÂÆ8ÄwâÀ"));
                // Moderate stops after the check-timing text; only High appends CheckStatusText.
                if (Level == UsageLevel.Moderate)
                    return builder.ToString();
                builder.Append(Decode("\u001A*52\t\u0006\u0017\u0017äâêµÝÀÞØ×Ñüí", "ß\u000F\u0003VÀ`") + CheckStatusText);
                return builder.ToString();
            }
        }

        /// <summary>
        /// Changed only by RegisterSearch, which increments it, and Reset, which sets it to zero.
        /// </summary>
        public int Count { get; private set; }

        public SearchUsageMonitor(ISearcher searcher) { this.searcher = searcher; }

        /// <summary>
        /// Stays true until RegisterSearch starts a new check and clears it.
        /// </summary>
        public void MarkCheckPassed() { checkPassed = true; }
        public void Reset() { Count = 0; }

        /// <summary>
        /// Builds a seed from the sum of the key's first four chars. Each char of text is then
        /// XORed with (seed + i*7) % 255, because % binds tighter than ^. Applying it again with
        /// the same key restores the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new String(chars);
        }

        public void RegisterSearch()
        {
            Count++;
            // Count is not reset here. After the threshold, any later call more than two minutes
            // after the previous check starts another one; for example, the 31st search one minute
            // after the 30th does not.
            if (Count >= Threshold && SinceLastCheck > TimeSpan.FromMinutes(MinIntervalMinutes))
            {
                // The pass flag is cleared and the time recorded before the search starts, so
                // status reflects the new check right away.
                checkPassed = false;
                brainId = Guid.Empty;
                lastCheck = DateTime.UtcNow;
                // The task is neither awaited nor observed, and the scope list, callback and
                // cancellation source are all passed as null.
                searcher.SearchBrainQuickAsync(Decode("", "\u000C@\u001Et\u00ADúp-Eu/Þº\\Ò"), 100, brainId, null, null, null);
            }
        }
    }
}
