/*
 * Handles keyboard, drag-and-drop, link-activation, context-menu and text-extraction events for a
 * VBox-based notes editor. Keys act on the link held in _xxxx__x__xxxx_x_____x_: Backspace or
 * Delete asks for confirmation and then sends a command for the linked item, Space raises a
 * preview, and Return opens it. Any key not handled here is passed on to KeyPressed subscribers.
 * The link-handling methods and the drag handler share the parsed link field
 * _x__x__x_xx_x__xxxx__x_, so each overwrites it before reading it. _x_x__x__xx_xxx_xxx_x__x turns
 * a text range into a new child item named after its first non-blank line and writes that range
 * back into the editor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WelreLio;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using Xwt;
using Xwt.Drawing;
using Ixlerio.__x_xxxxx___xxxxxxxx_x__;
using Ixlerio._x_xxx__xxx___x_x;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	public partial class ___x_x__xx_x___x_x__xxx_ : VBox, IIxlerioNotesEditor
	{
		private void _x_xx___xxxx__xx___xx_x_(object sender, __xxx__xx___x_x_x___ e)
		{
			// A null conversion result means there is nothing to process, so the method returns
			// without marking the event handled.
			KeyEventArgs keyArgs = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__xx_x______x_x______(e);
			if(keyArgs == null)
				return;

			// Return and NumPadEnter are forwarded here only while this field is non-null. The
			// event is marked handled, but the method does not return, so the link switch below
			// can still act on the same key.
			if(_xx_x_xxx_xxx_____x__xx_ != null)
			{
				if(keyArgs.Key == Key.Return ||
					keyArgs.Key == Key.NumPadEnter)
				{
					_xx_x_xxx_xxx_____x__xx_.__x_xxxx_x__x_x_x_x_xxxx(_____xx_x_xx_x_x_x___xx, 1, false);
					e.__xxx___xxx_x__xxx__xx_x = true;
				}
			}

			// The link is read once. All link keys are skipped when it is null or empty.
			string link = _xxxx__x__xxxx_x_____x_;
			if(!string.IsNullOrEmpty(link))
			{
				switch(keyArgs.Key)
				{
				default:
					break;
				case Key.BackSpace:
				case Key.Delete:
					____xx_x__x_xx____xxx_x_(link);

					e.__xxx___xxx_x__xxx__xx_x = true;
					break;
				case Key.Space:
					{
						// The preview arguments carry the link with -1 for both numeric values and
						// false for the flag. The preview is raised with the original sender.
						______xxx__x_xx_xxx__xx previewArgs = new ______xxx__x_xx_xxx__xx(link, -1, -1, _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._xx___xx_x__x__x_x_x__x, false);
						___x_xx_xx___x_xx____x_(sender, previewArgs);

						e.__xxx___xxx_x__xxx__xx_x = true;
						break;
					}
				case Key.Return:
				case Key.NumPadEnter:
					____xx_x_x__x__xx____x__(link);

					e.__xxx___xxx_x__xxx__xx_x = true;
					break;
				}
			}

			// Only keys left unhandled above reach KeyPressed. Its Handled value is copied back,
			// so a subscriber that sets it stops further processing. With no subscribers, whatever
			// keyArgs.Handled already holds is copied.
			if(!e.__xxx___xxx_x__xxx__xx_x)
			{
				KeyPressed?.Invoke(this, keyArgs);
				e.__xxx___xxx_x__xxx__xx_x = keyArgs.Handled;
			}
		}

		/// <summary>
		/// Parses the link into the shared field and branches on its kind. For either known kind it
		/// shows a two-button dialog. It sends a command and returns only when the returned label
		/// equals the remove label; any other answer, or a missing id, falls through to break.
		/// Unknown kinds throw, with the kind appended to the message.
		/// </summary>
		private void ____xx_x__x_xx____xxx_x_(string link)
		{
			_____x_xx_xx_x_xxx_____._xx_x_____xxx____xx__ = null;
			_x__x__x_xx_x__xxxx__x_ = new __x_x_xx_x___x_x__xx____.___xxx_x_xx_xxxx_xx_xxxx(link);
			switch(_x__x__x_xx_x__xxxx__x_._xx_xx__xx_____xxx_xx)
			{
			case __x_x_xx_x___x_x__xx____.__x_x___x_xxxx__xx_.TaskCompletedOn:
				if(_x__x__x_xx_x__xxxx__x_._x___x__x____xx_________.HasValue)
				{
					// The nullable id was checked above, so .Value cannot throw here.
					__xx_x___x_x__xx__x__ task = _x_x_x__x_xxxxx______x_._x_x_____xxx___x___x___(_x__x__x_xx_x__xxxx__x_._x___x__x____xx_________.Value);
					string title = _x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("", ""), 0, false);
					string message = _x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("¼ifbz{\rnTTZ2(\u0015/\u0016\u0008\u0013\u001F\u0013àâç´ìÍÜÅÜ£®", "`\u000FFCKÌ\u000F\t±"), new string[] { task._x___xxxxxx_xx_xxxx_x___ });
					string remove = _x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("àÜÄÃÑ«â\u009C\u0091", "\n¤\u001BØ¸?´ð[mÂ"), 0, false);
					// The chosen button is identified by comparing its label text with the remove
					// string, not by position.
					if(__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_.__xxxx_x___x__x___xx_xxx(title, message, new string[] { remove, _x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("", ""), 0, false) }) == remove)
					{
						_xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<_x_x_____x__________x_x_.____x_x_x_x____xx>().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.__xxx__xx_xxx__x__x_x_xx));
						return;
					}
				}
				break;
			case __x_x_xx_x___x_x__xx____.__x_x___x_xxxx__xx_.CalendarEvent:
				if(_x__x__x_xx_x__xxxx__x_._____xx_xxxxxx_xx_xx_xx_.HasValue)
				{
					_xxx____x_xx_xx___x__xxx.__x_____xx___xx___x__x__ calendarEvent = _x_x_x__x_xxxxx______x_.__x_xxx_x_xxx__xxxxx_x_(_x__x__x_xx_x__xxxx__x_._____xx_xxxxxx_xx_xx_xx_.Value).CalendarEvent;
					string title = _x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("", "\u0095O|êk\u0083õ{"), 0, false);
					string message = _x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("\u001B\u000F\u000C\u0018\u0014å§ÔòòÀØÖù\u00A0¤ª¸¹\u0085\u0099·\u008Fdf{8PAXAX'\"", "T(îóÐ«xj\u000Eß4£\u00830"), new string[] { calendarEvent.NameForSearch });
					string remove = _x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("ÏáïÖÆÞ\u0099ñ\u008E", ""), 0, false);
					if(__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_.__xxxx_x___x__x___xx_xxx(title, message, new string[] { remove, _x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("", "§6Öï\u0095\u0081Ýñq"), 0, false) }) == remove)
					{
						// This static property is assigned before the command is sent, so it
						// already holds the event id when the send call is made.
						_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx._x__x__xx_x_x__xxx__x___.______x___xxx__x__xxxxxx.____x_xx____xx___xx_x__ = _x__x__x_xx_x__xxxx__x_._____xx_xxxxxx_xx_xx_xx_;
						_xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<_x_x_____x__________x_x_._x___xxx____xxxx___xxxx_>().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.__xxx__xx_xxx__x__x_x_xx));
						return;
					}
				}
				break;
			default:
				throw new Exception(___xx_x___xxxxx___x_x_("HJNJI%$:08C$\u001E\u000C\u001AõØýØÍÄÝÖÐ¡öó", "\u0085\u0012J;ìÈ®ð") +
					string.Format("{0}", _x__x__x_xx_x__xxxx__x_._xx_xx__xx_____xxx_xx));
			}
		}

		/// <summary>
		/// Works like the removal path but asks for no confirmation. It sends a different command
		/// for each kind and throws on any other kind.
		/// </summary>
		private void ____xx_x_x__x__xx____x__(string link)
		{
			_____x_xx_xx_x_xxx_____._xx_x_____xxx____xx__ = null;
			_x__x__x_xx_x__xxxx__x_ = new __x_x_xx_x___x_x__xx____.___xxx_x_xx_xxxx_xx_xxxx(link);
			switch(_x__x__x_xx_x__xxxx__x_._xx_xx__xx_____xxx_xx)
			{
			case __x_x_xx_x___x_x__xx____.__x_x___x_xxxx__xx_.TaskCompletedOn:
				_xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<_x_x_____x__________x_x_.___xxx_x__xxx__xx_x_x__>().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.__xxx__xx_xxx__x__x_x_xx));
				break;
			case __x_x_xx_x___x_x__xx____.__x_x___x_xxxx__xx_.CalendarEvent:
				// The event id is stored in the same static property the removal path uses before
				// that branch's command is sent.
				_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx._x__x__xx_x_x__xxx__x___.______x___xxx__x__xxxxxx.____x_xx____xx___xx_x__ = _x__x__x_xx_x__xxxx__x_._____xx_xxxxxx_xx_xx_xx_;
				_xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<_x_x_____x__________x_x_._x__xxx__xxxxx_xx_x__x>().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.__xxx__xx_xxx__x__x_x_xx));
				break;
			default:
				throw new Exception(__x_xxxxx_x__x_xxx_x_xx.____x_x__xxxxxx____x____("瞘猙煘猙瘘狇㺃獦阸氟", '爩') +
					string.Format("{0}", _x__x__x_xx_x__xxxx__x_._xx_xx__xx_____xxx_xx));
			}
		}

		private void _x____x_x_xxxxx_xx_xx(object sender, ______xxxxx___xx__xxx_x_ e)
		{
			// The factor multiplies the current value, so repeated events compound. For example,
			// 1.0 scaled by 1.25 twice gives 1.5625.
			_xxx___xx_x_x_x_xx_x__ *= e._x__x_xx____xxxxxxx____x;
		}

		private void ____x___xxxx_xx_xx_x__x(object sender, _x_xx_x___x_xx___xxx__xx e)
		{
			// Source and target are resolved to Guids from the event's two objects, then compared
			// against the known area ids below.
			Guid source = __xx_xx_xx_xxxx_x_xxx._x_x__xx__x__x__xxxxx__x(e.___x_xxx__xxx_x__x_xx_.__xxx___x_x____xxxx__);
			Guid target = __xx_xx_xx_xxxx_x_xxx._x_x__xx__x__x__xxxxx__x(e.__x___x______x__xxxx__xx.__xxx___x_x____xxxx__);
			// Leaving an area (source equals it, target does not) calls that area's method. Both
			// checks can fire on one event.
			if(source == _xxxx___xx___x_____x_x_x && target != _xxxx___xx___x_____x_x_x)
			{
				_x__xx_x_xx_xx___xxxxx();
			}

			if(source == __x_x_xx____xxx_x__ && target != __x_x_xx____xxx_x__)
			{
				_x__x_x__x_x_xx_xxxxx__x();
			}

			// Moving into _xxxx___xx___x_____x_x_x from any of the three listed sources calls the
			// shared method with true. The transitions in the else-if call it with false.
			if((source == ___xx__xxx__xx_x____xxx || source == _x_____x_xx_x____x___x_x || source == __x_x_xx____xxx_x__) &&
				target == _xxxx___xx___x_____x_x_x)
			{
				__x__x_x_x____x_xxx__xxx._xxxxxxx_xx_xx_____xx___(_xxxx_x_x_xxx_xx__x__, __xx___xx___x_x___x_x_x, true);
			}
			else if(source == __x_x_xx____xxx_x__ && (target == ___xx__xxx__xx_x____xxx || target == _x_____x_xx_x____x___x_x) ||
				   source == _xxxx___xx___x_____x_x_x && (target == _x_____x_xx_x____x___x_x || target == ___xx__xxx__xx_x____xxx))
			{
				__x__x_x_x____x_xxx__xxx._xxxxxxx_xx_xx_____xx___(_xxxx_x_x_xxx_xx__x__, __xx___xx___x_x___x_x_x, false);
			}

			_x_x_x___x__xx__xx___x_x = null;

			bool isInternal = false;
			string data;
			// The target's data becomes the shared link only if it can be read and starts with the
			// link prefix. In that case the link also records the target object. Otherwise the
			// shared link is cleared at the end.
			if(__xx_xx_xx_xxxx_x_xxx.__xx_x___xx_xxx_xxxxxx_(e.__x___x______x__xxxx__xx, out data) &&
				data.StartsWith(__x_x_xx_x___x_x__xx____.___xxx_x_xx_xxxx_xx_xxxx._xxx_xxxx__x_xxx__xxx_))
			{
				_____x_xx_xx_x_xxx_____._xx_x_____xxx____xx__ = null;
				_x__x__x_xx_x__xxxx__x_ = new __x_x_xx_x___x_x__xx____.___xxx_x_xx_xxxx_xx_xxxx(data)
				{
					___x__xxx_x__x____x_____ = e.__x___x______x__xxxx__xx.__xxx___x_x____xxxx__
				};
				isInternal = true;
			}

			if(!isInternal)
			{
				_x__x__x_xx_x__xxxx__x_ = null;
			}
		}

		private void _x_xx___x_xxx__x__x__xx_(object sender, _x_x_xxxx_x_x_xx_x_xx__x e)
		{
			// Only a count of exactly 2 is acted on. Any other count leaves the event untouched.
			if(e.___xxx___xx___xxxx___x == 2)
			{
				string prefix = _x____xx_xxx__x_x_____._x___xxx_______xx_x__x_x + ___xx_x___xxxxx___x_x_("®", "gëHå\t$F");
				string altPrefix = _xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_._xxxx_x_xxxx_xx_____x__ + ___xx_x___xxxxx___x_x_("\u0083", "fÞ\u0019NÍÉ&v»Ì");

				// Two prefixes are accepted. For text made of the prefix, an id, the separator and
				// more text, the id part is what remains after the Remove call.
				if(e.__x_x___x_xx_x____xx__x_.StartsWith(prefix) || e.__x_x___x_xx_x____xx__x_.StartsWith(altPrefix))
				{
					// The first prefix is tested first, so its length wins when both match.
					int prefixLength = e.__x_x___x_xx_x____xx__x_.StartsWith(prefix) ? prefix.Length : altPrefix.Length;
					string idText = e.__x_x___x_xx_x____xx__x_.Substring(prefixLength);
					int separatorIndex = idText.IndexOf(___xx_x___xxxxx___x_x_("\u0001", "\u0082Ä¯8f\u000E«àÇ\t¸úv©Ï¢Y"));
					// A missing separator, an unparsable Guid and an unknown prefix each log a
					// warning with the full text. None of them marks the event handled.
					if(separatorIndex != -1)
					{
						idText = idText.Remove(separatorIndex);
						Guid id = Guid.Empty;
						if(Guid.TryParse(idText, out id))
						{
							// Only a successfully parsed Guid marks the event handled and is
							// passed on.
							e._x_xx_x_xx_x_x__x_x_xxxx = true;
							_____x_xx_xx_x_xxx_____._x____x___x__x_x_____x(id);
						}
						else
							_xx__x_xx_______x___xx_.Warn(__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___xx_x___xxxxx___x_x_("\u00148\t\u000B\u000B\u0011\\÷å±èþÔÞÑ\u009B£\u00AD´¥»\u0096\u009FÉÚ", "") + e.__x_x___x_xx_x____xx__x_, Array.Empty<object>()));
					}
					else
						_xx__x_xx_______x___xx_.Warn(__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___xx_x___xxxxx___x_x_("", "s\u001CÎ|#óy\u0006") +
							e.__x_x___x_xx_x____xx__x_, Array.Empty<object>()));
				}
				else
				{
					_xx__x_xx_______x___xx_.Warn(__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___xx_x___xxxxx___x_x_("Dvz^]QX6,4w7\u0008\r\u0014\u001F¡äàõüÐÂÝ×úç", "") +
						e.__x_x___x_xx_x____xx__x_, Array.Empty<object>()));
				}
			}
		}

		private void ____xxx_x_x_x_x__xxxxx_(___x_x__xx_x___x_x__xxx_._xxxxxx_xx__xxx___xxx__ menuType, double x, double y, List<MenuItem> extraItems = null)
		{
			// The menu coordinates are converted from local to parent space and then shifted up by
			// a fixed offset. For example, (10, 20) with bounds at (100, 50) and an offset of 30
			// becomes (110, 40).
			Rectangle bounds = ___xxxxxxxx___x_x__xx__.ParentBounds;

			x += bounds.X;
			y += bounds.Y;

			y -= _xxxx___x_x_x__xxx_xx_x.______xx_xxxx_x_xxx__x_x;

			switch(menuType)
			{
			// Menu types not listed here show nothing. Only two of the menu kinds receive
			// extraItems.
			default:
				break;
			case _xxxxxx_xx__xxx___xxx__._x__x___x_x___x____x__:
				_xx_xxxx_x_xxxxxxx___x.__x___x___x__x__x_x_xx_(___xxxxxxxx___x_x__xx__.Parent, x, y, extraItems);
				break;
			case _xxxxxx_xx__xxx___xxx__.__x_x___x__x__x__xxx___:
				_xx_xxxx_x_xxxxxxx___x._x_xxx__xx_x_x_xx___xx__(___xxxxxxxx___x_x__xx__.Parent, x, y);
				break;
			case _xxxxxx_xx__xxx___xxx__._____xx_xx_x_xx_xxx_xx_x:
				_xx_xxxx_x_xxxxxxx___x.______x__xxx____x__x_xx_(___xxxxxxxx___x_x__xx__.Parent, x, y, extraItems);
				break;
			case _xxxxxx_xx__xxx___xxx__.______x_x__x_xx_x___:
				_xx_xxxx_x_xxxxxxx___x._xx__x__x_x_xxx____xx(___xxxxxxxx___x_x__xx__.Parent, x, y);
				break;
			case _xxxxxx_xx__xxx___xxx__._x_______x_xxx_xxx__x_xx:
				_xx_xxxx_x_xxxxxxx___x._xxxxx_xx__x_x___x__x_xx(___xxxxxxxx___x_x__xx__.Parent, x, y);
				break;
			case _xxxxxx_xx__xxx___xxx__._xx____xx___x_x__x_xx___:
				_xx_xxxx_x_xxxxxxx___x.______x______xxxxxxxxxx(___xxxxxxxx___x_x__xx__.Parent, x, y);
				break;
			}
		}

		internal bool _xxxxx_____xxxxx__xxx__x()
		{
			// When this flag is set the method returns false without looking at the text.
			if(__xx_xx_xx_xxxx_x_xxx._xx_x_x_x_x_____x___x_xx)
				return false;

			int startParagraph = _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_;
			int endParagraph = _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_._xxx_x__x_xx_xx_x_x_x_;
			// The range is widened to whole paragraphs, from column 0 of the start paragraph to
			// the end of the end paragraph's text.
			_x__xxx_xxx_xx____xx___ start = new _x__xxx_xxx_xx____xx___(startParagraph, 0);
			_x__xxx_xxx_xx____xx___ end = new _x__xxx_xxx_xx____xx___(endParagraph, __xx_xx_xx_xxxx_x_xxx.__x___x_x___xx_x_x_x_xxx(endParagraph).Length);

			string text = __xx_xx_xx_xxxx_x_xxx.__x_x_x__xxxx_x___xx_x_(start, end, true);
			// Returns true as soon as any line holds a non-whitespace character. Empty text splits
			// into one empty line and so returns false.
			IEnumerable<string> lines = text.Split('\n');
			foreach(var line in lines)
			{
				if(!string.IsNullOrWhiteSpace(line))
					return true;
			}
			return false;
		}

		/// <summary>
		/// The first non-blank line becomes the name. Blank lines after it are skipped until
		/// content starts, and from then on every line is appended, blank ones included, each
		/// followed by a suffix. For the lines "", "A", "", "B", "", "C", the name is "A" and the
		/// content is B, an empty line and C.
		/// </summary>
		internal void _x_x__x__xx_xxx_xxx_x__x(_x__xxx_xxx_xx____xx___ start, _x__xxx_xxx_xx____xx___ end, string text)
		{
			string[] lines = text.Split('\n');

			string name = null;
			var content = new StringBuilder();

			int index = 0;
			for(;index < lines.Length;index++)
			{
				if(!string.IsNullOrWhiteSpace(lines[index]))
				{
					name = lines[index];
					bool hasContent = false;
					index++;
					for(;index < lines.Length;index++)
					{
						if(!hasContent && !string.IsNullOrWhiteSpace(lines[index]))
						{
							hasContent = true;
						}

						if(hasContent)
							content.Append(lines[index] + ___xx_x___xxxxx___x_x_("I", ""));
					}
					// The break ends the outer loop as well, because the inner loop has already
					// consumed every remaining line.
					break;
				}
			}

			// Text with no non-blank line creates nothing and leaves the editor unchanged.
			if(name == null)
				return;

			string cleanName = Ixlerio.__x_x_x_xx__x_xx__xxx.__xxxx___xxxx_xx_xxxxx_x(name, false, false);
			// The cleaned name is used to create a Normal item with a Child relation. Everything
			// after it depends on the result reporting success.
			var result = _x_x_x__x_xxxxx______x_._xx__x___x_x______xx_(__xx_x__xxxx__xxxxxxx__x, _xxx____x_xx_xx___x__xxx._x__x__xxxx__x_x_.Normal, cleanName, _xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Child, null, false, false, false);

			if(result._x__xxxx___x_xxx__xxx__())
			{
				// Only the first item in the result receives the content, which is saved as its
				// Text with User as the source.
				var thought = result.Thoughts[0];
				_x_x_x__x_xxxxx______x_.__xx_x___x_____x___x__x_(thought.Id, _xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Text, content.ToString(), false, _xxx____x_xx_xx___x__xxx.__xx__xx_x_x_xxxx__x_x_.User);
				bool changed = false;
				// The original start..end range is rewritten in the editor after the item exists.
				// The changed flag is passed by reference but not read afterwards.
				_x____xx_xxx__x_x_____._x___xxxxxx_xx_xxx_x_x.__x_x_xxx__x___xxx__xxxx(start, end, _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_, ref changed, false);
				// The final call with true happens only when the flag is set and the check on the
				// current selection's start and end passes.
				if(__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._____x_x_____xxxxxx__xx_ &&
					_x____xx_xxx__x_x_____._xx_xxx____xxx_xx_x__x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_))
				{
					_xx_x__x__xx__x___x___x_(thought, true);
				}
			}
		}
	}
}
