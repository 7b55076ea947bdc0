/*
 * Builds Xwt submenus from the view model held in a static member of __x_xx__xx__xxxx_x_x__xx,
 * mixing plain items and checked items. _x__x____xxx_x___x_x__x works on the list of selected ids.
 * It settles on one type id for the whole list, adds two list actions and a separator, then passes
 * the brain tree to the recursive _x__xxx___xxxxxxx____x, which marks the node whose Id equals
 * that type id. _xx_x_xx_x__x___x__x_x__ does the same for one selected object: it lists a
 * template entry, a copy entry and the folder tree through the recursive __x_____x___xx__xx__x_x_.
 * Enabled states are fixed when the menu is built, while click handlers read the view model again
 * when they run.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using Xwt;

#endregion

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public partial class _xxx__x_xx__x_x_x__xx_x_
    {
        /// <summary>
        /// Adds one item per node to parentItem.SubMenu, then recurses into that node's children
        /// with level + 1. The whole tree therefore ends up flat in one submenu in depth-first
        /// order, and depth shows only as indentation of the image. currentId marks the node drawn
        /// as current, and workOnList chooses which permission check and which view-model calls are
        /// used.
        /// </summary>
        private static void _x__xxx___xxxxxxx____x(

            MenuItem parentItem,
            List<__xx_xx__xxx_xx_xxxx__<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>> nodes, int level, Guid currentId,
            bool workOnList)
        {
            // canEdit is worked out once per call, before the loop, so every item of this level
            // shares it. A later change in the view model does not re-enable or disable items
            // already built.
            var viewModel = __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x;
            // In list mode the check is called with true here, and called again with false inside
            // the click handler before anything is done.
            var canEdit = workOnList
                ? viewModel._____xx_xxxxx_x__xxx__(true)
                : viewModel.__x_x_xx______xxx___x_x_(viewModel._xx_x_x_x_x__x_xxx___x__._x_xx_xx__xxxx_xxx__x.___xxx_xxx___x__xxx_x__x, viewModel._xx_x_x_x_x__x_xxx___x__._x_xx_xx__xxxx_xxx__x.Id);
            foreach (var node in nodes)
            {
                var brain = node._xx_xxx__xxxx___xx_xx_xx;
                // Indentation is level * 16, so a root node is shifted 0 and a node at level 2 is
                // shifted 32. The second argument tells the image whether this node is the current
                // one.
                var image = new _x_xxx_xx_x__x______xx_x(brain, currentId == brain.Id, level * 16,
                    16, viewModel);
                // On macOS the current node gets a check item with an empty label plus the image.
                // On other platforms, and for every other node, a plain MenuItem carrying only the
                // image is used.
                var showCheck = WelreLio.Common.ClientInfo.IsMacOS && currentId == brain.Id;
                if (showCheck)
                {
                    var checkItem = _xx_xxxx__x_x__x_xx____.__xxx____xxx__x_x___xxxx("", true);
                    checkItem.Image = image;
                    if (canEdit)
                    {
                        // Clicking the node that is already current does not retarget anything. In
                        // list mode it calls _xx_xx__xxxxxxx_x___x___ with the selected ids;
                        // otherwise it calls _x___x_x_xxx_xx_____x_xx with the active object's Id.
                        checkItem.Clicked += (sender, args) =>
                        {
                            if (workOnList) // work on list
                            {
                                // The repeated check with false means the action is skipped if the
                                // view model no longer allows it at click time.
                                if (viewModel._____xx_xxxxx_x__xxx__(false))
                                {
                                    // ToList builds a new list from the selected ids as they are
                                    // at click time, not at menu build time.
                                    viewModel._xx_xx__xxxxxxx_x___x___(viewModel._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__.ToList());
                                }
                            }
                            else // work on active brain
                            {
                                viewModel._x___x_x_xxx_xx_____x_xx(
                                    viewModel._xx_x_x_x_x__x_xxx___x__.___x___x_xxxx___x_xx__xx.Id);
                            }
                        };
                    }
                    else
                    {
                        // Without permission the item stays in the menu but cannot be clicked.
                        checkItem.Sensitive = false;
                    }
                    parentItem.SubMenu.Items.Add(checkItem);
                }
                else
                {
                    var item = new MenuItem { Image = image };
                    if (canEdit)
                    {
                        item.Clicked += (sender, args) =>
                        {
                            // brain is captured per iteration, because each foreach variable is
                            // fresh in C# 5 and later, so every handler compares its own node
                            // against currentId.
                            if (currentId == brain.Id)
                            {
                                if (workOnList) // work on list
                                {
                                    if (viewModel._____xx_xxxxx_x__xxx__(false))
                                    {
                                        viewModel._xx_xx__xxxxxxx_x___x___(viewModel._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__.ToList());
                                    }
                                }
                                else // work on active brain
                                {
                                    viewModel._x___x_x_xxx_xx_____x_xx(
                                        viewModel._xx_x_x_x_x__x_xxx___x__.___x___x_xxxx___x_xx__xx.Id);
                                }
                            }
                            else
                            {
                                // Choosing a different node retargets: the selected list, or the
                                // active object's Id, is passed together with this node's Id.
                                if (workOnList) // work on list
                                {
                                    if (viewModel._____xx_xxxxx_x__xxx__(false))
                                    {
                                        viewModel.__x__xxxxxx__x_xxx_x___x(
                                            viewModel._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__.ToList(),
                                            brain.Id);
                                    }
                                }
                                else // work on active brain
                                {
                                    viewModel._xx_x____xx__xx_xxxx__x(
                                        viewModel._xx_x_x_x_x__x_xxx___x__.___x___x_xxxx___x_xx__xx.Id,
                                        brain.Id);
                                }
                            }
                        };
                    }
                    else
                    {
                        item.Sensitive = false;
                    }
                    // Only plain items get ___xxx__x___x__xxxxxxx_ with their image; the macOS
                    // check item is added without that call.
                    ___xxx__x___x__xxxxxxx_(image, item);
                    parentItem.SubMenu.Items.Add(item);
                }
                //  ------------------------------------------------------------ SUBMENU ITEMS 

                _x__xxx___xxxxxxx____x(parentItem, node._x_x_x__xx_x__x_x__xxxx_, level + 1,
                    currentId, workOnList);
            }
        }


        /// <summary>
        /// Builds the submenu for the single object in ____xxx_xxxxx_xxxxx__x_x. That object's
        /// TypeId decides which entry is checked: a null or empty TypeId checks the template entry,
        /// otherwise the folder whose Id matches it is checked.
        /// </summary>
        private static MenuItem _xx_x_xx_x__x___x__x_x__(__x_x___xxxxx__x__xx_x owner)
        {
            var viewModel = __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x;
            var menu = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("",
                ""), 0, false));
            // With no selected object the item is returned with no SubMenu at all, so the caller
            // gets a bare entry.
            if (viewModel._xx_x_x_x_x__x_xxx___x__.____xxx_xxxxx_xxxxx__x_x == null)
                return menu;
            menu.SubMenu = new _x____x_x_xx_____x___xxx();
            var typeId = viewModel._xx_x_x_x_x__x_xxx___x__.____xxx_xxxxx_xxxxx__x_x.TypeId ?? Guid.Empty; // null => empty = template ; not empty => clone from a specific brain

            MenuItem templateItem;
            string title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("", ""), 0, false);
            // The Editor right on this object's Id enables or disables both the template entry and
            // the copy entry; the folder entries repeat the same check.
            bool canEdit = viewModel.__x_x_xx______xxx___x_x_(______xx_____xx______xxx._xxxx___x___x_x___xx___x.Editor,
                viewModel._xx_x_x_x_x__x_xxx___x__.____xxx_xxxxx_xxxxx__x_x.Id);
            // Guid.Empty means the object uses the template, so the template entry is shown
            // checked.
            if (typeId == Guid.Empty)
            {
                templateItem = _xx_xxxx__x_x__x_xx____.__xxx____xxx__x_x___xxxx(title,
                    true // isChecked = Checked
                );
                if (canEdit)
                {
                    templateItem.Clicked += (sender, args) =>
                    {
                    };
                }
                else
                {
                    templateItem.Sensitive = false;
                }
            }
            else
            {
                // Otherwise the template entry is a plain item. Its click calls
                // _xxx____x____xxx_x_x____ with Guid.Empty, the same call the checked folder entry
                // makes.
                templateItem = new MenuItem(title);
                if (canEdit)
                {
                    templateItem.Clicked +=
                        (sender, args) =>
                        {
                            viewModel.
                                _xxx____x____xxx_x_x____(
                                    viewModel._xx_x_x_x_x__x_xxx___x__.____xxx_xxxxx_xxxxx__x_x.Id, Guid.Empty);
                        };
                }
                else
                {
                    templateItem.Sensitive = false;
                }
            }
            _________xx_x_x____x_x(templateItem);
            menu.SubMenu.Items.Add(templateItem);

            // The copy entry opens a dialog for the selected object. Before that, the static flag
            // on ___xx__xx__xx___xxx_x_x is read at click time.
            var copyItem = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                __x__xxx_xxx_xx_x__x__("¶fdd6QCZ`B2,",
                    "<û¡\"Lj\u00ADR\u008FÊ\u0089ðÉT¢"), 0, false));
            if (canEdit)
            {
                copyItem.Clicked +=
                    (sender, args) =>
                    {
                        // When the flag is false, a message with two localized texts is shown and
                        // the handler returns before any dialog is created.
                        if (!___xx__xx__xx___xxx_x_x._xxxx_x______x__x__x_x_x)
                        {
                            ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(
                                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("",
                                    "Ñ¤#\u001AQý@1õqþì"), 0, false),
                                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("YTHQ~& $>1\u000BB'\u0003ñíü×óÀÿÓÞ³\u008E\u00A0\u0085®\u008C",
                                    "u\u00A0\"æg9wÃs0\u0018"), 0, false));
                            return;
                        }
                        // The dialog gets the static value from __x_xx__xx__xxxx_x_x__xx, the view
                        // model, and the selected object as it is at click time.
                        var dialog = new __x_x_x_x_x___x_xxxxx_x_(__x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x,
                            viewModel, viewModel._xx_x_x_x_x__x_xxx___x__.____xxx_xxxxx_xxxxx__x_x);
                        dialog._x_xx___xxx_____x__x_x();
                    };
            }
            else
            {
                copyItem.Sensitive = false;
            }
            _________xx_x_x____x_x(copyItem);
            menu.SubMenu.Items.Add(copyItem);

            // A separator from __xx___x_x_x__x___x__x divides the fixed entries from the folder
            // list.
            menu.SubMenu.Items.Add(__xx___x_x_x__x___x__x());

            // The folder result is cast to a tree type, and the children list of its
            // ___xx_x_xx_x_xx_xxx__xx_ node is listed with an empty prefix. typeId is passed as
            // the current folder, so a folder whose Id equals the object's TypeId is checked.
            var folders = viewModel._xx_xxxxx_x_x__xxxxx__xx();
            /*section*/
            __x_____x___xx__xx__x_x_(menu, ((__xx_xx__xxx_xx_xxxx__<______xx_____xx______xxx._______x____xxxx___x___>) ((______xx_____xx______xxx._x_x___xxx______xx_xx._x__x_____xxxxx__x____x<______xx_____xx______xxx._______x____xxxx___x___>) folders).___xx_x_xx_x_xx_xxx__xx_)._x_x_x__xx_x__x_x__xxxx_, "",
                typeId);
            return menu;
        }


        /// <summary>
        /// Adds one text item per folder to menu.SubMenu and recurses into the folder's children.
        /// The prefix grows by the string from __x__xxx_xxx_xx_x__x__ once per level: a top folder
        /// has prefix "", its children one copy of that string, and grandchildren two copies.
        /// </summary>
        private static void __x_____x___xx__xx__x_x_(
            MenuItem menu, List<__xx_xx__xxx_xx_xxxx__<______xx_____xx______xxx._______x____xxxx___x___>> folders, string prefix, Guid currentFolderId)
        {
            var viewModel = __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x;
            var canEdit = viewModel.__x_x_xx______xxx___x_x_(______xx_____xx______xxx._xxxx___x___x_x___xx___x.Editor,
                viewModel._xx_x_x_x_x__x_xxx___x__.____xxx_xxxxx_xxxxx__x_x.Id);
            foreach (var node in folders)
            {
                var folder = node._xx_xxx__xxxx___xx_xx_xx;
                // Clicking the current folder passes Guid.Empty to _xxx____x____xxx_x_x____;
                // clicking any other folder passes that folder's Id.
                if (currentFolderId == folder.Id)
                {
                    // current folder
                    var checkItem = _xx_xxxx__x_x__x_xx____.__xxx____xxx__x_x___xxxx(prefix + folder.Name,
                        true);
                    if (canEdit)
                    {
                        checkItem.Clicked +=
                            (sender, args) =>
                            {
                                viewModel._xxx____x____xxx_x_x____(
                                    viewModel._xx_x_x_x_x__x_xxx___x__.____xxx_xxxxx_xxxxx__x_x.Id, Guid.Empty);
                            };
                    }
                    else
                    {
                        checkItem.Sensitive = false;
                    }
                    // Each folder item goes through _________xx_x_x____x_x before it is added.
                    _________xx_x_x____x_x(checkItem);
                    menu.SubMenu.Items.Add(checkItem);
                }
                else
                {
                    var item = new MenuItem(prefix + folder.Name);
                    if (canEdit)
                    {
                        item.Clicked +=
                            (sender, args) =>
                            {
                                viewModel._xxx____x____xxx_x_x____(
                                    viewModel._xx_x_x_x_x__x_xxx___x__.____xxx_xxxxx_xxxxx__x_x.Id,
                                    folder.Id);
                            };
                    }
                    else
                    {
                        item.Sensitive = false;
                    }
                    _________xx_x_x____x_x(item);
                    menu.SubMenu.Items.Add(item);
                }
                //  ------------------------------------------------------------ SUBMENU ITEMS 

                __x_____x___xx__xx__x_x_(menu, node._x_x_x__xx_x__x_x__xxxx_,
                    prefix + __x__xxx_xxx_xx_x__x__("\u0001\u0008", "ò/\u009E`§%y"), currentFolderId);
            }
        }


        /// <summary>
        /// Builds the submenu for the list of selected ids in _x_xxx_xxx___xx_x_x_xx__. It first
        /// settles one typeId for the whole list, and that value then marks a node in the brain
        /// tree.
        /// </summary>
        private static MenuItem _x__x____xxx_x___x_x__x(
            __x_x___xxxxx__x__xx_x owner)
        {
            var menu = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("", ""),
                0, false));
            menu.SubMenu = new _x____x_x_xx_____x___xxx();
            // Brain
            var viewModel = __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x;
            // firstId is the id that typeId was read from; the comparison loop below skips it.
            Guid typeId = Guid.Empty, firstId;
            // The navigator node is used only when it is non-null and its Id is in the selected
            // list. Otherwise element 0 of the list is used.
            if (viewModel._xx_x_x_x_x__x_xxx___x__._x_x___xxxxxxxxx___x_x != null &&
                viewModel._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__.Contains(
                    viewModel._xx_x_x_x_x__x_xxx___x__._x_x___xxxxxxxxx___x_x.Id))
            {
                // Selected node in Navigator (middle pane)
                typeId = viewModel._xx_x_x_x_x__x_xxx___x__._x_x___xxxxxxxxx___x_x.TypeId ?? Guid.Empty;
                // Each do/while(false) body runs exactly once.
                do
                {
                    firstId = viewModel._xx_x_x_x_x__x_xxx___x__._x_x___xxxxxxxxx___x_x.Id;
                } while (false);
            }
            else
            {
                // first brain in the list
                do
                {
                    // If opening the first id with mode Open fails, typeId stays Guid.Empty.
                    if (viewModel._xx_x_x_x_x__x_xxx___x__._xxxx_x__x_x_x___xxxx__x(
                        viewModel._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__[0],
                        out _xx____x__xxxx_x_xxx_xx._____x_xx_x_xxx____xx__ info,
                        _xx____x__xxxx_x_xxx_xx._x_x_x__xx_x_x_x___x_.Open))
                        typeId = info._xxxxxx_x_x___x__x_x_x.TypeId ?? Guid.Empty;
                } while (false);
                do
                {
                    firstId = viewModel._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__[0];
                } while (false);
            }
            // Check if other brains have the same recognized type (could replace Guid.Empty with the real type if all the same)
            if (typeId != Guid.Empty)
            {
                // Every other id must open and have the same TypeId. The first id that fails to
                // open or differs sets typeId to Guid.Empty and ends the loop. For ids A, B, C
                // with types T, T, U, A and B pass, C resets typeId, and it ends as Guid.Empty.
                foreach (var other in viewModel._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__)
                {
                    if (other != firstId)
                    {
                        if (viewModel._xx_x_x_x_x__x_xxx___x__._xxxx_x__x_x_x___xxxx__x(other,
                                out _xx____x__xxxx_x_xxx_xx._____x_xx_x_xxx____xx__ otherInfo,
                                _xx____x__xxxx_x_xxx_xx._x_x_x__xx_x_x_x___x_.Open) && otherInfo._xxxxxx_x_x___x__x_x_x.TypeId == typeId)
                        {
                            continue;
                        }

                        typeId = Guid.Empty;
                        break;
                    }
                }
            }

            // Both list actions are disabled at build time when the check with true fails. Their
            // click handlers repeat the check with false before acting.
            var openItem = new MenuItem(__x__xxx_xxx_xx_x__x__("", "bØñ\u0017ûU"));
            if (!viewModel._____xx_xxxxx_x__xxx__(
                true))
            {
                openItem.Sensitive = false;
            }

            openItem.Clicked +=
                (sender, args) =>
                {
                    if (viewModel._____xx_xxxxx_x__xxx__(false))
                    {
                        viewModel._xx_xx__xxxxxxx_x___x___(
                            viewModel._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__.ToList());
                    }
                };
            _________xx_x_x____x_x(openItem);
            menu.SubMenu.Items.Add(openItem);
            //  ------------------------------------------------------------

            var dialogItem = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__(
                "_\\[èèÞøÍÓ/²¾ý¡Ê1á",
                "á|I6¬Üt,\u000E\u0091M®yr"), 0, false));
            if (!viewModel._____xx_xxxxx_x__xxx__(
                true))
            {
                dialogItem.Sensitive = false;
            }

            dialogItem.Clicked +=
                (sender, args) =>
                {
                    if (viewModel._____xx_xxxxx_x__xxx__(false))
                    {
                        // The dialog gets a new list of the selected ids plus the Brains and
                        // Multiple values, and is shown at once.
                        var dialog = new _xxx_xxxx____xxx_xxxxx_(__x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x,
                            viewModel._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__.ToList(),
                            ______xx_____xx______xxx._x_xxx__xxx_xx__xxxxx_.Brains, ______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Multiple);
                        dialog._x_xx___xxx_____x__x_x();
                    }
                };
            _________xx_x_x____x_x(dialogItem);
            menu.SubMenu.Items.Add(dialogItem);
            //  ------------------------------------------------------------

            menu.SubMenu.Items.Add(__xx___x_x_x__x___x__x());
            //  ------------------------------------------------------------
            var brains = viewModel.____xxxx__xxxxx_xx_x_xx_();

            // The brain tree starts at level 0 with typeId as the current id and list mode on, so
            // a click acts on the whole selection.
            _x__xxx___xxxxxxx____x(menu, ((__xx_xx__xxx_xx_xxxx__<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>) ((______xx_____xx______xxx._x_x___xxx______xx_xx._x__x_____xxxxx__x____x<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>) brains).___xx_x_xx_x_xx_xxx__xx_)._x_x_x__xx_x__x_x__xxxx_,
            0,
            typeId, true);
            return menu;
        }

        /// <summary>
        /// When the static flag _x_x_xxxxx__x__xxxxx_x_x is set, passes the item and the string
        /// from __x__xxx_xxx_xx_x__x__ to a member of _x___xxxxx___xx_x_xx_xxx. When the flag is
        /// unset, the item is left as it is.
        /// </summary>
        public static void _________xx_x_x____x_x(MenuItem item)
        {
            if (___xx__xx__xx___xxx_x_x._x_x_xxxxx__x__xxxxx_x_x)
                ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x_x___x_xxx_xx_x_x_xxx_(item,
                    __x__xxx_xxx_xx_x__x__("", "3:½a-¦"));
        }
    }
}
