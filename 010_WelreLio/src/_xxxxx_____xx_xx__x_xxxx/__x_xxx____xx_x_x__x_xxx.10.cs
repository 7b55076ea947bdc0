/*
 * Groups the partial class's permission-style checks and its calendar access. Each boolean check
 * goes through __x_____xx__x____x___, which checks a link by checking both of its thought ends and
 * checks a thought directly; the single-id and batch variants add a user message or a prompt on
 * failure. Calendar reads look in the store held by
 * __x__x___xxxxxxx____xxxx._x_x_x___x____x__xxx_xx_ first, then fall back to
 * ____xx_xxxx_x_x_x_____xx calls whose results are written back into that store. Reminder
 * filtering combines the range query with the snooze dictionary _xxxxxxx_x_xxx__x_x_x_x_, and most
 * remaining methods only forward __x_x_xxxx_xxx_xx__x_xx to ____xx_xxxx_x_x_x_____xx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_;
using WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_;
using WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
	public partial class __x_xxx____xx_x_x__x_xxx
	{
		public bool ____x_x_xx_x_x____xxxx_x()
		{
			// Runs the general check for the thought whose Id is held in _xxx_____xx___x_xxx_xx__.
			return __x_____xx__x____x___(_x_x_x_xxx____x__x_x__x_.Thought, _xxx_____xx___x_xxx_xx__.Id);
		}

		/// <summary>
		/// Only Link and Thought are handled; any other target type throws, so a new enum member
		/// needs a branch here.
		/// </summary>
		public bool __x_____xx__x____x___(_x_x_x_xxx____x__x_x__x_ targetType, Guid targetId)
		{
			if (targetType == _x_x_x_xxx____x__x_x__x_.Link)
			{
				// A link is resolved first because the check applies to its two thought ends, not
				// to the link itself.
				_x___x__x_x___x_x_x_x_ linkResponse = _xx____xx_x__x_x_____x_x(targetId);

				if (!linkResponse.___x_x_x_______x_x_x_x__())
				{
					// The link could not be loaded, so the failure is reported with code 4164 and
					// the check fails without looking at any thought.
					___xxx____xx_x_xxx____.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_("", new object[] { targetId }), 4164);
					return false;
				}

				// Both ends must pass; && stops after ThoughtIdA if that end already fails.
				return __xxxx___xxx__x__xxxxxx_(linkResponse.Link.ThoughtIdA) 
				       && __xxxx___xxx__x__xxxxxx_(linkResponse.Link.ThoughtIdB);
			}

			if (targetType == _x_x_x_xxx____x__x_x__x_.Thought)
			{
				return __xxxx___xxx__x__xxxxxx_(targetId);
			}

			throw new InvalidOperationException($"" + targetType);
		}

		private bool __xxxx___xxx__x__xxxxxx_(Guid thoughtId)
		{
			return _xxx_x_____xxxx_x__xx_xx._xx_x_x_xx__x_x__x_xx__x._____x__xxxxx__x____;
		}

		public bool _x__x_xx_x__x_xx__x___(Guid thoughtId)
		{
			// On failure the user is shown a message before false is returned; callers that must
			// stay quiet should call __x_____xx__x____x___ directly.
			if (!__x_____xx__x____x___(_x_x_x_xxx____x__x_x__x_.Thought, thoughtId))
			{
				____xxxx__x_x_x__x___x._xx_x____xxxx_x_x____xx(_x_x_xx___xxx_x_x_x___.GetText("", 0, false), _x_x_xx___xxx_x_x_x___.GetText("", 0, false));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Checks every id in _x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x and returns true
		/// only when none fail, whether or not silent is set; an empty collection therefore gives
		/// true.
		/// </summary>
		public bool _x__xx______xx_x_x_x_x__(bool silent)
		{
			List<Guid> missingIds = new List<Guid>();

			foreach (Guid id in _x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x)
			{
				if (!__x_____xx__x____x___(_x_x_x_xxx____x__x_x__x_.Thought, id))
				{
					missingIds.Add(id);
				}
			}

			if (!silent)
			{
				if (missingIds.Count == 0)
				{
					return true;
				}

				// Partial failure: with 5 ids of which 2 fail, the user is asked to choose between
				// two options, and only the matching choice passes the 2 failing ids to
				// _xxx_x____xxxxxxxxxx__; false is returned either way.
				if (missingIds.Count < _x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x.Count)
				{
					if (____xxxx__x_x_x__x___x._xxxx_x_x_x___xxxxxxx__(_x_x_xx___xxx_x_x_x___.GetText("", 0, false),
							    _x_x_xx___xxx_x_x_x___.GetText("", 0, false),
							    new[] { _x_x_xx___xxx_x_x_x___.GetText("", 0, false), _x_x_xx___xxx_x_x_x___.GetText("", 0, false) }) == _x_x_xx___xxx_x_x_x___.GetText("", 0, false))
					{
						_x__x__xxxx__xx__xx____x._xxx_x____xxxxxxxxxx__(missingIds, true, true);
					}

					return false;
				}

				// Reached when every id failed, so the user only gets a message and no choice.
				____xxxx__x_x_x__x___x._xx_x____xxxx_x_x____xx(_x_x_xx___xxx_x_x_x___.GetText("", 0, false),
					_x_x_xx___xxx_x_x_x___.GetText("", 0, false));

				return false;
			}

			if (missingIds.Count == 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns the stored event wrapped in a response if one is held; otherwise fetches it and
		/// stores it only when the fetch succeeded and returned an event, so failed fetches are
		/// retried on the next call.
		/// </summary>
		public _xx_xxxx_x_x_x_____x___x __x___xxx_xx__xxxxx__x_(Guid eventId)
		{
			__x_xxx_x____xx_xx_x_x calendarEvent = null;

			calendarEvent = __x__x___xxxxxxx____xxxx._x_x_x___x____x__xxx_xx_._xx_xx___x_x_xx_xx(eventId);

			if (!(calendarEvent is null))
			{
				return _xx_xxxx_x_x_x_____x___x._xxxx__xxx__xx___xxxx__x(calendarEvent);
			}

			_xx_xxxx_x_x_x_____x___x response = ____xx_xxxx_x_x_x_____xx.____xx__xxx_x_x____xx_xx(__x_x_xxxx_xxx_xx__x_xx, eventId);

			if (response.___x_x_x_______x_x_x_x__() && !(response.CalendarEvent is null))
			{
				__x__x___xxxxxxx____xxxx._x_x_x___x____x__xxx_xx_.____x_xxx__xxxx_x_x__xx(response.CalendarEvent);
			}

			return response;
		}

		public __x_xxx_x____xx_xx_x_x _xx_x__x__xxx__xx__xxx_x(__x_xxx_x____xx_xx_x_x calendarEvent)
		{
			// RecurringEventId.Value throws when the event has no recurring parent, and the result
			// is null when the parent cannot be fetched.
			return __x___xxx_xx__xxxxx__x_(calendarEvent.RecurringEventId.Value).CalendarEvent;
		}

		public __xx_xxx___xxxx____x __xxxxxxxxx____x__xx_x(Guid id)
		{
			return ____xx_xxxx_x_x_x_____xx.___xxxx__xxxx__xx(__x_x_xxxx_xxx_xx__x_xx, id);
		}

		public ____xx_x_x_xxxx___xxx<List<Guid>> _xxx___x_x_x_x____xx(Guid id)
		{
			return ____xx_xxxx_x_x_x_____xx.__x_x_x_xx_xx____xx___x_(__x_x_xxxx_xxx_xx__x_xx, id);
		}

		public __xx_xxx___xxxx____x _xxx__xxx_____x__x__x_x_()
		{
			return ____xx_xxxx_x_x_x_____xx._xx__xx_x_xx__xxx_xx_xxx(__x_x_xxxx_xxx_xx__x_xx);
		}

		/// <summary>
		/// Returns events between startDate and endDate, loading into the store only what it lacks.
		/// A span above 455 days, for example 2024-01-01 to 2025-04-15 (470 days), or a missing
		/// store yields an empty list unless ignoreRangeLimit is set.
		/// </summary>
		public __xx_xxx___xxxx____x _x___x_xx___x_xx_x_x_(DateTime startDate, DateTime endDate, bool ignoreRangeLimit = false)
		{
			TimeSpan distanceBetweenStartAndEndDate = endDate - startDate;

			if ((!ignoreRangeLimit && distanceBetweenStartAndEndDate.TotalDays > 455D) || (__x__x___xxxxxxx____xxxx == null))
			{
				return __xx_xxx___xxxx____x._x__xxxx_xxx___xx_x_x_xx(new List<__x_xxx_x____xx_xx_x_x>());
			}

			const int safeRangeForDaysOfMonth = 30;
			// rangeStart and rangeEnd receive the part of the requested range that still has to be
			// fetched; no value in rangeStart means nothing is fetched remotely.
			__x__x___xxxxxxx____xxxx._x_x_x___x____x__xxx_xx_.___x__xx___xxxxxxxx_xx_x(startDate, endDate, out DateTime? rangeStart, out DateTime? rangeEnd);

			// While the flag is false, stored events are loaded once into the store; a failed load
			// is ignored and the method continues.
			if (!__x__x___xxxxxxx____xxxx._x_x_x___x____x__xxx_xx_.____xx_x_xx__xxx_xxxxx_x)
			{
				__xx_xxx___xxxx____x storedResponse = _xxx_x_____xxxx_x__xx_xx.___x_x__x___xxxxxxx_._xx__xx_x_xx__xxx_xx_xxx(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx);

				if (storedResponse.___x_x_x_______x_x_x_x__())
				{
					__x__x___xxxxxxx____xxxx._x_x_x___x____x__xxx_xx_.___x__xxx_x_________xxx(storedResponse.CalendarEvents);
				}
			}

			if (rangeStart.HasValue)
			{
				// The fetched range is widened by 30 days past rangeEnd, so a missing range ending
				// on March 31 is fetched up to April 30.
				DateTime extendedRangeEnd = rangeEnd.Value + TimeSpan.FromDays(safeRangeForDaysOfMonth);
				__xx_xxx___xxxx____x eventsResponse = ____xx_xxxx_x_x_x_____xx._xxx_xxx__x_____x_xx_x__(__x_x_xxxx_xxx_xx__x_xx, rangeStart.Value, extendedRangeEnd);

				if (eventsResponse.___x_x_x_______x_x_x_x__() && eventsResponse.CalendarEvents != null)
				{
					__x__x___xxxxxxx____xxxx._x_x_x___x____x__xxx_xx_._xxx__xx_x_xx_xx__x_xxx(eventsResponse.CalendarEvents, rangeStart.Value, extendedRangeEnd);
				}
			}

			// The answer always comes from the store, trimmed back to the originally requested
			// dates rather than the widened range.
			return __xx_xxx___xxxx____x._x__xxxx_xxx___xx_x_x_xx(__x__x___xxxxxxx____xxxx._x_x_x___x____x__xxx_xx_._xxxxx_xx__xxxxxx_xxx__(startDate, endDate));
		}

		public __xx_xxx___xxxx____x _x__x_x_x_______x_x_x_xx(DateTime now)
		{
			// 40320 minutes is 28 days, so the query spans 56 days around now, well inside the
			// 455-day limit.
			__xx_xxx___xxxx____x CalenderResponse = _x___x_xx___x_xx_x_x_(now - TimeSpan.FromMinutes(40320D), now + TimeSpan.FromMinutes(40320D));

			if (!CalenderResponse.___x_x_x_______x_x_x_x__())
			{
				return CalenderResponse;
			}

			// return all remindable element
			CalenderResponse.CalendarEvents = CalenderResponse.CalendarEvents.Where(calendarEvent => __xx__x_xx________xx_x_x(calendarEvent, now) && !______x____x___x_xx_xx_(calendarEvent.Id)).ToList();
			return CalenderResponse;
		}

		public bool ______x____x___x_xx_xx_(Guid eventId)
		{
			// A snooze counts only while its time is later than DateTime.Now; expired entries stay
			// in the dictionary but no longer hide the event.
			return _xxxxxxx_x_xxx__x_x_x_x_.ContainsKey(eventId) && _xxxxxxx_x_xxx__x_x_x_x_[eventId] > DateTime.Now;
		}

		public bool __xx__x_xx________xx_x_x(__x_xxx_x____xx_xx_x_x calendarEvent, DateTime now)
		{
			// With start 10:00 and 15 reminder minutes the event qualifies from 9:45 onward,
			// including after it started, until dismissed. A Local now stays unchanged by
			// ToLocalTime, while Unspecified is treated as UTC and converted.
			return calendarEvent.ReminderMinutes.HasValue
			       && calendarEvent.LocalStartDateTime - TimeSpan.FromMinutes(calendarEvent.ReminderMinutes.Value) < now.ToLocalTime()
			       && !calendarEvent.IsDismissed;
		}

		public void _xx_xxx__x__x__xx_xx__(Guid eventId, DateTime snoozeUntil)
		{
			// Repeated snoozes of the same event overwrite the earlier time instead of adding
			// entries.
			if (_xxxxxxx_x_xxx__x_x_x_x_.ContainsKey(eventId))
			{
				_xxxxxxx_x_xxx__x_x_x_x_[eventId] = snoozeUntil;
			}
			else
			{
				_xxxxxxx_x_xxx__x_x_x_x_.Add(eventId, snoozeUntil);
			}
		}

		public _xx_xxxx_x_x_x_____x___x ____x_xx___x____xx___x__(__x_xxx_x____xx_xx_x_x calendarEvent)
		{
			return ____xx_xxxx_x_x_x_____xx._x_xx___x__x_xxxx____(__x_x_xxxx_xxx_xx__x_xx, calendarEvent);
		}

		public _x__x__xx__xxxx___xxx _x___x__x___x__xx_x__xxx(__x_xxx_x____xx_xx_x_x calendarEvent, _xxx_x_xxx__xx_xxx_x_x_ kind, _xx__x_x___xx_x__xx_xxx mode)
		{
			// A virtual occurrence has no record of its own, so it is addressed through its
			// recurring parent plus its local start time; a stored event uses its own id and a
			// null time.
			if (calendarEvent.IsVirtual)
			{
				return ____xx_xxxx_x_x_x_____xx._____x__x______xx___xxx_(__x_x_xxxx_xxx_xx__x_xx, calendarEvent.RecurringEventId.Value, calendarEvent.LocalStartDateTime, kind, mode);
			}

			return ____xx_xxxx_x_x_x_____xx._____x__x______xx___xxx_(__x_x_xxxx_xxx_xx__x_xx, calendarEvent.Id, null, kind, mode);
		}

		public ____xx_x_x_xxxx___xxx<int> _x____xxxxx______x_xxx_(List<__x_xxx_x____xx_xx_x_x> calendarEvents, Action<int> progress)
		{
			return ____xx_xxxx_x_x_x_____xx._x____________xx_x__xx_x(__x_x_xxxx_xxx_xx__x_xx, calendarEvents, progress);
		}

		public void ______x___x_____x_x__xxx(HashSet<Guid> changedIds, HashSet<Guid> removedIds)
		{
			// Removals are applied before refreshes, so an id present in both sets ends up stored
			// again if its fetch succeeds.
			__x__x___xxxxxxx____xxxx._x_x_x___x____x__xxx_xx_.____x_xxxx__x_xx_xxxxx(removedIds);

			foreach (Guid id in changedIds)
			{
				// Each changed id is fetched one by one, and failed or empty responses are skipped
				// without notice.
				_xx_xxxx_x_x_x_____x___x response = ____xx_xxxx_x_x_x_____xx.____xx__xxx_x_x____xx_xx(__x_x_xxxx_xxx_xx__x_xx, id);

				if (response.___x_x_x_______x_x_x_x__() && !(response.CalendarEvent is null))
				{
					__x__x___xxxxxxx____xxxx._x_x_x___x____x__xxx_xx_.___xx__xx__xxx_xx__xxxxx(response.CalendarEvent);
				}
			}

			// Called once after all store updates, so it sees the finished state.
			_x_x__x_x_x_x___x___._xx_xx_x__xxx_xxxx_x_x__();
		}

		public ____xx_xx_x_x___x___xx_x __xxxx__xx_x__xx_xxxxxx_(Guid brainId, Guid rootId)
		{
			____xx_xx_x_x___x___xx_x result = new ____xx_xx_x_x___x___xx_x();
			// All three files are read from the same per-brain folder, each through the same typed
			// loader.
			string folder = __xx____xxx__xxx_____x.__xx_xx____x_xxx___xx__x(brainId);
			string primaryPath = Path.Combine(folder, ____xxx_____xxx_xx_x_xx_.___xxxx_x_xxx_____x_xxx);
			string secondaryPath = Path.Combine(folder, ____xxx_____xxx_xx_x_xx_.____x_x____x__x_x__);
			string tertiaryPath = Path.Combine(folder, ____xxx_____xxx_xx_x_xx_._xxxx_x_xxx__x_xxxxxx);

			// The root item uses rootId both as its id and, as a string, as its text, with the
			// local kind and true.
			result.____xx_xx____xx_x__xx__ = new ____xxxxx_xxxx_____xxx(_xxx_x_____xxxx_x__xx_xx.__x___x_xx_x_x__xxxxx__, _xxx____x__xxxxx_xx_x_x_._x_x_x_xxx___x__x_______(_xxx_x_____xxxx_x__xx_xx.__x___x_xx_x_x__xxxxx__), rootId, rootId.ToString(), _xx__x___xxxxxxx_x_xxx_.Local, true);
			// The primary file's items go into a HashSet, so equal items collapse before the set
			// is added as one entry.
			result.___x__x__x_x___x___xxxxx.Add(new HashSet<_xxx_x__x_x_x_____xx__x>(_x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<_xxx_x__x_x_x_____xx__x>(primaryPath)));

			foreach (___xxxx___x_x_xxx_x__x__ item in _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<___xxxx___x_x_xxx_x__x__>(secondaryPath))
			{
				result.__xx__xx__xxx__x_x_xx_.Add(item);
			}

			foreach (_x____x____x_xx_x___x_xx item in _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<_x____x____x_xx_x___x_xx>(tertiaryPath))
			{
				result.___x___x_____xxx__x_x_xx.Add(item);
			}

			// The root's value and the folder are passed on only after all three files have been
			// read into the result.
			_xxxxx__xx____x_x_xxx_xx._x__x___xxx__xxx_xx__x(result.____xx_xx____xx_x__xx__._x_x_x_x____x_____x___x_, folder);
			return result;
		}

		public __x_xxxxxx_x_x___xxxxx _____xx_x__xxx_____x_xx_(Guid id)
		{
			// Only the Item of the response is returned; the response's success is not checked
			// here.
			return ____xx_xxxx_x_x_x_____xx._xxxx__xxx__x_x_xx__xxx_(__x_x_xxxx_xxx_xx__x_xx, id).Item;
		}

		public __x_xxxxxx_x_x___xxxxx ___x____x____x____xx_xx(Guid firstId, Guid secondId)
		{
			return ____xx_xxxx_x_x_x_____xx._x___x___xx_x_x_x_x____x(__x_x_xxxx_xxx_xx__x_xx, firstId, secondId).Item;
		}

		public void _x_xxx_xx____x_x__x_x_(__x_xxxxxx_x_x___xxxxx item)
		{
			____xx_xxxx_x_x_x_____xx.____x_xxx_x___x_xx__xxxx(__x_x_xxxx_xxx_xx__x_xx, item);
		}

		public void __xxx_xx_x________xx____(Guid id)
		{
			____xx_xxxx_x_x_x_____xx._x__xx__x_x___xxxx_xxx_(__x_x_xxxx_xxx_xx__x_xx, id);
		}

		public ____xx__x____x__x_x_x__ _xxxxx_xxx_x__x__x__x__x(Guid id)
		{
			return ____xx_xxxx_x_x_x_____xx._xx_xxxxxxxx_x_xx__xx_xx(__x_x_xxxx_xxx_xx__x_xx, id).Item;
		}

		public void __xxxx__x__xxx___x__xx__(____xx__x____x__x_x_x__ item)
		{
			____xx_xxxx_x_x_x_____xx.____xx____xxx_____xxxxxx(__x_x_xxxx_xxx_xx__x_xx, item);
		}

		public void ___xx__x___x_xxx_(Guid id)
		{
			____xx_xxxx_x_x_x_____xx._x_xx_xxx_xx_______xx_x_(__x_x_xxxx_xxx_xx__x_xx, id);
		}
	}
}
