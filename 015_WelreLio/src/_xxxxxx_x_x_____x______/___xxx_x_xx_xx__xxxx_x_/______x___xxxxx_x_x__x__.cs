/*
 * Implements a paste command that chooses among three clipboard sources: a custom binary format
 * parsed into a collection of items, a list of entries held by the platform object, and plain
 * text. The enabled check, the two text overrides and the execute method all use the same two
 * helpers to see which source is present, and the binary source is checked first. Execution either
 * imports the parsed items into the shared attachment target, or hands each platform entry to a
 * processor and then calls its finishing method, or inserts text into the view's editor. If none
 * of these applies, it falls back to the platform's default paste. Shared state comes only from
 * static members of the base class and of ___xxxx_x_x_xx__x_____x, so results depend on what the
 * view, clipboard and platform hold when each method runs.
 */
namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_ {
	using System;
	using System.Runtime.InteropServices;
	using System.Linq;
	using System.Text;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	using global::WelreLio._xx__xx_____xx__xx___xx___;
	/// <summary>
	/// Registered under the "Edit.Paste" identifier. The class keeps no instance state, so the
	/// three paste paths are chosen again from the clipboard and the base's static members on every
	/// call.
	/// </summary>
	[__x__x________x_x__x__x("Edit.Paste")]
	public class ______x___xxxxx_x_x__x__ : __xx_xxx__xxx_x_xx_x_x {
		/// <summary>
		/// True only when the base's shared view exists and its __xxx_x_xx__xxx__xx__xx flag is
		/// set. Execution uses it to decide whether the binary-format and platform-list paths are
		/// tried first.
		/// </summary>
		private bool _x___x_x_xx_x_x_x_x____ {
			get {
				return (__xx_xxx__xxx_x_xx_x_x._xxx__xx_xxxx_xx_xx_xxxx is object && __xx_xxx__xxx_x_xx_x_x._xxx__xx_xxxx_xx_xx_xxxx.__xxx_x_xx__xxx__xx__xx);
			}
		}
		/// <summary>
		/// True only when the shared view exists and its _xxx__x___xx_x__x____xx_ flag is set.
		/// Execution uses it to decide whether the text paste into the editor is attempted.
		/// </summary>
		private bool _x_x_x_x___xxxx_xx_xx_xx {
			get {
				return (__xx_xxx__xxx_x_xx_x_x._xxx__xx_xxxx_xx_xx_xxxx is object && __xx_xxx__xxx_x_xx_x_x._xxx__xx_xxxx_xx_xx_xxxx._xxx__x___xx_x__x____xx_);
			}
		}
		/// <summary>
		/// When a focused control exists, or the view's nested editor reports its flag, the answer
		/// is taken straight from the base flag __xx_xxx_xxxx___xx___. Otherwise the command is
		/// enabled only if the view is missing, lacks its text flag, or the base flag is set, and
		/// also the second base object is missing or its flag is clear. For example, with no view
		/// and no second object, both halves are true and the result is true.
		/// </summary>
		public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x __x___xxxxxxx____xxx__x) {
			if ((__xx_xx_xxxxx__x_x___x.__x_xxxx__xxxxxx__x_x is object && __xx_xx_xxxxx__x_x___x.__x_xxxx__xxxxxx__x_x.HasFocus) || (__xx_xxx__xxx_x_xx_x_x._xxx__xx_xxxx_xx_xx_xxxx is object && __xx_xxx__xxx_x_xx_x_x._xxx__xx_xxxx_xx_xx_xxxx.___x___xxx_____xxxxx__ is object && __xx_xxx__xxx_x_xx_x_x._xxx__xx_xxxx_xx_xx_xxxx.___x___xxx_____xxxxx__._______x__x_xx_x___x____._x_x___x_x_x__x_x_xx_xx)) {
				return __xx_xxx__xxx_x_xx_x_x.__xx_xxx_xxxx___xx___;
			}
			return (__xx_xxx__xxx_x_xx_x_x._xxx__xx_xxxx_xx_xx_xxxx == null || !__xx_xxx__xxx_x_xx_x_x._xxx__xx_xxxx_xx_xx_xxxx._xxx__x___xx_x__x____xx_ || __xx_xxx__xxx_x_xx_x_x.__xx_xxx_xxxx___xx___) && (__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx == null || !__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx.___xx____x_xx__xx_______);
		}
		/// <summary>
		/// Reports whether the clipboard holds usable binary data. All three conditions must hold:
		/// the format is present, the fetched bytes are non-null, and the parsed collection has at
		/// least one item. The clipboard is read and parsed again on each call, so the callers
		/// below can each cause a fresh parse.
		/// </summary>
		protected bool _x_______xxxx_xxx______x() {
			if (!Xwt.Clipboard.ContainsData(___xxxx_x_x_xx__x_____x._xxx_____xx______x_x____)) {
				return false;
			}
			byte[] data__ = (byte[])DistribHelpers._x__xxxx_x__xxxxx_xx__xx(___xxxx_x_x_xx__x_____x._xxx_____xx______x_x____);
			if (data__ == null) {
				return false;
			}
			return System.Linq.Enumerable.Count<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___.__xx______xx_xxx____x_xx(data__)._xx___x_x_xx_x_x_xxxxxx) > 0;
		}
		/// <summary>
		/// Second source of pasteable content. It reads a flag on the platform object and does not
		/// look at the clipboard.
		/// </summary>
		protected bool __x_x_xxxxxxx_x__x___x() {
			return ___xxxx_x_x_xx__x_____x.Platform.___x_______x__xx__x_xxxx;
		}
		/// <summary>
		/// Only when the base flag _xxxx_x_xxxx_x__x_xxx is set does this method choose its own
		/// text. Binary data takes priority over the platform list. In every other case the base
		/// class supplies the text.
		/// </summary>
		public override string _x_x__x___xxxx_x_xxx_xx_(____x__x_xx_x____xxx___x _____xxx__xx__x__xx_x_x) {
			if (__xx_xxx__xxx_x_xx_x_x._xxxx_x_xxxx_x__x_xxx) {
				if (_x_______xxxx_xxx______x()) {
					return __xx_x__x__x__xxx_x__x();
				}
				if (__x_x_xxxxxxx_x__x___x()) {
					return _xxxxx_x__x____xx__xx__();
				}
			}
			return base._x_x__x___xxxx_x_xxx_xx_(_____xxx__xx__x__xx_x_x);
		}
		/// <summary>
		/// Builds a count-dependent description. One item gives a localized label, a separator and
		/// that item's title. More than one gives a plural string with the count passed as its
		/// argument; with 3 items, for example, "3" is substituted. Zero items is logged and then
		/// falls through to the base text.
		/// </summary>
		public override string __xxxxxxxxxx_xxx_x__x___(____x__x_xx_x____xxx___x ___x__x___x_x_x_x___xxx_) {
			if (__xx_xxx__xxx_x_xx_x_x._xxxx_x_xxxx_x__x_xxx) {
				if (_x_______xxxx_xxx______x()) {
					WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___ thoughts__ = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___.__xx______xx_xxx____x_xx((byte[])DistribHelpers._x__xxxx_x__xxxxx_xx__xx(___xxxx_x_x_xx__x_____x._xxx_____xx______x_x____));
					int count__ = System.Linq.Enumerable.Count<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(thoughts__._xx___x_x_xx_x_x_xxxxxx);
					if (count__ == 1) {
						return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(____x_x___xxx_x__x__xx_x(1, ___xx__x_x___xx__x_xxx_x("", "fÕKRNª7å÷\u0097»ô\u008F")), 1, false) + ___xx__x_x___xx__x_xxx_x("\"", "Àf\u008BOAÙ*") + System.Linq.Enumerable.First<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(thoughts__._xx___x_x_xx_x_x_xxxxxx)._x__xx_xxxxxx____xxxxx_x;
					}
					else if (count__ > 1) {
						return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(____x_x___xxx_x__x__xx_x(count__, ___xx__x_x___xx__x_xxx_x("n[V/(>3p \u0008\u001A\u000E¯ØîåéÁÿÚÖµ\u00A0¦¡", "")), 1, new string[]{count__.ToString() ?? ""});
					}
					// Reached when the parsed collection is empty. The warning is logged and
					// control continues past the branches to the base result.
					__x_x__x_xxx__x_xx_x._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xx__x_x___xx__x_xxx_x("\u001E97*\u0001\u0005\08îààõñÄÞ×ø´¦«º¸Ä\u0088\u009D\u0097uifxn\u0004\u001B\u0012M((;24\u0017\u0019_", ""), Array.Empty<object>()), 74);
				}
				else if (__x_x_xxxxxxx_x__x___x()) {
					// Chooses a singular or plural string from the number of entries in the
					// platform list. Neither string includes the count itself.
					if (___xxxx_x_x_xx__x_____x.Platform._xx_xx____xxxxxx_xxx__()._xxxxx__x_x_x_x_x_xxx___.Count == 1) {
						return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(___xx__x_x___xx__x_xxx_x("(\t\u001D\u000F¯ØîåéÁêÆÍ¡¤¦¸¹\u008D\u009E", ""), 1, false);
					}
					return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(___xx__x_x___xx__x_xxx_x("Æ÷÷Õ\u0089þÔÏ·¯\u009C\u00AD³\u0092\u0084\u0084\u0097fKel~EEY^,=#", "ç´W\u0097\u0002¢¦3"), 1, false);
				}
			}
			return base.__xxxxxxxxxx_xxx_x__x___(___x__x___x_x_x_x___xxx_);
		}
		/// <summary>
		/// Inserts text into the view's editor and returns whether anything was handled. Binary
		/// data is turned into text: each item is converted by the editor's converter when the
		/// editor's mode flag is set, and otherwise each item's title is used. Each piece is
		/// followed by a separator. If there is no binary data, the method reads clipboard text.
		/// Text with the recognized prefix becomes a formatted link; any other text goes to the
		/// editor's own paste method.
		/// </summary>
		private bool _x_x__xxxxx_x_xx_x_xx_() {
			___xxx__x__x_x__x_xxx___ view__ = __xx_xxx__xxx_x_xx_x_x._xxx__xx_xxxx_xx_xx_xxxx;
			if (_x_______xxxx_xxx______x()) {
				WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___ thoughts__ = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___.__xx______xx_xxx____x_xx((byte[])DistribHelpers._x__xxxx_x__xxxxx_xx__xx(___xxxx_x_x_xx__x_____x._xxx_____xx______x_x____));
				// The mode flag on the editor decides between the converter output and plain
				// titles. Both loops visit items in the order of the id list, not the item
				// collection, and ids with no matching item are skipped.
				if (view__.__xx__xxx__x__x_x__xxxx_.__x____x_____x_xx__x_x.__xx___x_xxx__x_____._x_x_xx_x_____xxx_____xx) {
					StringBuilder links__ = new StringBuilder();
					foreach (Guid thtId__ in thoughts__._xx__x_x_x_______xxxxx__) {
						// Each id is matched by a linear search over the items, comparing the Id
						// of the item cast to ___x___xxx__xx___x__xx_. The cost therefore grows
						// with ids times items.
						WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ thought__ = System.Linq.Enumerable.FirstOrDefault<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(thoughts__._xx___x_x_xx_x_x_xxxxxx, (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ t__) => ((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)t__).Id == thtId__);
						if (thought__ is object) {
							links__.Append(view__.__xx__xxx__x__x_x__xxxx_.__x___x_xx_x__x__xx__xx(thought__) + ___xx__x_x___xx__x_xxx_x("Ì", "´\u0008¢gèË"));
						}
					}
					// The out value is discarded and false is passed as the third argument. Only
					// the inserted string differs between the two loops.
					view__.__xx__xxx__x__x_x__xxxx_.__x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(links__.ToString(), out _, false);
					return true;
				}
				StringBuilder names__ = new StringBuilder();
				foreach (Guid thtId__ in thoughts__._xx__x_x_x_______xxxxx__) {
					WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ thought__ = System.Linq.Enumerable.FirstOrDefault<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(thoughts__._xx___x_x_xx_x_x_xxxxxx, (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ t__) => ((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)t__).Id == thtId__);
					if (thought__ is object) {
						names__.Append(thought__._x__xx_xxxxxx____xxxxx_x + ___xx__x_x___xx__x_xxx_x("á", ""));
					}
				}
				view__.__xx__xxx__x__x_x__xxxx_.__x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(names__.ToString(), out _, false);
				return true;
			}
			// If reading the clipboard throws, the exception is logged and msg__ stays null. The
			// whitespace check below then sends control to the editor's own paste method.
			string msg__ = null;
			try {
				msg__ = Xwt.Clipboard.GetText();
			}
			catch (Exception exc__) {
				__x_x__x_xxx__x_xx_x.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xx__x_x___xx__x_xxx_x("u[($*2}\u0010\u0004R\u000BåóüüùÕÏ\u0091ÛÓ¯½¶´\u0083\u009B\u0094×\u008Acu`5\u0002lHT[58:5\u000FRO", "") + $"{exc__}", Array.Empty<object>()), 126);
			}

			if (!string.IsNullOrWhiteSpace(msg__)) {
				// Only text that starts with the recognized prefix is parsed. The parser returns
				// the link kind and fills both Guids through ref, which is why they start as
				// default.
				if (msg__.StartsWith(WelreLio._x__xx_xxx___x_xxxxx__xx.____x___x_x_xxxxxx_x.__x_xx__x____xxx___xxxxx)) {
					Guid brainId__ = default;
					Guid id__ = default;
					WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxxx__x__x_x__xx__xxx tpl__ = WelreLio._x__xx_xxx___x_xxxxx__xx.____x___x_x_xxxxxx_x.__x_x_x_x_xx___x___x_x_(msg__, ref brainId__, ref id__);

					if (tpl__ == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxxx__x__x_x__xx__xxx.ThtId) {
						// The lookup stays in the current base object only when its id equals the
						// brain id taken from the link. Otherwise the other sources in the else
						// branch are searched.
						if (__xx_xxx__xxx_x_xx_x_x.____xx____xx_xx__xx_ is object && ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)__xx_xxx__xxx_x_xx_x_x.____xx____xx_xx__xx_)._xxxx____x__xx____x_x_x == brainId__) {
							WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxxx_x___xx__x_x_xx_ result__ = ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)__xx_xxx__xxx_x_xx_x_x.____xx____xx_xx__xx_).__x_x____xxx___xxx_x_xxx(id__);

							// If the lookup fails, no branch returns, and control reaches the '/'
							// split below. An unresolved link is then still inserted, using its
							// last path segment as the display text.
							if (result__.___xxx___xxx__xx______x()) {
								string title__ = result__.Thought._x__xx_xxxxxx____xxxxx_x;

								// Inserted text is built from fixed pieces around the escaped
								// title and the original clipboard text. The title is passed
								// through the Ixlerio formatter with true before it is joined.
								view__.__xx__xxx__x__x_x__xxxx_.__x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(___xx__x_x___xx__x_xxx_x("ò", "èþB\u007F\u0014µö") + Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_._x__xx__x_x_x__x__x___x_(title__, true) + ___xx__x_x___xx__x_xxx_x("\u0012~", "v\u00A0\u0087°/¢ÆaX") + msg__ + ___xx__x_x___xx__x_xxx_x("ñÕ", "Þ_ÆÓÍ"), out _, false);
								return true;
							}
						}
						else {
							// The search list starts with the primary id. The filter adds only
							// entries whose id differs from it and whose flag is set, so the
							// primary id is searched first and only once.
							List<Guid> toLoad__ = new List<Guid>
							{
								___xxxx_x_x_xx__x_____x.__xx__xxx_xx_x___x___
							};
							toLoad__.AddRange(System.Linq.Enumerable.Select<WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__xxx, Guid>(System.Linq.Enumerable.Where<WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__xxx>(___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x.____xxxxxx_______xxx____, (WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__xxx info__) => info__.__xxx_x___xx__xxxxx_x_xx != ___xxxx_x_x_xx__x_____x.__xx__xxx_xx_x___x___ && info__.__xx_x__xxxxxxxxxx_x_x_), (WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__xxx info__) => info__.__xxx_x___xx__xxxxx_x_xx));

							foreach (Guid xId__ in toLoad__) {
								// SingleOrDefault returns null when no candidate has the brain id
								// and throws InvalidOperationException when more than one does.
								// The first source that yields a found item ends the method.
								WelreLio.____xxxxx_x_x__x_x___._xxxx____x_xx__xx____x xThought__ = System.Linq.Enumerable.SingleOrDefault<WelreLio.____xxxxx_x_x__x_x___._xxxx____x_xx__xx____x>(___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x.___x___xx__x_____xx_x_x(xId__, true, true, false), (WelreLio.____xxxxx_x_x__x_x___._xxxx____x_xx__xx____x candidate__) => candidate__.___xxx____xxx___xx__x___ == brainId__);
								if (xThought__ is object) {
									WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxxx_x___xx__x_x_xx_ result__ = xThought__.___xxxxxxxx__xx______x.__x__xx_____x___xxxx_x__(brainId__, id__);

									if (result__.___xxx___xxx__xx______x()) {
										string ttid__ = result__.Thought._x__xx_xxxxxx____xxxxx_x;

										view__.__xx__xxx__x__x_x__xxxx_.__x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(___xx__x_x___xx__x_xxx_x("\u0088", "") + Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_._x__xx__x_x_x__x__x___x_(ttid__, true) + ___xx__x_x___xx__x_xxx_x(" ¬", "") + msg__ + ___xx__x_x___xx__x_xxx_x("\u0087¿", ""), out _, false);
										return true;
									}
								}
							}
						}
					}
					else if (tpl__ == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxxx__x__x_x__xx__xxx.LocalThtId) {
						// This link kind is looked up in the current base object without comparing
						// brain ids. A failed lookup also falls through to the '/' split.
						WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxxx_x___xx__x_x_xx_ result__ = ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)__xx_xxx__xxx_x_xx_x_x.____xx____xx_xx__xx_).__x_x____xxx___xxx_x_xxx(id__);

						if (result__.___xxx___xxx__xx______x()) {
							string title__ = result__.Thought._x__xx_xxxxxx____xxxxx_x;

							view__.__xx__xxx__x__x_x__xxxx_.__x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(___xx__x_x___xx__x_xxx_x("õ", "") + Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_._x__xx__x_x_x__x__x___x_(title__, true) + ___xx__x_x___xx__x_xxx_x("\u0005w", "") + msg__ + ___xx__x_x___xx__x_xxx_x("\u0081¥", "Û{§©\u0086ÂÌÄ\u0002W@o"), out bool __, false);
							return true;
						}
					}

					// The display text is the last '/'-separated segment: "a/b/c" gives "c", and
					// text with no '/' is used whole. The full clipboard text is also embedded in
					// the inserted string.
					string[] bits__ = msg__.Split('/');

					if (bits__.Length > 0) {
						string lastBit__ = bits__[bits__.Length - 1];
						string msg2__ = ___xx__x_x___xx__x_xxx_x("á", "53À\u0091Zt:") + Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_._x__xx__x_x_x__x__x___x_(lastBit__, true) + ___xx__x_x___xx__x_xxx_x("\u009Dï", "\u0082\nØ[fð¢ì&\u001C") + msg__ + ___xx__x_x___xx__x_xxx_x("\u0008\"", "ó½\u0089å%.\u001E!ªþw`");

						view__.__xx__xxx__x__x_x__xxxx_.__x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(msg2__, out _, false);
						return true;
					}
				}
				else if (view__.__xx__xxx__x__x_x__xxxx_._xx_x__xx_x_x__x_()) {
					return true;
				}
			}
			else if (view__.__xx__xxx__x__x_x__xxxx_._xx_x__xx_x_x__x_()) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Steps run in a fixed order, and each successful step returns at once. First, if the
		/// view's structured flag is set, clipboard binary data is imported into the shared target.
		/// Second, each platform-list entry goes to the processor, followed by one finishing call.
		/// Third, the text paste is tried; the &amp;&amp; means it only runs when its flag is set.
		/// The platform default paste runs only when nothing earlier returned.
		/// </summary>
		protected override void __xxx_xx__x_xx__x_____x_(____x__x_xx_x____xxx___x ____x___xx_xxx_xxx_xxxxx) {
			if (_x___x_x_xx_x_x_x_x____) {
				if (_x_______xxxx_xxx______x()) {
					__xx__x_x__x_xxxx______x(__xx_xxx__xxx_x_xx_x_x._x_x_x____xx_xx__x_xx_x);
					return;
				}
				else if (__x_x_xxxxxxx_x__x___x()) {
					foreach (WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x__xxx_xx_xx_xxx__ ttidUseInfo__ in ___xxxx_x_x_xx__x_____x.Platform._xx_xx____xxxxxx_xxx__()._xxxxx__x_x_x_x_x_xxx___) {
						// Each platform-list entry is handed to the processor together with the
						// shared target. The finishing call runs once after the loop, even for an
						// empty list.
						___xxxx_x_x_xx__x_____x.__xx__xxx_x_x_x__xx_xx__._xxx_______xx_xxxx_x__x(__xx_xxx__xxx_x_xx_x_x._x_x_x____xx_xx__x_xx_x, ttidUseInfo__);
					}
					___xxxx_x_x_xx__x_____x.__xx__xxx_x_x_x__xx_xx__.__xx___xx_____xx_xx__xx();
					return;
				}
			}
			if (_x_x_x_x___xxxx_xx_xx_xx && _x_x__xxxxx_x_xx_x_xx_()) {
				return;
			}
			___xxxx_x_x_xx__x_____x.Platform._xxx__x__xx_x_x_______x();
		}
		/// <summary>
		/// Static status text for binary data, with no view flag checks. Null bytes, a null parse
		/// and zero items are each logged and return an empty string. One item gives a label, a
		/// separator and its title; several give a string formatted with the count.
		/// </summary>
		public static string __xx_x__x__x__xxx_x__x() {
			byte[] data__ = (byte[])DistribHelpers._x__xxxx_x__xxxxx_xx__xx(___xxxx_x_x_xx__x_____x._xxx_____xx______x_x____);
			if (data__ == null) {
				__x_x__x_xxx__x_xx_x._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xx__x_x___xx__x_xxx_x("£\u0096ixssVj\\^N'#2(\u0005*\u001A\u0018\u0019èî²úÏÉÚÔÕ\u00AD¹ñèÿ\u0092\u0085\u009B\u008Edbek1", "gã^Né\u0011\u007F"), Array.Empty<object>()), 213);
				return "";
			}
			WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___ thoughts__ = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___.__xx______xx_xxx____x_xx(data__);
			if (thoughts__ is null) {
				__x_x__x_xxx__x_xx_x._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xx__x_x___xx__x_xxx_x("", "\u0088&8sYl"), Array.Empty<object>()), 218);
				return "";
			}
			var count__ = System.Linq.Enumerable.Count<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(thoughts__._xx___x_x_xx_x_x_xxxxxx);

			if (count__ == 1) {
				return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(___xx__x_x___xx__x_xxx_x("ø\u00AD¤½¶°\u0081Â¶\u009Ek}>G\u007FVXVn)':15\u0010", "?\u000E¼±\u0007ð"), 0, false) + ___xx__x_x___xx__x_xxx_x("\u0006", "d 4mø\u009C¹S\u0017¡íV") + System.Linq.Enumerable.First<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(thoughts__._xx___x_x_xx_x_x_xxxxxx)._x__xx_xxxxxx____xxxxx_x;
			}
			else if (count__ > 1) {
				return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(___xx__x_x___xx__x_xxx_x("ÔñÈÁÒÔ¥æ\u008A²´\u0090Å¢\u0098r|jBuK^UQ4\u0018\u001E9)\u0011\u000B\u001D", "ölòAp"), count__.ToString());
			}
			__x_x__x_xxx__x_xx_x._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xx__x_x___xx__x_xxx_x("", "\u008A#v£Cv"), Array.Empty<object>()), 227);
			return "";
		}
		/// <summary>
		/// Transforms each character of the first argument. The key is the sum of the first four
		/// characters of the second argument. Character i is XORed with (key + i * 7) % 255, since
		/// the modulo binds before the XOR. For example, with key 100, character 2 is XORed with
		/// (100 + 14) % 255 = 114.
		/// </summary>
		private static string ___xx__x_x___xx__x_xxx_x(string _x_x_x__x___xxxx_xxxx, string _x_xxxxxx_x_x_xx_x_x_xx_) {
			char key = (char)(_x_xxxxxx_x_x_xx_x_x_xx_[0] + _x_xxxxxx_x_x_xx_x_x_xx_[1] + _x_xxxxxx_x_x_xx_x_x_xx_[2] + _x_xxxxxx_x_x_xx_x_x_xx_[3]);
			char[] chars = _x_x_x__x___xxxx_xxxx.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
			}
			return new string(chars);
		}
		/// <summary>
		/// Count-based status text for the platform list, mirroring the binary version. Only the
		/// plural branch passes the count as an argument.
		/// </summary>
		public static string _xxxxx_x__x____xx__xx__() {
			int count__ = ___xxxx_x_x_xx__x_____x.Platform._xx_xx____xxxxxx_xxx__()._xxxxx__x_x_x_x_x_xxx___.Count;

			if (count__ == 1) {
				return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(___xx__x_x___xx__x_xxx_x("", "OÎ@\u001CÀî"), 0, false);
			}
			return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(___xx__x_x___xx__x_xxx_x("$\u0015\u0019\u000B«ÜòéÕÍâÃÑ°¢¢µ\u0085¦\u009A\u0081\u009Dgc\u007F|NS]", "ÊÃÑ\t"), count__.ToString());
		}
		/// <summary>
		/// Returns the first parsed item and, through the out parameter, the collection's
		/// __xxxxxx_x_xx______x___ value. The out value is reset to null first, so every failed
		/// path leaves null in both the return value and the out value. Each failure is logged.
		/// </summary>
		public static WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ ___xxxx____x__xx_x___x__(out string _x____xx_____x_xxxxxxxx) {
			_x____xx_____x_xxxxxxxx = null;
			byte[] data__ = (byte[])DistribHelpers._x__xxxx_x__xxxxx_xx__xx(___xxxx_x_x_xx__x_____x._xxx_____xx______x_x____);
			if (data__ == null) {
				__x_x__x_xxx__x_xx_x._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xx__x_x___xx__x_xxx_x("!\u0014ìÿöðëåÁÝË\u00A0¦±¥º§\u0099\u009D\u009Enl0tqKXRS/;of}\u0010\u0003\u001D\u000Cçïúæ²", ""), Array.Empty<object>()), 256);
				return null;
			}
			WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___ thoughts__ = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___.__xx______xx_xxx____x_xx(data__);
			if (thoughts__ is null) {
				__x_x__x_xxx__x_xx_x._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xx__x_x___xx__x_xxx_x("", "Wõ7ÒÙ\u0095¤<m"), Array.Empty<object>()), 261);
				return null;
			}
			if (System.Linq.Enumerable.Count<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(thoughts__._xx___x_x_xx_x_x_xxxxxx) >= 1) {
				_x____xx_____x_xxxxxxxx = thoughts__.__xxxxxx_x_xx______x___;
				return System.Linq.Enumerable.First<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(thoughts__._xx___x_x_xx_x_x_xxxxxx);
			}
			__x_x__x_xxx__x_xx_x._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xx__x_x___xx__x_xxx_x("ÏÊÆÅÐÖ±\u008F¿³\u0091\u008A\u0080\u0097\u008FaNftEDJ\u0016^+%&8\t\t\u001DUL£þù÷êÁÅÀÈì", ""), Array.Empty<object>()), 269);
			return null;
		}
		/// <summary>
		/// Convenience overload that reads the clipboard bytes itself. Null data returns silently,
		/// with no log. The import always goes ahead with the final flag false.
		/// </summary>
		public static void __xx__x_x__x_xxxx______x(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.IAttachmentSource _x__xx_x__xxxx__xx__x) {
			byte[] data__ = (byte[])DistribHelpers._x__xxxx_x__xxxxx_xx__xx(___xxxx_x_x_xx__x_____x._xxx_____xx______x_x____);
			if (data__ == null) {
				return;
			}
			__xx__x_x__x_xxxx______x(_x__xx_x__xxxx__xx__x, data__, false);
		}
		/// <summary>
		/// Imports serialized bytes into the given attachment source. If the platform flag is
		/// clear, it shows a message built from two localized strings and stops. It also returns
		/// silently when the data names a source that is not the fixed static value and matches no
		/// entry with its flag set. Otherwise it attaches through the base object and reports only
		/// the first error.
		/// </summary>
		public static void __xx__x_x__x_xxxx______x(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.IAttachmentSource _x__xx_x__xxxx__xx__x, byte[] _xx__xxx__xxxx_x_x__xxxx, bool ___x_xxx____x_x_x___x_ = false) {
			if (!___xxxx_x_x_xx__x_____x.__x_x____x_x__x__xxxxxx_) {
				___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(___xx__x_x___xx__x_xxx_x("½qot]{OY]T,g\u0005'9\u0017\r\u0017\u001FÕçßäò", "ñÐjÎ"), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(___xx__x_x___xx__x_xxx_x("ÌãýúãÉÝÏ«¦¾ù\u009D\u008A\u009C\u008A»lm@vmQIgR.=(>)\u0017\"\u001C)òè", "yÍÓo®äk"), 0, false));
				return;
			}
			WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___ ___xxx____x_x_xxx____x_x = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___.__xx______xx_xxx____x_xx(_xx__xxx__xxxx_x_x__xxxx);
			// The data passes if its source id equals the fixed static value on
			// _____x__x_________x__xxx. Otherwise there must be an entry with the same id whose
			// flag is set.
			if (___xxx____x_x_xxx____x_x._____x____x_x_xx_x_xxx_._x_x___xx__x__________x != WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__xxx._x___xxxxx__x__xx__xx__x && !System.Linq.Enumerable.Any<WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__xxx>(___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x.____xxxxxx_______xxx____, (WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__xxx _x___x_xx__xxx___xx____x) => {
				return _x___x_xx__xxx___xx____x.__xxx_x___xx__xxxxx_x_xx == ___xxx____x_x_xxx____x_x._____x____x_x_xx_x_xxx_._x_x___xx__x__________x && _x___x_xx__xxx___xx____x.__xx_x__xxxxxxxxxx_x_x_;
			})) {
				return;
			}
			if (___xxx____x_x_xxx____x_x is null) {
				return;
			}
			WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<WelreLio._x__xx_xxx___x_xxxxx__xx._xxx__xx_x__xx_x_xxxx_x> result__ = ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)__xx_xxx__xxx_x_xx_x_x.____xx____xx_xx__xx_).____xxxxx_x__x___xx___xx(_x__xx_x__xxxx__xx__x.Id, ___xxx____x_x_xxx____x_x, false, ___x_xxx____x_x_x___x_);
			if (result__.___xxx_x____xxx_xxx__xx_()) {
				___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(___xx__x_x___xx__x_xxx_x("~_2;.18J.\u0016\u0010ô©Þôï×ÏåÐÐ³ª¼¯", "\nÂ®·\u0011±!8\u008E"), 0, false), result__.Errors[0]);
				return;
			}
			// When the returned item's flag is set, a form is built for it and shown with the
			// base's owner. If the form then holds a result, it is loaded against the parsed
			// collection's source. A load failure shows its first error.
			if (result__.Item._x_x___x__xx_x_x_x_x__xx) {
				___xx____x__x__xx_x__ editForm__ = new ___xx____x__x__xx_x__(result__.Item);

				editForm__._x__xx__x_x___x_____x_(__xx_xxx__xxx_x_xx_x_x.__xx_xx__x__x_x_xx_xxx_);
				if (editForm__._xx_xx__x_x___xx___x_x__ is object) {
					WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___> loadResult__ = ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)__xx_xxx__xxx_x_xx_x_x.____xx____xx_xx__xx_)._xxx__xxx__xx___xx_xxx_(___xxx____x_x_xxx____x_x.__xx______x_x____x_xx__x, editForm__._xx_xx__x_x___xx___x_x__, false);
					if (loadResult__.___xxx_x____xxx_xxx__xx_()) {
						___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(___xx__x_x___xx__x_xxx_x("\u000E/\"+>\u0001\u0008Z>æàä¹ÎÄßÇß\u0095\u00A0\u00A0£º\u008C\u009F", "\u009D¼,¼\r"), 0, false), loadResult__.Errors[0]);
						return;
					}
				}
			}
		}
		/// <summary>
		/// Overridden to report false, whatever the state.
		/// </summary>
		public override bool ____x_xxxxx_x_xx_x_xx {
			get {
				return false;
			}
		}
		/// <summary>
		/// One logger is shared by every instance and by the static methods. It is created once
		/// when the type initializes, under a name produced by the character transform above.
		/// </summary>
		private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger __x_x__x_xxx__x_xx_x = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(___xx__x_x___xx__x_xxx_x("ñÄÖø³©¦¸ó\u00A0\u008E\u0081\u0092ug\u007F8^KF_X.#={\u000C\u0002\u0019\u0005\u001D<éàùúÌÍ", "ªm9TË¥Ôú"));
	}
}
