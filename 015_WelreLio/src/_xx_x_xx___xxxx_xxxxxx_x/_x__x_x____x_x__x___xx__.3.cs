/*
 * Builds a scrollable-style panel of check boxes that let the user pick thought types, shown as an
 * indented tree, and link types, shown as a flat list, with boxes pre-checked from a list of
 * selected ids. The constructor adds the thought section, then a fixed no-type box, then the link
 * section, and shows a notice only when both trees are empty. Every box is stored in one
 * dictionary keyed by type id, which is used to skip duplicates and to find related boxes by id.
 * Toggling a box, or clicking its row, calls the matching callback field and, for thought types
 * only, updates the states of related boxes.
 */
using System;
using System.Collections.Generic;
using Xwt;
using ThoughtTypeNode = WelreLio._xxxxxx__xx__xx_xxxxxx._xx___x_xx____xxx__xxx_x<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>;
using LinkTypeNode = WelreLio._xxxxxx__xx__xx_xxxxxx._xx___x_xx____xxx__xxx_x<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x___________x_x__x__xxx>;
using ThoughtTypeTree = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._xxxxx__x__xx_xx___x__x_<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>;
using LinkTypeTree = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._xxxxx__x__xx_xx___x__x_<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x___________x_x__x__xxx>;
using ThoughtTypeSource = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._xxx_x__xx____x__xxxx_xx;
using LinkTypeSource = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._xx___xxx___x_xxxxx__x;
using TypeItem = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x;
using Localizer = WelreLio.___xx_x_x_x_x__xx____x__._x__x_xxx_x_xxx_xx_x__;
using TypeIds = WelreLio.___xx_x_x_x_x__xx____x__._x_xxxxxx______xx_x____x;
using LogFormat = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	public partial class _x__x_x____x_x__x___xx__ : VBox
	{
		private partial class ___xx_x_x___x____x_ : _x_xxx___xxxx_xxxxxx__
		{
			/// <summary>
			/// Shared by thought types, link types and the no-type entry, so an id met a second
			/// time in either tree is skipped rather than added again.
			/// </summary>
			private Dictionary<Guid, CheckBox> checkBoxes = new Dictionary<Guid, CheckBox>();

			/// <summary>
			/// The selected argument is true only when the box ends up On; Mixed and Off both
			/// report false.
			/// </summary>
			public delegate void SelectThoughtType(Guid typeId, ThoughtTypeNode node, bool selected);

			public delegate void SelectLinkType(LinkTypeNode node, bool selected);

			public ___xx_x_x___x____x_(Widget parent, List<Guid> selectedIds)
				: base(parent, true)
			{
				// The list is only read here, through Contains, to decide which boxes start
				// checked.
				___x__xxx__xxxxx___xx_ = selectedIds;
				ThoughtTypeSource thoughtTypes = ______xxxxx__x____xxxxxx.__x_____xx_x__xx__xxxx_x.__x__xxx_____x_x_x__xx_x();
				LinkTypeSource linkTypes = ______xxxxx__x____xxxxxx.__x_____xx_x__xx__xxxx_x._______xx_xxxx_____x___();
				// The thought header and the no-type box appear only when the thought root has at
				// least one child.
				if (((ThoughtTypeNode)((ThoughtTypeTree)thoughtTypes)._x_x__x__xx___xx_x___x_x)._____xx_x_x__x_________.Count > 0)
				{
					_xxxx_____xx___x___xxx_x.PackStart(new _xxxx_x___xx_xxxxx___xxx(Localizer._xxx____x_x_x_xxxx__(Decode("OA[]K4i\u001A=3\u0016\r\u0019\u000C+ÿýñè", "-\u0094´¦Xo"), 0, false))
					{
						BackgroundColor = _x_xx__xxxx_x_xxxxxxx__._____x__xxxxx__xx____
					});
					AddNoTypeCheckBox();
					AddThoughtTypeCheckBoxes(((ThoughtTypeNode)((ThoughtTypeTree)thoughtTypes)._x_x__x__xx___xx_x___x_x)._____xx_x_x__x_________, 0);
				}
				if (((LinkTypeNode)((LinkTypeTree)linkTypes)._x_x__x__xx___xx_x___x_x)._____xx_x_x__x_________.Count > 0)
				{
					_xxxx_____xx___x___xxx_x.PackStart(new _xxxx_x___xx_xxxxx___xxx(Localizer._xxx____x_x_x_xxxx__(Decode("\u00184(0\u0014\u0019Z7ëçûÃçÕÉÀ", "\u008B`õhñ$J\u000FB"), 0, false))
					{
						BackgroundColor = _x_xx__xxxx_x_xxxxxxx__._____x__xxxxx__xx____
					});
					AddLinkTypeCheckBoxes(((LinkTypeNode)((LinkTypeTree)linkTypes)._x_x__x__xx___xx_x___x_x)._____xx_x_x__x_________);
				}
				// Reached only when both roots have no children, so the notice never appears next
				// to a list.
				if (((ThoughtTypeNode)((ThoughtTypeTree)thoughtTypes)._x_x__x__xx___xx_x___x_x)._____xx_x_x__x_________.Count == 0 && ((LinkTypeNode)((LinkTypeTree)linkTypes)._x_x__x__xx___xx_x___x_x)._____xx_x_x__x_________.Count == 0)
				{
					_xxxx_____xx___x___xxx_x.PackStart(new _xxxx_x___xx_xxxxx___xxx(Localizer._xxx____x_x_x_xxxx__(Decode("", "¼v*§"), 0, false))
					{
						TextColor = _x_xx__xxxx_x_xxxxxxx__.________xx__xxx_xx_____x
					});
				}
			}

			private void AddNoTypeCheckBox()
			{
				HBox hBox = new HBox();
				// This box is passed a null node when toggled, so OnThoughtTypeToggled reports it
				// and then returns without touching any other box.
				CheckBox checkBox = new __x___x___xx______xxxx_x(Localizer._xxx____x_x_x_xxxx__(Decode("", "ë«\u009A¤uûxÚ"), 0, false));
				if (___x__xxx__xxxxx___xx_.Contains(TypeIds.__x____x____xxxxx___x_))
				{
					checkBox.State = CheckBoxState.On;
				}
				checkBox.Clicked += delegate
				{
					OnThoughtTypeToggled(TypeIds.__x____x____xxxxx___x_, null, checkBox);
				};
				// Clicking the row toggles the box by hand and marks the event handled; an
				// insensitive box ignores row clicks. A Mixed box goes to On, because only On is
				// turned Off.
				hBox.ButtonPressed += delegate(object sender, ButtonEventArgs e)
				{
					e.Handled = true;
					if (checkBox.Sensitive)
					{
						if (checkBox.State == CheckBoxState.On)
						{
							checkBox.State = CheckBoxState.Off;
						}
						else
						{
							checkBox.State = CheckBoxState.On;
						}
						OnThoughtTypeToggled(TypeIds.__x____x____xxxxx___x_, null, checkBox);
					}
				};
				hBox.PackStart(checkBox);
				checkBoxes.Add(TypeIds.__x____x____xxxxx___x_, checkBox);
				_xxxx_____xx___x___xxx_x.PackStart(hBox);
			}

			/// <summary>
			/// Walks the tree depth first, so a parent's box is always in the dictionary before its
			/// children's boxes are created; the Mixed lookup below depends on that order.
			/// </summary>
			private void AddThoughtTypeCheckBoxes(List<ThoughtTypeNode> types, int depth, bool parentSelected = false)
			{
				foreach (ThoughtTypeNode child in types)
				{
					if (checkBoxes.ContainsKey(((TypeItem)child.__x__xx___x___x_xxx__x_).Id))
					{
						// The duplicate is logged and its whole subtree is left out, because the
						// recursion below is never reached for it.
						_x__x_x____x_x__x___xx__._x__x__xxx___x_x_xx_xxxx._x___x_x_xxx_xxx_xxx_x(LogFormat._xx_x___xx_____xxxxx_(Decode("", "") + $"{((TypeItem)child.__x__xx___x___x_xxx__x_).Id}" + Decode("\u0093\u0097á", "uöeá··oî") + child.__x__xx___x___x_xxx__x_.Name));
						continue;
					}
					HBox hBox = new HBox();
					CheckBox checkBox = new __x___x___xx______xxxx_x(child.__x__xx___x___x_xxx__x_._xx_____x_xxxxx_x_x_xxxx);
					// Indent grows with depth; at depth 2 the margin is twice the constant, and
					// top-level rows get none.
					checkBox.MarginLeft = depth * _x__x_x____x_x__x___xx__._x___x_x_x__xxx____xx__;
					if (___x__xxx__xxxxx___xx_.Contains(((TypeItem)child.__x__xx___x___x_xxx__x_).Id))
					{
						checkBox.State = CheckBoxState.On;
						// Every box already created for a node returned by __x_x____xxx_x_xx______
						// becomes Mixed, even one that was itself On because its own id was
						// selected.
						foreach (ThoughtTypeNode item in child.__x_x____xxx_x_xx______())
						{
							CheckBox ancestorCheckBox = null;
							checkBoxes.TryGetValue(((TypeItem)item.__x__xx___x___x_xxx__x_).Id, out ancestorCheckBox);
							if (ancestorCheckBox != null)
							{
								ancestorCheckBox.State = CheckBoxState.Mixed;
							}
						}
					}
					else if (parentSelected)
					{
						checkBox.State = CheckBoxState.On;
						checkBox.Sensitive = false;
					}
					checkBox.Clicked += delegate
					{
						OnThoughtTypeToggled(((TypeItem)child.__x__xx___x___x_xxx__x_).Id, child, checkBox);
					};
					hBox.ButtonPressed += delegate(object sender, ButtonEventArgs e)
					{
						e.Handled = true;
						if (checkBox.Sensitive)
						{
							if (checkBox.State == CheckBoxState.On)
							{
								checkBox.State = CheckBoxState.Off;
							}
							else
							{
								checkBox.State = CheckBoxState.On;
							}
							OnThoughtTypeToggled(((TypeItem)child.__x__xx___x___x_xxx__x_).Id, child, checkBox);
						}
					};
					hBox.PackStart(checkBox);
					checkBoxes.Add(((TypeItem)child.__x__xx___x___x_xxx__x_).Id, checkBox);
					_xxxx_____xx___x___xxx_x.PackStart(hBox);
					// Children are built as locked only if this box is On at this point; a box
					// later set to Mixed by a descendant does not change that.
					if (checkBox.State == CheckBoxState.On)
					{
						AddThoughtTypeCheckBoxes(child._____xx_x_x__x_________, depth + 1, parentSelected: true);
					}
					else
					{
						AddThoughtTypeCheckBoxes(child._____xx_x_x__x_________, depth + 1);
					}
				}
			}

			/// <summary>
			/// Link types are one flat level: no indent, no recursion and no state propagation.
			/// </summary>
			private void AddLinkTypeCheckBoxes(List<LinkTypeNode> types)
			{
				foreach (LinkTypeNode child in types)
				{
					if (checkBoxes.ContainsKey(((TypeItem)child.__x__xx___x___x_xxx__x_).Id))
					{
						_x__x_x____x_x__x___xx__._x__x__xxx___x_x_xx_xxxx._x___x_x_xxx_xxx_xxx_x(LogFormat._xx_x___xx_____xxxxx_(Decode("", "") + $"{((TypeItem)child.__x__xx___x___x_xxx__x_).Id}" + Decode("[¯©", "5µ\u0085\u000B") + child.__x__xx___x___x_xxx__x_.Name));
						continue;
					}
					HBox hBox = new HBox();
					CheckBox checkBox = new __x___x___xx______xxxx_x(child.__x__xx___x___x_xxx__x_._xx_____x_xxxxx_x_x_xxxx);
					if (___x__xxx__xxxxx___xx_.Contains(((TypeItem)child.__x__xx___x___x_xxx__x_).Id))
					{
						checkBox.State = CheckBoxState.On;
					}
					checkBox.Clicked += delegate
					{
						OnLinkTypeToggled(child, checkBox);
					};
					hBox.ButtonPressed += delegate(object sender, ButtonEventArgs e)
					{
						e.Handled = true;
						if (checkBox.Sensitive)
						{
							if (checkBox.State == CheckBoxState.On)
							{
								checkBox.State = CheckBoxState.Off;
							}
							else
							{
								checkBox.State = CheckBoxState.On;
							}
							OnLinkTypeToggled(child, checkBox);
						}
					};
					hBox.PackStart(checkBox);
					checkBoxes.Add(((TypeItem)child.__x__xx___x___x_xxx__x_).Id, checkBox);
					_xxxx_____xx___x___xxx_x.PackStart(hBox);
				}
			}

			/// <summary>
			/// The callback runs before any other box changes, so it sees only the clicked box's
			/// new state.
			/// </summary>
			private void OnThoughtTypeToggled(Guid typeId, ThoughtTypeNode node, CheckBox sourceCheckBox)
			{
				if (_xxxx_xx__xxx__xx != null)
				{
					_xxxx_xx__xxx__xx(typeId, node, sourceCheckBox.State == CheckBoxState.On);
				}
				if (node == null)
				{
					return;
				}
				// Checking a box marks as Mixed every related box returned by
				// __x_x____xxx_x_xx______.
				if (sourceCheckBox.State == CheckBoxState.On)
				{
					foreach (ThoughtTypeNode item in node.__x_x____xxx_x_xx______())
					{
						CheckBox checkBox = null;
						checkBoxes.TryGetValue(((TypeItem)item.__x__xx___x___x_xxx__x_).Id, out checkBox);
						if (checkBox != null)
						{
							checkBox.State = CheckBoxState.Mixed;
						}
					}
				}
				else
				{
					// On uncheck, each related node is reset to Off only if none of its children's
					// boxes is On or Mixed; children without a box count as Off.
					foreach (ThoughtTypeNode item2 in node.__x_x____xxx_x_xx______())
					{
						bool flag = true;
						foreach (ThoughtTypeNode item3 in item2._____xx_x_x__x_________)
						{
							CheckBox checkBox2 = null;
							checkBoxes.TryGetValue(((TypeItem)item3.__x__xx___x___x_xxx__x_).Id, out checkBox2);
							if (checkBox2 != null && checkBox2.State != CheckBoxState.Off)
							{
								flag = false;
								break;
							}
						}
						if (flag)
						{
							CheckBox checkBox3 = null;
							checkBoxes.TryGetValue(((TypeItem)item2.__x__xx___x___x_xxx__x_).Id, out checkBox3);
							if (checkBox3 != null)
							{
								checkBox3.State = CheckBoxState.Off;
							}
						}
					}
				}
				// Only the direct children copy the new state and are locked when it is On or
				// unlocked otherwise; deeper levels keep their current states.
				foreach (ThoughtTypeNode item4 in node._____xx_x_x__x_________)
				{
					CheckBox checkBox4 = null;
					checkBoxes.TryGetValue(((TypeItem)item4.__x__xx___x___x_xxx__x_).Id, out checkBox4);
					if (checkBox4 != null)
					{
						checkBox4.State = sourceCheckBox.State;
						if (sourceCheckBox.State == CheckBoxState.On)
						{
							checkBox4.Sensitive = false;
						}
						else
						{
							checkBox4.Sensitive = true;
						}
					}
				}
			}

			/// <summary>
			/// Link types only forward the new state; no other box is changed.
			/// </summary>
			private void OnLinkTypeToggled(LinkTypeNode node, CheckBox checkBox)
			{
				if (__xx_x___x__xx_xx__xx_xx != null)
				{
					__xx_x___x__xx_xx__xx_xx(node, checkBox.State == CheckBoxState.On);
				}
			}

			/// <summary>
			/// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first
			/// four key characters; for seed 100 and i = 3 the mask is 121. The key needs at least
			/// four characters, and applying the same key twice gives back the input.
			/// </summary>
			private static string Decode(string text, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = text.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
				}
				return new string(chars);
			}
		}

		private partial class _x_xx_____xxx_xxx_xx_xx : _x_xxx___xxxx_xxxxxx__
		{
			public SelectTag ___x__x____xx_x__xxxx__;
		}
	}
}
