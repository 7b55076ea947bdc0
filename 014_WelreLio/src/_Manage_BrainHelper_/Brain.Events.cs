/*
 * Handles calendar event reads, calendar event creation, text search-and-replace and the recording
 * of brain change events for a session. Each read method first checks that the connection search
 * is ready. It then opens a BrainDbContext for a single query and turns any exception into a
 * logged failure result. Change recording keeps the last recorded event in the
 * ____x_x__xxxxx__xx__xx_ field, so that quick note edits can be merged into one entry. GetWordIds
 * runs a scoped database search, filters the hits by an optional id set and builds the replaced
 * text for each hit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio._Manage_BrainHelper_.Data;
using WelreLio._Manage_BrainHelper_.DataStructure;
using WelreLio._Manage_BrainHelper_.OperationResults;
using WelreLio.Diagnostics.Logging;

namespace WelreLio._Manage_BrainHelper_
{
	public partial class _BrainHelper_Controller
	{
		// Called in this class and defined nowhere: joined to the project decoder.
		private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

		/// <summary>
		/// Records a change as a BrainEvent in session memory and notifies listeners, merging
		/// consecutive ChangedNote events for the same source instead of adding new ones.
		/// </summary>
		private void _HandleBrainEvent(BrainSession _Session, Guid _SourceId, ThingKind _SourceKind, BrainEvent.ModificationType modType, string _AffectedFieldName, string details, Guid _TargetId, ThingKind _TargetKind, Guid _AffectingParameter, ThingKind _AffectingKind)
		{
			BrainEvent _NewEvent = BrainEvent.Create(_Session.UserId, _SourceId, _Session.ConnectionSearch.BrainId, _SourceKind, modType, _AffectedFieldName, details, _TargetId, _TargetKind, _AffectingParameter, _AffectingKind);
			bool shouldAdd = true;
			// Merging needs the same type and source as the previous event, the ChangedNote type
			// and a gap under five minutes. The field is replaced after every call, so the gap is
			// measured from the latest edit: edits at 0, 3 and 6 minutes all merge, although 6 is
			// past 5 from the first.
			if (____x_x__xxxxx__xx__xx_ != null && ____x_x__xxxxx__xx__xx_.ModType == modType && ____x_x__xxxxx__xx__xx_.SourceId == _SourceId && modType == BrainEvent.ModificationType.ChangedNote && _NewEvent.CreationDateTime - ____x_x__xxxxx__xx__xx_.CreationDateTime < TimeSpan.FromMinutes(5.0))
			{
				shouldAdd = false;
				// Taking the old id makes the update below overwrite the earlier stored entry
				// rather than create a second one.
				_NewEvent.Id = ____x_x__xxxxx__xx__xx_.Id;
			}
			if (shouldAdd)
			{
				_Session.DataMemory.AddItem<BrainEvent>(_NewEvent);
				// Notification is optional; with no handler service the change is only kept in
				// DataMemory.
				if (_Session.EventHandlerService != null)
				{
					_Session.EventHandlerService.SendBrainEvent<BrainEvent>(_NewEvent, DataChangeAction.Delete);
					_Session.EventHandlerService.BroadcastBrainEvent<BrainEvent>(_NewEvent, DataChangeAction.Insert);
				}
			}
			else
			{
				_Session.DataMemory.UpdateItem<BrainEvent>(_NewEvent, true, false);
				if (_Session.EventHandlerService != null)
				{
					// The session is sent the previous event object, while the broadcast carries
					// the new one that now shares its id.
					_Session.EventHandlerService.SendBrainEvent<BrainEvent>(____x_x__xxxxx__xx__xx_, DataChangeAction.Update);
					_Session.EventHandlerService.BroadcastBrainEvent<BrainEvent>(_NewEvent, DataChangeAction.Update);
				}
			}
			// Stored after both branches so the next call compares against the most recent change,
			// whether it was added or merged.
			____x_x__xxxxx__xx__xx_ = _NewEvent;
		}

		/// <summary>
		/// Returns NotReady without touching the database when the search isn't ready. Otherwise
		/// the context lives only for this lookup, and any failure, including failing to get the
		/// context, is logged and returned as a failed result holding the exception text.
		/// </summary>
		public CalendarEventResult GetCalendarEvent(DatabaseConnectionSearch _DatabaseConnectionSearch, Guid calendarEventId)
		{
			if (!_DatabaseConnectionSearch.IsReady)
			{
				return BrainDataOperationResultFactory<CalendarEventResult>.ExecuteNotReady();
			}
			try
			{
				using (BrainDbContext _brainDbContext = _xx_x_x__x___xx_____x_x.GetBrainDbContextOrThrow(_DatabaseConnectionSearch))
				{
					return CalendarEventResult.Execute(_brainDbContext.GetEntity<CalendarEvent>(calendarEventId));
				}
			}
			catch (Exception ex)
			{
				__xx_x_xxx_xxx___xx_x__x.LogError(LogMessage.Format(string.Concat(DecryptString("(\u0013\tÇêþüÎÃÏÇùµ¯¿¬ÿ\u0083\u0095\u0097\u009Es~xwq\u0006", ""), $"{ex}")));
				return BrainDataOperationResultFactory<CalendarEventResult>.ExecuteFailed(new[] { ex.ToString() });
			}
		}

		/// <summary>
		/// Same pattern as GetCalendarEvent; the date range goes straight to the context query.
		/// </summary>
		public CalendarEventListResult GetCalendarEvents(DatabaseConnectionSearch _DatabaseConnectionSearch, DateTime _StartDateTime, DateTime _EndDateTime)
		{
			if (!_DatabaseConnectionSearch.IsReady)
			{
				return BrainDataOperationResultFactory<CalendarEventListResult>.ExecuteNotReady();
			}
			try
			{
				using (BrainDbContext _brainDbContext = _xx_x_x__x___xx_____x_x.GetBrainDbContextOrThrow(_DatabaseConnectionSearch))
				{
					return CalendarEventListResult.Execute(_brainDbContext.GetCalendarEvents(_StartDateTime, _EndDateTime));
				}
			}
			catch (Exception ex)
			{
				__xx_x_xxx_xxx___xx_x__x.LogError(LogMessage.Format(string.Concat(DecryptString("", "\n-æ±¡\u0019¶è\u0092·Ê\u009FÑ"), $"{ex}")));
				return BrainDataOperationResultFactory<CalendarEventListResult>.ExecuteFailed(new[] { ex.ToString() });
			}
		}

		public CalendarEventListResult GetThoughtCalendarEvents(DatabaseConnectionSearch _DatabaseConnectionSearch, Guid thoughtId, bool includeLinked = true)
		{
			if (!_DatabaseConnectionSearch.IsReady)
			{
				return BrainDataOperationResultFactory<CalendarEventListResult>.ExecuteNotReady();
			}
			try
			{
				using (BrainDbContext _brainDbContext = _xx_x_x__x___xx_____x_x.GetBrainDbContextOrThrow(_DatabaseConnectionSearch))
				{
					// ToList forces enumeration while the context is still open, before the using
					// block disposes it.
					return CalendarEventListResult.Execute(_brainDbContext.GetThoughtCalendarEvents(thoughtId, includeLinked).ToList());
				}
			}
			catch (Exception ex)
			{
				__xx_x_xxx_xxx___xx_x__x.LogError(LogMessage.Format(string.Concat(DecryptString("", "ø³7úø=|¦"), $"{ex}")));
				return BrainDataOperationResultFactory<CalendarEventListResult>.ExecuteFailed(new[] { ex.ToString() });
			}
		}

		/// <summary>
		/// Only the ids are returned, wrapped in the generic result type.
		/// </summary>
		public BrainDataOperationResult<List<Guid>> GetCalendarEventIds(DatabaseConnectionSearch _DatabaseConnectionSearch, Guid thoughtId)
		{
			if (!_DatabaseConnectionSearch.IsReady)
			{
				return BrainDataOperationResultFactory<BrainDataOperationResult<List<Guid>>>.ExecuteNotReady();
			}
			try
			{
				using (BrainDbContext _brainDbContext = _xx_x_x__x___xx_____x_x.GetBrainDbContextOrThrow(_DatabaseConnectionSearch))
				{
					return BrainDataOperationResult<List<Guid>>.Execute(_brainDbContext.GetCalendarEventIds(thoughtId));
				}
			}
			catch (Exception ex)
			{
				__xx_x_xxx_xxx___xx_x__x.LogError(LogMessage.Format($"[GetCalendarEventIds] {ex}"));
				return BrainDataOperationResultFactory<BrainDataOperationResult<List<Guid>>>.ExecuteFailed(new[] { ex.ToString() });
			}
		}

		/// <summary>
		/// Loads every calendar event with no range limit.
		/// </summary>
		public CalendarEventListResult GetAllCalendarEvents(DatabaseConnectionSearch _DatabaseConnectionSearch)
		{
			if (!_DatabaseConnectionSearch.IsReady)
			{
				return BrainDataOperationResultFactory<CalendarEventListResult>.ExecuteNotReady();
			}
			try
			{
				using (BrainDbContext _brainDbContext = _xx_x_x__x___xx_____x_x.GetBrainDbContextOrThrow(_DatabaseConnectionSearch))
				{
					return CalendarEventListResult.Execute(_brainDbContext.GetAllCalendarEvents());
				}
			}
			catch (Exception ex)
			{
				__xx_x_xxx_xxx___xx_x__x.LogError(LogMessage.Format(string.Concat(DecryptString("\t0(1\u000F\u0012\r\rôäúüáÈÜÒÐ¡\u00AD¡\u009F\u0097\u008D\u0081\u0082\u008E%ikyDX[_R*k", "AAzQË"), $"{ex}")));
				return BrainDataOperationResultFactory<CalendarEventListResult>.ExecuteFailed(new[] { ex.ToString() });
			}
		}

		public CalendarEventResult CreateNewCalendarEvent(BrainSession _Session, CalendarEvent _newCalendarEvent)
		{
			// Checks IsConnected rather than the IsReady check the read methods use.
			if (!_Session.ConnectionSearch.IsConnected)
			{
				return BrainDataOperationResultFactory<CalendarEventResult>.ExecuteNotReady();
			}
			_Session.Trace(DecryptString("ýÁÒÒê\u0088\u00A0¼\u0081\u0093\u008B¶\u009Dhn|}AUkCY->", ""));
			// Counters are raised before the change is recorded; the recorded event uses a null
			// field name and the summary as its details.
			_IncreaseEventCounters(_Session, _newCalendarEvent);
			_HandleBrainEvent(_Session, _newCalendarEvent, BrainEvent.ModificationType.CreatedCalendarEvent, null, _newCalendarEvent.Summary);
			// Returns the same instance that was passed in.
			return CalendarEventResult.Execute(_newCalendarEvent);
		}

		/// <summary>
		/// There is no readiness check here, so an unavailable connection surfaces as an exception
		/// from GetBrainDbContextOrThrow rather than as a NotReady result.
		/// </summary>
		public BrainDataOperationResult<List<SearchedWord>> GetWordIds(BrainSession _Session, SearchScope searchScope, string searchPattern, string replacement, bool ignoreCase, bool regex, IEnumerable<Guid> searchIn)
		{
			List<SearchedWord> wordIds = new List<SearchedWord>();
			HashSet<Tuple<Guid, string>> foundWords;
			HashSet<Guid> searchedIds;
			// The context closes once the search returns, since the rest works only on the
			// returned set of id and text pairs.
			using (BrainDbContext _brainDbContext = _xx_x_x__x___xx_____x_x.GetBrainDbContextOrThrow(_Session.ConnectionSearch))
			{
				switch (searchScope)
				{
					case SearchScope.Thoughts:
						foundWords = _brainDbContext.SearchThoughts(searchPattern, ignoreCase, regex);
						break;
					case SearchScope.Notes:
						foundWords = _brainDbContext.SearchNotes(searchPattern, ignoreCase, regex);
						break;
					case SearchScope.Labels:
						foundWords = _brainDbContext.SearchLabels(searchPattern, ignoreCase, regex);
						break;
					case SearchScope.FileAttachments:
						foundWords = _brainDbContext.SearchAttachments(searchPattern, ignoreCase, regex, AttachmentKind.File);
						break;
					case SearchScope.LinkAttachments:
						foundWords = _brainDbContext.SearchAttachments(searchPattern, ignoreCase, regex, AttachmentKind.Link);
						break;
					// Any scope without a case here throws.
					default:
						throw new NotImplementedException();
				}
			}
			searchedIds = null;
			// A null searchIn means no filter, while an empty one filters out every hit.
			if (searchIn != null)
			{
				searchedIds = new HashSet<Guid>(searchIn);
			}
			foreach (Tuple<Guid, string> foundWord in foundWords)
			{
				if (searchedIds == null || searchedIds.Contains(foundWord.Item1))
				{
					// When regex is false the pattern is escaped so it matches literally; for
					// example, the pattern a.b replaces only the text a.b and not axb. Case
					// handling follows ignoreCase, as in the search.
					string processedText = Regex.Replace(foundWord.Item2, regex ? searchPattern : Regex.Escape(searchPattern), replacement, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
					processedText = processedText.Replace(DecryptString("\u001Aa", "p-t(Ñ6ý!BE"), DecryptString("M", "hI&\u0095$ç'ß¼<\u008F0")).Trim();
					SearchedWordContextType contextType = SearchedWordContextType.Full;
					// All three branches use the same 1024 limit across every scope, so any
					// processed text of 1025 characters or more is TooLong, while 1024 stays Full.
					if ((searchScope == SearchScope.Thoughts || searchScope == SearchScope.Labels) && processedText.Length > 1024
						|| (searchScope == SearchScope.LinkAttachments || searchScope == SearchScope.FileAttachments) && processedText.Length > 1024
						|| searchScope == SearchScope.Notes && processedText.Length > 1024)
					{
						contextType = SearchedWordContextType.TooLong;
					}
					// Text left empty after the replace and trim counts as Unknown, except for
					// Notes and Labels, which keep Full.
					if (contextType == SearchedWordContextType.Full && processedText.Length == 0 && searchScope != SearchScope.Notes && searchScope != SearchScope.Labels)
					{
						contextType = SearchedWordContextType.Unknown;
					}
					// The original text is kept alongside the processed one.
					SearchedWord searchedWord = new SearchedWord(searchScope, foundWord.Item1, foundWord.Item2, processedText, contextType);
					wordIds.Add(searchedWord);
				}
			}
			return BrainDataOperationResult<List<SearchedWord>>.Execute(wordIds);
		}
	}
}
