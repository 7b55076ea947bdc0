using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WelreLio;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.____x_xxx___x___x___;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace Ixlerio.__x__x_xx__xx___x_x__xx {
	public partial class _xxxxx_x_x_____xx__x_xx {
		/// <summary>
		/// Folds the lines from from's line through to's line into one level, which is returned,
		/// and one kind, which is set in resultKind. Lines matching the first predicate count as
		/// Code with kind Default. Lines matching the second count as Normal, with a kind read from
		/// another line's text. Other lines are grouped and classified by their first line. If a
		/// line in the first two cases differs from the level so far, Unknown is returned at once.
		/// Other clashes keep the first level, except that mixed BulletTodo and BulletDone give
		/// BulletTodo.
		/// </summary>
		public _x__xx__xxx___x_xx__xx_x _xxxxxx_x_______xx______(_xxxx__xxxx_x_xxx_xxx___ from, _xxxx__xxxx_x_xxx_xxx___ to, out _x__xxxxxx___xxxx___xxxx resultKind, bool recursive = false) {
			if (recursive) {
				// Recursive mode hands the work to a callback on the data found at from. Each
				// invocation reruns this method, still recursive, on its organizer's own range,
				// and the last invocation's results are kept. With no invocation both results stay
				// Unknown.
				var data11 = _x_x_x_xxx_______x_xx_x(from, true, out int _, out string _);
				_x__xx__xxx___x_xx__xx_x return1 = _x__xx__xxx___x_xx__xx_x.Unknown;
				var kind1 = _x__xxxxxx___xxxx___xxxx.Unknown;
				_____xx_xxxx__xxxx_xxx._x__xxx_x__xx_xxxxxx__x(data11, false, organizer =>
				{
					return1 = organizer.__xx___x_xxx__x_____._xxxxxx_x_______xx______(organizer._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_, organizer._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x, out kind1, recursive);
				});
				resultKind = kind1;
				return return1;
			}
			// Scanning starts at from's line; the columns of from and to play no part, so both end
			// lines count whole.
			int _i = from._x_____x_xxxxxxxxx____xx;
			var _level = _x__xx__xxx___x_xx__xx_x.Normal;
			var _have_level = false;
			var _have_tag = false;
			resultKind = _x__xxxxxx___xxxx___xxxx.Unknown;
			// The bound is inclusive; if to's line is before from's line the loop never runs and
			// the result is Normal with kind Default.
			while (_i <= to._x_____x_xxxxxxxxx____xx) {
				if (__x__xx_xxxx__xx_xx_xxx(_i) && !recursive) {
					var extraWhitespaceType4 = _x__xx__xxx___x_xx__xx_x.Code;
					resultKind = _x__xxxxxx___xxxx___xxxx.Default;
					_have_tag = true;
					// A Code line after any different level makes the span mixed, so Unknown is
					// returned without reading further lines; resultKind keeps the Default just
					// written.
					if (_have_level && extraWhitespaceType4 != _level) {
						return _x__xx__xxx___x_xx__xx_x.Unknown;
					}
					_level = extraWhitespaceType4;
					_have_level = true;
					_i++;
				} else if (___xxxxx_x__x__x_xx__(_i) && !recursive) {
					// Of the helper's three outputs only the first, a line index, is used: the
					// kind comes from that line's text, after the text of line _i is passed to
					// another helper.
					Ixlerio._xxxxxx_xxxxx_xx_xx.___x_xxx__xxxxxx_xx___xx.____x____xxx____xx___(this, _i, out int extraWhitespaceEnd5, out int _, out int _);
					_xx____x__x_x_x___x_x_x_._____x_x_xx_xxx__xx__x__(_x__xx_x_xx_x_____xxx_x(_i), false);
					var kind = _xx____x__x_x_x___x_x_x_.__xx_xxx_x__x_x__xx__x(_x__xx_x_xx_x_____xxx_x(extraWhitespaceEnd5), out string _);
					var extraWhitespaceType5 = _x__xx__xxx___x_xx__xx_x.Normal;
					resultKind = kind;
					_have_tag = true;
					if (_have_level && extraWhitespaceType5 != _level) {
						return _x__xx__xxx___x_xx__xx_x.Unknown;
					}
					_level = extraWhitespaceType5;
					_have_level = true;
					_i++;
				} else {
					// Other lines are fetched as a group starting at _i, and only the group's
					// first line decides level and kind. _i jumps to newIndex2, the second
					// predicate is checked at that new _i, and then _i moves on by the group's
					// size.
					var lines2 = _x__________x_xx_x_x_x_x(_i, out var newIndex2);
					var tempString2 = lines2[0];
					_i = newIndex2;
					// An empty first line neither sets nor disturbs the results, so blank lines
					// are neutral.
					if (tempString2.Length > 0) {
						var checkThisStatus = _xx____x__x_x_x___x_x_x_.__xxxx_x___x_xxxx_xxx__(tempString2, ___xxxxx_x__x__x_xx__(_i), out var lineKind, out int _, out int _, out int _, _xxxxxxx_x___x__xx__xxxx);
						// The first classified line sets the kind; any later line with another
						// kind turns it into Unknown.
						if (!_have_tag) {
							resultKind = lineKind;
						} else if (lineKind != resultKind) {
							resultKind = _x__xxxxxx___xxxx___xxxx.Unknown;
						}
						_have_tag = true;
						if (_have_level) {
							// Example: a BulletDone line after a BulletTodo one, or the reverse,
							// gives BulletTodo. BulletDone twice stays BulletDone, and Normal
							// followed by BulletTodo keeps Normal, since other differences are
							// ignored here.
							if (checkThisStatus != _level && (checkThisStatus == _x__xx__xxx___x_xx__xx_x.BulletTodo || checkThisStatus == _x__xx__xxx___x_xx__xx_x.BulletDone) &&
								 (_level == _x__xx__xxx___x_xx__xx_x.BulletTodo || _level == _x__xx__xxx___x_xx__xx_x.BulletDone)) {
								_level = _x__xx__xxx___x_xx__xx_x.BulletTodo;
							}
						} else {
							_level = checkThisStatus;
						}
						_have_level = true;
						_have_tag = true;
					}
					_i += lines2.Count;
				}
			}
			// No line set a kind, as with an empty range or only blank lines, so the kind falls
			// back to Default.
			if (!_have_tag) {
				resultKind = _x__xxxxxx___xxxx___xxxx.Default;
			}
			return _level;
		}

		/// <summary>
		/// Stores the suffix on the entry for id, then rebuilds that entry's line so the text
		/// carries it.
		/// </summary>
		public void _xx_xx_______xxx_xxxx__(Guid id, string suffix) {
			_x_x__x__x____x_xx_x[id].__xx__xxx___x_xx___x___x = suffix;
			__xxx__x____xxxx__x___x(id);
		}

		/// <summary>
		/// A new entry starts with an empty string here.
		/// </summary>
		public string __x_xx____xx_xxx__xx____(Guid id) {
			return _x_x__x__x____x_xx_x[id].__xx__xxx___x_xx___x___x;
		}

		private void __xxx__x____xxxx__x___x(Guid id) {
			// Reading, trimming and writing back the line happen under one lock, so callers taking
			// the same lock cannot interleave with it.
			lock (_x___xx____xx__xxx_x_xxx) {
				_x____x____x_xx_xx_x_x__(id, false, out var _, out var to_pos);
				var newPrefix = _x__xx_x_xx_x_____xxx_x(to_pos._x_____x_xxxxxxxxx____xx);

				newPrefix = _x__xx_xxx__xxx__xxxx_xx(newPrefix);

				// With an empty suffix nothing is written back, so the line text is not changed by
				// this method.
				if (!string.IsNullOrEmpty(_x_x__x__x____x_xx_x[id].__xx__xxx___x_xx___x___x)) {
					// Two Replace calls rewrite or remove character sequences in a working copy;
					// the stored suffix itself stays as it was set.
					string v = _x_x__x__x____x_xx_x[id].__xx__xxx___x_xx___x___x.Replace(__xxxxxxxxxx_xxxxxxxx_xx("\u00A0", "Pw\u000FÓß5"), __xxxxxxxxxx_xxxxxxxx_xx("N", "õ\u008DÍ\u001Dt"));
					v = v.Replace(__xxxxxxxxxx_xxxxxxxx_xx("\0", "vP¥\u00A0zMÐ\""), "");
					newPrefix = $"{newPrefix}{'\uF406'}{v}{'\uF406'}";

					_x_x_x_xxx_x_x_xxx_x_(to_pos._x_____x_xxxxxxxxx____xx, newPrefix);
				}

				// Runs on every call, whether or not the line was rewritten, with a fresh undo
				// object.
				___x_xx______xx_xx_xxxxx(to_pos._x_____x_xxxxxxxxx____xx, _x_xx_xx____xxxx____x__x.__xx_xx_xxxxx, new __x_______xx__x___xxx___(new __x_x____x_x_x_xxxxx__x()));
			}
		}

		private string __xx_x_xxx_x______(string text) {
			if (text == null || text.Contains('\uF403') || text.Contains('\uF405')) {
				return null;
			}

			text = _x__xx_xxx__xxx__xxxx_xx(text);
			text = _xxxx__xxx______x___x._x_x___xxxx_xxxxx___xxx(text);
			return text;
		}

		// Cuts the text off at the first '\uF406' marker, if one is present
		private string _x__xx_xxx__xxx__xxxx_xx(string text) {
			var index = text.IndexOf('\uF406');
			if (index != -1) {
				text = text.Remove(index);
			}

			return text;
		}

		/// <summary>
		/// Maps the line to its entry id and reads one flag of that entry; new entries start with
		/// this flag true.
		/// </summary>
		internal bool _______x_xxxx___x___x_x_(int line) {
			var id = _xxxxxx____xx_xxxxx_x__x(line);
			return _x_x__x__x____x_xx_x[id].__x____xxxx__x_xx___x_x;
		}

		/// <summary>
		/// Sets one attribute of a tag over start to end and records every edit in undo. A
		/// multi-line range becomes one nested call per line. A single-line range is widened and
		/// may be wrapped in opening and closing strings, and any tags inside it are removed. The
		/// first tag found, or a new one, then gets the attribute and is written at end.
		/// </summary>
		internal void __xx_x_x__xx___x____xx_(_xxxx__xxxx_x_xxx_xxx___ start, _xxxx__xxxx_x_xxx_xxx___ end, string tagName, string attributeName, string value, __x_______xx__x___xxx___ undo, bool nested = false) {
			// The first piece runs from start to its line's end, middle lines are taken whole, and
			// the last piece runs from column 0 to end; all of them sit between one pair of calls
			// on undo.
			if (start._x_____x_xxxxxxxxx____xx < end._x_____x_xxxxxxxxx____xx) {
				_xx_x___x_________xxx_x_(undo, __xxxxxxxxxx_xxxxxxxx_xx("", "\u001FÁB=§F=¨·"), false);
				var firstLine = start._x_____x_xxxxxxxxx____xx;
				var lastLine = end._x_____x_xxxxxxxxx____xx;
				__xx_x_x__xx___x____xx_(start, new _xxxx__xxxx_x_xxx_xxx___(firstLine, _x__xx_x_xx_x_____xxx_x(firstLine).Length), tagName, attributeName, value, undo, true);
				for (var line = firstLine + 1; line < lastLine; line++) {
					__xx_x_x__xx___x____xx_(new _xxxx__xxxx_x_xxx_xxx___(line, 0), new _xxxx__xxxx_x_xxx_xxx___(line, _x__xx_x_xx_x_____xxx_x(line).Length), tagName, attributeName, value, undo, true);
				}
				__xx_x_x__xx___x____xx_(new _xxxx__xxxx_x_xxx_xxx___(lastLine, 0), end, tagName, attributeName, value, undo, true);
				____xxx_xx_x______x(undo, __xxxxxxxxxx_xxxxxxxx_xx("\u0019/\u0016\u0001\r:öýâþüÐØÖî®\u009A®¸º\u0081", "t\u001E\u0017®"));
				return;
			}
			// Empty pieces from the split, such as a start at the very end of its line, are
			// skipped; an empty non-nested range instead covers the whole line.
			if (nested && start == end) {
				return;
			}
			var text = _x__xx_x_xx_x_____xxx_x(start._x_____x_xxxxxxxxx____xx);
			if (text.Contains('\uF408')) {
				return;
			}
			_xx_x___x_________xxx_x_(undo, __xxxxxxxxxx_xxxxxxxx_xx("", ""), false);
			if (start == end) {
				start = new _xxxx__xxxx_x_xxx_xxx___(start._x_____x_xxxxxxxxx____xx, 0);
				end = new _xxxx__xxxx_x_xxx_xxx___(start._x_____x_xxxxxxxxx____xx, text.Length);
			}
			// Wrapping applies only to part of a line; a range already spanning the whole line
			// gets no opening or closing strings.
			var wrap = start != end && (start._x_x_xxx__xx__xx___x____ != 0 || end._x_x_xxx__xx__xx___x____ != text.Length);
			if (wrap) {
				// matches is computed once from the unchanged text, and the loop widens the range
				// over adjacent matches until nothing moves. With start 4 and a match at index 2
				// of length 2, start becomes 2. A match at index 6 of length 3 with end 6 moves
				// end to 9.
				var matches = _xx____x__x_x_x___x_x_x_.___x__xxxxx_______xx_xx_.Matches(text);
				var moved = true;
				while (moved) {
					moved = false;
					foreach (Match match in matches) {
						if (match.Index + match.Length == start._x_x_xxx__xx__xx___x____) {
							start = new _xxxx__xxxx_x_xxx_xxx___(start._x_____x_xxxxxxxxx____xx, match.Index);
							moved = true;
						}
						if (match.Index == end._x_x_xxx__xx__xx___x____) {
							end = new _xxxx__xxxx_x_xxx_xxx___(end._x_____x_xxxxxxxxx____xx, match.Index + match.Length);
							moved = true;
						}
					}
				}
				// Looks for the opening string at start, start-1 and start-2 and for the closing
				// one at end, end-1 and end-2; when both are found, the range counts as already
				// wrapped.
				var opensAtStart = _xx____x__x_x_x___x_x_x_._xx_____x____x___xx__(text, _xx____x__x_x_x___x_x_x_.__xx_____x__xxx______x__, start._x_x_xxx__xx__xx___x____)
					|| _xx____x__x_x_x___x_x_x_._xx_____x____x___xx__(text, _xx____x__x_x_x___x_x_x_.__xx_____x__xxx______x__, start._x_x_xxx__xx__xx___x____ - 1)
					|| _xx____x__x_x_x___x_x_x_._xx_____x____x___xx__(text, _xx____x__x_x_x___x_x_x_.__xx_____x__xxx______x__, start._x_x_xxx__xx__xx___x____ - 2);
				var closesAtEnd = _xx____x__x_x_x___x_x_x_._xx_____x____x___xx__(text, _xx____x__x_x_x___x_x_x_._x_xx_xx_xxx__xxx_, end._x_x_xxx__xx__xx___x____)
					|| _xx____x__x_x_x___x_x_x_._xx_____x____x___xx__(text, _xx____x__x_x_x___x_x_x_._x_xx_xx_xxx__xxx_, end._x_x_xxx__xx__xx___x____ - 1)
					|| _xx____x__x_x_x___x_x_x_._xx_____x____x___xx__(text, _xx____x__x_x_x___x_x_x_._x_xx_xx_xxx__xxx_, end._x_x_xxx__xx__xx___x____ - 2);
				if (opensAtStart && closesAtEnd) {
					wrap = false;
				}
			}
			if (wrap) {
				// The opening string goes in at start first. end is shifted before start because
				// both shifts are measured from the old start, so the range still covers the same
				// characters when the closing string is added at end.
				_x_xx_x_x_x_xx_xxx__xxxx(start, _xx____x__x_x_x___x_x_x_.__xx_____x__xxx______x__, undo, out bool _, out bool _, false);
				end = end.___xx_x___x_x_xxx__x__x_(start, _xx____x__x_x_x___x_x_x_.__xx_____x__xxx______x__);
				start = start.___xx_x___x_x_xxx__x__x_(start, _xx____x__x_x_x___x_x_x_.__xx_____x__xxx______x__);
				_x_xx_x_x_x_xx_xxx__xxxx(end, _xx____x__x_x_x___x_x_x_._x_xx_xx_xxx__xxx_, undo, out bool _, out bool _, false);
			}
			// The text is reread because the wrap changed the line; the range's substring is then
			// searched for an existing tag.
			text = _x__xx_x_xx_x_____xxx_x(start._x_____x_xxxxxxxxx____xx);
			var tag = _xx____x__x_x_x___x_x_x_.__x_x_x_x_xxxxxx__x__x_(text.Substring(start._x_x_xxx__xx__xx___x____, end._x_x_xxx__xx__xx___x____ - start._x_x_xxx__xx__xx___x____), out int tagOffset, out int tagLength);
			if (tag == null) {
				tag = new _x______x__x_xx__x_xxx__();
			} else {
				var existing = tag;
				// Each found tag is deleted, end is pulled back by its length, and the shorter
				// range is searched again until no tag remains. The first tag parsed is the object
				// that receives the attribute.
				while (existing != null) {
					var tagStart = _xxxx__xxxx_x_xxx_xxx___._xx_x__x_x___x_xx_x_x__(start, tagOffset);
					_x_x__xx__xx_x_xxxx_xxx(tagStart, tagLength, undo, out bool _);
					end = end._xx_x_____xxx__xxx_xxxx(tagStart, tagLength);
					text = _x__xx_x_xx_x_____xxx_x(start._x_____x_xxxxxxxxx____xx);
					existing = _xx____x__x_x_x___x_x_x_.__x_x_x_x_xxxxxx__x__x_(text.Substring(start._x_x_xxx__xx__xx___x____, end._x_x_xxx__xx__xx___x____ - start._x_x_xxx__xx__xx___x____), out tagOffset, out tagLength);
				}
			}
			tag._xx_x_xxxx___xxxx___(tagName, attributeName, value);
			var tagText = tag.ToString();
			// An empty rendered tag adds no text, but the closing call on undo still runs.
			if (tagText.Length != 0) {
				_x_xx_x_x_x_xx_xxx__xxxx(end, tagText, undo, out bool _, out bool _, false);
			}
			____xxx_xx_x______x(undo, __xxxxxxxxxx_xxxxxxxx_xx("", ""));
		}

		/// <summary>
		/// Derives a seed from the sum of the key's first four characters and XORs each character
		/// with (seed + 7·i) mod 255, since % binds tighter than ^. Example: seed 100 at index 2
		/// gives mask 114. Running it again with the same key restores the input.
		/// </summary>
		private static string __xxxxxxxxxx_xxxxxxxx_xx(string text, string key) {
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// These static values are built once at type initialization through the helper above; the
		/// compiled Regex at the end is constructed from one of them.
		/// </summary>
		private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger __x_xx_x__xxx____x_xxx_x = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(__xxxxxxxxxx_xxxxxxxx_xx("ô£·µõ¯\u0086\u0094\u0092\u0092(I{xWDUYJ", ""));
		public static readonly string _x__xxxx__x_xx_xx_xxx_xx = __xxxxxxxxxx_xxxxxxxx_xx("", "ùúÚTØ\u009E");
		public static readonly string _x_x_x_x_xx______xx_xxxx = __xxxxxxxxxx_xxxxxxxx_xx("", "K¡\u0017ØÇPDë\u0092");
		public static readonly string _xxxxx____xxx__xx__x_x_ = __xxxxxxxxxx_xxxxxxxx_xx("ó\u0080ÕÈ¶¸½«¥\u0089\u008AÚ¡", "Z¤þª¹)½ã");
		public static readonly string _xx_xx_x_x___x___x_xx_x = __xxxxxxxxxx_xxxxxxxx_xx("u\u0003\u0017\u0011dL7?  OX\r", "î\u0013»^\u0012Ü");
		/// <summary>
		/// The timer field starts null and is shared by all instances.
		/// </summary>
		private static System.Timers.Timer __x_xx_xx_x_xx_xx__x_xxx = null;
		private static readonly string __x_x_xxx_x___xxxx__x_x = __xxxxxxxxxx_xxxxxxxx_xx("_", "²Ã\u0089UÐT\u0019");
		/// <summary>
		/// Guid.Empty.ToString() gives 36 characters in the default format, so this is 37: one
		/// extra character plus a Guid's text.
		/// </summary>
		private static readonly int ____x____x__xxx_x_x_xx_ = 1 + Guid.Empty.ToString().Length;
		private static readonly string __________xxx______xx_x_ = __xxxxxxxxxx_xxxxxxxx_xx("\u00AD", "");
		public static readonly string ____x_x_xx___xx___xx___ = __xxxxxxxxxx_xxxxxxxx_xx("¢·ÕÙÍ×§ôò±±\u008B\u0098Þ\u0089ksu-*\u0015\t\u0011\u0013{", "\u0008ýÍÄ\u00A0HÏ\u0084Â");
		public static readonly string __x_xx__xx__xxx___xxx_xx = __xxxxxxxxxx_xxxxxxxx_xx("[RD$a?3\u000F\r", "");
		public static readonly string _xxxxxx___xx_x_x___xx = __xxxxxxxxxx_xxxxxxxx_xx("", "");
		public static readonly string __x__xxxxx_xxxxxx_x_xx_x = __xxxxxxxxxx_xxxxxxxx_xx("\u0003\n\u000C\u001C©øçûÌÎÀÐ", "");
		public static readonly string ___x__xx_xxx___x_x__x__x = __xxxxxxxxxx_xxxxxxxx_xx("}x^J\u001FJ5%\"<2\u0006G\u001F\r\u0012«", "Gß¾0nÜRêê¤*Hñlâ\u0001\u000F");
		public static readonly string _x____x_xx_xxx__x_____x_ = __xxxxxxxxxx_xxxxxxxx_xx("\u009A\u009DÚ", "_Ôv?Í@:«ù");
		public static readonly string ____xx___x__x_x__xxxxxx_ = __xxxxxxxxxx_xxxxxxxx_xx("", "W\u0004½¿\u001A'");
		public static readonly string __x__x_xxxx_x__xx_x_xx_x = __xxxxxxxxxx_xxxxxxxx_xx("ïîèø\u008DÄÁÙ\u0091\u00AD¿¼õ", "8 |¯EBNç");
		public static readonly string _x_____xxxxx_xx_xx_xxx_ = __xxxxxxxxxx_xxxxxxxx_xx("\u000C\u000B\u000F\u001D®þðúóÃ", "çCØcÍØã\u000E");
		public static readonly string _____xxx______xxxx_ = __xxxxxxxxxx_xxxxxxxx_xx("", "");
		public static readonly string _x__xxx__xx_x_____x_x_ = __xxxxxxxxxx_xxxxxxxx_xx("\u0086²¸®¸ý\u008D\u008FÏÛga}ei\tG[W%j-:8\u0006HODPõýõõ\u009C", "A\u0088»5\u000FÅ\u001BÙ");
		public static readonly string __xxxxxxxxx_xxx__xxx_x_ = __xxxxxxxxxx_xxxxxxxx_xx("m+/\u0007\u0003T\u0012æ´²ûÿÖØ\u009EÖ¨¦ªû¾\u008B\u008F\u0097Û?4 emEE\u000C", "");
		private static readonly string __x_xxx__xx____x_xx__x_x = __xxxxxxxxxx_xxxxxxxx_xx("¼¶ô¤Â¾¾»_KG[Y|hc}~\rl,z\u001A\u0014", "");
		private static readonly string __xxx_x_xx_xx_xx_xx__x_ = __xxxxxxxxxx_xxxxxxxx_xx("", "");
		private static readonly string _x_x___x___xxx___x = __xxxxxxxxxx_xxxxxxxx_xx("", "ù\u0012à}kU");
		/// <summary>
		/// RegexOptions.Compiled trades slower construction for faster matching, and the pattern is
		/// shared by all instances.
		/// </summary>
		private static readonly Regex __x_x__x_xxx_xx__x_x_x_x = new Regex(_x_x___x___xxx___x, RegexOptions.Compiled);

		#region _xx_xx_xx_xx__xxx_______
		/// <summary>
		/// Bundles an item, two ints, two flags, a mode and an undo object, all fixed at
		/// construction.
		/// </summary>
		private class _xx_xx_xx_xx__xxx_______ {
			public readonly _xxxxx_x_x_____xx__x_xx.____xx_x_xx_x______x_xxx _x_x___x____xx___xxx____;
			public readonly int ___x_xx_xx_xxxx__x__x;
			public readonly int __xxxxxx_xxx_xxx__x__;
			public readonly bool _x__xxxx__xx__xxxxxx___;
			public readonly bool _x__x__x_______xxxx__xx_;
			public readonly _x_xx_xx____xxxx____x__x ___xx_xxxxx___x_x_xx__;
			public readonly __x_______xx__x___xxx___ _x__x__x_x__x_x_x_____xx;

			public _xx_xx_xx_xx__xxx_______(_xxxxx_x_x_____xx__x_xx.____xx_x_xx_x______x_xxx item, int first, int second, bool firstFlag, bool secondFlag,
											_x_xx_xx____xxxx____x__x mode, __x_______xx__x___xxx___ undo) {
				_x_x___x____xx___xxx____ = item;
				___x_xx_xx_xxxx__x__x = first;
				__xxxxxx_xxx_xxx__x__ = second;
				_x__xxxx__xx__xxxxxx___ = firstFlag;
				_x__x__x_______xxxx__xx_ = secondFlag;
				___xx_xxxxx___x_x_xx__ = mode;
				_x__x__x_x__x_x_x_____xx = undo;
			}
		}
		#endregion

		#region ____xx_xxx_x___x__x_xxxx
		/// <summary>
		/// Pairs a character with its position; the constructor is internal, so values are made
		/// only inside this assembly, while the fields are readable outside it.
		/// </summary>
		public struct ____xx_xxx_x___x__x_xxxx {
			public readonly int ___x_x_x__xxxxx__x__x_;
			public readonly char ____xxx__xxx_x__x_xx_x_x;

			internal ____xx_xxx_x___x__x_xxxx(char character, int position) {
				this.____xxx__xxx_x__x_xx_x_x = character;
				this.___x_x_x__xxxxx__x__x_ = position;
			}
		}
		#endregion

		#region _x__x_x__xxxx_x__x_xxx_
		/// <summary>
		/// Holds per-entry state keyed by a Guid. A null id draws a new Guid. The index is stored,
		/// the strings start empty, the numbers start at zero, and three flags start true.
		/// </summary>
		private class _x__x_x__xxxx_x__x_xxx_ {
			public readonly Guid _x___xx___xx_xx_x_x___x;
			public bool _xx_xx_xxxx_____x_xxx_;

			public string _x__xx___x___x_x_xx_x_xx;
			public int _x_x_x_x_xx__xx_xx____xx;
			public int _____xx_xx_x_xxx_x___xx_;

			/// <summary>
			/// Suffix that the suffix methods above read and write; while it is empty, nothing is
			/// written into the line.
			/// </summary>
			public string __xx__xxx___x_xx___x___x;

			public int _x_xxx_xxxxx_xx__x__x__;
			public double _x____x__xxxxxx_______;
			/// <summary>
			/// Flag returned by the line lookup method above.
			/// </summary>
			public bool __x____xxxx__x_xx___x_x;
			public bool _x_x____xx_x__xxx;
			public bool __xx_x__x_xxx_x___xx_;

			public _x__x_x__xxxx_x__x_xxx_(int index, Guid? id) {
				_x___xx___xx_xx_x_x___x = id.HasValue ? id.Value : Guid.NewGuid();
				_xx_xx_xxxx_____x_xxx_ = false;
				_x__xx___x___x_x_xx_x_xx = "";
				_____xx_xx_x_xxx_x___xx_ = 0;
				_x_x_x_x_xx__xx_xx____xx = 0;
				__xx__xxx___x_xx___x___x = "";
				_x_xxx_xxxxx_xx__x__x__ = index;
				_x____x__xxxxxx_______ = 0d;
				__x____xxxx__x_xx___x_x = true;
				_x_x____xx_x__xxx = true;
				__xx_x__x_xxx_x___xx_ = true;
			}
		}
		#endregion
	}
}
