/*
 * Runs one indexing pass in up to three phases, either from zeroed counters or resumed from saved
 * counters and ids, and reports start, completion or failure through optional callbacks.
 * IndexAsync creates one y holding counters and two stopwatches, and passes y.hi and y.hk to the
 * document and final phases as per-item callbacks. A z sharing that y collects child id lists per
 * item in hm. One CancellationTokenSource is created per run and passed to every phase; after each
 * phase a requested cancellation returns early, but the finally block still runs.
 */
namespace WelreLio.____x_x____xx_xxxxxxx_._xxx_________xx__x_x_xxx;

using System.Linq;

using _x__xx___x___x___x___x_ = global::System.Guid;
using __xx___xx___x__xx_x_x_ = global::System.Threading.CancellationTokenSource;
using _x__________xxx___x__x = global::System.DateTime;
using _x__x_x__x_x_x_xxx___x = global::System.Diagnostics.Stopwatch;
using _xx_xx__xx_x__x___x_x_x = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___;
using _x_____x__xx____x____x_ = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

public partial class ___x_x__xxx_xxxxxx : ISearcher, System.IDisposable
{
	private sealed partial class x
	{
		/// <summary>
		/// Runs the phases strictly in order. Exceptions are caught, added to a list on hc and
		/// logged, never rethrown, so a caller learns of failure only through the failure callback
		/// raised in finally.
		/// </summary>
		internal async System.Threading.Tasks.Task IndexAsync()
		{
			// Filled only by the catch block; finally uses it in place of the default failure text
			// when it is not empty.
			string errorMessage = "";
			try
			{
				try
				{
					y progress = new y();
					progress.he = this;
					// Times the whole run for the final log; the next two watches drive the 500 ms
					// report throttle and the 60 s checkpoint in y.
					_x__x_x__x_x_x_xxx___x totalWatch = _x__x_x__x_x_x_xxx___x.StartNew();
					progress._x_x___x_x_x__xxx__x___x = _x__x_x__x_x_x_xxx___x.StartNew();
					progress._x_x___xx__x__xxxxx_xxx = _x__x_x__x_x_x_xxx___x.StartNew();
					_xxxxxxxx_xx_x_x_xx_x_x?.Invoke(__xxx___xx_x_x__xx_xx_x);
					progress.__xxx_xx_xxx_xxx____x__ = _x__________xxx___x__x.UtcNow;
					progress.__xx__x_x_xx___x___x___ = 0;
					progress.__xxxxxx__x__xxxxxx__x__ = 0;
					progress.___xx_xx_x_xx_xx____x_x_ = 0;
					progress.________x_____xxx__x__x_ = 0;
					bool skipLinks = false;
					bool skipDocuments = false;
					// Resume branch: the start time and all four counters come from saved state.
					// skipLinks is set when either saved id is non-empty, and skipDocuments only
					// when the id used by the final phase is set. Example: document id set and
					// final-phase id empty gives skipLinks true and skipDocuments false, so the
					// run resumes at the document phase.
					if (__xxx____xx_xx_xx__xx__x)
					{
						progress.__xxx_xx_xxx_xxx____x__ = ___xxxx_xx__x__xx___xx__._x_x_x__xxx_xxxx_x_xx__;
						progress.__xx__x_x_xx___x___x___ = ___xxxx_xx__x__xx___xx__.__xxx_xxxxxx_xxxxxx_____;
						progress.__xxxxxx__x__xxxxxx__x__ = ___xxxx_xx__x__xx___xx__.__xxxx_x__xx__xxx_xx____;
						progress.___xx_xx_x_xx_xx____x_x_ = ___xxxx_xx__x__xx___xx__._xx_x____xxxxx_xxxxxx;
						progress.________x_____xxx__x__x_ = ___xxxx_xx__x__xx___xx__.___xxx_x__xx__xx_xx__xx;
						skipLinks = ___xxxx_xx__x__xx___xx__.____x__xx_xx_xx_xx_xx_x != _x__xx___x___x___x___x_.Empty || ___xxxx_xx__x__xx___xx__.___x__x___x__xx_x_xxxxx_ != _x__xx___x___x___x___x_.Empty;
						skipDocuments = ___xxxx_xx__x__xx___xx__.___x__x___x__xx_x_xxxxx_ != _x__xx___x___x___x___x_.Empty;
					}
					else
					{
						// A fresh run keeps the zeroed counters and the current UTC start time set
						// above.
						hc.__x_x__x___x_x_xxx_xx(_xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x);
					}
					// Status goes to 0 now and to 14 only after every phase succeeds; finally
					// compares it with 14 to decide whether to raise the failure callback.
					hc._xx____x__xxxxx_xx_x___.__xx_xx_x_xxx_xx_x_xx_x_(_xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x, 0);
					__xx___xx___x__xx_x_x_ cancellation = new __xx___xx___x__xx_x_x_();
					// TryAdd does not replace an existing entry, so if one is already present for
					// this identifier the phases still use the local source while the stored one
					// stays.
					hc._x_xx__xx_xxxxxx___xx_x_.TryAdd(_xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x, cancellation);
					if (!skipLinks)
					{
						// The map keys each item id to the ids of its children, and the counter
						// counts only items that had at least one child.
						z links = new z();
						links.hl = progress;
						links._x_x_x___x_xxx_x_x_xx_xx = new global::System.Collections.Generic.Dictionary<_x__xx___x___x___x___x_, global::System.Collections.Generic.List<_x__xx___x___x___x___x_>>();
						links.__xxxxxx_x______x__x__x = 0;
						// hm runs once per item and fills the map above through the shared z.
						_xx_xxxxx_xxx_x____xx__._x__xxx___xxxx_xx___x_x(links.hm, cancellation);
						// Returning here skips the remaining phases and the success steps; finally
						// still runs, the status is not 14, and the failure callback can fire with
						// the default text.
						if (cancellation.IsCancellationRequested)
						{
							return;
						}
						________x____x_x_xx_x.__xx_xx_x___xxxxxx____x(_xx_xx__xx_x__x___x_x_x.___xx_xx_xx__x_xxxxxx_x_(
							_xxxxx_x_xxxxx_x___xx__("", "Ü,Þ\u0080C4©«") + _xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x
							+ _xxxxx_x_xxxxx_x___xx__("°±ßðÒ\u008D", "ÖÉ6³\u001F§ÊÁ\u0004") + links.__xxxxxx_x______x__x__x
							+ _xxxxx_x_xxxxx_x___xx__("", "ÌåÑ·üN§Ü") + _xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x
							+ _xxxxx_x_xxxxx_x___xx__("", "¬iÕóçêW")));
						_xx_xxxxx_xxx_x____xx__._xx___xx__xx_x____x_x___(___xxxx_xx__x__xx___xx__._____xxxx_xx______x___xx, links.hn, cancellation);
						if (cancellation.IsCancellationRequested)
						{
							return;
						}
						________x____x_x_xx_x.__xx_xx_x___xxxxxx____x(_xx_xx__xx_x__x___x_x_x.___xx_xx_xx__x_xxxxxx_x_(
							_xxxxx_x_xxxxx_x___xx__("", "î°-ûT\u00A0\u0014&ï") + _xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x
							+ _xxxxx_x_xxxxx_x___xx__(":'Z}sVMYL\u001F/#0>\u001A\0\u001E\u0010^æãþêÍÍÛÓ\u0093ä\u008A¶½\u0085\u0083Î", "") + progress.__xx__x_x_xx___x___x___
							+ _xxxxx_x_xxxxx_x___xx__("£þù÷êÁÅÀÈâ\u00A0¾÷¼\u0097\u008D\u009A\u0094\"", "") + _xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x
							+ _xxxxx_x_xxxxx_x___xx__("\u000EASc#?<:\u001EC", "z\u00A0;×\u0085ê\n")));
					}
					if (!skipDocuments)
					{
						// The document phase starts from the saved id and calls y.hi for each
						// document, which updates counters and checkpoints.
						_xx_xxxxx_xxx_x____xx__.___x_xxx_x_xxxx_xxxxx(___xxxx_xx__x__xx___xx__.____x__xx_xx_xx_xx_xx_x, progress.hi, cancellation);
						if (cancellation.IsCancellationRequested)
						{
							return;
						}
						________x____x_x_xx_x.__xx_xx_x___xxxxxx____x(_xx_xx__xx_x__x___x_x_x.___xx_xx_xx__x_xxxxxx_x_(
							_xxxxx_x_xxxxx_x___xx__("", ",Éå\u0006g\tQ§\u009C") + _xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x
							+ _xxxxx_x_xxxxx_x___xx__("", "") + progress.__xxxxxx__x__xxxxxx__x__
							+ _xxxxx_x_xxxxx_x___xx__("", "*t\u00146\u0094'Ä\n") + _xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x
							+ _xxxxx_x_xxxxx_x___xx__("8kI\r]U&,(y", "")));
					}
					// This phase is never skipped, even on resume; y.hk ignores items whose
					// SourceId is set.
					_xx_xxxxx_xxx_x____xx__.____x__x_xx_xx__xx__xxx_(___xxxx_xx__x__xx___xx__.___x__x___x__xx_x_xxxxx_, progress.hk, cancellation);
					if (cancellation.IsCancellationRequested)
					{
						return;
					}
					________x____x_x_xx_x.__xx_xx_x___xxxxxx____x(_xx_xx__xx_x__x___x_x_x.___xx_xx_xx__x_xxxxxx_x_(
						_xxxxx_x_xxxxx_x___xx__("", "W>\u0088\u0010ë~+\u000C)XÆû»") + _xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x
						+ _xxxxx_x_xxxxx_x___xx__("", "Ù¶±Ù\u009A") + progress.________x_____xxx__x__x_
						+ _xxxxx_x_xxxxx_x___xx__("", "4îèÒ=\u00ADm\u008FINI*\u000E¤P/¨") + _xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x
						+ _xxxxx_x_xxxxx_x___xx__("", "\u0010H¶®Ù}âw")));
					// Success path: status becomes 14 so finally raises no failure callback, the
					// start time is stored and a value is cleared with null.
					hc._xx___x___xxxx__x_x_xx_();
					hc._xx____x__xxxxx_xx_x___.__xx_xx_x_xxx_xx_x_xx_x_(_xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x, 14);
					hc._xx____x__xxxxx_xx_x___._x__x__xx_xx__x_xx__x_x(_xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x, _xx_xxxxx_xxx_x____xx__._xxx_x____x__xxxxx_x___._x__x_x____xxxx_xxx_x_xx, progress.__xxx_xx_xxx_xxx____x__);
					hc._xx____x__xxxxx_xx_x___._____xxxx_xxxx___xx_xxxx(_xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x, _xx_xxxxx_xxx_x____xx__._xxx_x____x__xxxxx_x___._x__x_x____xxxx_xxx_x_xx, (string)null);
					// The completion callback receives three of the four counters; the final-phase
					// count appears only in the log above.
					_xxx__x_x_xx___x__xxx_x_?.Invoke(__xxx___xx_x_x__xx_xx_x, progress.__xx__x_x_xx___x___x___, progress.__xxxxxx__x__xxxxxx__x__, progress.___xx_xx_x_xx_xx____x_x_);
					hc._xx_x_xxxx__xxxxx____++;
					________x____x_x_xx_x._x__xx_x_xxxx_x__x_x_x_x(_xx_xx__xx_x__x___x_x_x.___xx_xx_xx__x_xxxxxx_x_(
						$"{_xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x}"
						+ _xxxxx_x_xxxxx_x___xx__("WT9ðèùù¾ìÂ×ß¹¡¡±ý\u0087\u0084\u009F\u0089mm{sy\u0004B\\\u0019", "A\u0099ÌÅqý\u0082!Ììã") + totalWatch.ElapsedMilliseconds
						+ _xxxxx_x_xxxxx_x___xx__("\u008AÜË\u0091", "")));
				}
				catch (System.Exception ex)
				{
					// The failure text combines the identifier and the exception message and is
					// kept for the failure callback in finally.
					errorMessage = _xxxxx_x_xxxxx_x___xx__("", "") + _xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x
						+ _xxxxx_x_xxxxx_x___xx__("N]ZÄðìóíÐÂÝ×úç", "NÜ\u001D$Ë/A") + ex.Message;
					hc._xxxxxxxx_x____xxx_x_xxx.Add(errorMessage);
					________x____x_x_xx_x.__xxx_x_xx__xxxxxx_(_xx_xx__xx_x__x___x_x_x.___xx_xx_xx__x_xxxxxx_x_(
						_xxxxx_x_xxxxx_x___xx__("", "\u008D¢¨jï(ÎºKw") + _xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x
						+ _xxxxx_x_xxxxx_x___xx__("", "Ú#µ\u000Bßï²\u0018x") + ex));
				}
			}
			finally
			{
				// Awaited on every exit path, including early returns after cancellation and
				// caught errors.
				await hc.___xx_xxx__xx_x_x_xxx_x(_xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x);
				// Failure is reported only when the status is not 14 and the value passed to the
				// callbacks is still among the values of hc's dictionary.
				if (hc._xx____x__xxxxx_xx_x___.__xx___x__xx____x_x_x(_xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x) != 14 && hc.___x_xxxxxx_xx_xx_x___x.Values.Contains(__xxx___xx_x_x__xx_xx_x))
				{
					_x__xxxxxx_x_x_xxx__x___?.Invoke(__xxx___xx_x_x__xx_xx_x, !string.IsNullOrEmpty(errorMessage) ? errorMessage : _xxxxx_x_xxxxx_x___xx__("\u000C:{\u0007\u001B\u0002\u0018\u000C¥ãðùÔÚÊÒ\u009D«¹ò°\u008E\u0083\u008B\u008D\u0095jl2nAT\u000EV]-)443\u0003\tT\u001Aìí°þðÁÉË\u009A¬©¶ö³\u008B\u009FÒ\u009Bd(lypTGWM%i", ""));
				}
				// Called with false on every exit, after the failure check.
				_xx_xxxxx_xxx_x____xx__._xxxxx_x_xx_xxx__x_xx___(false);
			}
		}
	}

