/*
 * Serves thought, link and calendar-event requests for its class, mostly by forwarding to one
 * shared service member and returning its response objects unchanged. Thoughts and links pass
 * through one check, built on a flag of a shared settings object, which gates a per-thought prompt
 * and a batch confirmation. A brain copy reads three streams of a source brain into one result
 * object. Calendar lookups go through an event cache: single events are cached on first fetch, and
 * date ranges load only the part the cache reports as missing before answering from it. Reminder
 * queries then filter that cached range through a snooze dictionary shared by the snooze, check
 * and reminder methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio.____xx_x_xxxxx_xxxxx___ {
	public abstract partial class _xxx__xxx__x____x____x__ {
		/// <summary>
		/// Forwards the link's brain, ids, endpoints and relation to the shared service and returns
		/// its link response unchanged.
		/// </summary>
		public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_xx___x____xx___xxxx_x _xxx_x__xxx_xxxx_x_x__(Guid brainId, Guid linkId, Guid thoughtIdA, Guid thoughtIdB, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_ relation) {
			return ____x_x___x___xx___x____.__xxxxxx_x__xxxx___xxx_x(brainId, linkId, thoughtIdA, thoughtIdB, relation);
		}

		public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ ___x_xxxxxx_xxxx_____xx(Guid brainId, List<Guid> thoughtIds) {
			return ____x_x___x___xx___x____._x_xxx_xx___x_xx__xx_x__(brainId, thoughtIds);
		}

		/// <summary>
		/// Wraps the single id in a one-element list so it takes the same path as the list overload
		/// below, with the same first argument.
		/// </summary>
		public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ __x_x___x_xx__xxxx______(Guid thoughtId) {
			return ____x_x___x___xx___x____._x_x_x__xxx_xx_x__xx__xx(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, new List<Guid> {
				thoughtId
			});
		}

		public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ ____x_xx_x_____xxx__x_xx(List<Guid> thoughtIds) {
			return ____x_x___x___xx___x____._x_x_x__xxx_xx_x__xx__xx(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, thoughtIds);
		}

		/// <summary>
		/// Single-source form of the next method; the response carries a list of ids produced by
		/// the service.
		/// </summary>
		public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<List<Guid>> ___x_x_x__xx___x_x_xxx(Guid thoughtId, Guid targetThoughtId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_ relation) {
			return ____x_x___x___xx___x____._x_x___xx_x_x__xxxxxxx(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, new List<Guid> {
				thoughtId
			}, targetThoughtId, relation);
		}

		public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<List<Guid>> _x_x__xx_x___xxx__x_xxx_(List<Guid> thoughtIds, Guid targetThoughtId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_ relation) {
			return ____x_x___x___xx___x____._x_x___xx_x_x__xxxxxxx(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, thoughtIds, targetThoughtId, relation);
		}

		public bool _________xxxx____x_xxx_x() {
			return _xxxxxx_x__xxxxxxxx_xxx_.__x_____xx__xxxx_____x.__xx__x___xx_xxx_xx;
		}

		public bool _x_xx______xx__x__x_xxx_() {
			return _xxxxxx_x__xxxxxxxx_xxx_.__x_____xx__xxxx_____x.__x__xxxxx____x_x___x_xx;
		}

		/// <summary>
		/// Checks, as a thought, the Id of a field cast to its base type.
		/// </summary>
		public bool _xx__xxx____xx____xx() {
			return _____xx_x___x________x(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x.Thought, ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)___xx_xxxxxxxx_xx__x__).Id);
		}

		/// <summary>
		/// A link passes only if it can be fetched and both endpoints pass the thought check; a
		/// thought passes by the check alone; any other kind throws, with the kind appended to the
		/// message.
		/// </summary>
		public bool _____xx_x___x________x(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x entityKind, Guid entityId) {
			if (entityKind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x.Link) {
				// On failure, logs a formatted message carrying entityId and returns false before
				// either endpoint is read.
				WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_xx___x____xx___xxxx_x link = _xxxxxx__xxxx___x__x_xx(entityId, true);
				if (!((WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_xx___x____xx___xxxx_x>)link).Succeeded()) {
					_xxx___x___x____x_xx_x__.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("íÔÒ\u0086®¸¬\u009A\u0088\u0099\u009D\u008Fz*ryqHB@\u001B0,$%7\0\u001A\u0016Zíááý½ß\u009BÏ", "3\u0097\u001CÇgK"), new object[] { entityId }), 3335);
					return false;
				}
				// && short-circuits, so endpoint B is checked only when endpoint A passes.
				return __x____xxx__x_xxx__x(link.Link.ThoughtIdA) && __x____xxx__x_xxx__x(link.Link.ThoughtIdB);
			}
			if (entityKind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x.Thought) {
				return __x____xxx__x_xxx__x(entityId);
			}
			throw new InvalidOperationException(_xx__x_xxxxx_x_x_____x_x(">ååüöÔ\u0087ÊÐÈ¦¸¼±±\u0083Í\u0091\u009Fj~pzvJD@Bb&6w;\u000B\u0018\u001A\u000Eø¨ûïíÁ\u0091\u0092", "ã#ÝéÐÖÏ·Å¥âÞËÎ¡") + entityKind);
		}

		/// <summary>
		/// Does not read thoughtId: it returns the same settings flag as the first flag accessor,
		/// so every thought gets the same answer until that flag changes.
		/// </summary>
		private bool __x____xxx__x_xxx__x(Guid thoughtId) {
			return _xxxxxx_x__xxxxxxxx_xxx_.__x_____xx__xxxx_____x.__xx__x___xx_xxx_xx;
		}

		/// <summary>
		/// Same check as above, but shows a two-text message to the user before returning false.
		/// </summary>
		public bool _x______x_____xx____xx(Guid thoughtId) {
			if (!_____xx_x___x________x(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x.Thought, thoughtId)) {
				_x__xxx___xxx_x__x__x_.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("", "Ë;}Ñ\u0081\u0013"), 0, false), WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("-\u0019\u0016\u0012êë½ÛÂËÊÅÎ\u0080®¼°\u0085\u0083À¶\u0089vywwTsFZI$\"%", "ÇÄ)³Ú\u0082\u0002!·k"), 0, false));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds a copy result for newBrainId from three streams of sourceBrainId, opened with the
		/// same second argument and differing only in the third.
		/// </summary>
		public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._xxx__x__x_x___x_xxx_x ____xx___xx_x_xxxxx___(Guid sourceBrainId, Guid newBrainId) {
			WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._xxx__x__x_x___x_xxx_x result = new WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._xxx__x__x_x___x_xxx_x();
			// The new brain's entry takes newBrainId both as its id and, through ToString, as its
			// text.
			result._xx_xx_x_x____xx__xx_x_ = new WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_xx__x__x_x_xxx_(_xxxxxx_x__xxxxxxxx_xxx_._xxx_x_xxx_xxxxx, _xxxxxx_x__xxxxxxxx_xxx_.__x_____xx__xxxx_____x.__x_xxxx_x_xxx_x__xx_xx, newBrainId, newBrainId.ToString(), WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_._x___x_x_x_x_xxx_xx, true);
			using (StreamReader streamReader = _x_xxxxxx_____x__x__xx_.__x_________x_x_xx_x_x_(sourceBrainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_.____xxxx_xxx_xxxx__x, WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x.__xx__x__x__xx_xxx__x_._x_____xx__xxx__xxxx_xx_)) {
				// The first stream's items go into a HashSet, so repeats the element type counts
				// as equal are kept once, and the set is added as one entry.
				result._x_xx__x___xxxxxxxxxxxx.Add(new HashSet<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>(WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x.__xx__x__x___x____x___.__xxxx__x_xxx___xx______<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>(streamReader)));
				using (StreamReader streamReader2 = _x_xxxxxx_____x__x__xx_.__x_________x_x_xx_x_x_(sourceBrainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_.____xxxx_xxx_xxxx__x, WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x.__xx__x__x__xx_xxx__x_.___x__xx_x___x__xx___x_)) {
					// The second and third streams are copied item by item, with no merging of
					// repeats.
					foreach (WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___xx_xxxx_xxxx___x_ item in WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x.__xx__x__x___x____x___.__xxxx__x_xxx___xx______<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___xx_xxxx_xxxx___x_>(streamReader2))
					{
						result.__xx__x___x___xx_xxx.Add(item);
					}
					using (StreamReader streamReader3 = _x_xxxxxx_____x__x__xx_.__x_________x_x_xx_x_x_(sourceBrainId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxxxx____x___xxx_x_xx_.____xxxx_xxx_xxxx__x, WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x.__xx__x__x__xx_xxx__x_.__xx___xxxxx_xxx_______x)) {
						foreach (WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx item2 in WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x.__xx__x__x___x____x___.__xxxx__x_xxx___xx______<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(streamReader3))
						{
							result.___x__x__xxx____x_x_____.Add(item2);
						}
						// Runs after all three streams are read, applied to the new entry and a
						// value derived from sourceBrainId. Returning inside the innermost using
						// still disposes all three readers, innermost first.
						__xxx_xxxxx_xxx_xx___x_._xxx__x__xx_x_xxx_____x(result._xx_xx_x_x____xx__xx_x_.___x__x__xxxx_xx__x____x, _x_xxxxxx_____x__x__xx_._xxxxx__xxxx_x___x___x__(sourceBrainId));
						return result;
					}
				}
			}
		}

		public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_ ___xx_____xx_____xxx__x_(string name, Guid brainId) {
			// Same call with false as the third argument.
			return ___xx_____xx_____xxx__x_(name, brainId, false);
		}

		/// <summary>
		/// Gathers every id in the collection that fails the thought check; silent mode only
		/// reports whether that list is empty, with no UI.
		/// </summary>
		public bool __xxxx_____xx_xxx_x__xx_(bool silent) {
			List<Guid> list = new List<Guid>();
			{
				foreach (Guid item in ___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx)
				{
					if (!_____xx_x___x________x(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x.Thought, item))
					{
						list.Add(item);
					}
				}
			}
			if (!silent)
			{
				// Nothing failed, so no prompt is needed.
				if (list.Count == 0)
				{
					return true;
				}
				// Partial failure, for example 1 of 3 failing: the user is asked, and only if the
				// answer equals the text built the same way as the second button is the failing
				// list passed on with true, true. Either way the result is false.
				if (list.Count < ___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx.Count)
				{
					if (_x__xxx___xxx_x__x__x_.__xxx_______xx_x_x___x_(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("ÁåòöÎÏ\u0081÷Þ§®¡ª¤\u0082\u0080\u009C\u0099`%FpTKK", "ilS\\/\u0096ÕG"), 0, false), WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("x*+=78H,\u0017\u0018çúãÓûËÅÖÞï\u009B\u00A0»¸·\u008E\u009E\u009Cb|jrILDG^(3=", "â8#ýë¼$"), 0, false), new string[] {
						WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("´\u0088qx|t\u000Fgd", "arxª»\u008B0°\u0017"), 0, false),
						WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("", ""), 0, false)
					}) == WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("", ""), 0, false))
					{
						___x__x_x__x_x_x_x__x_._x___x__xxxxxx______xx(list, true, true);
					}
					return false;
				}
				// Reached when every id failed, for example 3 of 3: only a message is shown.
				_x__xxx___xxx_x__x__x_.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("WKOBDE¡\u0088Ì¾¹¬ ¨¨EøÒµ®¥¤", "wtzç"), 0, false), WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("¡\u0085\u0092\u0096mn>V}FI@I\u0005-!?8\0E3\u0015ìÔëùùÀÞÔÜë®¢¡¼\u008A\u009D\u0083", "}sq\u0083ÈÙ"), 0, false));
				return false;
			}
			return list.Count == 0;
		}

		/// <summary>
		/// Returns the cached event when present; otherwise it asks the service and stores a
		/// successful non-null event in the cache, so the next call for the same id is served from
		/// the cache.
		/// </summary>
		public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____x______x_xx_xx__x__ _x__x_xx_x_x_xxxx__x__x(Guid eventId) {
			WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__ linkedThoughtAndLinkAndChildLinks = null;
			linkedThoughtAndLinkAndChildLinks = _x_x____xxxx__xx__xxx_x.________x__xxx_x___xx__x.__x___x___x_xxx___xxx_x(eventId);
			if (linkedThoughtAndLinkAndChildLinks != null)
			{
				return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____x______x_xx_xx__x__._x__xx_x__xxxxx__xx_x_(linkedThoughtAndLinkAndChildLinks);
			}
			WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____x______x_xx_xx__x__ filteredCalendarEventInfoResponse = ____x_x___x___xx___x____.__x______x_xxx_x____xx(__xx_xx_xxxxx___xx_xxx__, eventId);
			if (((WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____x______x_xx_xx__x__>)filteredCalendarEventInfoResponse).Succeeded() && filteredCalendarEventInfoResponse.CalendarEvent != null)
			{
				_x_x____xxxx__xx__xxx_x.________x__xxx_x___xx__x._xxxxx___xxx_x_x_xx__x_x(filteredCalendarEventInfoResponse.CalendarEvent);
			}
			// A failed service response is returned as is and is not cached.
			return filteredCalendarEventInfoResponse;
		}

		/// <summary>
		/// Fetches the event that a recurring instance points to through the lookup above.
		/// RecurringEventId.Value throws InvalidOperationException when the id is null, and a
		/// failed lookup yields whatever CalendarEvent the response holds.
		/// </summary>
		public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__ __xx_xxxx_x____xxx____x(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__ calendarEvent) {
			return _x__x_xx_x_x_xxxx__x__x(calendarEvent.RecurringEventId.Value).CalendarEvent;
		}

		public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x_x___xx__x___xxxx_ __x___x__x_xx_x___x__(Guid thoughtId) {
			return ____x_x___x___xx___x____._xxx__xx_xxxx___xxx___(__xx_xx_xxxxx___xx_xxx__, thoughtId);
		}

		public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<List<Guid>> __xx_xxxx_xxx__x_xxx__x(Guid eventId) {
			return ____x_x___x___xx___x____.__xx_xxxx_x_xx_x__xx__xx(__xx_xx_xxxxx___xx_xxx__, eventId);
		}

		public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x_x___xx__x___xxxx_ _xxx_x____xx__xx_xx__x() {
			return ____x_x___x___xx___x____._x____x___x_xxx_xx__x_x(__xx_xx_xxxxx___xx_xxx__);
		}

		/// <summary>
		/// Answers a date range from the cache after filling its gaps.
		/// </summary>
		public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x_x___xx__x___xxxx_ ___xx____xxx__x_x__xx___(DateTime start, DateTime end, bool ignoreRangeLimit = false) {
			TimeSpan timeSpan = end - start;
			// && binds tighter than ||, so a null cache gives an empty list even with
			// ignoreRangeLimit set, while spans over 455 days are refused only without it. For
			// example, a 364-day span passes and a 500-day span returns empty.
			if (!ignoreRangeLimit && timeSpan.TotalDays > 455.0 || _x_x____xxxx__xx__xxx_x == null)
			{
				return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x_x___xx__x___xxxx_._x___x__x_x___xxx__xx_x(new List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__>());
			}
			// The cache reports through value and period the part of the range it still lacks;
			// value stays null when nothing is missing.
			_x_x____xxxx__xx__xxx_x.________x__xxx_x___xx__x.___xxxx_xx__x__xxx_x_xx(start, end, out DateTime? value, out DateTime? period);
			// While the cache's flag is false, the list read from the settings object's source is
			// loaded into the cache, but only if that read succeeded.
			if (!_x_x____xxxx__xx__xxx_x.________x__xxx_x___xx__x._x__xx_x_xx__xx_xx___)
			{
				WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x_x___xx__x___xxxx_ calendarItemResponse = _xxxxxx_x__xxxxxxxx_xxx_._xxxx_xx_x_xx__xx_x__xx._x____x___x_xxx_xx__x_x(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx);
				if (((WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x_x___xx__x___xxxx_>)calendarItemResponse).Succeeded())
				{
					_x_x____xxxx__xx__xxx_x.________x__xxx_x___xx__x.___xxxxx______xx__xxxxx(calendarItemResponse.CalendarEvents);
				}
			}
			if (value.HasValue)
			{
				// Reads period.Value whenever value is set, so both come back together. The fetch
				// runs 30 days past the missing range; for example, a gap ending on the 1st is
				// fetched through the 31st.
				DateTime value2 = period.Value + TimeSpan.FromDays(30.0);
				WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x_x___xx__x___xxxx_ calendarItemResponse2 = ____x_x___x___xx___x____.___x_x__x__xxx_x______x_(__xx_xx_xxxxx___xx_xxx__, value.Value, value2);
				if (((WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x_x___xx__x___xxxx_>)calendarItemResponse2).Succeeded() && calendarItemResponse2.CalendarEvents != null)
				{
					_x_x____xxxx__xx__xxx_x.________x__xxx_x___xx__x.__xx__xxx__xxxx__xx__xx(calendarItemResponse2.CalendarEvents, value.Value, value2);
				}
			}
			// The result always comes from the cache for the exact start and end, whatever was
			// fetched.
			return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x_x___xx__x___xxxx_._x___x__x_x___xxx__xx_x(_x_x____xxxx__xx__xxx_x.________x__xxx_x___xx__x._xxxx_xxxxx_xx_xx____x(start, end));
		}

		public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x_x___xx__x___xxxx_ _x_xxxxxx__xx_xx___x___x(DateTime now) {
			// 40320 minutes is 28 days, so the window runs from 28 days before now to 28 days
			// after.
			WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x_x___xx__x___xxxx_ calendarItemResponse = ___xx____xxx__x_x__xx___(now - TimeSpan.FromMinutes(40320.0), now + TimeSpan.FromMinutes(40320.0));
			if (!((WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x_x___xx__x___xxxx_>)calendarItemResponse).Succeeded())
			{
				return calendarItemResponse;
			}
			// Keeps events whose reminder is due and which are not snoozed; a failed range query
			// is returned above without filtering.
			calendarItemResponse.CalendarEvents = calendarItemResponse.CalendarEvents.Where((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__ calendarEvent) => _xxx___x__xxx_xxx_xx___(calendarEvent, now) && !___________xxxx_(((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calendarEvent).Id)).ToList();
			return calendarItemResponse;
		}

		/// <summary>
		/// An event counts as snoozed only while its stored time is later than the local
		/// DateTime.Now. Past entries stay in the dictionary but no longer match.
		/// </summary>
		public bool ___________xxxx_(Guid eventId) {
			if (_xxx_xx__xxxx_xxx__xxxxx.ContainsKey(eventId))
			{
				return _xxx_xx__xxxx_xxx__xxxxx[eventId] > DateTime.Now;
			}
			return false;
		}

		public static bool _xxx___x__xxx_xxx_xx___(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__ calendarEvent, DateTime now) {
			// The reminder is due once now, in local time, is past the start minus the reminder
			// minutes. For example, a 10:00 start with 15 minutes is due after 9:45, and events
			// without ReminderMinutes never are. ToLocalTime treats an Unspecified now as UTC.
			if (calendarEvent.ReminderMinutes.HasValue && calendarEvent.LocalStartDateTime - TimeSpan.FromMinutes(calendarEvent.ReminderMinutes.Value) < now.ToLocalTime()) {
				// A dismissed event is never reported, even when due.
				return !calendarEvent.IsDismissed;
			}
			return false;
		}

		/// <summary>
		/// Adds or overwrites the snooze time for the event, so the latest call wins.
		/// </summary>
		public void _xxxxx_x____x_xxxx_x_x__(Guid eventId, DateTime snoozeUntil) {
			if (_xxx_xx__xxxx_xxx__xxxxx.ContainsKey(eventId))
			{
				_xxx_xx__xxxx_xxx__xxxxx[eventId] = snoozeUntil;
			}
			else
			{
				_xxx_xx__xxxx_xxx__xxxxx.Add(eventId, snoozeUntil);
			}
		}

		public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____x______x_xx_xx__x__ __x______x_xx_xx_x_x__xx(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__ calendarEvent) {
			return ____x_x___x___xx___x____.___x_x_xxxxx_xxxx_xx_x_(__xx_xx_xxxxx___xx_xxx__, calendarEvent);
		}
	}
}
