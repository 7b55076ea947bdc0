/*
 * Defines the search service contract, its result type and a throttle that counts searches and
 * builds a status line. SearchThrottle keeps a reference to an ISearcher. Each RegisterSearch call
 * raises its counter, and once the counter reaches the limit it starts an online search as a
 * probe, at most once per probe interval. The throttle learns that a probe worked only through an
 * outside call to MarkProbeSucceeded. StatusText combines the counter, the probe time and that
 * flag.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Humanizer;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio.__x__x_xx____x______x_x_;

namespace WelreLio.Search {
	/// <summary>
	/// The constructor keeps the given list references without copying them, and the private
	/// setters stop outside code from replacing them.
	/// </summary>
	public class SearchResult {
		public List<_x_xx_xx_x_xxx__xx_xx_x_> Items { get; private set; }
		public List<string> Terms { get; private set; }
		public SearchResult(List<_x_xx_xx_x_xxx__xx_xx_x_> items, List<string> terms) {
			Items = items;
			Terms = terms;
		}
	}

	/// <summary>
	/// SetThrottle hands an implementation a SearchThrottle, which in turn calls SearchOnlineAsync
	/// on the searcher it was built with.
	/// </summary>
	public interface ISearcher {
		bool IsReady { get; }
		List<string> Messages { get; }
		void SetThrottle(SearchThrottle throttle);
		void Dispose();
		Task<string> GetStatusAsync();
		Task<bool> InitializeAsync();
		Task<bool> OpenAsync();
		Task<bool> CloseAsync();
		Task<double> GetProgressAsync();
		Task<bool> HasItemAsync(Guid itemId);
		Task<bool> HasAttachmentAsync(Guid attachmentId);
		Task<List<Guid>> FilterIndexedAsync(List<Guid> ids);
		Task<bool> IsBrainIndexedAsync(Guid brainId);
		Task<SearchResult> SearchAllAsync(__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx brain, CancellationTokenSource cancellation, _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxxxxx__xxx_xxxx_xx__x mode = default(_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxxxxx__xxx_xxxx_xx__x), bool? option = null);
		Task<SearchResult> SearchAsync(string query, int maxResults, __x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx brain, Action<List<_xx__xx__x_x_x___x__xxx_._x_xx_xx_x_xxx__xx_xx_x_>>? onPartialResults, CancellationTokenSource? cancellation, _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxxxxx__xxx_xxxx_xx__x mode = default(_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxxxxx__xxx_xxxx_xx__x), bool? option = null);
		Task<SearchResult> SearchBrainAsync(string query, int maxResults, Guid brainId, List<Guid> scopeIds, Action<List<_xx__xx__x_x_x___x__xxx_._x_xx_xx_x_xxx__xx_xx_x_>>? onPartialResults, CancellationTokenSource? cancellation, _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxxxxx__xxx_xxxx_xx__x mode = default(_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxxxxx__xxx_xxxx_xx__x), bool? option = null);
		/// <summary>
		/// SearchThrottle calls this with Guid.Empty as the brain id, 100 as maxResults, and null
		/// scope, callback and cancellation, so implementations must accept those values.
		/// </summary>
		Task<SearchResult> SearchOnlineAsync(string query, int maxResults, Guid brainId, List<Guid> scopeIds, Action<List<_xx__xx__x_x_x___x__xxx_._x_xx_xx_x_xxx__xx_xx_x_>>? onPartialResults, CancellationTokenSource? cancellation, _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxxxxx__xxx_xxxx_xx__x mode = default(_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxxxxx__xxx_xxxx_xx__x), bool? option = null);
		Task<SearchResult> SearchWithinAsync(string query, int maxResults, __x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx brain, List<Guid>? scopeIds, Action<List<_xx__xx__x_x_x___x__xxx_._x_xx_xx_x_xxx__xx_xx_x_>>? onPartialResults, CancellationTokenSource? cancellation, _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxxxxx__xxx_xxxx_xx__x mode = default(_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxxxxx__xxx_xxxx_xx__x), bool? option = null);
		Task IndexAttachmentAsync(__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx brain, _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.IAttachmentSource source, IEnumerable<Guid>? ownerIds = null);
		Task IndexEntryAsync(__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx brain, _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____ entry, _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.IAttachmentSource source);
		Task IndexRecordAsync(__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx brain, _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___ record, _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.IAttachmentSource source);
		Task RemoveItemAsync(Guid itemId);
		Task RemoveBrainAsync(Guid brainId);
		Task RebuildIndexAsync(__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx brain, Guid brainId, Action<Guid>? onStarted, Action<Guid, int, int, int>? onProgress, Action<Guid, int, int, int>? onCompleted, Action<Guid, string>? onFailed, bool force = false);
		Task CancelRebuildAsync(Guid brainId);
		Task<string> GetIndexInfoAsync();
		string NormalizeQuery(string query);
		List<string> SplitTerms(string query);
		Task IndexBatchAsync(__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx brain, List<_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.IAttachmentSource> sources, List<_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____> entries, List<_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___> records, List<Guid> removedIds);
		Task<bool> OptimizeAsync();
		Task<bool> ResetAsync(string? path = null, bool force = false);
		Task<List<string>> GetLanguagesAsync(bool includeDefault = true);
		Task<bool> SetLanguageAsync(string language);
		public static Regex TermPattern { get;}
	}

	public class SearchThrottle {
		/// <summary>
		/// These three values are static and not readonly, so every SearchThrottle instance shares
		/// them.
		/// </summary>
		private static int _searchLimit = 30;
		private static int _probeIntervalMinutes = 2;
		private static int _probeTimeoutMinutes = 5;
		private readonly ISearcher _searcher;

		private Guid _probeBrainId;
		private DateTime _lastProbeUtc;
		private bool _probeSucceeded;

		/// <summary>
		/// _lastProbeUtc starts at DateTime.MinValue, so any later stamped time means a probe has
		/// been sent.
		/// </summary>
		private bool HasProbed => _lastProbeUtc > DateTime.MinValue;

		/// <summary>
		/// Before the first probe this measures from DateTime.MinValue, which is far beyond both
		/// intervals, so the first time the limit is reached the probe fires at once.
		/// </summary>
		private TimeSpan SinceLastProbe => DateTime.UtcNow - _lastProbeUtc;

		private bool IsProbeStale => SinceLastProbe > TimeSpan.FromMinutes(_probeTimeoutMinutes);

		/// <summary>
		/// Shows the minutes left of the five-minute timeout, to one decimal: 1.5 minutes after a
		/// probe it shows 3.5. It is read only when the probe is not stale, so the figure stays
		/// positive.
		/// </summary>
		private string RetryCountdownText => string.Concat($"{(TimeSpan.FromMinutes(_probeTimeoutMinutes) - SinceLastProbe).TotalMinutes:N1}", Unscramble("6pMEGM%4", ""));

		/// <summary>
		/// There are three cases: the probe was confirmed, the probe is older than the timeout
		/// without confirmation, or the probe is still within the timeout, in which case the
		/// countdown is included.
		/// </summary>
		private string ProbeStatusText =>
				_probeSucceeded ? Unscramble("ë¥´º´®\u0097Ê§\u008Dldo{2\u0003~Y]Qjm==B\0\u0003\u0004\u000Bà¬úé\u0081ÆÀÂ\u009D¶®¡¶\u008C\u0091\u008B\u0091Ð$\u007FwkMN@TH&j\"=>\u0014\u000E\u001C[ñìâáû×\u008C\u009BÓ§è¿¹®\u0097\u0082\u0090\u0095d!/ws@\u000B@\\33/'(C\u0019\u0014\u0019\råå´èÇÛÆÒÌë", "mà\u000E]\u000C¥")
				: (IsProbeStale ? Unscramble("º\u0090\u008Eib|xTB\u000EFY\"820\u007F\u0015\u0008\u0006\rçû°¿÷Ã\u008CÃÕ²»¦´±\u0081ÂÒ\u0098ol/dxW_SK4g=0=\u0011\t\u0019X\u000CãÿâþÐ\u0087", "Ð±\u008FÜÏmÈ!'øÖ,¡") : Unscramble("¬bce8", "") + RetryCountdownText + Unscramble("", "¯Xä³!"));

		/// <summary>
		/// With the limit of 30, a count of 0 or below gives Idle, 1 to 29 gives Active, and 30 and
		/// above gives Throttled.
		/// </summary>
		private SearchThrottle.ThrottleLevel Level => SearchCount < _searchLimit ? SearchCount <= 0 ? SearchThrottle.ThrottleLevel.Idle : SearchThrottle.ThrottleLevel.Active : SearchThrottle.ThrottleLevel.Throttled;

		public string StatusText {
			get {
				var builder = new StringBuilder();
				builder.Append(Level.ToString().Humanize(LetterCasing.Sentence));

				// When idle, the status is the humanized level name alone.
				if (Level == ThrottleLevel.Idle) {
					return builder.ToString();
				}

				builder.Append(Unscramble("å", "°àÓ\u008A£\u009E²ô"));

				// This segment depends on the probe flag even while the level is Active.
				builder.Append(Unscramble("{JWO'#r+\u0005\u0016\u001B\u0010\u000F÷ù±þíÉÀ\u0094í·¥³¶°Å\u009B\u0096\u0088g)", "") + (_probeSucceeded ? "" : Unscramble("vp\u0012m", "6ê½Y\u0097èÃ ")) + Unscramble("kEDK\\J&.\u007FR", "<`ªÑ0!7ØFÂ\u000C\u0083"));

				// Reports the minutes since the probe and its UTC timestamp, or a different line
				// if no probe has been sent.
				if (HasProbed) {
					builder.Append(Unscramble("m%4:u.\u0006\u001B\u0004\u001D\u000Cò\u00ADãúÑ\u0089ÝÖÚ\u00A0ì", "1<ýÍNÓNë*jm,»") + $"{SinceLastProbe.TotalMinutes:N1}" + Unscramble("", ".ý*Ê\"ï") + $"{_lastProbeUtc}" + Unscramble("D{", "\u00A0V3@\u0005\u000C"));
				} else {
					builder.Append(Unscramble("©`\u007Fg:SM^CX7?r1\u0001\u0014N\u001B\u0013÷ªóýúÈ\u008DÇÞ¬½þÝ", ""));
				}

				// Only the Throttled level adds the probe outcome.
				if (Level == ThrottleLevel.Active) {
					return builder.ToString();
				}

				builder.Append(Unscramble("", "$÷d1«v\r59\u0095Ä") + ProbeStatusText);

				return builder.ToString();
			}
		}

		/// <summary>
		/// The seed is the sum of the first four key chars, truncated to 16 bits. Each char i is
		/// XORed with (seed + 7i) mod 255, because % binds tighter than ^. For seed 400 and i = 2,
		/// the mask is 414 mod 255 = 159. The mask is at most 254, so only the low byte changes,
		/// and applying the function twice returns the input.
		/// </summary>
		private static string Unscramble(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private enum ThrottleLevel {
			Idle,
			Active,
			Throttled
		}

		/// <summary>
		/// Only RegisterSearch raises the count and only ResetCount lowers it, so Throttled lasts
		/// until ResetCount is called.
		/// </summary>
		public int SearchCount
		{
			get;
			private set;
		}

		public SearchThrottle(ISearcher searcher) {
			_searcher = searcher;
		}

		/// <summary>
		/// This is the only place the probe flag becomes true; RegisterSearch clears it each time
		/// it sends a new probe.
		/// </summary>
		public void MarkProbeSucceeded() {
			_probeSucceeded = true;
		}

		/// <summary>
		/// Clears only the counter; the probe time and flag keep their values, so StatusText still
		/// reports the last probe.
		/// </summary>
		public void ResetCount() {
			SearchCount = 0;
		}

		/// <summary>
		/// The count goes up before the check, so the call that brings it to 30 can itself trigger
		/// a probe.
		/// </summary>
		public void RegisterSearch() {
			SearchCount++;

			// Probes are spaced by the two-minute interval, not the five-minute timeout, so
			// further searches within two minutes of a probe send nothing.
			if (SearchCount >= _searchLimit && SinceLastProbe > TimeSpan.FromMinutes(_probeIntervalMinutes)) {
				_probeSucceeded = false;
				_probeBrainId = Guid.Empty;
				_lastProbeUtc = DateTime.UtcNow;
				// The returned task is discarded, so its result and any exception never reach this
				// class. The brain id passed is the one just set to Guid.Empty.
				_ = _searcher.SearchOnlineAsync(Unscramble("k2%?\u000C\u0002Q", ""), 100, _probeBrainId, null, null, null);
			}
		}
	}
}

namespace WelreLio.__x__x_xx____x______x_x_ {

	/// <summary>
	/// The fields are public and mutable, and the args object is passed by reference, so a handler
	/// that sets Handled is seen by the code that raised the event.
	/// </summary>
	public class ItemEventArgs : EventArgs {
		public _x___xxx___x___xxx_x_x.__x___xx_x_x___x_x____ Item;
		public bool Handled;
	}
}
