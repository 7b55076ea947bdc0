/*
 * Gives this partial class its thought-loading, browsing, upload, request and visibility-setting
 * members. Most of them forward their arguments to __xxx_x___xx___xxxx_xx_x, together with
 * _x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx. Most time-bounded browse methods first call
 * ThoughtIdsWithCalendarEvents to collect the thoughts that have calendar events in the requested
 * range, and pass that set as the last argument. The two setters share the flags
 * _xx_x__x___xxxx___xx_x and _x___xx___x__xx_xxx_xxxx with RefreshActiveThought. They call it
 * after every real change, so the active thought is re-checked against the new flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio._x_____x_xxxxxx__xx___x
{
	public partial class _xx__x_xx__xx_x_____xx
	{
		/// <summary>
		/// Unlike the browse and request methods, this passes ___x_x______x_x__x rather than the
		/// shared first argument, and forwards flag unchanged.
		/// </summary>
		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x_x____x_x__x____x___x_> LoadThoughts(List<Guid> thoughtIds, bool flag)
		{
			return __xxx_x___xx___xxxx_xx_x._x_xx__x_x_x__xx_xxx__xx(___x_x______x_x__x, thoughtIds, flag);
		}

		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_ LoadThought(Guid thoughtId)
		{
			return __xxx_x___xx___xxxx_xx_x._xx_x___x_xxx_x_x___x_(___x_x______x_x__x, thoughtId);
		}

		/// <summary>
		/// For every time mode except ______x_x_x_xxx____x____x this returns null rather than an
		/// empty set. For that mode it queries the events between start and end and keeps the
		/// SourceId of each event whose SourceType is Thought. The HashSet collapses duplicates, so
		/// a thought with three events in the range appears once.
		/// </summary>
		private HashSet<Guid> ThoughtIdsWithCalendarEvents(DateTime start, DateTime end, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___ timeMode)
		{
			if (timeMode != _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___.______x_x_x_xxx____x____x)
			{
				return null;
			}
			return new HashSet<Guid>(
				__xx_xxx_xxxx__xx_xx__(start, end, false)
				.CalendarEvents
				.Where(calendarEvent => calendarEvent.SourceType == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx___xxx_x__xxxxx.______xxxxx___x_xxx_x_x.Thought)
				.Select(calendarEvent => calendarEvent.SourceId.Value));
		}

		/// <summary>
		/// The calendar id set is built from the same start, end and timeMode that are forwarded,
		/// so the set and the browse window always match. BrowseLinked, BrowseContained,
		/// BrowseContaining, BrowseByKind and BrowseInRange follow the same pattern.
		/// </summary>
		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xxxx_xxxxx_x_xx_xxx_xx_ BrowseFiltered(Guid thoughtId, List<Guid> typeFilterIds, List<Guid> propertyFilterIds, List<Guid> tagFilterIds, DateTime start, DateTime end, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___ timeMode, int limit, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_ detailsMode, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xx___x_____x__xx_xx_ detailFilter, string searchText)
		{
			return __xxx_x___xx___xxxx_xx_x._x_xxx_x____x____x_xx_x(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, typeFilterIds, propertyFilterIds, tagFilterIds, start, end, timeMode, limit, detailsMode, detailFilter, searchText, ThoughtIdsWithCalendarEvents(start, end, timeMode));
		}

		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xxxx_xxxxx_x_xx_xxx_xx_ BrowseLinked(Guid thoughtId, DateTime start, DateTime end, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___ timeMode, int limit, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_ detailsMode, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xx___x_____x__xx_xx_ detailFilter, string searchText)
		{
			return __xxx_x___xx___xxxx_xx_x._______xxxxx___xxxxxx___(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, start, end, timeMode, limit, detailsMode, detailFilter, searchText, ThoughtIdsWithCalendarEvents(start, end, timeMode));
		}

		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xxxx_xxxxx_x_xx_xxx_xx_ BrowseContained(Guid thoughtId, DateTime start, DateTime end, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___ timeMode, int limit, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_ detailsMode, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xx___x_____x__xx_xx_ detailFilter, string searchText)
		{
			return __xxx_x___xx___xxxx_xx_x._xx_xxx___xxx_xxx______x(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, start, end, timeMode, limit, detailsMode, detailFilter, searchText, ThoughtIdsWithCalendarEvents(start, end, timeMode));
		}

		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xxxx_xxxxx_x_xx_xxx_xx_ BrowseContaining(Guid thoughtId, DateTime start, DateTime end, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___ timeMode, int limit, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_ detailsMode, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xx___x_____x__xx_xx_ detailFilter, string searchText)
		{
			return __xxx_x___xx___xxxx_xx_x.__x_xx__xx__xxx_x__(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, start, end, timeMode, limit, detailsMode, detailFilter, searchText, ThoughtIdsWithCalendarEvents(start, end, timeMode));
		}

		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xxxx_xxxxx_x_xx_xxx_xx_ BrowseByKind(Guid thoughtId, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x__xxxxxx__x___x_xx_ kind, string kindText, int kindIndex, DateTime start, DateTime end, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___ timeMode, int limit, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_ detailsMode, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xx___x_____x__xx_xx_ detailFilter, string searchText)
		{
			return __xxx_x___xx___xxxx_xx_x._xxxx_____xx_xx_xxx_____(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, kind, kindText, kindIndex, start, end, timeMode, limit, detailsMode, detailFilter, searchText, ThoughtIdsWithCalendarEvents(start, end, timeMode));
		}

		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xxxx_xxxxx_x_xx_xxx_xx_ BrowseInRange(Guid thoughtId, DateTime start, DateTime end, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___ timeMode, int limit, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_ detailsMode, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xx___x_____x__xx_xx_ detailFilter, string searchText)
		{
			return __xxx_x___xx___xxxx_xx_x._xxx_x_xx_x_xxxx____xx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, start, end, timeMode, limit, detailsMode, detailFilter, searchText, ThoughtIdsWithCalendarEvents(start, end, timeMode));
		}

		/// <summary>
		/// There is no time range here, so no calendar id set is built or passed.
		/// </summary>
		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xxxx_xxxxx_x_xx_xxx_xx_ BrowseWithoutTime(Guid thoughtId, int limit, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_ detailsMode, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xx___x_____x__xx_xx_ detailFilter, string searchText)
		{
			return __xxx_x___xx___xxxx_xx_x.__x__xxx___xx_xxxx_xx_(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, limit, detailsMode, detailFilter, searchText);
		}

		/// <summary>
		/// This receives start, end and timeMode but passes no calendar id set, unlike the other
		/// time-bounded browse methods.
		/// </summary>
		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xxxx_xxxxx_x_xx_xxx_xx_ BrowseRecent(Guid thoughtId, DateTime start, DateTime end, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___ timeMode, int limit, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_ detailsMode, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xx___x_____x__xx_xx_ detailFilter, string searchText)
		{
			return __xxx_x___xx___xxxx_xx_x.__xxx__xxx__xx_x__xxx_x(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, start, end, timeMode, limit, detailsMode, detailFilter, searchText);
		}

		/// <summary>
		/// Fetches count items starting at offset. It then hands one property of that page to
		/// _xxxxx_x__x_x___ with true and returns that result, not the raw page.
		/// </summary>
		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xxx_x____x_________xx_ LoadPage(Guid thoughtId, int offset, int count) { var page = __xxx_x___xx___xxxx_xx_x.___xxxx_xx_x__x_xxx_x__(thoughtId, offset, count); return _xxxxx_x__x_x___(page._x_xx__xx_x_xxx_xx_xx___, true);
		}

		public void UploadFile(Guid targetId, string filePath)
		{
			// File.OpenRead throws for a missing or unreadable path before anything is forwarded.
			// The using block closes the stream once the upload call returns, even if that call
			// throws.
			using (Stream stream = File.OpenRead(filePath))
			{
				__xxx_x___xx___xxxx_xx_x._____xxxxxxx_x______x_x(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, targetId, stream);
			}
			// This runs only after the upload has returned and the stream is closed; the text
			// looked up for targetId is then passed on.
			string text = _x____x_xx____xx_____x.__x__x_x_x___xxxxxx_xx_.___x__x__xx_xx___x__x__x(targetId);
			_x__xxx_____x_x_xxxx___x(text);
		}

		public void SetShowForgotten(bool value)
		{
			// Assigning the value the field already holds returns early and skips the refresh
			// below.
			if (_xx_x__x___xxxx___xx_x == value)
			{
				return;
			}
			// The field is stored before both calls, so RefreshActiveThought reads the new value.
			_xx_x__x___xxxx___xx_x = value;
			___x__xxx_xxx__xxx__x._xx____x__xxx__x___x___x(_x_xxx___xxx_xx_xx_x___);
			RefreshActiveThought();
		}

		public void SetHideRestricted(bool value)
		{
			if (_x___xx___x__xx_xxx_xxxx == value)
			{
				return;
			}
			_x___xx___x__xx_xxx_xxxx = value;
			___x__xxx_xxx__xxx__x._xx____x__xxx__x___x___x(_x_xxx___xxx_xx_xx_x___);
			RefreshActiveThought();
			// The notification is built and posted only when the flag is switched on, not when it
			// is switched off.
			if (_x___xx___x__xx_xxx_xxxx)
			{
				_xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx notification = _xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx.___xx_x___x_xxx__x__xx(___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("", ""), 0, false), __x_x__x__xx______x___x, _xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.__xxx__xxx_xx_x__x_x___x, _xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___xx_xx___x_x__._x_x_x_xx__xx_xx);
				_x_x____x_xxxx__x______x._x___xx_xxx___xxxx__xx__(notification);
			}
		}

		/// <summary>
		/// Checks whether the current thought, _x___x_xxx___xx__x_x_x_x, still passes the two
		/// flags, and picks a replacement when needed. The local flag selects the final step, which
		/// passes the current thought's Id to _____x____x______x____x_.
		/// </summary>
		public void RefreshActiveThought()
		{
			bool flag = false;
			// When forgotten items are shown and restricted ones are not hidden, no rule can
			// exclude anything, so the search is skipped.
			if (_xx_x__x___xxxx___xx_x && !_x___xx___x__xx_xxx_xxxx)
			{
				flag = true;
			}
			else
			{
				Guid? thoughtId;
				thoughtId = default;
				_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ bestChild = null;
				bool searchThoughts = false;
				bool searchAcs = false;
				if (!_xx_x__x___xxxx___xx_x)
				{
					// searchThoughts is set when the current thought itself fails a rule.
					// searchAcs is also set when the view mode is __xxx_xx___x_x_x_x____ and
					// _x___xx_x_xxx___x______ fails the same rule. Because || binds looser than
					// &&, searchThoughts alone is enough to set searchAcs.
					searchThoughts |= _x___x_xxx___xx__x_x_x_x.ForgottenDateTime.HasValue;
					searchAcs |= searchThoughts || _xx_x_x_x_x__x_xxx___x__._xx_x_xxx_xxxxx_x_x__xx.ViewMode == WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx.__x_x______xx___xxx_xx.__xxx_xx___x_x_x_x____ && _xx_x_x_x_x__x_xxx___x__._x___xx_x_xxx___x______.ForgottenDateTime.HasValue;
				}
				if (_x___xx___x__xx_xxx_xxxx)
				{
					searchThoughts |= _x___x_xxx___xx__x_x_x_x.ACType == 1;
					searchAcs |= searchThoughts || _xx_x_x_x_x__x_xxx___x__._xx_x_xxx_xxxxx_x_x__xx.ViewMode == WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx.__x_x______xx___xxx_xx.__xxx_xx___x_x_x_x____ && _xx_x_x_x_x__x_xxx___x__._x___xx_x_xxx___x______.ACType == 1;
				}
				if (searchAcs)
				{
					List<Guid> idsOfThoughts = _____xxx__x_xx___xxxxxxx._xxxx_x__xx__x___x___xxx();
					// Candidates are loaded for the ids from _xxxx_x__xx__x___x___xxx and kept
					// only if they pass both current flags. ToList evaluates the filter once.
					List<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____> qualifyingThoughts = _xxxxx_x__x_x___(idsOfThoughts, true).Thoughts
						.Where(thought => 
	                        (_xx_x__x___xxxx___xx_x || !thought.ForgottenDateTime.HasValue)
	                        &&
	                        (!_x___xx___x__xx_xxx_xxxx || !(thought.ACType == 1))
	                     ).ToList();
					// Walks the ids in list order and stops at the first one that qualifies, so
					// list order decides the result. For ids [A, B, C] where only B and C qualify,
					// bestChild is B and thoughtId comes from _xxxxx_x_x___xxx__xx_(1).
					for (int index = 0; index < idsOfThoughts.Count; index++)
					{
						bestChild = qualifyingThoughts.FirstOrDefault(thought => thought.Id == idsOfThoughts[index]);
						if (bestChild != null)
						{
							thoughtId = _____xxx__x_xx___xxxxxxx._xxxxx_x_x___xxx__xx_(index).Value;
							break;
						}
					}
					// When nothing qualifies, thoughtId falls back to __x__x_______x_x_xxx_xx and
					// bestChild stays null.
					if (!thoughtId.HasValue)
					{
						thoughtId = _x_xxx___xxx_xx_xx_x___.__x__x_______x_x_xxx_xx;
					}
				}
				// thoughtId can still be null here only when searchAcs was false; that case sets
				// flag instead.
				if (thoughtId.HasValue)
				{
					// If the current thought itself failed, thoughtId goes to
					// ______x___x___xxx_xxx_xx. Otherwise only bestChild is passed to
					// _____x_x_x_xxxx_xxx____, and the final step is not taken.
					if (searchThoughts)
					{
						______x___x___xxx_xxx_xx(thoughtId.Value, true, null);
					}
					else
					{
						_xx_x_x_x_x__x_xxx___x__._____x_x_x_xxxx_xxx____(bestChild);
					}
				}
				else
				{
					flag = true;
				}
			}
			// With no current thought, the final step is skipped even when flag is set.
			if (flag && _x___x_xxx___xx__x_x_x_x != null)
			{
				_____x____x______x____x_(_x___x_xxx___xx__x_x_x_x.Id, true, false);
				_xx_x_x_x_x__x_xxx___x__.__xxxxxx_x__x___x__xx___();
			}
		}

		/// <summary>
		/// The call receives thoughtId before text, the reverse of this method's parameter order.
		/// </summary>
		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_xxx__xx___xx_xxx_x RequestForText(string text, Guid thoughtId)
		{
			return __xxx_x___xx___xxxx_xx_x._xx___xxx______x_x____x(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, text);
		}
		
		/// <summary>
		/// kind is nullable and is forwarded as is, with no default substituted.
		/// </summary>
		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_xxx__xx___xx_xxx_x RequestForKind(Guid thoughtId, __xxx__x______xx_xx_xx_x.____x_x____xxxxxx_xx___? kind)
		{
			return __xxx_x___xx___xxxx_xx_x._xxxx_x_x_xxx_xxx___xxxx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, kind);
		}
		
		/// <summary>
		/// The call receives thoughtId before index, the reverse of this method's parameter order;
		/// RequestForPosition does the same with position.
		/// </summary>
		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_xxx__xx___xx_xxx_x RequestForIndex(int index, Guid thoughtId)
		{
			return __xxx_x___xx___xxxx_xx_x._xx___xx_xx_xx_x_xxxx__(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, index);
		}
		
		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_xxx__xx___xx_xxx_x RequestForPosition(int position, Guid thoughtId)
		{
			return __xxx_x___xx___xxxx_xx_x._x__xx_xx__xxxxxx_x__xx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, position);
		}
		
		/// <summary>
		/// firstId and secondId are forwarded in the same order they arrive.
		/// </summary>
		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_xxx__xx___xx_xxx_x RequestForPair(Guid firstId, Guid secondId)
		{
			return __xxx_x___xx___xxxx_xx_x._xx_xx_____xx___x______(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, firstId, secondId);
		}
		
		public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_xxx__xx___xx_xxx_x RequestForName(string name)
		{
			return __xxx_x___xx___xxxx_xx_x._xx_x_x__x__x_xxx_xxxxxx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, name);
		}
		
	}
}
