/*
 * Gives callers one place to reach brain trees, tenants, streams, thought transfers, availability
 * checks and calendar events, mostly by forwarding to a shared service object together with a
 * shared context value. Availability checks resolve a link to its two end thoughts and, when the
 * caller is not quiet, show messages or prompts. Calendar reads go through a local event cache:
 * GetCalendarEvents first fills whatever part of the requested range the cache lacks, then answers
 * from the cache. GetDueReminders builds on that with a snooze table keyed by event id, which
 * SnoozeReminder writes and IsReminderSnoozed reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;

namespace WelreLio._x____xx_x__x_____x__
{
	public abstract partial class ClientCacheBase
	{
	    /// <summary>
	    /// Every message literal in this class passes through this helper, together with its key,
	    /// before it is shown or logged.
	    /// </summary>
	    private static string __x_xxxx____xxxxxx____x_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		/// <summary>
		/// Forwards the string id together with the shared context value, so the result comes
		/// entirely from the service call.
		/// </summary>
		public _xx_x_xxxx____xx_xxx__ TryGetTree(string brainId)
		{
			return __x__x_x____x__x__x_xx_x.__xxx_x___xx___xxx__x_(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, brainId);
		}

		/// <summary>
		/// Passes the three plex ids and the mode through unchanged; this overload does not use the
		/// shared context value.
		/// </summary>
		public _xx_x_xxxx____xx_xxx__ TryGetTree(Guid brainId, Guid localPlexId, Guid remotePlexId, Guid cloudPlexId,
			_x_x_______xxx_xx_____ brainMode)
		{
			return __x__x_x____x__x__x_xx_x._xxxx__x___x__xx_x_xx_x_(brainId, localPlexId, remotePlexId, cloudPlexId,
				brainMode);
		}

		public __xxx_xx_x__x_x______xx_ GetStreams(Guid localTenantBrainId, List<Guid> localChildrenToGet)
		{
			return __x__x_x____x__x__x_xx_x._xx_____x__xxxxx___x(localTenantBrainId, localChildrenToGet);
		}

		/// <summary>
		/// Wraps the single id in a one-element list so that both overloads share one service call.
		/// </summary>
		public __xxx_xx_x__x_x______xx_ GetTenants(Guid localPlexId)
		{
			return __x__x_x____x__x__x_xx_x._x__xx_x_xxx__x_xx_x_x_(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_,
				new List<Guid> { localPlexId });
		}

		public __xxx_xx_x__x_x______xx_ GetTenants(List<Guid> localPlexIds)
		{
			return __x__x_x____x__x__x_xx_x._x__xx_x_xxx__x_xx_x_x_(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_,
				localPlexIds);
		}

		/// <summary>
		/// Wraps the id in a one-element list and uses the same call as TransferThoughts, so the
		/// two overloads behave the same way.
		/// </summary>
		public _xx__x_x__x___x____x<List<Guid>> TransferThought(Guid thoughtId, Guid targetBrainId,
			_x_x_______xxx_xx_____ location)
		{
			return __x__x_x____x__x__x_xx_x._x___x_x___x___xxx_____x(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_,
				new List<Guid> { thoughtId }, targetBrainId, location);
		}

		public _xx__x_x__x___x____x<List<Guid>> TransferThoughts(List<Guid> thoughtIds, Guid targetBrainId,
			_x_x_______xxx_xx_____ location)
		{
			return __x__x_x____x__x__x_xx_x._x___x_x___x___xxx_____x(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_,
				thoughtIds, targetBrainId, location);
		}

		public bool GetRemote()
		{
			return __x_x_x_x_x_x___x_xx._x_xxx_xxx_x_x_xxx_xx_x.__x_x__xxx_____x___x_xx_;
		}

		public bool GetCloud()
		{
			return __x_x_x_x_x_x___x_xx._x_xxx_xxx_x_x_xxx_xx_x.___x______xx__x_x_x_x_x;
		}

		public bool IsActiveThoughtAvailable()
		{
			return IsAvailable(_x__x_____x_x_xx___xxx_x.Thought, __x_xx_x________xx__x_x_.Id);
		}

		/// <summary>
		/// A link counts as available only when the link can be resolved and both of its end
		/// thoughts are available. Any kind other than Link or Thought throws.
		/// </summary>
		public bool IsAvailable(_x__x_____x_x_xx___xxx_x kind, Guid id)
		{
			if (kind == _x__x_____x_x_xx___xxx_x.Link)
			{
				var linkResult = _xx_x_xxxxx_xxx_xxxxxxx(id, true);
				// If the link cannot be found, the id is formatted into a logged message with code
				// 3335, and the method returns false without checking either thought.
				if (!linkResult.___x__x____x__x_xxx_x___())
				{
					___xx_xxxxx_x____xx___xx._x_x__xxx_x_xxx_____xxxx(
						_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
							__x_xxxx____xxxxxx____x_("®\u0095\u0095FnxlZHY]O;i360\u000B\u0003\u0007ZóíûäôÁÝ×\u0099¬®\u00A0¾ü\u0098Ú\u008C", ""),
							new object[] { id }), 3335);
					return false;
				}

				return IsThoughtAvailable(linkResult.Link.ThoughtIdA) && IsThoughtAvailable(linkResult.Link.ThoughtIdB);
			}

			if (kind == _x__x_____x_x_xx___xxx_x.Thought)
			{
				return IsThoughtAvailable(id);
			}

			// The kind's name is appended to the message so that the unsupported value is visible
			// in the exception.
			throw new InvalidOperationException(
				__x_xxxx____xxxxxx____x_("°\u009Blg\u007Fc>AIG_3%&88D\u000E\u0016\u0010ôæìüðÊÞÈ\u0098Ð\u00A0í±µ\u0096\u0080\u0084\u008EÞrtd~\u0018\t", "\u0086\tïtð`9\u0092") +
				kind.ToString());
		}

		private bool IsThoughtAvailable(Guid thoughtId)
		{
			return __x_x_x_x_x_x___x_xx._x_xxx_xxx_x_x_xxx_xx_x.__x_x__xxx_____x___x_xx_;
		}

		/// <summary>
		/// This is the interactive form of the thought check: when the thought is unavailable it
		/// shows a two-part message before returning false.
		/// </summary>
		public bool EnsureThoughtAvailable(Guid thoughtId)
		{
			if (!IsAvailable(_x__x_____x_x_xx___xxx_x.Thought, thoughtId))
			{
				__xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(
					___x__xx_x___xxx_x__xxx_.GetText(
						__x_xxxx____xxxxxx____x_(" \u0002\u0013\u0015ïà\u00A0ÔÿÀÏÂËû££½¾\u0086Ç¤\u009E\u008Ajh", "¡à+¶\u001B`ïË¯"), 0, false),
					___x__xx_x___xxx_x__xxx_.GetText(
						__x_xxxx____xxxxxx____x_("", "e|¬)sC¥"), 0, false));
				return false;
			}

			return true;
		}

		public _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___._x___xxx_xxxx_x___x_xx_x LoadBrainFromStore(
			Guid sourceBrainId, Guid newBrainId)
		{
			// Builds a fresh in-memory copy. The descriptor uses newBrainId both as its id and, in
			// string form, as its name, so the copy is separate from sourceBrainId.
			var brainCopy =
				new _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___._x___xxx_xxxx_x___x_xx_x();
			brainCopy.__x___x_xxxx__xx_xx_xx__ = new _xxxxxxxxxxxx__xx__xxx_(__x_x_x_x_x_x___x_xx._xxx_x__x_xxxx_x___x_,
				__x_x_x_x_x_x___x_xx._x_xxx_xxx_x_x_xxx_xx_x.__x__xx___x_x_x_x_xxx_, newBrainId, newBrainId.ToString(),
				_xx____xxx__x__x_xx__.FileSystem, true);

			// The three archive readers are nested, so all of them stay open together and are
			// disposed in reverse order when the return inside the innermost block runs.
			using (var thoughtsReader = _xxx_xx_______x_x_xxxxxx._xx_____x_xx_x_x_x_x_x_x(sourceBrainId,
				____xx_x___x____xxxxx_.Archive,
				_xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__x_xxx_xxx______x__x___._xxxx_____xx_xxx__))
			{
				// Thoughts are collected into a HashSet, so records that compare equal are kept
				// once. Links and entries are added one by one with no such check.
				brainCopy.__x_____x__x_x____xx_xx_.Add(new HashSet<______x_x_x_xxxxx_x__x_x>(
					_xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x._xx_xxxxx_xx__x_xx_x____
						._____xx_xx___x__x__xx_x_<______x_x_x_xxxxx_x__x_x>(thoughtsReader)));

				using (var linksReader = _xxx_xx_______x_x_xxxxxx._xx_____x_xx_x_x_x_x_x_x(sourceBrainId,
					____xx_x___x____xxxxx_.Archive,
					_xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__x_xxx_xxx______x__x___.___x_x_xx_x___xxx_xx_xxx))
				{
					foreach (var record in _xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x._xx_xxxxx_xx__x_xx_x____
						._____xx_xx___x__x__xx_x_<___xxxxxxx__x__xxxxxxx_x>(linksReader))
					{
						brainCopy._xxxx___xx_xxxxxxxxx_.Add(record);
					}

					using (var entriesReader = _xxx_xx_______x_x_xxxxxx._xx_____x_xx_x_x_x_x_x_x(sourceBrainId,
						____xx_x___x____xxxxx_.Archive,
						_xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__x_xxx_xxx______x__x___.___xxx___x_xxx_xxxx_xx_))
					{
						foreach (var entry in _xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x._xx_xxxxx_xx__x_xx_x____
							._____xx_xx___x__x__xx_x_<__x__xx___xx_xx_x_x_____>(entriesReader))
						{
							brainCopy._xx_x_x__xxx___x__xx__x.Add(entry);
						}

						// Runs only after all three readers have been drained, passing a value
						// derived from the source brain id together with the new descriptor.
						_xx__xxxxx___x_____xxx_x._x__x__x_______xx_x_x__x(
							brainCopy.__x___x_xxxx__xx_xx_xx__.___x___x___xxxxxxx__xxxx,
							_xxx_xx_______x_x_xxxxxx._x____x_x__xx__x_x_xxxxx(sourceBrainId));
						return brainCopy;
					}
				}
			}
		}

		public __xx____xx__xxxxx_x___xx OpenBrainFile(string filePath, Guid brainId)
		{
			return _xxxxxx_x___xx__x_x_x_xx(filePath, brainId, false);
		}

		/// <summary>
		/// With quiet set, the result is just whether every selected thought is available. An empty
		/// selection returns true in both modes.
		/// </summary>
		public bool AreSelectedThoughtsAvailable(bool quiet)
		{
			var unavailableIds = new List<Guid>();
			foreach (Guid thoughtId in __x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_)
			{
				if (!IsAvailable(_x__x_____x_x_xx___xxx_x.Thought, thoughtId))
				{
					unavailableIds.Add(thoughtId);
				}
			}

			if (!quiet)
			{
				if (unavailableIds.Count == 0)
				{
					return true;
				}

				// Partial case: some, but not all, selected thoughts are unavailable. The user is
				// asked through a two-option prompt, and only a matching answer passes the
				// unavailable ids on for further handling. The method still returns false
				// afterwards.
				if (unavailableIds.Count < __x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_.Count)
				{
					if (__xx___xxxx_x__x___xxx.__x__xx_xxxx_x___x_x(
							___x__xx_x___xxx_x__xxx_.GetText(
								__x_xxxx____xxxxxx____x_("", "\u0081kè*è\u0005Teá"), 0, false),
							___x__xx_x___xxx_x__xxx_.GetText(
								__x_xxxx____xxxxxx____x_("\u001C6\u0007\u0001\u001B\u001C¬ÈóôûÖß÷ß¯¡ª²ó·\u0084\u009F\u009CRmcs~PNVm((;24\u0017\u0019", "Qs\t\u008A="), 0, false),
							new string[]
							{
								___x__xx_x___xxx_x__xxx_.GetText(
									__x_xxxx____xxxxxx____x_("", "vHßB\u0093Õ\u0094:¯c1®Pa~r"), 0, false),
								___x__xx_x___xxx_x__xxx_.GetText(
									__x_xxxx____xxxxxx____x_("°\u008Cu|`x3gJ\\Z%+", ""), 0, false)
							}) ==
						___x__xx_x___xxx_x__xxx_.GetText(
							__x_xxxx____xxxxxx____x_("^V^EWQh\u0002\u001F", "ó\u0001NØM¨¤\rZ¼c"), 0, false))
					{
						__x_xxx_x__x_x__x_x_.__x___x_x__xxx_________(unavailableIds, true, true);
					}

					return false;
				}

				// Reached when every selected thought is unavailable: a message is shown and the
				// method returns false.
				__xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(
					___x__xx_x___xxx_x__xxx_.GetText(
						__x_xxxx____xxxxxx____x_("", "Ðe\u0083\u0092Ì¨"), 0, false),
					___x__xx_x___xxx_x__xxx_.GetText(
						__x_xxxx____xxxxxx____x_("", "\u009BÄ\u000F\u000Cäþ"), 0, false));
				return false;
			}

			return unavailableIds.Count == 0;
		}

		/// <summary>
		/// Checks the cache first. On a miss it fetches from the service and caches the event only
		/// when the call succeeded and returned an event. A failed result is returned to the caller
		/// as it is.
		/// </summary>
		public ___xxx____xxxx_xxxx___x GetCalendarEvent(Guid eventId)
		{
			_x_xxxx_xx__x_xxxx_xx__x cachedEvent = null;
			cachedEvent = __xx_x__xxx_x__xx_xxx_x._x_xxxx__xx_xxx_xx___x_._x_x___xx_x__x___xx___x_(eventId);
			if (cachedEvent != null)
			{
				return ___xxx____xxxx_xxxx___x._xxxx_xxx__x___xxxx_x_(cachedEvent);
			}

			var result = __x__x_x____x__x__x_xx_x.___x_xxxx_x____x__x___(_x_x_xxxxx_xx___x_x_____, eventId);
			if (result.___x__x____x__x_xxx_x___() && result.CalendarEvent != null)
			{
				__xx_x__xxx_x__xx_xxx_x._x_xxxx__xx_xxx_xx___x_._xx_xxxxxxx__xxxx_xxxx_x(result.CalendarEvent);
			}

			return result;
		}

		public _x_xxxx_xx__x_xxxx_xx__x GetDtoEvent(_x_xxxx_xx__x_xxxx_xx__x recurringEvent)
		{
			// RecurringEventId.Value throws InvalidOperationException when the event has no
			// recurring id.
			return GetCalendarEvent(recurringEvent.RecurringEventId.Value).CalendarEvent;
		}

		public _x_x___x__xxxx_xxxxx_xx GetStagedEvents(Guid thoughtId)
		{
			return __x__x_x____x__x__x_xx_x._x_x_xx__x__xx___xx____x(_x_x_xxxxx_xx___x_x_____, thoughtId);
		}

		public _xx__x_x__x___x____x<List<Guid>> GetLinkedThoughtIds(Guid eventId)
		{
			return __x__x_x____x__x__x_xx_x.__xx_xx____x____x_xx__x(_x_x_xxxxx_xx___x_x_____, eventId);
		}

		public _x_x___x__xxxx_xxxxx_xx GetAllEvents()
		{
			return __x__x_x____x__x__x_xx_x.___xx__xx___xxxx__xx_xx_(_x_x_xxxxx_xx___x_x_____);
		}

		public _x_x___x__xxxx_xxxxx_xx GetCalendarEvents(DateTime startDate, DateTime endDate, bool ignoreRangeLimit = false)
		{
			TimeSpan range = endDate - startDate;
			// Because && binds tighter than ||, a missing cache returns an empty result even when
			// ignoreRangeLimit is true. Without that flag, a span over 455 days, for example 456
			// days, also returns empty.
			if (!ignoreRangeLimit && range.TotalDays > 455d || __xx_x__xxx_x__xx_xxx_x == null)
			{
				return _x_x___x__xxxx_xxxxx_xx.__xxx_x___x____x__xx__x_(new List<_x_xxxx_xx__x_xxxx_xx__x>());
			}

			// The cache reports the sub-range it does not yet cover. Both outputs are null when
			// the whole range is already cached.
			__xx_x__xxx_x__xx_xxx_x._x_xxxx__xx_xxx_xx___x_._xx_x__x_x_xx______x_xx_(startDate, endDate,
				out DateTime? missingStart, out DateTime? missingEnd);
			// While the cache is still marked as not loaded, every event is fetched and stored
			// first.
			if (!__xx_x__xxx_x__xx_xxx_x._x_xxxx__xx_xxx_xx___x_._xxx___x_xx_xx_xxxx_xxx_)
			{
				var allEvents = __x_x_x_x_x_x___x_xx.___xxx_x__xx_xx__xx___xx.___xx__xx___xxxx__xx_xx_(
					__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_);
				if (allEvents.___x__x____x__x_xxx_x___())
				{
					__xx_x__xxx_x__xx_xxx_x._x_xxxx__xx_xxx_xx___x_._xx_x_x_x___x__xxx_x_x_(allEvents.CalendarEvents);
				}
			}

			if (missingStart.HasValue)
			{
				// The fetch runs 30 days past the missing end, so nearby later reads may already
				// be covered. For example, a gap from day 0 to day 10 fetches days 0 through 40.
				DateTime fetchEnd = missingEnd.Value + TimeSpan.FromDays(30d);
				var fetched = __x__x_x____x__x__x_xx_x.__xxxx_xxx_x_xx_x___x_x(_x_x_xxxxx_xx___x_x_____, missingStart.Value,
					fetchEnd);
				if (fetched.___x__x____x__x_xxx_x___() && fetched.CalendarEvents != null)
				{
					__xx_x__xxx_x__xx_xxx_x._x_xxxx__xx_xxx_xx___x_.___x__xx_x_x_x_xx__x_xx(fetched.CalendarEvents,
						missingStart.Value, fetchEnd);
				}
			}

			// The answer always comes from the cache, not from the fetched list, so a failed fetch
			// shows up only as fewer events.
			return _x_x___x__xxxx_xxxxx_xx.__xxx_x___x____x__xx__x_(
				__xx_x__xxx_x__xx_xxx_x._x_xxxx__xx_xxx_xx___x_._x_x__xxx______xxxx__xx(startDate, endDate));
		}

		public _x_x___x__xxxx_xxxxx_xx GetDueReminders(DateTime now)
		{
			// 40320 minutes is 28 days, so events up to four weeks either side of now are
			// considered.
			var result = GetCalendarEvents(now - TimeSpan.FromMinutes(40320d), now + TimeSpan.FromMinutes(40320d), false);
			if (!result.___x__x____x__x_xxx_x___())
			{
				return result;
			}

			result.CalendarEvents = result.CalendarEvents
				.Where(calendarEvent => IsReminderDue(calendarEvent, now) && !IsReminderSnoozed(calendarEvent.Id))
				.ToList();
			return result;
		}

		public bool IsReminderSnoozed(Guid eventId)
		{
			// A snooze ends once its stored time is no longer later than the local clock. Expired
			// entries remain in the table.
			return _x____x___xxx_x_x_x_x_x_.ContainsKey(eventId) && _x____x___xxx_x_x_x_x_x_[eventId] > DateTime.Now;
		}

		/// <summary>
		/// An event is due once its start minus the reminder lead time falls before now in local
		/// time. For example, a 10:00 start with 15 minutes becomes due after 9:45 and stays due
		/// until it is dismissed. Events without a reminder are never due.
		/// </summary>
		public static bool IsReminderDue(_x_xxxx_xx__x_xxxx_xx__x calendarEvent, DateTime now)
		{
			if (calendarEvent.ReminderMinutes.HasValue)
			{
				if (calendarEvent.LocalStartDateTime - TimeSpan.FromMinutes(calendarEvent.ReminderMinutes.Value) <
					now.ToLocalTime())
				{
					return !calendarEvent.IsDismissed;
				}
			}

			return false;
		}

		/// <summary>
		/// A later snooze for the same event replaces the earlier time rather than adding a second
		/// entry.
		/// </summary>
		public void SnoozeReminder(Guid eventId, DateTime snoozeUntil)
		{
			if (_x____x___xxx_x_x_x_x_x_.ContainsKey(eventId))
			{
				_x____x___xxx_x_x_x_x_x_[eventId] = snoozeUntil;
				return;
			}

			_x____x___xxx_x_x_x_x_x_.Add(eventId, snoozeUntil);
		}

		public ___xxx____xxxx_xxxx___x UpdateCalendarEvent(_x_xxxx_xx__x_xxxx_xx__x calendarEvent)
		{
			return __x__x_x____x__x__x_xx_x._x_xxxx___x__xx_xx______(_x_x_xxxxx_xx___x_x_____, calendarEvent);
		}
	}
}
