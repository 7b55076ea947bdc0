/*
 * Builds a checkbox list where the user picks thought types, shown as an indented tree, and link
 * types, shown as a flat list, and reports each change through two delegate-typed callbacks. The
 * constructor gets both type lists from a shared source, adds a heading and rows for each
 * non-empty list, and shows a notice when both are empty. Every checkbox is stored by Guid in one
 * dictionary, so later clicks can find related checkboxes and update their states. Display strings
 * are run through Unscramble before they are passed to GetText.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
	public partial class _x__xx_x___xxx___xx___ : VBox
	{
		private partial class _x__xx__xx_xx_x____xxxx : _xxx______x_xxx_x__x
		{
			/// <summary>
			/// Callback signature for thought-type changes; the type is null when the "all types"
			/// row was toggled, and selected is true only when the box is On.
			/// </summary>
			public delegate void SelectThoughtType(Guid id, ___xx_xxx____xx_x_x___xx<_x__x_xx____xx_xxxxx_> type, bool selected);

			public delegate void SelectLinkType(___xx_xxx____xx_x_x___xx<_xx___xx___xx___x__x__xx> type, bool selected);

			/// <summary>
			/// Maps each type Guid, plus the special "all" Guid, to its checkbox; a Guid seen twice
			/// is logged and gets no second row.
			/// </summary>
			Dictionary<Guid, CheckBox> _checkBoxes = new Dictionary<Guid, CheckBox>();

			public _x__xx__xx_xx_x____xxxx(Widget owner, List<Guid> selectedIds) : base(owner, true)
			{
				// The list reference is stored as is, so the pre-checked states below read the
				// caller's current selection.
				___xxxx__xxx___xx_x__xx_ = selectedIds;

				var thoughtTypeInfo = _x___x__x_xxx_xxx__x__xx.______xx_xxx_x_x_x__xxx.__x_xx____x__xxx___x_xx();
				var linkTypeInfo = _x___x__x_xxx_xxx__x__xx.______xx_xxx_x_x_x__xxx._____xxxx_x_x__xxxx__xxx();
				var thoughtTypes = thoughtTypeInfo._x__xx__x_xxx___xxxx_x_x._xx_xxx___x____x___x;
				var linkTypes = linkTypeInfo._x__xx__x_xxx___xxxx_x_x._xx_xxx___x____x___x;
				// The "all types" row is added before the tree so it sits at the top, and the tree
				// starts at level 0 with no selected parent.
				if (thoughtTypes.Count > 0)
				{
					_x_xxxxxxx____x___x__xxx.PackStart(new _x___xx__x_xx_____(_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("", ""), 0, false)) { BackgroundColor = ___xxxxxxx_x_xxx____xx_.__x_xx_xxx_______xx__x_x });

					AddAllThoughtTypesRow();
					ShowThoughtTypes(thoughtTypes, 0, false);
				}

				if (linkTypes.Count > 0)
				{
					_x_xxxxxxx____x___x__xxx.PackStart(new _x___xx__x_xx_____(_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("¾\u0096\u008Am{d9RLBXn88*%", "±à;\u001F£vÒú\u0013"), 0, false)) { BackgroundColor = ___xxxxxxx_x_xxx____xx_.__x_xx_xxx_______xx__x_x });

					ShowLinkTypes(linkTypes);
				}
				// Only when both lists are empty is a notice shown, in a different text color
				// instead of a header background.
				if (thoughtTypes.Count == 0 && linkTypes.Count == 0)
				{
					_x_xxxxxxx____x___x__xxx.PackStart(new _x___xx__x_xx_____(_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("(\t\0\tàïê¸ÓËÿËÉ¥´\u008B\u00ADµ\u0090\u009E", "|\u009A\u001D1nþ"), 0, false)) { TextColor = ___xxxxxxx_x_xxx____xx_.____x__x_xxxxx_xx_x____ });
				}
			}

			void AddAllThoughtTypesRow()
			{
				var hbox = new HBox();

				CheckBox _allTypes = new ___xxx__xxx__xxxxxx_x_(_xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("\u008F»¸\u008C\u0088\u0089Û¨ldg~HS~GS3/#,6\u0003\u001EZ.ìýéçûÁ", "\u0089oñàÂAß"), 0, false));

				// The "all" row starts checked only if the special Guid is already in the selected
				// list.
				if (___xxxx__xxx___xx_x__xx_.Contains(_xxx_x__xx__xx_x_x__xxxx._xx__x___x_xxx_x_____xxx))
					_allTypes.State = CheckBoxState.On;

				_allTypes.Clicked += (sender, e) =>
				{
					ThoughtTypeSelected(_xxx_x__xx__xx_x_x__xxxx._xx__x___x_xxx_x_____xxx, null, _allTypes);
				};
				// A press anywhere on the row toggles the box by hand and runs the same handler as
				// a direct click; Handled stops further handling of the press, and a disabled box
				// ignores row presses.
				hbox.ButtonPressed += (sender, e) =>
				{
					e.Handled = true;

					if (!_allTypes.Sensitive)
						return;

					if (_allTypes.State == CheckBoxState.On)
						_allTypes.State = CheckBoxState.Off;
					else
						_allTypes.State = CheckBoxState.On;
					ThoughtTypeSelected(_xxx_x__xx__xx_x_x__xxxx._xx__x___x_xxx_x_____xxx, null, _allTypes);

				};
				hbox.PackStart(_allTypes);
				_checkBoxes.Add(_xxx_x__xx__xx_x_x__xxxx._xx__x___x_xxx_x_____xxx, _allTypes);

				_x_xxxxxxx____x___x__xxx.PackStart(hbox);
			}

			/// <summary>
			/// Recursive, depth-first: each type's row is added before its children's rows, so
			/// children appear right under their parent.
			/// </summary>
			void ShowThoughtTypes(List<___xx_xxx____xx_x_x___xx<_x__x_xx____xx_xxxxx_>> types, int level, bool parentSelected = false)
			{
				foreach (var child in types)
				{
					// A repeated Guid is logged with code 1413 and skipped, subtree included,
					// because adding it to the dictionary again would throw.
					if (_checkBoxes.ContainsKey(child.__x_____x_x_xxxxxx_.Id))
					{
						___x__xx____x_xx___xx__.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx($"{Unscramble("5\u0006\u001D\u000Bòàþð¾ÁÙÃÖ¨«®¢¸Ä\u009F\u008B\u0089d(fr=", "")}{child.__x_____x_x_xxxxxx_.Id}{Unscramble("þÈÌ", "\u009D§a8xê\\")}{child.__x_____x_x_xxxxxx_.Name}"), 1413);
						continue;
					}

					var hbox = new HBox();

					CheckBox _linkType1 = new ___xxx__xxx__xxxxxx_x_(child.__x_____x_x_xxxxxx_.____x_xxxxxx_x__x_xx_xxx);
					// Indent grows with depth, e.g. level 2 gets twice the unit margin.
					_linkType1.MarginLeft = level * _x_xx__x_x__xx_______xx_;

					// For a selected type, checkboxes that already exist for the types listed by
					// __x_x_x__xx_xxx___x__x_ are set to Mixed; ones not yet created are left
					// alone.
					if (___xxxx__xxx___xx_x__xx_.Contains(child.__x_____x_x_xxxxxx_.Id))
					{
						_linkType1.State = CheckBoxState.On;

						foreach (var t in child.__x_x_x__xx_xxx___x__x_())
						{
							CheckBox _innerType = null;
							_checkBoxes.TryGetValue(t.__x_____x_x_xxxxxx_.Id, out _innerType);
							if (_innerType != null)
							{
								_innerType.State = CheckBoxState.Mixed;
							}
						}
					}
					else
					{
						// Under a checked parent an unselected child is shown checked but
						// disabled, so it can't be changed apart from its parent.
						if (parentSelected)
						{
							_linkType1.State = CheckBoxState.On;
							_linkType1.Sensitive = false;
						}
					}


					_linkType1.Clicked += (sender, e) =>
					{
						ThoughtTypeSelected(child.__x_____x_x_xxxxxx_.Id, child, _linkType1);
					};
					hbox.ButtonPressed += (sender, e) =>
					{
						e.Handled = true;

						if (!_linkType1.Sensitive)
							return;

						if (_linkType1.State == CheckBoxState.On)
							_linkType1.State = CheckBoxState.Off;
						else
							_linkType1.State = CheckBoxState.On;
						ThoughtTypeSelected(child.__x_____x_x_xxxxxx_.Id, child, _linkType1);

					};
					hbox.PackStart(_linkType1);
					_checkBoxes.Add(child.__x_____x_x_xxxxxx_.Id, _linkType1);

					_x_xxxxxxx____x___x__xxx.PackStart(hbox);
					// The child level is told whether this row ended up On, which decides if its
					// children are locked.
					if (_linkType1.State == CheckBoxState.On)
					{
						ShowThoughtTypes(child._xx_xxx___x____x___x, level + 1, true);
					}
					else
					{
						ShowThoughtTypes(child._xx_xxx___x____x___x, level + 1, false);
					}
				}
			}

			void ShowLinkTypes(List<___xx_xxx____xx_x_x___xx<_xx___xx___xx___x__x__xx>> types)
			{
				foreach (var child in types)
				{
					// Same duplicate guard as for thought types, logged with code 1467; link types
					// have no nesting, so no state spreads.
					if (_checkBoxes.ContainsKey(child.__x_____x_x_xxxxxx_.Id))
					{
						___x__xx____x_xx___xx__.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx($"{Unscramble("", "2\u000Bk«¼ÖÒ\r\u009CÞÌ±\u0019")}{child.__x_____x_x_xxxxxx_.Id}{Unscramble("ÕÑ$", "þ\u0084Æ«")}{child.__x_____x_x_xxxxxx_.Name}"), 1467);
						continue;
					}

					var hbox = new HBox();

					CheckBox _linkType1 = new ___xxx__xxx__xxxxxx_x_(child.__x_____x_x_xxxxxx_.____x_xxxxxx_x__x_xx_xxx);

					if (___xxxx__xxx___xx_x__xx_.Contains(child.__x_____x_x_xxxxxx_.Id))
					{
						_linkType1.State = CheckBoxState.On;
					}
					_linkType1.Clicked += (sender, e) =>
					{
						LinkTypeSelected(child, _linkType1);
					};
					hbox.ButtonPressed += (sender, e) =>
					{
						e.Handled = true;

						if (!_linkType1.Sensitive)
							return;

						if (_linkType1.State == CheckBoxState.On)
							_linkType1.State = CheckBoxState.Off;
						else
							_linkType1.State = CheckBoxState.On;
						LinkTypeSelected(child, _linkType1);

					};
					hbox.PackStart(_linkType1);
					_checkBoxes.Add(child.__x_____x_x_xxxxxx_.Id, _linkType1);

					_x_xxxxxxx____x___x__xxx.PackStart(hbox);
				}

			}

			/// <summary>
			/// Fires the callback first, then updates the boxes of related types; the "all" row
			/// passes a null type and only fires the callback.
			/// </summary>
			void ThoughtTypeSelected(Guid id, ___xx_xxx____xx_x_x___xx<_x__x_xx____xx_xxxxx_> type, CheckBox checkBox)
			{
				if (_xx_x__xxxxxxxx_x_xx != null)
					_xx_x__xxxxxxxx_x_xx(id, type, checkBox.State == CheckBoxState.On);

				if (type == null)
					return;

				// Checking a type marks each existing box of the types listed by
				// __x_x_x__xx_xxx___x__x_ as Mixed.
				if (checkBox.State == CheckBoxState.On)
				{
					foreach (var child in type.__x_x_x__xx_xxx___x__x_())
					{
						CheckBox _checkbox = null;
						_checkBoxes.TryGetValue(child.__x_____x_x_xxxxxx_.Id, out _checkbox);
						if (_checkbox != null)
							_checkbox.State = CheckBoxState.Mixed;
					}
				}
				else
				{
					// Unchecking turns one of those listed types Off only when none of its direct
					// children's boxes is On or Mixed.
					foreach (var child in type.__x_x_x__xx_xxx___x__x_())
					{
						bool selectParent = true;
						foreach (var child2 in child._xx_xxx___x____x___x)
						{
							CheckBox _checkbox = null;
							_checkBoxes.TryGetValue(child2.__x_____x_x_xxxxxx_.Id, out _checkbox);
							if (_checkbox != null && _checkbox.State != CheckBoxState.Off)
							{
								selectParent = false;
								break;
							}
						}
						if (selectParent == true)
						{
							CheckBox _checkbox = null;
							_checkBoxes.TryGetValue(child.__x_____x_x_xxxxxx_.Id, out _checkbox);
							if (_checkbox != null)
								_checkbox.State = CheckBoxState.Off;
						}
					}
				}

				// Only direct children copy the new state; they are disabled when it is On and
				// enabled again when it is Off. Deeper levels keep their current state.
				foreach (var child in type._xx_xxx___x____x___x)
				{
					CheckBox _checkbox = null;
					_checkBoxes.TryGetValue(child.__x_____x_x_xxxxxx_.Id, out _checkbox);
					if (_checkbox != null)
					{
						_checkbox.State = checkBox.State;
						if (checkBox.State == CheckBoxState.On)
						{
							_checkbox.Sensitive = false;
						}
						else
						{
							_checkbox.Sensitive = true;
						}
					}
				}
			}

			private void LinkTypeSelected(___xx_xxx____xx_x_x___xx<_xx___xx___xx___x__x__xx> type, CheckBox checkBox)
			{
				// Null-conditional invoke, so a missing handler skips the notice.
				_xxxx_x_xx___xxxx____?.Invoke(type, checkBox.State == CheckBoxState.On);
			}

			/// <summary>
			/// Seed is the sum of the first four key characters, and each text character is XORed
			/// with (seed + i*7) % 255. For example, with seed 100 the character at index 2 is
			/// XORed with 114.
			/// </summary>
			static string Unscramble(string text, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = text.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
				}
				return new string(chars);
			}
		}

		private partial class __xx_xxxxxx_xxx____x_x_ : _xxx______x_xxx_x__x
		{
			/// <summary>
			/// The only member of this nested class: a public field holding a SelectTag value.
			/// </summary>
			public SelectTag _xx___x___x_xxx___xx___;
		}
	}
}
