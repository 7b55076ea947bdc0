/*
 * Handles input for this editor box: key presses, caret moves, link clicks and menu requests are
 * turned into calls on shared objects and into command objects that are then executed. A caret
 * move stores a parsed link object for the text at the new position. The Backspace/Delete and
 * Return paths rebuild that object from the current note text and then switch on its kind. Key
 * handling marks the event as handled whenever it acts, and offers only unhandled keys to
 * KeyPressed subscribers. Two helpers work on a text range: one tests whether its rows hold any
 * non-blank text, the other turns a selection into a new item with a title and notes.
 */
using System;
using System.Text.RegularExpressions;
using Xwt;
using System.Collections.Generic;
using Ixlerio;
using WelreLio._______x____xxxxx_x_xxxx;


namespace WelreLio.____xxxxx_x_xxx___x__x_
{
	public partial class _x____xxxxx__xxx____xxx: VBox, Ixlerio.Notes.IIxlerioNotesEditor
	{
		/// <summary>
		/// Rewrites the text with one string replacement and then matches the pattern. Exactly one
		/// match is needed; zero or several matches return null. Group 1 is parsed into a source id
		/// and group 2 is resolved against it into a target id, and if either step fails the result
		/// is null. Otherwise groups 4 and 5 form the lookup key used with the target id.
		/// </summary>
		string _x_x___x__xxxxxxxx_xx__(string text)
        {
			text = text.Replace(_xx_xx__x_______xxxx_("¬", "»¸?=ìÝNüÂµ\u009BD\u0004à"), _xx_xx__x_______xxxx_("Ò", "\u0085~úþ\u000Cì^õJÃ\u0096É\u0083"));

			MatchCollection matches = _x___xxxx_x___x_xxx_xxx_.Matches(text);
			
			if(matches.Count == 1)
			{
				string sourceText = matches[0].Groups[1].Value;
				string reference = matches[0].Groups[2].Value;
				Guid sourceId;
				Guid targetId;
				if(___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._x______xxx___x_x___x_(sourceText, out sourceId)
					&& ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx.__xxxxxx_xxxx_x_x_xxx_x(sourceId, reference, out targetId))
				{
					// Guid.Parse throws a FormatException if group 4 is not Guid text, so the
					// pattern must only capture a valid Guid here.
					string itemIdText = matches[0].Groups[4].Value;
					string suffix = matches[0].Groups[5].Value;
					Guid itemId = Guid.Parse(itemIdText);
					// The key is group 4, a separator, then group 5, so two matches with the same
					// item id but different suffixes give different keys.
					string key = string.Concat(itemIdText, _xx_xx__x_______xxxx_("ÿ", "ðH\u009Dú=\u0088Yùe"), suffix);
					return ___x__x___xxx__xxxx_____.____x_____xx_x_x_x_.____x_x_x__xxx_x_x__x_x(targetId, itemId, key);
				}
			}

			return null;
        }

		/// <summary>
		/// A null result from the conversion means the event is ignored completely, and KeyPressed
		/// is not raised.
		/// </summary>
		void _xx_x_xx__xx__xxxx__xxx(object sender, Ixlerio._xxxx_x___xxx_x__x_xx_xx.____x_x___xxx___xxx__x_ args)
		{
			var keyArgs = ___x__x___xxx__xxxx_____.WindowManager.___xx_____xxx__x_xxxx_(args);

			if(keyArgs != null)
			{
				// When this field is set, Enter is first passed to it with 1 and false. The event
				// is marked handled, but the switch below still runs for Enter, so a non-empty
				// note also takes the Return branch.
				if(_x_x_x__xxxxx_x_xxx_x___ != null 
					&& (keyArgs.Key == Key.Return || keyArgs.Key == Key.NumPadEnter))
				{
					_x_x_x__xxxxx_x_xxx_x___._x__xx___xxx_xxx_x__x_(_x_____x___xx____xx___x_, 1, false);
					args.___xxx_x____x__x__x = true;
				}

				string noteText = _xx_xxxxxx_xx__xxx_xxx_x;

				// The note keys act only when the note text is non-empty; with empty text only the
				// Enter step above and KeyPressed can respond.
				if(string.IsNullOrEmpty(noteText) == false)
				{
					switch(keyArgs.Key)
					{
						case Key.BackSpace:
						case Key.Delete:
							_xx___xx__xx__x__xxx_xxx(noteText);
							args.___xxx_x____x__x__x = true;
							break;

						case Key.Space:
							// Space is turned into a request object built from the note text and
							// passed on together with the original sender.
							var request = new Ixlerio._xxxx_x___xxx_x__x_xx_xx._xxx_x____xxxxxx___x_x_(noteText, -1, -1, __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_.____xx_xx_x___xxx_xx__x, false);

							____xx__x___xxx_xxxxx__x(sender, request);
							args.___xxx_x____x__x__x = true;
							break;

						case Key.NumPadEnter:
						case Key.Return:
							__x______xxx____x__xx___(noteText);
							args.___xxx_x____x__x__x = true;
							break;
					}
				}

				// Keys not consumed above are offered to KeyPressed subscribers, and their Handled
				// value becomes the event's result.
				if(args.___xxx_x____x__x__x == false)
				{
					KeyPressed?.Invoke(this, keyArgs);
					args.___xxx_x____x__x__x = keyArgs.Handled;
				}
			}
		}

