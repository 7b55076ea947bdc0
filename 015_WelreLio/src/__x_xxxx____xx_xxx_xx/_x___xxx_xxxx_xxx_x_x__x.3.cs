/*
 * Handles interaction with links and context menus in a notes editor and produces the text and
 * cached images used to show a thought's notes. The link-click handler sorts a clicked link by its
 * prefix and parsed kind, then opens a menu, runs a command, opens a calendar event, navigates to
 * a thought or opens the link externally, and finally marks the event handled. The context-menu
 * method records the clicked position and any special link under it, then chooses which menu to
 * show. The image method builds its markdown through the text method and keeps a static cache,
 * shared by every instance, keyed on thought and width.
 */
using Ixlerio._____xx__xx_xxxxxx__x_xx;
using Ixlerio._x_xxxx___x____x__xx_x__;
using System.Collections.Generic;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using System;
using WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____;
using WelreLio.___x_xx_xx_xx_xx_x___x__._x__x_xxxx_____x_x__x_x_;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
	public partial class _x___xxx_xxxx_xxx_x_x__x : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Set only by the context-menu method, from the value the editor returns for the clicked
		/// position.
		/// </summary>
		public Ixlerio._____xx__xx_xxxxxx__x_xx._xx__x_x_x_x_xxx_xx_xx__ __xxxxxxxxx_____x____xx { get; private set; }
		/// <summary>
		/// Holds the parsed special link found by the latest click or context-menu request; the
		/// context-menu method clears it first, so it stays null when no prefixed link is under the
		/// cursor.
		/// </summary>
		public WelreLio.___x_xx_xx_xx_xx_x___x__._x__x_xxxx_____x_x__x_x_.__x_xxxx_xx_x_x__ __x_xxxx_x__x_xx_xx_xx_ { get; set; }

		/// <summary>
		/// Prefix checks run in order and the first match wins, so a link carrying the special
		/// prefix never reaches the thought or external-link branches below.
		/// </summary>
		void _x_x_x_____x_x__x_xxxx_(object sender, __x___xx____x__xx_____xx e)
		{
			string link = e._x_x__x_xxx__xxxx_xx_x_;
			if (link.StartsWith(__x_xxxx_xx_x_x__._x_xx_xxx_x__x_x__xxxx_))
			{
				// Clears a property on the editor field before the new special link is stored.
				_xx__x_xxx_xxx_xxxx__xx_._xx___x_xx_xxxxx__x___xx = null;
				__x_xxxx_x__x_xx_xx_xx_ = new __x_xxxx_xx_x_x__(link) { _xxx____x_xxx_x______ = e.__x___xx_xxx_x_x___xxx_x };
				// Every kind not handled here throws, with the unexpected kind appended to the
				// message.
				switch (__x_xxxx_x__x_xx_xx_xx_.__x_x_x_xx_xxx_xxx_)
				{
					case _xxx__xxx_xx_____x__xx__.Link:
						_x__x___x__xx_xx_xxxx__x(_x___xxx_xxxx_xxx_x_x__x._x__x_x_xx_x___x__x_x_xx._xx____xx___x___xx_xxx_, e.___x_x__x_xx_x_______xx, e._x__xx__x__x____x____x_x, null);
						break;
					case _xxx__xxx_xx_____x__xx__.Thought:
						// Starts from the user setting; when that says inline, a thought whose
						// count is zero and that fails the node-kind check below is still sent to
						// a window.
						bool openInWindow = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxxx_____xx__________;
						if (!openInWindow)
						{
							var thoughtType = ((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x).__xxx_x___xx_x__x_x___(__x_xxxx_x__x_xx_xx_xx_.__x_x_xx_xx_____x_x_x_.Value);
							__x_x__xxxx__xx__xx___x_ node = __xxx_xxxxxx_x__x_xxxx_x._xxx_____x__x__x_x__xx_(thoughtType);
							if (_xx__x_xxx_xxx_xxxx__xx_.__x__x_xxxxxxx__x___x___(node, _xx__x_xxx_xxx_xxxx__xx_._x__xxxx___x____x___x__) == 0 && !_x___x_xx_x_xxx__xx___(node))
							{
								openInWindow = true;
							}
						}
						if (openInWindow)
						{
							__xx__xx_xxxxxxx__xxxx__.__x_xx__x_xxx__xx__xxxx<__x_xxx_____xxx____x__>()._xx____xx_____x_xx__xxx(new ____x______x__xx__x__x(_x_x_xxx_xxx____xxx__x_._xxxxx____x_xxx_xxxxx_x));
						}
						else
						{
							__xx__xx_xxxxxxx__xxxx__.__x_xx__x_xxx__xx__xxxx<_____x__x__xx_xxx____xx_>()._xx____xx_____x_xx__xxx(new ____x______x__xx__x__x(_x_x_xxx_xxx____xxx__x_._xxxxx____x_xxx_xxxxx_x));
						}
						break;
					case _xxx__xxx_xx_____x__xx__.Event:
						var calendarEvent = ((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x).__xxx__x____xx_xx____xx(__x_xxxx_x__x_xx_xx_xx_._x__xx_xx__x_xx_xx_xxxxx.Value).CalendarEvent;
						___xx__xx_xx_xx______x__ calendar = _x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_;
						// The calendar may be null, and then the event is silently not opened.
						calendar?.__x__xx_xx______x__x__(calendarEvent);
						break;
					default:
						throw new Exception(string.Concat(__xxxx___x_x_x___x___xxx("eY[=<69\u0015\r\u000BV3ëÿ÷êõÎíÚÑ®«¿¼åÆ", ""), $"{__x_xxxx_x__x_xx_xx_xx_.__x_x_x_xx_xxx_xxx_}"));
				}
			}
			else if (link.StartsWith(__xxxx___x_x_x___x___xxx("r", "J¸õX¸©")))
			{
				// Passes the link to the editor with its one-character prefix removed.
				___xxx_xxx_xxx_x_xx_x_x_.___x_____xx__xx___x_x_xx(link.Substring(1));
			}
			else if (e._x_xx_x__xxx_xx_xxx__x__)
			{
				// Only a local thought, or a remote thought whose brain id matches the current
				// brain, is navigated to; a remote thought from another brain does nothing here,
				// and every other kind goes to the external open call.
				_xx__x__xxxxx_x__xxxx_ linkType = _x____xxx_______x_xx_x__._xx_____xxx____x__x_x_xx(link, out Guid brainId, out Guid thoughtId);
				if (linkType == _xx__x__xxxxx_x__xxxx_.LocalThought)
				{
					((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)._xx_x_x___x_xxxx__xxx__._x_xx__x__xxx_x____xxx__(new List<Guid>() { thoughtId }, true);
				}
				else if (linkType == _xx__x__xxxxx_x__xxxx_.RemoteThought)
				{
					if (brainId == ((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x).__x_xxx__xxx_xx_x__x___)
					{
						((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)._xx_x_x___x_xxxx__xxx__._x_xx__x__xxx_x____xxx__(new List<Guid>() { thoughtId }, true);
					}
				}
				else
				{
					______x__x_xxx_x____x_.__x_x_xxx__x_x__x__xxx__(link, true);
				}
			}
			else if (WelreLio.__x___x___xx__x_x_xxxxx._x_xxxxxx_x___x_xxx__x_.__xx__xx___x_x_xxx_xxxx_(link) && __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__x_______x___xxx____x && _xx__x_xxx_xxx_xxxx__xx_ != null && !_xx___x_xxxx_x______x_xx._x__xxxx__xxxxxxxxxxx(link))
			{
				// Reached only when the link passes the first check, the setting is on, the editor
				// field exists and the second check fails; the link is then handed to that field
				// rather than opened.
				_xx__x_xxx_xxx_xxxx__xx_.__xxxxxx____x_xxx_x__xx(link);
			}
			else
			{
				_xx__x__xxxxx_x__xxxx_ linkType = _x____xxx_______x_xx_x__._xx_____xxx____x__x_x_xx(link, out Guid brainId, out Guid thoughtId);
				Guid? target = null;
				if (linkType == _xx__x__xxxxx_x__xxxx_.LocalThought)
				{
					target = thoughtId;
				}
				else if (linkType == _xx__x__xxxxx_x__xxxx_.RemoteThought && brainId == ((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x).__x_xxx__xxx_xx_x__x___)
				{
					target = thoughtId;
				}
				if (target.HasValue)
				{
					// Records the target thought and click coordinates before the link is opened,
					// so the stored value exists by the time the open call runs.
					______xx__xx__x_xx____x_ = new __x_xxxx__x___x__x____(target.Value, e.___x_x__x_xx_x_______xx, e._x__xx__x__x____x____x_x);
				}
				______x__x_xxx_x____x_.__x_x_xxx__x_x__x__xxx__(link, true);
			}
			// Set on every path that returns normally; the default case above throws before this
			// line.
			e._xx__x_x_xx_xxx_x__ = true;
		}

		/// <summary>
		/// Returns true only when both flags are on and the node kind is Type, Normal or Tag; any
		/// other kind, or either flag off, gives false.
		/// </summary>
		bool _x___x_xx_x_xxx__xx___(__x_x__xxxx__xx__xx___x_ node)
		{
			if (!_x___x_xxxxxxxxxxxx_x__x.__x_xx_x_xx_xx____x__xxx || !__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxxx__xxxxxx_xx__x__x)
			{
				return false;
			}
			return node.__x__xx______xxxxxx__x__ == ____x_x_xx_xx_xxx___x__x.Type
				|| node.__x__xx______xxxxxx__x__ == ____x_x_xx_xx_xxx___x__x.Normal
				|| node.__x__xx______xxxxxx__x__ == ____x_x_xx_xx_xxx___x__x.Tag;
		}

		public string ________x_x_xxxxxx__x_xx(Guid thoughtId, int width, out int height, out bool rendered)
		{
			// The image path depends only on width and thought id, so each width of a thought has
			// its own file.
			string imagePath = __xx_x___xx_xxx_x____x._x_xxx____x_____xxxxx_xx._x__x__x_xx____xxx__xx_x(string.Concat(new string[] { __xxxx___x_x_x___x___xxx("G\u007Fc{\u0008", "|\u0012[\u001FóÄð8ðñ*"), $"{width}", __xxxx___x_x_x___x___xxx("õ", "¬ngVî"), $"{thoughtId}", __xxxx___x_x_x___x___xxx("w\u0010\t\t", "!Ç\u008Aåñ¨y") }));
			// The maximum width passed to the renderer always equals the requested width.
			int maxWidth = width;
			string markdown = __x__x___x_xx_xx__x_xx(thoughtId, ___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Notes, out DateTime modified);
			var key = new Tuple<Guid, int>(thoughtId, width);
			// Renders again when the (thought, width) pair has no entry or the entry is older than
			// the notes' last modification; otherwise the file already on disk is reused.
			if (!__x_x_x_____x__x_xx_xxx_.TryGetValue(key, out Tuple<DateTime, int> cached) || cached.Item1 < modified)
			{
				_x__x_x_x_xxxx__x_x__(markdown, __xxx_xxxxxx_x__x_xxxx_x._x_xx____x__x_xxx_xx_x(thoughtId), imagePath, width, maxWidth, 10, 216, out height, 1.2f, __xx_x_xx___xxxx__x__x());
				// The entry stores the render time rather than the notes' modification time, and
				// later modifications are compared against it.
				cached = new Tuple<DateTime, int>(DateTime.UtcNow, height);
				__x_x_x_____x__x_xx_xxx_[key] = cached;
				rendered = true;
			}
			else
			{
				rendered = false;
			}
			// Height always comes from the cache entry, so a skipped render still reports the
			// height measured when the file was last made.
			height = cached.Item2;
			return imagePath;
		}

		/// <summary>
		/// Empties the static cache for every instance, so the next request for any thought and
		/// width renders again.
		/// </summary>
		public static void _x_x_x_xxxx_xxxxxx___xxx() => __x_x_x_____x__x_xx_xxx_.Clear();

		/// <summary>
		/// Builds the text in this order: optional header, optional source, details when non-empty,
		/// then the notes body.
		/// </summary>
		public string __x__x___x_xx_xx__x_xx(Guid thoughtId, ___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x format, out DateTime modified)
		{
			string text = ((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)._x_x_xxx______xxx_x_x__x(thoughtId, format, out string _, out modified, false);
			int lineCount = 0;
			// Cuts the body after the 101st newline and keeps that newline; for example, text with
			// 150 lines keeps 101. The last character is never tested, so a newline in that
			// position is not counted.
			for (int i = 0; i < text.Length - 1; i++)
			{
				if (text[i] == '\n')
				{
					lineCount++;
					if (lineCount > 100)
					{
						text = text.Remove(i + 1);
						break;
					}
				}
			}
			string header = "";
			if (_xxxxxx_x___xxxx____x__)
			{
				// Added only when the header flag is set, with a fixed separator after it.
				header = __x____x_x_x__x_x______._xxx__xx_xxx____x_(thoughtId, format) + __xxxx___x_x_x___x___xxx("÷", "¦_³D");
			}
			string source = "";
			// Source text is added only when its flag is set and the thought has a non-empty
			// source value.
			if (_xx_x_x_x_x__xxxxx__xx_ && !string.IsNullOrEmpty(((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x).__x_x___x_x_xxx_xx__xxx_(thoughtId, format)))
			{
				source = __x____x_x_x__x_x______.____x_xxx_x_xxx__x__xx_(thoughtId, format) + __xxxx___x_x_x___x___xxx("å", "");
			}
			string details = __x____x_x_x__x_x______.____xxxxxx_x___xxx_x__(thoughtId, format);
			if (details.Length > 0)
			{
				details += __xxxx___x_x_x___x___xxx("%", "¬ì\u000C\u0089\u001CCÙûM?I");
			}
			// Normalises the ending: if the body ends with the two-character string, its last
			// character is dropped; otherwise the fixed ending is appended when it is missing.
			if (text.EndsWith(__xxxx___x_x_x___x___xxx("4O", "0þ]±Ðõ¡Ýö1»ºM")))
			{
				text = text.Remove(text.Length - 1);
			}
			else if (!text.EndsWith(__xxxx___x_x_x___x___xxx("\u0005", "Î©á´\u0089LfpEáà")))
			{
				text += __xxxx___x_x_x___x___xxx("\u001F", "");
			}
			return header + source + details + text;
		}

		public void __x_x_xxxxxx_xxxxxxx(float x, float y, _x_xxxx_xx_xxx__x_xxx___ position)
		{
			// The position is stored before anything else, because the selection test and the menu
			// choice below read the stored field.
			____x____x___x__x_xxxxx = position;
			__xxxxxxxxx_____x____xx = ___xxx_xxx_xxx_x_xx_x_x_.____xx_x____x_xxx___xxxx(position);
			__x_xxxx_x__x_xx_xx_xx_ = null;

			___xxx_xxx_xxx_x_xx_x_x_.____x______xxxxx__xx___(position, out string _, out string link, out _x_xxxx_xx_xxx__x_xxx___ _, out _x_xxxx_xx_xxx__x_xxx___ _, out bool _);
			if (link != null && link.StartsWith(__x_xxxx_xx_x_x__._x_xx_xxx_x__x_x__xxxx_))
			{
				_xx__x_xxx_xxx_xxxx__xx_._xx___x_xx_xxxxx__x___xx = null;
				__x_xxxx_x__x_xx_xx_xx_ = new __x_xxxx_xx_x_x__(link) { _xxx____x_xxx_x______ = position };
			}
			// When this check on the position returns false, a menu built from the selection is
			// shown and the link-based menus below are skipped.
			if (!_x___xx__xxxxxx_xxxxxx._x_x______x___xxxxxxx__(____x____x___x__x_xxxxx, ____x____x___x__x_xxxxx, false, false))
			{
				_x___xx__xxxxxx_xxxxxx.___xxxxxxx____xxxx_x_x_x(_x_x_xx_xxxxx_x____xxx_, false, out _x_xxxx_xx_xxx__x_xxx___ selectionStart, out _x_xxxx_xx_xxx__x_xxx___ _);
				_x___xx__xxxxxx_xxxxxx.___xxxxxxx____xxxx_x_x_x(___x_______x__x_x_, false, out _x_xxxx_xx_xxx__x_xxx___ _, out _x_xxxx_xx_xxx__x_xxx___ selectionEnd);
				List<MenuItem> menuItems = __xx__xx_xxxxxxx__xxxx__.____x_xxxxxx_x_x_x_x____(position, ___xxx_xxx_xxx_x_xx_x_x_);

				// Both bounds are inclusive, so a click at the selection's start or end counts as
				// inside it.
				if (____x____x___x__x_xxxxx >= selectionStart && ____x____x___x__x_xxxxx <= selectionEnd)
				{
					_x__x___x__xx_xx_xxxx__x(_x___xxx_xxxx_xxx_x_x__x._x__x_x_xx_x___x__x_x_xx._x__xxxx_x__x__xx__x_xx_, x, y, menuItems);
				}
				else
				{
					_x__x___x__xx_xx_xxxx__x(_x___xxx_xxxx_xxx_x_x__x._x__x_x_xx_x___x__x_x_xx.___x__x_xx_x_xxx___xxxxx, x, y, menuItems);
				}
				return;
			}
			// A prefixed link whose kind is none of Thought, Event or Link shows no menu at all.
			if (__x_xxxx_x__x_xx_xx_xx_ != null)
			{
				if (__x_xxxx_x__x_xx_xx_xx_.__x_x_x_xx_xxx_xxx_ == _xxx__xxx_xx_____x__xx__.Thought)
				{
					__xx__xx_xxxxxxx__xxxx__._x___x_xxx___xx___x_x___(null, false);
					return;
				}
				if (__x_xxxx_x__x_xx_xx_xx_.__x_x_x_xx_xxx_xxx_ == _xxx__xxx_xx_____x__xx__.Event)
				{
					// Hands the event reference to the calendar before the event menu opens, so
					// the menu acts on this event.
					_x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_._________xxx___x_x_xx__x.____xxx__xx___xxxxxx__._xxxx_x_xx___x_xxxxx____ = __x_xxxx_x__x_xx_xx_xx_._x__xx_xx__x_xx_xx_xxxxx;
					_x__x___x__xx_xx_xxxx__x(_x___xxx_xxxx_xxx_x_x__x._x__x_x_xx_x___x__x_x_xx._x_x_x_x_x__x_xxxx_x_xx_, x, y, null);
					return;
				}
				if (__x_xxxx_x__x_xx_xx_xx_.__x_x_x_xx_xxx_xxx_ == _xxx__xxx_xx_____x__xx__.Link)
				{
					_x__x___x__xx_xx_xxxx__x(_x___xxx_xxxx_xxx_x_x__x._x__x_x_xx_x___x__x_x_xx._xx____xx___x___xx_xxx_, x, y, null);
					return;
				}
			}
			else
			{
				_x__x___x__xx_xx_xxxx__x(_x___xxx_xxxx_xxx_x_x__x._x__x_x_xx_x___x__x_x_xx.__x_xx__xxx_xxxxxx_x_xx, x, y, null);
			}
		}

		public void _xx_x_x_xxx___xx_x_x__x_(float x, float y, ___xx_x___x_____x_x_xxxx item)
		{
			// Items of any other type are ignored, and the stored item is left unchanged.
			if (item is ___xxx____xxxxx_xxxxx__)
			{
				_________xx_x___xxxxx = item;
				_x__x___x__xx_xx_xxxx__x(_x___xxx_xxxx_xxx_x_x__x._x__x_x_xx_x___x__x_x_xx.____x_xx______xxx_xxx_xx, x, y, null);
			}
		}

		public void _______x___xxxxx_x_x_xx(float x, float y, ___xx_x___x_____x_x_xxxx item)
		{
			// Flips the flag on each call; the coordinates and item are not read.
			_x__xxxxx___xx_x__xx__xx._x___x_xxxxxx__x_xx_xx__ = !_x__xxxxx___xx_x__xx__xx._x___x_xxxxxx__x_xx_xx__;
		}

		/// <summary>
		/// Turns a selected span of one notes line into a link to the source thought. The link's
		/// parameters are read by position: source id, notes id, line index, start, length and the
		/// expected modification time in ticks. A malformed value throws a format exception.
		/// </summary>
		void _xx__x____xx_xx___xxxx_(WelreLio.___x_xx_xx_xx_xx_x___x__._x__x_xxxx_____x_x__x_x_.__x_xxxx_xx_x_x__ link)
		{
			Guid sourceId = Guid.Parse(link._____xxx__xxxx___xxx_[0]);
			Guid notesId = Guid.Parse(link._____xxx__xxxx___xxx_[1]);
			int lineIndex = int.Parse(link._____xxx__xxxx___xxx_[2]);
			int start = int.Parse(link._____xxx__xxxx___xxx_[3]);
			int length = int.Parse(link._____xxx__xxxx___xxx_[4]);
			DateTime expectedModified = new DateTime(long.Parse(link._____xxx__xxxx___xxx_[5]));
			string text = ((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)._x_x_xxx______xxx_x_x__x(notesId, ___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Notes, out string _, out DateTime modified, false);
			// If the notes changed since the link was made, the stored offsets may no longer
			// match, so the edit is abandoned after logging and showing a message.
			if (expectedModified != modified)
			{
				___xxxx_xxxx_x______xxxx._x_xxx_xx__x__x____x___x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(string.Concat(__xxxx___x_x_x___x___xxx("¿\u0097tb}5zLX\u0011", "ëgÙÄ\u0096\u009C\u00A0G"), $"{notesId}", __xxxx___x_x_x___x___xxx("", "tÎÞ²`5\u0012\u0088"))), 1128);
				string title = _xxxxx__xxxxxxx_xx____xx.GetText(__xxxx___x_x_x___x___xxx("", "IÂ\u0017¸\t>"), 0, false);
				string message = _xxxxx__xxxxxxx_xx____xx.GetText(__xxxx___x_x_x___x___xxx("ÞøêÀßöÞ¨¼\u00A0¤ó§\u008A\u009C\u0097n|C\u007FsOfWW4.!;\u0012\u000C\u001E\u00145\u0010âäòòÇÍ", "w\u0002¯gjI\u0002"), 1, false);
				__xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__(title, message);
				return;
			}
			string[] lines = text.Split(new char[] { '\n' });
			var thought = ((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x).__x___xx_x_xxx_xx_x_xx(sourceId).Thought;
			string target = _xxxx_x__xx_xx__x_x_____(thought);
			string line = lines[lineIndex];
			// For example, line "see foo here" with start 4 and length 3 gives before "see ",
			// selected "foo" and after " here"; only "foo" is wrapped with the target. A line
			// index or span outside the text throws.
			string selected = line.Substring(start, length);
			string replacement = __xxxx___x_x_x___x___xxx("é", "") + selected + __xxxx___x_x_x___x___xxx("û\u0085", "") + target + __xxxx___x_x_x___x___xxx("k", "ÀJ^ØFÒÝ");
			string before = line.Remove(start);
			string after = line.Substring(start + length);
			line = before + replacement + after;
			lines[lineIndex] = line;
			// Lines are joined with a fixed separator rather than the '\n' they were split on.
			text = string.Join(__xxxx___x_x_x___x___xxx("\u0082", ""), lines);
			((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x).____x_xx_xx_xx__x__xxxx(notesId, ___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Notes, text, false, _xx_xxx_x_xxxxxxxxxxxx__.Markdown);
			// Runs after the notes are saved, so it sees the edited text.
			_xxxx_x_____x_x__xx_x___(___xx_x_x__x__x_____x___, _xxxx__xxx_xx__x__xxx_, false);
		}

		void __xx_________x__xx_xxx_(object sender, __xx__xx____xxx_xx_xxx e)
		{
			// Forwards the event value together with two editor fields whenever the first flag is
			// set or the current node kind is Normal.
			if (__xx_x______xxx__x_xx_xx || __xxx___xx_xx_xx____x___.__x__xx______xxxxxx__x__ == ____x_x_xx_xx_xxx___x__x.Normal)
			{
				((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x).__x_x_______x__xx_x_x__(e._x____xx_x_xx_____x___x_, ___xx_x_x__x__x_____x___, _xxxx__xxx_xx__x__xxx_);
			}
		}
	}
}
