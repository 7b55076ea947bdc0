/*
 * Adds permission checks, calendar event reads and updates, reminder filtering with snoozing, and
 * building a package from one folder's files. Permission checks take one of two kinds: a link,
 * which is looked up and passes only if both of its thought ends pass, or a single thought. Event
 * reads try the local cache first and fall back to the backing service, and a successful fetch is
 * written back into the cache. Range queries ask the cache which interval is missing and fetch
 * only that interval. Snooze times live in one dictionary that the snooze, snooze-check and
 * reminder methods share.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
	public partial class _x__xx_______xx____xx_x
	{
		/// <summary>
		/// Puts the single source id into a one-element list and sends it through the same service
		/// call as the list overload below, so both overloads behave the same.
		/// </summary>
		public WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<List<Guid>> _xx_x_x__xx_x_xx_x__xx(Guid sourceId, Guid targetId, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx___x_xx_xx__x__x_x_x mode)
		{
			return ___x_____xxx__x_x______._x_xxxxx___xx_xxxx_x_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, new List<Guid>() { sourceId }, targetId, mode);
		}

		/// <summary>
		/// Passes the caller's list on as given, so an empty or duplicated list reaches the service
		/// unchanged.
		/// </summary>
		public WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<List<Guid>> ___xxxx_x______xxx_x_(List<Guid> sourceIds, Guid targetId, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx___x_xx_xx__x__x_x_x mode)
		{
			return ___x_____xxx__x_x______._x_xxxxx___xx_xxxx_x_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, sourceIds, targetId, mode);
		}

		public bool __x_xxx___xx_x_xxx_x___x()
		{
			return _xxx___x__x___xxxxxxxx_x._xx_x__x_x_x______x__xx_._x_xxx_xx_x_xxx_x_x___;
		}

		public bool ____x__xx__xx_xxx_xx_()
		{
			// True only when the property equals this one enum member; every other member gives
			// false.
			return _xxx___x__x___xxxxxxxx_x._xx_x__x_x_x______x__xx_.__x___x_x_xx___x__x__x == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx.____x__xxxxx_x__xx_;
		}

		public bool _xxxxxx_x__x_xx_____xx()
		{
			// Runs the thought-kind branch of the general check below for the Id of the referenced
			// member.
			return ___xx________x__xx_xxxxx(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x___x_xx_x_xxxxx_x_xx__.___x_xxxxxxxx_x_x___x_x, _x_x_x_xx_x__xxx__xx__x.Id);
		}

		/// <summary>
		/// Handles two kinds. For a link, the link is loaded by id; a failed lookup is logged with
		/// the id and code 4170 and returns false, and a successful one returns true only if both
		/// ThoughtIdA and ThoughtIdB pass. For a thought, the id is checked directly. Any other
		/// kind throws InvalidOperationException, with the kind's name added to the message.
		/// </summary>
		public bool ___xx________x__xx_xxxxx(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x___x_xx_x_xxxxx_x_xx__ kind, Guid id)
		{
			if (kind == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x___x_xx_x_xxxxx_x_xx__.__xx_xxxx_x_x_x_x__xxx_)
			{
				WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.___xxx__xxx___xx___x_xxx linkResult = _xxx_xxx___x_x___x__x__x(id);
				if (!linkResult._x_x___xxxxx__xxxx___x__())
				{
					_x_xx_xxx_xx___xx_x_xx.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx__xxxx_x_xxx_x_x_("ÕüÊîÖÐ´\u0082\u00A0¡µ\u0097\u0093Ñ\u009Bai`zh\u0003XTLM/(\">B\u0005\u0019\u0019\u0015¥÷£ç", ""), new object[] { id }), 4170);
					return false;
				}
				// && short-circuits, so ThoughtIdB is checked only when ThoughtIdA passes.
				return HasThoughtPermission(linkResult.Link.ThoughtIdA) && HasThoughtPermission(linkResult.Link.ThoughtIdB);
			}
			if (kind == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x___x_xx_x_xxxxx_x_xx__.___x_xxxxxxxx_x_x___x_x)
			{
				return HasThoughtPermission(id);
			}
			// Reached only for kinds that neither branch handles, so adding a new kind needs its
			// own branch here.
			throw new InvalidOperationException(_xx__xxxx_x_xxx_x_x_("", "") + kind.ToString());
		}

		/// <summary>
		/// The result does not depend on thoughtId. It returns the same flag as the parameterless
		/// method above, so for a link both end checks give the same answer.
		/// </summary>
		private bool HasThoughtPermission(Guid thoughtId)
		{
			return _xxx___x__x___xxxxxxxx_x._xx_x__x_x_x______x__xx_._x_xxx_xx_x_xxx_x_x___;
		}

		/// <summary>
		/// Unlike the plain check, shows a message with two translated texts when access is denied
		/// and then returns false. When access is granted, it returns true and shows nothing.
		/// </summary>
		public bool __xx_xxx__x____x_x_xxx_x(Guid thoughtId)
		{
			if (!___xx________x__xx_xxxxx(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x___x_xx_x_xxxxx_x_xx__.___x_xxxxxxxx_x_x___x_x, thoughtId))
			{
				__xx__x___xxx___xxxxx___._xxx_x_xxxxx_x_xxxx_xx__(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xx__xxxx_x_xxx_x_x_("ïÛØ¬¨©û\u009D\u0080\u0089\u0094\u008BsCk{uFN\u001FlV2!1", "(\u0091!ÐE"), 0, false), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xx__xxxx_x_xxx_x_x_("", "Xò\n¸\u008Fv\u001A6"), 0, false));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Gathers every id in the collection that fails the thought check. With quiet set, it only
		/// reports whether none failed. Otherwise, no failures returns true. A partial failure asks
		/// the user to choose between two options. All ids failing shows a message. Both of the
		/// last two cases return false. Example: 5 ids with 2 failing brings up the prompt and
		/// returns false, whatever the answer.
		/// </summary>
		public bool _xx___xxxxxx_x_xx_xx(bool quiet)
		{
			List<Guid> list = new List<Guid>();
			foreach (Guid thoughtId in __x_x_xxx___xx___x_xxxx_.____xxxx__x__xx__xxx____)
			{
				if (!___xx________x__xx_xxxxx(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x___x_xx_x_xxxxx_x_xx__.___x_xxxxxxxx_x_x___x_x, thoughtId))
				{
					list.Add(thoughtId);
				}
			}
			if (!quiet)
			{
				if (list.Count == 0)
				{
					return true;
				}
				// Count is less than the whole collection only when at least one id passed, which
				// separates a partial failure from a total one.
				if (list.Count < __x_x_xxx___xx___x_xxxx_.____xxxx__x__xx__xxx____.Count)
				{
					// The chosen button text is compared with a separate translated string.
					// Whichever button is picked, the method still returns false.
					if (__xx__x___xxx___xxxxx___.____xx_xxx_x___x_xx_xx__(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xx__xxxx_x_xxx_x_x_("?ëèüøù\u008BíÐÙ¤»¼\u0092¸\u008A\u0082\u0097\u009D/\\fbqA", ""), 0, false), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xx__xxxx_x_xxx_x_x_("", "%¿~w³ÓzBè` ã§\u0091\u000B"), 0, false), new string[] { WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xx__xxxx_x_xxx_x_x_("bRZAS-d\u001E\u0013", ">D0mÞKyk"), 0, false), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xx__xxxx_x_xxx_x_x_("GygnNF\u0001u\\*(75", ""), 0, false) }) == WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xx__xxxx_x_xxx_x_x_("", "Ï\u00ADçaBsÑ"), 0, false))
					{
						// Receives only the failing ids collected above, not the whole collection.
						__x_x_xxx___xx___x_xxxx_._xxx_xxx_xx___x__xxx__xx(list, true, true);
					}
					return false;
				}
				__xx__x___xxx___xxxxx___._xxx_x_xxxxx_x_xxxx_xx__(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xx__xxxx_x_xxx_x_x_("", "×I`ÕoU§"), 0, false), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xx__xxxx_x_xxx_x_x_("Ìæ÷ñËÌ\u009Cø£¤«¦¯§\u008F\u009F\u0091ec TpOyTTZ%91?6\u0001\u001F\u0002\u0019íøà", ""), 0, false));
				return false;
			}
			if (list.Count == 0)
			{
				return true;
			}
			return false;
		}

		public WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x_xxx___xx_x_xx_____x_ __x_xxx_x_xx___x____x__(Guid eventId)
		{
			// The cache is checked first; a cache hit is wrapped into a result without calling the
			// service.
			WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx calendarEvent = null;
			calendarEvent = _x_x_xx_x_xx____________.__x_xx___xxxxxxxx_xxx.___xx_xxxxx_xx_xxxxxx_(eventId);
			if (calendarEvent != null)
			{
				return WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x_xxx___xx_x_xx_____x_._x__x___x___x__xx_xx_(calendarEvent);
			}
			// On a cache miss, the event is fetched from the service. The result is returned even
			// when the fetch failed.
			WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x_xxx___xx_x_xx_____x_ result = ___x_____xxx__x_x______._x_x_xxx__x_x__xx__x_x(_x_xx______xx_x_x_xxxx_, eventId);
			// Only a successful, non-null event is written to the cache, so failed lookups are not
			// cached and are retried on the next call.
			if (result._x_x___xxxxx__xxxx___x__() && result.CalendarEvent != null)
			{
				_x_x_xx_x_xx____________.__x_xx___xxxxxxxx_xxx.___x____xxx_x_____xx_(result.CalendarEvent);
			}
			return result;
		}

		/// <summary>
		/// Reads RecurringEventId.Value, so an occurrence without a recurring parent throws
		/// InvalidOperationException. If the parent lookup fails, the returned event can be null.
		/// </summary>
		public WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx _xxxxx_xx_xx_______xx__x(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx occurrence)
		{
			return __x_xxx_x_xx___x____x__(occurrence.RecurringEventId.Value).CalendarEvent;
		}

		public WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xx__xx_x__x__xx_xx_x __x_____xx_xx_x__xx___xx(Guid thoughtId)
		{
			return ___x_____xxx__x_x______.___x__x___xxxx___x_xx_x_(_x_xx______xx_x_x_xxxx_, thoughtId);
		}

		public WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<List<Guid>> __xxxx___x__xx_x_x__xx_(Guid eventId)
		{
			return ___x_____xxx__x_x______._x__xx__xxxxx__x_x__xxx(_x_xx______xx_x_x_xxxx_, eventId);
		}

		public WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xx__xx_x__x__xx_xx_x _xx_x_xxxxxxx___xxxx_()
		{
			return ___x_____xxx__x_x______.___x_xx_x__x_xx_xxxxx___(_x_xx______xx_x_x_xxxx_);
		}

		/// <summary>
		/// &amp;&amp; binds tighter than ||, so an empty result comes back when the range is over
		/// 455 days without the override, or whenever the cache holder is null, even with
		/// ignoreRangeLimit set.
		/// </summary>
		public WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xx__xx_x__x__xx_xx_x _x___xxxxx_xxx_x_____x(DateTime start, DateTime end, bool ignoreRangeLimit = false)
		{
			TimeSpan range = end - start;
			if (!ignoreRangeLimit && range.TotalDays > 455d || _x_x_xx_x_xx____________ == null)
			{
				return WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xx__xx_x__x__xx_xx_x._____xxxx_xxxx_x_xx(new List<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>());
			}
			DateTime? missingStart, missingEnd;
			// The cache reports the part of start..end it does not hold. No start value means the
			// whole range is already covered.
			_x_x_xx_x_xx____________.__x_xx___xxxxxxxx_xxx._xxx__x_x____x__x_xxx_(start, end, out missingStart, out missingEnd);
			// Recurring events are loaded into the cache only while this cache flag is false. A
			// failed load leaves the flag unchanged, so the load is tried again on the next query.
			if (!_x_x_xx_x_xx____________.__x_xx___xxxxxxxx_xxx._xxxx__xxx_x__xxx___x_x_)
			{
				WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xx__xx_x__x__xx_xx_x recurringResult = _xxx___x__x___xxxxxxxx_x._x__x_x_x__xx_x__x___x_x.___x_xx_x__x_xx_xxxxx___(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_);
				if (recurringResult._x_x___xxxxx__xxxx___x__())
				{
					_x_x_xx_x_xx____________.__x_xx___xxxxxxxx_xxx.___xxx__x_x______x_xxx_x(recurringResult.CalendarEvents);
				}
			}
			if (missingStart.HasValue)
			{
				// The fetch runs 30 days past the missing end to cut down on later fetches.
				// Example: a gap from day 0 to day 10 fetches and stores day 0 to day 40.
				// missingEnd is assumed to have a value whenever missingStart does.
				DateTime fetchEnd = missingEnd.Value + TimeSpan.FromDays(30d);
				WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xx__xx_x__x__xx_xx_x rangeResult = ___x_____xxx__x_x______._x_x______x____x_x__x_(_x_xx______xx_x_x_xxxx_, missingStart.Value, fetchEnd);
				if (rangeResult._x_x___xxxxx__xxxx___x__() && rangeResult.CalendarEvents != null)
				{
					_x_x_xx_x_xx____________.__x_xx___xxxxxxxx_xxx.__xx__xx___x_xx_x_xxx(rangeResult.CalendarEvents, missingStart.Value, fetchEnd);
				}
			}
			// The answer always comes from the cache, so events fetched above appear only after
			// they have been stored.
			return WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xx__xx_x__x__xx_xx_x._____xxxx_xxxx_x_xx(_x_x_xx_x_xx____________.__x_xx___xxxxxxxx_xxx._x_x_xxxxxxx__x_xx_x_x__(start, end));
		}

		public WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xx__xx_x__x__xx_xx_x ___x_x__xxx____xxxxx__x(DateTime now)
		{
			// 40320 minutes is 28 days, so the window runs from 28 days before now to 28 days
			// after it, 56 days in total. That is under the 455-day limit, so the range check
			// passes.
			WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xx__xx_x__x__xx_xx_x result = _x___xxxxx_xxx_x_____x(now - TimeSpan.FromMinutes(40320d), now + TimeSpan.FromMinutes(40320d), false);
			if (!result._x_x___xxxxx__xxxx___x__())
			{
				return result;
			}
			// Keeps only events whose reminder is due and that are not snoozed. A failed range
			// query is returned as it is, without filtering.
			result.CalendarEvents = result.CalendarEvents.Where(calendarEvent => __xx__xx_xxx_x__x__xx_x_(calendarEvent, now) && !____xx__x_xxxx___x_xx_x_(calendarEvent.Id)).ToList();
			return result;
		}

		public bool ____xx__x_xxxx___x_xx_x_(Guid eventId)
		{
			// An event counts as snoozed only while its stored time is later than the local clock.
			// Expired entries stay in the dictionary but no longer have any effect.
			return _xxxxx_xxx__xx_x__xx_x__.ContainsKey(eventId) && _xxxxx_xxx__xx_x__xx_x__[eventId] > DateTime.Now;
		}

		/// <summary>
		/// An event is due once its start minus ReminderMinutes is earlier than now, converted to
		/// local time, and it is not dismissed. Example: a start of 10:00 with 15 minutes is due
		/// after 9:45, but not at exactly 9:45, because the comparison is strict. No
		/// ReminderMinutes value means it is never due.
		/// </summary>
		public bool __xx__xx_xxx_x__x__xx_x_(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx calendarEvent, DateTime now)
		{
			if (calendarEvent.ReminderMinutes.HasValue)
			{
				if (calendarEvent.LocalStartDateTime - TimeSpan.FromMinutes(calendarEvent.ReminderMinutes.Value) < now.ToLocalTime())
				{
					return !calendarEvent.IsDismissed;
				}
			}
			return false;
		}

		/// <summary>
		/// Adds or overwrites the snooze time, so the last call for an event wins. Nothing ever
		/// removes an entry.
		/// </summary>
		public void ________xxxx_xx____xxxxx(Guid eventId, DateTime snoozeUntil)
		{
			if (_xxxxx_xxx__xx_x__xx_x__.ContainsKey(eventId))
			{
				_xxxxx_xxx__xx_x__xx_x__[eventId] = snoozeUntil;
				return;
			}
			_xxxxx_xxx__xx_x__xx_x__.Add(eventId, snoozeUntil);
		}

		public WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x_xxx___xx_x_xx_____x_ __xx_xx__x___xxx_x_xx_x(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx calendarEvent)
		{
			return ___x_____xxx__x_x______.____xx_xxx_x_xxxxxxx_x__(_x_xx______xx_x_x_xxxx_, calendarEvent);
		}

		public WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x __xx___x___x__x___xxx(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx calendarEvent, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx_x____x___xx_xxx___ change, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx___x_xxxxxx_x__xxx__ scope)
		{
			// A virtual occurrence has no stored record of its own. The change is therefore
			// addressed to its recurring parent, with the occurrence's local start telling the
			// service which instance is meant.
			if (calendarEvent.IsVirtual)
			{
				return ___x_____xxx__x_x______._xx_xx______xx_xxx___xx(_x_xx______xx_x_x_xxxx_, calendarEvent.RecurringEventId.Value, calendarEvent.LocalStartDateTime, change, scope);
			}
			// A stored event is addressed by its own id, with no occurrence start.
			return ___x_____xxx__x_x______._xx_xx______xx_xxx___xx(_x_xx______xx_x_x_xxxx_, calendarEvent.Id, null, change, scope);
		}

		public WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<int> __xxx___xxx__xx_xx___x_x(List<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx> calendarEvents, Action<int> progress)
		{
			return ___x_____xxx__x_x______._xxxxx__x___xx___x____x(_x_xx______xx_x_x_xxxx_, calendarEvents, progress);
		}

		/// <summary>
		/// Removals are applied to the cache first. Each updated id is then fetched again; a failed
		/// or null fetch is skipped, leaving that id's cache entry untouched. The final call runs
		/// once, after all ids are processed.
		/// </summary>
		public void ____xx_x_xx_____________(HashSet<Guid> updatedEventIds, HashSet<Guid> removedEventIds)
		{
			_x_x_xx_x_xx____________.__x_xx___xxxxxxxx_xxx._x___xxx_xx_x_x_x_xxxx(removedEventIds);
			foreach (Guid eventId in updatedEventIds)
			{
				WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x_xxx___xx_x_xx_____x_ result = ___x_____xxx__x_x______._x_x_xxx__x_x__xx__x_x(_x_xx______xx_x_x_xxxx_, eventId);
				if (result._x_x___xxxxx__xxxx___x__() && result.CalendarEvent != null)
				{
					_x_x_xx_x_xx____________.__x_xx___xxxxxxxx_xxx._x_x____xx__x___x_x_x_xx(result.CalendarEvent);
				}
			}
			__x_xx__x__x_xxxx__.__x__x_x____x_x__x___xx_();
		}

		public WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___.__x_x__x___x__xxxx_x _x___xx___xxx____x_xx___(Guid brainId, Guid thoughtId)
		{
			// Builds the package from three files in the folder for brainId. The thoughtId is
			// stored both as a Guid and as its string form.
			WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___.__x_x__x___x__xxxx_x package = new WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___.__x_x__x___x__xxxx_x();
			string brainFolder = __x__xxxxx_xxxxxx__x_x_._xxx_xxx__xx___x_x_x_(brainId);
			string thoughtsPath = System.IO.Path.Combine(brainFolder, WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_.____xxx__xx_xx_x_xxx_x_x.___xxx_____xxx___x_x_xxx);
			string entriesPath = System.IO.Path.Combine(brainFolder, WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_.____xxx__xx_xx_x_xxx_x_x._xx_xx_x_x___x_xx_xxxxx);
			string recordsPath = System.IO.Path.Combine(brainFolder, WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_.____xxx__xx_xx_x_xxx_x_x.__xx__xxxx_xx_x_xxxx_);
			package.__x_xxx__x_xxxxxxxxxxxx = new WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_(_xxx___x__x___xxxxxxxx_x._xxxx___x__x___xx_x, ____x_x___x_x____xx__x_x._x___x__x_xx__xxx____x_x(_xxx___x__x___xxxxxxxx_x._xxxx___x__x___xx_x), thoughtId, thoughtId.ToString(), WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx.____x__xxxxx_x__xx_, true);
			package._x_x_xx_x____xx_xx__xxx_.Add(new HashSet<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_>(WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_._x_xxxx_____x_xxx_x__x_x.___xx_x____xx_x____x__x_<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_>(thoughtsPath)));
			foreach (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx entry in WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_._x_xxxx_____x_xxx_x__x_x.___xx_x____xx_x____x__x_<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx>(entriesPath))
			{
				package.___xxxxx_________x_____x.Add(entry);
			}
			foreach (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___ record in WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_._x_xxxx_____x_xxx_x__x_x.___xx_x____xx_x____x__x_<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___>(recordsPath))
			{
				package._____x_xxx_xx_xx_xxxx_.Add(record);
			}
			// Runs after all three files are read, with a property of the header built above and
			// the same folder.
			_xxxx_x____x_xxxx___xxxx.__xx_xx__xx___xx____xx_x(package.__x_xxx__x_xxxxxxxxxxxx.___xxx_xx__x__xx_x___x__, brainFolder);
			return package;
		}

		public WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_xx____x________x _xxx__x_____x_x_xxxxx_x_(Guid id)
		{
			// Returns Item without checking whether the lookup succeeded, so a failed call
			// surfaces as whatever Item holds.
			return ___x_____xxx__x_x______._xx_xxx____xx__________x(_x_xx______xx_x_x_xxxx_, id).Item;
		}

		public WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_xx____x________x ___xx__xx_xxxx___x_x_x__(Guid firstId, Guid secondId)
		{
			// Looks the item up by two ids. As above, Item is returned without checking success.
			return ___x_____xxx__x_x______.__x_x_xxx__x_xx_x_____(_x_xx______xx_x_x_xxxx_, firstId, secondId).Item;
		}

		public void ________xxx_____xxx_x(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_xx____x________x item)
		{
			// Passes the item straight to the service and discards the result, so the caller
			// cannot tell whether the save succeeded.
			___x_____xxx__x_x______._____xxx_x__x___xx_x_x(_x_xx______xx_x_x_xxxx_, item);
		}
	}
}
