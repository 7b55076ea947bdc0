/*
 * Answers questions about the editor's current selection and about single document positions, and
 * acts on what sits at a position. The boolean properties read the selection's start and end
 * positions (paragraph index plus offset) from `_xx__xxx_x_x_x_xx_x__` and query the document
 * object `___x_xx_xx_xxxx___xx____` over that span. `_x_xxx__x___x_____x_xx_x` sorts a position
 * into one of four values of the nested `_xxxx__xxx_xxxx__x_xx`, and `__xx_xxxx_xx_xxx_xx_x_x`
 * switches on that value to raise an event, run a callback, set a style or show a message.
 * `_x_x_x__x__x_xxx_x__xx_x` opens a dialog below a position and writes the user's choice back to
 * that position when the dialog's event fires.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using SkiaSharp;
using Xwt;

namespace WelreLio._x_x__xxx_x____xxx_x_xx;

public partial class __x__xxxxxxx__x_xxx_____ : Xwt.VBox, Ixlerio.Notes.IIxlerioNotesEditor {
	public bool _xxxx____________xx___xx {
		get {
			// Walks every paragraph index from the selection's start paragraph to its end
			// paragraph, both inclusive, and stops at the first one the document test accepts; a
			// selection inside one paragraph checks just that paragraph.
			for (var i = _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx; i <= _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__.__xxx_x___x____x_xxxx; i++) {
				if (___x_xx_xx_xxxx___xx____._xxxx_x_____x_x__xxxxxx(i)) {
					return true;
				}
			}
			return false;
		}
	}
	/// <summary>
	/// Both this property and the next compare the same start-position result against a different
	/// fixed value, so at most one of the two is true at a time.
	/// </summary>
	public bool _xx_x__xxxxxxxx__xxx_xx_ => ___x_xx_xx_xxxx___xx____._x_xxx_x_xxxx_x__xxx__(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_) == ____x___x___x_x_x_xx__xx;
	public bool ___xx_____x__xxx_xx_xx_ => ___x_xx_xx_xxxx___xx____._x_xxx_x_xxxx_x__xxx__(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_) == __x__x__x_xx__x_xxxx_x_x;
	public bool _x_xxxx__xxx__xx_xx___x_ => ___x_xx_xx_xxxx___xx____._x__xx__xxx___xx_x___(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__, false, false);
	public bool ____x_x_x_xx_xx_xxxx_ {
		get {
			// Only the first paragraph in the selection that passes `__xx____xx__xxxx__x___x`
			// decides the result; later paragraphs are never looked at.
			for (var i = _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx; i <= _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__.__xxx_x___x____x_xxxx; i++) {
				if (___x_xx_xx_xxxx___xx____.__xx____xx__xxxx__x___x(i)) {
					// Once such a paragraph is found, a true result from the start-to-end check
					// forces false; otherwise the result is false only when both selection flags
					// are set.
					if (___x_xx_xx_xxxx___xx____.____xxx__x___x__xxxx_x_x(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__)) return false;
					return !_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._xxxxx___x_x__xxxxxxxx_x || !_xx__xxx_x_x_x_xx_x__._x___xx__xxxx___x_xx_xx;
				}
			}
			return false;
		}
	}
	public bool _x__xx__xxx_xx_x__x_x___ {
		get {
			var text = ___x_xx_xx_xxxx___xx____._xxx_xxxxxxxxxx_xxxxxx_x(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx);
			var text2 = ___x_xx_xx_xxxx___xx____._xxx_xxxxxxxxxx_xxxxxx_x(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__.__xxx_x___x____x_xxxx);
			// Both the start and end paragraph texts are parsed, even when the selection lies in a
			// single paragraph.
			var item = Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__._____x_xxxxxx_x_xx_xxxx(text);
			var item2 = Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__._____x_xxxxxx_x_xx_xxxx(text2);
			// Tests the offset at the start and the one just before it; a start offset of 5 checks
			// 5 and 4, so both neighbours must pass.
			var flag = item._xx_x__x_x_x_xxx_xxx____(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_._____x_x_xx____x____x___) && item._xx_x__x_x_x_xxx_xxx____(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_._____x_x_xx____x____x___ - 1);
			// The end side looks forward instead: an end offset of 8 checks 8 and 9.
			var flag2 = item2._xx_x__x_x_x_xxx_xxx____(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__._____x_x_xx____x____x___) && item2._xx_x__x_x_x_xxx_xxx____(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__._____x_x_xx____x____x___ + 1);
			return flag || flag2;
		}
	}
	public bool ___x___xx____x_xxxx__x_x {
		get {
			// A hit at either end of the selection is enough; the scan of the text between them
			// only runs when neither end passes.
			if (___x_xx_xx_xxxx___xx____._xx___xx_x_xx_xxx__(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, out var _) || ___x_xx_xx_xxxx___xx____._xx___xx_x_xx_xxx__(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__, out var _)) {
				return true;
			}
			var input = ___x_xx_xx_xxxx___xx____._x__x__x___x_xxx__xx_(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__, false);
			// Every regex match in the text from start to end is tried in turn, and the first
			// position that passes returns true.
			foreach (Match item in Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__._x___xx_______x_xx____xx.Matches(input)) {
				// Each match index is paired with the start paragraph and shifted by the start's offset,
				// so the offset counts from the start of that paragraph.
				if (___x_xx_xx_xxxx___xx____._xx___xx_x_xx_xxx__(new Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx, _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_._____x_x_xx____x____x___ + item.Index), out var _)) {
					return true;
				}
			}
			return false;
		}
	}
	private void _x_xxxx___x_xx_x___x_xxx() {
		// Maps the scale value linearly with 0.25 as the zero point: 1.0 gives (0.75 × 200) = 150,
		// 0.25 gives 0, and values under 0.25 give a negative result; the int cast drops any
		// fraction.
		_xx__xxx_x_x_x_xx_x__._____x__x_x___xxxx__x = (int)((___xx_____xx__x__x__xxx - 0.25) * 200.0);
		var item = __xx____x_x___x_x__xx__;
		// The same derived amount is passed for all four arguments.
		_xx__xxx_x_x_x_xx_x__._xx_xx_x_xxxx_x____x__xx(item, item, item, item);
	}
	/// <summary>
	/// Scale times 40, truncated: a scale of 1.0 gives 40 and 1.5 gives 60.
	/// </summary>
	private int __xx____x_x___x_x__xx__ => (int)(___xx_____xx__x__x__xxx * 40.0);
	public Ixlerio.belretec.______x____xxx___x__xx __x_xx_xxxxxx_xxx___xxxx {
		get;
		internal set;
	}
	/// <summary>
	/// Chooses one kind for a position from three tests, with a fixed priority among them.
	/// </summary>
	internal _xxxx__xxx_xxxx__x_xx _x_xxx__x___x_____x_xx_x(Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition position) {
		var s = _x_xx___xxx_xx___x_xxx_(position, out var linkPosition);
		var flag = _xx_xxxxxxx_xx_xxxx_x_(position);
		var flag2 = _xx__xxx_x_x_x_xx_x__._xx_x___x_x____xx_x__xx(position) != null;
		var flag3 = false;
		if (flag) {
			Ixlerio._xx_____xxxx____xxxxx___ style = default;
			string text = default;
			// The call returns a length for the paragraph at this position, filling `style` and
			// `text` by reference; the offset counts as inside when it is not greater than that
			// length.
			var length = Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__.________x_xx_______xxxx(___x_xx_xx_xxxx___xx____._xxx_xxxxxxxxxx_xxxxxx_x(position.__xxx_x___x____x_xxxx), ref style, ref text);
			flag3 = position._____x_x_xx____x____x___ <= length;
		}
		// The first kind wins whenever the offset lies within that length, even if a lookup result
		// or a non-null item is also present; otherwise it still wins when `flag` is the only one
		// of the three tests that holds.
		if (flag3 || (flag && !s && !flag2)) return __x__xxxxxxx__x_xxx_____._xxxx__xxx_xxxx__x_xx.__x___x__xx_xxx____x_;
		// Reached only when the first kind was not chosen, so a lookup result outranks a non-null
		// item.
		if (s) return __x__xxxxxxx__x_xxx_____._xxxx__xxx_xxxx__x_xx._x_xx_xxxxx_xx____xx_x__;
		if (flag2) return __x__xxxxxxx__x_xxx_____._xxxx__xxx_xxxx__x_xx.__x___x_xx__xx__xx_xx___;
		return __x__xxxxxxx__x_xxx_____._xxxx__xxx_xxxx__x_xx._xxx_xxx_xx_x_xxxx_x_x_x;
	}
	internal bool _x_xx___xxx_xx___x_xxx_(Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition position, out Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition linkPosition) {
		// Only the looked-up text and the link position are used; a null text means no lookup
		// result at this position.
		_xx__xxx_x_x_x_xx_x__._x_xxxx__xx___x_xxx__xx_(position, out var _, out var text, out linkPosition, out var _);
		return text != null;
	}
	internal bool _xx_xx______x___xxxx(Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition position) {
		_xx__xxx_x_x_x_xx_x__._x_xxxx__xx___x_xxx__xx_(position, out var _, out var text, out var _, out var _);
		// The prefix test ignores case; a null text yields false rather than throwing.
		return text?.StartsWith(WelreLio.___xx_xxx_________xx_x__._xxx_x_xx_____xxx_xx_xxx._x__xxx_x__xx_____x_xxx_, StringComparison.OrdinalIgnoreCase) ?? false;
	}
	internal bool _xx_xxxxxxx_xx_xxxx_x_(Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition position) {
		// Start, end and the third field all hold the same position, so the range is empty and the
		// query describes the state at that single point.
		var range = new Ixlerio._xx_xxx__x_x____x__xx_xx.__xx_x___x____xx__x__xx(new Ixlerio._xx_xxx__x_x____x__xx_xx._____xxx__x_xxxxxxxxx_xx
		{
			_x____x_xxxx_xx_xx____x_ = position,
			_x_x__xxx_x__x____x___x = position,
			_x_xxx_x______x_x____x_ = position
		});
		_xx__xxx_x_x_x_xx_x__._xxx_xxx_xx___xx____x.__xxxxxx____xx_xx_xxxx__(range, out Ixlerio._xx_xxx__x_x____x__xx_xx.___x___xxxxx___xxx_x_x__ result, out Ixlerio._xx_xxx__x_x____x__xx_xx._xx__x_x________xx__xx__ _);
		return result._xx_xxxx_xx_xx_____xxxxx;
	}
	internal void __xx__x_xxxx_xx_xxxx____() {
		// Uses the position held in `_x_x_x__xx_x__x_x___xx_x`; it must be set before this is
		// called.
		_x_x_x__x__x_xxx_x__xx_x(_x_x_x__xx_x__x_x___xx_x);
	}
	internal void __xx_xxxx_xx_xxx_xx_x_x(Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition position) {
		switch (_x_xxx__x___x_____x_xx_x(position)) {
		case __x__xxxxxxx__x_xxx_____._xxxx__xxx_xxxx__x_xx._x_xx_xxxxx_xx____xx_x__: {
			_xx__xxx_x_x_x_xx_x__._x_xxxx__xx___x_xxx__xx_(position, out var _, out var name, out var _, out var _);
			// The event carries only the looked-up name; both coordinates are zero and a fixed
			// static position is passed.
			var args = new Ixlerio.belretec.__xx____xx__xxxx__x__xx(name, 0f, 0f, Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition._____xx__xx_xxx_xxx_x, false);
			___xxx__xxx__x_xxx_(this, args);
			break;
		}
		case __x__xxxxxxx__x_xxx_____._xxxx__xxx_xxxx__x_xx.__x___x_xx__xx__xx_xx___: {
			// The return value is not used here; the call is made before the callback is passed
			// on.
			_xx__xxx_x_x_x_xx_x__._xx_x___x_x____xx_x__xx(position);
			// The callback receives an id and passes it on together with `true` and null.
			____xx_____x__xxx_x_x(new Action<Guid>(thoughtId => {
				__xx_xx___x____xx_xxxx.__x__xxx___x____x____(thoughtId, true, null);
			}));
			break;
		}
		case __x__xxxxxxx__x_xxx_____._xxxx__xxx_xxxx__x_xx.__x___x__xx_xxx____x_: {
			Ixlerio._xx_xxx__x_x____x__xx_xx.__xx_x___x____xx__x__xx range = new Ixlerio._xx_xxx__x_x____x__xx_xx.__xx_x___x____xx__x__xx(new Ixlerio._xx_xxx__x_x____x__xx_xx._____xxx__x_xxxxxxxxx_xx
			{
				_x____x_xxxx_xx_xx____x_ = position,
				_x_x__xxx_x__x____x___x = position,
				_x_xxx_x______x_x____x_ = position
			});
			Ixlerio._xx_xxx__x_x____x__xx_xx.___x___xxxxx___xxx_x_x__ state;
			Ixlerio._xx_xxx__x_x____x__xx_xx._xx__x_x________xx__xx__ details;
			_xx__xxx_x_x_x_xx_x__._xxx_xxx_xx___xx____x.__xxxxxx____xx_xx_xxxx__(range, out state, out details);
			// Compares the state at this single point against enum value 2 and chooses which of
			// the two style values to apply.
			if (state._xx_x___x__xxxxxx____ == (Ixlerio._xx_xxx__x_x____x__xx_xx.___xx_xx__xx_x___x___x)2) {
				_xx__xxx_x_x_x_xx_x__._x___xx_xxxxx_x_xx___x__(Ixlerio._xx_____xxxx____xxxxx___.__xxx_xx_x__x____x_x);
				break;
			}
			_xx__xxx_x_x_x_xx_x__._x___xx_xxxxx_x_xx___x__(Ixlerio._xx_____xxxx____xxxxx___._xx_x_x_______x__x__);
			break;
		}
		default:
			// Any other kind ends here: a localized text is formatted and shown, and nothing in
			// the document changes.
			var message = WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x.___xxx_x_x__xx___x__x__x(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_x_xxx_______xxx_xx___xx("ãÛÏ§º\u0095³·\u0091\u0083\u0081ÔLfQtjLC]j.;<??\u0008\u000E", "¥L>}ùè"), 0, false), __xx_xx___x____xx_xxxx.____xx_____xxxx_x_x_____, (WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x.____xxxxxx_x_x___x__xxx)3, (WelreLio.___xx_xxx_________xx_x__._____xxxx_x_x_xx__xxx)2);
			_xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(message);
			break;
		}
	}
	internal void _x_x_x__x__x_xxx_x__xx_x(Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition position) {
		_xx__xxx_x_x_x_xx_x__._x_xxxx__xx___x_xxx__xx_(position, out var name, out var text, out var linkPosition, out var _);
		if (text == null) {
			return;
		}
		string text2 = "";
		Guid thoughtId = Guid.Empty;
		Guid memoryId = Guid.Empty;
		// Only text with the known prefix is parsed for ids; other text is shown as it is.
		if (text.StartsWith(WelreLio.___xx_xxx_________xx_x__._xxx_x_xx_____xxx_xx_xxx._x__xxx_x__xx_____x_xxx_, StringComparison.OrdinalIgnoreCase)) {
			WelreLio.___xx_xxx_________xx_x__._xxx_x_xx_____xxx_xx_xxx.___xxxxxx___x_x_____xx_x(text, ref thoughtId, ref memoryId);
			// The memory is looked up only when no usable thought id came out of the parse, and
			// its thought text replaces the raw text only if the memory passes its check.
			if (thoughtId == System.Guid.Empty || thoughtId == __xx_xx___x____xx_xxxx.__x_x_xxxx_xxx_xx__x_xx) {
				WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_x_______xx_xxx_____x memory = __xx_xx___x____xx_xxxx._xx__x_xxxxx___x_x_x(memoryId);
				if (memory.___x_x_x_______x_x_x_x__()) {
					text2 = memory.Thought.__x_x_xxx___x_x___x__x__;
				}
			}
		}
		________xx_x_xxxxx_____x dialog = new ________xx_x_xxxxx_____x(__x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x, true, true, true);
		// The dialog is placed below the item (`above` is false).
		dialog._x____x__xx_xxxxx_x_x_xx(_____xxxxx_xx_xxx_x_xxx(linkPosition, false));
		// An empty `text2` means no memory text was found, so the raw looked-up text fills the
		// field.
		if (text2 != "") {
			dialog.___x_x__xx_xxxx__xx_x_._x__xxxx_x_x_xxx__x = text2;
		}
		else {
			dialog.___x_x__xx_xxxx__xx_x_._x__xxxx_x_x_xxx__x = text;
		}
		dialog.___x_x__xx_xxxx__xx_x_._x_x_x____xxx_xxx_xx___();
		// The handler is attached before the dialog is shown and captures `position` and `name`,
		// so every outcome writes back to the same spot.
		dialog.___x__x___xxx______x_xx += (sender, args) => {
			if (dialog.__x____xxx_x_x_x_xxx_x_x.Count != 1) {
				if (dialog._xx_xxx_x_xx_xx_xxxxxx != null) {
					// The first thought in the returned result, if there is one, is formatted and
					// written back; an empty result changes nothing.
					WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.__xx_x__x__x__xx__x___ result = __xx_xx___x____xx_xxxx.______x___xxx__xxx_xxx(((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x__xx_x_x__xx_x_x_)__xx_xx___x____xx_xxxx._xxx_____xx___x_xxx_xx__).Id, WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx._x_x___xxxx_x_xxx_xxxx_x._x__x___x__xxx_x_x_xxxxx(), dialog._xx_xxx_x_xx_xx_xxxxxx, (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx)1, null, _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__xx_x_x_xx_xxx_x___xx__, false, _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.___x_xx_xxxxx__x_x___);
					if (result.Thoughts.Count > 0) {
						string item = _xxxxx_______x___xx__xxx(result.Thoughts[0]);
						_xx__xxx_x_x_x_xx_x__.__xx__xxxx_xx__xxx_x__x(position, name, item);
					}
				}
				else if (!string.IsNullOrEmpty(dialog._x_x_xxxxxxxxx__x_xx_xx_)) {
					_xx__xxx_x_x_x_xx_x__.__xx__xxxx_xx__xxx_x__x(position, name, dialog._x_x_xxxxxxxxx__x_xx_xx_);
				}
				else if (string.IsNullOrEmpty(dialog.__xx__xx_xx_xx__x_xx___x)) {
					_xx__xxx_x_x_x_xx_x__.__xx__xxxx_xx__xxx_x__x(position, name, null);
				}
			}
			else {
				// Exactly one selected entry: its thought is fetched by id, formatted and written
				// back instead.
				var thought = __xx_xx___x____xx_xxxx._xx__x_xxxxx___x_x_x(dialog.__x____xxx_x_x_x_xxx_x_x[0]._xxx___xxxx__x_x____xxx).Thought;
				string item2 = _xxxxx_______x___xx__xxx(thought);
				_xx__xxx_x_x_x_xx_x__.__xx__xxxx_xx__xxx_x__x(position, name, item2);
			}
		};
		((WindowFrame)dialog).Show();
	}
	private Point _____xxxxx_xx_xxx_x_xxx(Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition position, bool above) {
		SKRect sKRect = _xx__xxx_x_x_x_xx_x__._xx____xx_x_x_____xx___x(position);
		Rectangle rectangle = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._xxxxx_x_x_x_x_x__xx_xx_(_xx_x___x__xx___x_____x_);
		// Adds the window's origin to the item's rectangle: Left 40 with window Left 100 gives X
		// 140; with `above` false, Bottom 120 and window Top 300 give Y 420 before the fixed
		// amount is subtracted.
		Point point = new Point(sKRect.Left + rectangle.Left, (above ? sKRect.Top : sKRect.Bottom) + rectangle.Top);
		point.Y -= _xxxxx_xxx_______xxxx__x.___x_x____xxx_____x_xx_x;
		return point;
	}
}
