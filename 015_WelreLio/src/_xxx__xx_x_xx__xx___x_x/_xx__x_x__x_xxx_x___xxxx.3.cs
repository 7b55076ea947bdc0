/*
 * Handles link clicks and context requests for a notes editor panel built on VBox. Clicked links
 * are sent, by their form, to popup menus, calendar-event selection, thought selection, an
 * external opener or the embedded editor, and context requests for a date choose among popups. A
 * static cache keyed by thought and width remembers when a thought's notes were last laid out and
 * how many lines they took, so layout is redone only when the notes are newer; a static method
 * empties it. Notes text is loaded, cut to a line limit and given optional time, file and thought
 * prefixes before layout. Inserting a link rewrites one line of a thought's notes, but only if the
 * notes' modification time still matches the one stored in the link.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using Xwt;
using Ixlerio._x______xx__xxxxxxx_xxx;
using Ixlerio._x__xx__x_xxxxx_xx______;
using WelreLio._x_____x_xxxxxx__xx___x._xx___x___x__xxx_xx_x__;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public partial class _xx__x_x__x_xxx_x___xxxx : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Dispatches a clicked link by its text, trying the forms in a fixed order: the link-class
		/// prefix, then a one-character marker, then URIs, then links the embedded editor accepts,
		/// and finally a parsed thought link that is always opened. Paths that return normally end
		/// with the event marked handled, including those that open nothing.
		/// </summary>
		private void __xxxxx__x__x_xx____xx__(object sender, _xxx_x_xxxx___x_xxx__ e)
		{
			// All four start as Guid.Empty and are filled by ref only by the URI parser in the
			// branch that uses them.
			Guid brainId = default, thoughtId = default, linkBrainId = default, linkThoughtId = default;
			if (e._xx_x_xxx__xx_x___xx_x_x.StartsWith(_____x___x___x_____x_xxx._xx_x_x_________xx__))
			{
				// The editor field is reset and the link object is rebuilt from the clicked text;
				// the new object keeps the event's date, which the date menu method reads later in
				// its Event branch.
				____xx__xxxx__xxx___x_._xxx___xxxxx_x__x_xxx_ = null;
				_xxx_x__xx_xx_x_xxxxx__x = new _____x___x___x_____x_xxx(e._xx_x_xxx__xx_x___xx_x_x) { ____xx__xxx_x_xx_____xx = e._x__x_x_xx___x__xxxx_ };
				switch (_xxx_x__xx_xx_x_xxxxx__x._______xx_xxxxx__xxx___)
				{
					case ________x__xx__x____xxx.Day:
						{
							// Day links open a popup at the click coordinates with no extra menu
							// items.
							_xxx__xxx_x__x_xxxx__(_xx__x_x__x_xxx_x___xxxx._xx_xx_x__x___xxx_xxx_x_._____x___xxxx_xxxxxxxx_x, e._x_____x_xxx_xx___x___, e._xxx__x__x_____xx_____, null);
						}
						break;
					case ________x__xx__x____xxx.Thought:
						{
							// The shortcut menu is shown when the setting asks for it, or else
							// when the count call returns zero for the thought and the thought is
							// not one of the macOS-only kinds checked below; every other case gets
							// the second menu.
							bool showShortcutMenu = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x__x_xxx_xxx__xx_x_x__;
							if (!showShortcutMenu)
							{
								// Value throws InvalidOperationException if the link object
								// carries no thought id.
								var thought = _xxxxxxxx__x__xx__xx_x_._xx__________x_x__xx__x_(_xxx_x__xx_xx_x_xxxxx__x._x_xxxxx_xxx_x_xx______.Value);
								if (____xx__xxxx__xxx___x_.____xxxx__xx_____xx(thought, ____xx__xxxx__xxx___x_._x_xxx__xx_x_xx_x_xx_x_) == 0 && !_x___x_x__x_xxx_x__x____(thought))
									showShortcutMenu = true;
							}
							if (showShortcutMenu)
								_xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<_____xx_x___xx__xxxx___x.__x__x__xxxx_xx__xx_x___>().__x_xxx_x__x_xxx_x____(new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_));
							else
								_xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<_____xx_x___xx__xxxx___x._x___x_xx___xxxx____x___>().__x_xxx_x__x_xxx_x____(new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_));
						}
						break;
					case ________x__xx__x____xxx.Event:
						{
							// The calendar event goes to the selection view only if one exists;
							// with no view the click does nothing beyond being marked handled.
							var event_ = _xxxxxxxx__x__xx__xx_x_.___x____xxx_xx_x_x_x_x_x(_xxx_x__xx_xx_x_xxxxx__x.__x___xx_x_x______x_x_x_.Value).CalendarEvent;
							var selectionView = __x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x;

							selectionView?._x_xx_x_x_xxxx_____xx__x(event_);
						}
						break;
					default:
						// Any other kind aborts with an exception whose text ends with the kind's
						// name.
						throw new Exception(_xx___xxxxxxx_xxxxxx__x("r@PD3/2,:\u0002M:\u0014öìãÂ÷æÃÞ×\u00A0¦«ìý", "@Ó\u000B\u0008\u00AD\u001B\u0092S") + _xxx_x__xx_xx_x_xxxxx__x._______xx_xxxxx__xxx___);
				}
			}
			else if (e._xx_x_xxx__xx_x___xx_x_x.StartsWith(_xx___xxxxxxx_xxxxxx__x("J", "")))
			{
				// The one-character marker is stripped and the rest of the text is passed on.
				_x__x___x___xx_xx_xx_._x_xxx__xx_x__xxxx____xx(e._xx_x_xxx__xx_x___xx_x_x.Substring(1));
			}
			else if (e._xxx__x__xxxxxx_x_x_xxxx)
			{
				var uriType = ___xxx__xx__x_x__x_.__xxx______xxxxxx_______(e._xx_x_xxx__xx_x___xx_x_x, ref brainId, ref thoughtId);
				if (uriType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxx_x___x_xxxxxx_xxx__.Local)
				{
					// A local thought link selects that single thought.
					_xxxxxxxx__x__xx__xx_x_._xx_x_x_x_x__x_xxx___x__._xx___x__xx_xx_xx__x_xx(new List<Guid>() { thoughtId }, true);
				}
				else if (uriType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxx_x___x_xxxxxx_xxx__.Remote)
				{
					// Remote links are followed only when they point at the currently open brain;
					// a link into any other brain is dropped silently.
					if (brainId == _xxxxxxxx__x__xx__xx_x_.___x_x______x_x__x)
						_xxxxxxxx__x__xx__xx_x_._xx_x_x_x_x__x_xxx___x__._xx___x__xx_xx_xx__x_xx(new List<Guid>() { thoughtId }, true);
				}
				else
				{
					// A URI the parser classifies as neither local nor remote goes to the external
					// opener.
					____xxxxx_xxx__xx___x_x_._xx____x___xx__x_xxx_xx_(e._xx_x_xxx__xx_x___xx_x_x, true);
				}
			}
			else if (_____x__x___x_xxxx__x__._x____x_________x_____x(e._xx_x_xxx__xx_x___xx_x_x) &&
				___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.___xx_x_xxxx__xxxx_xxxx_ && ____xx__xxxx__xxx___x_ != null &&
				!__xxxx__xx______xx_xxx._x_____x_x_x__x____x_x__(e._xx_x_xxx__xx_x___xx_x_x))
			{
				// Reached only when the text passes both static checks, the setting is on and the
				// editor exists; the editor then handles the link itself.
				____xx__xxxx__xxx___x_.__xx_x___x___xx_xx_xx__x(e._xx_x_xxx__xx_x___xx_x_x);
			}
			else
			{
				// Fallback: if the link resolves to a thought in the current brain, that id and
				// the click position are stored in a field before the link is opened.
				var uriType = ___xxx__xx__x_x__x_.__xxx______xxxxxx_______(e._xx_x_xxx__xx_x___xx_x_x, ref linkBrainId, ref linkThoughtId);
				Guid? targetThoughtId = null;
				if (uriType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxx_x___x_xxxxxx_xxx__.Local)
					targetThoughtId = linkThoughtId;
				else if (uriType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxx_x___x_xxxxxx_xxx__.Remote && linkBrainId == _xxxxxxxx__x__xx__xx_x_.___x_x______x_x__x)
					targetThoughtId = linkThoughtId;
				if (targetThoughtId.HasValue)
					_xx_x_xx____xx___xx__xx_ = new _xx__x_x__x_xxx_x___xxxx._x_xxxx_x_____x_x_xxxx_(targetThoughtId.Value, e._x_____x_xxx_xx___x___, e._xxx__x__x_____xx_____);

				____xxxxx_xxx__xx___x_x_._xx____x___xx__x_xxx_xx_(e._xx_x_xxx__xx_x___xx_x_x, true);
			}

			e.__xxxx__x___xxx____xxx = true;
		}

		/// <summary>
		/// Returns true only on macOS with the related setting on and a thought whose kind is Type,
		/// Event or Tag; every other combination returns false.
		/// </summary>
		private bool _x___x_x__x_xxx_x__x____(_x_xx_x___x__x___xxxxx thought)
		{
			if (!WelreLio.Common.ClientInfo.IsMacOS || !___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.___x_xx___x_x__x__xx_x)
				return false;
			if (thought._x__xx_xx___xx_x_x_xxx_x != WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Type &&
				thought._x__xx_xx___xx_x_x_xxx_x != WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Event &&
				thought._x__xx_xx___xx_x_x_xxx_x != WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Tag)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Returns a string built from width and thought id, and reports through lineCount how many
		/// lines the notes take at that width. Layout is redone only when the (thought, width) pair
		/// has no cache entry or its stamp is older than the notes' modification time; changed
		/// reports which case ran. A repeat call with the same pair and unchanged notes gives
		/// changed = false and the cached count.
		/// </summary>
		public string _x_x_x_xx__xxx_x_x_x_xx_(Guid thoughtId, int width, out int lineCount, out bool changed)
		{
			var src = ___xx__xx__xx___xxx_x_x._x_x__xx_xxx_x__xx____._x_x____xxx_xx___x__x_x_(_xx___xxxxxxx_xxxxxx__x("ÅýíÅ\u008A", "") + width + _xx___xxxxxxx_xxxxxx__x("\u009D", "\\oB¢ü7ìh¶") + thoughtId + _xx___xxxxxxx_xxxxxx__x("\u001EGP\"", "ýÛT\u00028Ä®Ð"));
			int numExtraDays = width;
			string att;
			DateTime dt;
			att = _x_x__xxxxxxxxx__x_xxxx(thoughtId, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Thought, out dt);
			// Width is part of the key because the same notes can wrap to a different line count
			// at each width.
			var key = new Tuple<Guid, int>(thoughtId, width);
			Tuple<DateTime, int> cached;
			if (!_xxx__xxx_xx_____xx__.TryGetValue(key, out cached) || cached.Item1 < dt)
			{
				// Recomputes lineCount by laying out the loaded text for this thought at the
				// requested width.
				_____xxx___xx_x____x_x__(att, _xxxxxxxx__x__xx__xx_x_.__x____x_x_x___x__x__x__(thoughtId), src, width, numExtraDays, 10, 216, out lineCount, 1.2f, _x__x___xxxxx___x_x_());
				// The stamp is the current UTC time, so the entry stays valid until the notes are
				// modified after this moment.
				cached = new Tuple<DateTime, int>(DateTime.UtcNow, lineCount);
				_xxx__xxx_xx_____xx__[key] = cached;
				changed = true;
			}
			else
				changed = false;
			// In the recompute branch this is the count just stored, so both branches return
			// through the cache entry.
			lineCount = cached.Item2;
			return src;
		}

		/// <summary>
		/// Empties the shared cache, so the next call for any thought and width lays out again.
		/// </summary>
		public static void _x___x_x_x__x_____xxxx_() => _xxx__xxx_xx_____xx__.Clear();

		/// <summary>
		/// Builds the text to lay out: loaded notes cut to a line limit, prefixed by an optional
		/// time part, an optional file part and a thought part, with the ending adjusted.
		/// </summary>
		public string _x_x__xxxxxxxxx__x_xxxx(Guid thoughtId, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x kind, out DateTime modified)
		{
			var src = _xxxxxxxx__x__xx__xx_x_.___x__x__x_xxxxx_xxxx_(thoughtId, kind, out var path, out modified, false);
			int lineCount = 0;

			// Newlines are counted up to, but not including, the last character, so a trailing
			// newline never triggers the cut. With a limit of 2, "a\nb\nc\nd" reaches count 3 at
			// index 5 and is cut to "a\nb\nc\n", keeping limit + 1 lines.
			for (int i = 0; i < src.Length - 1; i++)
				if (src[i] == '\n')
				{
					// count lines
					lineCount++;
					if (lineCount > __x_x_x_x__x__xxx__x__x_)
					{
						// cut off here
						src = src.Remove(i + 1);
						break;
					}
				}

			var timePart = "";
			if (_____xx__xx_x_xxxxx__)
				timePart = __x__xxx_x__xx_xxxx____x.________x__xxxx_x__x__x_(thoughtId, kind) + _xx___xxxxxxx_xxxxxx__x("\u0099", "");

			var filePart = "";
			// The file part needs both its flag and a non-empty value from the loader for this
			// thought and kind.
			if (____x__xxxxx_x__xx_xx___ && !string.IsNullOrEmpty(_xxxxxxxx__x__xx__xx_x_.____xx____xx_x___xxx_(thoughtId, kind)))
				filePart = __x__xxx_x__xx_xxxx____x.__xxx_x__x__xx_x_x_xxx_x(thoughtId, kind) + _xx___xxxxxxx_xxxxxx__x("D", "ë6Ãh\u0094ÌU");
			var thoughtPart = __x__xxx_x__xx_xxxx____x.___x__x____xxx_xxx_x_xx(thoughtId, kind);
			// The separator is added only to a non-empty thought part, so an empty one contributes
			// nothing.
			if (thoughtPart.Length > 0)
			{
				thoughtPart += _xx___xxxxxxx_xxxxxx__x("3", "_×\\¥\u009FEÈH\u0013/");
			}

			// One fixed two-character ending loses its last character; otherwise text not ending
			// with the one-character suffix has it appended.
			if (src.EndsWith(_xx___xxxxxxx_xxxxxx__x("E\\", "Þd0Ûr\u0012¸\u000E")))
				src = src.Remove(src.Length - 1);
			else if (!src.EndsWith(_xx___xxxxxxx_xxxxxx__x("C", "U\rå\u0001\u008EXô")))
				src += _xx___xxxxxxx_xxxxxx__x("å", "");
			return timePart + filePart + thoughtPart + src;
		}

		public _x____x__x___________x_ ___x_xxx_x_xxx_xx_xxx___ { get; private set; }
		public _____x___x___x_____x_xxx _xxx_x__xx_xx_x_xxxxx__x { get; set; }

		/// <summary>
		/// Shows a popup for a date at a point. When the date check fails, the popup depends on
		/// whether the date lies in the range spanned by two fields; otherwise it depends on the
		/// kind of the date's link, with its own popup when the date has no prefixed link.
		/// </summary>
		public void ____x_x_xxx_xx_____x_x__(float x, float y, _xx_x________x___xxxxx_x date)
		{
			_____xxx_xx_xx__x_x_x__x = date;
			___x_xxx_x_xxx_xx_xxx___ = _x__x___x___xx_xx_xx_._xxx__xxxxxx_x____xxxx_x(date);
			// Cleared first so a date without a prefixed link leaves it null and reaches the last
			// branch.
			_xxx_x__xx_xx_x_xxxxx__x = null;
			// Only the link output is used; caption, date and flag are ignored.
			_x__x___x___xx_xx_xx_._x__xx_xxx__xxxx___xxx_x(date, out string caption,
				out string link, out _xx_x________x___xxxxx_x unusedDate, out bool unusedFlag);
			if (link != null && link.StartsWith(_____x___x___x_____x_xxx._xx_x_x_________xx__))
			{
				____xx__xxxx__xxx___x_._xxx___xxxxx_x__x_xxx_ = null;
				_xxx_x__xx_xx_x_xxxxx__x = new _____x___x___x_____x_xxx(link) { ____xx__xxx_x_xx_____xx = date };
			}
			if (!__x__xx_______xx___x_xx.__x___x___xxx__xx____x_(_____xxx_xx_xx__x_x_x__x, _____xxx_xx_xx__x_x_x__x, false, false))
			{
				_xx_x________x___xxxxx_x rangeStart;
				// The start comes from the first field's range and the end from the second's; the
				// unused outputs share one variable.
				__x__xx_______xx___x_xx._______xx__xxxx_xx_xx_x_(__x_x__x_xx_xxxx__x_, false, out rangeStart, out unusedDate);
				_xx_x________x___xxxxx_x rangeEnd;
				__x__xx_______xx___x_xx._______xx__xxxx_xx_xx_x_(__xxxxxx_____x_x, false, out unusedDate, out rangeEnd);
				var menuItems = _xxx__x_xx__x_x_x__xx_x_._xx__x_x_x_xx_xxxx_xxx(date, _x__x___x___xx_xx_xx_);
				// Both bounds are inclusive, so a date equal to either end counts as inside.
				if (_____xxx_xx_xx__x_x_x__x >= rangeStart && _____xxx_xx_xx__x_x_x__x <= rangeEnd)
				{
					_xxx__xxx_x__x_xxxx__(_xx__x_x__x_xxx_x___xxxx._xx_xx_x__x___xxx_xxx_x_._xxx_xxxx_x_xx_x__x_, x, y, menuItems);
					return;
				}
				_xxx__xxx_x__x_xxxx__(_xx__x_x__x_xxx_x___xxxx._xx_xx_x__x___xxx_xxx_x_._xx_x_x____x_x__x____x_x, x, y, menuItems);
				return;
			}
			// A link of any kind other than Thought, Event or Day leaves without showing anything.
			if (_xxx_x__xx_xx_x_xxxxx__x != null)
			{
				if (_xxx_x__xx_xx_x_xxxxx__x._______xx_xxxxx__xxx___ == ________x__xx__x____xxx.Thought)
				{
					// Thought links only trigger this call and open no popup.
					_xxx__x_xx__x_x_x__xx_x_.____xxx_xxxxxx__xxx_xx_x(null, false);
					return;
				}

				if (_xxx_x__xx_xx_x_xxxxx__x._______xx_xxxxx__xxx___ == ________x__xx__x____xxx.Event)
				{
					// The link's event id is stored on the selection view's state before the event
					// popup opens.
					__x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x.___x_xx_xx_x_xxx___xx_x._xxxx__x______xx_x_____.__x_x_x_______xx__xx_x_x = _xxx_x__xx_xx_x_xxxxx__x.__x___xx_x_x______x_x_x_;
					_xxx__xxx_x__x_xxxx__(_xx__x_x__x_xxx_x___xxxx._xx_xx_x__x___xxx_xxx_x_._xxxx_____xxx_xxxx__xx__, x, y, null);
					return;
				}

				if (_xxx_x__xx_xx_x_xxxxx__x._______xx_xxxxx__xxx___ == ________x__xx__x____xxx.Day)
				{
					_xxx__xxx_x__x_xxxx__(_xx__x_x__x_xxx_x___xxxx._xx_xx_x__x___xxx_xxx_x_._____x___xxxx_xxxxxxxx_x, x, y, null);
					return;
				}
			}
			else
				_xxx__xxx_x__x_xxxx__(_xx__x_x__x_xxx_x___xxxx._xx_xx_x__x___xxx_xxx_x_._____xx_x_____x__x__x_, x, y, null);
		}

		/// <summary>
		/// Only items of one specific type are stored and get a popup; any other item is ignored.
		/// </summary>
		public void __xx___x___x_xx__xx_(float x, float y, _x___xxx__xx_xx____x___x item)
		{
			if (item is _xxxxx_xx__xxxx_______)
			{
				___xx_____x____xxxx_x_x = item;
				_xxx__xxx_x__x_xxxx__(_xx__x_x__x_xxx_x___xxxx._xx_xx_x__x___xxx_xxx_x_.___x_______xxx____xx_x__, x, y, null);
			}
		}

		public void __xx_x__x_xxx_xxxx_xx_x_(float x, float y, _x___xxx__xx_xx____x___x item)
		{
			// Flips the shared flag on each call; position and item are unused.
			__xxx_x__xxxx__x_xxx__x_.__x__xx__xx___x_x_xxxxxx = !__xxx_x__xxxx__x_xxx__x_.__x__xx__xx___x_x_xxxxxx;
		}

		/// <summary>
		/// Turns a selected span of one line in the owner thought's notes into a link to another
		/// thought. The parameter list holds, in order, the linked id, the owner id, the line
		/// index, start, length and a modification time in ticks; Guid.Parse, int.Parse and
		/// long.Parse throw on malformed entries.
		/// </summary>
		private void ____xx_xxxx___xx_x__(_____x___x___x_____x_xxx link)
		{
			var linkedThoughtId = Guid.Parse(link._x_x__xxx_____xx_x__xxx[0]);
			var ownerThoughtId = Guid.Parse(link._x_x__xxx_____xx_x__xxx[1]);
			int numLines = int.Parse(link._x_x__xxx_____xx_x__xxx[2]);
			int start = int.Parse(link._x_x__xxx_____xx_x__xxx[3]);
			int len = int.Parse(link._x_x__xxx_____xx_x__xxx[4]);
			var dt = new DateTime(long.Parse(link._x_x__xxx_____xx_x__xxx[5]));
			string notes;
			DateTime modified;
			string[] lines;
			string linkText, line, selectedText, newText, restOfLine;

			notes = _xxxxxxxx__x__xx__xx_x_.___x__x__x_xxxxx_xxxx_(ownerThoughtId, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Thought, out var path, out modified, false);
			// The edit is refused when the notes changed since the link was made, because the
			// stored line index and offsets may no longer point at the same text; the mismatch is
			// logged with code 1107 and a localized message is shown.
			if (dt != modified) // File modified
			{
				_x_x__xx__xx__xx_x____xx._x_______x_xx__x_xxx____(___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_xx___xxxxxxx_xxxxxx__x("", "") + ownerThoughtId + _xx___xxxxxxx_xxxxxx__x("9WB\\P\u001C.%519\u000F\u0008\u0010[ñàþôû\u0085ÁÖÔµ¡\u00A0¸®Ä\u009F\u0097\u0081u(xwn\u0004HSU#2\"4(\u0006\u000E_", ""), Array.Empty<object>()), 1107);
				string caption = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xxxxxxx_xxxxxx__x("ÿ×Ë£¾\u0091¿\u008B\u009D\u009F\u0085ÐElzuM]|^P.\u000164\u0015\u0001\0\u00183ëÿ÷ÔÏÃÇÓÕ¦®", "\u00ADÚÉ_gÀ"), 0, false);
				string message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xxxxxxx_xxxxxx__x("p*86)$\u000C\u0006\u0002\u0012ö¥ÑøÎÉÁÁðª¤º\u0095º\u0088\u0099\u009D\u0094mD~lzkBPR$ 53", "ØDæ:ú\u001F5<#"), 1, false);
				___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(caption, message);
				return;
			}

			lines = notes.Split('\n');

			var linkedThought = _xxxxxxxx__x__xx__xx_x_._____xxx__xx_____xxx____(linkedThoughtId).Thought;
			linkText = _x_x_x______x__xx_x_x_x(linkedThought);
			// The index and Substring throw if the line or span lies outside the current text. For
			// "see foo bar" with start 4 and length 3 the selection is "foo", the part before is
			// "see " and the rest is " bar".
			line = lines[numLines];
			selectedText = line.Substring(start, len);

			// The selection and the linked thought's link text are wrapped in fixed markers to
			// form the replacement.
			newText =
			  _xx___xxxxxxx_xxxxxx__x("\u0019", "«\u0087¨fl¤Â7ºÜ!8È") +
			  selectedText + _xx___xxxxxxx_xxxxxx__x("¨Ô", "zå:[Òc«}Å") +
			  linkText +
			  _xx___xxxxxxx_xxxxxx__x("G", "");

			string lineStart = line.Remove(start);
			restOfLine = line.Substring(start + len);

			line = lineStart + newText + restOfLine;
			lines[numLines] = line;
			notes = String.Join(_xx___xxxxxxx_xxxxxx__x("Ö", "Ðöý\u00172ü"), lines);

			// The rewritten notes are saved to the owner thought before the final call refreshes
			// with two fields.
			_xxxxxxxx__x__xx__xx_x_._xxxx_x_xxx______x__x__x(ownerThoughtId, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Thought, notes, false, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x_xx_x___xx_xx_x.Normal);
			_xx_xx__xxx__xxxxxxx_xx(_x__xxxxx_xxx___xxxx_x_x, __xxx_x__x_xx____x_x__xx, false);
		}

		private void _xxxx___x__x__x_xxx_x___(object sender, __xx__xx_x__xxx__xx____x e)
		{
			// Forwards the argument's value with two fields only when the flag is set or the
			// current thought is of kind Event; otherwise the event is ignored.
			if (________x_x__xx__x_xxxx_ || ___xxx_x__x__x__xxxx_xx._x__xx_xx___xx_x_x_xxx_x == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Event)
				_xxxxxxxx__x__xx__xx_x_._x___xx_xxx_x_xx____x_(e.__xx_xx______xxxxxxxx_x, _x__xxxxx_xxx___xxxx_x_x, __xxx_x__x_xx____x_x__xx);
		}
	}
}
