/*
 * Builds a popover of checkboxes: thought types as an indented tree with a "no type" entry first,
 * then link types as a flat list, with a message if both trees are empty. Boxes whose ids are in
 * the passed selection start checked. The checkBoxes dictionary maps every id to its box, so
 * toggle handlers can find parents and children by id. Toggling a box, or clicking its row,
 * reports the new state through a callback when one is set; for thought types it also sets
 * ancestors to Mixed or Off and copies the state to direct children.
 */
using System;
using System.Collections.Generic;
using WelreLio.Common;
using WelreLio.Common.Text;
using WelreLio.Data;
using WelreLio.Model;
using WelreLio.Model.Types;
using WelreLio.Model.Types.Trees;
using Xwt;

namespace WelreLio
{
	namespace Focus
	{
		public partial class FocusInterface : VBox
		{
	        private partial class SelectTypesPopover : SelectPopover 
			{ 
				/// <summary>
				/// Shared by thought and link types, so an id already present from either tree is
				/// logged and skipped rather than added twice.
				/// </summary>
				private Dictionary<Guid, Xwt.CheckBox> checkBoxes = new Dictionary<Guid, Xwt.CheckBox>();

				public SelectTypesPopover(Widget parent, List<Guid> selectedIds) : base(parent, true)
				{
					// The selection list is only read here, through Contains, to decide which
					// boxes start checked.
					_x_xx_xxx_xx_x___x__x___ = selectedIds;

					ThoughtTypeTree thoughtTypes = ((Brain)BrainSession.Current).GetThoughtTypeTree();
					LinkTypeTree linkTypes = ((Brain)BrainSession.Current).GetLinkTypeTree();

					// A section is built only when its tree's root has children; the "no type" box
					// belongs to the thought-type section.
					if (thoughtTypes.Root.Children.Count > 0)
					{
						ContentBox.PackStart(new SectionLabel(Localization.GetText(Unscramble("=\u0013\rëùæ·ôÏÁÀÛ«¾\u0085¡¯\u0083\u009E", "Ìý\u0090|Iâä\u0099\u008Dëô³¤¤Ú¦îôþô\u009Eúîðõ\u008Cñõ\"\"nÊôÌ¾ìÙáÔ«©÷ë÷ÜÍñÀÓ½À\"\"ÚÑÒìÿìË¿Î¨÷ê\u001C|×Ì×\u009C\"\"У\u009DÅÖÀ«\u009Bõ\u008BíùþîÜ \"\""), 0, false)) { BackgroundColor = Theme.HeaderBackground });
						AddNoTypeCheckBox();
						AddThoughtTypeCheckBoxes(thoughtTypes.Root.Children, 0, false);
					}
					if (linkTypes.Root.Children.Count > 0)
					{
						ContentBox.PackStart(new SectionLabel(Localization.GetText(Unscramble("", ""), 0, false)) { BackgroundColor = Theme.HeaderBackground });
						AddLinkTypeCheckBoxes(linkTypes.Root.Children);
					}
					if (thoughtTypes.Root.Children.Count == 0 &&
					   linkTypes.Root.Children.Count == 0)
					{
						ContentBox.PackStart(new SectionLabel(Localization.GetText(Unscramble("cPO0+6=q(\u0002 \u0002òìãÒæÌßÇ", "HHd\u008EÎú\u008EùÚ«°Ö«½\u008CôÚĞµºôëæç«\u0098ò\u0094"), 0, false)) { TextColor = Theme.SecondaryText });
					}
				}

				/// <summary>
				/// Uses SpecialIds.NoThoughtType as its id and passes a null node, so the toggle
				/// handler reports it but skips all tree propagation.
				/// </summary>
				private void AddNoTypeCheckBox()
				{
					var row = new HBox();

					Xwt.CheckBox checkBox = new WrappingCheckBox(Localization.GetText(Unscramble("", "s*úMÛ"), 0, false));

					if (_x_xx_xxx_xx_x___x__x___.Contains(SpecialIds.NoThoughtType))
					{
						checkBox.State = CheckBoxState.On;
                    }

					checkBox.Clicked += delegate (object sender, EventArgs e)
					{
						OnThoughtTypeToggled(SpecialIds.NoThoughtType, null, checkBox);
                    };

					// Clicking the row also flips the box and calls the handler, but not when the
					// box is insensitive. Marking the event handled keeps it from going further.
					row.ButtonPressed += delegate (object sender, ButtonEventArgs e)
					{
                        e.Handled = true;

						if (!checkBox.Sensitive)
							return;
						
						if (checkBox.State == CheckBoxState.On)
							checkBox.State = CheckBoxState.Off;
						else
							checkBox.State = CheckBoxState.On;

						OnThoughtTypeToggled(SpecialIds.NoThoughtType, null, checkBox);
                    };

					row.PackStart(checkBox);

					checkBoxes.Add(SpecialIds.NoThoughtType, checkBox);

					ContentBox.PackStart(row);
				}

