/*
 * Connects the text editor to thoughts looked up through ___xx_xx_____xx____x_xxx.
 * __xxx_xx___xx_xx_x___ finds the thought of a note and passes its id to a callback. When several
 * search results share the thought's exact name, it first asks the user to pick one in a popup.
 * __xx_x_____xxxxxx_xxx___ uses that callback to rewrite a note's range as text built from its
 * selected text and a link to the chosen thought. _x_x_______x_xxxxx_xxxxx opens a dialog whose
 * confirm event uses a picked thought, creates a thought from a typed name, or writes a typed
 * value into the text, and _xxxx__xxx_xxxxx___xx__ finds a screen point for a thought id inside a
 * range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.__xxx__x_x___xxx___x__x_;
using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx;
using Xwt;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	public partial class __xxxx_x_x__x___xxxxxxxx : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// The callback runs at most once. It gets the resolved id when zero or one result matches
		/// exactly, or the id picked in the popup when several match. It never runs when the
		/// thought lookup returns null.
		/// </summary>
		internal void __xxx_xx___xx_xx_x___(Action<Guid> onThoughtChosen)
		{
			Guid thoughtId;
			_x__x_xxx_x_x_x_xxxxxx position;
			// With no stored note, the note at __xxx__x__xxx__x____x_ is looked up again;
			// otherwise the stored note's id and position are used as they are.
			if (_xx__x___xx_x____x__x_x_ == null)
			{
				__x_xxxx__x__x__x__x___x note = _x_xxxxxxxx_xxx_xx_.__x_x_x_x____xx__x__x_x_(__xxx__x__xxx__x____x_);
				thoughtId = (Guid)note._xx__x___xx_xxxxxxx__x_x;
				position = note.___xxx_xxxx_xx_x_x_xxx_x;
			}
			else
			{
				thoughtId = (Guid)_xx__x___xx_x____x__x_x_._xx__x___xx_xxxxxxx__x_x;
				position = _xx__x___xx_x____x__x_x_.___xxx_xxxx_xx_x_x_xxx_x;
			}
			___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ thought = ___xx_xx_____xx____x_xxx._x__x_xx___x_xx__xx_x__(thoughtId).Thought;
			int defaultWidth = 250;
			int maxSearchLength = _x____xxxx_xx_xx_xxx_x__;
			if (thought != null)
			{
				// The search uses at most _x____xxxx_xx_xx_xxx_x__ characters of the name, but the
				// filter below compares against the full name. With a limit of 50 and an
				// 80-character name, the search sends the first 50 characters and a result must
				// still equal all 80.
				string searchText = thought._xx_____x_xxxxx_x_x_xxxx.Length > maxSearchLength ? thought._xx_____x_xxxxx_x_x_xxxx.Remove(maxSearchLength) : thought._xx_____x_xxxxx_x_x_xxxx;
				List<___xx_x_x_x_x__xx____x__._x__xx__x_x_x___xx__x___> results = ___xx_xx_____xx____x_xxx._xxx_xxx_x___xx__xx__xxx(searchText, (_x______xxxx_x_x__x_xx_._xx__x__x____x__x_x___x_)3);
				List<___xx_x_x_x_x__xx____x__._x__xx__x_x_x___xx__x___> matches = results.Where(result => result._x___x_x_x_xxx_xxx__x_x_.NameForSearch == thought._xx_____x_xxxxx_x_x_xxxx).ToList();
				// Only two or more exact matches make the user choose; with one or none the
				// callback gets the original id.
				if (matches.Count > 1)
				{
					Rectangle bounds = default(Rectangle);
					bounds.Location = ___xx__x_xx_x____x_x_xx(position, false);
					// longestName is the character length of the longest matching name. It widens
					// the popup past 250 only when larger, capped at the main window width: 400
					// with a 1000-wide window gives 400, and with a 300-wide window gives 300.
					int longestName = matches.Find(match => match.____xx_x_____xx_xxxxx.Length == matches.Max(other => other.____xx_x_____xx_xxxxx.Length)).____xx_x_____xx_xxxxx.Length;
					bounds.Width = defaultWidth;
					if (longestName > defaultWidth)
					{
						bounds.Width = longestName <= ______xxxxx__x____xxxxxx.MainWindow.Width ? longestName : ______xxxxx__x____xxxxxx.MainWindow.Width;
					}
					// The popup is stored in _xxx_x___xxxxx___x__xxx so the handlers below can
					// dispose and clear it.
					_xxx_x___xxxxx___x__xxx = new ___xx_x_x_x____x__xx_x_x(this, this, false, bounds, base.ParentWindow, ___xx_xx_____xx____x_xxx, null, true);
					_xxx_x___xxxxx___x__xxx._xxx___x_xxxx_xx_xxx_xxx(______xxxxx__x____xxxxxx.MainWindow.Screen);
					List<_xx_xxxx_xx___xxx__xx__> items = new List<_xx_xxxx_xx___xxx__xx__>();
					items.AddRange(______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x.__xx_x_xxxx_xx__xx_____.____xx_xxx___x_xxx(matches, false));
					_xxx_x___xxxxx___x__xxx.___x__xxxx__xxxxxx_xxx_(items);
					_xxx_x___xxxxx___x__xxx._____x_xxx_xx_xx_x__xx += delegate(object sender, _xxxx__x__xx_x_x_xxx__x e)
					{
						// The chosen item is stored before the checks, so it is kept even when the
						// callback does not run.
						_____xxxx__x__xxx___x_x_ = e.__xx_x__x_____x___x_x;
						// The callback and disposal happen only when the item carries a thought
						// and e.__x__xx_x_x____x__xx_x__ is positive; any other choice leaves the
						// popup open.
						if (e.__xx_x__x_____x___x_x._x___x_xx__xxx__x_x_xxxx is ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ chosenThought && e.__x__xx_x_x____x__xx_x__ > 0)
						{
							Guid chosenId = chosenThought.Id;
							onThoughtChosen(chosenId);
							_xxx_x___xxxxx___x__xxx.Dispose();
						}
					};
					_xxx_x___xxxxx___x__xxx.Disposed += delegate(object sender, EventArgs e)
					{
						// Clearing the field on disposal marks that no popup is open.
						_xxx_x___xxxxx___x__xxx = null;
					};
					// Returning here keeps the callback from also running with the original id.
					return;
				}
				onThoughtChosen(thoughtId);
			}
		}

		/// <summary>
		/// Returns null when either setting is off or the id text is not inside the range.
		/// Otherwise the position moves back to the last marker string on the same line, at or
		/// before the id's column, and is then turned into a point.
		/// </summary>
		internal Point? _xxxx__xxx_xxxxx___xx__(Guid thoughtId)
		{
			if (!_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xx__xxxx_x___xx__xx___ || !__x__xx___xxx__x_xx_____._xxxx____x_xxx_x_x__xx_x)
			{
				return null;
			}
			_x__x_xxx_x_x_x_xxxxxx start;
			_x__x_xxx_x_x_x_xxxxxx end;
			// The bounds of _xx______xxxx_x_____x_xx limit where the id text is searched.
			____xx___xx_x_____._____x_x_xxx_xxx____x_(_xx______xxxx_x_____x_xx, false, out start, out end);
			_x__x_xxx_x_x_x_xxxxxx position = ____xx___xx_x_____._xxx__x__x__x___x_x_x___(thoughtId.ToString(), start, end);
			if (position == _x__x_xxx_x_x_x_xxxxxx.__x_xx_x_xxxxx___x____xx)
			{
				return null;
			}
			// LastIndexOf with a start index searches backward from the id's column through that
			// line's text.
			int index = ____xx___xx_x_____._x_xxxx__xxx_x____xxxx__(position._xxxx__x_x_____x____xx_).LastIndexOf(__xxx__xx__xxx_xxxx_xx_x("õ\u0094ç\u009Eâ", "Çè\u007F~¬|"), position._____xxxx_x_xx_x____x_x);
			if (index == -1)
			{
				// When no marker is found, a message naming the id is logged with code 2295, and
				// the point comes from the id's own position.
				____xx_x_xxx_xxx_xxx__xx._xxxxxx_xxx____________x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__xxx__xx__xxx_xxxx_xx_x("\u00174\u0017\u0005\u0014W\u0010êø³ùÎÅßÚØ°®ò¿\u0089\u0089\u008A\u009C\u0092c+amAUZ\u0015P,)0,6\t\u0003T\u0014ä©ñãêÄÏÛ×¤¦»ö", "6\tQÃ?/Ø®\u009F") + string.Format("{0}", thoughtId), Array.Empty<object>()), 2295);
			}
			else
			{
				position = new _x__x_xxx_x_x_x_xxxxxx(position._xxxx__x_x_____x____xx_, index);
			}
			return new Point?(___xx__x_xx_x____x_x_xx(position, true));
		}

		internal void __xx_x_____xxxxxx_xxx___()
		{
			// The note is looked up at the selection's _x___x__xx__x_x_x_____xx position.
			__x_xxxx__x__x__x__x___x note = _x_xxxxxxxx_xxx_xx_.__x_x_x_x____xx__x__x_x_(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx);
			if (note == null)
			{
				// With no note there, _xx__x___x___xx_xx_ is called only for a stored
				// _____xx_xx_x____xx_x___ whose _xx_xx___xx__xx_xx_____ equals 1; in every case
				// the method then stops.
				if (_____xx_xx_x____xx_x___ != null && _____xx_xx_x____xx_x___._xx_xx___xx__xx_xx_____ == (_x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____._________x_xx_x___xx__x_)1)
				{
					_xx__x___x___xx_xx_(_____xx_xx_x____xx_x___);
				}
				return;
			}
			// If the note's range fails this check, the localized title and message are shown and
			// nothing is rewritten.
			if (!_x_xxxxxxxx_xxx_xx_.___x_x___xx____x_x_x_x_x(note.___xxx_xxxx_xx_x_x_xxx_x, note._x_xxxx_x_x_xx__xx_x_xxx))
			{
				string title = ___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("+\u0003\u0007\u001FòÍëÿéËÙ\u009Cð®±¯¹µ\u0087¹\u0094\u0094edz|sMl^Js/#?", ">\n·e\u0004µ:"), 0, false);
				string message = ___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("ÙñÑÉÀÿ¥¡»¹¯Ê¢\u009C\u008F`dfrNAGWZ4.!;\u001A\u000C\u0018=\u0011\u0011í", "z7(½"), 1, false);
				_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(title, message);
				return;
			}
			__xxx_xx___xx_xx_x___(delegate(Guid thoughtId)
			{
				// The text and the thought are read only when the callback runs, which may be
				// after the popup choice, using the note range captured here.
				string selectedText = ____xx___xx_x_____._____x___x_x_x_x__x_x__(note.___xxx_xxxx_xx_x_x_xxx_x, note._x_xxxx_x_x_xx__xx_x_xxx, false);
				___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ thought = ___xx_xx_____xx____x_xxx._x__x_xx___x_xx__xx_x__(thoughtId).Thought;
				string link = _xxxxxxxxxxx_xx_xx__x_(thought);
				bool replaced;
				// The new text joins three fixed pieces, the selected text and the link, and is
				// written over the same range; replaced is not read afterwards.
				_x_xxxxxxxx_xxx_xx_._xxx_xx__x___x__x__x_x_x(__xxx__xx__xxx_xxxx_xx_x("»", "") + selectedText + __xxx__xx__xxx_xxxx_xx_x("Æ\u008A", "") + link + __xxx__xx__xxx_xxxx_xx_x("\u008B", "\u000E¿t`sìÂn"), note.___xxx_xxxx_xx_x_x_xxx_x, note._x_xxxx_x_x_xx__xx_x_xxx, out replaced, false);
			});
		}

		internal void _x_x_______x_xxxxx_xxxxx()
		{
			// Nothing happens unless the value for the selection's line equals
			// _xx__x_x__x_x___x_xx__xx.
			if (____xx___xx_x_____._x_xxx__xxx____x_x__xx__(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx._xxxx__x_x_____x____xx_) != _xx__x_x__x_x___x_xx__xx)
			{
				return;
			}
			string name;
			string link;
			_x__x_xxx_x_x_x_xxxxxx linkPosition;
			bool found;
			_x_xxxxxxxx_xxx_xx_._____x___xxx___x__xx__x_(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx, out name, out link, out linkPosition, out found);
			// A link found at the selection point is passed to _x__x_xxxxx_xxxx_xxx___, and no
			// dialog opens.
			if (link != null)
			{
				_x__x_xxxxx_xxxx_xxx___(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx);
				return;
			}
			__x_xxxx__x__x__x__x___x linkedNote = null;
			bool settingEnabled = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x__x____x___xxx__x_x;
			// The note at the point is used only when there is no selection and
			// __x__x____x___xxx__x_x is on. It is kept only if its thought still resolves, and its
			// range is then passed to _xx_x_____x__x__x______x.
			if (!_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._xxx__xxx_xx_xxxx_x__x_ && settingEnabled)
			{
				linkedNote = _x_xxxxxxxx_xxx_xx_.__x_x_x_x____xx__x__x_x_(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx);
				if (linkedNote != null)
				{
					if (___xx_xx_____xx____x_xxx._x__x_xx___x_xx__xx_x__((Guid)linkedNote._xx__x___xx_xxxxxxx__x_x).Thought == null)
					{
						linkedNote = null;
					}
					else
					{
						_x_xxxxxxxx_xxx_xx_._xx_x_____x__x__x______x(linkedNote.___xxx_xxxx_xx_x_x_xxx_x, linkedNote._x_xxxx_x_x_xx__xx_x_xxx, false);
					}
				}
			}
			string selectedText = "";
			string searchName = "";
			// savedSelection and hadSelection are read after that call, so they show any change it
			// made; savedSelection is restored when the dialog closes.
			_xx__xx_x___xxx__xxxxxxx savedSelection = _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x;
			bool hadSelection = _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._xxx__xxx_xx_xxxx_x__x_;
			if (!hadSelection && settingEnabled)
			{
				_x_xxxxxxxx_xxx_xx_._xxx_xx_x__x___xxx__xx(true, true);
			}
			_x_xxxxxxxx_xxx_xx_.____x_x_x____x_xx_x__xx();
			selectedText = _x_xxxxxxxx_xxx_xx_._xx__xx___xxxx_x__x_x_x_._xxxxxx_x_x__x___xx__x__(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x, false);
			searchName = ____xx___xx_x_____._____x___x_x_x_x__x_x__(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx, _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___, false);
			// This is the same range check as the note rewrite: on failure a message is shown and
			// no dialog is created.
			if (!_x_xxxxxxxx_xxx_xx_.___x_x___xx____x_x_x_x_x(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx, _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___))
			{
				string title = ___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("e]M%4\u000B15\u0017\u0005\u0003V6èûõ÷ËÍãÒÒ\u00A0¯§³\u008E\u0086©\u0099\u008FIe}q", ""), 0, false);
				string message = ___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("úÔ¶¬£\u0092º\u008C\u0098\u009C\u0088,@~a\u007FIEWi$$*5)\r\u0004\u001C?ïõÂüòÈ", ""), 1, false);
				_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(title, message);
				return;
			}
			___x_xxxx_x_xxx_x_xx_x dialog = new ___x_xxxx_x_xxx_x_xx_x(______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x, true, true, true);
			// The dialog is placed at the point for the selection's line position.
			dialog.__xxxx_xx__xx___xx___x(___xx__x_xx_x____x_x_xx(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx, false));
			bool searchNameFlag = _____x__xx____x_x___xxxx._xxx___x_xxx____x____(searchName);
			// The dialog is prefilled with the linked note's thought name if there is one.
			// Otherwise it gets the selected text, unless that text is empty or searchNameFlag is
			// set, and the follow-up call depends on whether a selection existed before.
			if (linkedNote != null)
			{
				___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ thought = ___xx_xx_____xx____x_xxx._x__x_xx___x_xx__xx_x__((Guid)linkedNote._xx__x___xx_xxxxxxx__x_x).Thought;
				dialog._x_x__x_xx__x_____x__x__._____xx_x_xxxxx_x_x__xxx = thought._xx_____x_xxxxx_x_x_xxxx;
				dialog._x_x__x_xx__x_____x__x__._xxxx__xxxx_xxxxx_x_x___();
			}
			else if (selectedText != "" && !searchNameFlag)
			{
				dialog._x_x__x_xx__x_____x__x__._____xx_x_xxxxx_x_x__xxx = selectedText;
				if (hadSelection)
				{
					dialog._x_x__x_xx__x_____x__x__._xxxx__xxxx_xxxxx_x_x___();
				}
				else
				{
					dialog._x_x__x_xx__x_____x__x__.__x___x___x____x__xx__.___x__x_____xxx__xx_xx_x((Ixlerio.____xxxx___xxx_xx______)10, false, true);
				}
			}
			dialog.____xxx_xx____x_xx__xxx_ += delegate(object sender, EventArgs args)
			{
				// addTag is true only when there was no selection at the start and searchNameFlag
				// is false; it is worked out from captured values when the user confirms.
				bool addTag = !hadSelection && !searchNameFlag;
				// Exactly one chosen item takes priority over a typed new name or a typed value.
				if (dialog._x__xxxxx_xx____x__x_xx_.Count == 1)
				{
					___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ chosenThought = ___xx_xx_____xx____x_xxx._x__x_xx___x_xx__xx_x__(dialog._x__xxxxx_xx____x__x_xx_[0]._xx_xxx_xx_x_x_x_xx___xx).Thought;
					_x___x__xxxxxx__x_x__(chosenThought, addTag);
					return;
				}
				// A typed new name creates a thought under the Id of
				// ___xx_xx_____xx____x_xxx._x____x_x_xxxx____x__xxx; if creation returns no
				// thoughts, the handler does nothing more.
				if (dialog.__x______x__x_xxx__x_x_x != null)
				{
					___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xxxxxx__x__x__xxxx___ created = ___xx_xx_____xx____x_xxx.___x____xx_______xx__(___xx_xx_____xx____x_xxx._x____x_x_xxxx____x__xxx.Id, _xxx_____x__x___xx___xx_.__x__xx_x_xx____xxx_xxx_.____xxxxxxx__xxx________(), dialog.__x______x__x_xxx__x_x_x, (___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx___xxx___xxx____)1, null, _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xx___xx__xx_x__, false, _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x_xx___xxx_xx_xxx__x);
					if (created.Thoughts.Count > 0)
					{
						_x___x__xxxxxx__x_x__(created.Thoughts[0], addTag);
						return;
					}
				}
				else if (dialog._x_xx__xx_x_xx_x___x_xx != null)
				{
					// With a current selection, the value is written between searchName and fixed
					// pieces; without one, it goes to _x_xx__x__xxx__x_xxxx instead.
					if (_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._xxx__xxx_xx_xxxx_x__x_)
					{
						bool handled;
						_x_xxxxxxxx_xxx_xx_.____x___xxx_xxxxx_x_x__x(__xxx__xx__xxx_xxxx_xx_x("l", "") + searchName + __xxx__xx__xxx_xxxx_xx_x("\u009Aæ", "J\u009A£?") + dialog._x_xx__xx_x_xx_x___x_xx + __xxx__xx__xxx_xxxx_xx_x("÷", "Z(\u0098ÃV\\Çu|õåÙ"), out handled);
						return;
					}
					_x_xxxxxxxx_xxx_xx_._x_xx__x__xxx__x_xxxx(dialog._x_xx__xx_x_xx_x___x_xx, false);
				}
			};
			dialog._xx_x_xx_x_x__xx_x_____x += delegate(object sender, EventArgs args)
			{
				// The selection saved before the dialog is restored whenever this event fires,
				// whichever branch ran on confirm.
				_x_xxxxxxxx_xxx_xx_._xxxxx__x_xx_x___xxx__x_(savedSelection, true);
			};
			dialog.Show();
		}
	}
}
