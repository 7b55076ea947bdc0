/*
 * Builds the list of selectable entries for a picker from a tree of typed nodes and passes that
 * list to an inherited method. The constructor keeps the source, and then BuildItems may add two
 * fixed entries. AddItems then walks the tree depth-first, adding each node before its children
 * and lengthening a text prefix by Indent at each level, so nesting shows in the displayed text.
 * Each entry takes its name, Id, thickness and color from its node, falling back to the given
 * default color. An entry is marked selected when its Id matches that of the selected type.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_ {

	public class ___x____xxx_____x______x : _xx___xx_____x_xxx___x_x {

		protected WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx _x___xxxx__xx_x_____x_x_;

		/// <summary>
		/// Instance field initializers run before the base constructor and before BuildItems, so
		/// these three strings are ready when the fixed items are built.
		/// </summary>
		private string firstItemText = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("", "M\u0092Ú\u001EG.¡"), 0, false);
		private string secondItemText = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("", "ìÃ¬c¦\u008E?Â@u"), 0, false);
		/// <summary>
		/// Compared with selectedKey to decide whether the first fixed item starts out selected.
		/// </summary>
		private string firstItemKey = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("\u008D¹¶²\u008A\u008BÝ®jfepvQ|AU1-=\"4\u0001\u0018\\-ù÷ë", "Üä7ÐÎÇÛfh\u008Dâ"), 0, false);

		public ___x____xxx_____x______x(Xwt.Widget owner, Xwt.Rectangle position, Xwt.WindowFrame parentWindow, WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx source, System.Collections.Generic.List<WelreLio.___x_xxx_x__x_x_____xxx.___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>> types, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x selectedType, Xwt.Drawing.Color defaultColor, string selectedKey, bool includeFixedItems) : base(owner, position, parentWindow, source, null, true) {
			// The source is kept in the protected field before BuildItems runs.
			_x___xxxx__xx_x_____x_x_ = source;
			BuildItems(types, selectedType, defaultColor, selectedKey, includeFixedItems);
		}

		private void BuildItems(System.Collections.Generic.List<WelreLio.___x_xxx_x__x_x_____xxx.___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>> types, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x selectedType, Xwt.Drawing.Color defaultColor, string selectedKey, bool includeFixedItems) {
			System.Collections.Generic.List<_x_x_xx_x__xxx__xxx_x__> items = new System.Collections.Generic.List<_x_x_xx_x__xxx__xxx_x__>();
			// The two fixed items come ahead of all tree entries. Only the first one can start
			// selected, and only by key equality, never through selectedType.
			if(includeFixedItems) {
				items.Add(new _x_x_xx_x__xxx__xxx_x__(__xx_xxx__x_xx__x__xxx.__xx_xxxx_x_____xx__xxx_, __x_x____x_x___xx__xx_._x__xxxxx___xx___x___x, __xx_x___x__x__x_xx_x.__x____xx_x_x__x_x_xx___, (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx___x_x_x__x__xx__x_x) 0) { __x__xx_xxx_x_xx____xxx = firstItemText, ___xx_xxx__x__x_x__xxxx = selectedKey == firstItemKey });
				items.Add(new _x_x_xx_x__xxx__xxx_x__(__xx_xxx__x_xx__x__xxx._x__x__x___xx__x_xx___x, __x_x____x_x___xx__xx_._x__xxxxx___xx___x___x, __xx_x___x__x__x_xx_x.___xx_x__x_______xxx____, (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx___x_x_x__x__xx__x_x) 0) { __x__xx_xxx_x_xx____xxx = secondItemText });
			}

			// Top-level nodes start with an empty prefix, so they show their bare names.
			AddItems(items, types, "", selectedType, defaultColor);
			// The list is handed over only once it is complete, with fixed items first and tree
			// entries in depth-first order.
			__xxxx_x__xxxxx__xx__x__(items);
		}

		private void AddItems(System.Collections.Generic.List<_x_x_xx_x__xxx__xxx_x__> items, System.Collections.Generic.List<WelreLio.___x_xxx_x__x_x_____xxx.___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>> types, string prefix, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x selectedType, Xwt.Drawing.Color defaultColor) {
			foreach (WelreLio.___x_xxx_x__x_x_____xxx._xx____x____x_xxxx_x_xx<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x, System.Guid> node in types) {
				_x_x_xx_x__xxx__xxx_x__ item = new _x_x_xx_x__xxx__xxx_x__(__xx_xxx__x_xx__x__xxx.__xx_xxxx_x_____xx__xxx_, __x_x____x_x___xx__xx_._x__xxxxx___xx___x___x, __xx_x___x__x__x_xx_x._____xxxxx__xxxxxx_xxx_, (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx___x_x_x__x__xx__x_x) 0);
				item._xxxx_x_xx_x_xx__xxx__ = ((WelreLio.___x_xxx_x__x_x_____xxx.___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>) node).__x___x_x_xxxx___xxx_xx.Name;
				item.__x__xx_xxx_x_xx____xxx = prefix + item._xxxx_x_xx_x_xx__xxx__;
				// This Id is the one compared against selectedType further down.
				item._x_x_xxxx_xx_x_xx_x = ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____) ((WelreLio.___x_xxx_x__x_x_____xxx.___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>) node).__x___x_x_xxxx___xxx_xx).Id;
				// A node without its own color gets defaultColor, so every entry ends up with a
				// color value.
				if (((WelreLio.___x_xxx_x__x_x_____xxx.___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>) node).__x___x_x_xxxx___xxx_xx.____xx__xx_xx___xx_xx_x.HasValue) {
					item._xx_x_x____x_xx__x_xxxx = new System.Nullable<Xwt.Drawing.Color>(_x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(((WelreLio.___x_xxx_x__x_x_____xxx.___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>) node).__x___x_x_xxxx___xxx_xx.____xx__xx_xx___xx_xx_x.Value));
				} else {
					item._xx_x_x____x_xx__x_xxxx = new System.Nullable<Xwt.Drawing.Color>(defaultColor);
				}
				item.__xxx_xxx__x__x_x___x__ = ((WelreLio.___x_xxx_x__x_x_____xxx.___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>) node).__x___x_x_xxxx___xxx_xx.Thickness;

				// A null selectedType matches nothing. If the same Id appears more than once in
				// the tree, each of those entries is marked.
				if (selectedType != null && ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____) selectedType).Id == ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____) ((WelreLio.___x_xxx_x__x_x_____xxx.___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>) node).__x___x_x_xxxx___xxx_xx).Id) {
					item.___xx_xxx__x__x_x__xxxx = true;
				}

				// The parent is added before recursing, so its children follow it directly. A root
				// A with child B and grandchild C yields A, then Indent+B, then Indent+Indent+C.
				items.Add(item);
				AddItems(items, ((WelreLio.___x_xxx_x__x_x_____xxx.___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>) node)._xxx___xxx_xxx_x______xx, prefix + Indent, selectedType, defaultColor);
			}
		}

		/// <summary>
		/// XORs each character of data with a mask derived from key. The seed is the sum of the
		/// first four key characters, and the mask at position i is (seed + 7i) mod 255, which lies
		/// in 0..254. With a seed of 300, position 2 gets (300 + 14) % 255 = 59. The key needs at
		/// least four characters, and any after the fourth are ignored. Running the method again
		/// with the same key restores the input.
		/// </summary>
		private static string Unscramble(string data, string key) {
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				// % binds tighter than ^, so the mask is reduced before the XOR, and the result is
				// cast back to a char.
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Being static, this is set before any instance exists, so it is ready when AddItems
		/// builds prefixes.
		/// </summary>
		private static readonly string Indent = Unscramble("\u001Ffmt", "\u0018-\u007Fzw");
	}
}