				/// <summary>
				/// XORs each character with (seed + i * 7) % 255, where seed is the sum of the
				/// first four key characters truncated to a char. Example: with a seed of 300 the
				/// masks are 45, 52, 59 and so on. key[0] to key[3] are read, so the key must have
				/// at least four characters.
				/// </summary>
				private static string Unscramble(string text, string key)
				{
					var seed = (char)(key[0] + key[1] + key[2] + key[3]);

					var chars = text.ToCharArray();

					for (int i = 0; i < chars.Length; i++)
						chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

					return new string(chars);
				}

				/// <summary>
				/// Recursive, depth first, so a parent's box is always in checkBoxes before its
				/// children run the ancestor lookups below.
				/// </summary>
				private void AddThoughtTypeCheckBoxes(List<TreeNode<ThoughtType>> nodes, int level, bool inherited = false)
				{
					foreach (var child in nodes)
					{
						if (checkBoxes.ContainsKey(child.Value.Id))
						{
							Log.Warning(StringFormat.Format(string.Concat(Unscramble("o(#!(6\u0008\nT\u001F÷ùüþýÄØÖ\u009Aµ±¿³ý\u008D\u008FÒ", ""), $"{child.Value.Id}", Unscramble("Ó×\"", ";¯(à¤\u0014\u0006="), child.Value.Name)), 1423);
							continue;
						}

						var checkBox = new WrappingCheckBox(child.Value.DisplayName);
                        // Indent grows by IndentWidth per level; top-level types get level 0 and
                        // no margin.
                        checkBox.MarginLeft = level * IndentWidth;
						
						if (_x_xx_xxx_xx_x___x__x___.Contains(child.Value.Id))
						{
							checkBox.State = CheckBoxState.On;

							// A selected descendant marks every ancestor box already present as
							// Mixed. This can override an ancestor that was itself On.
							foreach (var ancestor in child.GetAncestors())
							{
								Xwt.CheckBox ancestorCheckBox = null;
								checkBoxes.TryGetValue(ancestor.Value.Id, out ancestorCheckBox);

								if (ancestorCheckBox != null)
									ancestorCheckBox.State = CheckBoxState.Mixed;
							}
						}
						else if (inherited)
						{
							checkBox.State = CheckBoxState.On;
							checkBox.Sensitive = false;
						}

						checkBox.Clicked += delegate (object sender, EventArgs e)
                        {
							OnThoughtTypeToggled(child.Value.Id, child, checkBox);
                        };

						var row = new HBox();

						row.ButtonPressed += delegate (object sender, ButtonEventArgs e)
                        {
                            e.Handled = true;

							if (!checkBox.Sensitive)
								return;

							if (checkBox.State == CheckBoxState.On)
								checkBox.State = CheckBoxState.Off;
							else
								checkBox.State = CheckBoxState.On;

							OnThoughtTypeToggled(child.Value.Id, child, checkBox);
                        };

						row.PackStart(checkBox);

						checkBoxes.Add(child.Value.Id, checkBox);
						
						ContentBox.PackStart(row);

						// Passing inherited = true whenever this box is On makes the whole subtree
						// checked and disabled, whether this box was selected or inherited.
						if (checkBox.State == CheckBoxState.On)
							AddThoughtTypeCheckBoxes(child.Children, level + 1, true);
						else
							AddThoughtTypeCheckBoxes(child.Children, level + 1, false);
                    }
                }

