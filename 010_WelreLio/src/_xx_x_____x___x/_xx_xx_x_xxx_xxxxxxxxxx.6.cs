/*
 * Adds operations that validate and query items through shared services. Item checks run through
 * _xxxx_x_xxxxxx___x___x_, where a link passes only if both of its thought endpoints pass; the
 * selection and single-thought checks build on it and report problems to the user. Calendar
 * lookups read an in-memory event cache on __x____x__xxx__xx_x__x_ first and fetch through
 * _x_x___xxxx_xxxx_xx___ only what the cache lacks, writing results back. Reminder filtering
 * combines the range query with an in-memory map of event ids to snooze-until times. The export
 * method assembles a package from three files in the folder for a given brain id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio._xx_x_____x___x
{
	public partial class _xx_xx_x_xxx_xxxxxxxxxx
	{
		/// <summary>
		/// Wraps the single id in a one-element list so it follows the same path as the list
		/// overload below.
		/// </summary>
		public
		_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<List<Guid>>
			_x__x____xx__xxx__x_xx_(Guid itemId, Guid targetId,
			_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__ mode)
			=> _x_x___xxxx_xxxx_xx___._xxxxxxxx__xxxxxxxx___x(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x,

				new List<Guid>
				{
					itemId
				}, targetId, mode);

		public
		_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<List<Guid>>
			_xxx_x_xxxx__xx_xx__x(List<Guid> itemIds, Guid targetId,
			_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__ mode) =>
			_x_x___xxxx_xxxx_xx___._xxxxxxxx__xxxxxxxx___x(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x,
				itemIds, targetId, mode);

		public bool _x___x___x___xx_x______() => _xx_x_xx___xx____xxxxx._xxxx__x__x_x_x_______x_._xx___x______xxx_x_xx__x;

		public bool _xxxx__x_x_x______x_x__() =>
			_xx_x_xx___xx____xxxxx._xxxx__x__x_x_x_______x_._x_______x_x_x__x__x_ ==
			_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_.Server;

		public bool _xx_xx_x__xx__x_xxxxx__x() => _xxxx_x_xxxxxx___x___x_(
			_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Thought,
			_xxxx_xx____x_xxx_xx.Id);

		/// <summary>
		/// For a link, the link is loaded first; if loading fails, a message built from the item id
		/// with code 4170 is passed to the reporting call and the result is false. Otherwise both
		/// ThoughtIdA and ThoughtIdB must pass _xxx___x_xxx__xx__xx__x, and the &amp;&amp; skips
		/// the second check when the first fails. A thought is checked directly. Any other kind
		/// throws InvalidOperationException whose message ends with the kind value.
		/// </summary>
		public bool _xxxx_x_xxxxxx___x___x_(
			_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_ itemKind,
			Guid itemId)
		{
			if (itemKind == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_
				.Link)
			{
				var linkResult = _x_x_x_xx_xx_xx_xx__(itemId);

				if (!linkResult.IsSuccess())
				{
					__x__x_______x_x_xx_x___.__xx_xx_xx_x__xxxx__x(
						_____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
							___xxx_xxx____xxxxx____("¯\u0092\u0094Gmyc[KXZN8h,73\n\u0004\u0006YòâúçõÆÜÔ\u0098Ó¯£¿û\u0099Ù\u008D",
								"ß»\u0090À\u009Díb$"),
							new object[]
							{
								itemId
							}), 4170);

					return false;
				}

				return _xxx___x_xxx__xx__xx__x(linkResult.Link.ThoughtIdA)
				       && _xxx___x_xxx__xx__xx__x(linkResult.Link.ThoughtIdB);
			}

			if (itemKind == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_
				.Thought)
			{
				return _xxx___x_xxx__xx__xx__x(itemId);
			}

			throw new InvalidOperationException(
				___xxx_xxx____xxxxx____("p[/& \"}\0\u000E\u0006\u001Còêçûù\u0083ÏÕÑË§¯½·\u008B\u009D\u0089×\u0091`-quV@DN\u001E15#?[H",
					"") + itemKind);
		}

		private bool _xxx___x_xxx__xx__xx__x(Guid thoughtId)
			=> _xx_x_xx___xx____xxxxx._xxxx__x__x_x_x_______x_._xx___x______xxx_x_xx__x;

		/// <summary>
		/// Returns the result of _xxxx_x_xxxxxx___x___x_ for the thought, and on false also shows a
		/// message box made of two localized texts before returning.
		/// </summary>
		public bool ___x_xx_xx__x_________xx(Guid thoughtId)
		{
			if (!_xxxx_x_xxxxxx___x___x_(
				_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Thought,
				thoughtId))
			{
				___xx___x____x___xx__x__.ShowMessage(
					_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
						___xxx_xxx____xxxxx____("&\0\u0011\u001B\u0011â¢ÒùÂÍÜÅù¡¥»¼\u0084Éº\u009C\u0088hn", ""),
						0, false),
					_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
						___xxx_xxx____xxxxx____("0\u0012ãåÿð°äÏÐß²»\u008B³³\u008D\u008E\u0096×B}}dxJ_fQ/2)=(",
							"Ù\u00A0ñ\u0008Ç"),
						0, false));

				return false;
			}

			return true;
		}

		/// <summary>
		/// Collects every selected id that fails the thought check. With quiet set, the result is
		/// simply whether none failed. Otherwise: none failed gives true; some but not all failed
		/// asks the user with two choices and, if the answer matches the expected localized text,
		/// selects just the failing ids, then returns false either way; all failed shows a message
		/// and returns false. For example, 5 selected with 2 failing asks, and 5 of 5 failing shows
		/// the message. An empty selection gives true in both modes.
		/// </summary>
		public bool _xx__x__xxx__xx__xxxxxx_(bool quiet)
		{
			var blockedIds = new List<Guid>();

			foreach (var id in Selection._x____xxxxxx_xxxx_x_xxx)
				if (!_xxxx_x_xxxxxx___x___x_(
					_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Thought, id))
				{
					blockedIds.Add(id);
				}

			if (!quiet)
			{
				if (blockedIds.Count == 0) return true;

				if (blockedIds.Count < Selection._x____xxxxxx_xxxx_x_xxx.Count)
				{
					if (___xx___x____x___xx__x__.Ask(
						_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
							___xxx_xxx____xxxxx____("j\\]/%6v\u001E\u0005\u000E\u0011\u0008ñÍõù÷ÀÈ\u009Dî¨¼£³",
								"\u000E\u0002ß>z\u000CáuÇ\u0016,àé6"), 0, false),
						_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
							___xxx_xxx____xxxxx____("\u00151>\n\u0002\u0013UÃêóòíÖèÖÔ¨\u00AD«ø\u008E\u008B\u0086\u0097ªddjuiAOfQ/2)=(\u0010",
								"í\u0094«#ÔbXx"), 0, false),
						new string[]
						{
							_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
								___xxx_xxx____xxxxx____("YW]DXPk\u0003\u0018", "¬N§xÒ\u0005\u0085î«ÕÚ²"), 0, false),
							_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
								___xxx_xxx____xxxxx____("", ""), 0, false)
						}) ==
						_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
							___xxx_xxx____xxxxx____("", "1ïÛ\u0093ïC{9dùý"), 0, false))
						Selection.Select(blockedIds, true, true);

					return false;
				}

				___xx___x____x___xx__x__.ShowMessage(
					_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
						___xxx_xxx____xxxxx____("", ""), 0, false),
					_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
						___xxx_xxx____xxxxx____("", "Ë>Ò\u000FïªNk\u008AY\\9"), 0, false));

				return false;
			}

			if (blockedIds.Count == 0) return true;

			return false;
		}

		/// <summary>
		/// Checks the cache first and wraps a cached event in a result without a fetch. On a miss
		/// it fetches the event and caches it only when the fetch succeeded and returned a non-null
		/// event; a failed result is returned to the caller unchanged.
		/// </summary>
		public
		_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x_x_xx__x____xxx__xxxx_ __x__xx__xxxxx_xx___x___(
			Guid eventId)
		{
			_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x cachedEvent = null;

			cachedEvent = __x____x__xxx__xx_x__x_.___xx_xxx__xxx_xx_x_xx_x.__xxx_xx____xx_xxx__xx_(
				eventId);

			if (!(cachedEvent is null))
				return
					_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x_x_xx__x____xxx__xxxx_._xxx__xxx__xxxx_x__xx_xx(
						cachedEvent);

			var result = _x_x___xxxx_xxxx_xx___.___x__xxx_xx______xx_xx(___x__x_xxxx__x__xxx__x_,
				eventId);

			if (result.IsSuccess() && !(result.CalendarEvent is null))
				__x____x__xxx__xx_x__x_.___xx_xxx__xxx_xx_x_xx_x.__xx____xx_xx_x____x_x_x(result.CalendarEvent);

			return result;
		}

		/// <summary>
		/// Loads the recurring parent of the given occurrence through the cached lookup above.
		/// RecurringEventId.Value throws InvalidOperationException when the event has no recurring
		/// id, so callers must pass only occurrences of a series.
		/// </summary>
		public _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x
			__xx_xx_xxxxxx__xx__x_x_(_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x
				calendarEvent) =>
			__x__xx__xxxxx_xx___x___(calendarEvent.RecurringEventId.Value).CalendarEvent;

		public
		_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.________x_xx_x__x__xxx_x
			__xx__x__x_xxx__x_x___x(Guid eventId) => _x_x___xxxx_xxxx_xx___._x_x_xxx___xxxxxxx_x_x_x(
			___x__x_xxxx__x__xxx__x_, eventId);

		public
		_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<List<Guid>>
			_x__xx___xxxxxx__x__xxxx(Guid eventId) => _x_x___xxxx_xxxx_xx___._xx_x_______xx_xx_x_____(
			___x__x_xxxx__x__xxx__x_, eventId);

		public
		_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.________x_xx_x__x__xxx_x __x___x__xx____xx_____x() =>
			_x_x___xxxx_xxxx_xx___.__x_x_x_x___x___x__x__x_(___x__x_xxxx__x__xxx__x_);

		/// <summary>
		/// Returns a successful empty list when the span exceeds 455 days (unless ignoreRangeLimit
		/// is set) or when the cache owner is null; a 456-day span is refused and a 455-day one
		/// goes through. Otherwise the cache reports which part of the range it lacks, and the
		/// events returned always come from the cache after any fetches.
		/// </summary>
		public
		_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.________x_xx_x__x__xxx_x _x___x__x_xx__xx___x__(
			DateTime start, DateTime end,
			bool ignoreRangeLimit = false)
		{
			var span = end - start;

			if ((!ignoreRangeLimit && span.TotalDays > 455) ||
			    __x____x__xxx__xx_x__x_ == null)
				return
					_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.________x_xx_x__x__xxx_x._x_x___x_xx_x__x_x_x___x(
						new List<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x>());

			DateTime? missingStart, missingEnd;

			__x____x__xxx__xx_x__x_.___xx_xxx__xxx_xx_x_xx_x._xx_x_x_xx_x____x_x___(start,
				end, out missingStart, out missingEnd);

			// When the cache flag is false, all events are fetched and loaded into the cache, but
			// only if that fetch succeeded.
			if (!__x____x__xxx__xx_x__x_.___xx_xxx__xxx_xx_x_xx_x._xxxxxx_x_xxx_x___xx_xx)
			{
				var allResult = _xx_x_xx___xx____xxxxx._x_xx__x__xxx_x_x__x.__x_x_x_x___x___x__x__x_(
					_xx_x_xx___xx____xxxxx.____xxx______x_xx______x);

				if (allResult.IsSuccess())
					__x____x__xxx__xx_x__x_.___xx_xxx__xxx_xx_x_xx_x._____xx_xx_xxxx___x_____(allResult.CalendarEvents);
			}

			// Only missingStart is tested, so missingEnd must have a value whenever missingStart
			// does. The fetch runs 30 days past the missing end, so a gap ending on day 10 loads
			// through day 40, and the cache is told that whole widened range.
			if (missingStart.HasValue)
			{
				var fetchEnd = missingEnd.Value + TimeSpan.FromDays(30);

				var rangeResult = _x_x___xxxx_xxxx_xx___._xx_x__x_xx_x___xxx_xxxx(___x__x_xxxx__x__xxx__x_, missingStart.Value,
					fetchEnd);

				if (rangeResult.IsSuccess() && rangeResult.CalendarEvents != null)
					__x____x__xxx__xx_x__x_.___xx_xxx__xxx_xx_x_xx_x.___x_xx__x__x_xxx_xxxx_(rangeResult.CalendarEvents,
						missingStart.Value, fetchEnd);
			}

			return
				_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.________x_xx_x__x__xxx_x._x_x___x_xx_x__x_x_x___x(
					__x____x__xxx__xx_x__x_.___xx_xxx__xxx_xx_x_xx_x._x__xx_xx_xx___x_x_(start,
						end));
		}

		/// <summary>
		/// Queries 40320 minutes (28 days) on each side of now, a 56-day span well inside the
		/// 455-day limit. A failed result passes through unfiltered; on success only events whose
		/// reminder is due and that are not currently snoozed are kept.
		/// </summary>
		public
		_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.________x_xx_x__x__xxx_x __xxxx___x___x__x__x_x_(
			DateTime now)
		{
			var result = _x___x__x_xx__xx___x__(now - TimeSpan.FromMinutes(40320d),
				now + TimeSpan.FromMinutes(40320d));

			if (!result.IsSuccess()) return result;

			result.CalendarEvents = result.CalendarEvents.Where(calendarEvent =>
					__xxxx_x_xxx_xx_xx_xxxxx(calendarEvent, now)
					&& !__xxxxx____xxx_x__xx_x_(calendarEvent.Id))
				.ToList();

			return result;
		}

		/// <summary>
		/// An event counts as snoozed only while its stored time is later than DateTime.Now; once
		/// that time passes the entry stays in the map but no longer suppresses the event.
		/// </summary>
		public bool __xxxxx____xxx_x__xx_x_(Guid eventId)
			=> _xxx__xxx_xx___xx_xxx__.ContainsKey(eventId) &&
			   _xxx__xxx_xx___xx_xxx__[eventId] > DateTime.Now;

		/// <summary>
		/// A reminder is due when the event has ReminderMinutes, its local start minus that many
		/// minutes is earlier than now, and it is not dismissed. For a 10:00 start with 15 reminder
		/// minutes, it becomes due after 9:45. now.ToLocalTime() leaves a Local time unchanged but
		/// treats an Unspecified one as UTC and converts it.
		/// </summary>
		public bool __xxxx_x_xxx_xx_xx_xxxxx(
			_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x calendarEvent,
			DateTime now) => calendarEvent.ReminderMinutes.HasValue && calendarEvent.LocalStartDateTime -
		                                    TimeSpan.FromMinutes(calendarEvent.ReminderMinutes.Value) <
		                                    now.ToLocalTime() &&
		                                    !calendarEvent.IsDismissed;

		/// <summary>
		/// Adds or overwrites the snooze-until time for the event, so a later call replaces an
		/// earlier one.
		/// </summary>
		public void ____x_x__x_xx_x__x_xx__x(Guid eventId, DateTime until)
		{
			if (_xxx__xxx_xx___xx_xxx__.ContainsKey(eventId))
				_xxx__xxx_xx___xx_xxx__[eventId] = until;
			else
				_xxx__xxx_xx___xx_xxx__.Add(eventId, until);
		}

		public
		_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x_x_xx__x____xxx__xxxx_
			_x__xxxxx_x_xx_x__xx____(_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x
				calendarEvent) => _x_x___xxxx_xxxx_xx___.___x_x_xx___x_x_xxxx_x(___x__x_xxxx__x__xxx__x_,
			calendarEvent);

		/// <summary>
		/// A virtual event is changed through its recurring parent id, with its LocalStartDateTime
		/// telling which occurrence is meant; a stored event is changed by its own id with no start
		/// time. A virtual event without RecurringEventId throws on .Value.
		/// </summary>
		public
		_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx ___xx_xx_xxx___x____x_x(
			_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x calendarEvent,
			_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_xxx_xxx_xxx___xxx__ changeScope,
			_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x_x__xxxxxxxxx_xx_x changeKind)
		{
			if (calendarEvent.IsVirtual)
				return _x_x___xxxx_xxxx_xx___.__xx_x_x__x__x__x_x___x(___x__x_xxxx__x__xxx__x_,
					calendarEvent.RecurringEventId.Value, calendarEvent.LocalStartDateTime,
					changeScope, changeKind);

			return _x_x___xxxx_xxxx_xx___.__xx_x_x__x__x__x_x___x(___x__x_xxxx__x__xxx__x_,
				calendarEvent.Id,
				null, changeScope, changeKind);
		}

		public
		_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int> _x__x__xx__xxx____xx_x_x(
			List<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x> calendarEvents,
			Action<int> progress) => _x_x___xxxx_xxxx_xx___._x__x___xx___x__xx_xx___(
			___x__x_xxxx__x__xxx__x_, calendarEvents, progress);

		/// <summary>
		/// Deleted ids are removed from the cache before the changed ids are fetched again. A
		/// changed id whose fetch fails or returns no event is skipped without updating the cache.
		/// The final call runs after all cache updates are done.
		/// </summary>
		public void __xx____x____xx_x___xxxx(HashSet<Guid> changedIds,
			HashSet<Guid> deletedIds)
		{
			__x____x__xxx__xx_x__x_.___xx_xxx__xxx_xx_x_xx_x._x_x___xx__xx_xx_x___x_(deletedIds);

			foreach (var id in changedIds)
			{
				var result = _x_x___xxxx_xxxx_xx___.___x__xxx_xx______xx_xx(___x__x_xxxx__x__xxx__x_, id);

				if (result.IsSuccess() && !(result.CalendarEvent is null))
					__x____x__xxx__xx_x__x_.___xx_xxx__xxx_xx_x_xx_x.__xxx_x__xx_____x(result.CalendarEvent);
			}

			_xx__x____x_x__________._x_____xx_x__xx__x____();
		}

		/// <summary>
		/// The three file names are joined to the folder for the brain id. The package header is
		/// built from the current user id, a value derived from that id, and the export id both as
		/// a Guid and as a string. The first file is read into a set that becomes one element of
		/// the package's list, while the entries of the second and third files are appended one at
		/// a time.
		/// </summary>
		public
		_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x
			__xx__xxx__xxx___x_(Guid brainId, Guid exportId)
		{
			var package =
				new
					_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x();

			var folder = _xx_xxx_xxxx__xx_xx__x.___xxxxxx_x_x___x_xxxxx(brainId);

			var firstFilePath = Path.Combine(folder, _____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_.____xx_xxx____x__xxxxx__._x_x_x_x_x_x____xxxx);

			var secondFilePath = Path.Combine(folder, _____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_.____xx_xxx____x__xxxxx__._xxx__xxx__xx_________x_);

			var thirdFilePath = Path.Combine(folder, _____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_.____xx_xxx____x__xxxxx__.__x____x__xxxx___x_xxxx_);

			package.__x____xx____xxxxx_x___x =
				new
					_____x__x__x__xxx_______.__x___x_x__x_x_xx_x_x_(
						_xx_x_xx___xx____xxxxx.UserId, __xx_x__xx__x_xx__xx____.__xx_x_xx___xxx_x__xxxx(
							_xx_x_xx___xx____xxxxx.UserId), exportId,
						exportId.ToString(),
						_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_.Server, true);

			package.___xxx__x__x___xx_x__xxx.Add(new HashSet<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(
				_____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._x_x__xx_xx_xxxxxxx_x_xx.__xx____xx_x_x___x_xx_x<
					_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(firstFilePath)));

			foreach (_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink entry in
				_____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._x_x__xx_xx_xxxxxxx_x_xx.__xx____xx_x_x___x_xx_x<
					_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink>(secondFilePath))
				package.___x_xxxxxxx___x_x_xx.Add(entry);

			foreach (_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ extra in
				_____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._x_x__xx_xx_xxxxxxx_x_xx.__xx____xx_x_x___x_xx_x<
					_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>(thirdFilePath))
				package.__xx_x___xxx_xxx______.Add(extra);

			// Runs only after the header and all three files are in place, passing the header's
			// value and the same folder.
			_xxxxxx____x___xxxx_x._x____xx________x(package.__x____xx____xxxxx_x___x.__xx_xxx__xx_xxx__xxx_, folder);

			return package;
		}

		/// <summary>
		/// Returns only the Item of the fetch result and drops the result's status.
		/// </summary>
		public
		_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x
			_xxxx__xx_____x___x__x_(Guid itemId) => _x_x___xxxx_xxxx_xx___._xxxx_x_x_x__x_x__x____(
			___x__x_xxxx__x__xxx__x_, itemId).Item;

		public
		_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x
			__x___xx__xxx_x_x__xx__(Guid ownerId, Guid itemId) =>
			_x_x___xxxx_xxxx_xx___._x__x____x___xx___xxxx_x(___x__x_xxxx__x__xxx__x_, ownerId,
				itemId).Item;

		public void ____x__xx_xx_xx_xx__xxx_(
			_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___xx_xxxxxxxxxx___x item)
			=> _x_x___xxxx_xxxx_xx___._xx_xxx___xx__x_xxxxxxxx(___x__x_xxxx__x__xxx__x_, item);
	}
}
