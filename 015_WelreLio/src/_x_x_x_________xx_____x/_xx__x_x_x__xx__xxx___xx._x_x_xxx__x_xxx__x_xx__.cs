/*
 * A VBox implementing a notes-editor interface handles what happens when links or items in a
 * thought's note are clicked or right-clicked. It also builds the HTML and cached layout height
 * used to show a note, and assembles the note text that goes into it. Link clicks first check for
 * URLs starting with the job prefix, which become a job object whose kind selects a list menu, an
 * assist window or a calendar editor; other links go to link-kind parsing or open as URLs.
 * Right-clicks go through the same job prefix check and then choose a menu from the job kind or
 * from whether the click falls inside the selection. An assistant reply is written back into a
 * note only if the note's modification time still matches the one stored in the job.
 */
using System;
using System.Collections.Generic;
using Xwt;
namespace WelreLio._x_x_x_________xx_____x {
	
	public partial class _xx__x_x_x__xx__xxx___xx : VBox, Ixlerio._xx__xx___x___xx__x_xx_x.IIxlerioNotesEditor {
		
		public Ixlerio._xx__xx___x___xx__x_xx_x._xx_xxxxx___x_xx_xxxx_x _xx_____xx__x__xx_xxx_x { get; private set; }
		
		public WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx._xxx_____xxx___xxxxx_x _____xx_xxxxxxxx__xxxxx_ { get; set; }
		
