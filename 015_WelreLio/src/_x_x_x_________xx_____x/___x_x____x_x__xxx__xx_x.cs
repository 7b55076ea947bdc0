/*
 * Builds a scrollable filter list of checkboxes, one row for a default thought type, one for each
 * node of the thought-type tree (indented by depth) and one for each link type, each pre-ticked
 * when its id is in the list passed to the constructor. Every checkbox is stored by id in one
 * shared dictionary, which both catches repeated ids and lets the toggle handlers reach other
 * rows. Ticking a checkbox or pressing its row reports the change through a callback first; for
 * thought types, the handler then copies the state to the direct children and adjusts the other
 * related rows. The default row must be packed before the thought-type tree, and the link types
 * after it, for the duplicate check to behave as it does.
 */
using global::WelreLio.__x__x_xx_xx_xx___x__x_;
using global::WelreLio._xx__xx__x_x_x___x__xxx_;
using global::WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using global::WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_;
using global::System;
using global::System.Collections.Generic;
using global::Xwt;
namespace WelreLio._x_x_x_________xx_____x
{
	public partial class ___x_x____x_x__xxx__xx_x : VBox
	{
		private partial class __xxxx_____x_x___x : ___x_x____x_x__xxx__xx_x._xx___xx__xx__x_xx_x___
		{
			public delegate void SelectThoughtType(Guid thoughtTypeId, _xx__xxxxxxx__x___xx_xx_<_xx_xx_x__x_x_xx_xx_xxx_> node, bool selected);

			public delegate void SelectLinkType(_xx__xxxxxxx__x___xx_xx_<_xx__x____x__xx_xxxx___x> node, bool selected);

			/// <summary>
			/// One map for all three kinds of rows, so a link type whose id equals a thought type's
			/// id is treated as a duplicate and gets no row.
			/// </summary>
			private Dictionary<Guid, Xwt.CheckBox> checkBoxes = new Dictionary<Guid, Xwt.CheckBox>();

