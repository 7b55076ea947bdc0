/*
 * Builds a check-box picker for two type trees, a nested thought-type tree and a flat link-type
 * list, and passes each user toggle to callback fields on the class. The constructor reads both
 * trees from a shared static object. It adds a header row before each non-empty section, and a
 * single message row when both are empty. Every row's check box is stored by type Guid in one
 * dictionary. The toggle handlers use that dictionary to find other rows and keep the thought
 * tree's checked, mixed and greyed-out states consistent after a change. The base's selected-id
 * list decides which rows start checked, so it is assigned before any row is built.
 */
using System;
using System.Collections.Generic;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_;
using Xwt;

namespace WelreLio._xxxxxx_x_x_____x______
{
#pragma warning disable
    public partial class __xxxx___x_xxx___xx_____ : VBox
    {
        private partial class _xx____x_x_xx_xxxxxx_x_x : _x__xx__xx__x___xxx__
        {
            /// <summary>
            /// Maps each type's Guid to its row's check box. Rows are added here while they are
            /// built, so a second node with the same Id is found and skipped rather than making
            /// Dictionary.Add throw. The toggle handlers later use this map to reach related rows
            /// by Id.
            /// </summary>
            private Dictionary<Guid, CheckBox> checkBoxes = new Dictionary<Guid, CheckBox>();

            public _xx____x_x_xx_xxxxxx_x_x(Widget parentWidget, List<Guid> selectedIds) : base(parentWidget, true)
            {
                // Must be set before the Add*Rows calls, because every row checks this list to
                // decide whether it starts checked.
                __xxx_x_____x____x_x_xx_ = selectedIds;
                ____xxx_xxx_xxx___xxx thoughtTypeTree = ((_x_x_x__xx_xxxx_xx__x_xx)_x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x)._x_xx_xx_____x_xxx_xx_x();
                ______xx_xx____x_x_x___x linkTypeTree = ((_x_x_x__xx_xxxx_xx__x_xx)_x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x).____x____xxx___xxx_x__x();
                // The thought section is built from the children of the tree's root node, so the
                // root itself never gets a row.
                List<__x____x____x_xxxxxxx_xx<_xx_xxx_x_xxxxxxx__x_x_>> list = ((__x____x____x_xxxxxxx_xx<_xx_xxx_x_xxxxxxx__x_x_>)((__x_x_x__xxxx_x_x__x__x<_xx_xxx_x_xxxxxxx__x_x_>)thoughtTypeTree)._____x_xxxx_____x_x_x_).____xxxx_x__x_xx_x_x;
                // The header, the untyped row and the thought rows are only added when the root
                // has children.
                if (list.Count > 0)
                {
                    _xx__x_x__xx_x_xx__x__x_.PackStart(new __x_xx_x_x__xxxxxxxx___x(_xxxx_x_x__xx_x___x____.GetText(DecodeText("", ";¿\u009BÍ\u0005wýì¼"), 0, false))
                    {
                        BackgroundColor = _x_x_xx_x__xx___x_xxx_.__xx__xxx______xxxxxx_
                    });
                    AddUntypedRow();
                    // Depth starts at 0, so top-level rows get no left margin.
                    AddThoughtTypeRows(list, 0);
                }
                // The link list is taken from the root's children in the same way as the thought
                // list.
                List<__x____x____x_xxxxxxx_xx<_x______x__x_x_xx_x_xxx_>> list2 = ((__x____x____x_xxxxxxx_xx<_x______x__x_x_xx_x_xxx_>)((__x_x_x__xxxx_x_x__x__x<_x______x__x_x_xx_x_xxx_>)linkTypeTree)._____x_xxxx_____x_x_x_).____xxxx_x__x_xx_x_x;
                if (list2.Count > 0)
                {
                    _xx__x_x__xx_x_xx__x__x_.PackStart(new __x_xx_x_x__xxxxxxxx___x(_xxxx_x_x__xx_x___x____.GetText(DecodeText("", ""), 0, false))
                    {
                        BackgroundColor = _x_x_xx_x__xx___x_xxx_.__xx__xxx______xxxxxx_
                    });
                    AddLinkTypeRows(list2);
                }
                // Only when both sections are empty does the pane get this single message, in a
                // different text colour, instead of any rows.
                if (list.Count == 0 && list2.Count == 0)
                {
                    _xx__x_x__xx_x_xx__x__x_.PackStart(new __x_xx_x_x__xxxxxxxx___x(_xxxx_x_x__xx_x___x____.GetText(DecodeText("", "B*@`ÐµH\u0001r"), 0, false))
                    {
                        TextColor = _x_x_xx_x__xx___x_xxx_._x___xx_x__xxxxx__xxx_x_
                    });
                }
            }