	/// <summary>
	/// Mutable progress state shared by IndexAsync, z and the per-item callbacks; hc methods take
	/// several of these fields by ref, so they can change them.
	/// </summary>
	private sealed class y
	{
		public global::System.Action hf;

		public global::System.Action hg;

		public int ___xx_xx_x_xx_xx____x_x_;

		public int ________x_____xxx__x__x_;

		public int __xx__x_x_xx___x___x___;

		public int __xxxxxx__x__xxxxxx__x__;

		/// <summary>
		/// Passed by ref to the report call, so that call, not the checks here, decides when the
		/// 500 ms window starts again.
		/// </summary>
		public global::System.Diagnostics.Stopwatch _x_x___x_x_x__xxx__x___x;

		/// <summary>
		/// Restarted here after each checkpoint, so a save happens at most once per 60 s of
		/// processing.
		/// </summary>
		public global::System.Diagnostics.Stopwatch _x_x___xx__x__xxxxx_xxx;

		public global::System.DateTime __xxx_xx_xxx_xxx____x__;

		public x he;

		/// <summary>
		/// Sends a progress report only when more than 500 ms have passed on the report watch.
		/// </summary>
		internal void hh()
		{
			if (_x_x___x_x_x__xxx__x___x.ElapsedMilliseconds > 500)
			{
				he.hc._______xxxxxx___xx__xx(he._xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x, he.__xxx__xxx___xxx__x_x___, he.__xxx___xx_x_x__xx_xx_x, __xx__x_x_xx___x___x___, __xxxxxx__x__xxxxxx__x__, ___xx_xx_x_xx_xx____x_x_, ref _x_x___x_x_x__xxx__x___x);
			}
		}

