/*
 * Handles key, selection, click and context-menu events for a notes editor inside a vertical box,
 * and turns selected text into a titled item with notes. A key press first goes through a general
 * Enter check, then, when a link URI is present, through Backspace/Delete (confirm, then dispatch
 * a command), Space (forward to a preview handler) or Enter (dispatch without asking). Anything
 * left unhandled is raised to KeyPressed subscribers. The remove, open and selection handlers all
 * write one shared parsed-link field, so whichever ran last decides its content. The last two
 * methods test whether the selected lines hold any non-blank text and convert a block of text into
 * a title plus body.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xwt;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	public partial class __xxxx_x_x__x___xxxxxxxx : VBox, Ixlerio.__xxx__x_x___xxx___x__x_.IIxlerioNotesEditor
	{
		#region EventHandlers

		/// <summary>
		/// Each branch sets the handled flag on e so that only unconsumed keys reach KeyPressed
		/// below; nothing happens when the key conversion yields null.
		/// </summary>
		private void ___xxx__x_xxxxx__xxxx___(object sender, Ixlerio.__xxx__x_x___xxx___x__x_.___x_x_xx____x_x__xxx__x e)
		{
			var keyArgs = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.__x_xx_xx_xxxxx_xx___xx_(e);
			if (keyArgs != null)
			{
				if (_xxx_x___xxxxx___x__xxx != null)
				{
					// This Enter check and the link Enter branch below can both run for one key
					// press, because the later branch does not test the handled flag.
					if (keyArgs.Key == Key.Return
						|| keyArgs.Key == Key.NumPadEnter
					   )
					{
						_xxx_x___xxxxx___x__xxx._xxx_xxxxx__xxx_xx__(_____xxxx__x__xxx___x_x_, 1, false);
						e._x_x_x_xxx_x__x__xxx = true;
					}
				}

				// Read once so every branch below tests the same value; null or empty skips all
				// link handling.
				var uri = __x_x__x__xxx_xxxxxx_x__;

				if (!string.IsNullOrEmpty(uri))
				{
					if (keyArgs.Key == Key.BackSpace
						|| keyArgs.Key == Key.Delete
					   )
					{
						__xx__xx__x_____xx_xxxx_(uri);
						e._x_x_x_xxx_x__x__xxx = true;
					}
					else if (keyArgs.Key == Key.Space)
					{
						// The URI is wrapped in new arguments and handed to another handler in
						// this class with the original sender; the two -1f values are passed
						// through as given.
						var previewArgs = new Ixlerio.__xxx__x_x___xxx___x__x_.__x_x__xxxxx_x__xx_xxxx_(uri, -1f, -1f, _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.____x___x__xx__xx_______, false);
						_x_xxx______xx__x_xxxx__(sender, previewArgs);
						e._x_x_x_xxx_x__x__xxx = true;
					}
					else if (keyArgs.Key == Key.Return
							 || keyArgs.Key == Key.NumPadEnter
							)
					{
						__xx__x_xx_x_xx_xxxx___x(uri);
						e._x_x_x_xxx_x__x__xxx = true;
					}
				}

				// Subscribers get the Xwt key arguments, and whatever they set in Handled is
				// copied back so the caller sees it.
				if (!e._x_x_x_xxx_x__x__xxx)
				{
					KeyPressed?.Invoke(this, keyArgs);
					e._x_x_x_xxx_x__x__xxx = keyArgs.Handled;
				}
			}
		}

		/// <summary>
		/// Parses the URI into the shared field, then asks for confirmation before dispatching; the
		/// dialog's answer is compared by string equality with the confirm label.
		/// </summary>
		private void __xx__xx__x_____xx_xxxx_(string uri)
		{
			__x__xx___xxx__x_xx_____.__xx_xxxx_xx_xx_x_xxx_ = null;
			_____xx_xx_x____xx_x___ = new WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____._x_xxxxx___x_x_xxxx_x_xx(uri);

			switch (_____xx_xx_x____xx_x___._xx_xx___xx__xx_xx_____)
			{
				case WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____._________x_xx_x___xx__x_.World:
					// A World link without an id value falls through to break and does nothing.
					if (_____xx_xx_x____xx_x___.___xx_x_x____x______xx__.HasValue)
					{
						var thought =
							___xx_xx_____xx____x_xxx.___x_xx_x_xxx_x_____x(_____xx_xx_x____xx_x___.___xx_x_x____x______xx__.Value);
						var title
							= WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("", ""), 0, false);
						var message
							= WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("", "óÆQI\u0091"), new string[] { thought._x__x__x_xx_xxxxxx_x__x });
						var confirm = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("", "½\u008F5E\u0004"), 0, false);

						if (_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._x__x___x_xx_xxx__x__x_(title, message, new string[] { confirm, WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("", "L©«73v©_9"), 0, false) }) == confirm)
						{
							// Return skips the break; declining the dialog reaches break with no
							// action taken.
							_xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xxx__xxx_xxx__x_x_x_xx_>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_.___x___xx_____x_x_xxxx__));
							return;
						}
					}
					break;

				case WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____._________x_xx_x___xx__x_.Event:
					// An Event link without an id value also falls through to break.
					if (_____xx_xx_x____xx_x___.___xx__x__xxx_x__xxxxxx.HasValue)
					{
						var calendarEvent = ___xx_xx_____xx____x_xxx.__xxxx______xx___xx___x_(_____xx_xx_x____xx_x___.___xx__x__xxx_x__xxxxxx.Value).CalendarEvent;

						var title
							= WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("", "\u00A0Åü\u0092Òh^ç\u0090"), 0, false);
						var message
							= WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("z,-?5\u0006F+\u0013\u0011áÿ÷ÚÁËËÛØ¢¸\u0094®º\u0088\u0099Ú¶fybyxC", ""), new string[] { calendarEvent.NameForSearch });
						var confirm = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("", ""), 0, false);

						if (_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._x__x___x_xx_xxx__x__x_(title, message, new string[] { confirm, WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("", "éV\u0085Üï£I.Ê\u001C"), 0, false) }) == confirm)
						{
							// The Event id is stored on this member chain before the command is
							// dispatched.
							______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x.___x__x__xx_x___x_x_xxx._xxxx__x_x__xxxxx_._xxx__x_xxx_x___xx___xx_ = _____xx_xx_x____xx_x___.___xx__x__xxx_x__xxxxxx;
							_xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_.__xxx___xx_x_xxxx___xxx>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_.___x___xx_____x_x_xxxx__));
							return;
						}
					}
					break;

				default:
					// Any other kind throws, with the kind appended to the message through
					// string.Format.
					throw new Exception(__xxx__xx__xxx_xxxx_xx_x("", "ðíuõ!\u0004=E«7") + string.Format("{0}", _____xx_xx_x____xx_x___._xx_xx___xx__xx_xx_____));
			}
		}

		/// <summary>
		/// Same parse as the remove path, but dispatches at once without a dialog; World and Event
		/// each lead to a different command type.
		/// </summary>
		private void __xx__x_xx_x_xx_xxxx___x(string uri)
		{
			__x__xx___xxx__x_xx_____.__xx_xxxx_xx_xx_x_xxx_ = null;
			_____xx_xx_x____xx_x___ = new WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____._x_xxxxx___x_x_xxxx_x_xx(uri);

			switch (_____xx_xx_x____xx_x___._xx_xx___xx__xx_xx_____)
			{
				case WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____._________x_xx_x___xx__x_.World:
					_xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx__xx__xx_xx__x_x_xx_>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_.___x___xx_____x_x_xxxx__));
					return;

				case WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____._________x_xx_x___xx__x_.Event:
					// As in the remove path, the Event id is stored before the command is
					// dispatched.
					______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x.___x__x__xx_x___x_x_xxx._xxxx__x_x__xxxxx_._xxx__x_xxx_x___xx___xx_ = _____xx_xx_x____xx_x___.___xx__x__xxx_x__xxxxxx;
					_xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._x____x___x_xx__x_xx__>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_.___x___xx_____x_x_xxxx__));
					return;

				default:
					// Unknown kinds throw here as well, carrying the kind in the message.
					throw new Exception(__xxx__xx__xxx_xxxx_xx_x("ÓãñãÒÌÓÃÛ¡ì\u009Dµ\u0095\u008D\u009C£\u0094Fc~w@FK\u000C\u001D", "§Þ¸GÖ\u0004AßûhvÌ") + string.Format("{0}", _____xx_xx_x____xx_x___._xx_xx___xx__xx_xx_____));
			}
		}

		private void _x__x_x____xxx_x_x______(object sender, Ixlerio.__xxx__x_x___xxx___x__x_.___xxx____x_xx_xxx_x__x_ e)
		{
			_xx_x_x__x___xxxxx___x *= e._xxxx_xx_xxxxx___xx___xx;
		}

		/// <summary>
		/// Compares the element ids at the selection's two ends to toggle state when the selection
		/// crosses element boundaries, then records whether the back end sits on a link.
		/// </summary>
		private void _x_x__xxx____xx_xx_x___(object sender, Ixlerio.__xxx__x_x___xxx___x__x_.__xxx_xxx_x__x____x_xx_x e)
		{
			var frontEndID = ____xx___xx_x_____._x_xxx__xxx____x_x__xx__(e.___x____x_x_xxxx_xxx_x._x___x__xx__x_x_x_____xx);
			var backEndID = ____xx___xx_x_____._x_xxx__xxx____x_x__xx__(e.__x____xx____xx_x_x__xx_._x___x__xx__x_x_x_____xx);

			// Each call fires only when the front end is on the given id and the back end is not.
			if (frontEndID == ____xx__x_xxx_xx____xx__ && backEndID != ____xx__x_xxx_xx____xx__)
				___xx__x_x_xx_x_xxxxxxxx();
			if (frontEndID == _x__xx_x__xxx_xx_x__x_x && backEndID != _x__xx_x__xxx_xx_x__x_x)
				__xxx_xxxxxx___x__xxxx_();

			// Three front-end ids paired with one back-end id pass true, the listed mirrored pairs
			// pass false, and any other pair leaves the setting unchanged.
			if ((frontEndID == _xx__x_x__x_x___x_xx__xx || frontEndID == _xx______xxxx_x_____x_xx || frontEndID == _x__xx_x__xxx_xx_x__x_x)
				&& backEndID == ____xx__x_xxx_xx____xx__)
				_____x_x_xx_xxx_xxxxxx_x.__x_x__x_x_x___x______xx(___xx_x_____x_xxx_xxx, ___x_x_x___x_xx_xx_x___, true);
			else if ((frontEndID == _x__xx_x__xxx_xx_x__x_x && (backEndID == _xx__x_x__x_x___x_xx__xx || backEndID == _xx______xxxx_x_____x_xx))
				|| (frontEndID == ____xx__x_xxx_xx____xx__ && (backEndID == _xx______xxxx_x_____x_xx || backEndID == _xx__x_x__x_x___x_xx__xx)))
				_____x_x_xx_xxx_xxxxxx_x.__x_x__x_x_x___x______xx(___xx_x_____x_xxx_xxx, ___x_x_x___x_xx_xx_x___, false);

			// Cleared on every selection change, before the link check runs.
			____x____xxxx________xxx = null;
			bool linkSelected = false;
			// A link counts only when the lookup succeeds and its text starts with the prefix held
			// on the link class; the parsed link also records a value taken from the selection's
			// back end.
			if (____xx___xx_x_____._______xxx_x__x_x__xx_x_(e.__x____xx____xx_x_x__xx_, out string link) && link.StartsWith(WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____._x_xxxxx___x_x_xxxx_x_xx.__x_xxx______x___x___xxx))
			{
				__x__xx___xxx__x_xx_____.__xx_xxxx_xx_xx_x_xxx_ = null;
				_____xx_xx_x____xx_x___ = new WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____._x_xxxxx___x_x_xxxx_x_xx(link)
				{ _x_xx_____xx____x_x____ = e.__x____xx____xx_x_x__xx_._x___x__xx__x_x_x_____xx };
				linkSelected = true;
			}
			// Without a matching link the shared field is nulled, so no link from an earlier
			// selection remains.
			if (!linkSelected)
				_____xx_xx_x____xx_x___ = null;
		}

		private void _xx____x_x___x__x_x(object sender, Ixlerio.__xxx__x_x___xxx___x__x_._____xx_xxxx__xx_xxx____ e)
		{
			// Acts only when the event's count field equals 2; all other events are ignored.
			if (e.___x_x__x__x___xxx__x__x == 2)
			{
				string thoughtPrefix = _x_xxxxxxxx_xxx_xx_._xx__xxx_xx__xx_____x_ + __xxx__xx__xxx_xxxx_xx_x("\u001F", "");

				string brainPrefix = WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.DatabaseFolderHelpers._x_x_xx_x___xx_____x____ + __xxx__xx__xxx_xxxx_xx_x("E", "ÝhÐSZ\u0003$È");

				// The text must start with one of two prefixes, and the prefix that matches
				// decides how many characters are cut off.
				if (e.__x___xxx_x_x____xx_x___.StartsWith(thoughtPrefix) || e.__x___xxx_x_x____xx_x___.StartsWith(brainPrefix))
				{
					int prefixLength = e.__x___xxx_x_x____xx_x___.StartsWith(thoughtPrefix)
						? thoughtPrefix.Length
						: brainPrefix.Length;
					string idText = e.__x___xxx_x_x____xx_x___.Substring(prefixLength);

					// For text shaped as prefix, id, terminator, rest, Substring drops the prefix
					// and Remove cuts at the first terminator, leaving only the id for
					// Guid.TryParse.
					int endIndex = idText.IndexOf(__xxx__xx__xxx_xxxx_xx_x("¿", ""));
					if (endIndex != -1)
					{
						idText = idText.Remove(endIndex);

						if (Guid.TryParse(idText, out var id))
						{
							// The event is marked handled before the parsed Guid is passed on; a
							// non-Guid id, a missing terminator and an unknown prefix each log the
							// full text with their own code instead.
							e.___xxx_x_xx_xxx__x_____ = true;
							__x__xx___xxx__x_xx_____._x_x_x__xxx_xx___x____x_(id);
						}
						else
							____xx_x_xxx_xxx_xxx__xx._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__xxx__xx__xxx_xxxx_xx_x("", "A\u0002ÏdÌ~3")
								+ e.__x___xxx_x_x____xx_x___), 749);
					}
					else
						____xx_x_xxx_xxx_xxx__xx._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__xxx__xx__xxx_xxxx_xx_x("", "")
								+ e.__x___xxx_x_x____xx_x___), 752);
				}
				else
					____xx_x_xxx_xxx_xxx__xx._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__xxx__xx__xxx_xxxx_xx_x("¶\u0084\u0094\u0080pbmayG\nXU^!(t7\r\n\u0011\u0003\u0017êâ©º", "çð&ä\u001DÇ\u009C\u0003a\ri0R")
								+ e.__x___xxx_x_x____xx_x___), 755);
			}
		}

		/// <summary>
		/// Moves the point into the parent's coordinates: for example, x = 10 with a parent X of
		/// 100 becomes 110, and y also has an offset subtracted. Only the first and third menu
		/// kinds receive extraItems, and a kind not listed shows no menu.
		/// </summary>
		private void _x_x__xxx__xx__________x(__xxxx_x_x__x___xxxxxxxx._xxxxxxxxx________xxx_x_ menuKind, double x, double y, List<MenuItem> extraItems = null)
		{
			var parentBounds = _x_xxxxxxx_xxx__x____x_x.ParentBounds;
			x += parentBounds.X;
			y += parentBounds.Y;
			y -= _x_x__x__xxx__xxx___x__.__x___xx__x__x___x_xx_;

			switch (menuKind)
			{
				case __xxxx_x_x__x___xxxxxxxx._xxxxxxxxx________xxx_x_._x_xxxxxxx___xxxx_x_x___:
					_xx_x__xx__xxx_x_xxx_x._xxxx___xxx_x__xx_xx_xx(_x_xxxxxxx_xxx__x____x_x.Parent, x, y, extraItems);
					break;

				case __xxxx_x_x__x___xxxxxxxx._xxxxxxxxx________xxx_x_.__xxx___x____xx_xx_x__xx:
					_xx_x__xx__xxx_x_xxx_x.__xxx_xxxxx_x_xx_xx(_x_xxxxxxx_xxx__x____x_x.Parent, x, y);
					break;

				case __xxxx_x_x__x___xxxxxxxx._xxxxxxxxx________xxx_x_._xxx__x____xxxx____x_x_:
					_xx_x__xx__xxx_x_xxx_x._x___xxx__xx_x_____x_x(_x_xxxxxxx_xxx__x____x_x.Parent, x, y, extraItems);
					break;

				case __xxxx_x_x__x___xxxxxxxx._xxxxxxxxx________xxx_x_._______xx__xxxx_x__x__x:
					_xx_x__xx__xxx_x_xxx_x.__xx_x_xx__x__xx_x__xxx(_x_xxxxxxx_xxx__x____x_x.Parent, x, y);
					break;

				case __xxxx_x_x__x___xxxxxxxx._xxxxxxxxx________xxx_x_._xxx_xxxx_xx__xxxx_x___x:
					_xx_x__xx__xxx_x_xxx_x._____x__x__x_x_xx____x_x(_x_xxxxxxx_xxx__x____x_x.Parent, x, y);
					break;

				case __xxxx_x_x__x___xxxxxxxx._xxxxxxxxx________xxx_x_.__xxxx_xxx___xxxx___xx_x:
					_xx_x__xx__xxx_x_xxx_x.___xx__xxxx_xxxxx_xxx_x(_x_xxxxxxx_xxx__x____x_x.Parent, x, y);
					break;
			}
		}

		#endregion
		#region Methods

		internal bool ___x__x_xxxx_xxxxx__x()
		{
			// When this flag on the document is set, the answer is false without reading any text.
			if (____xx___xx_x_____._x_xxx__xxx___x__x_x_x__)
				return false;

			var fromOffset = _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx._xxxx__x_x_____x____xx_;
			var toOffset = _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___._xxxx__x_x_____x____xx_;
			// The start position is column 0 at the first offset and the end position is the full
			// length returned for the second offset, so whole lines are read.
			var range = new Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx(fromOffset, 0);
			var to = new Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx(toOffset, ____xx___xx_x_____._x_xxxx__xxx_x____xxxx__(toOffset).Length);
			var str = ____xx___xx_x_____._____x___x_x_x_x__x_x__(range, to, true);
			// Splitting on '\n' alone leaves any '\r' at the end of a line, which
			// IsNullOrWhiteSpace still treats as blank.
			var lines = str.Split(new char[] { '\n' });

			for (int i = 0; i < lines.Length; i++)
			{
				var line = lines[i];
				if (!string.IsNullOrWhiteSpace(line))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Uses the first non-blank line as the title and everything from the next non-blank line
		/// on as the body. For example, text "\n T\n\n a\n\n b" gives title " T" and body " a\n\n
		/// b\n", since each appended line gets a trailing '\n'.
		/// </summary>
		internal void _x_x__x_xx__x____xx____(Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx range, Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx to, string text)
		{
			var lines = text.Split(new char[] { '\n' });
			string firstLine = null;
			var sb = new StringBuilder();
			for (int k = 0; k < lines.Length; k++)
			{
				string line = lines[k];
				if (!string.IsNullOrWhiteSpace(line))
				{
					firstLine = line;

					bool contentStarted = false;
					// Steps past the title line; the inner loop takes the remaining lines, so the
					// break ends the outer loop.
					k++;
					for (; k < lines.Length; k++)
					{
						line = lines[k];
						// Blank lines are skipped only until the body starts; after that they are
						// kept.
						if (!contentStarted && !string.IsNullOrWhiteSpace(line))
							contentStarted = true;

						if (contentStarted)
							sb.Append(line + "\n");
					}
					break;
				}
			}

			// Empty or all-blank text makes no item and leaves the document unchanged.
			if (firstLine == null)
				return;

			string title = Ixlerio.__x_xx_x___xxx__xx__x__.__xxxxxx__xxxx_x___xxx(firstLine, false, false);
			// Creates or edits a node with this title; only when the result check passes are the
			// notes written and the range replaced.
			var result = ___xx_xx_____xx____x_xxx.___x____xx_______xx__(____xxx__x__x_xx__x__, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x.NodeWithFile, title, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx___xxx___xxx____.EditOrCreate, null, false, false, false);
			bool replaced = false;
			if (result._x_x__xx_____x__x__x_x__())
			{
				var thought = result.Thoughts[0];
				// The body becomes the notes of the first returned thought.
				___xx_xx_____xx____x_xxx.__xx_x_xx___x__x__xx(thought.Id, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.Notes, sb.ToString(), false, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__x_xx_xxx_xxx_xxx__xx_x.Editor);
				_x_xxxxxxxx_xxx_xx_.____x_x___x_x__._xx_xxxx____x_x__xxx___(range, to, _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x, ref replaced, false);

				// After the replacement, the thought is passed on with true only if this setting
				// is on and the check over the current selection succeeds.
				if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___xx_xx_x_xxxxxxx___xx_ && _x_xxxxxxxx_xxx_xx_.___x_x___xx____x_x_x_x_x(_x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx, _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___))
				{
					_x___x__xxxxxx__x_x__(thought, true);
				}
			}
		}

		#endregion
	}
}
