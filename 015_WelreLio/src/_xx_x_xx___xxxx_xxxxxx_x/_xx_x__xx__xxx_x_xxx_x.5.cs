/*
 * Builds a submenu for the current selection: a first entry that opens a dialog, then a flattened,
 * indented list of the nodes of a tree that brain supplies, with the ids shared by the selected
 * entries shown as checked. The builder works out that shared id set by intersecting per-selection
 * id lists. It then hands the set to the recursive filler, which walks the tree depth-first, adds
 * one entry per node to the same submenu and wires click handlers that call back into brain. All
 * methods read state from one static brain instance, and the filler stops once the submenu holds a
 * fixed number of items.
 */
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio;
    using WelreLio.__x_x_x___x_x__x_xxxx__xx;
    using WelreLio._xx_x____x_xxx_xx__x___;
    using WelreLio._x______xxxx_x_x__x_xx_;
    using WelreLio._x_x__xx__xxxx_x_xx_xx_;
    using WelreLio._xxxxxx__xx__xx_xxxxxx;
    using WelreLio.___xx_x___x_xx___x_x_x_;
    using WelreLio.___xx_x_x_x_x__xx____x__;
    using Xwt;
    using Xwt.Drawing;

    public partial class _xx_x__xx__xxx_x_xxx_x
    {
        /// <summary>
        /// Recursively fills parentMenu's submenu from nodes in depth-first order; every level adds
        /// to the same flat submenu, and nesting shows only through the icon indent derived from
        /// depth. In selection mode the clicks act on brain's whole current selection, otherwise on
        /// the single thoughtId.
        /// </summary>
        private static void _xx_x_x_x_xx_____x_xx___(MenuItem parentMenu, List<_xx___x_xx____xxx__xxx_x<___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>> nodes, int depth, List<Guid> checkedIds, Guid? thoughtId, Guid? excludedId, bool forSelection)
        {
            _x___xx_x__xx__x_xx_xx brain = ______xxxxx__x____xxxxxx.__x_____xx_x__xx__xxxx_x;
            // Evaluated once per call, so every entry added by this call shares the same enabled
            // state. When forSelection is false thoughtId must have a value, since .Value throws
            // InvalidOperationException on null.
            bool canEdit = forSelection ? brain.__x_x_x_xx____xx__x_x_(true) : brain._x_x_x____x_____x_xx_x__(___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x_x_xx_xx__x_x_x____x__.___x________x__x_x___, thoughtId.Value);
            foreach (_xxxx__xxxx____xxxx_x__<___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_, Guid> node in nodes)
            {
                bool isChecked;
                // The count includes every item already in the submenu, including ones added by
                // the caller or by outer recursion levels. Once it reaches the limit, this level
                // returns and each outer level hits the same check on its next node, so the whole
                // build stops.
                if (parentMenu.SubMenu.Items.Count >= _xxxx___xxx_xxx___xxxxx)
                {
                    return;
                }

                ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ item = node.__x__xx___x___x_xxx__x_;
                Image icon;
                Guid itemId = ((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)item).Id;
                // Skipping here also skips the recursive call below, so the excluded id's entire
                // subtree is left out.
                if (itemId != excludedId)
                {
                    // isChecked is declared inside the loop body, so each click handler captures
                    // its own value rather than the last one set.
                    isChecked = checkedIds.Contains(itemId);
                    // The indent grows 16 per level, e.g. depth 2 gives an offset of 32.
                    icon = new __x__x_x_xx_______xx__(item, isChecked, depth * 16, 16, brain);
                    // Both operands are evaluated; only checked items become checkbox entries, and
                    // only when the static flag is set.
                    if (_xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x & isChecked)
                    {
                        CheckBoxMenuItem checkItem = _xx___xxxx_xx__x____x__.____x___x__x____xx_x__xx(string.Empty, false);
                        checkItem.Image = icon;
                        checkItem.Checked = true;
                        if (canEdit)
                        {
                            // A click re-runs brain.__x_x_x_xx____xx__x_x_(false) at click time,
                            // because the state may have changed since the menu was built.
                            checkItem.Clicked += (sender, e) =>
                            {
                                if (forSelection)
                                {
                                    if (brain.__x_x_x_xx____xx__x_x_(false))
                                    {
                                        // ToList passes a new list built from the selection as it
                                        // stands at click time.
                                        brain._x___x_xx______x___xxx__(brain.__x__x_x__x_xxxxx_x__x._____x_____x_x____x_x_x_.ToList(), itemId);
                                    }
                                }
                                else
                                {
                                    brain._xxx__xx_x_x_x_x__xx___(thoughtId.Value, itemId);
                                }
                            };
                        }
                        else
                        {
                            // Entries that cannot be edited stay visible but greyed out.
                            checkItem.Sensitive = false;
                        }

                        parentMenu.SubMenu.Items.Add(checkItem);
                    }
                    else
                    {
                        MenuItem menuItem = new MenuItem();
                        menuItem.Image = icon;
                        if (canEdit)
                        {
                            menuItem.Clicked += (sender, e) =>
                            {
                                // Checked entries take the same calls as the checkbox handler
                                // above. Unchecked entries use a different brain method.
                                if (isChecked)
                                {
                                    if (forSelection)
                                    {
                                        if (brain.__x_x_x_xx____xx__x_x_(false))
                                        {
                                            brain._x___x_xx______x___xxx__(brain.__x__x_x__x_xxxxx_x__x._____x_____x_x____x_x_x_.ToList(), itemId);
                                        }
                                    }
                                    else
                                    {
                                        brain._xxx__xx_x_x_x_x__xx___(thoughtId.Value, itemId);
                                    }
                                }
                                else if (forSelection)
                                {
                                    if (brain.__x_x_x_xx____xx__x_x_(false))
                                    {
                                        // A new list copies the selection as it stands when
                                        // clicked.
                                        brain.__x_xx_x____x_xxxx___x__(new List<Guid>(brain.__x__x_x__x_xxxxx_x__x._____x_____x_x____x_x_x_), itemId);
                                    }
                                }
                                else
                                {
                                    brain._x_x____xx_x_x_xxxx__x__(thoughtId.Value, itemId);
                                    // In the single-item case, after the first call the excluded
                                    // id is also passed to the method used for checked items.
                                    if (excludedId.HasValue)
                                    {
                                        brain._xxx__xx_x_x_x_x__xx___(thoughtId.Value, excludedId.Value);
                                    }
                                }
                            };
                        }
                        else
                        {
                            menuItem.Sensitive = false;
                        }

                        // Padding must be applied before the entry is added so its label already
                        // has its final width.
                        _x__x_xx___xxx_x_x___x__(icon, menuItem);
                        parentMenu.SubMenu.Items.Add(menuItem);
                    }

                    // Children go into the same parentMenu with depth + 1, so a grandchild of a
                    // root node is drawn at depth 2.
                    _xx_x_x_x_xx_____x_xx___(parentMenu, node._____xx_x_x__x_________, depth + 1, checkedIds, thoughtId, excludedId, forSelection);
                }
            }
        }

        /// <summary>
        /// When the flag is set, fills the label with spaces so its width tracks the image width.
        /// For example, width 100 gives (100 − 35) / 3.25 = 20 spaces, with the cast truncating
        /// toward zero. A width below 35 makes the count negative, which the string constructor
        /// rejects with ArgumentOutOfRangeException.
        /// </summary>
        private static void _x__x_xx___xxx_x_x___x__(Image image, MenuItem menuItem)
        {
            if (_xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x)
            {
                double charWidth = 3.25;
                double offset = 35d;
                int spaces = (int)((image.Width - offset) / charWidth);
                menuItem.Label = new string(' ', spaces);
            }
        }

        /// <summary>
        /// Builds the full submenu for brain's current selection and returns it. The selection must
        /// be non-empty on the path that indexes its first element.
        /// </summary>
        private static MenuItem __x__xxxxxx___xx__x___x_(____x_x__x_xx___x_______ owner)
        {
            MenuItem menu = new MenuItem(___xx_xxx_________xx_x__.Localization.GetText(_xxx___xx_xxxx_xxx_x("ò££¡õ±\u008C\u009C\u0092\u009Drd{uvHWD", ""), 0, false));
            menu.SubMenu = new _xx_x_x__x_xxx___xx_xx__();
            _x___xx_x__xx__x_xx_xx brain = ______xxxxx__x____xxxxxx.__x_____xx_x__xx__xxxx_x;
            // Stays empty if no lookup succeeds, in which case nothing in the tree is shown
            // checked.
            List<Guid> commonIds = new List<global::System.Guid>();
            Guid primaryId = default(global::System.Guid);
            MenuItem newItem;
            ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx.__xxxx___x_______xxxxxx_ tree;
            // Uses the primary item's own id list only when that item is set, is part of the
            // selection, and the second property is non-null. Otherwise it falls back to the first
            // selected id.
            if (brain.__x__x_x__x_xxxxx_x__x.__xx_xxxx___x_xx___xx != null && brain.__x__x_x__x_xxxxx_x__x._____x_____x_x____x_x_x_.Contains(((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)brain.__x__x_x__x_xxxxx_x__x.__xx_xxxx___x_xx___xx).Id) && brain.__x__x_x__x_xxxxx_x__x.__x_xxx_x_xxxxxxxx_ != null)
            {
                commonIds = brain.__x__x_x__x_xxxxx_x__x.__x_xxx_x_xxxxxxxx_.__xx___x_________xxx___.Select<___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_, Guid>((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ tag) =>
                {
                    return ((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)tag).Id;
                }).ToList();
                primaryId = ((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)brain.__x__x_x__x_xxxxx_x__x.__xx_xxxx___x_xx___xx).Id;
            }
            else
            {
                _x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.CanvasThoughtItem info;
                // Indexing [0] assumes a non-empty selection. If the lookup fails, commonIds stays
                // empty and the intersection loop below is skipped.
                if (brain.__x__x_x__x_xxxxx_x__x.__xxxx_xxxxx__xxx____x__(brain.__x__x_x__x_xxxxx_x__x._____x_____x_x____x_x_x_[0], out info, _x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.__x_x_x___x_x__xxxx__xxx._____xx_x_x__x_________))
                {
                    commonIds = info.__xx___x_________xxx___.Select<___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_, Guid>((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ tag) =>
                    {
                        return ((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)tag).Id;
                    }).ToList();
                }

                primaryId = brain.__x__x_x__x_xxxxx_x__x._____x_____x_x____x_x_x_[0];
            }

            // Narrows commonIds to ids shared by every other selected entry. For example, primary
            // {A,B,C} with others {B,C,D} and {C} leaves {C}.
            if (commonIds.Count > 0)
            {
                foreach (Guid selectedId in brain.__x__x_x__x_xxxxx_x__x._____x_____x_x____x_x_x_)
                {
                    if (!(selectedId == primaryId))
                    {
                        _x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.CanvasThoughtItem otherInfo;
                        // A failed lookup leaves commonIds unchanged, so that entry does not
                        // narrow the set.
                        if (brain.__x__x_x__x_xxxxx_x__x.__xxxx_xxxxx__xxx____x__(selectedId, out otherInfo, _x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.__x_x_x___x_x__xxxx__xxx._____xx_x_x__x_________))
                        {
                            commonIds = otherInfo.__xx___x_________xxx___.Select<___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_, Guid>((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ tag) =>
                            {
                                return ((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)tag).Id;
                            }).Intersect<global::System.Guid>(commonIds).ToList();
                        }

                        if (commonIds == null)
                        {
                            break;
                        }

                        // Once nothing is shared, further intersections cannot add ids back, so
                        // the loop ends early.
                        if (commonIds.Count == 0)
                        {
                            break;
                        }
                    }
                }
            }

            newItem = new MenuItem(___xx_xxx_________xx_x__.Localization.GetText(_xxx___xx_xxxx_xxx_x("¶fdd6QCZ`Z%", ""), 0, false));
            // The entry is still added and wired, but is disabled when the check fails at build
            // time.
            if (!brain.__x_x_x_xx____xx__x_x_(true))
            {
                newItem.Sensitive = false;
            }

            newItem.Clicked += (sender, e) =>
            {
                // The dialog receives a list of the selection taken when the entry is clicked, not
                // when the menu was built.
                _x_x__x____x__xx____x_ dialog = new _x_x__x____x__xx____x_(______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x, brain.__x__x_x__x_xxxxx_x__x._____x_____x_x____x_x_x_.ToList(), ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x.___x_x_xx_xx______x_x__x__, ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx___xxx___xxx____.__x_xxx_xxxxxxx_x__x_xxx);
                dialog.__xxx_x_____xx_xx_x_xxx_();
            };
            __xxxx_x__xx_____x_x(newItem);
            menu.SubMenu.Items.Add(newItem);
            tree = brain.__x____x___x___x__x__x_();
            // The separator and tree entries appear only when the tree reports a positive count.
            if (((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._xxxxx__x__xx_xx___x__x_<___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>)tree)._x_xx_xxxxxxx__xx_xxxxxx > 0)
            {
                menu.SubMenu.Items.Add(______xx_xxxxx____xx__xx());
                // When the count exceeds the limit, a disabled label shows both the limit and the
                // full count. This label, the separator and the first entry all count toward the
                // limit checked in the filler.
                if (((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._xxxxx__x__xx_xx___x__x_<___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>)tree)._x_xx_xxxxxxx__xx_xxxxxx > _xxxx___xxx_xxx___xxxxx)
                {
                    MenuItem limitItem = new MenuItem();
                    limitItem.Sensitive = false;
                    limitItem.Label = string.Format(___xx_xxx_________xx_x__.Localization.GetText(_xxx___xx_xxxx_xxx_x("þß²»®±¸Ê¯\u009B\u008AqdnotJL\u007FX8\u0006#:)\r\u001E>\u001E+çêç", ""), 0, false), _xxxx___xxx_xxx___xxxxx, ((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._xxxxx__x__xx_xx___x__x_<___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>)tree)._x_xx_xxxxxxx__xx_xxxxxx);
                    menu.SubMenu.Items.Add(limitItem);
                }

                // Starts at the root's children with depth 0 in selection mode. thoughtId and
                // excludedId are null, which is allowed because only the non-selection branches
                // read thoughtId.Value.
                _xx_x_x_x_xx_____x_xx___(menu, ((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._xxxxx__x__xx_xx___x__x_<___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>)tree)._x_x__x__xx___xx_x___x_x._____xx_x_x__x_________, 0, commonIds, default(Guid?), default(Guid?), true);
            }

            return menu;
        }

        /// <summary>
        /// Creates a separator item and, when the flag is set, passes it with a fixed string to a
        /// helper before returning it.
        /// </summary>
        public static MenuItem ______xx_xxxxx____xx__xx()
        {
            MenuItem separator = new SeparatorMenuItem();
            if (_x__x_x_xx____x____xx_xx._____xxxx_xx_xxxx_xx_xx_)
            {
                _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.____xx_xxxxxx__xxxx_xx_(separator, _xxx___xx_xxxx_xxx_x("ÛÇßßö\u00AD\u00ADµ\u009A»\u008B\u0099\u00A0\u009FrhbvjJ^", "£¡þ[\u009C½´Çò¶\u009A"));
            }

            return separator;
        }
    }
}