		/// <summary>
		/// Clears a value on a shared object, parses the note text into a new link object in the
		/// shared field, and switches on its kind. For each known kind it looks up the related
		/// record, builds a title, a message and a confirm label through GetText, and shows a
		/// dialog with the confirm label and a second option. The command runs only if the returned
		/// choice equals the confirm label. Any other kind throws, with the kind added to the
		/// message.
		/// </summary>
		void _xx___xx__xx__x__xxx_xxx(string noteText)
        {
			_x______x_______x_xxx_x_.__xx_x__x__x_x_x_x_xx_x_ = null;
			
			__x__x__xx__x____xx = new _______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x__x__x__x_x_x__xxx(noteText);

			switch(__x__x__xx__x____xx._x_x__xx_xxx__x__x_x__)
			{
				case _______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x_xxx_x__x__x_xx_xx_.__x_xx__x_xxx_xx__x_x__x__:
				{
					// A null id skips the dialog and falls through to break, so nothing runs.
					if(__x__x__xx__x____xx.___xxxxx_xx_xxx_x____x != null)
					{
						var thought = ((_______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_)._xx_xxxxxxx_x___xxx__xx_(__x__x__xx__x____xx.___xxxxx_xx_xxx_x____x.Value);
						var title = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("×óÀÄÀÑ\u0093\u0080®¾¼\u0094\u0082¯\u0081\u0088ehztEIZ\u001Bh*>==", "ñ\u0084%÷\u00ADã\u00A03\u0088çJR\u0011"), 0, false);
						var message = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("ÿ«¨¼¸¹Ë¨\u0096\u0096g}uVjQMPR,-!\"s)\u000E\u0001\náàë", "=\u001Bfü\u0086-gónÒ"), thought.Name);
						var confirm = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("!", ""), 0, false);

						if(___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xxx__x__xxxxxxx______x(title, message, new[]{ confirm, __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("©\u0087\u008Duga8^EEQ\\,", "\u0090ÅV?Þe"), 0, false) }) == confirm)
						{
							// Returning right away stops the switch once the command has run after
							// confirmation.
							__x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__._xx_xx____xxx_xx_x__x_xx>().___x_x__x_____x__xxx__x_(new _xxxx_xx_xx_xx___x_x(_xx_x__x___x_x_______x_._x___xxxxxx_xx_______xx));
							return;
						}
					}
				}
				break;

				case _______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x_xxx_x__x__x_xx_xx_.__xx_x____xxx__x_xx_xx_:
				{
					if(__x__x__xx__x____xx._x_xxxx___x_x_x__x___x != null)
					{
						// The event record is taken from the item looked up by id, and its search
						// name fills the message.
						var calendarEvent = ((_______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).__xxxx__x_x_xx____xx_xxx(__x__x__xx__x____xx._x_xxxx___x_x_x__x___x.Value).CalendarEvent;
						var title = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("ù\u00ADª¾¶\u0087Éª\u0090\u0090a\u007FwZAKK[X\"8\u0014.:\u0008\u0019Z/ëýüò", "I\u0011$?"), 0, false);
						var message = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("\u0005", ""), calendarEvent.NameForSearch);
						var confirm = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("\u0007", ""), 0, false);

