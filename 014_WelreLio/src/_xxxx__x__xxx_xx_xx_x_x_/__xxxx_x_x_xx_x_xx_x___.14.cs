/*
 * Opens a database from a connection or session and either returns stored records wrapped in
 * response objects, or runs a text search and replace over records picked by a scope and then
 * writes the results back. Each read method follows one pattern: it checks a connection flag,
 * opens the database inside a using block, wraps the result in a success response, and on any
 * exception logs it and returns an error response. The search step only computes candidate
 * replacements in memory and gives each one a status. The apply step then writes back only the
 * matches whose status is still the default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
	public partial class __xxxx_x_x_xx_x_xx_x___
	{
		/// <summary>
		/// If the connection flag is false, this returns an argument-less success response without
		/// touching the database, so callers get success rather than an error.
		/// </summary>
		public ___xxx____x_xxxxxx_x____ __xx____xxx__x_____x(_x_x______x_x__xx_xxx__ connection, Guid eventId)
		{
			if (!connection._x_x_x______xx_xx___x_x)
			{
				return LogicResponse<___xxx____x_xxxxxx_x____>.CreateSuccessResponse();
			}
			try
			{
				// The database is disposed when the using block exits, even when the return inside
				// it throws.
				using (__xx_xxxxxx__xx_x_x____ database = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(connection))
				{
					return ___xxx____x_xxxxxx_x____.__x__x_x_x_xx_xxxx_(database.__x_x__x_xx__xxxxx__xx_x<__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx>(eventId));
				}
			}
			catch (Exception ex)
			{
				// The log message is a helper-produced prefix followed by the full exception text.
				// The numeric argument is different in each catch block of this file.
				_xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("aH@x#%59:\u0004\u001E6\u000Cäæû¶øÜÈ×É´®¡»ü", "") + string.Format("{0}", ex), Array.Empty<object>()), 8316);
				// The error response carries the exception's full ToString text as its only
				// message.
				return LogicResponse<___xxx____x_xxxxxx_x____>.CreateErrorResponse(new string[1] { ex.ToString() });
			}
		}

		/// <summary>
		/// The from and to values are passed to the query unchanged, with no check on their order.
		/// </summary>
		public ___x_xxxxxxx____xx____x_ ______xxxxx_x__xxxx___x(_x_x______x_x__xx_xxx__ connection, DateTime from, DateTime to)
		{
			if (!connection._x_x_x______xx_xx___x_x)
			{
				return LogicResponse<___x_xxxxxxx____xx____x_>.CreateSuccessResponse();
			}
			try
			{
				using (__xx_xxxxxx__xx_x_x____ database = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(connection))
				{
					return ___x_xxxxxxx____xx____x_.___xxxx_x_xxx__x_xxxxx_(database._xxx__xxxxxxxxx__xxxx__x(from, to));
				}
			}
			catch (Exception ex)
			{
				_xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("", "b$5*ÖþÊ±½æ\u0014¶\u000Cn") + string.Format("{0}", ex), Array.Empty<object>()), 8333);
				return LogicResponse<___x_xxxxxxx____xx____x_>.CreateErrorResponse(new string[1] { ex.ToString() });
			}
		}

		/// <summary>
		/// When includeRelated is omitted, it defaults to true.
		/// </summary>
		public ___x_xxxxxxx____xx____x_ _x_x_xx_x_x_xx_x_x_x_xx(_x_x______x_x__xx_xxx__ connection, Guid itemId, bool includeRelated = true)
		{
			if (!connection._x_x_x______xx_xx___x_x)
			{
				return LogicResponse<___x_xxxxxxx____xx____x_>.CreateSuccessResponse();
			}
			try
			{
				using (__xx_xxxxxx__xx_x_x____ database = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(connection))
				{
					// ToList reads the whole sequence while the database is still open, so nothing
					// is enumerated after the using block disposes it.
					return ___x_xxxxxxx____xx____x_.___xxxx_x_xxx__x_xxxxx_(System.Linq.Enumerable.ToList(database.___xx__xxx_x_x_xxx_x(itemId, includeRelated)));
				}
			}
			catch (Exception ex)
			{
				_xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("", "\u0013\u0089:îï.yt") + string.Format("{0}", ex), Array.Empty<object>()), 8352);
				return LogicResponse<___x_xxxxxxx____xx____x_>.CreateErrorResponse(new string[1] { ex.ToString() });
			}
		}

		/// <summary>
		/// This follows the same flag, database and catch pattern, but wraps the Guid list in a
		/// generic success response.
		/// </summary>
		public LogicGenericResponse<List<Guid>> ____x___xxxxx_xxxxx_x_(_x_x______x_x__xx_xxx__ connection, Guid id)
		{
			if (!connection._x_x_x______xx_xx___x_x)
			{
				return LogicResponse<LogicGenericResponse<List<Guid>>>.CreateSuccessResponse();
			}
			try
			{
				using (__xx_xxxxxx__xx_x_x____ database = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(connection))
				{
					return LogicGenericResponse<List<Guid>>.CreateSuccessWithItem(database.__xx_x_xx_x___x_xx_x_x_(id));
				}
			}
			catch (Exception ex)
			{
				_xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("\u009E\u0085\u0093¼\u0090\u009Fqy`pN@g[O7+?;:\u0015+\u001B\tÁèüòðÁÍÁÿ·\u00AD¡¢ý\u0081\u0093\u0091\u009Cq|fys\u0004", "ÂüB×ÃiY\u0019O(0") + string.Format("{0}", ex), Array.Empty<object>()), 8368);
				return LogicResponse<LogicGenericResponse<List<Guid>>>.CreateErrorResponse(new string[1] { ex.ToString() });
			}
		}

		public ___x_xxxxxxx____xx____x_ _______x_x_x_xx___xxxx(_x_x______x_x__xx_xxx__ connection)
		{
			if (!connection._x_x_x______xx_xx___x_x)
			{
				return LogicResponse<___x_xxxxxxx____xx____x_>.CreateSuccessResponse();
			}
			try
			{
				using (__xx_xxxxxx__xx_x_x____ database = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(connection))
				{
					return ___x_xxxxxxx____xx____x_.___xxxx_x_xxx__x_xxxxx_(database._xx_x_______x__x__x___x());
				}
			}
			catch (Exception ex)
			{
				_xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("\u0096½«´\u0088\u0097\u008EqxxvxeLX^,-1%\u001B\u0013\t\u001D\u000Eò¨êîþÁÛÆÐ¯©î", "oÃv(6~>?") + string.Format("{0}", ex), Array.Empty<object>()), 8384);
				return LogicResponse<___x_xxxxxxx____xx____x_>.CreateErrorResponse(new string[1] { ex.ToString() });
			}
		}

		/// <summary>
		/// The flag checked here belongs to the session's own member, not to a separate connection
		/// argument. When it is false, nothing is saved and a bare success is returned.
		/// </summary>
		public ___xxx____x_xxxxxx_x____ _x_x___xxx_x___x___xxxxx(__xx____xxx___x_x__x_x_ session, __xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx calendarEvent)
		{
			if (!session.___xxxx__xx___xx_____x_x._xxx__xx_xxxxxxx_x_x__x_)
			{
				return LogicResponse<___xxx____x_xxxxxx_x____>.CreateSuccessResponse();
			}
			// The session call comes before the save, and the event-created call only runs after
			// SaveCalendarEvent returns. An exception in either one skips the steps after it.
			session._xx__x_xxx__xxx__x___x_x(___x___x____xxx_xxxxx__x("äÖÛ©ã\u0097©\u0087\u0088\u0084\u0092½gaquFHBrH \"'", "\u0010ÒË\u0003WYàCl"), Array.Empty<string>());
			SaveCalendarEvent(session, calendarEvent);
			// The event is passed cast to another type, along with the CreatedCalendarEvent kind,
			// a null, and the event's Summary.
			__xxxxx______xx_x_(session, (__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)calendarEvent, __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.CreatedCalendarEvent, null, calendarEvent.Summary);
			return ___xxx____x_xxxxxx_x____.__x__x_x_x_xx_xxxx_(calendarEvent);
		}

		/// <summary>
		/// This method has no connection check and no try/catch, so database errors and the
		/// NotSupportedException for an unknown scope reach the caller directly.
		/// </summary>
		public LogicGenericResponse<List<__xxx_xxxx_x_xx___xxx___>> _xx___xxx__xxxxxx_xx___(__xx____xxx___x_x__x_x_ session, __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x scope, string searchText, string replacementText, bool ignoreCase, bool isRegex)
		{
			List<__xxx_xxxx_x_xx___xxx___> list = new List<__xxx_xxxx_x_xx___xxx___>();
			HashSet<Tuple<Guid, string>> hashSet;
			// Only the query for the chosen scope runs. The database is closed before the loop, so
			// replacements are computed purely from the returned set of (Guid, text) pairs.
			using (__xx_xxxxxx__xx_x_x____ database = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(session.___xxxx__xx___xx_____x_x))
			{
				if (scope == __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x._xx_x___xxxxxxxxxxxxx_xx)
				{
					hashSet = database._x_x_x_xx_xx___xx_____xx(searchText, ignoreCase, isRegex);
				}
				else if (scope == __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x._xxxxxx_xxxxx__xxxxxxx__)
				{
					hashSet = database._xx_xxx_xx_x__xx_x_x_(searchText, ignoreCase, isRegex);
				}
				else if (scope == __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x._xxxxx______x_x____xxx)
				{
					hashSet = database._x__xx__x_x_x_____x__xx_(searchText, ignoreCase, isRegex);
				}
				else if (scope == __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x.___x_x_xx__x___x_xx__)
				{
					// This scope and the one below share one query and differ only in the kind
					// value passed last.
					hashSet = database._x_x__x__x___________xx(searchText, ignoreCase, isRegex, __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__x_x__xx___x_x___xx);
				}
				else if (scope == __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x.________xx_____xx___xxx)
				{
					hashSet = database._x_x__x__x___________xx(searchText, ignoreCase, isRegex, __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x);
				}
				else
				{
					throw new NotSupportedException();
				}
			}
			foreach (Tuple<Guid, string> item in hashSet)
			{
				// When isRegex is false, the search text is escaped and matched literally. For
				// example, "a.b" becomes the pattern "a\.b", which matches "a.b" but not "axb".
				// The replacement text is still read by Regex.Replace, so substitution sequences
				// such as "$1" in it keep their regex meaning.
				string text = Regex.Replace(item.Item2, isRegex ? searchText : Regex.Escape(searchText), replacementText, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
				// After the substitution, one helper-produced string is swapped for another, and
				// leading and trailing whitespace is trimmed.
				text = text.Replace(___x___x____xxx_xxxxx__x("\u0007\u000E", ")\u001F\u0004Úò*ãñ£k»{\u001D"), ___x___x____xxx_xxxxx__x("w", "Ð\"S\u0011õ³9^X")).Trim();
				__xx_xxxxx___xxxx_x__x_._____x_xx__x_x______x someSummaryWasTruncated = __xx_xxxxx___xxxx_x__x_._____x_xx__x_x______x.___x___xx_xx_xxxx____x;
				// Every supported scope appears in this condition with the same 1024 limit, so any
				// result longer than 1024 characters gets this status. A result of 1025 characters
				// is flagged, while one of exactly 1024 is not.
				if ((scope == __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x._xx_x___xxxxxxxxxxxxx_xx || scope == __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x._xxxxx______x_x____xxx) && text.Length > 1024 || ((scope == __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x.________xx_____xx___xxx || scope == __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x.___x_x_xx__x___x_xx__) && text.Length > 1024 || scope == __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x._xxxxxx_xxxxx__xxxxxxx__ && text.Length > 1024))
				{
					someSummaryWasTruncated = __xx_xxxxx___xxxx_x__x_._____x_xx__x_x______x.__x_x__xxx_x_x__x_x__x_;
				}
				// An empty result after trimming gets the third status only in the three scopes
				// not excluded here. For example, "  " trimmed to "" is flagged in the scope
				// ___x_x_xx__x___x_xx__, but keeps the default status in _xxxxxx_xxxxx__xxxxxxx__.
				if (someSummaryWasTruncated == __xx_xxxxx___xxxx_x__x_._____x_xx__x_x______x.___x___xx_xx_xxxx____x && text.Length == 0 && scope != __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x._xxxxxx_xxxxx__xxxxxxx__ && scope != __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x._xxxxx______x_x____xxx)
				{
					someSummaryWasTruncated = __xx_xxxxx___xxxx_x__x_._____x_xx__x_x______x._xx_xxx_xxxxxxx____xx___;
				}
				// The match keeps both the text returned by the query and the new text, together
				// with the scope, the Guid and the status.
				__xxx_xxxx_x_xx___xxx___ item2 = new __xxx_xxxx_x_xx___xxx___(scope, item.Item1, item.Item2, text, someSummaryWasTruncated);
				list.Add(item2);
			}
			return LogicGenericResponse<List<__xxx_xxxx_x_xx___xxx___>>.CreateSuccessWithItem(list);
		}

		/// <summary>
		/// Matches whose status is not the default are skipped silently.
		/// </summary>
		public LogicBasicResponse __x___x_x____x___xx_xx_x(__xx____xxx___x_x__x_x_ session, List<__xxx_xxxx_x_xx___xxx___> matches, Action<int> reportProgress)
		{
			session._xx__x_xxx__xxx__x___x_x(___x___x____xxx_xxxxx__x("\u008C\u008E\u0083\u0081ÛºmevXNC|PL/+2=", ""), Array.Empty<string>());
			// The progress total counts all matches, including skipped ones, while the counter
			// grows only for applied ones. With 4 matches and 1 skipped, the reports are 25, 50
			// and 75. An empty list never enters the loop, so there is no division by zero.
			int num = matches.Count;
			int num2 = 0;
			foreach (__xxx_xxxx_x_xx___xxx___ item in matches)
			{
				if (item.__xxx______xx_x__xx_____ == __xx_xxxxx___xxxx_x__x_._____x_xx__x_x______x.___x___xx_xx_xxxx____x)
				{
					if (item.__x_x__xxxxx______x___xx == __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x._xx_x___xxxxxxxxxxxxx_xx)
					{
						// Each scope goes to its own update method, passing the match's Guid field
						// and one of its text fields.
						_x_x__x__x_xx__xxx__x_(session, item._x_xx__xx_xxxx___x___xxx, item.__xxx_________xx_x_xxxx_);
					}
					else if (item.__x_x__xxxxx______x___xx == __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x.________xx_____xx___xxx)
					{
						// The two scopes that shared one query in the search step share one update
						// method here, with the same kind value for each. The scope-to-kind
						// pairing must match in both methods.
						__x_x_xxxxxx___x________(session, item._x_xx__xx_xxxx___x___xxx, __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x, item.__xxx_________xx_x_xxxx_);
					}
					else if (item.__x_x__xxxxx______x___xx == __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x.___x_x_xx__x___x_xx__)
					{
						__x_x_xxxxxx___x________(session, item._x_xx__xx_xxxx___x___xxx, __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__x_x__xx___x_x___xx, item.__xxx_________xx_x_xxxx_);
					}
					else if (item.__x_x__xxxxx______x___xx == __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x._xxxxxx_xxxxx__xxxxxxx__)
					{
						_xx_x______x___x_xxxx__(session, item._x_xx__xx_xxxx___x___xxx, item.__xxx_________xx_x_xxxx_);
					}
					else if (item.__x_x__xxxxx______x___xx == __xx_xxxxx___xxxx_x__x_.___xxxx____x____x___x_x._xxxxx______x_x____xxx)
					{
						_x___x_xxxxxxxx_xxxxxx_x(session, item._x_xx__xx_xxxx___x___xxx, item.__xxx_________xx_x_xxxx_);
					}
					else
					{
						// Throwing here does not undo updates already made for earlier matches in
						// this loop.
						throw new NotSupportedException();
					}
					num2++;
					// Integer division truncates the percentage. With 3 matches, the reports are
					// 33, 66 and 100.
					reportProgress(num2 * 100 / num);
				}
			}
			// Success is returned with null data, whatever the number of matches that were applied
			// or skipped.
			return LogicBasicResponse.CreateSuccessWithData(null);
		}

		private void SaveCalendarEvent(__xx____xxx___x_x__x_x_ session, __xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx calendarEvent)
		{
			// Both of these first calls take values built from calendarEvent.Id, so the event must
			// already carry its Id when it is saved.
			session._x_____xx_xx__x_.__xx___x___x_x_x_x.____x__x_xx_xxxxxx___x(___xx______xx_xxxxxxxx._xx__xxxxx_xx__x_x_xx._____xxxxxx__x_x______xx(calendarEvent.Id).__xxx_xx_xx__xxx_x_x__xx());
			session._x_____xx_xx__x_.__xx___x___x_x_x_x.____x__x_xx_xxxxxx___x(___xx______xx_xxxxxxxx._xx__xxxxx_xx__x_x_xx.__xx_____x____xx_xx___x(calendarEvent.Id).____xxx__x__x_____xxx_x_());
			// The same event object is first passed with the Delete kind, then with the Insert
			// kind, and the session calls after that follow in this fixed order.
			session._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx<__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx>(calendarEvent, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Delete);
			session._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_<__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx>(calendarEvent, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Insert);
			session.__x_x_xx__xxxxx_____xx_x._xxx_x___x__x___xxx_xx__<__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx>(calendarEvent);
			// The event's Id is passed as a single-element array.
			session._xx_xxx__xx_x____xx_xxx_._x___x_xx_xx_xxxxx_____(new Guid[] { calendarEvent.Id });
		}
	}
}
