/*
 * Lists the tags of DesktopMainWindow.CurrentBrain as indented rows, each showing one of three
 * states (0, 1 or 2) through a mark label. __xx___xx___x_xx_x_xx_x_ sets each row's starting state
 * from the included and excluded id lists. It then walks the tag tree depth first, up to the row
 * limit ______x_x_x___xxxxx__, and sends every row's state event to ___x_xxxxxx_____xxx_xxx_. A
 * row without a tag heads the list: putting it in state 1 resets every tag row, and putting a tag
 * row in state 1 resets it. _x__xxxx_x_xx__xxxxx___ cycles its own state on a click and raises its
 * event.
 */
using System;
using System.Collections.Generic;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x_xx___x_x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public partial class ___xx___x__x__x_xxxxx__x : VBox
	{
		private partial class __xx___xx___x_xx_x_xx_x_ : _x_xxxx_xx_xx_x____x___
		{
			/// <summary>
			/// Reports a change as the row that changed, the shared list of all tag rows built so
			/// far, and the flag that row raised with its event.
			/// </summary>
			public delegate void SelectTag(_x__xxxx_x_xx__xxxxx___ tagItem, List<_x__xxxx_x_xx__xxxxx___> tagItems, bool isSelected);

			public __xx___xx___x_xx_x_xx_x_(Widget parent, List<Guid> includedTagIds, List<Guid> excludedTagIds)
				: base(parent, true)
			{
				var tags = DesktopMainWindow.CurrentBrain._xxxx_x_x_xx____x_x();
				if (tags._x__xx____xxx_xxx_xxxxx_ > 0)
				{
					// When the count is above the limit, a disabled row shows the limit and the
					// real count. AddTagItems then stops at the limit, so with a limit of 100 and
					// 250 tags only the first 100 tags in depth-first order get rows.
					if (tags._x__xx____xxx_xxx_xxxxx_ > ______x_x_x___xxxxx__)
					{
						var tooManyItem = new _x__xxxx_x_xx__xxxxx___(new __xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__(), ___xx___x__x__x_xxxxx__x._x__xxxx_x_xx__xxxxx___._x_x__x__x___x_xxx_xx.__x_xx_x__xxx__xxx__xx_x, 0, string.Format(__xx__x___x__x__x_x____x.GetText(DecodeText("!\u0016\tòéèó³àÂÁÉ¬¦·¼²\u0084§\u0090\u0080Aja`rWeWl^!>", "u\u001B\u009D>"), 0, false), ______x_x_x___xxxxx__, tags._x__xx____xxx_xxx_xxxxx_))
						{
							Sensitive = false,
							BackgroundColor = GuiColors._____x_x_x___x_____x
						};
						__x_xxxxx_xx___xxxx__x_x.PackStart(tooManyItem);
					}
					var tagItems = new List<_x__xxxx_x_xx__xxxxx___>();
					_x__xxxx_x_xx__xxxxx___ rootItem;
					// The root row's state comes from the id
					// _x_xxx_x_x__x_xxx__x_.__x__x___xx_xxx__xxxx. The included list is checked
					// first, so an id present in both lists gives state 1.
					if (includedTagIds.Contains(_x_xxx_x_x__x_xxx__x_.__x__x___xx_xxx__xxxx))
					{
						rootItem = new _x__xxxx_x_xx__xxxxx___(null, ___xx___x__x__x_xxxxx__x._x__xxxx_x_xx__xxxxx___._x_x__x__x___x_xxx_xx.__xxxxxxxxxx_x__x___x, 0);
					}
					else if (excludedTagIds.Contains(_x_xxx_x_x__x_xxx__x_.__x__x___xx_xxx__xxxx))
					{
						rootItem = new _x__xxxx_x_xx__xxxxx___(null, ___xx___x__x__x_xxxxx__x._x__xxxx_x_xx__xxxxx___._x_x__x__x___x_xxx_xx._xxx__x__x_x_x_xx_x_x_, 0);
					}
					else
					{
						rootItem = new _x__xxxx_x_xx__xxxxx___(null, ___xx___x__x__x_xxxxx__x._x__xxxx_x_xx__xxxxx___._x_x__x__x___x_xxx_xx.__x_xx_x__xxx__xxx__xx_x, 0);
					}
					__x_xxxxx_xx___xxxx__x_x.PackStart(rootItem);
					// Putting the root in state 1 clears each tag row. Each clear raises that
					// row's event with false, which reaches the callback but cannot clear the root
					// again, because the row is then in state 0.
					rootItem._x_x_xxxx_x_xx____x__x__ += delegate(bool isSelected)
						{
							if (rootItem._x__xx_xxx_x_xx__x_x__x_ == _x__xxxx_x_xx__xxxxx___._x_x__x__x___x_xxx_xx.__xxxxxxxxxx_x__x___x)
							{
								foreach (_x__xxxx_x_xx__xxxxx___ item in tagItems)
								{
									item._xx__xxx__x__xxxx____x_x();
								}
							}
							___x_xxxxxx_____xxx_xxx_(rootItem, tagItems, isSelected);
						};
					// Starts from the children of the tree's top node at depth 0. tagItems is
					// shared through the recursion, so the limit counts rows across all levels.
					AddTagItems(((_xx__xxx_xxx_xxxxx___x_x<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>)tags._xxx______xxx_____x_).__x_xxxx___x_xxx__x__xx, 0, includedTagIds, excludedTagIds, tagItems, rootItem);
					return;
				}
				// Reached only when there are no tags: a single coloured label takes the place of
				// any rows.
				__x_xxxxx_xx___xxxx__x_x.PackStart(new ______x_x_xxx______x__x(__xx__x___x__x__x_x____x.GetText(DecodeText("", "?;ýúãLÒ"), 0, false))
				{
					TextColor = GuiColors.____xxx_x___x__x_x__xx
				});
			}

			/// <summary>
			/// Adds rows in pre-order: each node's row is packed before its children, which are
			/// indented one level deeper.
			/// </summary>
			private void AddTagItems(List<_xx__xxx_xxx_xxxxx___x_x<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>> nodes, int depth, List<Guid> includedTagIds, List<Guid> excludedTagIds, List<_x__xxxx_x_xx__xxxxx___> tagItems, _x__xxxx_x_xx__xxxxx___ rootItem)
			{
				foreach (var node in nodes)
				{
					// The check runs before every row. Because tagItems is shared, once the limit
					// is reached each enclosing loop also returns on its next iteration.
					if (tagItems.Count >= ______x_x_x___xxxxx__)
					{
						return;
					}
					var tag = node.__xxx___xxxxx_x_xx_x_x;
					_x__xxxx_x_xx__xxxxx___ tagItem;
					if (includedTagIds.Contains(((__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)tag).Id))
					{
						tagItem = new _x__xxxx_x_xx__xxxxx___(tag, ___xx___x__x__x_xxxxx__x._x__xxxx_x_xx__xxxxx___._x_x__x__x___x_xxx_xx.__xxxxxxxxxx_x__x___x, depth);
					}
					else if (excludedTagIds.Contains(((__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)tag).Id))
					{
						tagItem = new _x__xxxx_x_xx__xxxxx___(tag, ___xx___x__x__x_xxxxx__x._x__xxxx_x_xx__xxxxx___._x_x__x__x___x_xxx_xx._xxx__x__x_x_x_xx_x_x_, depth);
					}
					else
					{
						tagItem = new _x__xxxx_x_xx__xxxxx___(tag, ___xx___x__x__x_xxxxx__x._x__xxxx_x_xx__xxxxx___._x_x__x__x___x_xxx_xx.__x_xx_x__xxx__xxx__xx_x, depth);
					}
					__x_xxxxx_xx___xxxx__x_x.PackStart(tagItem);
					tagItems.Add(tagItem);
					// The mirror of the root's handler: a tag row entering state 1 clears the root
					// row, and the root's own event then reaches the callback with false.
					tagItem._x_x_xxxx_x_xx____x__x__ += delegate(bool isSelected)
						{
							if (tagItem._x__xx_xxx_x_xx__x_x__x_ == ___xx___x__x__x_xxxxx__x._x__xxxx_x_xx__xxxxx___._x_x__x__x___x_xxx_xx.__xxxxxxxxxx_x__x___x)
							{
								rootItem._xx__xxx__x__xxxx____x_x();
							}
							___x_xxxxxx_____xxx_xxx_(tagItem, tagItems, isSelected);
						};
					AddTagItems(node.__x_xxxx___x_xxx__x__xx, depth + 1, includedTagIds, excludedTagIds, tagItems, rootItem);
				}
			}

			/// <summary>
			/// XORs each character with (x + 7·i) mod 255, where x is the sum of the key's first
			/// four characters held as a char. For example, a sum of 100 gives masks 100, 107 and
			/// 114 for the first three characters. Applying it twice with the same key returns the
			/// input.
			/// </summary>
			private static string DecodeText(string text, string key)
			{
				var x = (char)(key[0] + key[1] + key[2] + key[3]);
				var array = text.ToCharArray();
				for (int i = 0; i < array.Length; i++)
				{
					array[i] ^= (char)(((int)x + i * 7) % 255);
				}
				return new string(array);
			}
		}

		/// <summary>
		/// One row: a fixed-width mark label followed by a name label indented by depth, with the
		/// row's state held in _x__xx_xxx_x_xx__x_x__x_.
		/// </summary>
		private class _x__xxxx_x_xx__xxxxx___ : HBox
		{
			public delegate void StateChange(bool isSelected);

			public enum _x_x__x__x___x_xxx_xx
			{
				__x_xx_x__xxx__xxx__xx_x = 0,
				__xxxxxxxxxx_x__x___x = 1,
				_xxx__x__x_x_x_xx_x_x_ = 2
			}

			/// <summary>
			/// A public delegate field rather than an event: += adds a handler and = replaces all
			/// of them.
			/// </summary>
			public StateChange _x_x_xxxx_x_xx____x__x__;

			public _x_x__x__x___x_xxx_xx _x__xx_xxx_x_xx__x_x__x_ { get; private set; }

			public __xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ _xxx__x__xx_x__xx__x__xx { get; set; }

			private Label markLabel = new ______x_x_xxx______x__x { WidthRequest = 8 };

			private Label nameLabel = new ______x_x_xxx______x__x();

			public _x__xxxx_x_xx__xxxxx___(__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ tag, _x_x__x__x___x_xxx_xx state, int depth, string text = null)
			{
				markLabel.MarginLeft = 6;
				markLabel.MarginRight = 3;
				// State 2 moves the mark one pixel right and takes one pixel off the right margin,
				// so the margins still total 9 pixels as in the other states.
				if (state == _x_x__x__x___x_xxx_xx.__xxxxxxxxxx_x__x___x)
				{
					markLabel.Text = DecodeText("\u0080", "±ûz\u0083Gó×ºí<");
				}
				else if (state == _x_x__x__x___x_xxx_xx._xxx__x__x_x_x_xx_x_x_)
				{
					markLabel.Text = DecodeText("≍", "");
					markLabel.MarginLeft = 7;
					markLabel.MarginRight = 2;
				}
				PackStart(markLabel);
				// Name text priority is explicit text first, then the tag's name, and a localized
				// default only when both are absent.
				if (tag is null && text == null)
				{
					nameLabel.Text = __xx__x___x__x__x_x____x.GetText(DecodeText("<\u0010\u000Cìøå¶ÊÈÙÕÜ¥¬´", "¢zèhûËðµ,Ëõz¶=*["), 0, false);
				}
				else if (text != null)
				{
					nameLabel.Text = text;
				}
				else
				{
					nameLabel.Text = tag._xx__xxxxxx__x______xx;
				}
				// Indents 16 pixels per level, so depth 2 gives a 32 pixel margin.
				nameLabel.MarginLeft = 16 * depth;
				if (____x__xxxxxxx__xxxx_.IsMac)
				{
					nameLabel.ButtonPressed += OnButtonPressed;
				}
				PackStart(nameLabel);
				_x__xx_xxx_x_xx__x_x__x_ = state;
				_xxx__x__xx_x__xx__x__xx = tag;
				ButtonPressed += OnButtonPressed;
			}

			/// <summary>
			/// Cycles 0 to 1 to 2 and back to 0. A row without a tag goes from 1 straight to 0, so
			/// it never reaches state 2. The event is raised with true whatever state results.
			/// </summary>
			private void OnButtonPressed(object sender, ButtonEventArgs e)
			{
				e.Handled = true;
				if (_x__xx_xxx_x_xx__x_x__x_ == _x_x__x__x___x_xxx_xx.__x_xx_x__xxx__xxx__xx_x)
				{
					___x_x_x__xx___xx____x_x(_x_x__x__x___x_xxx_xx.__xxxxxxxxxx_x__x___x);
				}
				else if (_x__xx_xxx_x_xx__x_x__x_ == _x_x__x__x___x_xxx_xx.__xxxxxxxxxx_x__x___x && !(_xxx__x__xx_x__xx__x__xx is null))
				{
					___x_x_x__xx___xx____x_x(_x_x__x__x___x_xxx_xx._xxx__x__x_x_x_xx_x_x_);
				}
				else
				{
					___x_x_x__xx___xx____x_x(_x_x__x__x___x_xxx_xx.__x_xx_x__xxx__xxx__xx_x);
				}
				_x_x_xxxx_x_xx____x__x__(true);
			}

			/// <summary>
			/// Sets the state and the mark without raising the event, so no callback follows from
			/// this call.
			/// </summary>
			public void ___x_x_x__xx___xx____x_x(_x_x__x__x___x_xxx_xx value)
			{
				_x__xx_xxx_x_xx__x_x__x_ = value;
				markLabel.MarginLeft = 6;
				markLabel.MarginRight = 3;
				if (_x__xx_xxx_x_xx__x_x__x_ == _x_x__x__x___x_xxx_xx.__xxxxxxxxxx_x__x___x)
				{
					markLabel.Text = DecodeText("\u0093", "");
					return;
				}
				if (_x__xx_xxx_x_xx__x_x__x_ == _x_x__x__x___x_xxx_xx._xxx__x__x_x_x_xx_x_x_)
				{
					markLabel.Text = DecodeText("⋩", "cR7\u000FÍ®Ñ¥\u0088Váh\u0006");
					markLabel.MarginLeft = 7;
					markLabel.MarginRight = 2;
					return;
				}
				markLabel.Text = "";
			}

			/// <summary>
			/// Resets the row to state 0 and raises the event with false. A row already in state 0
			/// returns early and raises nothing.
			/// </summary>
			public void _xx__xxx__x__xxxx____x_x()
			{
				if (_x__xx_xxx_x_xx__x_x__x_ == _x_x__x__x___x_xxx_xx.__x_xx_x__xxx__xxx__xx_x)
				{
					return;
				}
				_x__xx_xxx_x_xx__x_x__x_ = _x_x__x__x___x_xxx_xx.__x_xx_x__xxx__xxx__xx_x;
				markLabel.Text = "";
				_x_x_xxxx_x_xx____x__x__(false);
			}

			private static string DecodeText(string text, string key)
			{
				var x = (char)(key[0] + key[1] + key[2] + key[3]);
				var array = text.ToCharArray();
				for (int i = 0; i < array.Length; i++)
				{
					array[i] ^= (char)(((int)x + i * 7) % 255);
				}
				return new string(array);
			}
		}

		private partial class _x__xxxxxxxxx__x_x___ : _x_xxxx_xx_xx_x____x___
		{
			/// <summary>
			/// Public delegate field of type SelectTime; assigning it with = replaces any handler
			/// set earlier.
			/// </summary>
			public SelectTime _x_xx_x_x____xxx_xx__xx;

			private Button _xxxx__xx_xx_xxxx_x_x_x_;

			internal __x_xx__xx_x_xx_xx__ _xxx__xxxxxxxxxxx__xxx__;

			internal __x_xx__xx_x_xx_xx__ _x__xx_xxxxxxx_x;

			internal __xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx _xxxxx_xxx_x_____x__xx;
		}
	}
}