						if(___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xxx__x__xxxxxxx______x(title, message, new[]{ confirm, __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("¿pxguO\u0006lWS'.>", "Ð>f\u0088\u0082!KQ"), 0, false) }) == confirm)
						{
							// The id is stored in this shared property before the command is
							// executed.
							_xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_._xxx_x___xx_x_____xxx.__x_xxx_xxx____x__.__xxxx__xxxxxxx____x____
								=  __x__x__xx__x____xx._x_xxxx___x_x_x__x___x;

							__x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__._xx__x___x___xxx_xx___x_>().___x_x__x_____x__xxx__x_(
									new _xxxx_xx_xx_xx___x_x(_xx_x__x___x_x_______x_._x___xxxxxx_xx_______xx));
							return;
						}
					}
				}
				break;

				default: throw new Exception(_xx_xx__x_______xxxx_("\u007F_]G6(7/\u0007\rP9\u0011ñéàÏÈëÀÛÐ¥¥¶ãÀ", "\nz\u0096\u000Fa") + $"{__x__x__xx__x____xx._x_x__xx_xxx__x__x_x__}");
			}
		}

		/// <summary>
		/// Return path: parses the note text the same way, but executes the command for the kind at
		/// once, with no dialog. Unknown kinds throw.
		/// </summary>
		void __x______xxx____x__xx___(string noteText)
		{
			_x______x_______x_xxx_x_.__xx_x__x__x_x_x_x_xx_x_ = null;

			__x__x__xx__x____xx = new _______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x__x__x__x_x_x__xxx(noteText);

			switch(__x__x__xx__x____xx._x_x__xx_xxx__x__x_x__)
			{
				case _______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x_xxx_x__x__x_xx_xx_.__x_xx__x_xxx_xx__x_x__x__:
					__x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__._x_x___xxxxxx__x_xxx____>().___x_x__x_____x__xxx__x_(
									new _xxxx_xx_xx_xx___x_x(_xx_x__x___x_x_______x_._x___xxxxxx_xx_______xx));
					return;

				case _______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x_xxx_x__x__x_xx_xx_.__xx_x____xxx__x_xx_xx_:
				// As in the removal path, the id is stored in the shared property before the
				// command is executed.
				_xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_._xxx_x___xx_x_____xxx.__x_xxx_xxx____x__.__xxxx__xxxxxxx____x____
					=  __x__x__xx__x____xx._x_xxxx___x_x_x__x___x;

					__x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__._xx__xxx________x____x__>().___x_x__x_____x__xxx__x_(
									new _xxxx_xx_xx_xx___x_x(_xx_x__x___x_x_______x_._x___xxxxxx_xx_______xx));
					return;

				default: throw new Exception( _xx_xx__x_______xxxx_("l", "x\u0093Â¢>\u0018f") + $"{__x__x__xx__x____xx._x_x__xx_xxx__x__x_x__}");
			}
		}

		/// <summary>
		/// Multiplies the field by the factor from the event, so repeated events compound: two
		/// events with factor 2 multiply it by 4. A factor of zero keeps it at zero for every later
		/// event.
		/// </summary>
		void __xxxx_xx__x___xxx_xx_(object sender, Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xxx__xx__xx__x_xxx___ args)
		{
			______x_xxxxx_x___x_x_ *= args._xx_x_xxx_x__x__x__x_xx;
		}
		/// <summary>
		/// Classifies the old and new caret positions into kinds and reacts to the change between
		/// them. Leaving the first kind for a kind that is neither it nor the second kind calls one
		/// method. Leaving the second kind calls that method and then another. Entering the first
		/// kind from the second kind or from the two others calls the helper with true. Moving from
		/// the first or second kind into the two others calls it with false.
		/// </summary>
		void _______x___xx____x__xxx(object sender, Ixlerio._xxxx_x___xxx_x__x_xx_xx._x__x_xxxxxx_x_________ args)
		{
			var previousKind = _x_x______xx_x_xxx__xxx.___xxx__xx_x__x_xx_xx_(args.___xxx_xxx_x_xxx____x_xx._____xx_xxxxx__x_xxx);
			var currentKind = _x_x______xx_x_xxx__xxx.___xxx__xx_x__x_xx_xx_(args._xxxxxx_x__xx_xxxx_x__xx._____xx_xxxxx__x_xxx);

			if(previousKind == _x_x_xxxx__xx_____xx____ && currentKind != _x_x_xxxx__xx_____xx____ && currentKind != _x______x_x_xxx_xx_x_x)
			{
				_x_xxxx_xxxxx_____x____();
			}

			if(previousKind == _x______x_x_xxx_xx_x_x && currentKind != _x______x_x_xxx_xx_x_x)
			{
				_x_xxxx_xxxxx_____x____();
				__xxx_xx___x____xxx__xxx();
			}

			if(previousKind == _xx_x_xxx_x_xx____x____ || previousKind == _x____x_______xx___xx__x || previousKind == _x______x_x_xxx_xx_x_x)
			{
				if(currentKind == _x_x_xxxx__xx_____xx____)
				{
					____xxxx___xx.__xxx_____xxxxx__xxxxx_(__xx____xx_xxx_xxxx__x_x, _xx_x___x________xxxxxx_, true);
				}
			}
			
			if((previousKind == _x______x_x_xxx_xx_x_x && (currentKind == _xx_x_xxx_x_xx____x____ || currentKind == _x____x_______xx___xx__x))
				||
				(previousKind == _x_x_xxxx__xx_____xx____ && (currentKind == _x____x_______xx___xx__x || currentKind == _xx_x_xxx_x_xx____x____)))
			{
				____xxxx___xx.__xxx_____xxxxx__xxxxx_(__xx____xx_xxx_xxxx__x_x, _xx_x___x________xxxxxx_, false);
			}

			// Cleared on every caret move, whatever the kinds were.
			__x_x_x__x_x_x__x_x__xx = null;

			// The link object is rebuilt only when the new position holds link text that starts
			// with the expected prefix. It records the position it came from; in every other case
			// it is cleared.
			if(_x_x______xx_x_xxx__xxx.__xxxx___x_x_x_____x_x__(args._xxxxxx_x__xx_xxxx_x__xx, out var linkText) && linkText.StartsWith(_______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x__x__x__x_x_x__xxx._xxx_____xx_x____xxx____))
			{
				_x______x_______x_xxx_x_.__xx_x__x__x_x_x_x_xx_x_ = null;
				__x__x__xx__x____xx = new _______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x__x__x__x_x_x__xxx(linkText) {__x_xx___x______x____xx = args._xxxxxx_x__xx_xxxx_x__xx._____xx_xxxxx__x_xxx};
			}
			else
			{
				__x__x__xx__x____xx = null;
			}
		}

		/// <summary>
		/// Acts only on one link kind. The link must start with one of two prefixes, each a base
		/// string plus a suffix. The text after the prefix is cut at the first separator and parsed
		/// as a Guid. On success the event is marked handled and the id is passed on. A missing
		/// separator, an id that does not parse, or a link with neither prefix makes the method
		/// report a formatted message that includes the full link.
		/// </summary>
		void _xx_xxx______x_x__xx_x__(object sender, Ixlerio._xxxx_x___xxx_x__x_xx_xx._x___x__xxx____xx___x__x args)
		{
			if(args.__xxx_x___x__x___xx__ == Ixlerio._xxxx_x___xxx_x__x_xx_xx.______x_xxxx___xx_x_xx.________x__xx_xx_x__x_xx___)
			{
				var prefix = __xx__xxxxx_x__xx___xxx_._xxx___xx____xx_xx__x__ + _xx_xx__x_______xxxx_("Î", "\u009Ed1\u00AD\u0015<ý");
				var alternatePrefix = __xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__x___xx____xxxx__x__ + _xx_xx__x_______xxxx_("r", "õ\u0007\u001BEéV±¢");
				
				if(args._x__x_x_xx_x__xx____xxx.StartsWith(prefix) || args._x__x_x_xx_x__xx____xxx.StartsWith(alternatePrefix))
				{
					// The first prefix is checked first, so when both match, its length is the one
					// used.
					var prefixLength = args._x__x_x_xx_x__xx____xxx.StartsWith(prefix) ? prefix.Length : alternatePrefix.Length;
					var idText = args._x__x_x_xx_x__xx____xxx.Substring(prefixLength);
					var separatorIndex = idText.IndexOf(_xx_xx__x_______xxxx_("\u009E", "\u009CßÚY\u0018"));
					
					if(separatorIndex != -1)
					{
						// Keeps only the text before the separator; a separator at index 0 leaves
						// an empty string, which fails TryParse.
						idText = idText.Remove(separatorIndex);
					
						Guid id;
						if(Guid.TryParse(idText, out id))
						{
							args._xx__xx_xx___x__xxx__xx_ = true;
							_x______x_______x_xxx_x_._x_xxx__x_xx_xx____xxx__(id);
						}
						else
						{
							__x_x_x_x_x__x__x___x__x._xxx_xx_x_xx_xxx_xxxx_x_(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx__x_______xxxx_("²", "ø3eÕÕ") + args._x__x_x_xx_x__xx____xxx));
						}
					}
					else
					{
						__x_x_x_x_x__x__x___x__x._xxx_xx_x_xx_xxx_xxxx_x_(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx__x_______xxxx_("×ÈÛÜßÓ£ë»´\u0081\u0080\u008BÕ\u0099|\u007FwwSNA[\u0006c", "Lzs`wâ\u0087") + args._x__x_x_xx_x__xx____xxx));
					}
				}
				else
				{
					__x_x_x_x_x__x__x___x__x._xxx_xx_x_xx_xxx_xxxx_x_(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx__x_______xxxx_("R,B", "") + args._x__x_x_xx_x__xx____xxx));
				}
			}
		}

		void _x__x_xxx_x_________xx_x(object sender, EventArgs args)
		{
			// Forwards to the object in this field only when one is set.
			___x__x___x_x_xx___xxxx?.____xx__xx_xx_xxx____x_();
		}

		/// <summary>
		/// Shows one of six menus at a point given relative to the widget. The point is shifted by
		/// the parent bounds and moved up by a field's value, so (10, 20) with bounds at (100, 200)
		/// and a value of 5 becomes (110, 215). Only two kinds pass the extra items, and any kind
		/// not listed shows nothing.
		/// </summary>
		void ___xx_xxx_xx___xx___x_xx(_x____xxxxx__xxx____xxx._xx_x___x_xx__xx____x__x menuKind
			, double x
			, double y
			, List<MenuItem> extraItems = null)
		{
			Rectangle bounds = _xx__xx__xx_xxxx__x_xxx.ParentBounds;
			x += bounds.X;
			y += bounds.Y;
			y -= _x_xx_x_x_xxx_xx_x___.__x_x__xxxx_xx____xxx__;

			switch(menuKind)
			{
				case _x____xxxxx__xxx____xxx._xx_x___x_xx__xx____x__x.__xxx____xx________xx___:
					__x_x____xx_x_x_____x.________xx___x______xxx(_xx__xx__xx_xxxx__x_xxx.Parent, x, y, extraItems);
					break;

				case _x____xxxxx__xxx____xxx._xx_x___x_xx__xx____x__x.__xxxxxxxxxxx_xx___xxxx:
					__x_x____xx_x_x_____x.__xx_x____xxx____x______(_xx__xx__xx_xxxx__x_xxx.Parent, x, y);
					break;

				case _x____xxxxx__xxx____xxx._xx_x___x_xx__xx____x__x.___xxxx_x__x__x_x_x__xx_:
					__x_x____xx_x_x_____x._xx_x_x____xxx_x_____x(_xx__xx__xx_xxxx__x_xxx.Parent, x, y, extraItems);
					break;

				case _x____xxxxx__xxx____xxx._xx_x___x_xx__xx____x__x.____xx_xxxxxx_x___:
					__x_x____xx_x_x_____x.______xxx_xx_xx_xx______(_xx__xx__xx_xxxx__x_xxx.Parent, x, y);
					break;

				case _x____xxxxx__xxx____xxx._xx_x___x_xx__xx____x__x._xxxxx_x___xxx_xxxxx_x_x:
					__x_x____xx_x_x_____x._xxxxx__x__xx_xxx_x____x(_xx__xx__xx_xxxx__x_xxx.Parent, x, y);
					break;

				case _x____xxxxx__xxx____xxx._xx_x___x_xx__xx____x__x._____x____x_x_xxxx____xx:
					__x_x____xx_x_x_____x._________xx_xx__x___x__x(_xx__xx__xx_xxxx__x_xxx.Parent, x, y);
					break;
			}
		}

		/// <summary>
		/// Returns false at once when the flag on the text view is set. Otherwise it reads from
		/// column 0 of the start row to the end of the end row and returns true if any line has a
		/// non-whitespace character. Empty or all-blank text gives false.
		/// </summary>
		internal bool __x_xx__x___xxx___xx_x_()
		{
			if(_x_x______xx_x_xxx__xxx._x_x____xxxxxxxx_x_x___x)
			{
				return false;
			}

			var startRow = __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___;
			var endRow = __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___;
			var start = new Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx(startRow, 0);
			var end = new Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx(endRow, _x_x______xx_x_xxx__xxx._xx_xxx__x_xx_x_x___x_(endRow).Length);
			var text = _x_x______xx_x_xxx__xxx.__x_xx_xxxx_x_xxxxx_____(start, end, true);
			var lines = text.Split('\n');

			foreach(var line in lines)
			{
				if(string.IsNullOrWhiteSpace(line) == false)
				{
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// The first non-blank line becomes the title. Every line after it, starting at the next
		/// non-blank one, is added to the notes followed by a separator string, and later blank
		/// lines are included. For lines "", "Buy milk", "", "2 litres", "" the title is "Buy milk"
		/// and the notes hold "2 litres" and the last empty line. With no non-blank line the method
		/// returns and changes nothing.
		/// </summary>
		internal void _xxxx_x___xxx_x_x_xxx___(Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx selectionStart, Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx selectionEnd, string selectedText)
		{
			var lines = selectedText.Split('\n');
			string title = null;
			var notes = new System.Text.StringBuilder();

			for(var index = 0; index < lines.Length; index++)
			{
				if(string.IsNullOrWhiteSpace(lines[index]) == false)
				{
					title = lines[index];

					var inNotes = false;

					index++;

					for(; index < lines.Length; index++)
					{
						if(inNotes == false && string.IsNullOrWhiteSpace(lines[index]) == false)
						{
							inNotes = true;
						}

						if(inNotes == true)
						{
							notes.Append(lines[index] + _xx_xx__x_______xxxx_("\u009C", ":·^FRvx\u0008\u0099"));
						}
					}

					// Stops the outer loop after the first title, because the inner loop has
					// already used up the remaining lines.
					break;
				}
			}

			if(title == null)
			{
				return;
			}

			// The stored name is derived from the title line, not taken from it unchanged.
			var name = Ixlerio.__x_x___xx__x_x_x__x___.__x_x_x_x_x_xx__xxxx__(title, false);
		 	var result = ((_______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).__xxxxx__x__x_______xxx_(_xxx___x_x_x____xxx__x_, __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__.Title, name);
			var selectionChanged = false;

			// Only if the result passes this check are the notes written to the first returned
			// item and the original selection bounds passed on. When a flag is set and the test on
			// the selection bounds holds, the item is also passed to another method with true.
			if(((__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.___xx_____x__x___x_xxx_x>)result)._xxx__xx__x____x_x_())
			{
				var thought = result.Thoughts[0];
				((_______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_)._xxxxx__x_x_x_xxxxx__xx_(((__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)thought).Id, __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_.Notes, notes.ToString(), false);
				__xx__xxxxx_x__xx___xxx_.____xx___xx_x_xxx___xx__._xxxx_xx____xxxxxx__x__(selectionStart, selectionEnd, __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_, ref selectionChanged, false);
				if(___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__xxx_xxxx_x_x_x_x_x____ 
					&& __xx__xxxxx_x__xx___xxx_.__xxxx_x_xxx_x_x_x_x__(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx,
														__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__))
				{
					___x__x_xx_x_x__xx_____x(thought, true);
				}
			}
		}
	}
}
