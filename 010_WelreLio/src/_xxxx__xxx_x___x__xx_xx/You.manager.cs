/*
 * Forwards thought queries and commands to one shared service object and keeps the selected
 * thought consistent with two visibility flags. Most query wrappers pass the same first argument.
 * The date-range wrappers also pass a set of folder ids taken from calendar events, but only in
 * the one mode that builds it. Each flag setter stores the new value, calls the same notification
 * and then runs a re-selection step. That step walks the history id list for the first thought the
 * flags still allow and moves to it, or re-selects the current thought.
 */
using System.Collections.Generic;
using System.Linq;
namespace WelreLio._xxxx__xxx_x___x__xx_xx
{
	public abstract partial class _x_x___xxxxx_x_x___x_xxx
	{
		/// <summary>
		/// Returns null for every mode but one. In that mode, the events found between start and
		/// end (third argument false) are filtered to those whose SourceType is Folder, and their
		/// SourceId values are collected. The HashSet drops duplicates when several events share
		/// one folder.
		/// </summary>
		private HashSet<System.Guid> __xx_x_xxx_xx___xxx_____(System.DateTime start, System.DateTime end, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ mode)
		{
			if (mode != WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_.__xx_x_xxx_xxxxxx___xxx__x___)
			{
				return (null);
			}
			else
			{
				return (new System.Collections.Generic.HashSet<System.Guid>(_xxxxxx__xxxx_xx___x_x_(start, end, false).CalendarEvents.Where(calendarEvent => calendarEvent.SourceType == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x.__x__xxxxxx_xxx_x__x_x__.Folder).Select(calendarEvent => calendarEvent.SourceId.Value)));
			}
		}
		/// <summary>
		/// Each date-range wrapper passes its own arguments through unchanged and in order. It adds
		/// the shared first argument in front and the folder-id set built from the same start, end
		/// and mode at the end, which is null outside the one mode that builds it.
		/// </summary>
		public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx __x_xxx___x__xxxx__x_(System.Guid thoughtId, System.Collections.Generic.List<System.Guid> includedIds, System.Collections.Generic.List<System.Guid> excludedIds, System.Collections.Generic.List<System.Guid> typeIds, System.DateTime start, System.DateTime end, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ mode, int maxCount, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ sortOrder, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x options, string query)
		{
			return (_x_x___xx__x__xx___xxxxx._x_x_x__xxx_xx_x_______(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, thoughtId, includedIds, excludedIds, typeIds, start, end, mode, maxCount, sortOrder, options, query, __xx_x_xxx_xx___xxx_____(start, end, mode)));
		}
		public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx __x__xx_xx_xx_xx_x_xx__(System.Guid thoughtId, System.DateTime start, System.DateTime end, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ mode, int maxCount, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ sortOrder, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x options, string query)
		{
			return (_x_x___xx__x__xx___xxxxx.___x_xx_x_xxxxx_xxxx_xx(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, thoughtId, start, end, mode, maxCount, sortOrder, options, query, __xx_x_xxx_xx___xxx_____(start, end, mode)));
		}
		public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx _____xxx_xxx__x____x_xxx(System.Guid thoughtId, System.DateTime start, System.DateTime end, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ mode, int maxCount, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ sortOrder, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x options, string query)
		{
			return (_x_x___xx__x__xx___xxxxx.___x_xx__x_xxxx___x_(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, thoughtId, start, end, mode, maxCount, sortOrder, options, query, __xx_x_xxx_xx___xxx_____(start, end, mode)));
		}
		public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx _____x_xx_xxx_xx__xxxx__(System.Guid thoughtId, System.DateTime start, System.DateTime end, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ mode, int maxCount, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ sortOrder, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x options, string query)
		{
			return (_x_x___xx__x__xx___xxxxx.__xx__xxx__xxxx____x__xx(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, thoughtId, start, end, mode, maxCount, sortOrder, options, query, __xx_x_xxx_xx___xxx_____(start, end, mode)));
		}
		public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx __xx__x______xx_____x_xx(System.Guid thoughtId, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x_x_x_xxx_xx_xx_xx_x_ kind, string name, int depth, System.DateTime start, System.DateTime end, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ mode, int maxCount, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ sortOrder, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x options, string query)
		{
			// Adds kind, name and depth ahead of the usual date-range arguments.
			return (_x_x___xx__x__xx___xxxxx.______xxx_xx_xx______x__(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, thoughtId, kind, name, depth, start, end, mode, maxCount, sortOrder, options, query, __xx_x_xxx_xx___xxx_____(start, end, mode)));
		}
		public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx _xxx_x_xx_x_xxx_x__xxx(System.Guid thoughtId, System.DateTime start, System.DateTime end, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ mode, int maxCount, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ sortOrder, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x options, string query)
		{
			return (_x_x___xx__x__xx___xxxxx._x__xx_x_______x__xxx__x(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, thoughtId, start, end, mode, maxCount, sortOrder, options, query, __xx_x_xxx_xx___xxx_____(start, end, mode)));
		}
		/// <summary>
		/// Takes no date range or mode, so neither a range nor a folder-id set is passed.
		/// </summary>
		public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx ____x_____xx_xxxx_x_xx(System.Guid thoughtId, int maxCount, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ sortOrder, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x options, string query)
		{
			return (_x_x___xx__x__xx___xxxxx._xxxxx_x_xxxxxx_x_x___x(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, thoughtId, maxCount, sortOrder, options, query));
		}
		public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx _____xx_xxx_x_xxxx_x__(System.Guid thoughtId, System.DateTime start, System.DateTime end, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ mode, int maxCount, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ sortOrder, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x options, string query)
		{
			// Takes start, end and mode but passes no folder-id set, unlike the date-range
			// wrappers above.
			return (_x_x___xx__x__xx___xxxxx.__x_x____x_x__x____x__(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, thoughtId, start, end, mode, maxCount, sortOrder, options, query));
		}
		public WelreLio._x_xxx__xx_xxx___.ServiceResults.__x__xxx__xx_x___xx___xx ____xx__xx___xx_xx_xx_(System.Guid thoughtId, int offset, int count)
		{
			// Calls the service without the shared first argument.
			WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_x__xx_x_____x_x_xx result = _x_x___xx__x__xx___xxxxx._xx_xxxxxx_xxxxxxxxx(thoughtId, offset, count);
			// Resolves the returned id list through the same lookup the re-selection step uses for
			// history ids, with true as its second argument.
			return (_x_xx_x_______x___xx_x_(result._xx___xxx_x_xx_xxxxxx, true));
		}
		public void ____x__xx_x_xxxx____x__x(System.Guid thoughtId, System.IO.Stream stream)
		{
			// Forwards the stream as given, so opening and disposing it stay with the caller, and
			// makes no follow-up call.
			_x_x___xx__x__xx___xxxxx.__x_x_xx__xxxxxxxxxx___(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, thoughtId, stream);
		}
		public void ____x__xx_x_xxxx____x__x(System.Guid thoughtId, string filePath)
		{
			// File.OpenRead throws before the service is called if the path cannot be opened; the
			// using block closes the file even when the service throws.
			using (System.IO.FileStream fileStream = System.IO.File.OpenRead(filePath))
			{
				_x_x___xx__x__xx___xxxxx.__x_x_xx__xxxxxxxxxx___(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, thoughtId, fileStream);
			}
			// Runs only after the file is closed and only if the service returned normally; the
			// stream overload skips this step.
			_x____xx____xx_x_x____(___xx__x___xx_xx_x_x__x(thoughtId));
		}
		/// <summary>
		/// When this flag is true, forgotten thoughts pass the visibility filter in the
		/// re-selection step. Setting the same value returns early, so the notification and
		/// re-selection run only on a real change.
		/// </summary>
		public void _____x__xx____x_x_x___x_(bool value)
		{
			if (_x__x_________xx__x_x__x == value)
			{
				return;
			}
			// The field is written before the notification and the re-selection, so both read the
			// new value.
			_x__x_________xx__x_x__x = value;
			__x_x_x__x_xxxxx__x_._xx_x___xxxx__xxxxxxx_x_(_x_xxx_x__x_x_xxx__x____);
			________xxxx_xx_x__xxxx();
		}
		/// <summary>
		/// When this flag is true, thoughts whose ACType equals the checked enum member fail the
		/// visibility filter in the re-selection step. An unchanged value returns early.
		/// </summary>
		public void _x_x_xxxx______xxx_xxx(bool value)
		{
			if (__x_xxxxxxxx_xx__xx___ == value)
			{
				return;
			}
			__x_xxxxxxxx_xx__xx___ = value;
			__x_x_x__x_xxxxx__x_._xx_x___xxxx__xxxxxxx_x_(_x_xxx_x__x_x_xxx__x____);
			________xxxx_xx_x__xxxx();
			// Only switching the flag on queues the extra Refresh operation; switching it off does
			// not.
			if (__x_xxxxxxxx_xx__xx___)
			{
				WelreLio._x_xxx__xx_xxx___._xxx__x_x_x__x_xx__x_x_x operation = WelreLio._x_xxx__xx_xxx___._xxx__x_x_x__x_xx__x_x_x._x___x_x_x_xxxxxx__x_x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("", ""), 0, false), __x___x__x_xxxx_xx_x_x_x, WelreLio._x_xxx__xx_xxx___._xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.Refresh, default(WelreLio._x_xxx__xx_xxx___.__x_______x__xxx_x__xxxx));
				___xx_xxx___xxxxxxxxx__.__xxxxx__xxxx____xx_x___(operation);
			}
		}
		/// <summary>
		/// Moves the selection away from a thought the current flags exclude, or re-selects the
		/// current thought when nothing needs to move.
		/// </summary>
		private void ________xxxx_xx_x__xxxx()
		{
			var useCurrent = false;
			// With forgotten thoughts allowed and the ACType filter off, nothing is excluded, so
			// the current thought is simply re-selected.
			if (_x__x_________xx__x_x__x && !__x_xxxxxxxx_xx__xx___)
			{
				useCurrent = true;
			}
			else
			{
				System.Guid? targetId = null;
				WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ targetThought = null;
				bool currentHidden = false, searchHistory = false;
				if (!_x__x_________xx__x_x__x)
				{
					// With forgotten thoughts disallowed, the current thought counts as excluded
					// when its ForgottenDateTime is set. A history search is also needed when the
					// other thought is forgotten while the view is in the checked mode.
					currentHidden = currentHidden || (_x__x_xxxx_xx___x_xxx_xx != null && _x__x_xxxx_xx___x_xxx_xx.ForgottenDateTime.HasValue);
					searchHistory = searchHistory || currentHidden || (_x_x__xxxx___x_____xxx_x._xx__x_x__xxxx___x______.ViewMode == WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx_x_xxx_x__xxx__xxxxx._xxxx__xx__xxx___xx___x && _x_x__xxxx___x_____xxx_x._x___x___x_x_x_xxx_x____ != null && _x_x__xxxx___x_____xxx_x._x___x___x_x_x_xxx_x____.ForgottenDateTime.HasValue);
				}
				if (__x_xxxxxxxx_xx__xx___)
				{
					// These ACType checks are combined with the forgotten checks through ||, so a
					// thought excluded by either flag triggers the search.
					currentHidden = currentHidden || _x__x_xxxx_xx___x_xxx_xx.ACType == (int)WelreLio._x_xxx__xx_xxx___.__x_______x__xxx_x__xxxx.__xxxxxxx_x__xx_____xx_xxxx;
					searchHistory = searchHistory || currentHidden || (_x_x__xxxx___x_____xxx_x._xx__x_x__xxxx___x______.ViewMode == WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx_x_xxx_x__xxx__xxxxx._xxxx__xx__xxx___xx___x && _x_x__xxxx___x_____xxx_x._x___x___x_x_x_xxx_x____.ACType == (int)WelreLio._x_xxx__xx_xxx___.__x_______x__xxx_x__xxxx.__xxxxxxx_x__xx_____xx_xxxx);
				}
				if (searchHistory)
				{
					var historyIds = ___x_xx_xx_xx__x_x_xx__.___xx_xxxx__xx_xxx_x____();
					// A thought passes when forgotten thoughts are allowed or it is not forgotten,
					// and when the ACType filter is off or its ACType differs from the checked
					// member.
					var visibleThoughts = _x_xx_x_______x___xx_x_(historyIds, true).Thoughts.Where(thought => (_x__x_________xx__x_x__x || !thought.ForgottenDateTime.HasValue) && (!__x_xxxxxxxx_xx__xx___ || !(thought.ACType == (int)WelreLio._x_xxx__xx_xxx___.__x_______x__xxx_x__xxxx.__xxxxxxx_x__xx_____xx_xxxx))).ToList();
					// Walks the history ids from index 0 and stops at the first one that passes.
					// For example, with ids [a, b, c], a forgotten and forgotten thoughts
					// disallowed, b at index 1 is chosen and targetId is read from the history at
					// index 1.
					for (int index = 0; index < historyIds.Count; index++)
					{
						targetThought = visibleThoughts.FirstOrDefault(thought => thought.Id == historyIds[index]);
						if (targetThought != null)
						{
							targetId = ___x_xx_xx_xx__x_x_xx__.__x_xxxx_x__xx_x__xx_(index).Value;
							break;
						}
					}
					if (!targetId.HasValue)
					{
						// If no history entry passes, the fallback id is used while targetThought
						// stays null.
						targetId = _x_xxx_x__x_x_xxx__x____.__x_x_xx_xxxxxx_xxxx_x__;
					}
				}
				if (targetId.HasValue)
				{
					// An excluded current thought is replaced by selecting targetId with true and
					// null. Otherwise the found thought object is passed on without selecting by
					// id.
					if (currentHidden)
					{
						_xxxx____xxxxx_xx_xxxxx(targetId.Value, true, null);
					}
					else
					{
						_x_x__xxxx___x_____xxx_x.__x_xx__x__xx__xxx_xxx__(targetThought);
					}
				}
				else
				{
					// No search was needed, so the current thought is kept.
					useCurrent = true;
				}
			}
			// The null check makes re-selection do nothing when there is no current thought.
			if (useCurrent && _x__x_xxxx_xx___x_xxx_xx != null)
			{
				___xx__xxx____xx_x_x___(_x__x_xxxx_xx___x_xxx_xx.Id, true, false);
				_x_x__xxxx___x_____xxx_x.___xxxx__x_x__x__x___();
			}
		}
		public WelreLio._x_xxx__xx_xxx___.ServiceResults._xx__x___x__x_xx__xxxxxx __x_x_xx_xx_xxxxxx___x(string text, System.Guid brainId)
		{
			// The service takes brainId before text, which is the reverse of this method's
			// parameter order.
			return (_x_x___xx__x__xx___xxxxx.__xxx_x_x_xx_____xx_(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, brainId, text));
		}
		public WelreLio._x_xxx__xx_xxx___.ServiceResults._xx__x___x__x_xx__xxxxxx _xxxxx_____x__x__x_x__(System.Guid thoughtId, System.Nullable<WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___> kind)
		{
			return (_x_x___xx__x__xx___xxxxx.___xxx_x__x_x_xx____xxxx(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, thoughtId, kind));
		}
		public WelreLio._x_xxx__xx_xxx___.ServiceResults._xx__x___x__x_xx__xxxxxx __xxx___xxx___xxx_xxx___(int number, System.Guid thoughtId)
		{
			// Number and thoughtId are swapped, so the service receives thoughtId first.
			return (_x_x___xx__x__xx___xxxxx._xx_x__x_x____x____x___x(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, thoughtId, number));
		}
		public WelreLio._x_xxx__xx_xxx___.ServiceResults._xx__x___x__x_xx__xxxxxx _xxxx__x___xxxxx_xx_xx__(int number, System.Guid thoughtId)
		{
			// Applies the same argument swap as the method above.
			return (_x_x___xx__x__xx___xxxxx._x______xxx______xxxx_x(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, thoughtId, number));
		}
		public WelreLio._x_xxx__xx_xxx___.ServiceResults._xx__x___x__x_xx__xxxxxx _x__xxxx__xx__xx_xxx_(System.Guid firstId, System.Guid secondId)
		{
			return (_x_x___xx__x__xx___xxxxx.____x__x_____xxx___xxxx(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, firstId, secondId));
		}
		public WelreLio._x_xxx__xx_xxx___.ServiceResults._xx__x___x__x_xx__xxxxxx _____x_x_xx__x___x_xx__x(string text)
		{
			return (_x_x___xx__x__xx___xxxxx._x_xx__xxxxxxx__xxx__x__(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, text));
		}
	}
}
