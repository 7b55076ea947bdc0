/*
 * Handles this widget's input from the notes editor: key presses, link activation, zoom, selection
 * changes and context menus, and turns selected lines into a new thought. Key presses on link text
 * go either to a confirm-and-remove path or to an open path. Both paths parse the link text into a
 * link object held in a field, then dispatch on its kind to commands fetched by type. Selection
 * changes keep that same field in step with the link at the new selection start, and call hooks
 * when the selection moves between known sections.
 */
namespace WelreLio._xxxxxx_x_x_____x______
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using Ixlerio;
	using WelreLio.Data.Sqlite;
	using Xwt;
	using Xwt.Backends;
	using WelreLio;
	using WelreLio.Client;
	using WelreLio.Core.DataExchange.Converters;
	using WelreLio._x__xx_xxx___x_xxxxx__xx;
	using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
	using WelreLio._xxxxxx_x_x_____x______;
	using WelreLio.____xxxxx_x_x__x_x___;
	using WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___;
	using WelreLioCore.Data.Types._x_x_x__x___x_x__xxxxx.__xx_x__xxxxxx__xx_xx___x;
	using WelreLio.___xx__xxxxx_x_x__xx___;

	public partial class _xx__x_x__xxx___x_xxxxxx : VBox, Ixlerio._xxxxxx_xxxxx_xx_xx.IIxlerioNotesEditor {

		// Private handler methods
		private void __x__x_xxx_x______x_x__x(object sender, Ixlerio._xxxxxx_xxxxx_xx_xx._xxx____xx_xx_xx_xxx__x_ e)
		{
			// Converts the editor's key event into an Xwt KeyEventArgs through the platform
			// helper. When that returns null, nothing below runs and the event stays unhandled.
			global::Xwt.KeyEventArgs keyArgs = ___xxxx_x_x_xx__x_____x.Platform._x___xxxx_xxx__x__x(e);
			if (keyArgs != null) {
				// Return and NumPadEnter mark the event handled here, but the link switch below
				// still runs afterwards. With link text present, Enter therefore also reaches the
				// open path.
				if (_xx_x___x_x_x_xx______x != null) {
					if ((keyArgs.Key == global::Xwt.Key.Return)
					|| (keyArgs.Key == global::Xwt.Key.NumPadEnter)) {
						_xx_x___x_x_x_xx______x.__x__xxxx_xxx_x__xx___x_(__x_x__xxx__xxx___x_x, 1, false);
						e.____xxxxxx__xxxxx_____x = true;
					}
				}
				// Reads the link text once, so every key case below works on the same value.
				string linkText = _x_x___xxxxx____xx_x_;
				if (!string.IsNullOrEmpty(linkText)) {
					switch (keyArgs.Key) {
						case global::Xwt.Key.Space: {
							// Builds link arguments from the link text with -1 for both float
							// coordinates, then passes them to the same handler a link event would
							// use.
							Ixlerio._xxxxxx_xxxxx_xx_xx._xxx_xx_xx__xxx__xxx__ linkArgs = new Ixlerio._xxxxxx_xxxxx_xx_xx._xxx_xx_xx__xxx__xxx__(linkText, -1f, -1f, __x____x_____x_xx__x_x._x_____xx____xxxx_xx_._x_x_x___xx_x__x_xxxx_xx, false);
							__x_____xxx_xxxx_xx___(sender, linkArgs);
							e.____xxxxxx__xxxxx_____x = true;
							break;
						}
						case global::Xwt.Key.BackSpace:
						case global::Xwt.Key.Delete: {
							// Backspace and Delete both go to the confirmation dialog that may
							// remove the link target.
							____x___x__x___xxxxxx___(linkText);
							e.____xxxxxx__xxxxx_____x = true;
							break;
						}
						case global::Xwt.Key.Return:
						case global::Xwt.Key.NumPadEnter: {
							_x_x_x_xx___xxx_x_xx(linkText);
							e.____xxxxxx__xxxxx_____x = true;
							break;
						}
					}
				}
				// Only keys that no branch above handled are raised through KeyPressed. The
				// subscriber's Handled value is copied back onto the editor's event.
				if (!e.____xxxxxx__xxxxx_____x) {
					KeyPressed?.Invoke(this, keyArgs);
					e.____xxxxxx__xxxxx_____x = keyArgs.Handled;
				}
			}
		}

		/// <summary>
		/// Clears the other object's property, then parses the link text into the link field, where
		/// it stays after this method returns. Each known kind looks up its target by Guid and asks
		/// for confirmation. A missing id, or any choice other than the confirm label, ends the
		/// method without running a command.
		/// </summary>
		private void ____x___x__x___xxxxxx___(string linkText)
		{
			_xxx__x_____x_xx_xx_xx._x_x___xx__x_x___x__x_x_ = null;
			_xx_xx_xx_____xx__xxxxxx = new global::WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xxxxxx_x__x__xxx(linkText);
			switch (_xx_xx_xx_____xx__xxxxxx.___x_x_xx_xx__x_x_xxxxxx) {
				case global::WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xx____x_x_xx______xx.__x_x___xxx_xxxx__x___: {
					if (_xx_xx_xx_____xx__xxxxxx._xx_x__xx_xx__x_xxx__x_x != null) {
						// The repository is cast to its concrete type to look up the thought by
						// the link's Guid. The thought's Name is then shown in the message.
						WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x thought = ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_).____x__x_x__x_xx_xx____x((System.Guid)_xx_xx_xx_____xx__xxxxxx._xx_x__xx_xx__x_xxx__x_x);
						string title = _xxxx_x_x__xx_x___x____.GetText(___xx_xx___x_xx_xx_xx__x("ú¬\u00AD¿µ\u0086Æ«\u0093\u0091`xv[U\\NUU).<-N3\u0007\u0001\u0010æ", "\u000Cî^eTWìÐ\u0090s\u009B\u000EÞù±L"), 0, false);
						string message = _xxxx_x_x__xx_x___x____.GetText(___xx_xx___x_xx_xx_xx__x("})&\":;M.\u0014\u0014\u001AòèÕïÖÈÓßÓ\u00A0¢§ô¬\u008D\u009C\u0085\u009Cbi", "â,þ+ÊÕ-uº"), new string[] {
							thought.Name
						});
						string confirmLabel = _xxxx_x_x__xx_x___x____.GetText(___xx_xx___x_xx_xx_xx__x("¨\u0084\u008Cth`;Sh", ">ôhO\u0093ÎYý"), 0, false);
						// The dialog returns the label of the chosen button. The command runs only
						// when that label matches the confirm label, so closing the dialog or
						// choosing the second button does nothing.
						if (___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_.____x_xx_x_x_xx_x__x__x(title, message, new string[] {
							confirmLabel,
							_xxxx_x_x__xx_x___x____.GetText(___xx_xx___x_xx_xx_xx__x("¼sy`tL\u0007sVP&)?", "D9I8EË.âÄ(õ\u009Fzo\u0001"), 0, false)
						}) == confirmLabel) {
							___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_._xxx_xxxxx_x_xxxxxxxxx_x>()._xx_xx__x_x__xx___xxx_xx(new ____x__x_xx_x____xxx___x(_xxxxxx_____xx__xxx__.__x__xx___xxxxx___xxxxxx));
							return;
						}
					}
					break;
				}
				case global::WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xx____x_x_xx______xx.__x_xxxx____x_x_x___xx_: {
					if (_xx_xx_xx_____xx__xxxxxx.____xx_x________xx_x_xx_ != null) {
						// For this kind, the Guid is looked up as an event entry and its
						// CalendarEvent is used. Its NameForSearch fills the message.
						WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xx_x_x___x____x__x__x_ calendarEvent = ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_).__x__xx_x__x_________xx_((System.Guid)_xx_xx_xx_____xx__xxxxxx.____xx_x________xx_x_xx_).CalendarEvent;
						string title = _xxxx_x_x__xx_x___x____.GetText(___xx_xx___x_xx_xx_xx__x("\x430049\x6c0063\x610020\x650065\x64006e\x450049\x5f0076\x5f004e\x6e0061\x650065", "=-;öÎ>"), 0, false);
						string message = _xxxx_x_x__xx_x___x____.GetText(___xx_xx___x_xx_xx_xx__x("ôÞß©£´ô¥\u008D\u0083\u0093\u0089`OrvDFKWO\u0001=77\u0014I#\u0010\u000Fðëöý", "\x530065\x770020\x540020"), new string[] {
							calendarEvent.NameForSearch
						});
						string confirmLabel = _xxxx_x_x__xx_x___x____.GetText(___xx_xx___x_xx_xx_xx__x("ÞÖÞÅ×Ñè\u0082\u009F", "\x57004f\x720077"), 0, false);
						if (___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_.____x_xx_x_x_xx_x__x__x(title, message, new string[] {
							confirmLabel,
							_xxxx_x_x__xx_x___x____.GetText(___xx_xx___x_xx_xx_xx__x("\x530045\x760020\x530045\x740074\x690020\x7000", "üarû_\u0094\u001FØ"), 0, false)
						}) == confirmLabel) {
							// The link's id is written into the shared property before the command
							// is executed.
							_x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___._____x_x___x_____xx__xxx._xxxx__xx_x__x__x____._xxxxx__xx__xx___x__ = _xx_xx_xx_____xx__xxxxxx.____xx_x________xx_x_xx_;
							___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_._xx_x_xx_x_xxx_x__x>()._xx_xx__x_x__xx___xxx_xx(new ____x__x_xx_x____xxx___x(_xxxxxx_____xx__xxx__.__x__xx___xxxxx___xxxxxx));
							return;
						}
					}
					break;
				}
				default:
					// Any link kind other than the two handled above throws, with the kind
					// appended to the message.
					throw new System.Exception(___xx_xx___x_xx_xx_xx__x("", "") + _xx_xx_xx_____xx__xxxxxx.___x_x_xx_xx__x_x_xxxxxx);
			}
		}

		/// <summary>
		/// Opens the link without confirmation. It parses the text into the link field, like the
		/// removal method, and runs a different command for each kind. Unknown kinds throw.
		/// </summary>
		private void _x_x_x_xx___xxx_x_xx(string linkText)
		{
			_xxx__x_____x_xx_xx_xx._x_x___xx__x_x___x__x_x_ = null;
			_xx_xx_xx_____xx__xxxxxx = new global::WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xxxxxx_x__x__xxx(linkText);
			switch (_xx_xx_xx_____xx__xxxxxx.___x_x_xx_xx__x_x_xxxxxx) {
				case global::WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xx____x_x_xx______xx.__x_x___xxx_xxxx__x___: {
					___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_._______x_xxx_xxx_x>()._xx_xx__x_x__xx___xxx_xx(new ____x__x_xx_x____xxx___x(_xxxxxx_____xx__xxx__.__x__xx___xxxxx___xxxxxx));
					return;
				}
				case global::WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xx____x_x_xx______xx.__x_xxxx____x_x_x___xx_: {
					// As in the removal path, the id is stored in the shared property before the
					// command executes.
					_x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___._____x_x___x_____xx__xxx._xxxx__xx_x__x__x____._xxxxx__xx__xx___x__ = _xx_xx_xx_____xx__xxxxxx.____xx_x________xx_x_xx_;
					___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_._x_x__xxx_xx__xxx__xx>()._xx_xx__x_x__xx___xxx_xx(new ____x__x_xx_x____xxx___x(_xxxxxx_____xx__xxx__.__x__xx___xxxxx___xxxxxx));
					return;
				}
				default:
					throw new System.Exception(___xx_xx___x_xx_xx_xx__x("äÖÚ¾½±¸\u0096\u008C\u0094×°iyqhw@sXS(-=>[H", "o\\>§t *rºu") + _xx_xx_xx_____xx__xxxxxx.___x_x_xx_xx__x_x_xxxxxx);
			}
		}

		private void __xxx_xxx__x_xx____xx__(object sender, Ixlerio._xxxxxx_xxxxx_xx_xx._xx_x__x___x_x_x_xxx_x__ zoomArgs)
		{
			// Zoom factors multiply, so repeated events compound: starting at 1.0, two factors of
			// 1.1 give 1.21.
			__x_____x_x_xxxx_xxx__xx *= zoomArgs.__x_x__xx___xxxxx__x__;
		}

		/// <summary>
		/// The section of the old and the new selection start are each resolved to a Guid and
		/// compared with the known section ids. Each comparison looks at a transition, not at the
		/// current section alone, so a hook fires only once when its section is left.
		/// </summary>
		private void ___xxx__xx_x___xxx_x_xxx(object sender, Ixlerio._xxxxxx_xxxxx_xx_xx.__x_xx_xx________x____x selectionArgs)
		{
			System.Guid oldSectionId = __x__xx__x__xxx____xx._xxxxxx____xx_xxxxx_x__x(selectionArgs._x__x_x_x_xx_xxx__xx_xxx.__xxx__x__xx_x___x___x_);
			System.Guid newSectionId = __x__xx__x__xxx____xx._xxxxxx____xx_xxxxx_x__x(selectionArgs.__xx__xx_xxx_______xx_x_.__xxx__x__xx_x___x___x_);
			if (oldSectionId == _xxxxx___x___xxxx__xxx_ && newSectionId != _xxxxx___x___xxxx__xxx_) {
				_xxxxxx__x____x_xx______();
			}
			if (oldSectionId == _xx____xxx___x_x_x___xx && newSectionId != _xx____xxx___x_x_x___xx) {
				__x____xxxxxxxx____x_x();
			}
			// Entering this section from any of the three listed sections calls the shared method
			// with true.
			if ((oldSectionId == ____xx__x_x__xx____xx__ || oldSectionId == _xxx_x_xx_x__xx_x_xx || oldSectionId == _xx____xxx___x_x_x___xx) && newSectionId == _xxxxx___x___xxxx__xxx_) {
				_xxxx_xxxx_xx_x_xx_xx_.__x__xx___xxx__x__x_x_xx(_x___x_xx__x_xxx_xxx____, _____xx___xx_x_x___xxx_x, true);
			}
			else if (oldSectionId == _xx____xxx___x_x_x___xx && (newSectionId == ____xx__x_x__xx____xx__ || newSectionId == _xxx_x_xx_x__xx_x_xx) || oldSectionId == _xxxxx___x___xxxx__xxx_ && (newSectionId == _xxx_x_xx_x__xx_x_xx || newSectionId == ____xx__x_x__xx____xx__)) {
				_xxxx_xxxx_xx_x_xx_xx_.__x__xx___xxx__x__x_x_xx(_x___x_xx__x_xxx_xxx____, _____xx___xx_x_x___xxx_x, false);
			}
			_xx_x______xxx__x_x_ = null;
			bool linkFound = false;
			// The out value is used only when the lookup succeeded, and only if it carries the
			// link prefix. Other link formats leave the link field null.
			if (__x__xx__x__xxx____xx._xxx_x_xx____x__x_xxx_(selectionArgs.__xx__xx_xxx_______xx_x_, out string link) && link.StartsWith(WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xxxxxx_x__x__xxx._x_xxx__x__x_______xx___)) {
				_xxx__x_____x_xx_xx_xx._x_x___xx__x_x___x__x_x_ = null;
				// The new selection start is recorded on the link object, together with the parsed
				// text.
				_xx_xx_xx_____xx__xxxxxx = new global::WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xxxxxx_x__x__xxx(link) {
					______xxx_x_____xxx_xxx_ = selectionArgs.__xx__xx_xxx_______xx_x_.__xxx__x__xx_x___x___x_
				};
				linkFound = true;
			}
			// Clearing the field on a miss means the link field reflects only the latest
			// selection, never an earlier one.
			if (linkFound == false) {
				_xx_xx_xx_____xx__xxxxxx = null;
			}
		}

		private void _x_xx___x___x_x___xx___(object sender, Ixlerio._xxxxxx_xxxxx_xx_xx._x_xxxx_xx___xxxx__xxx_ linkArgs)
		{
			// Acts only when this value equals 2. Any other value leaves the arguments untouched
			// and reports nothing.
			if (linkArgs.__x___x____xx__x_x_x_xx == 2) {
				string localPrefix = __x____x_____x_xx__x_x._x__xxx____x_xx____xx_x + ___xx_xx___x_xx_xx_xx__x("Ç", "");
				string remotePrefix = WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_._x_xxx___x____x_xxx_x_x_._xxxxxx_xxxx____x__x_xxx + ___xx_xx___x_xx_xx_xx__x("û", "tU~\u008C'\u0085");
				if (linkArgs.__x_xxxxx_xxx____xxxxxx_.StartsWith(localPrefix) || linkArgs.__x_xxxxx_xxx____xxxxxx_.StartsWith(remotePrefix)) {
					// If the link matches both prefixes, the local prefix's length is used,
					// because it is tested first.
					int prefixLength = linkArgs.__x_xxxxx_xxx____xxxxxx_.StartsWith(localPrefix) ? localPrefix.Length : remotePrefix.Length;
					string idText = linkArgs.__x_xxxxx_xxx____xxxxxx_.Substring(prefixLength);
					// The id runs from the end of the prefix up to the separator. A link with no
					// separator is reported rather than parsed.
					int separatorIndex = idText.IndexOf(___xx_xx___x_xx_xx_xx__x("\u0081", "ïü&\u009Ca"));
					if (separatorIndex != -1) {
						idText = idText.Remove(separatorIndex);
						System.Guid thoughtId;
						// A valid Guid marks the arguments and navigates to that id. A failed
						// parse falls through to the report below, which carries its own number.
						if (System.Guid.TryParse(idText, out thoughtId)) {
							linkArgs._x_xx_____x_xxx____x_x_x = true;
							_xxx__x_____x_xx_xx_xx._x__x_x_xxx_x_x_xx___xx_(thoughtId);
							return;
						}
						_x___xx_____xx___x_x_x_x._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xx_xx___x_xx_xx_xx__x("", "OL÷Å]«Ýö") + linkArgs.__x_xxxxx_xxx____xxxxxx_, System.Array.Empty<object>()), 761);
						return;
					}
					_x___xx_____xx___x_x_x_x._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xx_xx___x_xx_xx_xx__x("", "¼\"Ç&õ") + linkArgs.__x_xxxxx_xxx____xxxxxx_, System.Array.Empty<object>()), 764);
					return;
				}
				// Links that start with neither prefix are reported with the full link text.
				_x___xx_____xx___x_x_x_x._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xx_xx___x_xx_xx_xx__x("IMOIHZ%91?B\0\u001D\u0016\u0019à¬ÿõÂÉÛßÒªñò", "\u0008\u0010Î5e÷×") + linkArgs.__x_xxxxx_xxx____xxxxxx_, System.Array.Empty<object>()), 767);
			}
		}

		private void ___xx___x_____x_x____xxx(object sender, System.EventArgs e)
		{
			// Does nothing while the field is null.
			_x_x__x__x__x_xxxx_xx___?.__x_xxx_xx__xxx_xx_xx_xx();
		}

		/// <summary>
		/// Shifts the point by the parent's bounds and subtracts a fixed offset from y, then shows
		/// the menu chosen by menuKind. Only two kinds pass extraItems on. A kind not listed shows
		/// no menu.
		/// </summary>
		private void _x_xxx_xxx_xx_x_xx_xx(_xx__x_x__xxx___x_xxxxxx.__xxx____x_xx___x_ menuKind, double x, double y, System.Collections.Generic.List<MenuItem> extraItems = null)
		{
			var parentBounds = ___x__xx____x____x__xx_.ParentBounds;
			x += parentBounds.X;
			y += parentBounds.Y;
			y -= _x_xxxxxxx_xxxxxx__x_._x_xxxxxxxx_xxx_____xx;
			switch (menuKind) {
				case _xx__x_x__xxx___x_xxxxxx.__xxx____x_xx___x_._xxxx___x_xxxx_x_xx___x:
				___xxxxx_xx___x_x____x_x.__x_____xx_x__x_xxxx__x_(___x__xx____x____x__xx_.Parent, x, y, extraItems);break;
				case _xx__x_x__xxx___x_xxxxxx.__xxx____x_xx___x_.__xx__xxxx_____x_xx____x:
				___xxxxx_xx___x_x____x_x._xxxxxxx_x_______xx__xx(___x__xx____x____x__xx_.Parent, x, y);break;
				case _xx__x_x__xxx___x_xxxxxx.__xxx____x_xx___x_._x_x_x__xxx_x______xx___:
				___xxxxx_xx___x_x____x_x._xx_x_x_xxxx___xx_x_____(___x__xx____x____x__xx_.Parent, x, y, extraItems);break;
				case _xx__x_x__xxx___x_xxxxxx.__xxx____x_xx___x_._x_x_x__x_xxx_x___x__x__:
				___xxxxx_xx___x_x____x_x.__xxxx_xxxxx_xx_____xxx(___x__xx____x____x__xx_.Parent, x, y);break;
				case _xx__x_x__xxx___x_xxxxxx.__xxx____x_xx___x_._____x__xx__xx_x_x____:
				___xxxxx_xx___x_x____x_x.___x__x_xxxxxxxx_x_xx__x(___x__xx____x____x__xx_.Parent, x, y);break;
				case _xx__x_x__xxx___x_xxxxxx.__xxx____x_xx___x_._x___x__x_______x_x__x:
				___xxxxx_xx___x_x____x_x.__x___xx___x__xxxx____(___x__xx____x____x__xx_.Parent, x, y);break;
			}
		}

		/// <summary>
		/// Returns false straight away when the flag is set. Otherwise it takes whole lines, from
		/// column 0 of the start line to the end of the end line's text, so a selection that starts
		/// mid-line still counts that line's text before the caret.
		/// </summary>
		internal bool _x_xxxxx_x______x___xx__()
		{
			if (__x__xx__x__xxx____xx.___xx__xxx_x______x_xx_x) {
				return false;
			}
			global::System.Int32 startLine = __x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx;
			global::System.Int32 endLine = __x____x_____x_xx__x_x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x._x_____x_xxxxxxxxx____xx;
			global::Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ start = new global::Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___(startLine, 0);
			global::Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ end = new global::Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___(endLine, __x__xx__x__xxx____xx._x__xx_x_xx_x_____xxx_x(endLine).Length);
			global::System.String selectedText = __x__xx__x__xxx____xx._xx___x_______x____x__(start, end, true);
			// Splitting on '\n' leaves any '\r' on the line, but IsNullOrWhiteSpace still treats a
			// line of just "\r" as blank. The method returns true at the first line with visible
			// text.
			foreach (var line in selectedText.Split('\n', System.StringSplitOptions.None)) {
				if (string.IsNullOrWhiteSpace(line) == false) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The first non-blank line becomes the title. The body starts at the next non-blank line
		/// and keeps any blank lines after it. For the lines "", "Plan", "", "a", "", "b", the
		/// title is "Plan" and the body gets "a", "", "b", each followed by the separator.
		/// </summary>
		internal void _x__x_xxxx_xx__xxxxx_x_(Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ start, Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ end, System.String text)
		{
			global::System.String[] lines = text.Split('\n', System.StringSplitOptions.None);
			global::System.String title = null;
			global::System.Text.StringBuilder body = new global::System.Text.StringBuilder();
			for (global::System.Int32 index = 0; index < lines.Length; index++) {
				if (string.IsNullOrWhiteSpace(lines[index]) == false) {
					title = lines[index];
					Boolean bodyStarted = false;
					index++;
					for (; index < lines.Length; index++) {
						if (bodyStarted == false && string.IsNullOrWhiteSpace(lines[index]) == false) {
							bodyStarted = true;
						}
						if (bodyStarted) {
							body.Append(lines[index] + ___xx_xx___x_xx_xx_xx__x(")", "\u008DéHc]\u009ESä"));
						}
					}
					break;
				}
			}
			// Text with no non-blank line creates nothing.
			if (title == null) {
				return;
			}
			global::System.String thoughtName = Ixlerio._____xx_xxxx__xxxx_xxx.___xx__x_x___xx_x_xx(title, false, false);
			// Creates a thought of kind Thought with Normal access under the stored parent id,
			// using the name derived from the title.
			WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.____xx_xx_xx_x_xxxxx_x__ result = ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_).__x__xx___xxx_x_xxx_x___(_xx_xx____x_xx__x____x, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx___x_xxx_xxxx_x__xx.Thought, thoughtName, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x_xxxx_x_xx_xx__x____.Normal, null, false, false, false);
			bool modified = false;
			// Only a successful result goes on. Its first thought then receives the body as its
			// text note.
			if (((WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.____xx_xx_xx_x_xxxxx_x__>)result).___xxx___xxx__xx______x()) {
				WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ thought = result.Thoughts[0];
				((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_)._x__x_xxxx__x_x_x______x(((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)thought).Id, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.Text, body.ToString(), false, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxxx____x_x_x___xx_.Text);
				// Replaces the start-to-end range in the editor. The modified flag is passed by
				// ref, but this method does not read it afterwards.
				__x____x_____x_xx__x_x.__xx___x_xxx__x_____._x_x__xx__xx_x_xxxx_xxx(start, end, __x____x_____x_xx__x_x._x_____xx____xxxx_xx_, ref modified, false);
				// Goes on to the last call only when the setting is on and the check on the
				// current selection start and end passes.
				if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x___xxx_x____x____x_ && __x____x_____x_xx__x_x.___xx_x____x_xxx_____xx_(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_, __x____x_____x_xx__x_x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x)) {
					___x_x___xxx________x_xx(thought, true);
				}
			}
		}
	}
}
