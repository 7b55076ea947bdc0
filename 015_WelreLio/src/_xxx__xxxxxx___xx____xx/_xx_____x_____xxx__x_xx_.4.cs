/*
 * Builds a popup list of tag rows, each with a three-state marker, indented by tree depth and
 * capped at a row limit, and keeps a tagless "all" row consistent with the tag rows. The popup
 * constructor reads the tag tree, sets each row's starting state from the included and excluded id
 * lists, and wires each row's state-change event to a shared selection method. A click moves a row
 * to its next state and raises the event with byUser true; a programmatic reset raises it with
 * false. Some short strings are stored XOR-encoded and decoded where they are used.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._x_x_xxx__xx__x_xxx_x___;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public partial class _xx_____x_____xxx__x_xx_ : VBox
	{
		private partial class _x__xxx___x_xx_xxx___x : __xx__xx_xx_xx_xx_x_x__x
		{
			public _x__xxx___x_xx_xxx___x(Widget anchor, List<Guid> includedIds, List<Guid> excludedIds)
				: base(anchor, true)
			{
				_x__xx_x__x_x_xx____x__ allRow;
				List<_x__xx_x__x_x_xx____x__> childRows;
				// The tag tree comes from the static object, cast before the call.
				__x__x_xxxxx_x__x__x_xx._xx__x_xx___x_x__xx_x_x tagTree = ((_x_x___xxxxx_x_x___x_xxx)______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_).___xx_x_____xxx_xx_x___();
				// With a count of zero no rows are built; only one coloured label is packed.
				if (tagTree.____xxx_x___xxx_xxx_xxx > 0)
				{
					// When the tree holds more tags than the limit, a disabled, coloured summary
					// row built from the limit and the total count is packed above the rows.
					if (tagTree.____xxx_x___xxx_xxx_xxx > ________x_xx___xxx_xx)
					{
						string summary = string.Format(_xx___x_xx__x__xx_xxxxx_.GetText("{0}...({1}/{2})", 0, false), ________x_xx___xxx_xx, tagTree.____xxx_x___xxx_xxx_xxx);
						_x__xx_x__x_x_xx____x__ summaryRow = new _x__xx_x__x_x_xx____x__(new ___xxxxx_x_xx___xx__xx_(), _x__xx_x__x_x_xx____x__.____xxxx___x_xx____x_._xx_x__xx____x__x_xx, 0, summary);
						summaryRow.Sensitive = false;
						summaryRow.BackgroundColor = _x_xxx_x_xxx_xx_xx__x_x_._xxx_x_xxxx_xxxxx_x__xx_;
						____x__x_xx______xx_x__x.PackStart(summaryRow);
					}
					// This list is shared through the whole recursion and collects every tag row
					// in packing order.
					childRows = new List<_x__xx_x__x_x_xx____x__>();
					// The "all" row has no tag. Its state comes from the special id, and the
					// included list is checked first, so an id in both lists counts as included.
					if (includedIds.Contains(___xx_x_x_x_x_xxxxxx__x_._x______x_______x_x_xx))
					{
						allRow = new _x__xx_x__x_x_xx____x__(null, _x__xx_x__x_x_xx____x__.____xxxx___x_xx____x_._xxxxx_xxxxx_x_x_x_xxxx_, 0);
					}
					else if (excludedIds.Contains(___xx_x_x_x_x_xxxxxx__x_._x______x_______x_x_xx))
					{
						allRow = new _x__xx_x__x_x_xx____x__(null, _x__xx_x__x_x_xx____x__.____xxxx___x_xx____x_._xx____xxxxx__xx__xx___x, 0);
					}
					else
					{
						allRow = new _x__xx_x__x_x_xx____x__(null, _x__xx_x__x_x_xx____x__.____xxxx___x_xx____x_._xx_x__xx____x__x_xx, 0);
					}
					____x__x_xx______xx_x__x.PackStart(allRow);
					// When the "all" row enters the second state, every tag row is reset. Each
					// reset raises that row's event with byUser false, but the row is then in the
					// first state, so it leaves the "all" row alone.
					allRow._xx____x__x___x_xx_xxxx += delegate(bool byUser)
					{
						if (allRow._x_xxxxxxxxxxxx_xxxx == _x__xx_x__x_x_xx____x__.____xxxx___x_xx____x_._xxxxx_xxxxx_x_x_x_xxxx_)
						{
							foreach (_x__xx_x__x_x_xx____x__ row in childRows)
							{
								row._x__x_x_____x____xx_xx_x();
							}
						}
						this.__xxx_x___xx_xx_xx__x_xx(allRow, childRows, byUser);
						return;
					};
					// The root's children start at depth 0, the same indent as the "all" row.
					AddChildRows(((__x_xx_x_____xxxxx_xxx<___xxxxx_x_xx___xx__xx_>)tagTree._xx____x__x_xx_xxx_x__x_).__xxx__x_xxxxx____xx_xxx, 0, includedIds, excludedIds, childRows, allRow);
					return;
				}
				____x__x_xx______xx_x__x.PackStart(new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(DecodeText("ð¡¸¡¸\u0087\u0082À»\u0093Pjuje_GFH", "wÇy\u0005EBüÌ"), 0, false))
				{
					TextColor = _x_xxx_x_xxx_xx_xx__x_x_._____xx____xx__xx_x_xxxx
				});
			}

			/// <summary>
			/// Walks the tree depth-first: each tag row is packed just before its subtree, in
			/// preorder. The limit is checked before each row is added, so rows never exceeds it. A
			/// break inside a nested call returns to the outer loops, which hit the same check on
			/// their next pass.
			/// </summary>
			private void AddChildRows(List<__x_xx_x_____xxxxx_xxx<___xxxxx_x_xx___xx__xx_>> nodes, int depth, List<Guid> includedIds, List<Guid> excludedIds, List<_x__xx_x__x_x_xx____x__> rows, _x__xx_x__x_x_xx____x__ allRow)
			{
				foreach (__x_xx_x_____xxxxx_xxx<___xxxxx_x_xx___xx__xx_> node in nodes)
				{
					_x__xx_x__x_x_xx____x__ row;
					if (rows.Count >= ________x_xx___xxx_xx)
					{
						break;
					}
					___xxxxx_x_xx___xx__xx_ tag = node._x_xxxx__xxxx____x_x;
					if (includedIds.Contains(tag.Id))
					{
						row = new _x__xx_x__x_x_xx____x__(tag, _x__xx_x__x_x_xx____x__.____xxxx___x_xx____x_._xxxxx_xxxxx_x_x_x_xxxx_, depth);
					}
					else if (excludedIds.Contains(tag.Id))
					{
						row = new _x__xx_x__x_x_xx____x__(tag, _x__xx_x__x_x_xx____x__.____xxxx___x_xx____x_._xx____xxxxx__xx__xx___x, depth);
					}
					else
					{
						row = new _x__xx_x__x_x_xx____x__(tag, _x__xx_x__x_x_xx____x__.____xxxx___x_xx____x_._xx_x__xx____x__x_xx, depth);
					}
					____x__x_xx______xx_x__x.PackStart(row);
					rows.Add(row);
					// The handler captures this iteration's row.
					row._xx____x__x___x_xx_xxxx += delegate(bool byUser)
					{
						// A tag row entering the second state resets the "all" row, which mirrors
						// the "all" row's own handler.
						if (row._x_xxxxxxxxxxxx_xxxx == _x__xx_x__x_x_xx____x__.____xxxx___x_xx____x_._xxxxx_xxxxx_x_x_x_xxxx_)
						{
							allRow._x__x_x_____x____xx_xx_x();
						}
						this.__xxx_x___xx_xx_xx__x_xx(row, rows, byUser);
						return;
					};
					AddChildRows(node.__xxx__x_xxxxx____xx_xxx, depth + 1, includedIds, excludedIds, rows, allRow);
				}
			}

			/// <summary>
			/// XORs each char with a mask that depends only on the key and the char's index.
			/// </summary>
			private static string DecodeText(string encoded, string key)
			{
				// Only the first four key chars are summed, so the key needs at least four and the
				// rest are ignored.
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = encoded.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					// The mask for index i is (seed + 7i) % 255. Running the function again with
					// the same key restores the input.
					chars[i] = (char)(chars[i] ^ ((int)seed + i * 7) % 255);
				}
				return new string(chars);
			}

			public delegate void SelectTag(_x__xx_x__x_x_xx____x__ row, List<_x__xx_x__x_x_xx____x__> rows, bool byUser);
		}

		private class _x__xx_x__x_x_xx____x__ : HBox
		{
			public enum ____xxxx___x_xx____x_
			{
				_xx_x__xx____x__x_xx,
				_xxxxx_xxxxx_x_x_x_xxxx_,
				_xx____xxxxx__xx__xx___x
			}

			public delegate void StateChange(bool byUser);

			/// <summary>
			/// Raised with true after a click and with false after a reset.
			/// </summary>
			public event StateChange _xx____x__x___x_xx_xxxx;

			public ____xxxx___x_xx____x_ _x_xxxxxxxxxxxx_xxxx { get; private set; }

			public ___xxxxx_x_xx___xx__xx_ _____xxxxx__x__x_xx_xxx_ { get; set; }

			/// <summary>
			/// Fixed width keeps the text column aligned whatever marker is shown.
			/// </summary>
			private Label stateLabel = new __xxx__x______x_x__x
			{
				WidthRequest = 8.0
			};

			private Label textLabel = new __xxx__x______x_x__x();

			public _x__xx_x__x_x_xx____x__(___xxxxx_x_xx___xx__xx_ tag, ____xxxx___x_xx____x_ state, int depth, string text = null)
			{
				// Default margins. The third state uses 7 and 2, shifting its marker one unit
				// right while keeping the same total.
				stateLabel.MarginLeft = 6.0;
				stateLabel.MarginRight = 3.0;
				if (state == ____xxxx___x_xx____x_._xxxxx_xxxxx_x_x_x_xxxx_)
				{
					stateLabel.Text = DecodeText("A", "drò\u00A0Qa\u0010S\u0083¬_g");
				}
				else if (state == ____xxxx___x_xx____x_._xx____xxxxx__xx__xx___x)
				{
					stateLabel.Text = DecodeText("⋛", "f¥1\u008CX&P");
					stateLabel.MarginLeft = 7.0;
					stateLabel.MarginRight = 2.0;
				}
				base.PackStart(stateLabel);
				// Explicit text wins over the tag's own text. With neither, a fixed localized
				// label is used.
				if (tag == null && text == null)
				{
					textLabel.Text = _xx___x_xx__x__xx_xxxxx_.GetText(DecodeText(",àüüèÕ\u0086úØÉ¥¬µ¼\u0084", "JjhaF\u0095Ùµe"), 0, false);
				}
				else if (text != null)
				{
					textLabel.Text = text;
				}
				else
				{
					textLabel.Text = tag._xxx___x_x___x__x_xxxx_x;
				}
				// Indent is 16 per level, so a row at depth 2 gets a margin of 32.
				textLabel.MarginLeft = 16 * depth;
				// On Windows, clicks on the label itself also go to the same handler.
				if (global::WelreLio.Common.RuntimeOptions.IsWindows)
				{
					textLabel.ButtonPressed += OnButtonPressed;
				}
				base.PackStart(textLabel);
				_x_xxxxxxxxxxxx_xxxx = state;
				_____xxxxx__x__x_xx_xxx_ = tag;
				this.ButtonPressed += OnButtonPressed;
			}

			/// <summary>
			/// Marks the click handled and advances the state, then raises the event with byUser
			/// true.
			/// </summary>
			private void OnButtonPressed(object sender, ButtonEventArgs e)
			{
				e.Handled = true;
				if (_x_xxxxxxxxxxxx_xxxx == ____xxxx___x_xx____x_._xx_x__xx____x__x_xx)
				{
					_xx__x__xx__x__xx____x(____xxxx___x_xx____x_._xxxxx_xxxxx_x_x_x_xxxx_);
				}
				else if (_x_xxxxxxxxxxxx_xxxx == ____xxxx___x_xx____x_._xxxxx_xxxxx_x_x_x_xxxx_ && _____xxxxx__x__x_xx_xxx_ != null)
				{
					_xx__x__xx__x__xx____x(____xxxx___x_xx____x_._xx____xxxxx__xx__xx___x);
				}
				else
				{
					_xx__x__xx__x__xx____x(____xxxx___x_xx____x_._xx_x__xx____x__x_xx);
				}
				_xx____x__x___x_xx_xxxx(true);
			}

			/// <summary>
			/// Sets the state and marker but raises no event; callers raise it themselves when
			/// needed.
			/// </summary>
			public void _xx__x__xx__x__xx____x(____xxxx___x_xx____x_ value)
			{
				_x_xxxxxxxxxxxx_xxxx = value;
				stateLabel.MarginLeft = 6.0;
				stateLabel.MarginRight = 3.0;
				if (_x_xxxxxxxxxxxx_xxxx == ____xxxx___x_xx____x_._xxxxx_xxxxx_x_x_x_xxxx_)
				{
					stateLabel.Text = DecodeText("\u0081", "lÊ+HEc\u0011ôKy\u0086$");
				}
				else if (_x_xxxxxxxxxxxx_xxxx == ____xxxx___x_xx____x_._xx____xxxxx__xx__xx___x)
				{
					stateLabel.Text = DecodeText("≇", "=\u0085<V\u0007Û>Ëõ\u009AL©i");
					stateLabel.MarginLeft = 7.0;
					stateLabel.MarginRight = 2.0;
				}
				else
				{
					stateLabel.Text = "";
				}
			}

			/// <summary>
			/// Returns early when the row is already in the first state, so no event is raised.
			/// </summary>
			public void _x__x_x_____x____xx_xx_x()
			{
				if (_x_xxxxxxxxxxxx_xxxx == ____xxxx___x_xx____x_._xx_x__xx____x__x_xx)
				{
					return;
				}
				_x_xxxxxxxxxxxx_xxxx = ____xxxx___x_xx____x_._xx_x__xx____x__x_xx;
				stateLabel.Text = "";
				_xx____x__x___x_xx_xxxx(false);
			}

			/// <summary>
			/// Same transform as the popup's copy.
			/// </summary>
			private static string DecodeText(string encoded, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = encoded.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					chars[i] = (char)(chars[i] ^ ((int)seed + i * 7) % 255);
				}
				return new string(chars);
			}
		}

		private partial class _xxxx_x_x__xxxx_x__xxxxx : __xx__xx_xx_xx_xx_x_x__x
		{
			public event SelectTime ___x_x_xx_x_xx_xx__x___x;

			private Button __xxx__x__xxx__x___x___;

			internal __xxxxxx_xx__x___xxx_ _x_xxx_xxxx____xxxxxxxx_;

			internal __xxxxxx_xx__x___xxx_ __x_xx_xxxxxx___xxxxxx_;

			internal _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ ___x_xx____x__xx_____;
		}
	}
}
