/*
 * Declares the contract for a search service, the result type its searches return, a tracker that
 * watches the service's health, and an event args type for search state. Callers report failed
 * operations to SearchHealthTracker through RegisterFailure. Once enough failures pile up and the
 * minimum interval has passed, the tracker stamps the time and starts a recheck search through the
 * ISearcher it was built with. ConfirmRecheck marks that recheck as passed, and StatusText builds
 * a readable summary from the failure count and the recheck state. ISearcher.SetHealthTracker lets
 * a searcher hold a tracker, so the two can refer to each other.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Humanizer;

namespace WelreLio._xxxx_x_xx__xxx_xx__xx_x
{
    /// <summary>
    /// Every search method returns a SearchResult, receives hit lists through an onResults
    /// callback, and takes a CancellationTokenSource plus optional mode and exactMatch arguments
    /// that default to default values.
    /// </summary>
    public interface ISearcher
    {
        bool IsReady { get; }

        List<string> Errors { get; }

        void SetHealthTracker(SearchHealthTracker tracker);

        void Dispose();

        Task<string> GetStatusAsync();

        Task<bool> InitializeAsync();

        Task<bool> IsIndexValidAsync();

        Task<bool> RebuildIndexAsync();

        Task<double> GetIndexProgressAsync();

        Task<bool> IsBrainIndexedAsync(Guid brainId);

        Task<bool> IsThoughtIndexedAsync(Guid thoughtId);

        Task<List<Guid>> GetIndexedBrainsAsync(List<Guid> brainIds);

        Task<bool> DeleteBrainIndexAsync(Guid brainId);

        Task<SearchResult> FindSimilarAsync(WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx brain, CancellationTokenSource cancellation, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_xx__x_xx__xx_____xx mode = default, bool? exactMatch = default);

        Task<SearchResult> SearchInBrainAsync(string query, int maxResults, WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx brain, Action<List<WelreLio.____xx__x__x__x__x.__xx_xxx___x____x_xxxx__>> onResults, CancellationTokenSource cancellation, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_xx__x_xx__xx_____xx mode = default, bool? exactMatch = default);

        Task<SearchResult> SearchBrainsAsync(string query, int maxResults, Guid brainId, List<Guid> brainIds, Action<List<WelreLio.____xx__x__x__x__x.__xx_xxx___x____x_xxxx__>> onResults, CancellationTokenSource cancellation, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_xx__x_xx__xx_____xx mode = default, bool? exactMatch = default);

        Task<SearchResult> SearchAsync(string query, int maxResults, Guid brainId, List<Guid> brainIds, Action<List<WelreLio.____xx__x__x__x__x.__xx_xxx___x____x_xxxx__>> onResults, CancellationTokenSource cancellation, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_xx__x_xx__xx_____xx mode = default, bool? exactMatch = default);

        Task<SearchResult> SearchFromBrainAsync(string query, int maxResults, WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx brain, List<Guid> brainIds, Action<List<WelreLio.____xx__x__x__x__x.__xx_xxx___x____x_xxxx__>> onResults, CancellationTokenSource cancellation, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_xx__x_xx__xx_____xx mode = default, bool? exactMatch = default);

        Task IndexAttachmentAsync(WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.IAttachmentSource source, IEnumerable<Guid> thoughtIds = null);

        Task IndexAttachmentItemAsync(WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity item, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.IAttachmentSource source);

        Task IndexAttachmentEntryAsync(WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xxx___xx_x_x____x_x_ entry, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.IAttachmentSource source);

        Task RemoveThoughtAsync(Guid thoughtId);

        Task RemoveAttachmentAsync(Guid attachmentId);

        /// <summary>
        /// Indexing progress is reported through callbacks keyed by brain id, not through the
        /// returned Task.
        /// </summary>
        Task IndexBrainAsync(WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx brain, Guid brainId, Action<Guid> onStarted, Action<Guid, int, int, int> onProgress, Action<Guid, int, int, int> onCompleted, Action<Guid, string> onError, bool force = false);

        Task CancelIndexingAsync(Guid brainId);

        Task<string> GetIndexPathAsync();

        string NormalizeQuery(string query);

        List<string> GetTerms(string query);

        Task UpdateIndexAsync(WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx brain, List<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.IAttachmentSource> sources, List<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity> items, List<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xxx___xx_x_x____x_x_> entries, List<Guid> removedIds);

        Task<bool> OptimizeAsync();

        Task<bool> ResetAsync(string path = null, bool force = false);

        Task<List<string>> GetIndexedFilesAsync(bool includeAll = true);

        Task<bool> IsValidIndexAsync(string path);

        public static Regex TermRegex { get; }
    }

    /// <summary>
    /// Hits and Terms can be set only by the constructor, which stores the given list references as
    /// they are.
    /// </summary>
    public class SearchResult
    {
        public List<WelreLio.____xx__x__x__x__x.__xx_xxx___x____x_xxxx__> Hits { get; private set; }

        public List<string> Terms { get; private set; }

        public SearchResult(List<WelreLio.____xx__x__x__x__x.__xx_xxx___x____x_xxxx__> hits, List<string> terms)
        {
            Hits = hits;
            Terms = terms;
        }
    }

    public class SearchHealthTracker
    {
        /// <summary>
        /// Used only to start recheck searches from RegisterFailure.
        /// </summary>
        private readonly ISearcher searcher;
        /// <summary>
        /// Always set to Guid.Empty before a recheck search is started.
        /// </summary>
        private Guid recheckBrainId;
        /// <summary>
        /// Stays at default(DateTime), which is DateTime.MinValue, until the first recheck.
        /// HasRechecked relies on this, and it makes SinceLastRecheck huge, so the first time the
        /// threshold is reached always starts a recheck.
        /// </summary>
        private DateTime lastRecheck;
        /// <summary>
        /// Set by ConfirmRecheck and cleared each time a new recheck starts.
        /// </summary>
        private bool recheckPassed;

        private bool HasRechecked
        {
            get { return lastRecheck > DateTime.MinValue; }
        }

        private TimeSpan SinceLastRecheck
        {
            get { return DateTime.UtcNow - lastRecheck; }
        }

        private bool RecheckExpired
        {
            // For example, with the 5-minute timeout, 6 minutes since the last recheck counts as
            // expired and 4 minutes does not.
            get { return SinceLastRecheck > TimeSpan.FromMinutes((double)recheckTimeoutMinutes); }
        }

        private string RemainingText
        {
            get
            {
                // Shows the minutes left in the timeout to one decimal place: 1.5 minutes elapsed
                // gives 3.5. The value would go negative after expiry, but RecheckText checks
                // RecheckExpired before using this text.
                return string.Concat($"{(TimeSpan.FromMinutes((double)recheckTimeoutMinutes) - SinceLastRecheck).TotalMinutes:N1}", Decode("\u00A0êçûé×ÏÂ", "ÌÈ;¯"));
            }
        }

        private string RecheckText
        {
            get
            {
                // A passed recheck takes priority over expiry, so a confirmed recheck keeps its
                // text even after the timeout.
                if (recheckPassed)
                {
                    return Decode("¡\u009Fq}qej\u0005zFV\")!x}0\u0003\u0017\u0017¬§çó¼ÊÙÂÍÚæ¤§û\u008C\u0086\u0084×\u008Cc~{wTLT\u001B\u001E1)!7\u0008\u0006\u000E\u0002\u0018¤ø÷øÒÄÆ\u0095Ï¦¸§½\u00ADÆÅ\u009D\u009D#z~klOOX^ki19:E\u001E\u0016\tõéýâ½×ÎÓË£¯î¦¹\u0091\u009C\u0094\u008A.", ">÷Czê\u0004Âq¯\u000Bê");
                }
                if (RecheckExpired)
                {
                    return Decode("", "%CQxF");
                }
                return Decode("öÉÆÂ\u009D", "R³2iã7\u009A") + RemainingText + Decode("¨îøù\u0084Ù×ß²¢½½ü\u0097\u0082\u0098\u008B wory\r", "\u0008¼ÈúX±¤|");
            }
        }

        private HealthState State
        {
            get
            {
                // With the threshold at 30, a count of 0 is Healthy, 1 to 29 is Degraded, and 30
                // or more is Failing.
                if (FailureCount < failureThreshold)
                {
                    if (FailureCount <= 0)
                    {
                        return HealthState.Healthy;
                    }
                    return HealthState.Degraded;
                }
                return HealthState.Failing;
            }
        }

        public string StatusText
        {
            get
            {
                var builder = new StringBuilder();
                // Each enum name is a single word, so sentence casing gives just that word, such
                // as "Degraded".
                builder.Append(State.ToString().Humanize(LetterCasing.Sentence));
                // A healthy state is reported as the state name alone, with no recheck details.
                if (State == HealthState.Healthy)
                {
                    return builder.ToString();
                }
                builder.Append(Decode("R", "pü\u009DM"));
                builder.Append(Decode("", "HïN;\u0017Î") + (recheckPassed ? "" : Decode("¸²Q,", "")) + Decode("SMLST2.6wj", "dP\u0011[û=ô$"));
                // Timing details are added only once a recheck has been stamped; before that a
                // fixed text is used instead.
                if (HasRechecked)
                {
                    builder.Append(string.Concat(
                        Decode("", "\u0014 \u009EòµóH<¸ç"),
                        $"{SinceLastRecheck.TotalMinutes:N1}",
                        Decode("T\u0016ëçåãûÖ\u008CÒÝ®è®¢ý", "Y_qJ¾"),
                        $"{lastRecheck}",
                        Decode("\u00AD\u0080", "")));
                }
                else
                {
                    builder.Append(Decode("XviU\u0008]SL1.!-@\u000F\u000F\u0006\\íåå¸ýÃÈÚ\u009B±¬¾£ðï", "Ó¢¾Ö¶Û}ÓWO\u0092¢"));
                }
                // Degraded stops here, so only Failing gets the recheck outcome appended.
                if (State == HealthState.Degraded)
                {
                    return builder.ToString();
                }
                builder.Append(Decode("", "") + RecheckText);
                return builder.ToString();
            }
        }

        public int FailureCount { get; private set; }

        public SearchHealthTracker(ISearcher searcher)
        {
            this.searcher = searcher;
        }

        public void ConfirmRecheck()
        {
            recheckPassed = true;
        }

        /// <summary>
        /// Each character is XORed with a mask that depends only on the key and its position, so
        /// applying the same key twice gives back the original text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // Reads the first four key characters, so the key must have at least four. Their sum
            // wraps to 16 bits when cast to char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Modulo binds tighter than XOR, so the mask is (seed + 7i) % 255. For example,
                // seed 100 at i = 2 gives 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Returns State to Healthy but leaves the recheck time and recheck flag as they are.
        /// </summary>
        public void ResetFailures()
        {
            FailureCount = 0;
        }

        public void RegisterFailure()
        {
            FailureCount++;
            // For example, the 30th failure starts a recheck if the last one was more than 2
            // minutes ago. The 31st failure a minute later does not, because the timestamp was
            // just updated.
            if (FailureCount >= failureThreshold && SinceLastRecheck > TimeSpan.FromMinutes((double)recheckIntervalMinutes))
            {
                recheckPassed = false;
                recheckBrainId = Guid.Empty;
                // The time is stamped before the search starts, which throttles further rechecks
                // and starts the 5-minute timeout.
                lastRecheck = DateTime.UtcNow;
                // The returned Task is not awaited, so RegisterFailure returns at once while the
                // search runs. No results callback or cancellation source is passed.
                searcher.SearchAsync(Decode("", "Pú\u007F\u008C*®µ"), 100, recheckBrainId, null, null, null, default, default(bool?));
            }
        }

        /// <summary>
        /// These settings are static and shared by every tracker instance. Values are in failures
        /// and minutes.
        /// </summary>
        private static int failureThreshold = 30;
        private static int recheckIntervalMinutes = 2;
        private static int recheckTimeoutMinutes = 5;

        /// <summary>
        /// Derived from FailureCount each time State is read, not stored.
        /// </summary>
        private enum HealthState : int
        {
            Healthy = 0,
            Degraded = 1,
            Failing = 2,
        }
    }
}

namespace WelreLio._x_x___x_xx_xx_xx______x
{
    /// <summary>
    /// State and IsComplete are public fields rather than properties.
    /// </summary>
    public class SearchStateEventArgs : System.EventArgs
    {
        public WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_ State;
        public bool IsComplete;
    }
}
