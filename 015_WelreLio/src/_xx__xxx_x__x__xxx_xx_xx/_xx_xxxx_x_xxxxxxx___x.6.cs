/*
 * Builds Xwt submenus from the shared brain object. One lists a tree as indented image items,
 * marked when their id is common to every selected thought. The other lists a type tree under a
 * label entry and a new-type entry for one thought. The tree walker adds nodes depth-first into
 * one flat submenu, so the indent comes from the image offset, not from nested menus. It stops
 * once the submenu reaches the item limit, which the builder also reports in a disabled label.
 * Click handlers keep each node's id and checked state and call back into the brain after a
 * permission check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_;
using Xwt;
using Xwt.Drawing;
using WelreLio.ValviDex.Keyboard;
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public partial class _xx_xxxx_x_xxxxxxx___x
    {
        /// <summary>
        /// Walks nodes depth-first, adding each node's item and then its children to the same flat
        /// submenu of parentItem. Depth sets the indent: depth 2 draws the image 32 pixels in. When
        /// forSelection is false, thoughtId must have a value, because the permission check and the
        /// handlers read thoughtId.Value. The selection builder passes null for both ids with
        /// forSelection true.
        /// </summary>
        private static void __x__x_____xx_xxxx_xxx_x(MenuItem parentItem, List<_x_xxx_x_xxx__xxx_____xx<__x_____x_x__xx_x___>> nodes, int depth, List<Guid> checkedIds, Guid? thoughtId, Guid? currentId, bool forSelection)
        {
            _xxxx_x__x_xx___x_xx____ brain = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;
            bool canEdit = forSelection ? brain._____x__x__x_xxx_xx__x__(true) : brain.__xx__xx___x_xx____x_xxx(_xx_xx__x_x_xx___xx_xxxx.Update, thoughtId.Value);
            foreach (_x_xxx_x_xxx__xxx_____xx<__x_____x_x__xx_x___> node in nodes)
            {
                bool isChecked;

                // The count includes items the caller added first, such as the new entry,
                // separators or a limit label. Every recursive call shares parentItem, so
                // returning here also makes each enclosing loop return on its next check, and the
                // whole walk stops.
                if (parentItem.SubMenu.Items.Count >= ___x_xxx__xxxx____x__x_)
                {
                    return;
                }

                __x_____x_x__xx_x___ item = node.___x__xxxx_xx_x_x__xxx__;
                Image image;
                Guid itemId = item.Id;
                Guid? current = currentId;

                // A node whose id equals currentId is left out together with its whole subtree,
                // because the recursive call sits inside this branch. When currentId is null,
                // nothing is skipped.
                if (!(itemId == current.GetValueOrDefault() && current.HasValue))
                {
                    // isChecked and item are declared inside the loop, so each click handler keeps
                    // the values of its own node.
                    isChecked = checkedIds.Contains(item.Id);
                    image = new _x___x_xxx____x__xx_x_(item, isChecked, depth * 16, 16, brain);

                    // On macOS only checked nodes become checkbox items with the check mark set.
                    // Every other case uses a plain item whose image carries the checked state.
                    if (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs & isChecked)
                    {
                        CheckBoxMenuItem checkItem = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x("", false);
                        checkItem.Image = image;
                        checkItem.Checked = true;

                        if (canEdit)
                        {
                            checkItem.Clicked += delegate {
                                // In selection mode the handler repeats the permission check with
                                // false at click time and does nothing if it fails. Otherwise it
                                // passes a fresh copy of the selection, taken when clicked,
                                // together with the node id.
                                if (forSelection)
                                {
                                    if (brain._____x__x__x_xxx_xx__x__(false))
                                    {
                                        brain.____xx__x__xxx_x__x_xx_x(System.Linq.Enumerable.ToList(brain.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_), item.Id);
                                        return;
                                    }
                                }
                                else
                                {
                                    brain._xx__xx_x_xx__x_xxx___x_(thoughtId.Value, item.Id);
                                }
                            };
                        }
                        else
                        {
                            checkItem.Sensitive = false;
                        }

                        parentItem.SubMenu.Items.Add(checkItem);
                    }
                    else
                    {
                        MenuItem menuItem = new MenuItem();
                        menuItem.Image = image;

                        if (canEdit)
                        {
                            menuItem.Clicked += delegate {
                                // Checked nodes get the same calls as the macOS checkbox handler,
                                // and unchecked nodes call the other pair of brain methods.
                                if (isChecked)
                                {
                                    if (forSelection)
                                    {
                                        if (brain._____x__x__x_xxx_xx__x__(false))
                                        {
                                            brain.____xx__x__xxx_x__x_xx_x(System.Linq.Enumerable.ToList(brain.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_), item.Id);
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        brain._xx__xx_x_xx__x_xxx___x_(thoughtId.Value, item.Id);
                                        return;
                                    }
                                }
                                else if (forSelection)
                                {
                                    if (brain._____x__x__x_xxx_xx__x__(false))
                                    {
                                        brain._xx__x___xxx_xxx___xxx(new List<Guid>(brain.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_), item.Id);
                                        return;
                                    }
                                }
                                else
                                {
                                    // For a single thought, the node's method is called first.
                                    // Then, if currentId is set, the method used for checked nodes
                                    // is called with currentId, so one click also gives the
                                    // current entry the checked-node treatment.
                                    brain.___x__xx_x_x_xxxxx_x_x_x(thoughtId.Value, item.Id);

                                    if (currentId.HasValue)
                                    {
                                        brain._xx__xx_x_xx__x_xxx___x_(thoughtId.Value, currentId.Value);
                                    }
                                }
                            };
                        }
                        else
                        {
                            menuItem.Sensitive = false;
                        }

                        // Runs after the image is set, since the padding is derived from the image
                        // width.
                        __x_xxxx_____xx_x_xx___x(image, menuItem);
                        parentItem.SubMenu.Items.Add(menuItem);
                    }

                    // Children go into the same parentItem one level deeper, right after their
                    // parent, so the flat list keeps tree order.
                    __x__x_____xx_xxxx_xxx_x(parentItem, node._xxx_xxxx____xxx__x_xx_, depth + 1, checkedIds, thoughtId, currentId, forSelection);
                }
            }
        }

        /// <summary>
        /// Only on Windows, sets the item's label to spaces whose count follows the image width. A
        /// width of 100 gives (100 - 35) / 3.25 = 20 spaces, and the cast truncates, so 101 also
        /// gives 20. The width must be at least 35, because a negative count makes the string
        /// constructor throw.
        /// </summary>
        private static void __x_xxxx_____xx_x_xx___x(Image image, MenuItem menuItem)
        {
            if (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows)
            {
                double charWidth = 3.25;
                double margin = 35d;
                int spaces = (int)((image.Width - margin) / charWidth);
                menuItem.Label = new string(' ', spaces);
            }
        }

        private static MenuItem __xx__xx_xxxx_xxxxx(_x___xx__x___x_x_xxxxx__ window)
        {
            MenuItem menu = new MenuItem(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("º\u009Bhx:HGEUTJ,#=\u000E\0\u000F\u001C", ""), 0, false));
            menu.SubMenu = new _____x_______xxx_xx___x_();
            _xxxx_x__x_xx___x_xx____ brain = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;
            List<Guid> commonIds = new List<Guid>();
            Guid firstId;
            MenuItem newItem;

            // When _x_xx_xx_____x___x____x is set and in the selection, and
            // _xx_x_x_xxxxxx__x___x_xx is set, the latter's thought ids seed the common set and
            // the former's id is the one skipped below. Otherwise the first selected id is looked
            // up with Branches. That needs a non-empty selection, because index 0 is read.
            if (brain.___xxxx_xx_xxx__x__xx_x_._x_xx_xx_____x___x____x != null && System.Linq.Enumerable.Contains(brain.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_, brain.___xxxx_xx_xxx__x__xx_x_._x_xx_xx_____x___x____x.Id) && brain.___xxxx_xx_xxx__x__xx_x_._xx_x_x_xxxxxx__x___x_xx != null)
            {
                commonIds = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(brain.___xxxx_xx_xxx__x__xx_x_._xx_x_x_xxxxxx__x___x_xx._xxxxx_xxxxxxxxx__x_xxx, thought => thought.Id));
                firstId = brain.___xxxx_xx_xxx__x__xx_x_._x_xx_xx_____x___x____x.Id;
            }
            else
            {
                _x__x___x_x___x_x_xx_ graph;

                if (brain.___xxxx_xx_xxx__x__xx_x_.___x_xxxxx__xxxxx_xx_xxx(brain.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_[0], out graph, _x_x_xx_x_x_x__x_x_x__x_.Branches))
                {
                    commonIds = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(graph._xxxxx_xxxxxxxxx__x_xxx, thought => thought.Id));
                }

                firstId = brain.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_[0];
            }

            // Every other selected thought narrows the set by intersection, so {A,B,C} with
            // {B,C,D} leaves {B,C}. A thought whose graph lookup fails leaves the set unchanged,
            // and the loop ends early once the set is empty. With an empty seed, no node is
            // checked.
            if (commonIds.Count > 0)
            {
                foreach (Guid selectedId in brain.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_)
                {
                    if (!(selectedId == firstId))
                    {
                        _x__x___x_x___x_x_xx_ otherGraph;

                        if (brain.___xxxx_xx_xxx__x__xx_x_.___x_xxxxx__xxxxx_xx_xxx(selectedId, out otherGraph, _x_x_xx_x_x_x__x_x_x__x_.Branches))
                        {
                            commonIds = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Intersect(System.Linq.Enumerable.Select(otherGraph._xxxxx_xxxxxxxxx__x_xxx, thought => thought.Id), commonIds));
                        }

                        if (commonIds != null)
                        {
                            if (commonIds.Count == 0)
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            newItem = new MenuItem(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("STRZZb[", ""), 0, false));

            // The entry is still added but disabled when the permission check with true fails.
            if (!brain._____x__x__x_xxx_xx__x__(true))
            {
                newItem.Sensitive = false;
            }

            newItem.Clicked += delegate {
                // The selection is copied when the entry is clicked, not when the menu is built.
                _____x__x__xxxx__x_xxxx dialog = new _____x__x__xxxx__x_xxxx(_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx, System.Linq.Enumerable.ToList(brain.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_), _x__x__xxxx__x_x_.Parent, __x___x_xx__xxx_xx___x_x.Tag);
                dialog._x_x_x_x_x_x___xxxx__x_x();
                return;
            };
            ____x___xxxxx___xxx_x_x_(newItem);
            menu.SubMenu.Items.Add(newItem);
            _xx_x_xxx__x_xxxxx_x_xx tree = brain._xx___xxxxxx__x_x__x_x();

            // The separator and tree appear only when the tree has at least one entry. Above the
            // limit, a disabled label shows the limit and the total, because the walker stops once
            // the submenu holds that many items.
            if (tree.__xx_xxxxxxx_xxxx____x_ > 0)
            {
                menu.SubMenu.Items.Add(_xx__x____xxxxxxx__xx_x());

                if (tree.__xx_xxxxxxx_xxxx____x_ > ___x_xxx__xxxx____x__x_)
                {
                    MenuItem limitItem = new MenuItem();
                    limitItem.Sensitive = false;
                    limitItem.Label = string.Format(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("\u00A0\u0091\u0088pkv}1bDGK.()>0\u0002!\u0012\u0002ÀåàãóÐäÔí¡\u00A0½", "6öÅúE5"), 0, false), ___x_xxx__xxxx____x__x_, tree.__xx_xxxxxxx_xxxx____x_);
                    menu.SubMenu.Items.Add(limitItem);
                }

                // No thought or current id is passed, so no node is skipped and the handlers act
                // on the whole selection.
                __x__x_____xx_xxxx_xxx_x(menu, tree.__xxxx_xxx__xx_x__x_._xxx_xxxx____xxx__x_xx_, 0, commonIds, null, null, true);
            }

            return menu;
        }

        /// <summary>
        /// Returns a new separator on each call. Only when the flag is set is it also passed, with
        /// a fixed string, to the helper on _xxxx_x__x____xx_xx_x_x_.
        /// </summary>
        public static MenuItem _xx__x____xxxxxxx__xx_x()
        {
            MenuItem separator = new SeparatorMenuItem();

            if (__x____x__x_xx_xxxx_xxx._x_xxxxxx___xx_x__x____)
            {
                __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx_xxxx__x_xxx_xxx__xxx(separator, _xx_xx____x__x_x_xx_x_xx("w[3#\u000299\u0001&\u0017\u0017õÔëåýÑËÅ×Í", "ª\u0087#ÝW/÷ÑäHcj¹\u001F;"));
            }

            return separator;
        }

        /// <summary>
        /// Builds the type submenu for the thought held in ___x_xxxx__x__x_xx_x_x. Returns null
        /// when there is no brain or no such thought.
        /// </summary>
        private static MenuItem _x____xx_x_xx___x_x_xx__(_x___xx__x___x_x_xxxxx__ window)
        {
            _xxxx_x__x_xx___x_xx____ brain = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;

            if (brain == null)
            {
                return null;
            }

            MenuItem menu = new MenuItem(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx(">\u001Fïý¡ÂäÔÎ", "sMNd\u008A)"), 0, false));

            // && binds tighter than ||, so this second case skips the menu only when both the
            // Image value and the Tag kind hold, not either one alone.
            if (brain.___xxxx_xx_xxx__x__xx_x_.___x_xxxx__x__x_xx_x_x == null || brain.___xxxx_xx_xxx__x__xx_x_._xx___x__x__x____x_xx._____xxxxxx__x_____xx_x == _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Image && brain.___xxxx_xx_xxx__x__xx_x_.___x_xxxx__x__x_xx_x_x.Kind == __x___x_xx__xxx_xx___x_x.Tag)
            {
                return null;
            }

            menu.SubMenu = new _____x_______xxx_xx___x_();
            // A thought without a type id is treated as Guid.Empty, which picks the first branch
            // below.
            Guid typeId = brain.___xxxx_xx_xxx__x__xx_x_.___x_xxxx__x__x_xx_x_x.TypeId.HasValue ? brain.___xxxx_xx_xxx__x__xx_x_.___x_xxxx__x__x_xx_x_x.TypeId.Value : Guid.Empty;
            MenuItem noTypeItem;
            string label = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("ÐÔÔÒÛ×¿¼¾Ü©", "\u001AH·];4\t"), 0, false);
            // Edit permission is checked once at build time for this thought and decides whether
            // each entry can be clicked.
            bool canEdit = brain.__xx__xx___x_xx____x_xxx(_xx_xx__x_x_xx___xx_xxxx.Update, brain.___xxxx_xx_xxx__x__xx_x_.___x_xxxx__x__x_xx_x_x.Id);

            if (typeId == Guid.Empty)
            {
                noTypeItem = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(label, true);

                if (canEdit)
                {
                    noTypeItem.Clicked += delegate {
                    };
                }
                else
                {
                    noTypeItem.Sensitive = false;
                }
            }
            else
            {
                // With a type set, the label entry is a plain item whose click passes the id of
                // _xx___x__x__x____x_xx to the brain.
                noTypeItem = new MenuItem(label);

                if (canEdit)
                {
                    noTypeItem.Clicked += delegate {
                        brain.__xx____x__xx_xx__x_x_(brain.___xxxx_xx_xxx__x__xx_x_._xx___x__x__x____x_xx.Id);
                        return;
                    };
                }
                else
                {
                    noTypeItem.Sensitive = false;
                }
            }

            ____x___xxxxx___xxx_x_x_(noTypeItem);
            menu.SubMenu.Items.Add(noTypeItem);
            MenuItem newTypeItem = new MenuItem(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("±aeg7nBYaE3/", "ìú?Õ'½\u0085Ç\u008B\"*((Ì"), 0, false));

            if (canEdit)
            {
                newTypeItem.Clicked += delegate {

                    // When the flag on __x____x__x_xx_xxxx_xxx is false, two localized texts are
                    // shown through __xxxx_x_xxx_xxxx____x_ and no dialog opens. Otherwise the
                    // dialog gets this thought's id, Parent and the Type kind.
                    if (!__x____x__x_xx_xxxx_xxx._x__x_x__xxx_x_xx______)
                    {
                        __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("áöéíõù×ÙÜÓÔ\u00ADÏ¼É³Ý®Ô¦", "\u007F½\u0091qD\""), 0, false), ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("^mCHq_+=980K8\n\näûÎøùðÊÕÊ\u0089©\u009E§³", ""), 0, false));
                        return;
                    }
                    else
                    {
                        _____x__x__xxxx__x_xxxx dialog = new _____x__x__xxxx__x_xxxx(_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx, brain.___xxxx_xx_xxx__x__xx_x_.___x_xxxx__x__x_xx_x_x.Id, _x__x__xxxx__x_x_.Parent, __x___x_xx__xxx_xx___x_x.Type);
                        dialog._x_x_x_x_x_x___xxxx__x_x();
                        return;
                    }
                };
            }
            else
            {
                newTypeItem.Sensitive = false;
            }

            ____x___xxxxx___xxx_x_x_(newTypeItem);
            menu.SubMenu.Items.Add(newTypeItem);
            __x___x___xxxx_x__xxxx_x typeTree = brain._x_xx_xx__x___x______();

            // The type tree is listed only when it has entries. It starts at depth 0 with the
            // thought's type id, or Guid.Empty, passed in.
            if (typeTree.__xx_xxxxxxx_xxxx____x_ > 0)
            {
                menu.SubMenu.Items.Add(_xx__x____xxxxxxx__xx_x());
                __x_xx____x_x___x_xx___(menu, typeTree.__xxxx_xxx__xx_x__x_._xxx_xxxx____xxx__x_xx_, 0, typeId, false);
            }

            return menu;
        }
    }
}
