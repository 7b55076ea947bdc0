/*
 * Routes calendar event operations to a backend object and keeps a local event cache in step with
 * it. Lookups by id check the cache first, fall back to the backend and store what it returns.
 * Range queries fill the cache from the backend and then answer from the cache. Permission checks
 * depend on the entity type, and a bulk check can prompt the user about failures. A map from event
 * id to expiry time suppresses reminders, and the day query reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_____x_xxxxxx__xx___x.___x__x____xxxxxxxxx___;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;

namespace WelreLio._x_____x_xxxxxx__xx___x
{
	public partial class _xx__x_xx__xx_x_____xx
	{
		/// <summary>
		/// Passes the four ids and the edit straight to the backend without checking them.
		/// </summary>
		public _x__x_xxx__xx___xx_xxx_x _x_x_xxxxxx_____x___(System.Guid firstId, System.Guid secondId, System.Guid thirdId, System.Guid fourthId, _x_xxx__xxx_xx__xxxxx_ eventEdit)
		{
			return __xxx_x___xx___xxxx_xx_x._x_xxxxx_xxxx_x___xxx_(firstId, secondId, thirdId, fourthId, eventEdit);
		}

		public _x__x_____x__x_xx__xxxxx __xxx_xx__x_x_x__x___xx_(System.Guid id, List<System.Guid> calendarEventIds)
		{
			return __xxx_x___xx___xxxx_xx_x.__x_x__xxx_xx____x_x_xx(id, calendarEventIds);
		}

		public _x__x_____x__x_xx__xxxxx ______xxx___x_xxxxxx__(System.Guid calendarEventId)
		{
			// Wraps the single id in a one-element list so it uses the same backend call and first
			// argument as the list overload below.
			return __xxx_x___xx___xxxx_xx_x._xx____x__x__x____x_x___(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, new List<System.Guid>() { calendarEventId });
		}

		public _x__x_____x__x_xx__xxxxx _x________xxx_x_x_xx__x_(List<System.Guid> calendarEventIds)
		{
			return __xxx_x___xx___xxxx_xx_x._xx____x__x__x____x_x___(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, calendarEventIds);
		}

		public _xx_xx____x_xx_x_xxx___x<List<System.Guid>> _xxxxxx_x_x_____xxx_x(System.Guid calendarEventId, System.Guid linkId, _x_xxx__xxx_xx__xxxxx_ eventEdit)
		{
			// Uses the same one-element-list wrapping as the single-id method above, so one event
			// and many events go through one backend call.
			return __xxx_x___xx___xxxx_xx_x.__x__x___x_xxxxxx_____(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, new List<System.Guid>() { calendarEventId }, linkId, eventEdit);
		}

		public _xx_xx____x_xx_x_xxx___x<List<System.Guid>> __xxxxx_xx_x___x__xxx_xx(List<System.Guid> calendarEventIds, System.Guid recurringEventId, _x_xxx__xxx_xx__xxxxx_ eventEdit)
		{
			return __xxx_x___xx___xxxx_xx_x.__x__x___x_xxxxxx_____(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, calendarEventIds, recurringEventId, eventEdit);
		}

		public bool __x___x___xx_x_xx_____x_()
		{
			return _x_xxx___xxx_xx_xx_x___._xx_x_xxx__x_x__x__x__.__xx__x_xxx_xxx_xxxxxxx_;
		}

		public bool __xxx___x___xxx____xx_()
		{
			// True only when the mode equals All; any other value gives false.
			return _x_xxx___xxx_xx_xx_x___._xx_x_xxx__x_x__x__x__.__xxx_xxxx_x___x__xx____ == _xxxxxxxx_x__x_xxx_xx_x.All;
		}

		public bool __xxxxx___x_____xx__()
		{
			// The cast throws InvalidCastException if the held object is of a different type.
			return __x_x_xx______xxx___x_x_(_xxxx___x___x_x___xx___x.RecurringCalendarEvent, ((_x___x___xx_xxxxx__x__x_)_x___x_xxx___xx__x_x_x_x).Id);
		}

		/// <summary>
		/// For CalendarEvent, loads the event; if the load does not succeed it logs with code 4164
		/// and returns false, otherwise both ids on the event's Link must pass the check.
		/// RecurringCalendarEvent checks the id itself. Any other entity type throws
		/// InvalidOperationException with the type name appended.
		/// </summary>
		public bool __x_x_xx______xxx___x_x_(_xxxx___x___x_x___xx___x entityType, System.Guid id)
		{
			if (entityType == _xxxx___x___x_x___xx___x.CalendarEvent)
			{
				var calEvent = _x__xxxxxx___xx__xxxx_(id);
				if (!calEvent._x_xx__x_x__x_xx____x())
				{
					____x___x___x__x_xx_xx.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x__x__xxx__x__x__xxx_xx("ÒùñãÉÝÏ\u0087§¤¾ª\u009CÌ\u0090\u009Blg\u007Fc>WIGH(-93}\u0008\u0002\u001C\u0012\u00A0ü¾è", "®^Ò±\u0015µè´=æÂW|U¿\u0011\u0085"), new object[] { id }), 4164);
					return false;
				}

				// && short-circuits, so ThoughtIdB is not checked once ThoughtIdA fails.
				return _xx_xx__xxxxxxxx_xxxxx_x(calEvent.Link.ThoughtIdA) &&
						_xx_xx__xxxxxxxx_xxxxx_x(calEvent.Link.ThoughtIdB);
			}

			if (entityType == _xxxx___x___x_x___xx___x.RecurringCalendarEvent)
			{
				return _xx_xx__xxxxxxxx_xxxxx_x(id);
			}

			throw new InvalidOperationException(_x__x__xxx__x__x__xxx_xx("bIAXR0k6<\u0014\u0002\u001C\u0018\u0015íï±ýûÏÙÕÙ«¥¹£§Å\u0083\u0095Úggd~j\\\u000CGC1-uv", "\u0091´V\u0084£[fç:HK_Ñ") + entityType.ToString());
		}

		private bool _xx_xx__xxxxxxxx_xxxxx_x(System.Guid thoughtId)
		{
			// thoughtId is not read, so the result is the same shared flag returned a few methods
			// earlier.
			return _x_xxx___xxx_xx_xx_x___._xx_x_xxx__x_x__x__x__.__xx__x_xxx_xxx_xxxxxxx_;
		}

		public bool ____xx___x_x_xxxx__x___(System.Guid id)
		{
			if (!__x_x_xx______xxx___x_x_(_xxxx___x___x_x___xx___x.RecurringCalendarEvent, id))
			{
				// On failure, shows a message built from two localized texts before returning
				// false.
				_x_x____x_xxxx__x______x._x___xxxxxx_x_xx_x_x___x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("mYVR*+}\u001B\u0002\u000B\n\u0005\u000EÀîüðÅÃ\u0080áÕ·¦´", "Wsðm¿I"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("", ""), 0, false));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Checks every id in the recurring-event collection and collects the failures. Example
		/// with five ids: zero failures returns true; two failures lead to a prompt; five failures
		/// show a message. All three non-silent outcomes other than zero failures return false. In
		/// silent mode nothing is shown, and the result is just whether nothing failed.
		/// </summary>
		public bool _____xx_xxxxx_x__xxx__(bool silent)
		{
			List<System.Guid> errored = new List<System.Guid>();

			foreach (var recurringId in _xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__)
			{
				if (!__x_x_xx______xxx___x_x_(_xxxx___x___x_x___xx___x.RecurringCalendarEvent, recurringId))
				{
					errored.Add(recurringId);
				}
			}

			if (!silent)
			{
				if (errored.Count == 0)
				{
					return true;
				}
				// errored only holds ids from the same collection, so a smaller count means at
				// least one id passed. That is the only case in which the prompt is offered.
				if (errored.Count < _xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__.Count)
				{
					if (_x_x____x_xxxx__x______x._xxxxx____x_xxx_x(_x_xx_xxxx_x_x_xx___x_x.
							______x____xx_x_x__xx_xx(_x__x__xxx__x__x__xxx_xx("", "]~\u0088yÆý")
							, 0
							, false
						) ,
						_x_xx_xxxx_x_x_xx___x_x.
						______x____xx_x_x__xx_xx(_x__x__xxx__x__x__xxx_xx("\u0001%26\u000E\u000FA7\u001EçîáêäÂÀÜÙ§ä\u0082·²\u0083¾\u0091\u0097fie}{rE[N%!$$", "\u00801`3f¿\u000Cíü\u0089t")
							, 0
							, false
						) ,
						new string [] {
							_x_xx_xxxx_x_x_xx___x_x.
							______x____xx_x_x__xx_xx(_x__x__xxx__x__x__xxx_xx("ÈäìëÉÃ\u009Aô\u0089", "i\u0002-ñ/w,à")
								, 0
								, false
							),
							_x_xx_xxxx_x_x_xx___x_x.
							______x____xx_x_x__xx_xx(_x__x__xxx__x__x__xxx_xx("", "")
								, 0
								, false
							)
						}
					) == _x_xx_xxxx_x_x_xx___x_x.
						______x____xx_x_x__xx_xx(_x__x__xxx__x__x__xxx_xx("\\PXGU/f\0\u001D", "")
							, 0
							, false
						))
					{
						// Runs only when the chosen answer equals the localized text compared
						// against. It passes just the failed ids with two true flags, and the
						// method still returns false afterwards.
						_xx_x_x_x_x__x_xxx___x__._xxxxxxxxx_x____xx_xx_x_(errored, true, true);
					}
					return false;
				}

				// Every id failed, so a message is shown instead of a prompt.
				_x_x____x_xxxx__x______x._x___xxxxxx_x_xx_x_x___x(_x_xx_xxxx_x_x_xx___x_x.
						______x____xx_x_x__xx_xx(_x__x__xxx__x__x__xxx_xx("CgtpLM\u001Fy\\%('(&\u000C\u001E\u001E\u001Bá¢ÇóÕÄÊ", "")
						, 0
						, false
					) ,
					_x_xx_xxxx_x_x_xx___x_x.
					______x____xx_x_x__xx_xx(_x__x__xxx__x__x__xxx_xx("", "ÚÖ¾G\u0016Uò©?¶oæ\u000F)ã")
						, 0
						, false
					)
				);
				return false;
			}

			if (errored.Count == 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// A cache hit is wrapped into a result without calling the backend. A backend result is
		/// stored only when it succeeded and carries an event, and a failed result is returned to
		/// the caller as is.
		/// </summary>
		public __x_xxxx____x_xxx__xx_ ___x____xxx_xx_x_x_x_x_x(System.Guid id)
		{
			_____xx___xxx_x__xxxxx einfo = null;

			einfo = _x____x_xx____xx_____x.__xxxxx_x_xxx_______xxx.__x_x__xx_xx____x_xxx_(id);
			if (einfo != null)
			{
				return __x_xxxx____x_xxx__xx_.____x_xx__x_xx_xx_xxx__x(einfo);
			}

			var result = __xxx_x___xx___xxxx_xx_x.___xx__x_xxx_xx__xx_x_x_(___x_x______x_x__x, id);
			if (result._x_xx__x_x__x_xx____x() && result.CalendarEvent != null)
			{
				_x____x_xx____xx_____x.__xxxxx_x_xxx_______xxx._x___xx__xx__xx_x_x_x__(result.CalendarEvent);
			}

			return result;
		}

		public _____xx___xxx_x__xxxxx _x____xx_x__x____xxx___(_____xx___xxx_x__xxxxx calendarEvent)
		{
			__x_xxxx____x_xxx__xx_ result;
			// RecurringEventId.Value throws if the event has no recurring id, so callers must pass
			// an event that belongs to a recurring series.
			result = ___x____xxx_xx_x_x_x_x_x(calendarEvent.RecurringEventId.Value);
			return result.CalendarEvent;
		}

		public _xxxxx________x_x_xx_xxx __xxx_____xxxxxx__xxxxxx(System.Guid calendarEventId)
		{
			return __xxx_x___xx___xxxx_xx_x.___xx_xxx_xx_xxx__x_xx_x(___x_x______x_x__x, calendarEventId);
		}

		public _xx_xx____x_xx_x_xxx___x<List<System.Guid>> __x_x_xxx_x_xxx_x_x_xx(System.Guid calendarEventId)
		{
			return __xxx_x___xx___xxxx_xx_x._x_x__x__xx__x_xx_x(___x_x______x_x__x, calendarEventId);
		}

		public _xxxxx________x_x_xx_xxx __x___xx__x_xx_x_x_xxxx_()
		{
			return __xxx_x___xx___xxxx_xx_x.__x_x__xxx_xx_xx___xxxxx(___x_x______x_x__x);
		}

		/// <summary>
		/// Returns an empty result when the span exceeds 455 days and virtual events are not
		/// requested, or when the cache owner is null. A 500-day span is refused unless
		/// showVirtualEvents is true, while a 60-day span goes on. The final answer always comes
		/// from the cache for the original start to end, so a failed backend call still yields
		/// whatever is cached.
		/// </summary>
		public _xxxxx________x_x_xx_xxx __xx_xxx_xxxx__xx_xx__(System.DateTime start, System.DateTime end, bool showVirtualEvents = false)
		{
			TimeSpan timeSpan = end - start;
			if ((!showVirtualEvents && timeSpan.TotalDays > 455) || _x____x_xx____xx_____x == null)
				return _xxxxx________x_x_xx_xxx._xxxx_xxxxxx_xxxx_x__xxx(new List<_____xx___xxx_x__xxxxx>());

			DateTime? startDate, endDate;
			// The cache sets startDate and endDate through out parameters. A null startDate skips
			// the backend fetch below.
			_x____x_xx____xx_____x.__xxxxx_x_xxx_______xxx.___xx_xx___x_xx_xx_xxx(start, end, out startDate, out endDate);
			// When the cache flag is false, it is first filled with every event loaded from the
			// in-memory source, and only a successful load is stored.
			if (!_x____x_xx____xx_____x.__xxxxx_x_xxx_______xxx._x____xxx_xxxxx__x)
			{
				var inMemResults = _x_xxx___xxx_xx_xx_x___.___xx_xxx_xxxx__xx_xx_x.__x_x__xxx_xx_xx___xxxxx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx);
				if (inMemResults._x_xx__x_x__x_xx____x())
				{
					_x____x_xx____xx_____x.__xxxxx_x_xxx_______xxx.__x_xxxx_x___x_xxxxx_x_x(inMemResults.CalendarEvents);
				}
			}

			if (startDate != null)
			{
				// The fetched window runs 30 days past endDate, so the cache holds more than the
				// range that was asked for.
				DateTime newEndDate = endDate.Value + TimeSpan.FromDays(30);
				var result = __xxx_x___xx___xxxx_xx_x._xx_x__x_xx___x_x__x___(___x_x______x_x__x, startDate.Value, newEndDate);
				if (result._x_xx__x_x__x_xx____x() && result.CalendarEvents != null)
				{
					_x____x_xx____xx_____x.__xxxxx_x_xxx_______xxx.__x_xxx______x__x_x___x_(result.CalendarEvents, startDate.Value, newEndDate);
				}
			}

			return _xxxxx________x_x_xx_xxx._xxxx_xxxxxx_xxxx_x__xxx(_x____x_xx____xx_____x.__xxxxx_x_xxx_______xxx._x_xxx_x______x_xxx_xx(start, end));
		}

		public _xxxxx________x_x_xx_xxx _xxxx__x___x____x___x_x(System.DateTime day)
		{
			// 40320 minutes is 28 days, so the window spans 56 days centred on day. Events are
			// then kept only if their reminder is due at day and they are not suppressed.
			var result = __xx_xxx_xxxx__xx_xx__(day - TimeSpan.FromMinutes(40320), day + TimeSpan.FromMinutes(40320), showVirtualEvents: false);
			if (!result._x_xx__x_x__x_xx____x())
				return result;

			result.CalendarEvents = result.CalendarEvents.Where(calendarEvent => { return ___xx_xx_xx__xxxx___xx(calendarEvent, day) && !_x_xx_________xxx__xx_x_(calendarEvent.Id); }).ToList();
			return result;
		}

		public bool _x_xx_________xxx__xx_x_(System.Guid calendarEventId)
		{
			// An entry suppresses the event only while its expiry is later than local
			// DateTime.Now. Expired entries stay in the map but no longer count.
			return __x_x__xx_xxxx___x_x_x_.ContainsKey(calendarEventId) && __x_x__xx_xxxx___x_x_x_[calendarEventId] > DateTime.Now;
		}

		/// <summary>
		/// A reminder is due once the start minus ReminderMinutes is earlier than utcNow converted
		/// to local time. For example, a start of 10:00 with 15 minutes is due after 9:45. Events
		/// without ReminderMinutes and dismissed events give false.
		/// </summary>
		public bool ___xx_xx_xx__xxxx___xx(_____xx___xxx_x__xxxxx calendarEvent, System.DateTime utcNow)
		{
			if (calendarEvent.ReminderMinutes != null)
			{
				if (calendarEvent.LocalStartDateTime - TimeSpan.FromMinutes((double)calendarEvent.ReminderMinutes) < utcNow.ToLocalTime())
				{
					return !calendarEvent.IsDismissed;
				}
			}

			return false;
		}

		/// <summary>
		/// Adds the id, or replaces its earlier expiry, so the latest call decides how long the
		/// event stays suppressed.
		/// </summary>
		public void _xx_xxx_xxxx__x_x__xx_x_(System.Guid calendarEventId, System.DateTime deactivateEnd)
		{
			if (__x_x__xx_xxxx___x_x_x_.ContainsKey(calendarEventId))
			{
				__x_x__xx_xxxx___x_x_x_[calendarEventId] = deactivateEnd;
			}
			else
			{
				__x_x__xx_xxxx___x_x_x_.Add(calendarEventId, deactivateEnd);
			}
		}

		public __x_xxxx____x_xxx__xx_ ___x_x_xx_x_x__x____xxx_(_____xx___xxx_x__xxxxx calendarEvent)
		{
			return __xxx_x___xx___xxxx_xx_x._xxx_x__x___xxxxx__x__x(___x_x______x_x__x, calendarEvent);
		}

		public _x__x_____x__x_xx__xxxxx _x__xxxxxx_xxx_x_____xx_(_____xx___xxx_x__xxxxx calendarEvent, _x____xxx___x__x______x detail, _x__xxxxx_xxxxxxx____xx_ settings)
		{
			// A virtual event goes to the backend by its recurring event id and its local start
			// time. A stored event goes by its own id with a null time.
			if (calendarEvent.IsVirtual)
			{
				return __xxx_x___xx___xxxx_xx_x.__x_xx___x_x__x___x__x_x(___x_x______x_x__x, calendarEvent.RecurringEventId.Value, calendarEvent.LocalStartDateTime, detail, settings);
			}
			else
			{
				return __xxx_x___xx___xxxx_xx_x.__x_xx___x_x__x___x__x_x(___x_x______x_x__x, calendarEvent.Id,
										default(DateTime?),
										detail,
										settings);
			}
		}

		public _xx_xx____x_xx_x_xxx___x<int> ___xx_xxxxx____x_xx_xx_x(List<_____xx___xxx_x__xxxxx> calendarEvents, Action<int> progress)
		{
			return __xxx_x___xx___xxxx_xx_x._x___x_x___x___xx__xx__(___x_x______x_x__x, calendarEvents, progress);
		}

		public void _xxx_x__xx___xx__xxx_xx_(System.Collections.Generic.HashSet<System.Guid> putIds, System.Collections.Generic.HashSet<System.Guid> removeIds)
		{
			// Removal runs before the refresh, so an id found in both sets is cached again if its
			// fetch succeeds. A put id whose fetch fails or has no event is not re-added.
			_x____x_xx____xx_____x.__xxxxx_x_xxx_______xxx.__xx__xxxx__x__xxx_____x(removeIds);

			// Refresh the ID's passed to us, if we have them.
			foreach (var id in putIds)
			{
				var remoteResult = __xxx_x___xx___xxxx_xx_x.___xx__x_xxx_xx__xx_x_x_(___x_x______x_x__x, id);
				if (remoteResult._x_xx__x_x__x_xx____x() && remoteResult.CalendarEvent != null)
				{
					_x____x_xx____xx_____x.__xxxxx_x_xxx_______xxx._x_x_____xxxx___xx__xx_(remoteResult.CalendarEvent);
				}
			}

			// Called after both the removal and the refresh have finished.
			_x__xxx__x_x_x__x__x_xx_._xx_xxxxxx___x_xx_xxx_x();
		}
	}
}
