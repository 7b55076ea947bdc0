/*
 * Part of BrainClient that handles thought lookups, deletes and links, edit-permission checks, and
 * calendar events with reminders and snoozing. Thought calls forward to _xxxx_xx___x_xxxx___x___.
 * Single-id calls wrap the id in a one-item list, and most calls use the brain id from
 * _x_x___xx__x__x__xxx__x. Event reads go through the LocalData.Calendar cache first and go to the
 * server only for what it lacks. Reminder checks combine each cached event's reminder offset with
 * the snooze map ____xx_x_xx__x__x_x_x___, which maps event ids to the time their snooze ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Api;
using WelreLio.Core.Model;

namespace WelreLio.Client
{
	public partial class BrainClient
	{
		/// <summary>
		/// The only thought call here that takes the brain id from the caller instead of using the
		/// current brain's id.
		/// </summary>
		public ThoughtResponse GetThoughts(Guid brainId, List<Guid> thoughtIds)
		{
			return _xxxx_xx___x_xxxx___x___.GetThoughts(brainId, thoughtIds);
		}

		public ThoughtResponse DeleteThought(Guid thoughtId)
		{
			return _xxxx_xx___x_xxxx___x___.DeleteThoughts(_x_x___xx__x__x__xxx__x.BrainId, new List<Guid>
			{
				thoughtId
			});
		}

		public ThoughtResponse DeleteThoughts(List<Guid> thoughtIds)
		{
			return _xxxx_xx___x_xxxx___x___.DeleteThoughts(_x_x___xx__x__x__xxx__x.BrainId, thoughtIds);
		}

		public Result<List<Guid>> LinkThought(Guid thoughtId, Guid targetId, LinkRelation relation)
		{
			return _xxxx_xx___x_xxxx___x___.LinkThoughts(_x_x___xx__x__x__xxx__x.BrainId, new List<Guid>
			{
				thoughtId
			}, targetId, relation);
		}

		public Result<List<Guid>> LinkThoughts(List<Guid> thoughtIds, Guid targetId, LinkRelation relation)
		{
			return _xxxx_xx___x_xxxx___x___.LinkThoughts(_x_x___xx__x__x__xxx__x.BrainId, thoughtIds, targetId, relation);
		}

		public bool IsBrainEditable()
		{
			return _x_x___xx__x__x__xxx__x.Brain.IsEditable;
		}

		public bool IsVirtualBrain()
		{
			return _x_x___xx__x__x__xxx__x.Brain.Kind == BrainKind.Virtual;
		}

		public bool CanEditActiveThought()
		{
			// Casts the active thought to Entity to read its Id, then runs the thought branch of
			// CanEdit.
			return CanEdit(EntityKind.Thought, ((Entity)__xxxx___xx_xxx____x__x).Id);
		}

		/// <summary>
		/// A link is editable only when both of its thoughts are editable. If the link lookup
		/// fails, the error is logged and the method returns false. Any kind other than Link or
		/// Thought throws.
		/// </summary>
		public bool CanEdit(EntityKind kind, Guid id)
		{
			if (kind == EntityKind.Link)
			{
				LinkResponse linkResponse = GetLink(id);
				if (!linkResponse.IsOk())
				{
					____xxxxx_x_xx_xxxxxxx_.Error(LogText.Format(L("Do{YGCE}Q2$ \"B\n\u0011\u0019\u0010êø³èÄÜÝßØ²®òµ\u0089\u0089\u0085Õ\u00874v", "\u000C\u0090oúÅ´¸¿.\u001E\n¹"), new object[] { id }), 4170);
					return false;
				}
				return CanEditThought(linkResponse.Link.ThoughtIdA) && CanEditThought(linkResponse.Link.ThoughtIdB);
			}
			if (kind == EntityKind.Thought)
			{
				return CanEditThought(id);
			}
			throw new InvalidOperationException(L("hSW.(:u8\u0006\u001E\u0014\n\u0012ïãñ»ÇÍÙÃß§¥¿³\u0095\u0091Ï\u0099\u009B%i}nH\\V\u0016I=;7c@", "P¾NÍÕ&") + kind.ToString());
		}

		/// <summary>
		/// Whatever id it is given, the result is the current brain's IsEditable flag.
		/// </summary>
		private bool CanEditThought(Guid thoughtId)
		{
			return _x_x___xx__x__x__xxx__x.Brain.IsEditable;
		}

		/// <summary>
		/// Like CanEdit, but also shows the user a message when editing is not allowed.
		/// </summary>
		public bool CheckCanEditThought(Guid thoughtId)
		{
			if (!CanEdit(EntityKind.Thought, thoughtId))
			{
				_x_xx_x___x_x_xx_x_x_x.ShowMessage(Localizer.GetText(L("ÀâóõÏÀ\u0080ôß\u00A0¯¢«\u009B\u0083\u0083\u009D\u009Eg$EqkJH", ""), 0, false), Localizer.GetText(L("\u0019\r\n\u001E\u0016ç©ÏöÿÆÙÂüÚ¨¤±¿Ìª\u0085\u0085\u008Ccc`OJFEPV1", ""), 0, false));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Collects the selected thoughts that cannot be edited. An empty selection passes. When
		/// silent, the method only reports whether every thought is editable. Otherwise, a partly
		/// blocked selection asks the user, and the blocked thoughts are unselected only when the
		/// chosen answer matches the compared text. A fully blocked selection shows a message
		/// instead. Any blocked thought makes the method return false.
		/// </summary>
		public bool CheckCanEditSelection(bool silent)
		{
			List<Guid> list = new List<Guid>();
			foreach (Guid thoughtId in Selection.SelectedThoughtIds)
			{
				if (!CanEdit(EntityKind.Thought, thoughtId))
				{
					list.Add(thoughtId);
				}
			}
			if (!silent)
			{
				if (list.Count == 0)
				{
					return true;
				}
				if (list.Count < Selection.SelectedThoughtIds.Count)
				{
					if (_x_xx_x___x_x_xx_x_x_x.Ask(Localizer.GetText(L("ÖðÁËÁÒ\u0092\u0082©²½¬\u0095©\u0091\u0095jou6KOYX^", "\u0010ÒËã2]tû^"), 0, false), Localizer.GetText(L("ÄîïùóÄ\u0084ðÛÜ£¾§\u009F\u0087\u0087\u0099\u0092\u009A(^{vGzU[[&86>5\0\0\u0003\u001Aìÿá", "<7\u000Eþ\u0086·aüÑìæû\u0002"), 0, false), new string[2]
					{
						Localizer.GetText(L("ëÅÃÊª¢ý\u0095ª", ""), 0, false),
						Localizer.GetText(L("ÛÕÓÚÚÒí\u0089°¶¼\u0083\u0081", "iËópV¬"), 0, false)
					}) == Localizer.GetText(L("HdlkIC\u001At\t", "zc\u0011\u001B\u000CÀÀ\u00108*'âiª3ß"), 0, false))
					{
						Selection.Unselect(list, true, true);
					}
					return false;
				}
				_x_xx_x___x_x_xx_x_x_x.ShowMessage(Localizer.GetText(L("\r962\n\u000B];âëêåîàÎÜÐ¥£à\u0081µ\u0097\u0086\u0094", "\u0011ª\u009CðätôÁ´Á"), 0, false), Localizer.GetText(L("mYVR*+}\u001B\u0002\u000B\n\u0005\u000EÀîüðÅÃ\u0080ôÐ¯\u0099´´º\u0085\u0099\u0091\u009FWb~mxNYG", "ïq\u0008¿¸\u009A)©=éC"), 0, false));
				return false;
			}
			if (list.Count == 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the cached event when present. Otherwise it fetches the event and adds it to the
		/// cache only when the call succeeds and returns an event.
		/// </summary>
		public CalendarEventResponse GetCalendarEvent(Guid eventId)
		{
			CalendarEvent calendarEvent = null;
			calendarEvent = LocalData.Calendar.FindEvent(eventId);
			if (calendarEvent != null)
			{
				return CalendarEventResponse.FromEvent(calendarEvent);
			}
			CalendarEventResponse response = _xxxx_xx___x_xxxx___x___.GetCalendarEvent(____x_xxxx_____xxx_xxxx_, eventId);
			if (response.IsOk() && response.CalendarEvent != null)
			{
				LocalData.Calendar.AddEvent(response.CalendarEvent);
			}
			return response;
		}

		public CalendarEvent GetRecurringEvent(CalendarEvent calendarEvent)
		{
			// RecurringEventId.Value throws if the event has no recurring id.
			return GetCalendarEvent(calendarEvent.RecurringEventId.Value).CalendarEvent;
		}

		public CalendarEventsResponse GetThoughtEvents(Guid thoughtId)
		{
			return _xxxx_xx___x_xxxx___x___.GetThoughtEvents(____x_xxxx_____xxx_xxxx_, thoughtId);
		}

		public Result<List<Guid>> GetEventThoughtIds(Guid eventId)
		{
			return _xxxx_xx___x_xxxx___x___.GetEventThoughtIds(____x_xxxx_____xxx_xxxx_, eventId);
		}

		public CalendarEventsResponse GetRecurringEvents()
		{
			return _xxxx_xx___x_xxxx___x___.GetRecurringEvents(____x_xxxx_____xxx_xxxx_);
		}

		public CalendarEventsResponse GetCalendarEvents(DateTime start, DateTime end, bool ignoreRangeLimit = false)
		{
			TimeSpan timeSpan = end - start;
			// Spans longer than 455 days return an empty list unless ignoreRangeLimit is set. A
			// null LocalData always returns an empty list.
			if ((!ignoreRangeLimit && timeSpan.TotalDays > 455.0) || LocalData == null)
			{
				return CalendarEventsResponse.FromEvents(new List<CalendarEvent>());
			}
			// fetchStart stays null when the cache already covers the whole span, and then no
			// range fetch is made.
			LocalData.Calendar.GetMissingRange(start, end, out var fetchStart, out var fetchEnd);
			// The recurring series is loaded once per cache through CalendarApi. A failed call
			// leaves HasRecurringEvents false, so a later call tries again.
			if (!LocalData.Calendar.HasRecurringEvents)
			{
				CalendarEventsResponse response = _x_x___xx__x__x__xxx__x.CalendarApi.GetRecurringEvents(_x_x___xx__x__x__xxx__x.BrainId);
				if (response.IsOk())
				{
					LocalData.Calendar.SetRecurringEvents(response.CalendarEvents);
				}
			}
			if (fetchStart.HasValue)
			{
				// Fetches 30 days past the missing end to fill the cache ahead. For example, a gap
				// ending on day D is fetched through D+30, and AddEvents records that whole span.
				DateTime dateTime = fetchEnd.Value + TimeSpan.FromDays(30.0);
				CalendarEventsResponse response2 = _xxxx_xx___x_xxxx___x___.GetCalendarEvents(____x_xxxx_____xxx_xxxx_, fetchStart.Value, dateTime);
				if (response2.IsOk() && response2.CalendarEvents != null)
				{
					LocalData.Calendar.AddEvents(response2.CalendarEvents, fetchStart.Value, dateTime);
				}
			}
			// The result always comes from the cache, trimmed to the requested start and end, even
			// when the fetch failed.
			return CalendarEventsResponse.FromEvents(LocalData.Calendar.GetEvents(start, end));
		}

		public CalendarEventsResponse GetDueReminders(DateTime now)
		{
			// 40320 minutes is 28 days, so events from 28 days before to 28 days after now are
			// checked.
			CalendarEventsResponse response = GetCalendarEvents(now - TimeSpan.FromMinutes(40320.0), now + TimeSpan.FromMinutes(40320.0));
			if (!response.IsOk())
			{
				return response;
			}
			response.CalendarEvents = response.CalendarEvents.Where(delegate(CalendarEvent calendarEvent)
			{
				return IsReminderDue(calendarEvent, now) && !IsSnoozed(((Entity)calendarEvent).Id);
			}).ToList();
			return response;
		}

		public bool IsSnoozed(Guid eventId)
		{
			if (____xx_x_xx__x__x_x_x___.ContainsKey(eventId))
			{
				// Compares against DateTime.Now rather than the caller's now. A snooze that has
				// run out counts as not snoozed.
				return ____xx_x_xx__x__x_x_x___[eventId] > DateTime.Now;
			}
			return false;
		}

		public bool IsReminderDue(CalendarEvent calendarEvent, DateTime now)
		{
			// The reminder becomes due once now, in local time, passes the start time minus the
			// reminder offset. For example, an event at 10:00 with 15 minutes becomes due after
			// 09:45. Dismissed events and events without a reminder are never due.
			if (calendarEvent.ReminderMinutes.HasValue && calendarEvent.LocalStartDateTime - TimeSpan.FromMinutes(calendarEvent.ReminderMinutes.Value) < now.ToLocalTime())
			{
				return !calendarEvent.IsDismissed;
			}
			return false;
		}

		public void Snooze(Guid eventId, DateTime until)
		{
			// A repeated snooze replaces the earlier end time instead of adding a duplicate key.
			if (____xx_x_xx__x__x_x_x___.ContainsKey(eventId))
			{
				____xx_x_xx__x__x_x_x___[eventId] = until;
			}
			else
			{
				____xx_x_xx__x__x_x_x___.Add(eventId, until);
			}
		}

		public CalendarEventResponse SaveCalendarEvent(CalendarEvent calendarEvent)
		{
			return _xxxx_xx___x_xxxx___x___.SaveCalendarEvent(____x_xxxx_____xxx_xxxx_, calendarEvent);
		}

		public ThoughtResponse CreateThoughtFromEvent(CalendarEvent calendarEvent, EventThoughtMode mode, EventThoughtPlacement placement)
		{
			// A virtual occurrence has no stored id of its own. It is identified by its series id
			// plus its local start time, while a stored event sends its own id and a null time.
			if (calendarEvent.IsVirtual)
			{
				return _xxxx_xx___x_xxxx___x___.CreateThoughtFromEvent(____x_xxxx_____xxx_xxxx_, calendarEvent.RecurringEventId.Value, calendarEvent.LocalStartDateTime, mode, placement);
			}
			return _xxxx_xx___x_xxxx___x___.CreateThoughtFromEvent(____x_xxxx_____xxx_xxxx_, ((Entity)calendarEvent).Id, null, mode, placement);
		}

		public Result<int> ImportCalendarEvents(List<CalendarEvent> calendarEvents, Action<int> progress)
		{
			return _xxxx_xx___x_xxxx___x___.ImportCalendarEvents(____x_xxxx_____xxx_xxxx_, calendarEvents, progress);
		}

		public void RefreshCalendarEvents(HashSet<Guid> changedEventIds, HashSet<Guid> deletedEventIds)
		{
			// Deletions are applied before updates. Each changed event is then refetched one at a
			// time, and a failed fetch leaves the cached copy as it was. Listeners are notified
			// once, after all changes.
			LocalData.Calendar.RemoveEvents(deletedEventIds);
			foreach (Guid eventId in changedEventIds)
			{
				CalendarEventResponse response = _xxxx_xx___x_xxxx___x___.GetCalendarEvent(____x_xxxx_____xxx_xxxx_, eventId);
				if (response.IsOk() && response.CalendarEvent != null)
				{
					LocalData.Calendar.UpdateEvent(response.CalendarEvent);
				}
			}
			CalendarNotifications.RaiseChanged();
		}
	}
}