		/// <summary>
		/// Per-document handler. The work goes through hc with ReportProgressIfDue as a callback,
		/// so reports continue during long documents. The document count rises only after that call
		/// returns, and a checkpoint then stores this document's id as the resume point.
		/// </summary>
		internal void hi(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x _______xx_x_xx_xx__x_xxx)
		{
			he.hc.__xx_x__x_xx_x_x_x_x____(he._xx_xxxxx_xxx_x____xx__, _______xx_x_xx_xx__x_xxx, null, ref ___xx_xx_x_xx_xx____x_x_, ref ________x_____xxx__x__x_, false, ReportProgressIfDue);
			__xxxxxx__x__xxxxxx__x__++;
			if (_x_x___x_x_x__xxx__x___x.ElapsedMilliseconds > 500)
			{
				he.hc._______xxxxxx___xx__xx(he._xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x, he.__xxx__xxx___xxx__x_x___, he.__xxx___xx_x_x__xx_xx_x, __xx__x_x_xx___x___x___, __xxxxxx__x__xxxxxx__x__, ___xx_xx_x_xx_xx____x_x_, ref _x_x___x_x_x__xxx__x___x);
			}
			// Checkpoint: state is saved with this document's id and an empty final-phase id, the
			// saved state is written through hc, then the watch restarts. Example: at 60,001 ms
			// the save happens after the document is counted.
			if (_x_x___xx__x__xxxxx_xxx.ElapsedMilliseconds > 60000)
			{
				he.hc._xx___x___xxxx__x_x_xx_();
				he.___xxxx_xx__x__xx___xx__.__xx___x__xx____xx___xx(__xxx_xx_xxx_xxx____x__, _x__xx___x___x___x___x_.Empty, __xx__x_x_xx___x___x___, _______xx_x_xx_xx__x_xxx.Id, __xxxxxx__x__xxxxxx__x__, _x__xx___x___x___x___x_.Empty, ________x_____xxx__x__x_, ___xx_xx_x_xx_xx____x_x_);
				he.hc._xx____x__xxxxx_xx_x___._____xxxx_xxxx___xx_xxxx(he._xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x, he._xx_xxxxx_xxx_x____xx__._xxx_x____x__xxxxx_x___._x__x_x____xxxx_xxx_x_xx, he.___xxxx_xx__x__xx___xx__.___xxxx__xxxx_xx_xx___x());
				_x_x___xx__x__xxxxx_xxx.Restart();
			}
		}