		/// <summary>
		/// Link-click handler. The branches are tried in order and the first match wins, so a
		/// job-prefixed URL never reaches the link-kind parsing below. Every branch that returns
		/// normally ends by setting the event's flag to true; only the default case of the job
		/// switch throws before that.
		/// </summary>
		private void _xx_xx_xxxxxx_xx___x__(Object sender, Ixlerio._xx__xx___x___xx__x_xx_x._xx___xx___xx_xxxx___xx_ e) {
			if (e._x_xxxxxxxx__xxxx__xx_xx.StartsWith(WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx._xxx_____xxx___xxxxx_x._x____xx___x_____xx_x__)) {
				// The static member is reset to null before a new job object, built from the
				// clicked URL and the event's position, replaces the current one.
				_xx_xx______x______x_x_x._x_x__xx_x_xx_xxx_x__x_ = null;
				this._____xx_xxxxxxxx__xxxxx_ = new WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx._xxx_____xxx___xxxxx_x(e._x_xxxxxxxx__xxxx__xx_xx) {
					_x_x_xx__x____xxxxx__x__ = e.___x_xxx____xxxxxxxx__x_
				};
				// The kind comes from the job built just above: List opens a menu at the event's
				// coordinates with no extra items; Assist picks a variant; CalendarEvent passes
				// the loaded event to an editor; any other kind throws.
				switch (this._____xx_xxxxxxxx__xxxxx_.___xxxxx_x__x_____x) {
					case WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx.___xx_xx_x_x____xx_x_xxx.List:
						this.__xxxx__xx_x____x_______(_xx__x_x_x__xx__xxx___xx.____x__xx____x__xx_x____._xxx___x__x_x_xx____x_x_, e._xxx_x_xxxx__xxxxx__x_xx, e.__x__xxxxxx_xx___xx_xxx, null);
						break;
					case WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx.___xx_xx_x_x____xx_x_xxx.Assist:
						// Basic assist starts from a setting. When the setting is off, the note
						// for the job's id is loaded, and basic assist is still forced if the
						// count check returns zero and IsAssistSupported rejects the note.
						Boolean useBasicAssist = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x_x___xx_xxx_x_x_xx;
						if (!useBasicAssist) {
							WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____ noteData = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_).____x_xxx____x__xxxx__x(this._____xx_xxxxxxxx__xxxxx_.____x___xx__x_x_x_xxxx__.Value);
							WelreLio._xx__xx__x_x_x___x__xxx_._x_x_xxx__x_xxx__x_xx__ note = _x_xx_x__xxx__xx__x__x_.____x___xxx____x__xxx___(noteData);
							if (_xx_xx______x______x_x_x._x_x_x_xx_xxxx__x___x(note, _xx_xx______x______x_x_x.____x_xxxx_xxx___xx_xx_) == 0 && !this.IsAssistSupported(note)) {
								useBasicAssist = true;
							}
						}
						if (useBasicAssist) {
							// Both branches make the same call with an argument built from the
							// same value; they differ only in the type parameter passed to the
							// generic lookup.
							__xxx___x_x_xxxxxxx_x_x_._xx_x__x_x__x_____xxx_xx<WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_.___xx_xx___x________xx>().__xxx____xxxx_xx_xxxx(new ___x_x_x__x____x__xxxx__(_xx______xxx_x_x_xx__x__._x_x_x___x__x_xxx___xx_x));
						}
						else {
							__xxx___x_x_xxxxxxx_x_x_._xx_x__x_x__x_____xxx_xx<WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_.____xxxx__x_xx____xxx_x>().__xxx____xxxx_xx_xxxx(new ___x_x_x__x____x__xxxx__(_xx______xxx_x_x_xx__x__._x_x_x___x__x_xxx___xx_x));
						}
						break;
					case WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx.___xx_xx_x_x____xx_x_xxx.CalendarEvent:
						WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___ calendarEvent = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._xx__xx_xx_xxxxx__xxxxxx(this._____xx_xxxxxxxx__xxxxx_.__x_xx________x_xx__x.Value).CalendarEvent;
						_x____xxx_x____xx___xxx calendarEditor = __x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x;
						// When no calendar editor is available, the click does nothing more than
						// set the flag at the end.
						if (calendarEditor != null) {
							calendarEditor.____x_xx_x_xx___xx__x_x_(calendarEvent);
						}
						break;
					default:
						// The exception message has the unrecognised kind appended, so it can be
						// told apart in logs.
						throw new Exception((_xx_xx___xx__xxxx_x_x__("äÖÚ¾½±¸\u0096\u008C\u0094×°iyqhw@sXS(-=>[H", "c\u0095Ph\u001E¢-") + this._____xx_xxxxxxxx__xxxxx_.___xxxxx_x__x_____x));
				}
			}
			else if (e._x_xxxxxxxx__xxxx__xx_xx.StartsWith(_xx_xx___xx__xxxx_x_x__("ç", "\u008D\u001BQÊÓsê+\u001C"))) {
				// Only the text after the single leading character is passed on; the marker itself
				// is dropped.
				this._xxxx__xxx__xxxx_xx___xx._xx___xx_x_x___x_x___x_x(e._x_xxxxxxxx__xxxx__xx_xx.Substring(1));
			}
			else if (e._______x_______x_x_____x) {
				Guid brainId = default(Guid);
				Guid thoughtId = default(Guid);
				// The parser fills brainId and thoughtId through ref and returns the link kind;
				// both ids start as default so they are defined whatever kind comes back.
				WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x_xx_x_x__xx_x__x_ linkKind = WelreLio._xx__xx__x_x_x___x__xxx_._x_xx__xxx__x__x___x__.___x___x_xx_xxx_xx__xx_x(e._x_xxxxxxxx__xxxx__xx_xx, ref brainId, ref thoughtId);
				if (linkKind == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x_xx_x_x__xx_x__x_.BelleRen) {
					((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._xx_xx__xx___xxxxxx_xx_x.___x__x___x__x_xxxxxx_(new List<Guid>() { thoughtId }, true);
				}
				else if (linkKind == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x_xx_x_x__xx_x__x_.BrainBelleRen) {
					// A BrainBelleRen link only acts when its brain id equals the current one. If
					// it names another brain, this branch does nothing at all and opens no URL,
					// unlike the final else branch below.
					if (brainId == ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_).______xx_x_x_x_xxxx__x) {
						((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._xx_xx__xx___xxxxxx_xx_x.___x__x___x__x_xxxxxx_(new List<Guid>() { thoughtId }, true);
					}
				}
				else {
					___x_xx___xxxxxxx__x_x_.OpenUrl(e._x_xxxxxxxx__xxxx__xx_xx, true);
				}
			}
			else if (WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x._x_xx_xx__x_x_x_xxx_xx(e._x_xxxxxxxx__xxxx__xx_xx)
						&& __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xxx__x_xxxx___x_x
						&& _xx_xx______x______x_x_x != null
						&& !WelreLio._xx__xx__x_x_x___x__xxx_._x__xxx_____x_xx_xx__x._xxxxxx__xx__xx_x_x_xxx(e._x_xxxxxxxx__xxxx__xx_xx)) {
				_xx_xx______x______x_x_x._xxxxxxx_____x____x_xx_(e._x_xxxxxxxx__xxxx__xx_xx);
			}
			else {
				// Fallback path. The URL is always opened, and a thought link into the current
				// brain first also records the target thought with the event's coordinates.
				Guid brainId = default(Guid);
				Guid thoughtId = default(Guid);
				WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x_xx_x_x__xx_x__x_ linkKind = WelreLio._xx__xx__x_x_x___x__xxx_._x_xx__xxx__x__x___x__.___x___x_xx_xxx_xx__xx_x(e._x_xxxxxxxx__xxxx__xx_xx, ref brainId, ref thoughtId);
				Guid? targetThoughtId = null;
				if (linkKind == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x_xx_x_x__xx_x__x_.BelleRen) {
					targetThoughtId = thoughtId;
				}
				else if (linkKind == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x_xx_x_x__xx_x__x_.BrainBelleRen
							&& brainId == ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_).______xx_x_x_x_xxxx__x) {
					targetThoughtId = thoughtId;
				}
				// Only BelleRen links and BrainBelleRen links into the current brain set a target;
				// for any other link only the URL is opened.
				if (targetThoughtId.HasValue) {
					this.__x__xx_xx__x_x_xx_xxx = new _xx__x_x_x__xx__xxx___xx.__x_xxx___xx____x_x__xx(targetThoughtId.Value, e._xxx_x_xxxx__xxxxx__x_xx, e.__x__xxxxxx_xx___xx_xxx);
				}
				___x_xx___xxxxxxx__x_x_.OpenUrl(e._x_xxxxxxxx__xxxx__xx_xx, true);
			}
			e._x_xx_x_xxx_xx___xx__xxx = true;
		}
		
		/// <summary>
		/// Returns true only when all of these hold: the platform is macOS, the setting is on, and
		/// the note's kind is Link, Thought or Type. Any other kind returns false.
		/// </summary>
		private Boolean IsAssistSupported(WelreLio._xx__xx__x_x_x___x__xxx_._x_x_xxx__x_xxx__x_xx__ note) {
			if (!WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS
						|| !__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxx__xxxx____x__xx_x) {
				return false;
			}
			if (note._xxx_x_xxx___xx__xxx_xx_ != WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.Link
						&& note._xxx_x_xxx___xx__xxx_xx_ != WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.Thought
						&& note._xxx_x_xxx___xx__xxx_xx_ != WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.Type) {
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Produces the HTML for a thought's note at a given width and reports its layout height.
		/// Heights are cached per (thoughtId, width) pair with a timestamp. For example, the first
		/// call for width 300 finds no entry, so it lays the text out, stores (UtcNow, height) and
		/// sets changed to true. A later call with the same width and an unmodified note reuses the
		/// stored height and sets changed to false.
		/// </summary>
		public String __x_x_xx_xxxx__xx___xxx_(Guid thoughtId, Int32 width, out Int32 height, out Boolean changed) {
			String html = __x_xxx_xx_x_xxxxxxxx_.__x_xx____xx_xx_____x__x.___x_x__x____x_x_xx___xx(String.Concat(new String[] {
						_xx_xx___xx__xxxx_x_x__("", ""),
						width.ToString(),
						_xx_xx___xx__xxxx_x_x__("Þ", "\u0087\u0099îã.l"),
						thoughtId.ToString(),
						_xx_xx___xx__xxxx_x_x__("", "")}));
			Int32 layoutWidth = width;
			System.DateTime modified;
			String noteText = this._____x_x_xxxx_xx__xxxxx(thoughtId, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Internal, out modified);
			Tuple<Guid, Int32> key = new Tuple<Guid, Int32>(thoughtId, width);
			Tuple<System.DateTime, Int32> cached;
			// The entry is recomputed when it is missing or when its stamp is earlier than the
			// note's modified time, so an edit after the last layout forces a new height.
			if (!_x_xx___x_x_x_x_xxxx_xx.TryGetValue(key, out cached) || cached.Item1 < modified) {
				_xx____x__x___xxxxx_xxx_(noteText, _x_xx_x__xxx__xx__x__x_.__xxxx__x_xxxxxx_x__xx(thoughtId), html, width, layoutWidth, 10, 216, out height, 1.2f, _x__xx__x___xxx_xx_xx_());
				cached = new Tuple<System.DateTime, Int32>(System.DateTime.UtcNow, height);
				_x_xx___x_x_x_x_xxxx_xx[key] = cached;
				changed = true;
			}
			else {
				changed = false;
			}
			// On the recompute path this reads back the height just stored, so both paths return
			// the cached value.
			height = cached.Item2;
			return html;
		}
		
		/// <summary>
		/// The cache is static and so shared by every instance; clearing it makes the next call for
		/// each thought and width lay the note out again.
		/// </summary>
		public static void _xx__x___x__x___xx_x__() {
			_x_xx___x_x_x_x_xxxx_xx.Clear();
		}
		
		/// <summary>
		/// Builds the note text for display: prefix, header, details and body, in that order. Each
		/// of the first three is empty unless its condition holds.
		/// </summary>
		public String _____x_x_xxxx_xx__xxxxx(Guid thoughtId, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____ noteType, out System.DateTime modified) {
			String text = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_).__x_xx__x___xxxx_xx_x_xx(thoughtId, noteType, out String unused, out modified, false);
			Int32 lineCount = 0;
			// Stops one character before the end, so a newline in the final position is never
			// counted. When the 101st newline is reached, everything after it is removed. A
			// 150-line note therefore keeps its first 101 lines, including the trailing newline.
			for (Int32 i = 0; (i < (text.Length - 1)); i = (i + 1)) {
				if ((text[i] == '\n')) {
					lineCount = (lineCount + 1);
					if ((lineCount > 100)) {
						text = text.Remove((i + 1));
						break;
					}
				}
			}
			String prefix = "";
			if (this.__xxx_x_xx_x_x_____x_x) {
				prefix = (___xxx_________x_x______._xxxx__xxxx____x_____xx(thoughtId, noteType) + _xx_xx___xx__xxxx_x_x__("0", "&¿àsbj"));
			}
			String header = "";
			// The header needs the flag to be on and a non-empty value from the data source;
			// otherwise it stays empty.
			if ((this._xx_xx_xxx_x_x__x_xxx_x_
						&& !string.IsNullOrEmpty(((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._x__x_xx______xx__xxx__x(thoughtId, noteType)))) {
				header = (___xxx_________x_x______._x___xx___xx_xxx___x__x(thoughtId, noteType)
							+ _xx_xx___xx__xxxx_x_x__("F", "qF¡ò\u0015\u0094±Ö¾\u009AqüKd¹"));
			}
			String details = ___xxx_________x_x______.___x_x_xx____xxxxx____xx(thoughtId, noteType);
			// The separator is appended only to non-empty details, so an empty details part adds
			// nothing.
			if ((details.Length > 0)) {
				details = (details + _xx_xx___xx__xxxx_x_x__("\u000F", "îÏûJØÇ\u000EUDô´55\u009FlÕç"));
			}
			// Normalises the ending. Text with the first suffix loses its last character;
			// otherwise the terminator is appended unless the text already ends with it.
			if (text.EndsWith(_xx_xx___xx__xxxx_x_x__("®¡", "8>`Í´õ+)À\u0019lj"))) {
				text = text.Remove((text.Length - 1));
			}
			else if (!text.EndsWith(_xx_xx___xx__xxxx_x_x__("t", "\tÊ3w"))) {
				text = (text + _xx_xx___xx__xxxx_x_x__("ð", "\u001EQ\u0017t"));
			}
			return (((prefix + header)
						+ details)
						+ text);
		}
		
		/// <summary>
		/// Right-click handler. It records the click position, clears any current job and looks for
		/// a link at that position. A link whose URL has the job prefix becomes a new job carrying
		/// the position.
		/// </summary>
		public void _x_xx_x_____x_xx_x_xxxx_(Single x, Single y, Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx position) {
			this._xxxx__x___xx___xx_xx__ = position;
			this._xx_____xx__x__xx_xxx_x = this._xxxx__xxx__xxxx_xx___xx.__x____xxx__x_x_x____(position);
			this._____xx_xxxxxxxx__xxxxx_ = null;
			String linkText;
			String url;
			Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx linkStart;
			Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx linkEnd;
			Boolean isLink;
			this._xxxx__xxx__xxxx_xx___xx._x___xxx_x_x_x_x_xxx_x_x(position, out linkText, out url, out linkStart, out linkEnd, out isLink);
			if (((url != null)
						&& url.StartsWith(WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx._xxx_____xxx___xxxxx_x._x____xx___x_____xx_x__))) {
				_xx_xx______x______x_x_x._x_x__xx_x_xx_xxx_x__x_ = null;
				this._____xx_xxxxxxxx__xxxxx_ = new WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx._xxx_____xxx___xxxxx_x(url) {
					_x_x_xx__x____xxxxx__x__ = position
				};
			}
			// When this check with the click position as both ends returns false, the menu depends
			// on the selection. Otherwise a pending job chooses the action, and with no job a
			// default menu is shown.
			if ((this.__xxxx_x__xx_xx_x_____x_._x___x__xx_____xxxx__xx_(this._xxxx__x___xx___xx_xx__, this._xxxx__x___xx___xx_xx__, false, false) == false)) {
				Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx selectionStart;
				// The selection start is taken from the first anchor's result and the end from the
				// second's; the other out value of each call is discarded.
				this.__xxxx_x__xx_xx_x_____x_.___x_xx_xx___x___xxxxx__(this._xxxx___xx_xxxxxx___xx, false, out selectionStart, out _);
				Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx selectionEnd;
				this.__xxxx_x__xx_xx_x_____x_.___x_xx_xx___x___xxxxx__(this.____xxx_xx____xxxx__xxx_, false, out _, out selectionEnd);
				List<Xwt.MenuItem> menuItems = __xxx___x_x_xxxxxxx_x_x_._xxxxx__xxx___xx__x__x_x(position, this._xxxx__xxx__xxxx_xx___xx);
				// A click between the selection's start and end, both included, gets the selection
				// menu; any other position gets the general menu. Both receive the generated menu
				// items.
				if (((this._xxxx__x___xx___xx_xx__ >= selectionStart) 
							&& (this._xxxx__x___xx___xx_xx__ <= selectionEnd))) {
					this.__xxxx__xx_x____x_______(_xx__x_x_x__xx__xxx___xx.____x__xx____x__xx_x____.___xxxxx__xx_x__xxxx__xx, x, y, menuItems);
				}
				else {
					this.__xxxx__xx_x____x_______(_xx__x_x_x__xx__xxx___xx.____x__xx____x__xx_x____.__x__x_xxx_xx__xx_xx_x_, x, y, menuItems);
				}
			}
			else if (this._____xx_xxxxxxxx__xxxxx_ != null) {
				// Assist jobs make a call with null and false instead of showing a menu.
				// CalendarEvent jobs first pass their id to the shared editor, then show their
				// menu. List jobs show the list menu. Any other kind does nothing.
				if ((this._____xx_xxxxxxxx__xxxxx_.___xxxxx_x__x_____x == WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx.___xx_xx_x_x____xx_x_xxx.Assist)) {
					__xxx___x_x_xxxxxxx_x_x_.___x____________x__xx(null, false);
				}
				else if ((this._____xx_xxxxxxxx__xxxxx_.___xxxxx_x__x_____x == WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx.___xx_xx_x_x____xx_x_xxx.CalendarEvent)) {
					__x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x._xxxx_x________x______x.__x_xxxx_x__x_xxxx__xx_._x__xx__xxx_x_x_x___xxx_ = this._____xx_xxxxxxxx__xxxxx_.__x_xx________x_xx__x;
					this.__xxxx__xx_x____x_______(_xx__x_x_x__xx__xxx___xx.____x__xx____x__xx_x____.___x_xx_xx__xxx__xxx__xx, x, y, null);
				}
				else if ((this._____xx_xxxxxxxx__xxxxx_.___xxxxx_x__x_____x == WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx.___xx_xx_x_x____xx_x_xxx.List)) {
					this.__xxxx__xx_x____x_______(_xx__x_x_x__xx__xxx___xx.____x__xx____x__xx_x____._xxx___x__x_x_xx____x_x_, x, y, null);
				}
			}
			else {
				this.__xxxx__xx_x____x_______(_xx__x_x_x__xx__xxx___xx.____x__xx____x__xx_x____.____x__xx_xx_x____x__x_x, x, y, null);
			}
		}
		
		public void __xxx_x__x_xxxx_xxxxx_xx(Single x, Single y, Ixlerio._xx__xx___x___xx__x_xx_x.____xxxxx___x_xx__x_xxx item) {
			// Only items of this interface type are stored and given a menu; any other item is
			// ignored.
			if ((item is Ixlerio._xx__xx___x___xx__x_xx_x.__x_______xx_xxxx_____)) {
				this._x___xx__xx_xxxx_xx__xxx = item;
				this.__xxxx__xx_x____x_______(_xx__x_x_x__xx__xxx___xx.____x__xx____x__xx_x____._xxxxxx_x__x_x_x____xx_, x, y, null);
			}
		}
		
		public void _x_x_xx_x___xxx_x___x___(Single x, Single y, Ixlerio._xx__xx___x___xx__x_xx_x.____xxxxx___x_xx__x_xxx item) {
			// Flips the boolean flag on each call.
			this.____x_x__xxx_x____xx_xx._xxx__x____xxx_x_xxxx___ = (this.____x_x__xxx_x____xx_xx._xxx__x____xxx_x_xxxx___ == false);
		}

        /// <summary>
        /// Writes an assistant reply into a note line. The job's first six values are parsed as the
        /// source thought id, the note thought id, the line index, the start, the length and the
        /// note's modification ticks. A value that cannot be parsed throws before anything changes.
        /// </summary>
        private void __xx___x_________x____x(WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx._xxx_____xxx___xxxxx_x job) {
            Guid sourceThoughtId = System.Guid.Parse(job._xxxx_xx_xxx_xx_xx_____[0]);
            Guid noteThoughtId = System.Guid.Parse(job._xxxx_xx_xxx_xx_xx_____[1]);
            Int32 lineIndex = int.Parse(job._xxxx_xx_xxx_xx_xx_____[2]);
            Int32 start = int.Parse(job._xxxx_xx_xxx_xx_xx_____[3]);
            Int32 length = int.Parse(job._xxxx_xx_xxx_xx_xx_____[4]);
            System.DateTime originalModified = new System.DateTime(long.Parse(job._xxxx_xx_xxx_xx_xx_____[5]));

            String unused;
            System.DateTime modified;
            String noteText = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_).__x_xx__x___xxxx_xx_x_xx(noteThoughtId, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Internal, out unused, out modified, false);
            // If the note has changed since the job was made, the stored line index and offsets
            // may no longer point at the same text. A mismatch is therefore logged and shown to
            // the user, and the method returns without editing.
            if ((originalModified != modified))
            {
                _x_x_x___x_xx____xx___x.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(String.Concat(_xx_xx___xx__xxxx_x_x__("Og{sn\u0004M]K`", ""), noteThoughtId.ToString(), _xx_xx___xx__xxxx_x_x__("", "")), Array.Empty<Object>()), 1119);
                String title = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("ß÷ëÃÞñß«½¿¥ð¦\u008D\u009D\u0094m}\\~pNaVT5! 8\u0013\u000B\u001F\u00174ïãçóõÆÎ", "ß©9ÎT\u0082\u0081ã"), 0, false);
                String message = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("g_C[6\t73\u0015\u0007\u001DX>ååüöÔëÇÛ×\u008E¯¿¬¶\u0089\u0083º\u0094wo\\w{OK]^&", "_\u001Dm?Ç®2õÂ"), 1, false);

                __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(title, message);
                return;
            }

            // The note is split on '\n', so the line index counts lines in the same way the note
            // text stores them.
            String[] lines = noteText.Split(new char[] { '\n' });
            WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ sourceThought = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._xxx_x_____x_x__x_x____x(sourceThoughtId).Thought;
            String reply = this.__xxx_xxx____x_xx__xxx__(sourceThought);
            String line = lines[lineIndex];
            String selectedText = line.Substring(start, length);
            String replacement = _xx_xx___xx__xxxx_x_x__("ç", "¥7ª5(¿\u0010") + selectedText + _xx_xx___xx__xxxx_x_x__("I3", "") + reply + _xx_xx___xx__xxxx_x_x__("Ä", "å÷ÆI\u00125\u0016A");

            // The selected span is replaced and the text on either side is kept. For example, with
            // line "abc def", start 4 and length 3, the result is "abc " plus the replacement,
            // which wraps "def" and the reply, plus the empty rest.
            string updatedLine = line.Remove(start) + replacement + line.Substring(start + length);

            lines[lineIndex] = updatedLine;
            // The note is saved with the Assistant origin and then refreshed from the same two
            // members used elsewhere in this class.
            noteText = String.Join(_xx_xx___xx__xxxx_x_x__("ñ", ""), lines);
            ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._xxx_________xx_x_____x(noteThoughtId, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Internal, noteText, false, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x__xx__xx_x_xx_xxx_xx.Assistant);
            this.__xxx___xx_xxxxxx__x_x_(this.___xx__xxx_x_xx_xxx__x, this._xxxxx_x___xxxxxxxxxx, false);
        }
		
		private void _xx_____xxx__x__x_x_xxx_(Object sender, Ixlerio._xx__xx___x___xx__x_xx_x.___x_x_x__x____xxx__x_xx e) {
			// The event's value is forwarded when either the flag is set or the current note's
			// kind is Thought.
			if ((this.__xx___xxx_xxxxxx____xx_ || (this._xx_xxx_x__xx__xx_x___._xxx_x_xxx___xx__xxx_xx_ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.Thought))) {
				((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_).__x_xx___x_x_xxxxxxxxxxx(e._x_xxx_xxx__xxx_______, this.___xx__xxx_x_xx_xxx__x, this._xxxxx_x___xxxxxxxxxx);
			}
		}
	}
}