			public __xxxx_____x_x___x(Widget parent, List<Guid> selectedIds)
				: base(parent, true)
			{
				// Keeps a reference to the caller's list rather than a copy; the packing methods
				// read it to set the initial ticks.
				___x____xxxx_xxxx__xx = selectedIds;
				__xxxxxxxx_____x____xxx thoughtTypes = __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_._xxx_x_x_x_x_x_____x_xxx();
				__xx_x_xx____x___x_x_ linkTypes = __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_.__x_x_____xxxx_x_xx_xx();
				// The default row and the tree are only added when the thought-type tree has at
				// least one top-level node, and they come after a header label.
				if (thoughtTypes._xx__x_x___x__xx___xx__x.__x_xx_x____xxxxxxxx____.Count > 0)
				{
					_x_xx_xx_xx_x__xx__x.PackStart(new __xx_xx___xx_xx__xx___(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("", "Á».8¬×\u0011¡C%I\nO(¤O"), 0, false)) { BackgroundColor = _xxx__xx__x_xxxxxxxx_x__.__x_x__xxxx__x_x__xxxx_x });
					AddDefaultTypeCheckBox();
					PackThoughtTypes(thoughtTypes._xx__x_x___x__xx___xx__x.__x_xx_x____xxxxxxxx____, 0);
				}
				if (linkTypes._xx__x_x___x__xx___xx__x.__x_xx_x____xxxxxxxx____.Count > 0)
				{
					_x_xx_xx_xx_x__xx__x.PackStart(new __xx_xx___xx_xx__xx___(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("", ""), 0, false)) { BackgroundColor = _xxx__xx__x_xxxxxxxx_x__.__x_x__xxxx__x_x__xxxx_x });
					PackLinkTypes(linkTypes._xx__x_x___x__xx___xx__x.__x_xx_x____xxxxxxxx____);
				}
				// When both trees are empty, only a coloured message label is shown in place of
				// any checkboxes.
				if (thoughtTypes._xx__x_x___x__xx___xx__x.__x_xx_x____xxxxxxxx____.Count == 0 && linkTypes._xx__x_x___x__xx___xx__x.__x_xx_x____xxxxxxxx____.Count == 0)
				{
					_x_xx_xx_xx_x__xx__x.PackStart(new __xx_xx___xx_xx__xx___(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("", "\u001AÏ\u0012âë;"), 0, false)) { TextColor = _xxx__xx__x_xxxxxxxx_x__.___xx_xxxx_xxxx_xx__x_xx });
				}
			}

			private void AddDefaultTypeCheckBox()
			{
				HBox hBox = new HBox();
				Xwt.CheckBox checkBox = new __xx___xx_xx__xxxxxx(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("ñÕ¢¦¾¿ñ²\u0085\u009B\u008EdbeHmI]QI6 5$p0\u0002\u0007\u0003ñíë", "_ÎÑµÇ"), 0, false));
				// The default entry has no tree node, so it is matched by its fixed id and later
				// reports a null node to the toggle handler.
				if (___x____xxxx_xxxx__xx.Contains(__xxxx_x_x__xxxx__x_____.___x____xxx_x_x_x_x___x_))
				{
					checkBox.State = CheckBoxState.On;
				}
				checkBox.Clicked += delegate
				{
					OnThoughtTypeToggled(__xxxx_x_x__xxxx__x_____.___x____xxx_x_x_x_x___x_, null, checkBox);
				};
				// Pressing anywhere on the row flips the box by hand: On becomes Off, and any
				// other state, including Mixed, becomes On. Disabled rows ignore the press, and
				// marking the event handled keeps it from being passed on.
				hBox.ButtonPressed += delegate(object sender, ButtonEventArgs e)
				{
					e.Handled = true;
					if (!checkBox.Sensitive)
					{
						return;
					}
					if (checkBox.State == CheckBoxState.On)
					{
						checkBox.State = CheckBoxState.Off;
					}
					else
					{
						checkBox.State = CheckBoxState.On;
					}
					OnThoughtTypeToggled(__xxxx_x_x__xxxx__x_____.___x____xxx_x_x_x_x___x_, null, checkBox);
				};
				hBox.PackStart(checkBox);
				// Registered before the tree is packed, so a tree node carrying the default id
				// would be logged as a duplicate.
				checkBoxes.Add(__xxxx_x_x__xxxx__x_____.___x____xxx_x_x_x_x___x_, checkBox);
				_x_xx_xx_xx_x__xx__x.PackStart(hBox);
			}

			// <summary>
			///     Packs the tag lines
			/// </summary>
			private void PackThoughtTypes(List<_xx__xxxxxxx__x___xx_xx_<_xx_xx_x__x_x_xx_xx_xxx_>> nodes, int level, bool parentSelected = false)
			{
				// Packs depth-first, so a node's row always comes directly before its children's
				// rows, and any row looked up in the selected branch below must already have been
				// packed.
				using (List<_xx__xxxxxxx__x___xx_xx_<_xx_xx_x__x_x_xx_xx_xxx_>>.Enumerator enumerator = nodes.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Xwt.CheckBox checkBox;
						_xx__xxxxxxx__x___xx_xx_<_xx_xx_x__x_x_xx_xx_xxx_> node = enumerator.Current;
						// A repeated id is logged with its id and name and then skipped together
						// with its whole subtree, because the recursive call below is never
						// reached.
						if (checkBoxes.ContainsKey(node._xx____xx____xx_x__xxx.Id))
						{
							___x_x____x_x__xxx__xx_x.______xxxxx__xx_xxxxx___._x_______xx_____x___xx(__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("rCFFM-%5y\u0004\u0012\u001E\u0019\u0015àëåý¿ÒÔÄÞâ\u00A0´÷", "yôW[ïX+\u0086¹") + $"{node._xx____xx____xx_x__xxx.Id}" + DecodeString("QU_", "?½f\u000E°") + node._xx____xx____xx_x__xxx.Name));
							continue;
						}
						HBox hBox = new HBox();
						checkBox = new __xx___xx_xx__xxxxxx(node._xx____xx____xx_x__xxx._______xx______xx_______);
						// The indent grows in steps of one unit for each level, so a node at level
						// 2 sits two units in from a top-level node.
						checkBox.MarginLeft = level * ___x_x____x_x__xxx__xx_x._xx__xxxxx_x__x___x___x_;
						if (___x____xxxx_xxxx__xx.Contains(node._xx____xx____xx_x__xxx.Id))
						{
							checkBox.State = CheckBoxState.On;
							// Only nodes already packed have a checkbox, so lookups that fail are
							// ignored.
							foreach (_xx__xxxxxxx__x___xx_xx_<_xx_xx_x__x_x_xx_xx_xxx_> item in node.__xxxx__x_xx__x_____x_())
							{
								checkBoxes.TryGetValue(item._xx____xx____xx_x__xxx.Id, out var value);
								if (value != null)
								{
									value.State = CheckBoxState.Mixed;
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
							OnThoughtTypeToggled(node._xx____xx____xx_x__xxx.Id, node, checkBox);
						};
						hBox.ButtonPressed += delegate(object sender, ButtonEventArgs e)
						{
							e.Handled = true;
							if (!checkBox.Sensitive)
							{
								return;
							}
							if (checkBox.State == CheckBoxState.On)
							{
								checkBox.State = CheckBoxState.Off;
							}
							else
							{
								checkBox.State = CheckBoxState.On;
							}
							OnThoughtTypeToggled(node._xx____xx____xx_x__xxx.Id, node, checkBox);
						};
						hBox.PackStart(checkBox);
						checkBoxes.Add(node._xx____xx____xx_x__xxx.Id, checkBox);
						_x_xx_xx_xx_x__xx__x.PackStart(hBox);
						// Whether the state came from the selection list or from a ticked parent,
						// a ticked node passes parentSelected to its children, so whole subtrees
						// below it show as ticked and disabled.
						if (checkBox.State == CheckBoxState.On)
						{
							PackThoughtTypes(node.__x_xx_x____xxxxxxxx____, level + 1, parentSelected: true);
						}
						else
						{
							PackThoughtTypes(node.__x_xx_x____xxxxxxxx____, level + 1);
						}
					}
				}
			}

			/// <summary>
			/// Link types are a flat list: no indent, no recursion and no propagation between rows.
			/// </summary>
			private void PackLinkTypes(List<_xx__xxxxxxx__x___xx_xx_<_xx__x____x__xx_xxxx___x>> nodes)
			{
				using (List<_xx__xxxxxxx__x___xx_xx_<_xx__x____x__xx_xxxx___x>>.Enumerator enumerator = nodes.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Xwt.CheckBox checkBox;
						_xx__xxxxxxx__x___xx_xx_<_xx__x____x__xx_xxxx___x> node = enumerator.Current;
						// Same duplicate check as for thought types, so an id already used by the
						// default row or a thought type is logged and skipped.
						if (checkBoxes.ContainsKey(node._xx____xx____xx_x__xxx.Id))
						{
							___x_x____x_x__xxx__xx_x.______xxxxx__xx_xxxxx___._x_______xx_____x___xx(__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("", "\u00867\u0090þï=É'Û]ý\u0090o") + $"{node._xx____xx____xx_x__xxx.Id}" + DecodeString("_«\u00AD", "·ñ2£äØÒgÆã¯") + node._xx____xx____xx_x__xxx.Name));
							continue;
						}
						HBox hBox = new HBox();
						checkBox = new __xx___xx_xx__xxxxxx(node._xx____xx____xx_x__xxx._______xx______xx_______);
						if (___x____xxxx_xxxx__xx.Contains(node._xx____xx____xx_x__xxx.Id))
						{
							checkBox.State = CheckBoxState.On;
						}
						checkBox.Clicked += delegate
						{
							OnLinkTypeToggled(node, checkBox);
						};
						hBox.ButtonPressed += delegate(object sender, ButtonEventArgs e)
						{
							e.Handled = true;
							if (!checkBox.Sensitive)
							{
								return;
							}
							if (checkBox.State == CheckBoxState.On)
							{
								checkBox.State = CheckBoxState.Off;
							}
							else
							{
								checkBox.State = CheckBoxState.On;
							}
							OnLinkTypeToggled(node, checkBox);
						};
						hBox.PackStart(checkBox);
						checkBoxes.Add(node._xx____xx____xx_x__xxx.Id, checkBox);
						_x_xx_xx_xx_x__xx__x.PackStart(hBox);
					}
				}
			}

			private static string DecodeString(string encoded, string key)
			{
				// The key must have at least four characters. Their sum is cut to 16 bits by the
				// char cast and seeds the mask.
				char c = (char)((uint)key[0] + (uint)key[1] + key[2] + key[3]);
				char[] array = encoded.ToCharArray();
				for (int i = 0; i < array.Length; i++)
				{
					// Each character is XORed with (seed + 7·index) mod 255. For example, seed 10
					// at index 2 gives mask 24. Applying the same key again restores the input.
					array[i] = (char)(array[i] ^ ((int)c + i * 7) % 255);
				}
				return new string(array);
			}

			// <summary>
			///     Occours when a checkbox value changes. Also depending on its state the others are actualised
			/// </summary>
			private void OnThoughtTypeToggled(Guid thoughtTypeId, _xx__xxxxxxx__x___xx_xx_<_xx_xx_x__x_x_xx_xx_xxx_> node, Xwt.CheckBox checkBox)
			{
				// The callback runs before any other row is changed, so at that moment it only
				// sees the new state of the clicked box. A box left in the Mixed state is reported
				// as not selected.
				if (_xx_x_xx_xxx_xx___xx_x__ != null)
				{
					_xx_x_xx_xxx_xx___xx_x__(thoughtTypeId, node, checkBox.State == CheckBoxState.On);
				}
				// The default entry has no node and no related rows, so nothing else needs
				// updating.
				if (node == null)
				{
					return;
				}
				// Ticking marks the rows of the nodes returned by this method as Mixed.
				if (checkBox.State == CheckBoxState.On)
				{
					foreach (_xx__xxxxxxx__x___xx_xx_<_xx_xx_x__x_x_xx_xx_xxx_> item in node.__xxxx__x_xx__x_____x_())
					{
						checkBoxes.TryGetValue(item._xx____xx____xx_x__xxx.Id, out var value);
						if (value != null)
						{
							value.State = CheckBoxState.Mixed;
						}
					}
				}
				else
				{
					// Unticking resets each returned node to Off, but only if none of its
					// children's existing checkboxes is On or Mixed. Children without a checkbox
					// do not block the reset.
					foreach (_xx__xxxxxxx__x___xx_xx_<_xx_xx_x__x_x_xx_xx_xxx_> item2 in node.__xxxx__x_xx__x_____x_())
					{
						bool flag = true;
						foreach (_xx__xxxxxxx__x___xx_xx_<_xx_xx_x__x_x_xx_xx_xxx_> item3 in item2.__x_xx_x____xxxxxxxx____)
						{
							checkBoxes.TryGetValue(item3._xx____xx____xx_x__xxx.Id, out var value2);
							if (value2 != null && value2.State != CheckBoxState.Off)
							{
								flag = false;
								break;
							}
						}
						if (flag)
						{
							checkBoxes.TryGetValue(item2._xx____xx____xx_x__xxx.Id, out var value3);
							if (value3 != null)
							{
								value3.State = CheckBoxState.Off;
							}
						}
					}
				}
				// Only direct children follow the new state. They are disabled while it is On and
				// enabled otherwise. Deeper rows keep whatever state and sensitivity they already
				// had.
				foreach (_xx__xxxxxxx__x___xx_xx_<_xx_xx_x__x_x_xx_xx_xxx_> item4 in node.__x_xx_x____xxxxxxxx____)
				{
					checkBoxes.TryGetValue(item4._xx____xx____xx_x__xxx.Id, out var value4);
					if (value4 != null)
					{
						value4.State = checkBox.State;
						if (checkBox.State == CheckBoxState.On)
						{
							value4.Sensitive = false;
						}
						else
						{
							value4.Sensitive = true;
						}
					}
				}
			}

			// <summary>
			///     Occours when a checkbox value changes
			/// </summary>
			private void OnLinkTypeToggled(_xx__xxxxxxx__x___xx_xx_<_xx__x____x__xx_xxxx___x> node, Xwt.CheckBox checkBox)
			{
				// No other rows are touched for link types; the node and whether the box is now On
				// go to the callback, if one is set.
				if (_xx_xxx____xxxx___x__x__ != null)
				{
					_xx_xxx____xxxx___x__x__(node, checkBox.State == CheckBoxState.On);
				}
			}
		}

		private partial class __x_xxxxxxxx_x___x___xx_ : ___x_x____x_x__xxx__xx_x._xx___xx__xx__x_xx_x___
		{
			public SelectTag TagSelected;
		}
	}
}
