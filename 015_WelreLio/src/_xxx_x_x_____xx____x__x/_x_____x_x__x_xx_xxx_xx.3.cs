/*
 * Builds a context submenu that shows a tree of items as one flat, indented list, with entries
 * whose ids are shared by every current selection marked as such (as checked items on Windows).
 * CreateHierarchyMenu works out the shared ids by intersecting per-selection lists, then adds a
 * dialog-opening entry, a separator, an optional disabled notice about the item cap, and finally
 * the tree entries. AddNodeMenuItems walks the tree depth-first and recursively, appending every
 * entry to the same submenu until it holds the capped number of items. Clicking an entry calls a
 * different method on the shared brain object depending on whether the entry is shared and whether
 * the menu acts on the selection or on one given id.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using System.Linq;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public partial class _x_____x_x__x_xx_xxx_xx
    {
        /// <summary>
        /// Entries from all depths go into parentItem.SubMenu in pre-order, each parent before its
        /// children; nesting is shown only by the image indent of depth * 16, so depth 2 is offset
        /// by 32. parentItem.SubMenu must already exist. When forSelection is false, thoughtId must
        /// have a value, because it is read through .Value both here and in the click handlers.
        /// </summary>
        private static void AddNodeMenuItems(MenuItem parentItem, List<WelreLio._x__x____xx___x__x_xx_x_.__x____x_xx__xx_xx__x_<WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>> nodes, int depth, List<Guid> commonIds, Guid? thoughtId, Guid? excludedId, bool forSelection)
        {
            WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_ brain = __xx____x_x_xxx_x_x__xx_.___x__xxx___xxx____x_xx;

            bool canEdit;

            // The edit check runs once per call, not per entry, and each recursive call runs it
            // again for the next level.
            if (forSelection)
            {
                canEdit = brain._xxx_x_x__xx_x___x__xx_(true);
            }
            else
            {
                canEdit = brain.__x__xx__x__x___xxx_x_(WelreLio.garvabex._x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x.Reference, thoughtId.Value);
            }

            foreach (WelreLio._x__x____xx___x__x_xx_x_._xx___x___xx__x_xx_x__x<WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x, Guid> node in nodes)
            {
                bool isCommon;

                // The cap counts every item already in the submenu, including ones added before
                // this method was called. Each loop iteration at every recursion level checks it,
                // so once it is reached all remaining siblings and ancestors return at once. If
                // the cap were 50 and three items were already present, at most 47 tree entries
                // would be added.
                if (parentItem.SubMenu.Items.Count >= _________x_xxxxxx______)
                {
                    return;
                }

                var thought = node.__x_xx__x_xxx_xxx_x__x__;
                var id = thought.Id;
                var excluded = excludedId;

                // When excludedId is null this never matches. A skipped entry also skips the
                // recursive call at the end of the loop body, so its whole subtree is left out.
                if (id == excluded)
                {
                    continue;
                }

                // isCommon is declared inside the loop, so each click handler captures its own
                // entry's value.
                isCommon = commonIds.Contains(thought.Id);

                Image image = new _xxx____xxx__x__xx__x_xx(thought, isCommon, depth * 16, 16, brain);

                // The non-short-circuit & evaluates both operands, but the result is the same as
                // &&. Off Windows, shared entries use the plain item path and branch on isCommon
                // when clicked.
                if (WelreLio.garvabex._x________xxxx_x_x_x__x.IsWindows & isCommon)
                {
                    var checkItem = __xxx_xxxxx_xxxxx_xxx___.__x__x_x_xxxx_xx_xxxxxxx("", false);

                    checkItem.Image = image;
                    checkItem.Checked = true;

                    if (canEdit)
                    {
                        // In selection mode the check is repeated with false at click time. The
                        // selected ids are copied with ToList when the click happens, not when the
                        // menu is built.
                        checkItem.Clicked += (sender, e) =>
                        {
                            if (forSelection)
                            {
                                if (brain._xxx_x_x__xx_x___x__xx_(false))
                                {
                                    brain._xxxx_xx_x__x___x___xx(brain._xxxx_xxx_xxx_xxxxx.____xxxxxx_xx_x_xx_xxx.ToList(), thought.Id);
                                }
                            }
                            else
                            {
                                brain._x_xxx____x____x_x_xxx_x(thoughtId.Value, thought.Id);
                            }
                        };
                    }
                    else
                    {
                        // Entries that cannot be edited stay visible but disabled.
                        checkItem.Sensitive = false;
                    }

                    parentItem.SubMenu.Items.Add(checkItem);
                }
                else
                {
                    var item = new MenuItem();

                    item.Image = image;

                    if (canEdit)
                    {
                        item.Clicked += (sender, e) =>
                        {
                            // This branch does the same as the checked-item handler above, so
                            // shared entries act the same on every platform.
                            if (isCommon)
                            {
                                if (forSelection)
                                {
                                    if (brain._xxx_x_x__xx_x___x__xx_(false))
                                    {
                                        brain._xxxx_xx_x__x___x___xx(brain._xxxx_xxx_xxx_xxxxx.____xxxxxx_xx_x_xx_xxx.ToList(), thought.Id);
                                    }
                                }
                                else
                                {
                                    brain._x_xxx____x____x_x_xxx_x(thoughtId.Value, thought.Id);
                                }
                            }
                            else
                            {
                                if (forSelection)
                                {
                                    if (brain._xxx_x_x__xx_x___x__xx_(false))
                                    {
                                        // A new list copies the current selection, so the callee
                                        // gets its own list rather than the brain's collection.
                                        brain._x_xxx_x__x_xxx_x_x__xxx(new List<Guid>(brain._xxxx_xxx_xxx_xxxxx.____xxxxxx_xx_x_xx_xxx), thought.Id);
                                    }
                                }
                                else
                                {
                                    // After the call for the clicked entry, when an excluded id
                                    // was given, the same method used for shared entries is called
                                    // with that excluded id.
                                    brain.__xxxx_x_x_x_x_xx_xxx_x(thoughtId.Value, thought.Id);

                                    if (excludedId != null)
                                    {
                                        brain._x_xxx____x____x_x_xxx_x(thoughtId.Value, excludedId.Value);
                                    }
                                }
                            }
                        };
                    }
                    else
                    {
                        item.Sensitive = false;
                    }

                    // Only plain items get the padded label; checked items keep their empty label.
                    PadLabelToImage(image, item);

                    parentItem.SubMenu.Items.Add(item);
                }

                // Children are added to the same parentItem one level deeper, whether or not this
                // entry is shared.
                AddNodeMenuItems(parentItem, node.__x_x____x_x__x_x__x_x_x, depth + 1, commonIds, thoughtId, excludedId, forSelection);
            }
        }

        /// <summary>
        /// Only when UI testing is enabled is the label set to spaces, roughly covering the image
        /// width minus a 35-unit margin. A width of 100 gives (100 - 35) / 3.25 = 20 spaces.
        /// </summary>
        private static void PadLabelToImage(Image image, MenuItem item)
        {
            if (WelreLio.garvabex._x________xxxx_x_x_x__x.UiTestingEnabled)
            {
                const double charWidth = 3.25;
                const double margin = 35;

                int spaceCount = (int)((image.Width - margin) / charWidth);

                item.Label = new string(' ', spaceCount);
            }
        }

        private static MenuItem CreateHierarchyMenu(_x__x_xx_xxx___x__x_x owner)
        {
            var menu = new MenuItem(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(__x_xxx___xxxxxx_x__xx_(":\u001Bëù½ÉÄÄÊÕÉ\u00AD¤¼\u008D\u0081\u0080\u009D", "1ñ**\u0086»hÝ¾ì\u00A0â"), 0, false));

            menu.SubMenu = new _x__xxx__x________xx__x_();

            var brain = __xx____x_x_xxx_x_x__xx_.___x__xxx___xxx____x_xx;
            var commonIds = new List<Guid>();

            Guid firstId;
            MenuItem chooseItem;

            // When this object is non-null, is part of the selection, and the second object is
            // also present, its list seeds the shared ids. Otherwise a lookup on the first
            // selected id is used, so the selection must not be empty.
            if (brain._xxxx_xxx_xxx_xxxxx._x__xxx____x_xxxxx_x__xx != null && brain._xxxx_xxx_xxx_xxxxx.____xxxxxx_xx_x_xx_xxx.Contains(brain._xxxx_xxx_xxx_xxxxx._x__xxx____x_xxxxx_x__xx.Id) && brain._xxxx_xxx_xxx_xxxxx._xxx__x_____x__xxxxxx_xx != null)
            {
                commonIds = brain._xxxx_xxx_xxx_xxxxx._xxx__x_____x__xxxxxx_xx._xx___xx_x_x__xxx_xxx_x.Select(t => t.Id).ToList();
                firstId = brain._xxxx_xxx_xxx_xxxxx._x__xxx____x_xxxxx_x__xx.Id;
            }
            else
            {
                WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx.__xx__xx_x_xx_x_xx_x hierarchy;

                if (brain._xxxx_xxx_xxx_xxxxx._xx___xx_x_x__x_x_xx_x__(brain._xxxx_xxx_xxx_xxxxx.____xxxxxx_xx_x_xx_xxx[0], out hierarchy, WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx.__xxx_x__x____x___x___x.CommonHierarchy))
                {
                    commonIds = hierarchy._xx___xx_x_x__xxx_xxx_x.Select(t => t.Id).ToList();
                }

                firstId = brain._xxxx_xxx_xxx_xxxxx.____xxxxxx_xx_x_xx_xxx[0];
            }

            // Each other selected id's list is intersected with the running result, and a failed
            // lookup leaves the result unchanged. Lists [A,B,C], then [B,C,D], then [C] leave [C].
            // The loop stops early once nothing is left.
            if (commonIds.Count > 0)
            {
                foreach (var selectedId in brain._xxxx_xxx_xxx_xxxxx.____xxxxxx_xx_x_xx_xxx)
                {
                    if (selectedId == firstId)
                    {
                        continue;
                    }

                    WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx.__xx__xx_x_xx_x_xx_x otherHierarchy;

                    if (brain._xxxx_xxx_xxx_xxxxx._xx___xx_x_x__x_x_xx_x__(selectedId, out otherHierarchy, WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx.__xxx_x__x____x___x___x.CommonHierarchy))
                    {
                        commonIds = otherHierarchy._xx___xx_x_x__xxx_xxx_x.Select(t => t.Id).Intersect(commonIds).ToList();
                    }

                    if (commonIds == null)
                    {
                        break;
                    }

                    if (commonIds.Count == 0)
                    {
                        break;
                    }
                }
            }

            chooseItem = new MenuItem(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(__x_xxx___xxxxxx_x__xx_("", "gX\u001DÄ\u0094D¶º"), 0, false));

            // The entry is disabled when the check fails, but its handler is still attached.
            if (!brain._xxx_x_x__xx_x___x__xx_(true))
            {
                chooseItem.Sensitive = false;
            }

            chooseItem.Clicked += (sender, e) =>
            {
                // The dialog receives a copy of the selection taken at click time.
                var dialog = new __x_x__xx_x_xx__x_______(__xx____x_x_xxx_x_x__xx_._xxx___xxx___x_xxxxx__x_, brain._xxxx_xxx_xxx_xxxxx.____xxxxxx_xx_x_xx_xxx.ToList(), WelreLio.garvabex._x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_.Local, WelreLio.garvabex._x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Root);
                dialog.___xx_x_x_xx_x__x__();
            };

            _x___x_xx_xx_x_xx__x__x_(chooseItem);

            menu.SubMenu.Items.Add(chooseItem);

            var tree = brain._xxxxxx_xx_xx__xx__xxx();

            // With an empty tree, the menu holds only the dialog entry, with no separator or
            // notice.
            if (tree._____xx_____xxxx__x___x_ > 0)
            {
                menu.SubMenu.Items.Add(____x___xx___x__xxx____x());

                // The disabled notice formats the cap and the tree's total count into a localized
                // string, telling the user that only part of the tree is listed.
                if (tree._____xx_____xxxx__x___x_ > _________x_xxxxxx______)
                {
                    var limitItem = new MenuItem();

                    limitItem.Sensitive = false;
                    limitItem.Label = string.Format(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(__x_xxx___xxxxxx_x__xx_("gTKL'*1u&\0\u0003\u0007\u0012äõúôÆåÎÎü©¤§·\u0094¨\u0088¡\u009Dcx", "äú³\u0096üô\u0015g"), 0, false), _________x_xxxxxx______, tree._____xx_____xxxx__x___x_);

                    menu.SubMenu.Items.Add(limitItem);
                }

                // Starting at the root's children with forSelection true means thoughtId and
                // excludedId are never read, so empty nullables are enough here.
                AddNodeMenuItems(menu, tree._x__x_x_x_xxx_x_xx_x_x_x.__x_x____x_x__x_x__x_x_x, 0, commonIds, new Guid?(), new Guid?(), true);
            }

            return menu;
        }

        /// <summary>
        /// The separator is passed to a helper along with one of two strings, chosen by a static
        /// flag.
        /// </summary>
        public static MenuItem ____x___xx___x__xxx____x()
        {
            var separator = new SeparatorMenuItem();

            __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_.__xx__x__x____x_xx_x_x(separator, __x_x_____xx___x___xx_xx.______x__x____xxxx__xxx_ ? __x_xxx___xxxxxx_x__xx_("", "K8Üsù\u0001M") : __x_xxx___xxxxxx_x__xx_("\u0002<;\u000B\u001E<\u0017\u001BãÀñõ×úÕÇß·\u00AD§µ\u0093", "ç_%á?7\u0004-u"));

            return separator;
        }
    }
}
