/*
 * Builds a panel of checkboxes for picking thought types and link types, presets each box from a
 * list of selected ids, and reports every toggle through two delegate callbacks. The constructor
 * fetches both type trees, adds a header and rows for each non-empty set, and shows a notice when
 * both are empty. Thought types form an indented tree, and OnThoughtTypeToggled keeps the parent,
 * child and ancestor boxes in step. Link types are a flat list. All boxes share one dictionary
 * keyed by type id, which both rejects duplicate ids and lets a toggle find the boxes related to
 * it.
 */
using System;
using System.Collections.Generic;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	public partial class _______xxxxxxxxxx__xxxxx : global::Xwt.VBox
	{
		private partial class _x_xxxxx_xxxxx_xx_x__x_x : __x_x__x___x__xxx_xx_x_
		{
			/// <summary>
			/// Holds the special row, every thought-type row and every link-type row, so a link
			/// type whose id matches a thought type's id is skipped as a duplicate.
			/// </summary>
			private Dictionary<Guid, global::Xwt.CheckBox> checkBoxes = new Dictionary<Guid, global::Xwt.CheckBox>();

			public _x_xxxxx_xxxxx_xx_x__x_x(global::Xwt.Widget parentWidget, List<Guid> selectedIds)
				: base(parentWidget, true)
			{
				// Stored before any row is built, because the row builders read this list to
				// preset box states; only the list reference is kept.
				_xxx___xxxx_x___x_x__x__ = selectedIds;
				_x_x_xxx__xx__xxx____x_._xxx_x__xxx_______xxxx_ thoughtTypes = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx.___x_xx_x_xxxxx_x____x_();
				// Checks the children of the returned root node, so a root with no children gives
				// no header and no rows.
				if (((__xx_xxxxx_xx__x_xxx_x__<_xxx_x__x_x_x_____xx__x>)thoughtTypes._x_xx_x__xx___x__x_x_x)._x________xxxxx__xx__xxx.Count > 0)
				{
					((global::Xwt.Box)__xx__x____x_x_xx_xxx_xx).PackStart(new ___x__xx___xx__x_xx__x__(_x_x_xx___xxx_x_x_x___.GetText(DecodeString("\u0092¢¾º®\u0097Ä¥\u0090ori}hwSA]L", "©Lhb:3ó\u0007~c\u000E"), 0, false))
					{
						BackgroundColor = __xxx___x__xx__xx__x_._x__x__x_xx____x_xx_x__x
					});
					// Added first, so its id is registered before the tree rows and appears
					// directly under the header.
					AddSpecialThoughtTypeRow();
					// Starts at depth 0, so top-level types get no left margin.
					AddThoughtTypeRows(((__xx_xxxxx_xx__x_xxx_x__<_xxx_x__x_x_x_____xx__x>)thoughtTypes._x_xx_x__xx___x__x_x_x)._x________xxxxx__xx__xxx, 0, false);
				}
				_x_x_xxx__xx__xxx____x_._x_xx__x_x_x_xx_xxxx____ linkTypes = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx._x__xx_xxx_x___x_xx_x__x();
				if (((__xx_xxxxx_xx__x_xxx_x__<___xxxx___x_x_xxx_x__x__>)linkTypes._x_xx_x__xx___x__x_x_x)._x________xxxxx__xx__xxx.Count > 0)
				{
					((global::Xwt.Box)__xx__x____x_x_xx_xxx_xx).PackStart(new ___x__xx___xx__x_xx__x__(_x_x_xx___xxx_x_x_x___.GetText(DecodeString("rB^ZN7d\u001D11\r9\r\u000Bçú", "j\u0092Æ\\%-¹k£¿\u000Bú8í"), 0, false))
					{
						BackgroundColor = __xxx___x__xx__xx__x_._x__x__x_xx____x_xx_x__x
					});
					AddLinkTypeRows(((__xx_xxxxx_xx__x_xxx_x__<___xxxx___x_x_xxx_x__x__>)linkTypes._x_xx_x__xx___x__x_x_x)._x________xxxxx__xx__xxx);
				}
				// The notice appears only when both sets are empty; otherwise the headers already
				// shown are enough.
				if (((__xx_xxxxx_xx__x_xxx_x__<_xxx_x__x_x_x_____xx__x>)thoughtTypes._x_xx_x__xx___x__x_x_x)._x________xxxxx__xx__xxx.Count == 0 && ((__xx_xxxxx_xx__x_xxx_x__<___xxxx___x_x_xxx_x__x__>)linkTypes._x_xx_x__xx___x__x_x_x)._x________xxxxx__xx__xxx.Count == 0)
				{
					((global::Xwt.Box)__xx__x____x_x_xx_xxx_xx).PackStart(new ___x__xx___xx__x_xx__x__(_x_x_xx___xxx_x_x_x___.GetText(DecodeString("\u0087´«¬\u0087\u008A\u0091ÕMeEaoC^qC+:$", "À\u0006Ç<"), 0, false))
					{
						TextColor = __xxx___x__xx__xx__x_._xxx__x____x_xx_x_xxxxxx
					});
				}
			}

			private void AddSpecialThoughtTypeRow()
			{
				global::Xwt.HBox row = new global::Xwt.HBox();
				global::Xwt.CheckBox checkBox = new _xx__xx__xxx_xxx__xx_x(_x_x_xx___xxx_x_x_x___.GetText(DecodeString("", "Ô÷K>ùÇ\u0096QòÌÆ9"), 0, false));
				// The special row starts On only when its fixed id appears in the selected list.
				if (_xxx___xxxx_x___x_x__x__.Contains(_____x_xx_____x_x_xx___._x_x_x____x_________x_))
				{
					checkBox.State = global::Xwt.CheckBoxState.On;
				}
				checkBox.Clicked += delegate
				{
					// Passes a null node, which makes OnThoughtTypeToggled stop right after
					// invoking the callback.
					OnThoughtTypeToggled(_____x_xx_____x_x_xx___._x_x_x____x_________x_, null, checkBox);
				};
				row.ButtonPressed += delegate(object sender, global::Xwt.ButtonEventArgs args)
				{
					// The row handles the press itself and flips only between On and Off, so a
					// Mixed box becomes On; a disabled box ignores the press.
					args.Handled = true;
					if (checkBox.Sensitive)
					{
						if (checkBox.State == global::Xwt.CheckBoxState.On)
						{
							checkBox.State = global::Xwt.CheckBoxState.Off;
						}
						else
						{
							checkBox.State = global::Xwt.CheckBoxState.On;
						}
						OnThoughtTypeToggled(_____x_xx_____x_x_xx___._x_x_x____x_________x_, null, checkBox);
					}
				};
				row.PackStart(checkBox);
				checkBoxes.Add(_____x_xx_____x_x_xx___._x_x_x____x_________x_, checkBox);
				((global::Xwt.Box)__xx__x____x_x_xx_xxx_xx).PackStart(row);
			}

			private void AddThoughtTypeRows(List<__xx_xxxxx_xx__x_xxx_x__<_xxx_x__x_x_x_____xx__x>> nodes, int depth, bool parentSelected = false)
			{
				foreach (__xx_xxxxx_xx__x_xxx_x__<_xxx_x__x_x_x_____xx__x> node in nodes)
				{
					// Skips a repeated id together with its whole subtree, because continue also
					// skips the recursive call, and logs the id and name.
					if (checkBoxes.ContainsKey(node._xx__xx_x___xxx_xxx__xxx.Id))
					{
						_______xxxxxxxxxx__xxxxx._xxx___x_xx_xx__x_xx__.__xx_xxxxxxxx___xxxxx_xx(__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("þßÒ²¹¹¹¹Å\u0088\u0086\u008An`svj@\u000CGC1-o?9D", "Þ\u008D(\u0019fe") + string.Format("{0}", node._xx__xx_x___xxx_xxx__xxx.Id) + DecodeString("ìþú", "") + node._xx__xx_x___xxx_xxx__xxx.Name));
						continue;
					}
					global::Xwt.HBox row = new global::Xwt.HBox();
					global::Xwt.CheckBox checkBox = new _xx__xx__xxx_xxx__xx_x(node._xx__xx_x___xxx_xxx__xxx.__x_x_xxx___x_x___x__x__);
					// The indent grows linearly: a node at depth 2 is indented twice the per-level
					// constant.
					checkBox.MarginLeft = depth * ___xxx_x_____x__x_xxxx__;
					if (_xxx___xxxx_x___x_x__x__.Contains(node._xx__xx_x___xxx_xxx__xxx.Id))
					{
						checkBox.State = global::Xwt.CheckBoxState.On;
						// Rows are added parent first, so the ancestors' boxes already exist and
						// are marked Mixed to show that a descendant is picked.
						foreach (__xx_xxxxx_xx__x_xxx_x__<_xxx_x__x_x_x_____xx__x> ancestor in node.______x_xxxx____xx_x____())
						{
							if (checkBoxes.TryGetValue(ancestor._xx__xx_x___xxx_xxx__xxx.Id, out var ancestorCheckBox))
							{
								ancestorCheckBox.State = global::Xwt.CheckBoxState.Mixed;
							}
						}
					}
					else if (parentSelected)
					{
						checkBox.State = global::Xwt.CheckBoxState.On;
						checkBox.Sensitive = false;
					}
					checkBox.Clicked += delegate
					{
						OnThoughtTypeToggled(node._xx__xx_x___xxx_xxx__xxx.Id, node, checkBox);
					};
					row.ButtonPressed += delegate(object sender, global::Xwt.ButtonEventArgs args)
					{
						args.Handled = true;
						if (checkBox.Sensitive)
						{
							if (checkBox.State == global::Xwt.CheckBoxState.On)
							{
								checkBox.State = global::Xwt.CheckBoxState.Off;
							}
							else
							{
								checkBox.State = global::Xwt.CheckBoxState.On;
							}
							OnThoughtTypeToggled(node._xx__xx_x___xxx_xxx__xxx.Id, node, checkBox);
						}
					};
					row.PackStart(checkBox);
					checkBoxes.Add(node._xx__xx_x___xxx_xxx__xxx.Id, checkBox);
					((global::Xwt.Box)__xx__x____x_x_xx_xxx_xx).PackStart(row);
					// Passing true here locks the whole subtree below any box that ends up On,
					// including boxes that were only locked On by their parent.
					if (checkBox.State == global::Xwt.CheckBoxState.On)
					{
						AddThoughtTypeRows(node._x________xxxxx__xx__xxx, depth + 1, true);
					}
					else
					{
						AddThoughtTypeRows(node._x________xxxxx__xx__xxx, depth + 1);
					}
				}
			}

			/// <summary>
			/// Handles only the given list: no recursion, no indent and no ancestor updates, unlike
			/// the thought-type rows.
			/// </summary>
			private void AddLinkTypeRows(List<__xx_xxxxx_xx__x_xxx_x__<___xxxx___x_x_xxx_x__x__>> nodes)
			{
				foreach (__xx_xxxxx_xx__x_xxx_x__<___xxxx___x_x_xxx_x__x__> node in nodes)
				{
					if (checkBoxes.ContainsKey(node._xx__xx_x___xxx_xxx__xxx.Id))
					{
						_______xxxxxxxxxx__xxxxx._xxx___x_xx_xx__x_xx__.__xx_xxxxxxxx___xxxxx_xx(__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("ųĩĪŖĪňżĤŲŁōĪƨīŨŊļīŢ·Ļķ·³Ę", "ÇÅŻÖ") + string.Format("{0}", node._xx__xx_x___xxx_xxx__xxx.Id) + DecodeString("60\u0004", "\"AíÄ-") + node._xx__xx_x___xxx_xxx__xxx.Name));
						continue;
					}
					global::Xwt.HBox row = new global::Xwt.HBox();
					global::Xwt.CheckBox checkBox = new _xx__xx__xxx_xxx__xx_x(node._xx__xx_x___xxx_xxx__xxx.__x_x_xxx___x_x___x__x__);
					if (_xxx___xxxx_x___x_x__x__.Contains(node._xx__xx_x___xxx_xxx__xxx.Id))
					{
						checkBox.State = global::Xwt.CheckBoxState.On;
					}
					checkBox.Clicked += delegate
					{
						OnLinkTypeToggled(node, checkBox);
					};
					row.ButtonPressed += delegate(object sender, global::Xwt.ButtonEventArgs args)
					{
						args.Handled = true;
						if (checkBox.Sensitive)
						{
							if (checkBox.State == global::Xwt.CheckBoxState.On)
							{
								checkBox.State = global::Xwt.CheckBoxState.Off;
							}
							else
							{
								checkBox.State = global::Xwt.CheckBoxState.On;
							}
							OnLinkTypeToggled(node, checkBox);
						}
					};
					row.PackStart(checkBox);
					checkBoxes.Add(node._xx__xx_x___xxx_xxx__xxx.Id, checkBox);
					((global::Xwt.Box)__xx__x____x_x_xx_xxx_xx).PackStart(row);
				}
			}

			/// <summary>
			/// Invokes the callback first with the new state; for node A over B over C, turning B
			/// On marks A Mixed and sets C On and disabled, and turning B Off sets A Off once all
			/// of A's children are Off.
			/// </summary>
			private void OnThoughtTypeToggled(Guid typeId, __xx_xxxxx_xx__x_xxx_x__<_xxx_x__x_x_x_____xx__x> node, global::Xwt.CheckBox checkBox)
			{
				if (_xxx_x____xxx___xxxxx_x_ != null)
				{
					_xxx_x____xxx___xxxxx_x_(typeId, node, checkBox.State == global::Xwt.CheckBoxState.On);
				}
				if (node == null)
				{
					return;
				}
				// Any state other than On follows the Off path.
				if (checkBox.State == global::Xwt.CheckBoxState.On)
				{
					foreach (__xx_xxxxx_xx__x_xxx_x__<_xxx_x__x_x_x_____xx__x> ancestor in node.______x_xxxx____xx_x____())
					{
						if (checkBoxes.TryGetValue(ancestor._xx__xx_x___xxx_xxx__xxx.Id, out var ancestorCheckBox))
						{
							ancestorCheckBox.State = global::Xwt.CheckBoxState.Mixed;
						}
					}
				}
				else
				{
					foreach (__xx_xxxxx_xx__x_xxx_x__<_xxx_x__x_x_x_____xx__x> ancestor in node.______x_xxxx____xx_x____())
					{
						bool allChildrenOff = true;
						// Children that have no box are ignored, and the toggled node's own box is
						// already Off, so it counts as off.
						foreach (__xx_xxxxx_xx__x_xxx_x__<_xxx_x__x_x_x_____xx__x> sibling in ancestor._x________xxxxx__xx__xxx)
						{
							global::Xwt.CheckBox siblingCheckBox = null;
							checkBoxes.TryGetValue(sibling._xx__xx_x___xxx_xxx__xxx.Id, out siblingCheckBox);
							if (siblingCheckBox != null && siblingCheckBox.State != global::Xwt.CheckBoxState.Off)
							{
								allChildrenOff = false;
								break;
							}
						}
						if (allChildrenOff)
						{
							global::Xwt.CheckBox ancestorCheckBox = null;
							checkBoxes.TryGetValue(ancestor._xx__xx_x___xxx_xxx__xxx.Id, out ancestorCheckBox);
							if (ancestorCheckBox != null)
							{
								ancestorCheckBox.State = global::Xwt.CheckBoxState.Off;
							}
						}
					}
				}
				// Only direct children are updated: they copy this box's state and are disabled
				// while it is On.
				foreach (__xx_xxxxx_xx__x_xxx_x__<_xxx_x__x_x_x_____xx__x> child in node._x________xxxxx__xx__xxx)
				{
					global::Xwt.CheckBox childCheckBox = null;
					checkBoxes.TryGetValue(child._xx__xx_x___xxx_xxx__xxx.Id, out childCheckBox);
					if (childCheckBox != null)
					{
						childCheckBox.State = checkBox.State;
						if (checkBox.State == global::Xwt.CheckBoxState.On)
						{
							childCheckBox.Sensitive = false;
						}
						else
						{
							childCheckBox.Sensitive = true;
						}
					}
				}
			}

			/// <summary>
			/// Just forwards the node and whether the box is now On to the link-type callback, if
			/// one is set.
			/// </summary>
			private void OnLinkTypeToggled(__xx_xxxxx_xx__x_xxx_x__<___xxxx___x_x_xxx_x__x__> node, global::Xwt.CheckBox checkBox)
			{
				if (_______x_x___x_xx_xxxxx != null)
				{
					_______x_x___x_xx_xxxxx(node, checkBox.State == global::Xwt.CheckBoxState.On);
				}
			}

			private static string DecodeString(string text, string key)
			{
				// Sums the first four key characters as integers, and the cast to char wraps the
				// sum at 65536.
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = text.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					// The modulo binds tighter than the XOR, so each mask lies from 0 to 254 and
					// only the low byte changes; for a seed of 300, the masks for positions 0, 1
					// and 2 are 45, 52 and 59.
					chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
				}
				return new string(chars);
			}

			/// <summary>
			/// Called with the toggled link-type node and whether its box is On.
			/// </summary>
			public delegate void SelectLinkType(__xx_xxxxx_xx__x_xxx_x__<___xxxx___x_x_xxx_x__x__> node, bool selected);

			/// <summary>
			/// Called with the type id, the tree node (null for the special row) and whether the
			/// box is On.
			/// </summary>
			public delegate void SelectThoughtType(Guid typeId, __xx_xxxxx_xx__x_xxx_x__<_xxx_x__x_x_x_____xx__x> node, bool selected);
		}

		private partial class __xx_xxx_xxxxxx__x_____ : __x_x__x___x__xxx_xx_x_
		{
			/// <summary>
			/// Delegate field of this nested class's SelectTag type.
			/// </summary>
			public _______xxxxxxxxxx__xxxxx.__xx_xxx_xxxxxx__x_____.SelectTag _xx____xxx_x_x_xx_xx_x_;
		}
	}
}
