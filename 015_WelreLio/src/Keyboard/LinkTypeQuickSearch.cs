/*
 * Builds a popup list of type checkboxes: an indented tree of thought types headed by an all-types
 * row, then a flat list of link types. Ids in the list passed to the constructor start checked.
 * Each row's checkbox is stored in _rowItems under its type id, which the duplicate checks and
 * later state changes both read. Clicking a checkbox or its row reports the new state through a
 * callback field, and for thought types also cascades checked, mixed or off states down the
 * subtree.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Types;
using WelreLio.Data;
using WelreLio.Utils;

namespace WelreLio.KeyboardSearch
{
	public partial class SearchBox : VBox
	{
		private partial class LinkTypeQuickSearch : QuickSearch
		{
			#region Private variables

			#region UI Elements

			/// <summary>
			/// Holds one checkbox per type id across both lists. The tree builders check
			/// ContainsKey before each Add because Dictionary.Add throws on a repeated key.
			/// </summary>
			Dictionary<Guid, Xwt.CheckBox> _rowItems = new Dictionary<Guid, Xwt.CheckBox>();
			#endregion
			#endregion

			public LinkTypeQuickSearch(Widget anchor, List<Guid> selectedTypes) : base(anchor, true)
			{
				// The list is kept by reference, not copied, so the row builders below read the
				// caller's list when presetting check states.
				_____xxxx_x__xx___xxx__ = selectedTypes;
				var thoughtTypes = ((Brain)App.CurrentBrain).GetThoughtTypeTree();
				var linkTypes = ((Brain)App.CurrentBrain).GetLinkTypeTree();

				var ThoughtTypeGroups = thoughtTypes.Root.Children;
				// The header, the all-types row and the tree are added only when the thought-type
				// tree has top-level nodes.
				if (ThoughtTypeGroups.Count > 0)
				{
					_groups.PackStart(new ResultGroupRow(I18N._T(Decode("\u001A*&2\u0016\u001F\\-èèûòô×þÈÈÚµ", "º\u001CÚ\u0096I #"), 0, false)) { BackgroundColor = const_colors.GROUP_ROW_BACKGROUND });

					_addAllRow();
					_recursionThought(ThoughtTypeGroups, 0);
				}

				var LinkTypeGroups = linkTypes.Root.Children;
				if (LinkTypeGroups.Count > 0)
				{
					_groups.PackStart(new ResultGroupRow(I18N._T("", 0, false)) { BackgroundColor = const_colors.GROUP_ROW_BACKGROUND });

					_recursionLink(LinkTypeGroups);
				}

				// When neither tree has nodes, a single text row replaces both sections.
				if (ThoughtTypeGroups.Count == 0 && LinkTypeGroups.Count == 0)
				{
					_groups.PackStart(new ResultGroupRow(I18N._T("", 0, false)) { TextColor = const_colors.LINK_ARROW_COLOR });
				}
			}

			#region Private methods

			void _addAllRow()
			{
				var AllItem_switch = new HBox();

				Xwt.CheckBox chbox = new TypeCheckBox(I18N._T("https://images.example/upload/all-types.jpg", 0, false));
				if (_____xxxx_x__xx___xxx__.Contains(SystemIds.AllTypes))
				{
					chbox.State = CheckBoxState.On;
				}

				chbox.Clicked += (sender, e) =>
				{
					_selectThoughtTypeEvent(SystemIds.AllTypes, null, chbox);
				};

				AllItem_switch.ButtonPressed += delegate (object sender, ButtonEventArgs e)
				{
					// Marks the press as handled, then toggles by hand: an On box becomes Off, and
					// a Mixed or Off box becomes On. Disabled boxes are left alone.
					e.Handled = true;
					if (!chbox.Sensitive) return;

					if (chbox.State == CheckBoxState.On) chbox.State = CheckBoxState.Off;
					else chbox.State = CheckBoxState.On;
					_selectThoughtTypeEvent(SystemIds.AllTypes, null, chbox);
				};

				AllItem_switch.PackStart(chbox);
				_rowItems.Add(SystemIds.AllTypes, chbox);

				_groups.PackStart(AllItem_switch);
			}

			/// <summary>
			/// Walks the matches depth first, adding each node's row before its children so the
			/// list reads as an indented tree. iCount is the depth, and bProtect marks the children
			/// of a checked parent.
			/// </summary>
			void _recursionThought(List<Match<ThoughtType>> found, int iCount, bool bProtect = false)
			{
				foreach (var child in found)
				{
					// A repeated id is logged and skipped together with its whole subtree, because
					// recursion happens only in the else branch.
					if (_rowItems.ContainsKey(child.Value.Id))
					{
						Log.Warning(Strings.Format(string.Concat(Decode("XypPWG[[c.$(3\u000F\u000E\u0015\u000Fç©äîîÀ\u008CÚÞá", "\u0010\u00A0Ð\u0089Þ"), $"{child.Value.Id}", Decode("AEO", "É/\t_\u00A0`\u0095\u0091ý¼\u001B\u009BDp"), child.Value.Name), Array.Empty<object>()), 1408);
					}
					else
					{
						HBox row = new HBox();

						var chbox = new TypeCheckBox(child.Value.DisplayName);
						// Indent grows linearly with depth; for example, a node at depth 2 sits 2
						// * IndentWidth from the left.
						chbox.MarginLeft = iCount * IndentWidth;

						if (_____xxxx_x__xx___xxx__.Contains(child.Value.Id))
						{
							chbox.State = CheckBoxState.On;
							foreach (var item in child.GetDescendants())
							{
								Xwt.CheckBox btn = null;
								_rowItems.TryGetValue(item.Value.Id, out btn);
								if (btn != null) btn.State = CheckBoxState.Mixed;
							}
						}
						else if (bProtect == true)
						{
							// Under a checked parent, an unselected node shows as checked and is
							// disabled. A node that is itself preselected takes the branch above
							// and stays enabled.
							chbox.State = CheckBoxState.On;
							chbox.Sensitive = false;
						}

						chbox.Clicked += (sender, e) =>
						{
							_selectThoughtTypeEvent(child.Value.Id, child, chbox);
						};

						row.ButtonPressed += delegate (object sender, ButtonEventArgs e)
						{
							e.Handled = true;
							if (!chbox.Sensitive) return;

							if (chbox.State == CheckBoxState.On) chbox.State = CheckBoxState.Off;
							else chbox.State = CheckBoxState.On;
							_selectThoughtTypeEvent(child.Value.Id, child, chbox);
						};

						row.PackStart(chbox);
						_rowItems.Add(child.Value.Id, chbox);

						_groups.PackStart(row);

						if (chbox.State == CheckBoxState.On)
						{
							//如果选中状态，则子项都必须选中，且无法操作
							_recursionThought(child.Children, iCount + 1, true);
						}
						else
						{
							_recursionThought(child.Children, iCount + 1);
						}
					}
				}
			}

			/// <summary>
			/// Link types are listed flat, with no indent, recursion or cascading. Only the
			/// duplicate-id check matches the thought-type walker.
			/// </summary>
			void _recursionLink(List<Match<LinkType>> found)
			{
				foreach (var child in found)
				{
					if (_rowItems.ContainsKey(child.Value.Id))
					{
						Log.Warning(Strings.Format(string.Concat(Decode("\u0004\n46\u001C#\u0019\u00093È©\u0092\u008FÙ\u0087\u0099ðçèæÃèÜÞ", "\u0081ÜÓ¦\u00AC¬}QÆÍ\u009F"), $"{child.Value.Id}", Decode("& 4", ""), child.Value.Name), Array.Empty<object>()), 1462);
					}
					else
					{
						HBox row = new HBox();

						var chbox = new TypeCheckBox(child.Value.DisplayName);

						if (_____xxxx_x__xx___xxx__.Contains(child.Value.Id))
						{
							chbox.State = CheckBoxState.On;
						}

						chbox.Clicked += (sender, e) =>
						{
							_selectLinkTypeEvent(child, chbox);
						};

						row.ButtonPressed += delegate (object sender, ButtonEventArgs e)
						{
							e.Handled = true;
							if (!chbox.Sensitive) return;

							if (chbox.State == CheckBoxState.On) chbox.State = CheckBoxState.Off;
							else chbox.State = CheckBoxState.On;
							_selectLinkTypeEvent(child, chbox);
						};

						row.PackStart(chbox);
						_rowItems.Add(child.Value.Id, chbox);

						_groups.PackStart(row);
					}
				}
			}

			/// <summary>
			/// Reports the change first, then adjusts the subtree of a real node. The all-types row
			/// passes a null match and stops after the callback.
			/// </summary>
			void _selectThoughtTypeEvent(Guid ids, Match<ThoughtType> value, Xwt.CheckBox btn)
			{
				if (_x_x_xxxxx__x__xx___xxxx != null)
				{
					_x_x_xxxxx__x__xx___xxxx(ids, value, btn.State == CheckBoxState.On);
				}

				if (value == null)
				{
					return;
				}

				if (btn.State == CheckBoxState.On)
				{
					//遍历当前子项，并设置checkbox至UnKnow
					foreach (var item in value.GetDescendants())
					{
						Xwt.CheckBox chboxItem = null;
						_rowItems.TryGetValue(item.Value.Id, out chboxItem);

						if (chboxItem != null) chboxItem.State = CheckBoxState.Mixed;
					}
				}
				else
				{
					//遍历当前子项，并测试子项是否全为Off,如果全为Off,则设置当前项至off
					foreach (var itemchild in value.GetDescendants())
					{
						// A descendant is turned Off when none of its registered children is On or
						// Mixed. A leaf has no children, so it is turned Off whenever it has a
						// row.
						bool bOffResult = true;
						foreach (var itemsub in itemchild.Children)
						{
							Xwt.CheckBox chboxItemSub = null;
							_rowItems.TryGetValue(itemsub.Value.Id, out chboxItemSub);

							if (chboxItemSub == null) continue;

							if (chboxItemSub.State != CheckBoxState.Off)
							{
								bOffResult = false;
								break;
							}
						}

						if (bOffResult)
						{
							Xwt.CheckBox chboxItemChild = null;
							_rowItems.TryGetValue(itemchild.Value.Id, out chboxItemChild);
							if (chboxItemChild != null) chboxItemChild.State = CheckBoxState.Off;
						}
					}
				}

				//遍历当前子项，并设置checkbox状态
				foreach (var item in value.Children)
				{
					Xwt.CheckBox chboxItem = null;
					_rowItems.TryGetValue(item.Value.Id, out chboxItem);

					if (chboxItem != null)
					{
						// This runs after the descendant pass, so direct children end up matching
						// the parent: checked and disabled when the parent is On, off and enabled
						// otherwise. Deeper levels keep Mixed or Off.
						chboxItem.State = btn.State;
						if (btn.State == CheckBoxState.On)
						{
							chboxItem.Sensitive = false;
						}
						else
						{
							chboxItem.Sensitive = true;
						}
					}
				}
			}

			#region linktype
			/// <summary>
			/// Link types have no hierarchy here, so a click only forwards the new state to the
			/// callback, if one is set.
			/// </summary>
			void _selectLinkTypeEvent(Match<LinkType> value, Xwt.CheckBox btn)
			{
				if (_xx_xxxxx__x__xx_xxx_xx_ != null)
				{
					_xx_xxxxx__x__xx_xxx_xx_(value, btn.State == CheckBoxState.On);
				}
			}
			#endregion

			private static string Decode(string text, string key)
			{
				// The seed is the sum of the key's first four characters, so the key needs at
				// least four. Each character is XORed with (seed + i * 7) % 255; for example,
				// index 2 uses (seed + 14) % 255. Applying the same call again restores the input.
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = text.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
				}
				return new string(chars);
			}
			#endregion

			/// <summary>
			/// toggle is true only when the checkbox ends up On; Mixed and Off both report false.
			/// </summary>
			public delegate void SelectLinkType(Match<LinkType> type, bool toggle);
			public delegate void SelectThoughtType(Guid id, Match<ThoughtType> type, bool toggle);
		}
	}
}
