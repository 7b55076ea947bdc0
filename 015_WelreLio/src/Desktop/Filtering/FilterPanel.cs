/*
 * Builds a popover of check boxes for filtering by type: one section for the active brain's
 * thought-type tree, headed by an untyped entry, and one flat section for its top-level link
 * types. Each box's starting state comes from the selected-id list passed in, and all boxes are
 * kept in one dictionary keyed by type id. A click on a box, or a press anywhere on its row, goes
 * to a toggle handler. For thought types, that handler reports the change through a callback field
 * and then updates ancestor and child boxes so the tree stays consistent. Link-type toggles are
 * only forwarded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using WelreLio.Data;
using WelreLio.Data.Types;
using WelreLio.Data.Types.Hierarchies;
using WelreLio.Storage;
using WelreLio.Utils;
using WelreLio.Utils.Text;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;

namespace WelreLio.Desktop.Filtering
{
    public partial class FilterPanel : VBox
    {
        private partial class TypeFilterPopover : FilterPanel.FilterPopover
        {
            /// <summary>
            /// Signature for reporting a thought-type toggle: the type id, its tree node (null for
            /// the untyped entry) and whether the box is now On.
            /// </summary>
            public delegate void SelectThoughtType(Guid typeId, TreeNode<ThoughtType> node, bool isSelected);
            
            /// <summary>
            /// Signature for reporting a link-type toggle: the node and whether its box is now On;
            /// the id is reachable through the node.
            /// </summary>
            public delegate void SelectLinkType(TreeNode<LinkType> node, bool isSelected);

            /// <summary>
            /// One map holds the untyped box, every thought-type box and every link-type box. A
            /// duplicate key is therefore refused across both hierarchies, and the toggle handler
            /// finds ancestor and child boxes through this map.
            /// </summary>
            private Dictionary<Guid, CheckBox> checkBoxes = new Dictionary<Guid, Xwt.CheckBox>();

            /// <summary>
            /// Sections are packed top to bottom in a fixed order: thought types first, then link
            /// types, then the empty-state label only if neither hierarchy has children.
            /// </summary>
            public TypeFilterPopover(Xwt.Widget anchor, List<Guid> selectedIds) : base(anchor, true)
            {
                // The list is stored rather than scanned once; every Add method checks it with
                // Contains when setting a new box's initial state.
                this.__xx__x____x_____xx_x_xx = selectedIds;
                ThoughtTypeHierarchy thoughtTypes = ((BrainStore)Session.ActiveBrain).GetThoughtTypeHierarchy();
                LinkTypeHierarchy linkTypes = ((BrainStore)Session.ActiveBrain).GetLinkTypeHierarchy();
                // The untyped entry is shown only when thought types exist, so it always sits
                // directly under the thought section label.
                if (thoughtTypes.Root.Children.Count > 0)
                {
                    this.ContentBox.PackStart(new SectionLabel(TextResources.Get(Decode("<x>Reason:</x>", "h\u001Ext\u0010«ß\u008F&V]b´ÊÀ³ß"), 0, false))
                        {BackgroundColor = ThemeColors.SectionBackground});
                    this.AddUntypedCheckBox();
                    this.AddThoughtTypes(thoughtTypes.Root.Children, 0);
                }
                if (linkTypes.Root.Children.Count > 0)
                {
                    this.ContentBox.PackStart(new SectionLabel(TextResources.Get(Decode(" \u001Cðèüá²ïÃßÓë¿½±¨", "/¹J?)\u0013*Üj"), 0, false))
                        {BackgroundColor = ThemeColors.SectionBackground});
                    this.AddLinkTypes(linkTypes.Root.Children);
                }
                // This label is added only when both roots are childless; otherwise at least one
                // section above was filled.
                if (
                    thoughtTypes.Root.Children.Count == 0
                    && linkTypes.Root.Children.Count == 0)
                {
                    this.ContentBox.PackStart(new SectionLabel(TextResources.Get(Decode(" ", " "), 0, false))
                        {TextColor = ThemeColors.DimText});
                }
            }

            /// <summary>
            /// Sums the first four characters of key into one char value c. It then XORs each
            /// character of text with a mask that grows by 7 per position, and returns the result
            /// as a new string.
            /// </summary>
            private static string Decode(string text, string key)
            {
                char c = (char) (key[0] + key[1] +
                                 key[2] + key[3]);
                char[] array = text.ToCharArray();
                for (int i = 0; i < array.Length; i++)
                {
                    // The cast binds before %, so the mask is (c + 7i) mod 255. For example, with
                    // c = 300 the masks run 45, 52, 59, and so on, for i = 0, 1, 2.
                    array[i] = (char) ((int) array[i] ^ (int) (c + i * 7) % 255);
                }

                return new string(array);
            }

            /// <summary>
            /// Adds the box for thoughts with no type under the reserved untyped id. It passes a
            /// null node so the toggle handler skips all tree propagation for it.
            /// </summary>
            private void AddUntypedCheckBox()
            {
                HBox hBox = new HBox();
                CheckBox checkBox = new FilterCheckBox(TextResources.Get(Decode(">èéãùú\u008AÿÚÖµ\u00A0¦¡\u008C\u0091\u0085\u0081\u009Drsgpo\r\u007F_LF6(0", "ºì\u000CÆ%~y"), 0, false));
                if (this.__xx__x____x_____xx_x_xx.Contains(WellKnownIds.UntypedThoughtTypeId))
                {
                    checkBox.State = CheckBoxState.On;
                }

                // A direct click on the box lets the toolkit flip the state first; the handler
                // then reads the new state.
                checkBox.Clicked += delegate(object sender, EventArgs e)
                {
                    this.OnThoughtTypeToggled(WellKnownIds.UntypedThoughtTypeId, null,
                        checkBox);
                };
                // A press on the surrounding row is marked handled and flips the state by hand, so
                // the whole row acts as the box. An insensitive box, one locked On by its parent,
                // is left alone and nothing is reported.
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

                    this.OnThoughtTypeToggled(WellKnownIds.UntypedThoughtTypeId, null,
                        checkBox);
                };
                hBox.PackStart(checkBox);
                this.checkBoxes.Add(WellKnownIds.UntypedThoughtTypeId, checkBox);
                this.ContentBox.PackStart(hBox);
            }

            /// <summary>
            /// Depth-first, pre-order walk. Each node's box is packed and registered before its
            /// children are visited, so ancestors already have entries in the map when a child
            /// looks them up. parentSelected marks a subtree whose ancestor is On.
            /// </summary>
            private void AddThoughtTypes(List<TreeNode<ThoughtType>> nodes, int depth,
                bool parentSelected = false)
            {
                foreach (TreeNode<ThoughtType> child in
                         nodes)
                {
                    // A repeated id gets only a warning, and its whole subtree is skipped, because
                    // the recursion sits in the else branch.
                    if (this.checkBoxes.ContainsKey(child.Value.Id))
                    {
                        FilterPanel.Log.Warn(StringFormatter.Format(string.Concat(Decode("\u0013,'%,\n\u0004\u0016X\u001BóýøòÁÈÄÒ\u009E±µ£¿Á\u0081\u008BÖ", "AWk<ù·y\u0017\u007F"),
                            $"{child.Value.Id}", Decode("«¿¹", ""), child.Value.Name)), 1423);
                    }
                    else
                    {
                        HBox hBox = new HBox();
                        CheckBox checkBox = new FilterCheckBox(child.Value.DisplayName);
                        // Indent grows with depth: a node two levels below the root's children
                        // gets a margin of 2 × IndentWidth.
                        checkBox.MarginLeft = depth * FilterPanel.IndentWidth;
                        if (this.__xx__x____x_____xx_x_xx.Contains(child.Value.Id))
                        {
                            checkBox.State = CheckBoxState.On;
                            // A selected descendant turns each ancestor's box to Mixed. Because
                            // ancestors are created first, this can overwrite an ancestor that was
                            // itself initially On.
                            foreach (var ancestor in child.GetAncestors())
                            {
                                CheckBox ancestorCheckBox;
                                this.checkBoxes.TryGetValue(ancestor.Value.Id,
                                    out ancestorCheckBox);
                                if (ancestorCheckBox != null)
                                {
                                    ancestorCheckBox.State = CheckBoxState.Mixed;
                                }
                            }
                        }
                        else
                        {
                            // An unselected child of an On parent is shown On but made
                            // insensitive. Since its state is then On, the recursion below passes
                            // true again, so the lock covers the entire subtree.
                            if (parentSelected)
                            {
                                checkBox.State = CheckBoxState.On;
                                checkBox.Sensitive = false;
                            }
                        }


                        checkBox.Clicked += delegate(object sender,
                            EventArgs e)
                        {
                            this.OnThoughtTypeToggled(child.Value.Id, child, checkBox);
                        };
                        hBox.ButtonPressed += delegate(object sender,
                            ButtonEventArgs e)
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

                            this.OnThoughtTypeToggled(child.Value.Id, child, checkBox);
                        };
                        hBox.PackStart(checkBox);
                        this.checkBoxes.Add(child.Value.Id, checkBox);
                        this.ContentBox.PackStart(hBox);
                        // The child's final state, whether set from the list or inherited, decides
                        // whether its children are locked.
                        if (checkBox.State == CheckBoxState.On)
                        {
                            this.AddThoughtTypes(child.Children, depth + 1, true);
                        }
                        else
                        {
                            this.AddThoughtTypes(child.Children, depth + 1);
                        }
                    }
                }
            }

            /// <summary>
            /// Only the root's direct children are added: no recursion, no indentation and no
            /// parent locking, unlike thought types.
            /// </summary>
            private void AddLinkTypes(List<TreeNode<LinkType>> nodes)
            {
                foreach (var child in nodes)
                {
                    // Same duplicate rule as for thought types; the map is shared, so an id
                    // already used by a thought type is also refused here.
                    if (this.checkBoxes.ContainsKey(child.Value.Id))
                    {
                        FilterPanel.Log.Warn(StringFormatter.Format(string.Concat(Decode("{D_M4\"<>@\u0003\u001B\u0005\u0010êéðìú\u0086ÙÍË§é¹³þ", ""), $"{child.Value.Id}",
                            Decode(";\u000F\t", "áúQìå\u0091ÀTÕ"), child.Value.Name)), 1477);
                    }
                    else
                    {
                        HBox hBox = new HBox();
                        CheckBox checkBox = new FilterCheckBox(child.Value.DisplayName);
                        if (this.__xx__x____x_____xx_x_xx.Contains(child.Value.Id))
                        {
                            checkBox.State = CheckBoxState.On;
                        }

                        checkBox.Clicked += delegate(object sender,
                            EventArgs e)
                        {
                            this.OnLinkTypeToggled(child, checkBox);
                        };
                        hBox.ButtonPressed += delegate(object sender,
                            ButtonEventArgs e)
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

                            this.OnLinkTypeToggled(child, checkBox);
                        };
                        hBox.PackStart(checkBox);
                        this.checkBoxes.Add(child.Value.Id, checkBox);
                        this.ContentBox.PackStart(hBox);
                    }
                }
            }

            /// <summary>
            /// Reports the toggle first, then adjusts related boxes. When node is null (the untyped
            /// entry), only the report happens.
            /// </summary>
            private void OnThoughtTypeToggled(Guid typeId,
                TreeNode<ThoughtType> node, CheckBox checkBox)
            {
                if (this.__xx_x___xxx_xxxx_x____x != null)
                {
                    this.__xx_x___xxx_xxxx_x____x(typeId, node,
                        checkBox.State == CheckBoxState.On);
                }

                if (node == null)
                {
                    return;
                }

                // Turning a box On marks every ancestor Mixed, the same rule used while building.
                if (checkBox.State == CheckBoxState.On)
                {
                    foreach (var ancestor in node.GetAncestors())
                    {
                        CheckBox ancestorCheckBox;
                        this.checkBoxes.TryGetValue(ancestor.Value.Id,
                            out ancestorCheckBox);
                        if (ancestorCheckBox != null)
                        {
                            ancestorCheckBox.State = CheckBoxState.Mixed;
                        }
                    }
                }
                else
                {
                    // Turning a box Off clears an ancestor only when all of that ancestor's direct
                    // children with boxes are Off. Example: with parent P over A and B, unchecking
                    // A sets P Off only if B is also Off; if B is On, P is left as it was.
                    foreach (var ancestor in node.GetAncestors())
                    {
                        bool flag = true;
                        foreach (var sibling in ancestor.Children)
                        {
                            CheckBox siblingCheckBox;
                            this.checkBoxes.TryGetValue(sibling.Value.Id,
                                out siblingCheckBox);
                            // Any state other than Off, On or Mixed alike, keeps the ancestor
                            // unchanged.
                            if (siblingCheckBox != null && siblingCheckBox.State != CheckBoxState.Off)
                            {
                                flag = false;
                                break;
                            }
                        }

                        if (flag)
                        {
                            CheckBox ancestorCheckBox;
                            this.checkBoxes.TryGetValue(ancestor.Value.Id,
                                out ancestorCheckBox);
                            if (ancestorCheckBox != null)
                            {
                                ancestorCheckBox.State = CheckBoxState.Off;
                            }
                        }
                    }
                }

                // Only direct children are changed here. They copy the toggled box's state and are
                // locked while it is On and unlocked when it is not. Deeper descendants are not
                // visited by this loop.
                foreach (var childNode in node.Children)
                {
                    CheckBox childCheckBox ;
                    this.checkBoxes.TryGetValue(childNode.Value.Id,
                        out childCheckBox );
                    if (childCheckBox  != null)
                    {
                        childCheckBox .State = checkBox.State;
                        if (checkBox.State == CheckBoxState.On)
                        {
                            childCheckBox .Sensitive = false;
                        }
                        else
                        {
                            childCheckBox .Sensitive = true;
                        }
                    }
                }
            }

            /// <summary>
            /// Link types have no tree behaviour; the toggle is only reported through the callback
            /// field, if one is set.
            /// </summary>
            private void OnLinkTypeToggled(
                TreeNode<LinkType> node,
                CheckBox checkBox)
            {
                if (this._x_x_xx_x_____xx________ != null)
                {
                    this._x_x_xx_x_____xx________(node,
                        checkBox.State == CheckBoxState.On);
                }
            }
        }

        private partial class TagFilterPopover : FilterPanel.FilterPopover
        {
            /// <summary>
            /// Public delegate field on the tag popover, which shares the FilterPopover base with
            /// the type popover above.
            /// </summary>
            public FilterPanel.TagFilterPopover.SelectTag OnSelectTag;
        }
    }
}