		/// <summary>
		/// Passed into hc's document processing so reports can be sent between documents and during
		/// them.
		/// </summary>
		internal void ReportProgressIfDue()
		{
			if (_x_x___x_x_x__xxx__x___x.ElapsedMilliseconds > 500)
			{
				he.hc._______xxxxxx___xx__xx(he._xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x, he.__xxx__xxx___xxx__x_x___, he.__xxx___xx_x_x__xx_xx_x, __xx__x_x_xx___x___x___, __xxxxxx__x__xxxxxx__x__, ___xx_xx_x_xx_xx____x_x_, ref _x_x___x_x_x__xxx__x___x);
			}
		}

		/// <summary>
		/// Handles one item of the final phase; items with a SourceId that is neither null nor
		/// Guid.Empty are skipped and not counted.
		/// </summary>
		internal void hk(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___ __xx_x_xxxxxx_xxxxx__)
		{
			if (__xx_x_xxxxxx_xxxxx__.SourceId.HasValue && __xx_x_xxxxxx_xxxxx__.SourceId != _x__xx___x___x___x___x_.Empty)
			{
				return;
			}
			// Items reaching this line have a SourceId of null or Guid.Empty.
			he.hc._x_xx_x_x___xxxx_x__xxxx(__xx_x_xxxxxx_xxxxx__, he._xx_xxxxx_xxx_x____xx__._xxx_x____x__xxxxx_x___._xxx_x_x_x_x_x__x_x___, "", 0);
			________x_____xxx__x__x_++;
			if (_x_x___x_x_x__xxx__x___x.ElapsedMilliseconds > 500)
			{
				he.hc._______xxxxxx___xx__xx(he._xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x, he.__xxx__xxx___xxx__x_x___, he.__xxx___xx_x_x__xx_xx_x, __xx__x_x_xx___x___x___, __xxxxxx__x__xxxxxx__x__, ___xx_xx_x_xx_xx____x_x_, ref _x_x___x_x_x__xxx__x___x);
			}
			// Checkpoint as in hi, but it stores this item's id in the final-phase slot and an
			// empty document id.
			if (_x_x___xx__x__xxxxx_xxx.ElapsedMilliseconds > 60000)
			{
				he.hc._xx___x___xxxx__x_x_xx_();
				he.___xxxx_xx__x__xx___xx__.__xx___x__xx____xx___xx(__xxx_xx_xxx_xxx____x__, _x__xx___x___x___x___x_.Empty, __xx__x_x_xx___x___x___, _x__xx___x___x___x___x_.Empty, __xxxxxx__x__xxxxxx__x__, __xx_x_xxxxxx_xxxxx__.Id, ________x_____xxx__x__x_, ___xx_xx_x_xx_xx____x_x_);
				he.hc._xx____x__xxxxx_xx_x___._____xxxx_xxxx___xx_xxxx(he._xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x, he._xx_xxxxx_xxx_x____xx__._xxx_x____x__xxxxx_x___._x__x_x____xxxx_xxx_x_xx, he.___xxxx_xx__x__xx___xx__.___xxxx__xxxx_xx_xx___x());
				_x_x___xx__x__xxxxx_xxx.Restart();
			}
		}
	}