            /// <summary>
            /// Adds the row for the fixed untyped Id. It is registered in checkBoxes first, so a
            /// tree node with the same Id would later be reported and skipped.
            /// </summary>
            private void AddUntypedRow()
            {
                HBox hBox = new HBox();
                CheckBox checkBox = new _xx____xxx_xx_x_x_xxxx_x(_xxxx_x_x__xx_x___x____.GetText(DecodeText("", "u\u0012R\u0087¢ÓÙ:"), 0, false));
                if (__xxx_x_____x____x_x_xx_.Contains(__x_x__x_xx_______xxx_.__x_xx______xx___x____xx))
                {
                    checkBox.State = CheckBoxState.On;
                }
                // Passes a null node, so OnThoughtTypeToggled only raises the callback and changes
                // no other rows.
                checkBox.Clicked += delegate
                {
                    OnThoughtTypeToggled(__x_x__x_xx_______xxx_.__x_xx______xx___x____xx, null, checkBox);
                };
                // Clicking anywhere on the row flips the box by hand. Marking the event handled
                // stops further handling of the press. A greyed-out box (Sensitive false) ignores
                // the press. A Mixed box counts as not On, so a press turns it On.
                hBox.ButtonPressed += delegate (object sender, ButtonEventArgs e)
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
                        OnThoughtTypeToggled(__x_x__x_xx_______xxx_.__x_xx______xx___x____xx, null, checkBox);
                    }
                };
                hBox.PackStart(checkBox);
                checkBoxes.Add(__x_x__x_xx_______xxx_.__x_xx______xx___x____xx, checkBox);
                _xx__x_x__xx_x_xx__x__x_.PackStart(hBox);
            }

