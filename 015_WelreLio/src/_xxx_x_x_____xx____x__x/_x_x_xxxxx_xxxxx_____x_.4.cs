/*
 * Builds a popup list of tag rows from a tag tree and keeps each row's three-state mark in step
 * with clicks. The popup constructor reads the tree and adds a disabled notice row when the tree
 * holds more entries than the row limit. It then adds one row with no tag and walks the tree
 * depth-first through AddTagItems, stopping at the limit. Each row cycles its state on click and
 * raises its StateChange delegate. The popup's handlers keep the tag-less row and the tag rows
 * from sitting in the second state together, then pass the change on through
 * _x_xx__xxx__xxxxx_xxxxx_.
 */
using System.Collections.Generic;
using WelreLio.garvabex._xx_xxx_xx_xxxxxxx_x;
using WelreLio.garvabex._xx__x_xxx_xx_____x__;
using WelreLio.garvabex;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio._xxx___xx__xxx__xx_xx_;
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x {
    public partial class _x_x_xxxxx_xxxxx_____x_ : VBox {
        private partial class _x_x___xx_x___x_xxxx_xx_ : _x__xx____xxx_xx_x__xx__ {
            /// <summary>
            /// Receives the row that changed, the shared list of tag rows (the tag-less row and the
            /// notice row are not in it), and touch, which is true when a click caused the change
            /// and false when a row was cleared from code.
            /// </summary>
            public delegate void SelectTag (_xxx_x_xx___x__xx__x_x item, List<_xxx_x_xx___x__xx__x_x> items, bool touch);

            public _x_x___xx_x___x_xxxx_xx_ (Widget anchor, List<System.Guid> primaryIds, List<System.Guid> secondaryIds) : base (anchor, true) {
				_xxx_x_xx___x__xx__x_x anyItem;
				List<_xxx_x_xx___x__xx__x_x> items;

				var tree = ((___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_)__xx____x_x_xxx_x_x__xx_.___x__xxx___xxx____x_xx)._xxxxxx_xx_xx__xx__xxx ();

				if (tree._____xx_____xxxx__x___x_ > 0) {
					// A notice row is added only when the count is strictly above the limit; the
					// localized text is formatted with the limit and the total count.
					if (tree._____xx_____xxxx__x___x_ > _xx_xxx_xx_xx_xxxx_x_x_x) {
						string moreText = string.Format (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (__xx_xx_xxxxxxxx__xxx_xx ("ÍâýæýÄÏ\u009FüÖµ½¸º\u009B\u0080\u009E\u0090³guUvM\\^Cq#\u00182=\u0012", "47ô Ã /P"), 0, false), _xx_xxx_xx_xx_xxxx_x_x_x, tree._____xx_____xxxx__x___x_);
						__xxx_x____xx_x_x_x__xxx.PackStart (new _xxx_x_xx___x__xx__x_x (new _xxxx__xxx__xxxxxxx_x (), _x_x_xxxxx_xxxxx_____x_._xxx_x_xx___x__xx__x_x._xx__x_xxx_x__xx_x_xxxx_.____x______xx__xx_x_xxx_, 0, moreText) { Sensitive = false, BackgroundColor = _x_xx____xxxxxxxx_xx__.__xxxx_xxx_x_x_x_x_xxx });
					}

					// Shared by every handler created below, so each one sees the full list once
					// the tree walk has finished.
					items = new ();

					// The tag-less row takes the second state if the fixed Id is in primaryIds,
					// otherwise the third state if it is in secondaryIds, otherwise the first;
					// primaryIds is checked first.
					if (primaryIds.Contains (_xxx_x__xx__xxx_xx____x._xx_xx_xx__xx_x_x__x____))
						anyItem = new (null, _x_x_xxxxx_xxxxx_____x_._xxx_x_xx___x__xx__x_x._xx__x_xxx_x__xx_x_xxxx_.__x_______x_x___x__, 0);

					else if (secondaryIds.Contains (_xxx_x__xx__xxx_xx____x._xx_xx_xx__xx_x_x__x____))
						anyItem = new (null, _x_x_xxxxx_xxxxx_____x_._xxx_x_xx___x__xx__x_x._xx__x_xxx_x__xx_x_xxxx_.__xxx__x__x_x__x__x____x, 0);

					else
						anyItem = new (null, _x_x_xxxxx_xxxxx_____x_._xxx_x_xx___x__xx__x_x._xx__x_xxx_x__xx_x_xxxx_.____x______xx__xx_x_xxx_, 0);

					__xxx_x____xx_x_x_x__xxx.PackStart (anyItem);
					// Clearing a tag row raises that row's handler with touch false, but the row
					// is then in the first state, so it does not clear this row again and the
					// updates stop there.
					anyItem.___x__xx_xxxxx_x_x_xxx__ += (touch) => {
						if (anyItem.__xxxxx_x____x_x_x__x == _x_x_xxxxx_xxxxx_____x_._xxx_x_xx___x__xx__x_x._xx__x_xxx_x__xx_x_xxxx_.__x_______x_x___x__)
							foreach (var item in items)
								item.__x__x_xxx__x_x_xx_____x ();

						_x_xx__xxx__xxxxx_xxxxx_.Invoke (anyItem, items, touch);
					};

					// The walk starts at the root's children with depth 0, so top-level tags get
					// no extra indent.
					AddTagItems (((__x____x_xx__xx_xx__x_<_xxxx__xxx__xxxxxxx_x>)tree._x__x_x_x_xxx_x_xx_x_x_x).__x_x____x_x__x_x__x_x_x,
						     0,
						     primaryIds,
						     secondaryIds,
						     items,
						     anyItem);

					// Returning here keeps the empty-tree label below from being added next to the
					// list.
					return;
                }

				// Reached only when the tree count is zero or less; the colored label is the
				// popup's only content.
				__xxx_x____xx_x_x_x__xxx.PackStart (new __x__x______x_xxxx_ (_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x (__xx_xx_xxxxxxxx__xxx_xx ("Z{V_R]$f\u00019\t\u0005\u000C\u0001<øîýá", "\u0005«\u0005aÁ¥´c"), 0, false)) { TextColor = _x_xx____xxxxxxxx_xx__._x_xx_x__x_x_xx_x_xxxx_x });
            }

			/// <summary>
			/// Pre-order recursion: each node's row is packed before its children's rows, which are
			/// one level deeper. The limit is checked before every add, so items never holds more
			/// rows than the limit, even across nested calls.
			/// </summary>
			private void AddTagItems (List<__x____x_xx__xx_xx__x_<_xxxx__xxx__xxxxxxx_x>> nodes,
			                          int depth,
			                          List<System.Guid> primaryIds,
			                          List<System.Guid> secondaryIds,
			                          List<_xxx_x_xx___x__xx__x_x> items,
			                          _xxx_x_xx___x__xx__x_x anyItem) {
	            foreach (var node in nodes) {
		            if (items.Count >= _xx_xxx_xx_xx_xxxx_x_x_x) {
			            return;
		            }

		            _xxxx__xxx__xxxxxxx_x tag = node.__x_xx__x_xxx_xxx_x__x__;

		            _xxx_x_xx___x__xx__x_x
			            item = primaryIds.Contains (tag.Id) ? new (tag, _x_x_xxxxx_xxxxx_____x_._xxx_x_xx___x__xx__x_x._xx__x_xxx_x__xx_x_xxxx_.__x_______x_x___x__, depth) :
			            secondaryIds.Contains (tag.Id) ? new (tag, _x_x_xxxxx_xxxxx_____x_._xxx_x_xx___x__xx__x_x._xx__x_xxx_x__xx_x_xxxx_.__xxx__x__x_x__x__x____x, depth) :
			            new (tag, _x_x_xxxxx_xxxxx_____x_._xxx_x_xx___x__xx__x_x._xx__x_xxx_x__xx_x_xxxx_.____x______xx__xx_x_xxx_, depth);

		            __xxx_x____xx_x_x_x__xxx.PackStart (item);
		            items.Add (item);
		            // A tag row reaching the second state clears the tag-less row, so that row and
		            // any tag row are never in the second state together.
		            item.___x__xx_xxxxx_x_x_xxx__ += (touch) => {
			            if (item.__xxxxx_x____x_x_x__x == _x_x_xxxxx_xxxxx_____x_._xxx_x_xx___x__xx__x_x._xx__x_xxx_x__xx_x_xxxx_.__x_______x_x___x__)
				            anyItem.__x__x_xxx__x_x_xx_____x ();

			            _x_xx__xxx__xxxxx_xxxxx_.Invoke (item, items, touch);
		            };
		            AddTagItems (node.__x_x____x_x__x_x__x_x_x,
		                         depth + 1,
		                         primaryIds,
		                         secondaryIds,
		                         items,
		                         anyItem);
	            }
            }

			static string __xx_xx_xxxxxxxx__xxx_xx (string value, string key) {
				// Simple decryption method
				char decryptionKey = (char) (key[0] + key[1] + key[2] + key[3]);

				char[] decryptedChars = value.ToCharArray ();

				// XOR decryption
				for (int i = 0; i < decryptedChars.Length; i++) {
					// For example, with decryptionKey 100, index 0 is XORed with 100, index 1 with
					// 107 and index 40 with (100 + 280) % 255 = 125. XORing twice with the same
					// value restores a char, so the method undoes its own output. The key must
					// hold at least four chars or the indexing throws, and the cast keeps only the
					// low 16 bits of the sum.
					decryptedChars[i] = (char) (decryptedChars[i] ^ ((decryptionKey + i * 7) % 255));
				}

				return new string (decryptedChars);
			}

		}

        private class _xxx_x_xx___x__xx__x_x : HBox {
            public _xx__x_xxx_x__xx_x_xxxx_ __xxxxx_x____x_x_x__x { get; private set; }
            public _xxxx__xxx__xxxxxxx_x _x__x__xxx_xxxx____x__ { get; set; }
            public delegate void StateChange (bool touch);
            public StateChange ___x__xx_xxxxx_x_x_xxx__;
            /// <summary>
            /// Fixed at 8 pixels wide, so the name column lines up whatever mark is shown.
            /// </summary>
            Label markLabel = new __x__x______x_xxxx_ () { WidthRequest = 8 };
            Label nameLabel = new __x__x______x_xxxx_ ();

            public _xxx_x_xx___x__xx__x_x (_xxxx__xxx__xxxxxxx_x tag, _xx__x_xxx_x__xx_x_xxxx_ state, int depth, string text = null) {
	            markLabel.MarginLeft = 6;
	            markLabel.MarginRight = 3;

	            if (state == _xx__x_xxx_x__xx_x_xxxx_.__x_______x_x___x__)
		            markLabel.Text = DecodeText ("q", "T¥5+ñ¥\u0003");
	            else if (state == _xx__x_xxx_x__xx_x_xxxx_.__xxx__x__x_x__x__x____x) {
					// The third state moves one pixel of margin from the right side to the left,
					// keeping the total at 9 so the name label stays aligned.
					markLabel.Text = DecodeText ("∵", "É¡6\u0085\u0014w");
					markLabel.MarginLeft = 7;
					markLabel.MarginRight = 2;
	            }

	            PackStart (markLabel);

	            // Explicit text wins over the tag's own name; with neither, the row shows the
	            // localized "(folder)" text.
	            if (tag == null && text == null) {
		            nameLabel.Text = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x ("(folder)", 0, false);
	            }
	            else if (text != null) {
		            nameLabel.Text = text;
	            }
	            else {
		            nameLabel.Text = tag.___xx_xxxxx_xx_x_xxxx_x_;
	            }

	            // Indent grows by 16 pixels per level, so a depth-2 row starts 32 pixels in.
	            nameLabel.MarginLeft = 16 * depth;

	            if (_x________xxxx_x_x_x__x.IsWindows) {
		            nameLabel.ButtonPressed += OnButtonPressed;
	            }

	            PackStart (nameLabel);

	            __xxxxx_x____x_x_x__x = state;
	            _x__x__xxx_xxxx____x__ = tag;

	            ButtonPressed += OnButtonPressed;
            }

			void OnButtonPressed (object sender, ButtonEventArgs e) {
				// Marking the event handled keeps the press from being handled again further up.
				e.Handled = true;

				// Clicks cycle first, second, third, then back to first. A row with no tag skips
				// the third state and goes from second straight back to first.
				if (__xxxxx_x____x_x_x__x == _xx__x_xxx_x__xx_x_xxxx_.____x______xx__xx_x_xxx_)
					_____xx_x_____xx__x_xx_x (_xx__x_xxx_x__xx_x_xxxx_.__x_______x_x___x__);

				else if (__xxxxx_x____x_x_x__x == _xx__x_xxx_x__xx_x_xxxx_.__x_______x_x___x__ && _x__x__xxx_xxxx____x__ != null)
					_____xx_x_____xx__x_xx_x (_xx__x_xxx_x__xx_x_xxxx_.__xxx__x__x_x__x__x____x);

				else
					_____xx_x_____xx__x_xx_x (_xx__x_xxx_x__xx_x_xxxx_.____x______xx__xx_x_xxx_);

				// Only a click reports touch true; the setter below raises no notification.
				___x__xx_xxxxx_x_x_xxx__(true);
			}

			/// <summary>
			/// Restores the default margins first, so leaving the third state also undoes its
			/// one-pixel shift.
			/// </summary>
			public void _____xx_x_____xx__x_xx_x (_xx__x_xxx_x__xx_x_xxxx_ value) {
				__xxxxx_x____x_x_x__x = value;

				markLabel.MarginLeft = 6;
				markLabel.MarginRight = 3;

				if (__xxxxx_x____x_x_x__x == _xx__x_xxx_x__xx_x_xxxx_.__x_______x_x___x__)
					markLabel.Text = DecodeText ("ª", "¼\u0008iS'cý·Q¢õ«ùæq*EE");

				else if (__xxxxx_x____x_x_x__x == _xx__x_xxx_x__xx_x_xxxx_.__xxx__x__x_x__x__x____x) {
					markLabel.Text = "⋑";
					markLabel.MarginLeft = 7;
					markLabel.MarginRight = 2;
				}
				else
					markLabel.Text = "";
			}

			/// <summary>
			/// Does nothing when already in the first state. Otherwise it raises StateChange with
			/// touch false so the listeners can tell this change came from code.
			/// </summary>
			public void __x__x_xxx__x_x_xx_____x () {
				if (__xxxxx_x____x_x_x__x == _xx__x_xxx_x__xx_x_xxxx_.____x______xx__xx_x_xxx_)
					return;

				__xxxxx_x____x_x_x__x = _xx__x_xxx_x__xx_x_xxxx_.____x______xx__xx_x_xxx_;

				markLabel.Text = "";

				___x__xx_xxxxx_x_x_xxx__ (false);
			}

			/// <summary>
			/// Same XOR transform as the popup's helper: the key char is the 16-bit sum of the
			/// first four key chars, and each char is XORed with (key + 7 × index) % 255.
			/// </summary>
			static string DecodeText (string value, string key) {
				char decryptionKey = (char) (key[0] + key[1] + key[2] + key[3]);

				char[] decryptedChars = value.ToCharArray ();

				for (int i = 0; i < decryptedChars.Length; i++) {
					decryptedChars[i] = (char) (decryptedChars[i] ^ ((decryptionKey + i * 7) % 255));
				}

				return new string (decryptedChars);
			}

			/// <summary>
			/// Rows cycle through these three members in declared order on click.
			/// </summary>
			public enum _xx__x_xxx_x__xx_x_xxxx_ {
				____x______xx__xx_x_xxx_,
				__x_______x_x___x__,
				__xxx__x__x_x__x__x____x
			}

		}

        private partial class _x__x_xxx___xx___x_xxx : _x__xx____xxx_xx_x__xx__ {
            /// <summary>
            /// Public so code outside this class can assign it; nothing here invokes it.
            /// </summary>
            public SelectTime __________________x_xxx;
            Button _____x__x___x__xx__x____;
            internal ______x__________xxx __xxxx___xxxx___x_xx__x_;
            internal ______x__________xxx _xxx_xx__x__xx_x_x__x;
            internal __x_x___xx_xx_xxxxx __x__x_____x_xx___xx_x__;
		}
    }
}