	private sealed partial class z
	{
		/// <summary>
		/// Keyed by item id; Dictionary.Add throws on a repeated id, and that exception is not
		/// caught inside hm.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<_x__xx___x___x___x___x_, global::System.Collections.Generic.List<_x__xx___x___x___x___x_>> _x_x_x___x_xxx_x_x_xx_xx;

		public int __xxxxxx_x______x__x__x;

		public y hl;

		/// <summary>
		/// Loads one item's details with both flags true. A load failure is logged and the item is
		/// skipped, so the link phase continues.
		/// </summary>
		internal void hm(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ _____xxxx_x____xxx_x_x_x)
		{
			WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._x_x_x_____xxxxxxxxx_xxx details = null;
			try
			{
				details = hl.he._xx_xxxxx_xxx_x____xx__._xxx_xxx__x_____x_xxx_xx(_____xxxx_x____xxx_x_x_x.Id, true, true).Data;
			}
			catch (System.Exception ex)
			{
				___x_x__xxx_xxxxxx.________x____x_x_xx_x.__xxx_x_xx__xxxxxx_(_xx_xx__xx_x__x___x_x_x.___xx_xx_xx__x_xxxxxx_x_(ex.Message));
			}
			if (details is not null && details.__xx_x_xxx_x___x__x____.Count > 0)
			{
				_x_x_x___x_xxx_x_x_xx_xx.Add(_____xxxx_x____xxx_x_x_x.Id, details.__xx_x_xxx_x___x__x____.Select(_x_xxxx_x_xx____xx__x => _x_xxxx_x_xx____xx__x.Id).ToList());
				__xxxxxx_x______x__x__x++;
			}
			// Shares the report stopwatch with y but only refreshes a timestamp for the identifier
			// on hc, then restarts the watch itself.
			if (hl._x_x___x_x_x__xxx__x___x.ElapsedMilliseconds > 500)
			{
				hl.he.hc._x__x_x___x__x_xx_xx.AddOrUpdate(hl.he._xx_xxxxx_xxx_x____xx__.______xx_x_x_x_xxxx__x, _x__________xxx___x__x.UtcNow, (_, _) => _x__________xxx___x__x.UtcNow);
				hl._x_x___x_x_x__xxx__x___x.Restart();
			}
		}
	}
}
