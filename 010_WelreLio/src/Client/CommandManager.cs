/*
 * Part of a command layer that answers link, thought and calendar queries and guards saving and
 * exporting. Most link and thought calls pass straight to __xx_xx_x_x_xx________x_ with the brain
 * id held by _xxx_x____x__xxxxx_x___. Before pending changes are saved, each pending thought id
 * goes through EntityExists, and the user may be asked what to do. Calendar reads go to
 * _localStore first and fetch only what is missing, so GetDueReminders depends on
 * GetCalendarEvents filling that cache. Export bundles are read from the brain's local files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Common.Diagnostics;
using WelreLio.Core;
using WelreLio.Core.Models;
using WelreLio.Core.Responses;
using WelreLio.Core.Storage;

namespace WelreLio.Client
{
	public abstract partial class CommandManager
	{
	    /// <summary>
	    /// Decodes a stored text with its key through EncodedStringTable, giving the log, message
	    /// and choice texts used below.
	    /// </summary>
	    private static string DecryptString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		#region links
		public LinkResponse GetLinkAt(int index, Guid thoughtId)
		{
			return __xx_xx_x_x_xx________x_.GetLinkAt(_xxx_x____x__xxxxx_x___.BrainId, thoughtId, index);
		}

		public LinkResponse GetLinkBetween(Guid thoughtIdA, Guid thoughtIdB)
		{
			return __xx_xx_x_x_xx________x_.GetLinkBetween(_xxx_x____x__xxxxx_x___.BrainId, thoughtIdA, thoughtIdB);
		}

		public LinkResponse GetLinkByKey(string key)
		{
			return __xx_xx_x_x_xx________x_.GetLinkByKey(_xxx_x____x__xxxxx_x___.BrainId, key);
		}

		/// <summary>
		/// Unlike the other link calls, this one takes the brain id from its caller instead of the
		/// current brain.
		/// </summary>
		public LinkResponse CreateLink(Guid brainId, Guid thoughtIdA, Guid thoughtIdB, Guid linkTypeId, LinkRelation relation)
		{
			return __xx_xx_x_x_xx________x_.CreateLink(brainId, thoughtIdA, thoughtIdB, linkTypeId, relation);
		}
		#endregion

		#region thoughts
		public ThoughtListResponse GetThoughtsFromBrain(Guid brainId, List<Guid> thoughtIds)
		{
			return __xx_xx_x_x_xx________x_.GetThoughtsFromBrain(brainId, thoughtIds);
		}

		public ThoughtListResponse GetThought(Guid thoughtId)
		{
			// Wraps the single id in a one-item list, so the result is still a list response.
			return __xx_xx_x_x_xx________x_.GetThoughts(_xxx_x____x__xxxxx_x___.BrainId, new List<Guid>() { thoughtId });
		}

		public ThoughtListResponse GetThoughts(List<Guid> thoughtIds)
		{
			return __xx_xx_x_x_xx________x_.GetThoughts(_xxx_x____x__xxxxx_x___.BrainId, thoughtIds);
		}

		public Response<List<Guid>> GetRelatedThoughtIds(Guid thoughtId, Guid linkTypeId, LinkRelation relation)
		{
			return __xx_xx_x_x_xx________x_.GetRelatedThoughtIds(_xxx_x____x__xxxxx_x___.BrainId, new List<Guid>() { thoughtId }, linkTypeId, relation);
		}

		public Response<List<Guid>> GetRelatedThoughtIds(List<Guid> thoughtIds, Guid linkTypeId, LinkRelation relation)
		{
			return __xx_xx_x_x_xx________x_.GetRelatedThoughtIds(_xxx_x____x__xxxxx_x___.BrainId, thoughtIds, linkTypeId, relation);
		}
		#endregion

		#region validity
		public bool IsBrainAvailable()
		{
			return _xxx_x____x__xxxxx_x___.Brain.IsAvailable;
		}

		public bool IsBrainReadOnly()
		{
			return _xxx_x____x__xxxxx_x___.Brain.IsReadOnly;
		}

		public bool HomeThoughtExists()
		{
			return EntityExists(EntityKind.Thought, _x____xxxx_xxx___.Id);
		}

		/// <summary>
		/// A link counts as existing only if it can be fetched and both endpoints pass
		/// ThoughtExists; a failed fetch is logged and gives false. Any kind other than Link or
		/// Thought throws, with the kind's name added to the message.
		/// </summary>
		public bool EntityExists(EntityKind kind, Guid entityId)
		{
			if (kind == EntityKind.Link)
			{
				LinkResponse response = GetLink(entityId, true);
				if (!response.IsSuccess())
				{
					__x_x_____x_xx_xxxxx_x__.Log(LogText.Format(DecryptString("", "á%.qà½í9\u0085ó3²\u0016K$ê"), new object[] { entityId }), 3335);
					return false;
				}
				return ThoughtExists(response.Link.ThoughtIdA) && ThoughtExists(response.Link.ThoughtIdB);
			}
			if (kind == EntityKind.Thought)
			{
				return ThoughtExists(entityId);
			}
			throw new InvalidOperationException(DecryptString("cF@[S7j5=+\u0003\u001F\u0019\u0012ìì°òúÌØÒØ¨¤¦¢¤Ä\u0084\u0094Ùdf{\u007Fi]\u000BF@0\"tu", "ÙõÀ\u008F\u0010-Rð¸<Ôúá") + kind.ToString());
		}

		private bool ThoughtExists(Guid thoughtId)
		{
			return _xxx_x____x__xxxxx_x___.Brain.IsAvailable;
		}

		/// <summary>
		/// Shows a localized message before returning false, so callers only need to stop on false.
		/// </summary>
		public bool ValidateThought(Guid thoughtId)
		{
			if (!EntityExists(EntityKind.Thought, thoughtId))
			{
				_xx__xx__xxxxx__xxxxx_xx.ShowMessage(Localizer.GetText(DecryptString("¢\u0084\u0095\u0097lm?Y|EHGH\u0006,>>;\u0001B'\u0013õäê", "\u00A0ËÅ´ªk\u0018"), 0, false), Localizer.GetText(DecryptString("", "^¢§d«!"), 0, false));
				return false;
			}
			return true;
		}

		/// <summary>
		/// With silent set, only the result is given: true when every pending thought passes
		/// EntityExists, including when none are pending. Without silent, a mix of valid and
		/// invalid ids asks the user, and the invalid ones are discarded only if the chosen answer
		/// matches the expected localized text. If every id is invalid, a message is shown instead.
		/// Both of these cases return false, so the caller does not save on that call.
		/// </summary>
		public bool CanSavePendingChanges(bool silent)
		{
			List<Guid> invalidIds = new List<Guid>();
			foreach (Guid id in _pendingChanges.ThoughtIds)
			{
				if (!EntityExists(EntityKind.Thought, id))
				{
					invalidIds.Add(id);
				}
			}

			if (!silent)
			{
				if (invalidIds.Count == 0)
				{
					return true;
				}
				if (invalidIds.Count < _pendingChanges.ThoughtIds.Count)
				{
					if (_xx__xx__xxxxx__xxxxx_xx.AskChoice(Localizer.GetText(DecryptString("pR#%?0p$\u000F\u0010\u001FòûËóóÍÎÖ\u0097\u0094®º¹¹", "ÙZC¼Ô\u0005OÁ"), 0, false),
						Localizer.GetText(DecryptString("VpAKAR\u0012\u0002)2=,\u0015)\u0011\u0015ëìô¹ÍÊÁÖé¤¤ªµ©\u0081\u008F¦\u0091n}h~iW", ".\u009CÛkE\u0013¥<ÃÂ¶ð"), 0, false),
						new string[] { Localizer.GetText(DecryptString("ôÈ°¿½·Î¨¥", ""), 0, false), Localizer.GetText(DecryptString("`\\DCQ+b\u0010;\u000F\u000B\n\u001A", "qSöf\r["), 0, false) })
						== Localizer.GetText(DecryptString("°\u008Cu|`x3k`", "\u0095'*\u000C"), 0, false))
					{
						_pendingChanges.Discard(invalidIds, true, true);
					}
					return false;
				}
				_xx__xx__xxxxx__xxxxx_xx.ShowMessage(Localizer.GetText(DecryptString("]IFBZ[m\u000B2;:\u0015\u001E0\u001Eìàõó°ñÅÇÖ¤", "Ñ~¶\u0012ôk\u0084"), 0, false), Localizer.GetText(DecryptString("\u0084®¯¹³\u0084Ä°\u009Bcb}fXFDX][h\u000C871\u000C\u001C\u0012\u001Dñé÷ÎÉÇÚÑÕ°¸", ""), 0, false));
				return false;
			}

			return invalidIds.Count == 0;
		}
		#endregion

		#region export and search
		/// <summary>
		/// Reads the thoughts, links and attachments files from the local sync area into one
		/// bundle. The readers are nested so all three are disposed when the bundle is returned or
		/// a read throws.
		/// </summary>
		public ThoughtExport.Bundle CreateExportBundle(Guid brainId, Guid thoughtId)
		{
			ThoughtExport.Bundle bundle = new ThoughtExport.Bundle();
			bundle.Header = new ExportHeader(_xxx_x____x__xxxxx_x___.UserId, _xxx_x____x__xxxxx_x___.Brain.Name, thoughtId, thoughtId.ToString(), ExportScope.Thought, true);
			using (StreamReader thoughtsReader = _x_xx_x_xxxxx_xxx__xx__.OpenFileReader(brainId, SyncFileArea.Local, BrainFileNames.Thoughts))
			{
				// Thoughts go into a HashSet, so entries that are equal under Thought's equality
				// are kept once.
				bundle.ThoughtSets.Add(new HashSet<Thought>(JsonLines.Read<Thought>(thoughtsReader)));
				using (StreamReader linksReader = _x_xx_x_xxxxx_xxx__xx__.OpenFileReader(brainId, SyncFileArea.Local, BrainFileNames.Links))
				{
					foreach (Link link in JsonLines.Read<Link>(linksReader))
					{
						bundle.Links.Add(link);
					}
					using (StreamReader attachmentsReader = _x_xx_x_xxxxx_xxx__xx__.OpenFileReader(brainId, SyncFileArea.Local, BrainFileNames.Attachments))
					{
						foreach (Attachment attachment in JsonLines.Read<Attachment>(attachmentsReader))
						{
							bundle.Attachments.Add(attachment);
						}
						// Registers the brain directory under the header's id so the bundle can be
						// matched to its files later.
						_______x_xxxx_xxx_x_xxxx.RegisterBrainDirectory(bundle.Header.Id, _x_xx_x_xxxxx_xxx__xx__.GetBrainDirectory(brainId));
						return bundle;
					}
				}
			}
		}

		public SearchResponse Search(string query, Guid brainId)
		{
			return Search(query, brainId, false);
		}
		#endregion

		#region calendar events
		/// <summary>
		/// Cache-first: a cached event is returned without a call. Only a successful response with
		/// a non-null event is saved, so failures are fetched again next time.
		/// </summary>
		public CalendarEventResponse GetCalendarEvent(Guid eventId)
		{
			CalendarEvent cachedEvent = _localStore.CalendarEvents.Find(eventId);
			if (cachedEvent != null)
			{
				return CalendarEventResponse.FromEvent(cachedEvent);
			}

			CalendarEventResponse response = __xx_xx_x_x_xx________x_.GetCalendarEvent(______xx_x_x_x_xxxx__x, eventId);
			if (response.IsSuccess() && response.CalendarEvent != null)
			{
				_localStore.CalendarEvents.Save(response.CalendarEvent);
			}
			return response;
		}

		/// <summary>
		/// The event must have a RecurringEventId; reading Value on a null one throws
		/// InvalidOperationException.
		/// </summary>
		public CalendarEvent GetRecurringParent(CalendarEvent calendarEvent)
		{
			return GetCalendarEvent(calendarEvent.RecurringEventId.Value).CalendarEvent;
		}

		public CalendarEventsResponse GetCalendarEventsForThought(Guid thoughtId)
		{
			return __xx_xx_x_x_xx________x_.GetCalendarEventsForThought(______xx_x_x_x_xxxx__x, thoughtId);
		}

		public Response<List<Guid>> GetThoughtIdsForCalendarEvent(Guid eventId)
		{
			return __xx_xx_x_x_xx________x_.GetThoughtIdsForCalendarEvent(______xx_x_x_x_xxxx__x, eventId);
		}

		public CalendarEventsResponse GetRecurringCalendarEvents()
		{
			return __xx_xx_x_x_xx________x_.GetRecurringCalendarEvents(______xx_x_x_x_xxxx__x);
		}

		public CalendarEventsResponse GetCalendarEvents(DateTime start, DateTime end, bool ignoreRangeLimit = false)
		{
			TimeSpan range = end - start;
			// Spans over 455 days give an empty result unless the limit is waived. A null
			// _localStore also gives an empty result, because the cache is needed below.
			if ((!ignoreRangeLimit && range.TotalDays > 455d) || _localStore == null)
			{
				return CalendarEventsResponse.FromEvents(new List<CalendarEvent>());
			}

			_localStore.CalendarEvents.GetMissingRange(start, end, out DateTime? missingStart, out DateTime? missingEnd);

			// Recurring events are loaded once through Api. If that call fails, the flag stays
			// unset and the next call tries again.
			if (!_localStore.CalendarEvents.RecurringLoaded)
			{
				CalendarEventsResponse recurringEvents = _xxx_x____x__xxxxx_x___.Api.GetRecurringCalendarEvents(_xxx_x____x__xxxxx_x___.BrainId);
				if (recurringEvents.IsSuccess())
				{
					_localStore.CalendarEvents.SaveRecurring(recurringEvents.CalendarEvents);
				}
			}

			if (missingStart.HasValue)
			{
				// The fetch runs 30 days past the missing end. For example, if the missing part
				// ends on day 10, days up to day 40 are fetched and saved as covered, so nearby
				// later requests may need no call.
				DateTime fetchEnd = missingEnd.Value + TimeSpan.FromDays(30d);
				CalendarEventsResponse fetchedEvents = __xx_xx_x_x_xx________x_.GetCalendarEventsInRange(______xx_x_x_x_xxxx__x, missingStart.Value, fetchEnd);
				if (fetchedEvents.IsSuccess() && fetchedEvents.CalendarEvents != null)
				{
					_localStore.CalendarEvents.SaveRange(fetchedEvents.CalendarEvents, missingStart.Value, fetchEnd);
				}
			}

			// The result always comes from the cache, so anything not fetched or saved above is
			// simply absent.
			return CalendarEventsResponse.FromEvents(_localStore.CalendarEvents.GetRange(start, end));
		}

		public CalendarEventsResponse GetDueReminders(DateTime now)
		{
			// 40320 minutes is 28 days on each side, a 56-day window that stays under the 455-day
			// limit.
			CalendarEventsResponse response = GetCalendarEvents(now - TimeSpan.FromMinutes(40320d), now + TimeSpan.FromMinutes(40320d), false);
			if (!response.IsSuccess())
			{
				return response;
			}
			response.CalendarEvents = response.CalendarEvents
				.Where(calendarEvent => IsReminderDue(calendarEvent, now) && !IsReminderSnoozed(calendarEvent.Id))
				.ToList();
			return response;
		}

		public bool IsReminderSnoozed(Guid eventId)
		{
			// An event counts as snoozed only while its stored time is later than the current
			// local time. Once that time passes, the entry no longer hides the reminder.
			return ___x___xx____xxx_xxxx_.ContainsKey(eventId) && ___x___xx____xxx_xxxx_[eventId] > DateTime.Now;
		}

		/// <summary>
		/// A reminder is due once its start time minus the reminder minutes is earlier than now in
		/// local time. For example, a 10:00 start with 15 minutes is due after 9:45 unless
		/// dismissed. An event with no reminder minutes is never due.
		/// </summary>
		public static bool IsReminderDue(CalendarEvent calendarEvent, DateTime now)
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
		#endregion
	}
}
