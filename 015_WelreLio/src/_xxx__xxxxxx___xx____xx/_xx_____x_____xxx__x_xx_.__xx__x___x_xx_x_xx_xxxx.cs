/*
 * Builds a scrollable list of checkboxes for choosing thought types and link types, starting from
 * the ids passed in as already selected. The constructor adds a heading and rows for each
 * non-empty type tree: a default row, then thought types as an indented tree built depth-first,
 * then link types as a flat list. When both trees are empty, a single colored message is shown
 * instead. Every checkbox is registered in one id-keyed map that the toggle handlers use to
 * cascade state to parents and children. Each toggle is reported through optional callback fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._xxxx__xxx_x___x__xx_xx;

namespace WelreLio._xxx__xxxxxx___xx____xx {
    public partial class _xx_____x_____xxx__x_xx_ : VBox {
        private partial class __xx__x___x_xx_x_xx_xxxx : _xx_____x_____xxx__x_xx_.__xx__xx_xx_xx_xx_x_x__x {
            #region Variables

            /// <summary>
            /// Holds every checkbox created here: the default row, thought types and link types,
            /// keyed by type id. Because all three share one map, any id seen a second time is
            /// reported and skipped. The toggle handlers look up parent and child checkboxes here.
            /// </summary>
            private Dictionary<Guid, CheckBox> checkBoxesById = new Dictionary<Guid, CheckBox>();

            #endregion


            #region Public constructors

            public __xx__x___x_xx_x_xx_xxxx(Widget parent, List<Guid> selectedIds)
                : base(parent, true) {

                // Must be stored before any rows are built, because each row reads this list to
                // decide its starting state.
                __x___xx__xx_xxx_xxx_x = selectedIds;

                __x__x_xxxxx_x__x__x_xx.___x_x_x_xxxx____x__x_x_ thoughtTypeTree = ((_x_x___xxxxx_x_x___x_xxx) ______x_xxx____xx__xx_xx.
                    _x_x__xx___xxx__x__xxx_).
                    __x_x_x_xx_xx_xxx__x___x();

                __x__x_xxxxx_x__x__x_xx.__xxx____xxx_xxx__xx____ linkTypeTree = ((_x_x___xxxxx_x_x___x_xxx) ______x_xxx____xx__xx_xx.
                    _x_x__xx___xxx__x__xxx_).
                    __xx_____x__x_xxx__x___x();

                // The heading and the rows are added only when the tree root has children, so an
                // empty tree adds nothing.
                if (thoughtTypeTree._xx____x__x_xx_xxx_x__x_.__xxx__x_xxxxx____xx_xxx.Count > 0) {
                    ____x__x_xx______xx_x__x.PackStart(new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("\u0095«¥³\u0091\u009Eß¬hh{rtW~HHZ5", "Û\nÖ\u000BÏI¹s"), 0, false)) {
                        BackgroundColor = _x_xxx_x_xxx_xx_xx__x_x_.___x_x______x_x_xx_x_x__
                    });


                    // The default row is added before the tree rows, so its id is already in the
                    // map when the tree is walked.
                    AddDefaultTypeRow();

                    AddThoughtTypeRows(thoughtTypeTree._xx____x__x_xx_xxx_x__x_.__xxx__x_xxxxx____xx_xxx, 0);
                }

                // Link types form a flat list under their own heading and have no parent or child
                // cascading.
                if (linkTypeTree._xx____x__x_xx_xxx_x__x_.__xxx__x_xxxxx____xx_xxx.Count > 0) {
                    ____x__x_xx______xx_x__x.PackStart(new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("<\u0010\u000Cìøå¶ÓÏÃßï»¹µ¤", ""), 0, false)) {
                        BackgroundColor = _x_xxx_x_xxx_xx_xx__x_x_.___x_x______x_x_xx_x_x__
                    });

                    AddLinkTypeRows(linkTypeTree._xx____x__x_xx_xxx_x__x_.__xxx__x_xxxxx____xx_xxx);
                }

                // Shown only when both trees are empty, because each non-empty tree has already
                // added its own heading and rows.
                if (thoughtTypeTree._xx____x__x_xx_xxx_x__x_.__xxx__x_xxxxx____xx_xxx.Count == 0 && linkTypeTree._xx____x__x_xx_xxx_x__x_.__xxx__x_xxxxx____xx_xxx.Count == 0) {
                    ____x__x_xx______xx_x__x.PackStart(new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("", "4\u0093Äß5"), 0, false)) {
                        TextColor = _x_xxx_x_xxx_xx_xx__x_x_._____xx____xx__xx_x_xxxx
                    });
                }
            }

            #endregion


            #region Private methods

            /// <summary>
            /// Creates the row for the default type. It has no tree node, so its toggles fire the
            /// callback but cascade nothing.
            /// </summary>
            private void AddDefaultTypeRow() {
                HBox row = new HBox();

                CheckBox checkBox = new ___xx__x_x___xxx_x__xxx_(_xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("*\u001C\u001Dïåö¶ËÎÂÁÜª½\u0080¥±\u0095\u0089\u0081\u008Eklc9KKXJJ$,", "\u00925ÆßÎß½Ã}"), 0, false));

                // The row starts checked only when the default type's fixed id appears in the
                // selected list.
                if (__x___xx__xx_xxx_xxx_x.Contains(___xx_x_x_x_x_xxxxxx__x_._xx___x__xx__x_____x__x)) {
                    checkBox.State = CheckBoxState.On;
                }

                checkBox.Clicked += (sender, e) => {
                    // Passes a null node, which makes the shared handler return right after firing
                    // the callback.
                    OnThoughtTypeToggled(___xx_x_x_x_x_xxxxxx__x_._xx___x__xx__x_____x__x, null, checkBox);
                };

                // A press anywhere on the row toggles the box by hand and then runs the same
                // handler that a direct click runs.
                row.ButtonPressed += (sender, e) => {

                    // Marks the press handled so nothing else processes it.
                    e.Handled = true;

                    // Disabled boxes, such as children locked by a checked parent, ignore row
                    // presses.
                    if (!checkBox.Sensitive) {
                        return;
                    }

                    if (checkBox.State == CheckBoxState.On) {
                        checkBox.State = CheckBoxState.Off;
                    }
                    else {
                        checkBox.State = CheckBoxState.On;
                    }

                    OnThoughtTypeToggled(___xx_x_x_x_x_xxxxxx__x_._xx___x__xx__x_____x__x, null, checkBox);
                };

                row.PackStart(checkBox);

                checkBoxesById.Add(___xx_x_x_x_x_xxxxxx__x_._xx___x__xx__x_____x__x, checkBox);

                ____x__x_xx______xx_x__x.PackStart(row);
            }

            /// <summary>
            /// Walks the tree depth-first, adding each node's row before its children's rows. This
            /// order means every ancestor's checkbox is already in the map when a descendant is
            /// handled. parentChecked is true for children of a box that ends up checked.
            /// </summary>
            private void AddThoughtTypeRows(List<_x_x_xxx__xx__x_xxx_x___.__x_xx_x_____xxxxx_xxx<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>> nodes, int depth, bool parentChecked = false) {
                foreach (_x_x_xxx__xx__x_xxx_x___.__x_xx_x_____xxxxx_xxx<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> child in nodes) {

                    if (checkBoxesById.ContainsKey(child._x_xxxx__xxxx____x_x.Id)) {
                        // Exception caused by children lists containing the same thoughts

                        _xx_____x_____xxx__x_xx_._xxxx__x__xxxx_xxx_x_x__.__xxx__xxxxxxx_x___x____(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx($"{DecodeString("÷ÀÛÉ°®\u00A0²ü\u0087\u009F\u0081\u0094idoay\u0003^HHZf$0{", "1Ý\u0012\u0083ãO½10")}{child._x_xxxx__xxxx____x_x.Id}{DecodeString("K_Y", "]on0\u0082¾\u007Fö")}{child._x_xxxx__xxxx____x_x.Name}"));
                        // Skipping is required because Dictionary.Add throws on a duplicate key.
                        // The node's children are skipped too.
                        continue;
                    }

                    HBox row = new HBox();

                    CheckBox checkBox = new ___xx__x_x___xxx_x__xxx_(child._x_xxxx__xxxx____x_x._xxx___x_x___x__x_xxxx_x);

                    // Indents by depth. For example, a node at depth 2 gets twice the indent unit
                    // as its left margin, and top-level nodes get none.
                    checkBox.MarginLeft = depth * _____xxxxx__x___x___x_xx;

                    if (__x___xx__xx_xxx_xxx_x.Contains(child._x_xxxx__xxxx____x_x.Id)) {
                        checkBox.State = CheckBoxState.On;

                        // A selected node marks each of its ancestors that has a box as Mixed.
                        // This works because ancestors were packed earlier in the walk.
                        foreach (_x_x_xxx__xx__x_xxx_x___.__x_xx_x_____xxxxx_xxx<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> ancestor in child.__xx__x_xx_____x__xxxxx()) {
                            CheckBox ancestorCheckBox = null;
                            if (checkBoxesById.TryGetValue(ancestor._x_xxxx__xxxx____x_x.Id, out ancestorCheckBox)) {
                                ancestorCheckBox.State = CheckBoxState.Mixed;
                            }
                        }
                    }
                    else {
                        // A node that is not selected but sits under a checked box is shown
                        // checked and locked. It is not added to the selection.
                        if (parentChecked) {
                            checkBox.State = CheckBoxState.On;

                            checkBox.Sensitive = false;
                        }
                    }

                    checkBox.Clicked += (sender, e) => {
                        // Clicks pass the tree node, so the handler can cascade to this node's
                        // ancestors and children.
                        OnThoughtTypeToggled(child._x_xxxx__xxxx____x_x.Id, child, checkBox);
                    };

                    row.ButtonPressed += (sender, e) => {

                        e.Handled = true;

                        if (!checkBox.Sensitive) {
                            return;
                        }

                        if (checkBox.State == CheckBoxState.On) {
                            checkBox.State = CheckBoxState.Off;
                        }
                        else {
                            checkBox.State = CheckBoxState.On;
                        }

                        OnThoughtTypeToggled(child._x_xxxx__xxxx____x_x.Id, child, checkBox);
                    };

                    row.PackStart(checkBox);

                    // Registered before recursing, so the children's ancestor lookups can find
                    // this box.
                    checkBoxesById.Add(child._x_xxxx__xxxx____x_x.Id, checkBox);

                    ____x__x_xx______xx_x__x.PackStart(row);

                    // An inherited On also counts here, so the lock spreads through every later
                    // generation below a checked box.
                    if (checkBox.State == CheckBoxState.On) {
                        AddThoughtTypeRows(child.__xxx__x_xxxxx____xx_xxx, depth + 1, true);
                    }
                    else {
                        AddThoughtTypeRows(child.__xxx__x_xxxxx____xx_xxx, depth + 1);
                    }
                }
            }

            /// <summary>
            /// Builds one row per link type with no indentation, no locking and no cascade. It
            /// checks for duplicate ids against the same map as the thought rows.
            /// </summary>
            private void AddLinkTypeRows(List<_x_x_xxx__xx__x_xxx_x___.__x_xx_x_____xxxxx_xxx<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x>> nodes) {
                foreach (_x_x_xxx__xx__x_xxx_x___.__x_xx_x_____xxxxx_xxx<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x> child in nodes) {

                    if (checkBoxesById.ContainsKey(child._x_xxxx__xxxx____x_x.Id)) {
                        // Exception caused by children lists containing the same thoughts

                        _xx_____x_____xxx__x_xx_._xxxx__x__xxxx_xxx_x_x__.__xxx__xxxxxxx_x___x____(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx($"{DecodeString("ÌÍÄÄË«§·÷º\u0090\u009C\u009F\u0093ahdr>QUC_a!+v", "")}{child._x_xxxx__xxxx____x_x.Id}{DecodeString(".8<", "\u0080\u0098Ë)ëG_")}{child._x_xxxx__xxxx____x_x.Name}"));
                        continue;
                    }

                    HBox row = new HBox();

                    CheckBox checkBox = new ___xx__x_x___xxx_x__xxx_(child._x_xxxx__xxxx____x_x._xxx___x_x___x__x_xxxx_x);

                    // A link row starts checked only when its id is in the selected list. Link
                    // rows never disable one another.
                    if (__x___xx__xx_xxx_xxx_x.Contains(child._x_xxxx__xxxx____x_x.Id)) {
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

                        if (checkBox.State == CheckBoxState.On) {
                            checkBox.State = CheckBoxState.Off;
                        }
                        else {
                            checkBox.State = CheckBoxState.On;
                        }

                        OnLinkTypeToggled(child, checkBox);
                    };

                    row.PackStart(checkBox);

                    checkBoxesById.Add(child._x_xxxx__xxxx____x_x.Id, checkBox);

                    ____x__x_xx______xx_x__x.PackStart(row);
                }
            }

            /// <summary>
            /// Reports the new state to the optional callback first, then updates the boxes around
            /// the node. A null node, used by the default row, stops after the callback.
            /// </summary>
            private void OnThoughtTypeToggled(Guid typeId, _x_x_xxx__xx__x_xxx_x___.__x_xx_x_____xxxxx_xxx<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> node, CheckBox checkBox) {
                if (_x______x_xxx____xx___ != null) {
                    _x______x_xxx____xx___(typeId, node, checkBox.State == CheckBoxState.On);
                }

                if (node == null) {
                    return;
                }

                // Checking a node marks every ancestor that has a box as Mixed, whatever state it
                // had before.
                if (checkBox.State == CheckBoxState.On) {
                    foreach (_x_x_xxx__xx__x_xxx_x___.__x_xx_x_____xxxxx_xxx<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> ancestor in node.__xx__x_xx_____x__xxxxx()) {
                        CheckBox ancestorCheckBox = null;
                        if (checkBoxesById.TryGetValue(ancestor._x_xxxx__xxxx____x_x.Id, out ancestorCheckBox)) {
                            ancestorCheckBox.State = CheckBoxState.Mixed;
                        }
                    }
                }
                else {
                    // Unchecking a node clears an ancestor only when all of that ancestor's
                    // children that have boxes are Off. A Mixed sibling counts as not Off. For
                    // example, if B is unchecked while its sibling C is Mixed, their parent keeps
                    // its state.
                    foreach (_x_x_xxx__xx__x_xxx_x___.__x_xx_x_____xxxxx_xxx<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> ancestor in node.__xx__x_xx_____x__xxxxx()) {

                        bool allChildrenOff = true;

                        foreach (_x_x_xxx__xx__x_xxx_x___.__x_xx_x_____xxxxx_xxx<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> sibling in ancestor.__xxx__x_xxxxx____xx_xxx) {
                            CheckBox siblingCheckBox = null;
                            if (checkBoxesById.TryGetValue(sibling._x_xxxx__xxxx____x_x.Id, out siblingCheckBox) && siblingCheckBox.State != CheckBoxState.Off) {
                                allChildrenOff = false;
                                break;
                            }
                        }

                        if (allChildrenOff) {
                            CheckBox ancestorCheckBox = null;
                            if (checkBoxesById.TryGetValue(ancestor._x_xxxx__xxxx____x_x.Id, out ancestorCheckBox)) {
                                ancestorCheckBox.State = CheckBoxState.Off;
                            }
                        }
                    }
                }

                // Only direct children are updated here. They copy this box's state and are locked
                // while it is On, then unlocked when it is turned off.
                foreach (_x_x_xxx__xx__x_xxx_x___.__x_xx_x_____xxxxx_xxx<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> child in node.__xxx__x_xxxxx____xx_xxx) {
                    CheckBox childCheckBox = null;
                    if (checkBoxesById.TryGetValue(child._x_xxxx__xxxx____x_x.Id, out childCheckBox)) {
                        childCheckBox.State = checkBox.State;

                        if (checkBox.State == CheckBoxState.On) {
                            childCheckBox.Sensitive = false;
                        }
                        else {
                            childCheckBox.Sensitive = true;
                        }
                    }
                }
            }

            /// <summary>
            /// The first four key characters are added together and cast to char to form a base
            /// value. Each character is then XORed with (base + 7 × index) mod 255; % binds tighter
            /// than ^, so the modulo happens first. For example, a base of 300 at index 2 gives
            /// (300 + 14) mod 255 = 59 as the mask.
            /// </summary>
            private static string DecodeString(string text, string key) {
                char c = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] charArray = text.ToCharArray();
                for (int i = 0; i < charArray.Length; i++) {
                    charArray[i] = (char)(charArray[i] ^ (c + i * 7) % 255);
                }
                return new string(charArray);
            }

            /// <summary>
            /// Link types have no tree cascade, so this only reports the node and its checked state
            /// to the optional callback.
            /// </summary>
            private void OnLinkTypeToggled(_x_x_xxx__xx__x_xxx_x___.__x_xx_x_____xxxxx_xxx<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x> node, CheckBox checkBox) {
                if (_xxxx___x__x_xxx__xx_x_ != null) {
                    _xxxx___x__x_xxx__xx_x_(node, checkBox.State == CheckBoxState.On);
                }
            }


            #endregion


            #region Public delegates

            /// <summary>
            /// The first parameter is the type id, which is still set when the node is null, as it
            /// is for the default row. The last parameter is true when the box is now On.
            /// </summary>
            public delegate void SelectThoughtType(Guid typeId, _x_x_xxx__xx__x_xxx_x___.__x_xx_x_____xxxxx_xxx<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> node, bool selected);

            /// <summary>
            /// The flag is true only when the box is now On. A Mixed state never reaches this
            /// callback, because link boxes are never set to Mixed.
            /// </summary>
            public delegate void SelectLinkType(_x_x_xxx__xx__x_xxx_x___.__x_xx_x_____xxxxx_xxx<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x> node, bool selected);

            #endregion
        }

        private partial class _x__xxx___x_xx_xxx___x : _xx_____x_____xxx__x_xx_.__xx__xx_xx_xx_xx_x_x__x {
            #region Variables

            /// <summary>
            /// Optional callback field declared for the tag selector.
            /// </summary>
            public _xx_____x_____xxx__x_xx_._x__xxx___x_xx_xxx___x.SelectTag __xxx_x___xx_xx_xx__x_xx;

            #endregion
        }
    }
}
