/*
 * Routes activated links to commands, navigation or generic link handling, picks the kind passed
 * with the coordinates to a shared helper for a clicked text position, renders and caches note
 * previews, and rewrites one span of note text on request. A command link is parsed into a command
 * object held in a shared property, which the link handler and the position handler each set
 * before acting on its kind. Preview text comes from the note-text builder, which trims and
 * decorates the raw note. Rendered heights are cached per thought and size in a static table until
 * the note is modified again or the cache is cleared.
 */
using Xwt;
using Xwt.Drawing;

using Ixlerio;


using WelreLio;

using System;
using System.Collections.Generic;

using WelreLio.__xx_xx__x__xx_x_x__xxx__;



namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    // Widget 
    public partial class __xx__xx_xxx__xx__: VBox, Ixlerio.Notes.IIxlerioNotesEditor
    {
        /// <summary>
        /// Dispatches an activated link by its text. The cases are tested in order and the first
        /// match wins: command links, links with the second prefix, links while the event flag is
        /// set, links the static check accepts under the extra conditions, and everything else.
        /// </summary>
        void ____x__x_x_x_xxx_x__xx__(object sender, Ixlerio._x_xx_xxxxx_x_x_x____xxx._xxxx___x_x____xxx_xx_ e)
        {
			if (e._x_xx___x__x_xx___x__x__.StartsWith(WelreLio._x____xx_x__x_____x__._x_xx_x_xxxxx_x_x__x_x_._____xxxxxx__xxxx____x__._____xx______xx_x_xxxx_))
			{
				// The target's member is reset before the new command object replaces the current
				// one; the command keeps the event's position.
				__x___xx_xxxx_x___x____._xxx_xxx__x_xx_x___x_x__ = null;
				___xxxxx__xxxx_x_x_xxx_ = new WelreLio._x____xx_x__x_____x__._x_xx_x_xxxxx_x_x__x_x_._____xxxxxx__xxxx____x__(e._x_xx___x__x_xx___x__x__){__x___x_xx_x____xx___xx = e._x__xx_____x__xxxxx};
				
				// Each known command kind has its own case; an unknown kind reaches the default
				// case and throws, with the kind appended to the message.
				switch (___xxxxx__xxxx_x_x_xxx_._xxx_____xx_____x____xx_)
				{
					case WelreLio._x____xx_x__x_____x__._x_xx_x_xxxxx_x_x__x_x_.__x_xx__x__x___x__x__x_x.NoteToItem:
					{
						__xx____x__xxx_x_x_x_x(__xx__xx_xxx__xx__._xxx_xxx__x_xx__x___x_xx.__x_x_xxx__xxx_xx____, e.__xxx____xxxxxxxx__x_xxx, e.__x__x_x_x_xxx_x_x_____x, null);
						break;
					}
					case WelreLio._x____xx_x__x_____x__._x_xx_x_xxxxx_x_x__x_x_.__x_xx__x__x___x__x__x_x.ToggleThought:
					{
						// Starts from a setting; when it is false, the command's referenced
						// thought decides instead. The two outcomes resolve and execute two
						// different command types with the same argument.
						var handled = _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_.____x____x_xx_xxx_xx__xx;
						
						if (!handled)
						{
							var kind = ((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)__x_xxx_xx____xxxx_x___x).___xxxxx___x_xxxx__xx_(___xxxxx__xxxx_x_x_xxx_.__x_xx_xx_x____xxxxx__x_.Value);
							var thought = __x_xxx_xx____xxxx_x___x._x_x__xxx___xxxx_xxx_x_(kind);
							// Counts as handled only when the comparison against the target's
							// value returns zero and the helper below rejects this thought's kind.
							if ((int)__x___xx_xxxx_x___x____.__x_xx__x__xxxxx_x____x(thought, __x___xx_xxxx_x___x____._xx_x_x____xxxx_xxxx_x_x) == 0 && !__x_xxxxxxxx____xxx__xxx(thought))
							{
								handled = true;
							}
						}
						
						if (handled)
						{
							_x__x__xxx__x____x___x.____xxxx_x____xx_______<__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx.__x__x_x__xx__xx___x_xx>()._xx_x_x___xxx__x__xx___x(new __x_xxx____xxx_xx_xx_xx_(__xxx_xxxx__xx_xxxx___xx._____xx_xx__x________x__));
						}
						else
						{
							_x__x__xxx__x____x___x.____xxxx_x____xx_______<__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx.__x__xxxxx__xxxxx_x_xx_>()._xx_x_x___xxx__x__xx___x(new __x_xxx____xxx_xx_xx_xx_(__xxx_xxxx__xx_xxxx___xx._____xx_xx__x________x__));
						}
						
						break;
					}
					case WelreLio._x____xx_x__x_____x__._x_xx_x_xxxxx_x_x__x_x_.__x_xx__x__x___x__x__x_x.ToggleCompleted:
					{
						// Looks up the item by the command's id and takes its calendar event; when
						// the manager is null, this command does nothing.
						var theCal = ((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)__x_xxx_xx____xxxx_x___x)._x___x_x_x__x_x__xxxx_(___xxxxx__xxxx_x_x_xxx_._x___x_xxx__x_x__xxxx.Value).CalendarEvent;
						var calendarManager = _x_x_x__xxxx_x_xxxx_x__x.____x_x______x_xx__x_x_x;
					
						if (calendarManager != null)
							calendarManager._xxxx_xxxxxxx_xxxxx__xx(theCal);
						
						break;
					}
					default:
					{
						throw new System.Exception(__xx__x_x_x_xx_x__xx__xx("ñÅ×Á°¢\u00AD¡¹\u0087Ê¿\u0097tb}@u`E\\U^()n{", "Ä*jK\u0085\u00A0|") + $"{___xxxxx__xxxx_x_x_xxx_._xxx_____xx_____x____xx_}");
					}
				}
			}
			else if (e._x_xx___x__x_xx___x__x__.StartsWith(__xx__x_x_x_xx_x__xx__xx("@", "")))
			{
				// Substring(1) drops only the first character, the one-character prefix tested
				// just above, and passes the rest on.
				____x___xx_xx_x_xxxx__.___x___x__x_x__x_x_x___(e._x_xx___x__x_xx___x__x__.Substring(1));
			}
			else if (e._x__x__xxxxxx_xxx__x__)
			{
				// Parses the link into a link type and two ids. Child always acts on the second
				// id, Previous acts only when the first id equals the current item's id, and any
				// other type goes to the generic link handler. A Previous link from a different
				// item does nothing here.
				var t = WelreLio._xx_xx_x___xxx_x_xx__._x____x_x_xxxx_x_xx__xx._x_x_x__x__xxxxx_xxxx_x(e._x_xx___x__x_xx___x__x__, out System.Guid so, out System.Guid go);
				
				if (t == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x____xx___xx_xx_x_x_x__.Child)
				{
					((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)__x_xxx_xx____xxxx_x___x).__x_xxx_x__x_x__x_x_._x_x_x__x_x__xx_x__x_x(new List<System.Guid>() { go }, true);
				}
				else if (t == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x____xx___xx_xx_x_x_x__.Previous)
				{
					if (so == ((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)__x_xxx_xx____xxxx_x___x)._x_x_xxxxx_xx___x_x_____)
						((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)__x_xxx_xx____xxxx_x___x).__x_xxx_x__x_x__x_x_._x_x_x__x_x__xx_x__x_x(new List<System.Guid>() { go }, true);
				}
				else
				{
					_xxx____x___x____x_x__.__xx__xxxxx__x_x_x___x_(e._x_xx___x__x_xx___x__x__, true);
				}
			}
			else if (WelreLio._xx_xx__xx__xxxxx_x_xx__._xx____xx_xx__x_x__x_._x__xx_x____xx_x__x___(e._x_xx___x__x_xx___x__x__) && _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._xx___xx_xxx_xxx_xxxxxxx && __x___xx_xxxx_x___x____ != null && !WelreLio._xx_xx_x___xxx_x_xx__.___xxx_x_xxx__xx_xxxx__._x______xxx___xx_x_x_x__(e._x_xx___x__x_xx___x__x__))
			{
				// Reached only when the static check accepts the link, the setting is on, the
				// target is not null and the second static check rejects the link.
				__x___xx_xxxx_x___x____.___xxxxx___x_x___xxxxx(e._x_xx___x__x_xx___x__x__);
			}
			else
			{
				// Same parse as the earlier branch, but the id is recorded with the click
				// coordinates as a pending selection instead of being acted on. The link then
				// always goes to the generic handler.
				var t = WelreLio._xx_xx_x___xxx_x_xx__._x____x_x_xxxx_x_xx__xx._x_x_x__x__xxxxx_xxxx_x(e._x_xx___x__x_xx___x__x__, out System.Guid so, out System.Guid go);
				System.Guid? newSelect = null;
				
				if (t == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x____xx___xx_xx_x_x_x__.Child)
				{
					newSelect = go;
				}
				else if (t == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x____xx___xx_xx_x_x_x__.Previous)
				{
					if (so == ((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)__x_xxx_xx____xxxx_x___x)._x_x_xxxxx_xx___x_x_____)
						newSelect = go;
				}
					
				// Example: a Child link yields its second id, so newSelect is set. A Previous link
				// whose first id differs from the current item leaves newSelect null, and the
				// stored pending value stays as it was.
				if (newSelect != null)
				{
					___x_x____x_xxxx_x_x_xx = new __xx__xx_xxx__xx__._________xxxx_x_x__x___x(newSelect.Value, e.__xxx____xxxxxxxx__x_xxx, e.__x__x_x_x_xxx_x_x_____x);
				}
				
				_xxx____x___x____x_x__.__xx__xxxxx__x_x_x___x_(e._x_xx___x__x_xx___x__x__, true);
			}
			
			// Set on every path except the throwing default case.
			e._xxx_x_xx_x_____x_xx_xx = true;
		}
		
		/// <summary>
		/// Returns true only when both flags are on and the thought's kind is Type, Normal or Tag;
		/// with either flag off it returns false without reading the thought.
		/// </summary>
		private bool __x_xxxxxxxx____xxx__xxx(WelreLio._xx_xx_x___xxx_x_xx__._xxxxx____xxx___x____ thought)
		{
			if (!WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_._xxx_xxx_xx_x_xxx___x___ || !_xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._xxx__xx_xxx___x_______)
				return false;
			
			var kind = thought.__xx_xxx_xxxx___xx_x___;
			
			return kind == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.Type
				|| kind == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.Normal
				|| kind == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.Tag;
		}
		
		/// <summary>
		/// Returns the cache file name for a thought at a size and reports the rendered height.
		/// Rendering happens only when no entry exists for the (id, size) pair or the cached render
		/// time is older than the note's last modification; updated tells the caller which case
		/// occurred.
		/// </summary>
		public string _xx_xxx__x_xx______xxx__(System.Guid thoughtId, int size, out int height, out bool updated)
		{
			// The string passed in contains both the size and the id, so each size of each thought
			// gets its own name as well as its own cache key.
			var fileName = _xx_xxx__x_xx__x__x__x__.___x_x_x__x___xx_x___xxx._x_x_xxx__x_xxxx_xxx_x_x(
				__xx__x_x_x_xx_x__xx__xx("¹\u0091rh9", "É\tHÜZ[j\u008DÏ¦\u0081U\u009D") + $"{size}"
				+ __xx__x_x_x_xx_x__xx__xx("\u001C", "\u0080iTòT{") + $"{thoughtId}"
				+ __xx__x_x_x_xx_x__xx__xx("E\u0002\u0017ç", "LáuÇÈ\u0094\u0018Fj·"));
			// The width limit equals the requested size.
			var maxWidth = size;
			
			var noteText = _______xxx_x___xx_x_x__x(thoughtId, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.Note, out System.DateTime modified);
			var key = new Tuple<System.Guid, int>(thoughtId, size);
			
			// Example: size 200 for a thought whose note changed after its last render makes
			// cached.Item1 < modified true, so it renders again and stores the new height.
			if (!__x_x_xxx_x_x__xx_x_.TryGetValue(key, out var cached) || cached.Item1 < modified)
			{
				_xxxx_x_x_xx_______xxx_(noteText, __x_xxx_xx____xxxx_x___x._xx____xxxxx_x__x_______(thoughtId), fileName, size, maxWidth, 10, 216, out height, 1.2f, _xx__xxxxx___xx_x__xxx());
				// Stores the render time rather than the note's modified time, so later calls skip
				// rendering until the note is modified after this moment.
				cached = new Tuple<System.DateTime, int>(System.DateTime.UtcNow, height);
				__x_x_xxx_x_x__xx_x_[key] = cached;
				updated = true;
			}
			else
			{
				updated = false;
			}
			
			// On both paths the height comes from the cache entry, which on the render path holds
			// the value just measured.
			height = cached.Item2;
			return fileName;
		}
		
		/// <summary>
		/// The cache is static, so this clears entries for every instance and makes the next call
		/// for any thought and size render again.
		/// </summary>
		public static void _____xx_x_xxxx___xxxxxx()
		{
			__x_x_xxx_x_x__xx_x_.Clear();
		}
		
		/// <summary>
		/// Builds the preview text: the raw note cut after its 101st line break, preceded by an
		/// optional header, an optional extra block and a details block.
		/// </summary>
		public string _______xxx_x___xx_x_x__x(System.Guid thoughtId, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__ kind, out System.DateTime modified)
		{
			var text = ((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)__x_xxx_xx____xxxx_x___x).___x_xxx_xxx_xxxx_xx__x_(thoughtId, kind, out string unused, out modified, false);
			
			var lineCount = 0;
			// The loop stops one short of the end, so a line break in the last position is never
			// counted. When the count passes 100, Remove(i + 1) keeps everything up to and
			// including that break, so a 150-line note keeps its first 101 lines.
			for (var i = 0; i < text.Length - 1; i++)
			{
				if (text[i] != '\n')
					continue;
				
				lineCount++;
				if (lineCount > 100)
				{
					text = text.Remove(i + 1);
					break;
				}
			}
			
			var header = "";
			if (___xx_xx__xxxx__xxx__x__)
				header = __x____xxx__xx__xxx__x_._x____xx_x__x___x___xxxx(thoughtId, kind) + __xx__x_x_x_xx_x__xx__xx("£", "");
			
			var extra = "";
			// The extra block needs both its flag and a non-empty value from the item for this
			// thought and kind.
			if (__x_xxx__xxx_x_x_xxx_xxx && !string.IsNullOrEmpty(((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)__x_xxx_xx____xxxx_x___x)._x_xxxxxxx_x__xx__(thoughtId, kind)))
				extra = __x____xxx__xx__xxx__x_.______xx_xx_xx_x__x___(thoughtId, kind) + __xx__x_x_x_xx_x__xx__xx("V", "f:¶\u0005\u0085Ø¥X¢Á>ÁÜ");
			
			var details = __x____xxx__xx__xxx__x_._xx__x___xxx_______xx_(thoughtId, kind);
			// A suffix follows the details only when they are non-empty, so empty details add
			// nothing.
			if (details.Length > 0)
				details += __xx__x_x_x_xx_x__xx__xx("O", "");
			
			// Normalises the ending. A text ending in the first suffix loses its last character;
			// otherwise, if it lacks the second suffix, the third string is appended.
			if (text.EndsWith(__xx__x_x_x_xx_x__xx__xx("90", "ã\u009C9yú ;o")))
				text = text.Remove(text.Length - 1);
			else if (!text.EndsWith(__xx__x_x_x_xx_x__xx__xx("Û", "Ùéy\u0094\rïBìâ\u0014\u00A0")))
				text += __xx__x_x_x_xx_x__xx__xx("U", "\u0094²&ñ\u0085Z");
			
			return header + extra + details + text;
		}
		
		/// <summary>
		/// Set from the clicked position in the position handler below; only this class can change
		/// it.
		/// </summary>
		public Ixlerio._x_xx_xxxxx_x_x_x____xxx.__x_xx_xx_xx_xx_x_xx_ _xxxxxxxx_xx_x______xxx { get; private set; }
		
		/// <summary>
		/// The command parsed from the latest command link, or null after a position handler call
		/// that found none.
		/// </summary>
		public WelreLio._x____xx_x__x_____x__._x_xx_x_xxxxx_x_x__x_x_._____xxxxxx__xxxx____x__ ___xxxxx__xxxx_x_x_xxx_ { get; set; }
		
		/// <summary>
		/// Records a clicked text position and parses any command link under it. When the check
		/// called with the position as both ends returns false, the kind depends only on whether
		/// the position lies between the two stored bounds, and the parsed command goes unused.
		/// </summary>
		public void ___x_x_xx_xxxxx_xxx__xx(float x, float y, Ixlerio._x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx position)
		{
			_x__x_xxx_xx__xx_x_xx__x = position;
			_xxxxxxxx_xx_x______xxx = ____x___xx_xx_x_xxxx__._x___xxxxx__x__x__x___x_(position);
			___xxxxx__xxxx_x_x_xxx_ = null;
			
			// Only the link is used here. A link with the command prefix becomes the current
			// command; anything else leaves it null.
			____x___xx_xx_x_xxxx__._____x_xxx____x__xxxxx__(position, out string word, out string link, out var wordStart, out var wordEnd, out bool isLink);
			if (link != null && link.StartsWith(WelreLio._x____xx_x__x_____x__._x_xx_x_xxxxx_x_x__x_x_._____xxxxxx__xxxx____x__._____xx______xx_x_xxxx_))
			{
				__x___xx_xxxx_x___x____._xxx_xxx__x_xx_x___x_x__ = null;
				___xxxxx__xxxx_x_x_xxx_ = new WelreLio._x____xx_x__x_____x__._x_xx_x_xxxxx_x_x__x_x_._____xxxxxx__xxxx____x__(link){__x___x_xx_x____xx___xx = position};
			}
		
			if (!__xx______x_xxxx___x___.__xx_xx_xx___x__x__xxx_(_x__x_xxx_xx__xx_x_xx__x, _x__x_xxx_xx__xx_x_xx__x, false, false))
			{
				__xx______x_xxxx___x___._x____x_x_x__xx__x_xxxxx(__xxxxx_x_x_x_x______x, false, out var start, out var Sdate);
				__xx______x_xxxx___x___._x____x_x_x__xx__x_xxxxx(_xx__xx__xxxx__xxxx__xxx, false, out var Enddate, out var end);

				var ddd = _x__x__xxx__x____x___x.___xx_xxx___xx_______xxx(position, ____x___xx_xx_x_xxxx__);
				
				// Bounds are inclusive, so a position equal to start or end selects the first
				// kind.
				if (_x__x_xxx_xx__xx_x_xx__x >= start && _x__x_xxx_xx__xx_x_xx__x <= end)
				{
					__xx____x__xxx_x_x_x_x(__xx__xx_xxx__xx__._xxx_xxx__x_xx__x___x_xx._x__x_______xx_xx__x_xxx, x, y, ddd);

					return;
				}

				__xx____x__xxx_x_x_x_x(__xx__xx_xxx__xx__._xxx_xxx__x_xx__x___x_xx._xxxx_x_x__xx____xxx__, x, y, ddd);

				return;
			}
			
			// Command kinds other than these three fall through and do nothing; with no command
			// the default kind is used.
			if (___xxxxx__xxxx_x_x_xxx_ != null)
			{
				if (___xxxxx__xxxx_x_x_xxx_._xxx_____xx_____x____xx_ == WelreLio._x____xx_x__x_____x__._x_xx_x_xxxxx_x_x__x_x_.__x_xx__x__x___x__x__x_x.ToggleThought)
				{
					_x__x__xxx__x____x___x._xxx_xxxxxx_xx___x_xxxx_(null, false);
					
					return;
				}
				else if (___xxxxx__xxxx_x_x_xxx_._xxx_____xx_____x____xx_ == WelreLio._x____xx_x__x_____x__._x_xx_x_xxxxx_x_x__x_x_.__x_xx__x__x___x__x__x_x.ToggleCompleted)
				{
					// Stores the command's item id on the manager before the helper is called.
					_x_x_x__xxxx_x_xxxx_x__x.____x_x______x_xx__x_x_x.___xx_x__x______xxx___x._x__xxx__xxx_xxxxxx__x_x.__x_____xxx__xxx_xx_xxxx = ___xxxxx__xxxx_x_x_xxx_._x___x_xxx__x_x__xxxx;
					
					__xx____x__xxx_x_x_x_x(__xx__xx_xxx__xx__._xxx_xxx__x_xx__x___x_xx.___xxxx_x______x_xxxxxx_, x, y, null);
					
					return;
				}
				else if (___xxxxx__xxxx_x_x_xxx_._xxx_____xx_____x____xx_ == WelreLio._x____xx_x__x_____x__._x_xx_x_xxxxx_x_x__x_x_.__x_xx__x__x___x__x__x_x.NoteToItem)
				{
					__xx____x__xxx_x_x_x_x(__xx__xx_xxx__xx__._xxx_xxx__x_xx__x___x_xx.__x_x_xxx__xxx_xx____, x, y, null);

					return;
				}
			}
			else
			{
				__xx____x__xxx_x_x_x_x(__xx__xx_xxx__xx__._xxx_xxx__x_xx__x___x_xx._x_x___x_xx__xxxx__x_xx, x, y, null);
			}
		}
		
		public void _x____xxx____x_xxxxxx_x_(float x, float y, Ixlerio._x_xx_xxxxx_x_x_x____xxx._x__xx_xxxx_xxxx_xx_x_x item)
		{
			// Acts only for items of this one type, storing the item before the helper runs; other
			// items are ignored.
			if (item is Ixlerio._x_xx_xxxxx_x_x_x____xxx.____x_xxx_____x__xx__xx)
			{
				_x_x__x__xx_xxxxx___xx_ = item;
			
				__xx____x__xxx_x_x_x_x(__xx__xx_xxx__xx__._xxx_xxx__x_xx__x___x_xx._x_x_x_xxxxx__xx_x_x____, x, y, null);
			}
		}
		
		public void __xx__xxxx___xxxx_x___(float x, float y, Ixlerio._x_xx_xxxxx_x_x_x____xxx._x__xx_xxxx_xxxx_xx_x_x item)
		{
			// Each call flips the flag; the coordinates and item are not used.
			_xxxx__x___xx_x_x___._xx_xx_x__x_xx______x___ = !_xxxx__x___xx_x_x___._xx_xx_x__x_xx______x___;
		}
		
		/// <summary>
		/// Rewrites one span of a thought's note. The command supplies six arguments: instance id,
		/// thought id, line index, character index, character count and the note's last update in
		/// ticks.
		/// </summary>
		private void _x_x__x_x_x__xx_xxxx___x(WelreLio._x____xx_x__x_____x__._x_xx_x_xxxxx_x_x__x_x_._____xxxxxx__xxxx____x__ command) {
			var inst = System.Guid.Parse(command._x_xxx____x___x_x__x__[0]);
			var thought = System.Guid.Parse(command._x_xxx____x___x_x__x__[1]);
			var lineIndex = int.Parse(command._x_xxx____x___x_x__x__[2]);
			var charIndex = int.Parse(command._x_xxx____x___x_x__x__[3]);
			var charCount = int.Parse(command._x_xxx____x___x_x__x__[4]);
			System.DateTime lastUpdate = new System.DateTime(long.Parse(command._x_xxx____x___x_x__x__[5]));
			
			var text = ((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)__x_xxx_xx____xxxx_x___x).___x_xxx_xxx_xxxx_xx__x_(thought, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.Note, out string unused, out System.DateTime lastUpdate3, false);
			
			// The note's current modified time must match the ticks exactly. Otherwise it logs,
			// shows a message and leaves the note unchanged, because the indices may no longer
			// point at the same text.
			if (lastUpdate != lastUpdate3)
			{
				_x_x__xx_x_x__xxx____xx_.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__xx__x_x_x_xx_x__xx__xx("c[O':p11\u0017L", "") + $"{thought}" + __xx__x_x_x_xx_x__xx__xx("", "¡vª\u0081Væ£54"), System.Array.Empty<object>()), 1119);
				
				var title = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__xx__x_x_x_xx_x__xx__xx("\u0008\" >\u0011,\u0014\u001E\nêþ½ÙÀÆÁÙÉ\u0088¢¼²\u00AD\u0082\u0080\u0081\u0095ke\\vTBcZX*,8=;", "¢O·\u009C\u001FéÅ\u001B"), 0, false);
				var message = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__xx__x_x_x_xx_x__xx__xx("mEE]L\u0003)=/\r\u001B^4\u001FëâüîíÁÁÝð¡¥¦°\u008F\u0089\u00A0\u009A\u0088aF}}IAGPX", "¨Öx+Rª"), 1, false);
				_xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x.__xxx__xxx_x_____xxxxx__(title, message);
			
				return;
			}

			// The note is split on '\n', and the chosen line is cut into before, span and after.
			var pieces = text.Split('\n');

			var thought2 = ((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)__x_xxx_xx____xxxx_x___x).__x_xxx_x_xxx___x_x_xx_(inst).Thought;
			var newTheText = _x_xxxx__x_xx___x_(thought2);
			
			// Example: line "abc def" with charIndex 4 and charCount 3 gives before "abc ", span
			// "def" and after "". The span is replaced by text that wraps it together with the
			// text produced for the instance's thought. Out-of-range indices make the indexing or
			// Substring throw.
			var thePiece = pieces[lineIndex];
			var thePie = thePiece.Substring(charIndex, charCount);

			var tooInsert = __xx__x_x_x_xx_x__xx__xx("Y", "3O\u0011n^'") + thePie + __xx__x_x_x_xx_x__xx__xx("\u0018d", "\u0099ÏV\u0085ã¼Ø½Ù") + newTheText + __xx__x_x_x_xx_x__xx__xx("ÿ", "\u001B\u0094ßG@\u0005");

			var before = thePiece.Remove(charIndex);

			var after = thePiece.Substring(charIndex + charCount);

			thePiece = before + tooInsert + after;

			pieces[lineIndex] = thePiece;

			// The lines are rejoined with a separator and the whole note is saved with
			// AddOrReplace.
			text = string.Join(__xx__x_x_x_xx_x__xx__xx("Ê", "\u0017ó\\Y·A\u001C(ñ"), pieces);
			
			((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)__x_xxx_xx____xxxx_x___x)._____x_x___xx__x_xxx__xx(thought, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.Note, text, false, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_x_____xxx___x_____x.AddOrReplace);
			
			// Called after the save, with the same two fields that the event handler below
			// forwards.
			_xxxx____xxx___x__xxx__x(__x___xxx___xxxxx__x____, ____x_x____x_____xx_xxxx, false);
		}
		
		private void __x__xxx_xxx_xx_xx_(object sender, Ixlerio._x_xx_xxxxx_x_x_x____xxx._x_x_xx_xx____xx__x___ e) {
			// Forwards the event's value with the two fields only when the flag is set or the
			// field's kind is Normal; otherwise the event is ignored.
			if (_xxxxxx_xxxxxxxxx__x_x_x || _xxx__x__xx_xx_xxx_xx__.__xx_xxx_xxxx___xx_x___ == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.Normal)
				((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)__x_xxx_xx____xxxx_x___x).__xxxxx__xxxxx__xxx__(e.__x__x__xxxx__xxx_xx_xx_, __x___xxx___xxxxx__x____, ____x_x____x_____xx_xxxx);
		}
    }
}
