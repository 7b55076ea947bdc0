/*
 * Classifies a text span by finding a node for it and returning a result code with the node's Id.
 * A fresh lookup normalizes the text, finds the node and compares names. In one mode it also
 * consults a dictionary to block known words. Each outcome of that path is cached under the raw
 * text, and a fromCache call only reads the cache.
 */
using System;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x {
	public class _xx_xx_____x_x__xxx__xx_ : Ixlerio._x__x_x____x_xx__xx_xxx_ {

		public _xx_xx_____x_x__xxx__xx_(__x_xxx____xx_x_x__x_xxx lookup, Ixlerio.___x_x_x_xxxx_____xxxxxx dictionary,
			Boolean checkWordList) {
			this.lookup = lookup;
			this.dictionary = dictionary;
			this.checkWordList = checkWordList;
		}

		private __x_xxx____xx_x_x__x_xxx lookup;
		private Ixlerio.___x_x_x_xxxx_____xxxxxx dictionary;
		public __xx__x_xxx___xxxxxxx_x __x__x_xxxx___x___xx_x_x;
		public Guid _x_x__xxxx__xx___xxx__xx { get; set; }
		private Boolean checkWordList;
		const Int32 CacheFactor = 2;

		private Ixlerio.belretec._xx_x_xxxxx__xx_xxxxxx<String, Tuple<Ixlerio._x__x_x____x_xx__xx_xxx_._x_____xx____x_xx____x_, Object>> resultCache =
			new Ixlerio.belretec._xx_x_xxxxx__xx_xxxxxx<String, Tuple<Ixlerio._x__x_x____x_xx__xx_xxx_._x_____xx____x_xx____x_, Object>>(
				5000, 4);

		public override Ixlerio._x__x_x____x_xx__xx_xxx_._x_____xx____x_xx____x_ _x_x__x_x___xxxx_x__xxx(String text,
			out Object value, Boolean fromCache) {

			// In this mode every text answers Done with no value, and nothing is cached.
			if (this.__x__x_xxxx___x___xx_x_x == __xx__x_xxx___xxxxxxx_x._x____x___xxxx__x_xxxx_x) {
				value = null;
				return Ixlerio._x__x_x____x_xx__xx_xxx_._x_____xx____x_xx____x_.Done;
			}

			String normalized;
			WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x node;

			String lookupName;
			String nodeName;

			// A cache miss answers Done without storing anything, so only fresh lookups fill the
			// cache.
			if (fromCache) {
				Tuple<Ixlerio._x__x_x____x_xx__xx_xxx_._x_____xx____x_xx____x_, Object> cached;
				if (this.resultCache._x_x_xxxxxxx_x__x_xx___(text, out cached)) {
					value = cached.Item2;
					return cached.Item1;
				} else {
					value = null;
					return Ixlerio._x__x_x____x_xx__xx_xxx_._x_____xx____x_xx____x_.Done;
				}
			} else {
				normalized =
					WelreLio.___xx_xxx_________xx_x__._xxx_x_xx_____xxx_xx_xxx.__x_xxx__xxxx_x___xx_xx_(text,
						out lookupName);
				node = this.lookup.____x_xxx____xx_xxx_x__x(lookupName);
				// No node, or the node whose Id equals the excluded Id, counts as no match.
				if (node == null
				    || node.Id == this._x_x__xxxx__xx___xxx__xx) {
					value = null;
					this.resultCache._x___x______xxx___xx__x(text,
						new Tuple<Ixlerio._x__x_x____x_xx__xx_xxx_._x_____xx____x_xx____x_, Object>(Ixlerio._x__x_x____x_xx__xx_xxx_.
							_x_____xx____x_xx____x_.Done, null));
					return Ixlerio._x__x_x____x_xx__xx_xxx_._x_____xx____x_xx____x_.Done;
				}

				value = node.Id;
				nodeName = node.__x_x_xxx___x_x___x__x__;

				// Trailing characters are trimmed only when the node name differs from the text.
				if (text != nodeName) {
					nodeName = this.TrimTrailing(nodeName);
				}

				// A match means equal to the raw or normalized text, ignoring case; a found node
				// with another name yields NotEditable but still returns its Id.
				if (nodeName.Equals(text, StringComparison.InvariantCultureIgnoreCase)
				    || nodeName.Equals(normalized, StringComparison.InvariantCultureIgnoreCase)) {
					if (this.__x__x_xxxx___x___xx_x_x == __xx__x_xxx___xxxxxxx_x._x___x__xx_x_x__xx__xx
					    && this.dictionary != null) {
						// Single-character text stays blocked; special lookup names and single
						// characters skip the dictionary check.
						var isBlocked = text.Length == 1;
						var isSpecial = WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx.
							__x_x_xxx_x_x___xxx_x_x(lookupName);

						if (!isBlocked && !isSpecial) {
							var lowered = text.ToLower(System.Globalization.CultureInfo.CurrentCulture);
							var isUnknown = !this.dictionary._x_x_xxxx____x_xxxxx_xxx(lowered);
							// With checkWordList a known word is blocked only if the dictionary's
							// result for it plus a decoded suffix contains it; otherwise any known
							// word is blocked and unknown words pass.
							if (this.checkWordList) {
								if (!isUnknown) {
									isBlocked =
										this.dictionary._x_x__xx_xx___x_x___xx(lowered + Decode("Ʊ", ""))
											.Contains(
												lowered);
								}
							} else {
								isBlocked = !isUnknown;
							}
						}

						// A blocked match is cached and returned as NotEditable with no value.
						if (isBlocked) {
							this.resultCache._x___x______xxx___xx__x(text,
								new Tuple<Ixlerio._x__x_x____x_xx__xx_xxx_._x_____xx____x_xx____x_, Object>(Ixlerio._x__x_x____x_xx__xx_xxx_.
									_x_____xx____x_xx____x_.NotEditable, null));
							return Ixlerio._x__x_x____x_xx__xx_xxx_._x_____xx____x_xx____x_.NotEditable;
						}
					}

					this.resultCache._x___x______xxx___xx__x(text,
						new Tuple<Ixlerio._x__x_x____x_xx__xx_xxx_._x_____xx____x_xx____x_, Object>(Ixlerio._x__x_x____x_xx__xx_xxx_.
							_x_____xx____x_xx____x_.___xx_x_xx_x___x___x____xx, value));
					return Ixlerio._x__x_x____x_xx__xx_xxx_._x_____xx____x_xx____x_.___xx_x_xx_x___x___x____xx;
				} else {
					this.resultCache._x___x______xxx___xx__x(text,
						new Tuple<Ixlerio._x__x_x____x_xx__xx_xxx_._x_____xx____x_xx____x_, Object>(Ixlerio._x__x_x____x_xx__xx_xxx_.
							_x_____xx____x_xx____x_.NotEditable, value));
					return Ixlerio._x__x_x____x_xx__xx_xxx_._x_____xx____x_xx____x_.NotEditable;
				}
			}
		}

		/// <summary>
		/// The same per-character XOR as the link class's Decode.
		/// </summary>
		private static String Decode(String input, String key) {
			var seed =
				(Char) (key[0] + key[1] + key[2] +
				        key[3]);
			var chars = input.ToCharArray();
			for (var i = 0; i < chars.Length; i++) {
				chars[i] = (Char) (chars[i] ^
				                                                    (seed + i * 7) %
				                                                    255);
			}

			return new String(chars);
		}

		/// <summary>
		/// Cuts everything after the last character the helper rejects; if the last two pass and
		/// the third from the end fails, "abcde" becomes "abc". A name whose last character fails,
		/// or whose characters all pass, comes back unchanged.
		/// </summary>
		private String TrimTrailing(String name) {

			var end = name.Length;
			for (var i = name.Length - 1;
				i >= 0;
				i--) {
				if (!WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx.
					_xxx_x__x_xx_x__x__x_x_x(name[i])) {
					end = i + 1;
					break;
				}
			}

			if (end == name.Length) {
				return name;
			}

			return name.Remove(end);
		}
	}
}