            private static string DecodeText(string text, string key)
            {
                // The mask seed is the sum of the key's first four chars, truncated to a 16-bit
                // char. For example, chars summing to 300 give a seed of 300.
                char c = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] array = text.ToCharArray();
                for (int i = 0; i < array.Length; i++)
                {
                    // Each char is XORed with (seed + 7·i) mod 255, which always falls in 0 to
                    // 254. With seed 300 and i = 2 the mask is 314 mod 255 = 59. XOR undoes
                    // itself, so the same routine maps text both ways.
                    array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
                }
                return new string(array);
            }

            /// <summary>
            /// Adds rows depth-first, so each parent row appears above its subtree. parentSelected
            /// is true when the row above this level is checked, and it forces these rows on.
            /// </summary>
            private void AddThoughtTypeRows(List<__x____x____x_xxxxxxx_xx<_xx_xxx_x_xxxxxxx__x_x_>> nodes, int depth, bool parentSelected = false)
            {
                foreach (__x____x____x_xxxxxxx_xx<_xx_xxx_x_xxxxxxx__x_x_> item in nodes)
                {
                    // A node whose Id already has a row is reported with its Id and name and
                    // skipped. Its subtree is skipped too, because the recursion below is never
                    // reached.
                    if (checkBoxes.ContainsKey(((___x___xxx__xx___x__xx_)item.__xxx__xxxx_xx_x_____x__).Id))
                    {
                        __xxxx___x_xxx___xx_____._x_x_xx_xx__x__x_x__x_x_._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeText("ûÄßÍ´¢¼¾À\u0083\u009B\u0085\u0090mhsmE\u0007ZLL&j8<\u007F", "") + $"{((___x___xxx__xx___x__xx_)item.__xxx__xxxx_xx_x_____x__).Id}" + DecodeText("MY[", "+Óç\u0086\u0099v") + item.__xxx__xxxx_xx_x_____x__.Name));
                        continue;
                    }
                    HBox hBox = new HBox();
                    CheckBox checkBox = new _xx____xxx_xx_x_x_xxxx_x(item.__xxx__xxxx_xx_x_____x__._x__xx_xxxxxx____xxxxx_x);
                    // The indent grows in steps with depth. At depth 2 the margin is twice the
                    // class's step constant.
                    checkBox.MarginLeft = depth * __xxxx___x_xxx___xx_____._x_xxx_xxxx_x_______xxxx;
                    if (__xxx_x_____x____x_x_xx_.Contains(((___x___xxx__xx___x__xx_)item.__xxx__xxxx_xx_x_____x__).Id))
                    {
                        checkBox.State = CheckBoxState.On;
                        // Rows for the nodes this call returns that already exist are set to
                        // Mixed. Rows built later in the walk are not reached by this loop.
                        foreach (__x____x____x_xxxxxxx_xx<_xx_xxx_x_xxxxxxx__x_x_> item2 in item.__x_xx_xxx_xxxxx___xxx_())
                        {
                            CheckBox value = null;
                            checkBoxes.TryGetValue(((___x___xxx__xx___x__xx_)item2.__xxx__xxxx_xx_x_____x__).Id, out value);
                            if (value != null)
                            {
                                value.State = CheckBoxState.Mixed;
                            }
                        }
                    }
                    else if (parentSelected)
                    {
                        // A row under a checked row is shown checked and greyed out, so it can't
                        // be toggled on its own while that row stays checked.
                        checkBox.State = CheckBoxState.On;
                        checkBox.Sensitive = false;
                    }
                    checkBox.Clicked += delegate
                    {
                        OnThoughtTypeToggled(((___x___xxx__xx___x__xx_)item.__xxx__xxxx_xx_x_____x__).Id, item, checkBox);
                    };
                    hBox.ButtonPressed += delegate (object sender, ButtonEventArgs e)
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
                            OnThoughtTypeToggled(((___x___xxx__xx___x__xx_)item.__xxx__xxxx_xx_x_____x__).Id, item, checkBox);
                        }
                    };
                    hBox.PackStart(checkBox);
                    checkBoxes.Add(((___x___xxx__xx___x__xx_)item.__xxx__xxxx_xx_x_____x__).Id, checkBox);
                    _xx__x_x__xx_x_xx__x__x_.PackStart(hBox);
                    // A checked row, whether selected itself or forced by its parent, passes
                    // parentSelected on, so the whole subtree below it is locked on.
                    if (checkBox.State == CheckBoxState.On)
                    {
                        AddThoughtTypeRows(item.____xxxx_x__x_xx_x_x, depth + 1, parentSelected: true);
                    }
                    else
                    {
                        AddThoughtTypeRows(item.____xxxx_x__x_xx_x_x, depth + 1);
                    }
                }
            }

            /// <summary>
            /// Link types form a flat list. There is no indent and no recursion, and they use their
            /// own callback. Duplicates are skipped in the same way as thought rows.
            /// </summary>
            private void AddLinkTypeRows(List<__x____x____x_xxxxxxx_xx<_x______x__x_x_xx_x_xxx_>> nodes)
            {
                foreach (__x____x____x_xxxxxxx_xx<_x______x__x_x_xx_x_xxx_> item in nodes)
                {
                    if (checkBoxes.ContainsKey(((___x___xxx__xx___x__xx_)item.__xxx__xxxx_xx_x_____x__).Id))
                    {
                        __xxxx___x_xxx___xx_____._x_x_xx_xx__x__x_x__x_x_._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeText("'\u0010ëùàþðÂ\u008C×Ï±¤¦µ¼\u0090\u008EÒ\u008Dxxj6t@\u000B", "òæRHä´") + $"{((___x___xxx__xx___x__xx_)item.__xxx__xxxx_xx_x_____x__).Id}" + DecodeText("íùû", "l\u0096XrÚö{") + item.__xxx__xxxx_xx_x_____x__.Name));
                        continue;
                    }
                    HBox hBox = new HBox();
                    CheckBox checkBox = new _xx____xxx_xx_x_x_xxxx_x(item.__xxx__xxxx_xx_x_____x__._x__xx_xxxxxx____xxxxx_x);
                    // Only the selected-id list sets the starting state; link rows have no mixed
                    // or greyed-out state.
                    if (__xxx_x_____x____x_x_xx_.Contains(((___x___xxx__xx___x__xx_)item.__xxx__xxxx_xx_x_____x__).Id))
                    {
                        checkBox.State = CheckBoxState.On;
                    }
                    checkBox.Clicked += delegate
                    {
                        OnLinkTypeToggled(item, checkBox);
                    };
                    hBox.ButtonPressed += delegate (object sender, ButtonEventArgs e)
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
                            OnLinkTypeToggled(item, checkBox);
                        }
                    };
                    hBox.PackStart(checkBox);
                    checkBoxes.Add(((___x___xxx__xx___x__xx_)item.__xxx__xxxx_xx_x_____x__).Id, checkBox);
                    _xx__x_x__xx_x_xx__x__x_.PackStart(hBox);
                }
            }

            /// <summary>
            /// Raises the thought callback first, with On as the selected flag; Mixed or Off both
            /// count as false. It then updates related rows, except for the untyped row, whose node
            /// is null.
            /// </summary>
            private void OnThoughtTypeToggled(Guid typeId, __x____x____x_xxxxxxx_xx<_xx_xxx_x_xxxxxxx__x_x_> node, CheckBox checkBox)
            {
                if (__xx___xx_x_xxx_x_x_x_x != null)
                {
                    __xx___xx_x_xxx_x_x_x_x(typeId, node, checkBox.State == CheckBoxState.On);
                }
                if (node == null)
                {
                    return;
                }
                // Checking a node sets every existing row from its __x_xx_xxx_xxxxx___xxx_() list
                // to Mixed.
                if (checkBox.State == CheckBoxState.On)
                {
                    foreach (__x____x____x_xxxxxxx_xx<_xx_xxx_x_xxxxxxx__x_x_> item in node.__x_xx_xxx_xxxxx___xxx_())
                    {
                        CheckBox value = null;
                        checkBoxes.TryGetValue(((___x___xxx__xx___x__xx_)item.__xxx__xxxx_xx_x_____x__).Id, out value);
                        if (value != null)
                        {
                            value.State = CheckBoxState.Mixed;
                        }
                    }
                }
                else
                {
                    // Unchecking clears a row from that same list only when none of its own
                    // children is On or Mixed. If any such child remains, the row keeps its
                    // current state.
                    foreach (__x____x____x_xxxxxxx_xx<_xx_xxx_x_xxxxxxx__x_x_> item2 in node.__x_xx_xxx_xxxxx___xxx_())
                    {
                        bool flag = true;
                        foreach (__x____x____x_xxxxxxx_xx<_xx_xxx_x_xxxxxxx__x_x_> item3 in item2.____xxxx_x__x_xx_x_x)
                        {
                            CheckBox value2 = null;
                            checkBoxes.TryGetValue(((___x___xxx__xx___x__xx_)item3.__xxx__xxxx_xx_x_____x__).Id, out value2);
                            if (value2 != null && value2.State != CheckBoxState.Off)
                            {
                                flag = false;
                                break;
                            }
                        }
                        if (flag)
                        {
                            CheckBox value3 = null;
                            checkBoxes.TryGetValue(((___x___xxx__xx___x__xx_)item2.__xxx__xxxx_xx_x_____x__).Id, out value3);
                            if (value3 != null)
                            {
                                value3.State = CheckBoxState.Off;
                            }
                        }
                    }
                }
                // The node's child rows copy its new state. They are greyed out while it is On and
                // enabled again otherwise. This loop does not descend past this one level of
                // children.
                foreach (__x____x____x_xxxxxxx_xx<_xx_xxx_x_xxxxxxx__x_x_> item4 in node.____xxxx_x__x_xx_x_x)
                {
                    CheckBox value4 = null;
                    checkBoxes.TryGetValue(((___x___xxx__xx___x__xx_)item4.__xxx__xxxx_xx_x_____x__).Id, out value4);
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

            /// <summary>
            /// Link toggles only raise the callback when one is set; no other rows are changed.
            /// </summary>
            private void OnLinkTypeToggled(__x____x____x_xxxxxxx_xx<_x______x__x_x_xx_x_xxx_> node, CheckBox checkBox)
            {
                if (_xx_x__x_xxx__xx__x_x_x_ != null)
                {
                    _xx_x__x_xxx__xx__x_x_x_(node, checkBox.State == CheckBoxState.On);
                }
            }

            /// <summary>
            /// The callback signature for link rows: the toggled node, and whether its box is now
            /// On.
            /// </summary>
            public delegate void SelectLinkType(__x____x____x_xxxxxxx_xx<_x______x__x_x_xx_x_xxx_> node, bool selected);

            /// <summary>
            /// The callback signature for thought rows. The node is null for the untyped row, and
            /// selected is true only for On.
            /// </summary>
            public delegate void SelectThoughtType(Guid typeId, __x____x____x_xxxxxxx_xx<_xx_xxx_x_xxxxxxx__x_x_> node, bool selected);
        }

        private partial class _x_x___xx__xx__x_x__xxx : _x__xx__xx__x___xxx__
        {
            /// <summary>
            /// A callback field of the SelectTag delegate type, held by this second picker class.
            /// </summary>
            public SelectTag __xx__x__x___x_______x_;
        }
    }
}
