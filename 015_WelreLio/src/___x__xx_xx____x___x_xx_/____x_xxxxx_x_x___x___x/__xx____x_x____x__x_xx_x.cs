/*
 * Pastes clipboard content into whichever part of the UI is active, and answers whether pasting is
 * enabled and what label to show for it. Content in the application's own clipboard format is read
 * as bytes and deserialized into an object that holds an ordered id list and a collection of items
 * with Id and name. Execute tries the attachments pane first, then the notes editor, and otherwise
 * calls a general paste routine. The public static helpers read the same clipboard format so other
 * code can get a label, the first item, or attach the data to an attachment source. Every literal
 * string is produced at runtime by Decode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio._x_x____xx___xxx_xx__x_;
using WelreLio._x__x__xxx_____x___x__;
using WelreLio._x__xx__x_xxx_xx_xxx_x;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___xx____xxx___xx_xx;
using WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x;
using WelreLio.___x___________xx_x_xx;
using WelreLio.___x_xx_xxx_x__x_x__x_;
using WelreLio.___x_xxxxx__x_x____xx_;
using WelreLio.___x_xxxxx__xx________;
using WelreLio.__x__xxx_xxxxxx_xx__x_;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._x_______xxx_xxx__x_x_._x_xx_x______xxx_x___x_;
using Xwt;
namespace WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x
{
	[___x_x_x__x_xxx__xxxxxx_ ("Edit.Paste")]
	public class __xx____x_x____x__x_xx_x : __x_xx__xx_x_xx_x_x__xx
	{
		/// <summary>
		/// True only when an active view exists and its attachments flag is set; with no active
		/// view it gives false instead of throwing.
		/// </summary>
		bool IsAttachmentsFocused {
			get {
				return __x_xx__xx_x_xx_x_x__xx.__x_xx__x_x___x___x_x != null && __x_xx__xx_x_xx_x_x__xx.__x_xx__x_x___x___x_x._xxxxxxx___x__xxxxx_x__x;
			}
		}
		/// <summary>
		/// Same null-guarded test as above, using the view's notes flag.
		/// </summary>
		bool IsNotesFocused {
			get {
				return (__x_xx__xx_x_xx_x_x__xx.__x_xx__x_x___x___x_x != null && __x_xx__xx_x_xx_x_x__xx.__x_xx__x_x___x___x_x._x___xxx_xx__xxxx_xxx__);
			}
		}
		/// <summary>
		/// Enabled-state check. When a focused text field or the active view's nested editor claims
		/// focus, the static flag _xxx_xxxx_xx____xx_xxx__ alone decides.
		/// </summary>
		public override bool ______x_xx____xx__x__xx_ (______x____x___xxx_x_ entry)
		{
			if (_x_xxx_____xxxxxxx____x.___x_x___x_x_xxx_x__xx_x != null && _x_xxx_____xxxxxxx____x.___x_x___x_x_xxx_x__xx_x.HasFocus || (__x_xx__xx_x_xx_x_x__xx.__x_xx__x_x___x___x_x != null && __x_xx__xx_x_xx_x_x__xx.__x_xx__x_x___x___x_x.___xx____x_xx__xx_xx__xx != null && __x_xx__xx_x_xx_x_x__xx.__x_xx__x_x___x___x_x.___xx____x_xx__xx_xx__xx.___x_xx_x_xxx__x___xxx_x.___x_xx__xx_x_xxx___xx__)) {
				return __x_xx__xx_x_xx_x_x__xx._xxx_xxxx_xx____xx_xxx__;
			}
			// Otherwise both conditions must hold: no view, notes not focused, or the static flag
			// set; and no _x__x___x_______x_x_xxx object, or its flag is clear. For example, notes
			// focused with the flag false gives false.
			return (__x_xx__xx_x_xx_x_x__xx.__x_xx__x_x___x___x_x == null || !__x_xx__xx_x_xx_x_x__xx.__x_xx__x_x___x___x_x._x___xxx_xx__xxxx_xxx__ || __x_xx__xx_x_xx_x_x__xx._xxx_xxxx_xx____xx_xxx__) && (__x_xx__xx_x_xx_x_x__xx._x__x___x_______x_x_xxx == null || !__x_xx__xx_x_xx_x_x__xx._x__x___x_______x_x_xxx._xx__x__xxx_xx_____xx__);
		}
		/// <summary>
		/// True when the clipboard holds the custom format, its payload reads as a byte array, and
		/// the deserialized data has at least one item.
		/// </summary>
		protected bool __x____xx_x__xx____xxxxx ()
		{
			// The cheap format check runs before fetching and deserializing the payload.
			if (!Clipboard.ContainsData (_xxxxxxxx_xx__x___xx_x__.____x_____x__xxx__xxx_x)) {
				return false;
			}
			var data = (byte[])_x__x___xxxxxx__x_xxxxxx.__xxx_x__xx__x_x_xx_xx (_xxxxxxxx_xx__x___xx_x__.____x_____x__xxx__xxx_x);
			if (data == null) {
				return false;
			}
			return (WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__x__x_xx_____x___xxx_.____xxxxxxx______xx_x_(data).__x__xx__x_x__xxxx_xxx).Count () > 0;
		}
		/// <summary>
		/// A second source of pasteable items, used only when the custom clipboard format is
		/// absent.
		/// </summary>
		protected bool ___xxxx__xxxx___x_xxx__x ()
		{
			return _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._____xxxxxxx_x___xxxxx_x;
		}
		/// <summary>
		/// Label text. The custom clipboard is checked before the second source, so it wins when
		/// both have content; the base label is used when the static flag is clear or neither
		/// source applies.
		/// </summary>
		public override string ___xx_x__xx_xxxx_xx_ (______x____x___xxx_x_ entry)
		{
			if (__x_xx__xx_x_xx_x_x__xx._xxxxxx__xxx__xxx__x__x) {
				if (__x____xx_x__xx____xxxxx ()) {
					return ____xxxx___x__xx_xxx_x__ ();
				} else if (___xxxx__xxxx___x_xxx__x ()) {
					return ___xxx_xxxx_xx_xx_x_ ();
				}
			}
			return base.___xx_x__xx_xxxx_xx_ (entry);
		}
		public override string ___x__x_____xxx_x___x__x (______x____x___xxx_x_ entry)
		{
			if (__x_xx__xx_x_xx_x_x__xx._xxxxxx__xxx__xxx__x__x) {
				if (__x____xx_x__xx____xxxxx ()) {
					// The payload is fetched and deserialized again here rather than reused from
					// the check above.
					WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__x__x_xx_____x___xxx_ clipboardData = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__x__x_xx_____x___xxx_.____xxxxxxx______xx_x_((byte[])_x__x___xxxxxx__x_xxxxxx.__xxx_x__xx__x_x_xx_xx (_xxxxxxxx_xx__x___xx_x__.____x_____x__xxx__xxx_x));
					int count = clipboardData.__x__xx__x_x__xxxx_xxx.Count ();
					// For one item, the localized text is followed by a separator and that item's
					// name.
					if (count == 1) {
						return WelreLio.___xx_xxx_________xx_x__.Localization.GetText (__x__xxxx_x____xxx_x__x_ (1, Decode ("K`{pEEV\u0017\u0005#'!r3\u000B\u0002\u000C\u001AÒåûîÅÁÄ", "ä:m{Å")), 1, false) + Decode (".", "") + clipboardData.__x__xx__x_x__xxxx_xxx.First ().__x_xx__x____xx_xxx__x_;
					}else if (count > 1) {
						// For several items, the count is passed as the localized text's argument.
						return WelreLio.___xx_xxx_________xx_x__.Localization.GetText (__x__xxxx_x____xxx_x__x_ (count, Decode ("ïÜ×¬©¡²ó¡\u008F\u009B\u008D/XneiA\u007FZV5 &!", "K\u0086Ð\n0¶")), 1, new[] {
							count.ToString ()
						});
					}
					// Reached only for zero items; after logging, control falls through to the
					// base text.
					Log.___x_____xx_x__x____xx__ (WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x (Decode ("HKED_W2\u000E82\u0012\u000B\u001F\u0016\u000CáÎæôÅÄÊ\u0096Þ«¥¦¸\u0089\u0089\u009DÕÌ$\u007FzvU@FAOm", "Üc\u001AÁ¬f\u0094×:"), System.Array.Empty<object> ()), 74);
				} else if (___xxxx__xxxx___x_xxx__x ()) {
					// Exactly one item from the second source uses one text; any other count uses
					// a second text with no count argument.
					if (_xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.___x__x_____xx_xx___ ()._xxx_x_x_x__xxx_x_xx___x.Count == 1) {
						return WelreLio.___xx_xxx_________xx_x__.Localization.GetText (Decode ("\015\u0017G \u0016\rñéÒîÕÉÌÞÐ¡¥¦", "ÕUý$¦8´U\t\u0001i"), 1, false);
					}
					return WelreLio.___xx_xxx_________xx_x__.Localization.GetText (Decode ("", "÷\u008CçUNl[~A³\u0097EÓ\u0081"), 1, false);
				}
			}
			return base.___x__x_____xxx_x___x__x (entry);
		}

		/// <summary>
		/// Returns true when it has handled the paste and false so Execute falls back to the
		/// general paste. activeView is not null-checked because Execute calls this only after
		/// IsNotesFocused, which guarantees a view.
		/// </summary>
		bool TryPasteIntoNotes ()
		{
			// Filled by reference when the clipboard text is parsed as a link.
			Guid thoughtId = default (Guid);
			_x_xxxxxxxxx______x_x__ activeView = __x_xx__xx_x_xx_x_x__xx.__x_xx__x_x___x___x_x;
			WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__x__x_xx_____x___xxx_ clipboardData;
			bool inserted;
			// Custom-format path: it always returns true and ignores the insert method's out
			// value.
			if (__x____xx_x__xx____xxxxx ()) {
				clipboardData = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__x__x_xx_____x___xxx_.____xxxxxxx______xx_x_((byte[])_x__x___xxxxxx__x_xxxxxx.__xxx_x__xx__x_x_xx_xx (_xxxxxxxx_xx__x___xx_x__.____x_____x__xxx__xxx_x));
				// When the editor flag is set, each item goes through the view's formatter;
				// otherwise only the item names are inserted.
				if (activeView._xxx_____x__xx___xxxx__.____x__x_xxxx______x_xxx.___xxx__xx_xx_x__xx_xx._xx_x__xxx___x_x__x__x_x) {
					var markupBuilder = new StringBuilder ();
					// Walks the ordered id list and looks each id up among the items, so output
					// follows that order; ids with no matching item are skipped.
					foreach (var id in clipboardData._x_x__xxxx_______xx_x_x) {
						var thought = clipboardData.__x__xx__x_x__xxxx_xxx.FirstOrDefault (t => ((WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_)t).Id == id);
						if (thought != null) {
							// Each formatted item is followed by a decoded separator.
							markupBuilder.Append (activeView._xxx_____x__xx___xxxx__._x__xxx_xxx___x___x___xx (thought) + Decode ("\u000C", "I+\u0092þråÊ"));
						}
					}
					activeView._xxx_____x__xx___xxxx__.____x__x_xxxx______x_xxx.__x__x_xxx___x_xx___x_xx (markupBuilder.ToString (), out inserted, false);
					return true;
				}
				var textBuilder = new StringBuilder ();
				foreach (var id in clipboardData._x_x__xxxx_______xx_x_x) {
					var thought = clipboardData.__x__xx__x_x__xxxx_xxx.FirstOrDefault (t => ((WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_)t).Id == id);
					if (thought != null) {
						textBuilder.Append (thought.__x_xx__x____xx_xxx__x_ + Decode ("Ò", ""));
					}
				}
				activeView._xxx_____x__xx___xxxx__.____x__x_xxxx______x_xxx.__x__x_xxx___x_xx___x_xx (textBuilder.ToString (), out inserted, false);
				return true;
			}
			// Text path. A failed clipboard read is logged and leaves clipboardText null, which is
			// then handled like empty text.
			string clipboardText = null;
			try {
				clipboardText = Clipboard.GetText ();
			} catch (Exception exception) {
				Log._____x___x___xx_xx_xx_x_ (WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x (Decode ("íÓÐ¬¢ªõ¨\u008CÊ\u0083\u009DtugpjF\nRTV6/;:\u0010\rP\u0003\u001Býø½ºäÐÌÓÍ°¢½·ÚÇ", "=>Dëê`\u0082NW") + exception, System.Array.Empty<object> ()), 126);
			}
			if (!string.IsNullOrWhiteSpace (clipboardText)) {
				// Text starting with the link prefix is parsed. The parser returns a kind and
				// writes the two ids through ref.
				if (clipboardText.StartsWith (WelreLio._xx__x_x__xx_x___x_xx_.__xx__xx____xxxx_xx__x_._x_x_x_x_x___x_xxxxxx_x)) {
					Guid brainId = default (Guid);
					WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xx__xx_____x__xxxx linkKind = WelreLio._xx__x_x__xx_x___x_xx_.__xx__xx____xxxx_xx__x_.____xx__xx_xxxxx___xx_xx (clipboardText, ref brainId, ref thoughtId);
					// For this kind, the current brain is tried when its id matches the parsed
					// brainId; otherwise the other candidates are searched.
					if (linkKind == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xx__xx_____x__xxxx._x__xxx_x__xx_x___x___) {
						if (__x_xx__xx_x_xx_x_x__xx._xxx__xx____x_______x_ != null && ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)__x_xx__xx_x_xx_x_x__xx._xxx__xx____x_______x_).__x__xxx__xx_x_xx____ == brainId) {
							var result = ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)__x_xx__xx_x_xx_x_x__xx._xxx__xx____x_______x_).___xx_xxx___xx_______xxx (thoughtId);
							if (result._x___x_x__x___xxxxx_x ()) {
								string name = result.Thought.__x_xx__x____xx_xxx__x_;
								// Inserts the item name, passed through the formatter, together
								// with the original clipboard text, each wrapped in decoded
								// delimiters.
								activeView._xxx_____x__xx___xxxx__.____x__x_xxxx______x_xxx.__x__x_xxx___x_xx___x_xx ($"{Decode ("¡", "±5ü\u0017Å\u000E")}{Ixlerio.____x_xx____xxxxxx___x.__x_x_x___x__xxx_xx_x_x_.__xxx__xx___x_x_x___x__(name, true)}{Decode ("\u0094ø", "")}{clipboardText}{Decode ("Ma", "")}", out inserted, false);
								return true;
							}
						} else {
							// Candidate order is the id in
							// _xxxxxxxx_xx__x___xx_x__.__xxx__xx_x_xx__xxxx__x_ first, then every
							// listed brain with its flag set, excluding that first id so it is not
							// searched twice.
							var brainIds = new List<Guid> ();
							brainIds.Add (_xxxxxxxx_xx__x___xx_x__.__xxx__xx_x_xx__xxxx__x_);
							brainIds.AddRange (_xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx.__x___x__x_x_____x___x_x
								.Where (b => b._x_xx_xxxx_____xxxx_x_x_ != _xxxxxxxx_xx__x___xx_x__.__xxx__xx_x_xx__xxxx__x_ && b.__x__x__xx_x__x_x_x_x_xx)
								.Select (b => b._x_xx_xxxx_____xxxx_x_x_));
							foreach (var candidateId in brainIds) {
								// SingleOrDefault throws InvalidOperationException if more than
								// one entry under a candidate has the parsed brainId.
								var brain = _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx._x_x__x___xxxx__x_x__xx (candidateId, true, true, false).SingleOrDefault (c => c.__xx_x_xxxx_x_xxx_x_x__x == brainId);
								if (brain != null) {
									var result = brain._x________x__xx_xx__x__.__xx_x_xx_x_xx_x_x__x_ (brainId, thoughtId);
									if (result._x___x_x__x___xxxxx_x ()) {
										string name = result.Thought.__x_xx__x____xx_xxx__x_;
										activeView._xxx_____x__xx___xxxx__.____x__x_xxxx______x_xxx.__x__x_xxx___x_xx___x_xx ($"{Decode ("²", "çC\u0097'w\u008EÆ")}{Ixlerio.____x_xx____xxxxxx___x.__x_x_x___x__xxx_xx_x_x_.__xxx__xx___x_x_x___x__(name, true)}{Decode ("/Q", "}2c_")}{clipboardText}{Decode ("Ìæ", "\u000F\u0083#0HRaÊ3g¨¾\u00A0Ã")}", out inserted, false);
										// The out value from the insert is overwritten, so a found
										// item always reports success.
										inserted = true;
										return inserted;
									}
								}
							}
						}
					} else if (linkKind == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xx__xx_____x__xxxx._xxxx___xxxx_xx_x_xx_) {
						// The second link kind looks the item up only in the current brain.
						var result = ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)__x_xx__xx_x_xx_x_x__xx._xxx__xx____x_______x_).___xx_xxx___xx_______xxx (thoughtId);
						if (result._x___x_x__x___xxxxx_x ()) {
							string name = result.Thought.__x_xx__x____xx_xxx__x_;
							activeView._xxx_____x__xx___xxxx__.____x__x_xxxx______x_xxx.__x__x_xxx___x_xx___x_xx ($"{Decode ("3", "Ã\u0006m1âU>ÅÚ0\u000C")}{Ixlerio.____x_xx____xxxxxx___x.__x_x_x___x__xxx_xx_x_x_.__xxx__xx___x_x_x___x__(name, true)}{Decode ("¸Ä", "")}{clipboardText}{Decode ("*\0", "")}", out inserted, false);
							return true;
						}
					}
					// Reached when no lookup succeeds, or for any other link kind. Split returns
					// at least one element, so the label is the text after the last '/', or the
					// whole text when there is none; for example, "a/b/c" gives "c".
					var parts = clipboardText.Split ('/');
					if (parts.Length > 0) {
						string lastPart = parts [parts.Length - 1];
						string link = $"{Decode (":", "")}{Ixlerio.____x_xx____xxxxxx___x.__x_x_x___x__xxx_xx_x_x_.__xxx__xx___x_x_x___x__(lastPart, true)}{Decode (" ¬", "\u008Dó\u00ADN\t5½¿\u009E")}{clipboardText}{Decode ("0*", "[\u00A0¨tµÙQ")}";
						activeView._xxx_____x__xx___xxxx__.____x__x_xxxx______x_xxx.__x__x_xxx___x_xx___x_xx (link, out inserted, false);
						return true;
					}
				} else if (activeView._xxx_____x__xx___xxxx__.___x__x___xx_x_____x_x__ ()) {
					return true;
				}
			} else if (activeView._xxx_____x__xx___xxxx__.___x__x___xx_x_____x_x__ ()) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Execution order: attachments, then notes, then the general paste routine. Each branch
		/// that handles the paste returns early.
		/// </summary>
		protected override void _x__x_x___xx___x_x__x_x_ (______x____x___xxx_x_ entry)
		{
			if (IsAttachmentsFocused) {
				if (__x____xx_x__xx____xxxxx ()) {
					// Custom clipboard data is attached to the active attachment source through
					// the static helper below.
					__x__xx__x____x__x___x__ (__x_xx__xx_x_xx_x_x__xx.__xx___xx____xxx___xx_xx);
					return;
				}
				if (___xxxx__xxxx___x_xxx__x ()) {
					// Each item from the second source is added to the same attachment source, and
					// the call that follows runs once after all of them.
					foreach (var item in _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.___x__x_____xx_xx___ ()._xxx_x_x_x__xxx_x_xx___x) {
						_xxxxxxxx_xx__x___xx_x__.__x__x____xx___x_x__x___._x_x______x_x_xxxx__xx__ (__x_xx__xx_x_xx_x_x__xx.__xx___xx____xxx___xx_xx, item);
					}
					_xxxxxxxx_xx__x___xx_x__.__x__x____xx___x_x__x___._xx__xxxxxx___xxxx_x__ ();
					return;
				}
			}
			// Short-circuit evaluation means TryPasteIntoNotes runs only when notes are focused.
			if (IsNotesFocused && TryPasteIntoNotes ()) {
				return;
			}
			_xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._x_x_xx_____xxx___xxx_xx ();
		}
		/// <summary>
		/// Static label for the custom clipboard. It returns an empty string when the payload is
		/// missing, fails to deserialize, or holds no items, and logs each of those cases.
		/// </summary>
		public static string ____xxxx___x__xx_xxx_x__ ()
		{
			var data = (byte[])_x__x___xxxxxx__x_xxxxxx.__xxx_x__xx__x_x_xx_xx (_xxxxxxxx_xx__x___xx_x__.____x_____x__xxx__xxx_x);
			if (data == null) {
				Log.___x_____xx_x__x____xx__ (WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x (Decode ("", "\u0011ëz`4\u0005°Âx\u0012<ªÍÀà"), System.Array.Empty<object> ()), 213);
				return "";
			}
			WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__x__x_xx_____x___xxx_ clipboardData = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__x__x_xx_____x___xxx_.____xxxxxxx______xx_x_(data);
			if (clipboardData == null) {
				Log.___x_____xx_x__x____xx__ (WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x (Decode ("pC]L'/:\u00160\n\u001A\u0013\u0017\u001EôéÖîÌÍÜÒ\u009E¦£½®\u0080\u0081\u0081\u0085Ý5,grN]H^I7e", ""), System.Array.Empty<object> ()), 218);
				return "";
			}
			int count = clipboardData.__x__xx__x_x__xxxx_xxx.Count ();
			// Uses different localized texts from the method above: one item adds its name after a
			// separator, and several pass the count as an argument.
			if (count == 1) {
				return WelreLio.___xx_xxx_________xx_x__.Localization.GetText (Decode ("", "[\u0095ªË>\u0090z"), 0, false) + Decode ("\u0019", "Ò\u008BcwâF \u00ADä\u0010|a") + clipboardData.__x__xx__x_x__xxxx_xxx.First ().__x_xx__x____xx_xxx__x_;
			}else if (count > 1) {
				return WelreLio.___xx_xxx_________xx_x__.Localization.GetText (Decode ("", "éü\"ÌÙ Ò"), new[] {
					count.ToString ()
				});
			}
			Log.___x_____xx_x__x____xx__ (WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x (Decode ("ÒåûîÅÁÄôÒ¬¼±µ\u0080\u009A\u008B´\u0088kh\u007F\u007F\u0001K@XI%\"<*@WN\u0001\u0014ìÿöðëÕ\u0083", ""), System.Array.Empty<object> ()), 227);
			return "";
		}
		/// <summary>
		/// The seed is the sum of the key's first four character codes, so the key needs at least
		/// four characters. Each character is XORed with (seed + i*7) % 255; for a seed of 10, the
		/// masks are 10, 17, 24 and so on. Since the mask is below 255, only the low eight bits
		/// change, and applying the same key twice gives back the input.
		/// </summary>
		static string Decode (string text, string key)
		{
			char seed = (char)((int)key [0] + (int)key [1] + (int)key [2] + (int)key [3]);
			char[] chars = text.ToCharArray ();
			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ ((seed + i * 7) % 255));
			}
			return new string (chars);
		}
		public static string ___xxx_xxxx_xx_xx_x_ ()
		{
			// The count comes from the same call used by Execute's attachment branch.
			int count = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.___x__x_____xx_xx___ ()._xxx_x_x_x__xxx_x_xx___x.Count;
			if (count == 1) {
				return WelreLio.___xx_xxx_________xx_x__.Localization.GetText (Decode ("", ""), 0, false);
			}
			// Any count other than one, including zero, is passed as the text's argument.
			return WelreLio.___xx_xxx_________xx_x__.Localization.GetText (Decode ("", "[\r8<¹\u008D@ÊÃ"), new[] {
				count.ToString ()
			});
		}
		/// <summary>
		/// Returns the first deserialized item and sets sourceName from the clipboard data. It
		/// returns null, with a log entry, when the payload is missing, fails to deserialize, or is
		/// empty.
		/// </summary>
		public static WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ _x__x_xxxxxx_____xxx_x_ (out string sourceName)
		{
			// Assigned first so the out parameter is set on every return path.
			sourceName = null;
			var data = (byte[])_x__x___xxxxxx__x_xxxxxx.__xxx_x__xx__x_x_xx_xx (_xxxxxxxx_xx__x___xx_x__.____x_____x__xxx__xxx_x);
			if (data == null) {
				Log.___x_____xx_x__x____xx__ (WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x (Decode ("", "qPOBc#\u0015n3©¯6¯"), System.Array.Empty<object> ()), 256);
				return null;
			}
			WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__x__x_xx_____x___xxx_ clipboardData = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__x__x_xx_____x___xxx_.____xxxxxxx______xx_x_(data);
			if (clipboardData == null) {
				Log.___x_____xx_x__x____xx__ (WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x (Decode ("ÿÚÖµ\u00A0¦¡\u009F\u008F\u0083\u0081\u009Aof|q^VDUTZf.;5\u0016\u0008\u0019\u0019\r¥¼³îÉÇÚÑÕ°¸ü", ""), System.Array.Empty<object> ()), 261);
				return null;
			}
			if (clipboardData.__x__xx__x_x__xxxx_xxx.Count () >= 1) {
				sourceName = clipboardData.__xxx__xx_x_xxx_x__x____;
				return clipboardData.__x__xx__x_x__xxxx_xxx.First ();
			}
			Log.___x_____xx_x__x____xx__ (WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x (Decode ("8\u001B\u0015ôïçâÞÈÂÂÛ¯¦¼±\u009E\u0096\u0084\u0095\u0094e'mzrWKXVLf}t/\n\u0006\u0005\u0010\u0016ñÿ½", ""), System.Array.Empty<object> ()), 269);
			return null;
		}
		/// <summary>
		/// Convenience overload that reads the clipboard payload itself and does nothing when the
		/// payload is missing.
		/// </summary>
		public static void __x__xx__x____x__x___x__ (WelreLio.Core.Model.IAttachmentSource source)
		{
			var data = (byte[])_x__x___xxxxxx__x_xxxxxx.__xxx_x__xx__x_x_xx_xx (_xxxxxxxx_xx__x___xx_x__.____x_____x__xxx__xxx_x);
			if (data == null) {
				return;
			}
			__x__xx__x____x__x___x__ (source, data);
		}
		/// <summary>
		/// Adds deserialized clipboard data to source through the current brain. flag is passed
		/// through to the add call unchanged.
		/// </summary>
		public static void __x__xx__x____x__x___x__ (WelreLio.Core.Model.IAttachmentSource source, byte[] data, bool flag = false)
		{
			// When the static flag is clear, a message built from two localized texts is shown and
			// nothing is added.
			if (!_xxxxxxxx_xx__x___xx_x__._xxxxx_xxxxxxxxxx_xxxx__) {
				_xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx.___xx_x_xxx_____xxx____x (WelreLio.___xx_xxx_________xx_x__.Localization.GetText (Decode ("", "ä\u008B¨ÕH\t\u0089³É"), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText (Decode ("æÕËÐù§£¥±°\u0088Ã·\u0094ssPv{vLGO'\u001D88+\u0002\u0004\u0007\tÈæßäò", ""), 0, false));
				return;
			}
			var clipboardData = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__x__x_xx_____x___xxx_.____xxxxxxx______xx_x_(data);
			if (clipboardData == null) {
				return;
			}
			// Data whose origin id is neither the constant id nor the id of a listed brain with
			// its flag set is silently ignored.
			if (clipboardData.________xxxx___x_____xxx._x__x_x__x__xx___xx_x_ != WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.___x_x____x_x_xxxx_xx_x._xxxxx___x_x__x___xxxx__ && !_xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx.__x___x__x_x_____x___x_x.Any (brain => brain._x_xx_xxxx_____xxxx_x_x_ == clipboardData.________xxxx___x_____xxx._x__x_x__x__xx___xx_x_ && brain.__x__x__xx_x__x_x_x_x_xx)) {
				return;
			}
			var addResult = ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)__x_xx__xx_x_xx_x_x__xx._xxx__xx____x_______x_).__xx__x_x_xx__x____ (source.Id, clipboardData, false, flag);
			// On failure only the first error is shown.
			if (addResult.____xxxx__xxxxxx_x_xxxx ()) {
				_xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx.___xx_x_xxx_____xxx____x (WelreLio.___xx_xxx_________xx_x__.Localization.GetText (Decode ("Y~QZQP[k\t73\u0015F?\u0017\u000EðîÆñÏÒÉÝÈ", "¶HÈLó"), 0, false), addResult.Errors [0]);
				return;
			}
			// Only added items with this flag set get the follow-up step. That step wraps the
			// item, initializes it with a static value, and then updates the clipboard data's
			// referenced id when the wrapper yields a non-null value.
			if (addResult.Item.____xx_xx__x____x_x__x_x) {
				_xxx____xx_x_xx__xxx_xxx attachment = new _xxx____xx_x_xx__xxx_xxx (addResult.Item);
				attachment.___xxxx_x____xxx____x___ (__x_xx__xx_x_xx_x_x__xx.__x_xx__x___________x_x);
				if (attachment._xx_x__xxx__x_x___xxxx__ != null) {
					var updateResult = ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)__x_xx__xx_x_xx_x_x__xx._xxx__xx____x_______x_)._x____xxxxx_x_x_xxx (clipboardData.__x_x__x_xxx_xx___xx___x, attachment._xx_x__xxx__x_x___xxxx__, false);
					if (updateResult.____xxxx__xxxxxx_x_xxxx ()) {
						// An update failure shows its first error.
						_xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx.___xx_x_xxx_____xxx____x (WelreLio.___xx_xxx_________xx_x__.Localization.GetText (Decode ("gTKL'*1u'\r\u0019\u0003PÕíàîÄüÇÙÈ££¦", "È#\u0002<E\"%"), 0, false), updateResult.Errors [0]);
						return;
					}
				}
			}
		}
		public override bool _x_xxx____xxxxx_xx_x_x__ {
			get {
				return false;
			}
		}
		public __xx____x_x____x__x_xx_x ()
		{
		}
		/// <summary>
		/// A single logger shared by the class and its static helpers, created when the type is
		/// initialized under a decoded name.
		/// </summary>
		static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Log = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger (Decode ("gR$\n=74\nE6\u001Cóìúúì\u008DéÞÕÒ§£°¨Ì¹\u0091\u0084\u008AcN{vOH^S", "/3ÜóO¨\u0019"));
	}
}
