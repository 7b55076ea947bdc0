/*
 * Builds the checkbox list inside a type filter popup. It has a thought-type section, made of an
 * untyped entry plus the type tree indented by depth, and a flat link-type section. Each section
 * is shown only when the brain has types of that kind. Every box is registered in one dictionary
 * keyed by type id, which the toggle handlers use to keep parent, child and ancestor boxes
 * consistent. Clicking a box or its row reports the change through the assigned callback fields,
 * and for thought types the neighbouring boxes are then adjusted.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Common;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Types;

namespace WelreLio.Desktop {
    public partial class FilterPanel : VBox {
        private partial class TypeFilterPopup : FilterPanel.FilterPopup {
            /// <summary>
            /// Shared by the untyped entry, thought types and link types. An id already present is
            /// skipped with a log entry, so the first box made for an id is the one the handlers
            /// find.
            /// </summary>
            private Dictionary<Guid, CheckBox> checkBoxes = new Dictionary<Guid, CheckBox>();

            /// <summary>
            /// Stores the preselected ids before any box is built, because every Add method reads
            /// them to set initial states.
            /// </summary>
            public TypeFilterPopup(Widget anchor, List<Guid> selectedIds) : base(anchor, true) {
                _x__xx_xx_x__xxxxxx_xx = selectedIds;
                ThoughtTypeTree thoughtTypes = AppState.Brain.GetThoughtTypes();
                LinkTypeTree linkTypes = AppState.Brain.GetLinkTypes();
                // The untyped option is offered only when at least one thought type exists.
                if (thoughtTypes.Root.Children.Count > 0) {
                    ContentBox.PackStart(new SectionLabel(Localization.GetText(Decode("", ""), 0, false)) { BackgroundColor = ThemeColors.SectionBackground });
                    AddUntypedThoughtOption();
                    AddThoughtTypes(thoughtTypes.Root.Children, 0, false);
                }
                if (linkTypes.Root.Children.Count > 0) {
                    ContentBox.PackStart(new SectionLabel(Localization.GetText(Decode("", ""), 0, false)) { BackgroundColor = ThemeColors.SectionBackground });
                    AddLinkTypes(linkTypes.Root.Children);
                }
                // With neither kind of type, only a hint label is shown and the dictionary stays
                // empty.
                if (thoughtTypes.Root.Children.Count == 0 && linkTypes.Root.Children.Count == 0) {
                    ContentBox.PackStart(new SectionLabel(Localization.GetText(Decode("", "`p6\u0006N«Ö(ù"), 0, false)) { TextColor = ThemeColors.HintText });
                }
            }

            /// <summary>
            /// Untyped thoughts use WellKnownIds.UntypedThoughtTypeId and pass a null node, so
            /// toggling this box only notifies the callback and never touches other boxes.
            /// </summary>
            private void AddUntypedThoughtOption() {
                HBox row = new HBox();
                CheckBox checkBox = new FilterCheckBox(Localization.GetText(Decode("\u0094¾¿\u0089\u0083\u0094ÔVa\u007FbyMXcH.8*$)\r\u000E\u0001WÕéúììÆÎ", "Ý@û¶\u0094Ï7¬ÞÄ²"), 0, false));
                if (_x__xx_xx_x__xxxxxx_xx.Contains(WellKnownIds.UntypedThoughtTypeId)) {
                    checkBox.State = CheckBoxState.On;
                }
                checkBox.Clicked += (sender, e) => {
                    OnThoughtTypeToggled(WellKnownIds.UntypedThoughtTypeId, null, checkBox);
                };
                // A click anywhere on the row is consumed and flips the box by hand, then runs the
                // same handler as a direct click. Disabled boxes ignore row clicks, so a type
                // covered by a checked parent can't be changed this way.
                row.ButtonPressed += (sender, e) => {
                    e.Handled = true;
                    if (!checkBox.Sensitive) {
                        return;
                    }
                    checkBox.State = checkBox.State == CheckBoxState.On ? CheckBoxState.Off : CheckBoxState.On;
                    OnThoughtTypeToggled(WellKnownIds.UntypedThoughtTypeId, null, checkBox);
                };
                row.PackStart(checkBox);
                checkBoxes.Add(WellKnownIds.UntypedThoughtTypeId, checkBox);
                ContentBox.PackStart(row);
            }

            /// <summary>
            /// Walks the tree depth first and packs each parent before its children, so when a
            /// preselected child marks its ancestors Mixed, their boxes already exist in the
            /// dictionary.
            /// </summary>
            private void AddThoughtTypes(List<TreeNode<ThoughtType>> nodes, int depth, bool parentChecked = false) {
                foreach (TreeNode<ThoughtType> child in nodes) {
                    // An id already in the dictionary is logged and skipped together with its
                    // whole subtree, because the recursion below is never reached for it.
                    if (checkBoxes.ContainsKey(child.Value.Id)) {
                        FilterPanel.Log.Write(StringUtil.Invariant.Format(Decode("'\u0010ëùàþðÂ\u008C×Ï±¤¦µ¼\u0090\u008EÒ\u008Dxxj6t@\u000B", "kèí2}?RF\u001D") + string.Format("{0}", child.Value.Id) + Decode("îøü", "") + child.Value.Name, Array.Empty<object>()), 1411);
                        continue;
                    }
                    HBox row = new HBox();
                    CheckBox checkBox = new FilterCheckBox(child.Value.DisplayName);
                    // Example: at depth 2 the box is indented by twice FilterPanel.IndentWidth.
                    checkBox.MarginLeft = depth * FilterPanel.IndentWidth;
                    // An explicitly selected id wins over parentChecked, so such a child is On and
                    // still sensitive. Every ancestor box already built becomes Mixed, even one
                    // that was On.
                    if (_x__xx_xx_x__xxxxxx_xx.Contains(child.Value.Id)) {
                        checkBox.State = CheckBoxState.On;
                        foreach (TreeNode<ThoughtType> ancestor in child.Ancestors()) {
                            CheckBox ancestorCheckBox = null;
                            checkBoxes.TryGetValue(ancestor.Value.Id, out ancestorCheckBox);
                            if (ancestorCheckBox != null) {
                                ancestorCheckBox.State = CheckBoxState.Mixed;
                            }
                        }
                    } else if (parentChecked) {
                        checkBox.State = CheckBoxState.On;
                        checkBox.Sensitive = false;
                    }
                    // Each foreach iteration captures its own child and checkBox, so every handler
                    // acts on its own row.
                    checkBox.Clicked += (sender, e) => {
                        OnThoughtTypeToggled(child.Value.Id, child, checkBox);
                    };
                    row.ButtonPressed += (sender, e) => {
                        e.Handled = true;
                        if (!checkBox.Sensitive) {
                            return;
                        }
                        checkBox.State = checkBox.State == CheckBoxState.On ? CheckBoxState.Off : CheckBoxState.On;
                        OnThoughtTypeToggled(child.Value.Id, child, checkBox);
                    };
                    row.PackStart(checkBox);
                    checkBoxes.Add(child.Value.Id, checkBox);
                    ContentBox.PackStart(row);
                    // Passing this box's On state makes every unselected descendant of a checked
                    // node On and disabled, however deep it sits.
                    AddThoughtTypes(child.Children, depth + 1, checkBox.State == CheckBoxState.On);
                }
            }

            /// <summary>
            /// Only the top level of the link-type tree is listed, without indentation or
            /// recursion, and link boxes don't affect one another.
            /// </summary>
            private void AddLinkTypes(List<TreeNode<LinkType>> nodes) {
                foreach (TreeNode<LinkType> child in nodes) {
                    // This check also catches ids already used by thought types, since both kinds
                    // share one dictionary.
                    if (checkBoxes.ContainsKey(child.Value.Id)) {
                        FilterPanel.Log.Write(StringUtil.Invariant.Format(Decode("4\u0005\u001C\u000Cóãÿÿ¿ÂØÄ×«ª±£»Å\u0098\u008A\u008Ag)ys>", "") + string.Format("{0}", child.Value.Id) + Decode("§£µ", "\u000CHÃoëß\u0006´\u008B") + child.Value.Name, Array.Empty<object>()), 1465);
                        continue;
                    }
                    HBox row = new HBox();
                    CheckBox checkBox = new FilterCheckBox(child.Value.DisplayName);
                    if (_x__xx_xx_x__xxxxxx_xx.Contains(child.Value.Id)) {
                        checkBox.State = CheckBoxState.On;
                    }
                    checkBox.Clicked += (sender, e) => {
                        OnLinkTypeToggled(child, checkBox);
                    };
                    row.ButtonPressed += (sender, e) => {
                        e.Handled = true;
                        if (!checkBox.Sensitive) {
                            return;
                        }
                        checkBox.State = checkBox.State == CheckBoxState.On ? CheckBoxState.Off : CheckBoxState.On;
                        OnLinkTypeToggled(child, checkBox);
                    };
                    row.PackStart(checkBox);
                    checkBoxes.Add(child.Value.Id, checkBox);
                    ContentBox.PackStart(row);
                }
            }

            /// <summary>
            /// The callback gets the box's new state, where only On counts as selected, so a Mixed
            /// box reports false. The hierarchy is updated afterwards, and not at all for a null
            /// node.
            /// </summary>
            private void OnThoughtTypeToggled(Guid thoughtTypeId, TreeNode<ThoughtType> node, CheckBox checkBox) {
                if (_xx_xxxx__x_____xx_xxx_ != null) {
                    _xx_xxxx__x_____xx_xxx_(thoughtTypeId, node, checkBox.State == CheckBoxState.On);
                }
                if (node == null) {
                    return;
                }
                // Turning a type on marks every ancestor box Mixed, showing that part of its
                // subtree is chosen.
                if (checkBox.State == CheckBoxState.On) {
                    foreach (TreeNode<ThoughtType> ancestor in node.Ancestors()) {
                        CheckBox ancestorCheckBox = null;
                        checkBoxes.TryGetValue(ancestor.Value.Id, out ancestorCheckBox);
                        if (ancestorCheckBox != null) {
                            ancestorCheckBox.State = CheckBoxState.Mixed;
                        }
                    }
                } else {
                    // Turning a type off clears an ancestor only when none of that ancestor's
                    // direct children is On or Mixed. Example: parent P has children A and B;
                    // unchecking B leaves P as it was while A is On, and sets P Off once A is Off
                    // too.
                    foreach (TreeNode<ThoughtType> ancestor in node.Ancestors()) {
                        bool noChildSelected = true;
                        foreach (TreeNode<ThoughtType> sibling in ancestor.Children) {
                            CheckBox siblingCheckBox = null;
                            checkBoxes.TryGetValue(sibling.Value.Id, out siblingCheckBox);
                            if (siblingCheckBox != null && siblingCheckBox.State != CheckBoxState.Off) {
                                noChildSelected = false;
                                break;
                            }
                        }
                        if (noChildSelected) {
                            CheckBox ancestorCheckBox = null;
                            checkBoxes.TryGetValue(ancestor.Value.Id, out ancestorCheckBox);
                            if (ancestorCheckBox != null) {
                                ancestorCheckBox.State = CheckBoxState.Off;
                            }
                        }
                    }
                }
                // Direct children copy the new state and are disabled while it is On, enabled
                // otherwise. Deeper descendants are not changed here.
                foreach (TreeNode<ThoughtType> child in node.Children) {
                    CheckBox childCheckBox = null;
                    checkBoxes.TryGetValue(child.Value.Id, out childCheckBox);
                    if (childCheckBox != null) {
                        childCheckBox.State = checkBox.State;
                        childCheckBox.Sensitive = checkBox.State != CheckBoxState.On;
                    }
                }
            }

            /// <summary>
            /// Link types have no hierarchy, so the toggle is only forwarded, with On counted as
            /// selected.
            /// </summary>
            private void OnLinkTypeToggled(TreeNode<LinkType> link, CheckBox checkBox) {
                if (_xx_x_xx_xx_xxx_x___x_x != null) {
                    _xx_x_xx_xx_xxx_x___x_x(link, checkBox.State == CheckBoxState.On);
                }
            }

            /// <summary>
            /// Each character is XORed with a mask built from a seed, which is the sum of the key's
            /// first four characters, so the key needs at least four. Because % binds tighter than
            /// ^, the mask is (seed + 7i) mod 255; with seed 100 the masks run 100, 107, 114.
            /// Applying it again with the same key restores the input.
            /// </summary>
            private static string Decode(string text, string key) {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++) {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }

            /// <summary>
            /// Signature for the link callback: the tree node and whether its box is now On.
            /// </summary>
            public delegate void SelectLinkType(TreeNode<LinkType> link, bool selected);

            /// <summary>
            /// Signature for the thought callback, where the node is null for the untyped entry.
            /// </summary>
            public delegate void SelectThoughtType(Guid thoughtTypeId, TreeNode<ThoughtType> thoughtType, bool selected);
        }
    }
}