				/// <summary>
				/// Link types are not nested here: only the given level is added, with no indent,
				/// no inherited state and no propagation.
				/// </summary>
				private void AddLinkTypeCheckBoxes(List<TreeNode<LinkType>> nodes)
				{
					foreach (var child in nodes)
					{
						if (checkBoxes.ContainsKey(child.Value.Id))
						{
							Log.Warning(StringFormat.Format(string.Concat(Unscramble("", ""), $"{child.Value.Id}", Unscramble("ÎØÜ", ")\u009EÌZÏtC\u009Cþ"), child.Value.Name)), 1477);
							continue;
						}

						var checkBox = new WrappingCheckBox(child.Value.DisplayName);

						if (_x_xx_xxx_xx_x___x__x___.Contains(child.Value.Id))
						{
							checkBox.State = CheckBoxState.On;
						}

						checkBox.Clicked += delegate (object sender, EventArgs e)
                        {
							OnLinkTypeToggled(child, checkBox);
                        };

						var row = new HBox();

						row.ButtonPressed += delegate (object sender, ButtonEventArgs e)
                        {
                            e.Handled = true;

							if (!checkBox.Sensitive)
								return;

							if (checkBox.State == CheckBoxState.On)
								checkBox.State = CheckBoxState.Off;
							else
								checkBox.State = CheckBoxState.On;
							
							OnLinkTypeToggled(child, checkBox);
                        };

						row.PackStart(checkBox);

						checkBoxes.Add(child.Value.Id, checkBox);

						ContentBox.PackStart(row);
                    }
				}

				private void OnThoughtTypeToggled(Guid typeId, TreeNode<ThoughtType> node, Xwt.CheckBox checkBox)
				{
					// The callback's bool argument is true only for On, so Mixed is reported as
					// not selected.
					if (_xxx___xx_x____xx__xxxx != null)
                    {
						_xxx___xx_x____xx__xxxx(typeId, node, (checkBox.State == CheckBoxState.On));
                    }

					if (node == null)
						return;
					
					// Turning a box on marks every ancestor Mixed, whatever their state was.
					if (checkBox.State == CheckBoxState.On)
					{
						foreach (var ancestor in node.GetAncestors())
						{
							Xwt.CheckBox ancestorCheckBox = null;
							checkBoxes.TryGetValue(ancestor.Value.Id, out ancestorCheckBox);

							if (ancestorCheckBox != null)
								ancestorCheckBox.State = CheckBoxState.Mixed;
						}
					}
					else
					{
						foreach (var ancestor in node.GetAncestors())
						{
							// An ancestor is switched Off only if none of its direct children is
							// On or Mixed. Children with no box in the dictionary are treated as
							// off.
							bool allChildrenOff = true;

							foreach (var sibling in ancestor.Children)
							{
								Xwt.CheckBox siblingCheckBox = null;
								checkBoxes.TryGetValue(sibling.Value.Id, out siblingCheckBox);

								if (siblingCheckBox != null && siblingCheckBox.State != CheckBoxState.Off)
								{
									allChildrenOff = false;
									break;
								}
							}

							if (allChildrenOff)
							{
								Xwt.CheckBox ancestorCheckBox = null;
								checkBoxes.TryGetValue(ancestor.Value.Id, out ancestorCheckBox);

								if (ancestorCheckBox != null)
									ancestorCheckBox.State = CheckBoxState.Off;
							}
						}
					}

					// Only direct children are updated. They take this box's state, and become
					// insensitive when it is On. Deeper descendants keep their current state and
					// sensitivity.
					foreach (var childNode in node.Children)
					{
						Xwt.CheckBox childCheckBox = null;
						checkBoxes.TryGetValue(childNode.Value.Id, out childCheckBox);

						if (childCheckBox != null)
						{
							childCheckBox.State = checkBox.State;

							if (checkBox.State == CheckBoxState.On)
								childCheckBox.Sensitive = false;
							else
								childCheckBox.Sensitive = true;
						}
                    }
				}

				/// <summary>
				/// No tree propagation is done for link types; the state is only forwarded to the
				/// callback, if one is set.
				/// </summary>
				private void OnLinkTypeToggled(TreeNode<LinkType> node, Xwt.CheckBox checkBox)
				{
					if (__xx______x__x_x__xx_x_x != null)
					{
						__xx______x__x_x__xx_x_x(node, (checkBox.State == CheckBoxState.On));
					}
				}

				/// <summary>
				/// selected is true when the box ends up On. typeId is passed separately so the "no
				/// type" entry can be reported with a null node.
				/// </summary>
				public delegate void SelectThoughtType(Guid typeId, TreeNode<ThoughtType> node, bool selected);
				public delegate void SelectLinkType(TreeNode<LinkType> node, bool selected);
			}

			private partial class SelectTagsPopover : SelectPopover 
			{
				public SelectTag TagSelected;
			}
		}
	}
}
