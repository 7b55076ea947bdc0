/*
 * Builds the submenus that show and change object types: one for a single object, listing types as
 * text with a growing prefix, and one for the current multi-selection, listing types as indented
 * icons. Each builder reads the shared controller from a static property, decides once from the
 * controller's checks whether items are sensitive, and attaches click handlers that call back into
 * the controller with object ids and a type id. Two recursive helpers walk type trees depth first
 * and add every node to one flat submenu, so nesting shows only through indent. Most text items go
 * through ____x___xxxxx___xxx_x_x_ before being added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using Xwt;
using Xwt.Drawing;
using WelreLio.ValviDex.Keyboard;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public partial class _xx_xxxx_x_xxxxxxx___x
    {
        /// <summary>
        /// Adds one icon item per node, then recurses into that node's children with depth + 1. All
        /// items land in parentItem.SubMenu, so parentItem must already have a SubMenu. Depth only
        /// sets the icon indent: depth 2 gives an offset of 2 * 16 = 32.
        /// </summary>
        private static void __x_xx____x_x___x_xx___(MenuItem parentItem,
            List<_x_xxx_x_xxx__xxx_____xx<__x_____x_x__xx_x___>> nodes, int depth, Guid currentTypeId, bool forSelection)
        {
            _xxxx_x__x_xx___x_xx____ controller = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;
            // Worked out once for the whole call and copied into every recursion, so all items at
            // every depth share one sensitivity. With forSelection the check runs with true; the
            // click handlers repeat it with false and act only if it passes at that moment.
            bool enabled = forSelection
                ? controller._____x__x__x_xxx_xx__x__(true)
                : controller.__xx__xx___x_xx____x_xxx(
                    controller.___xxxx_xx_xxx__x__xx_x_._xx___x__x__x____x_xx._____xxxxxx__x_____xx_x,
                    controller.___xxxx_xx_xxx__x__xx_x_._xx___x__x__x____x_xx.Id);

            foreach (_x_xxx_x_xxx__xxx_____xx<__x_____x_x__xx_x___> node in nodes)
            {
                __x_____x_x__xx_x___ type = node.___x__xxxx_xx_x_x__xxx__;

                var icon = new _x___x_xxx____x__xx_x_(type,
                    currentTypeId == type.Id, depth * 16, 16,
                    controller);
                // On macOS the current type becomes a check item with an empty label and the icon
                // as its image. On other platforms, and for every other type, a plain item is used
                // and the icon marks the current type itself.
                if (ApplicationInfo.IsMacOs && currentTypeId == type.Id)
                {
                    var checkedItem = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x("", true);
                    checkedItem.Image = icon;
                    if (enabled)
                    {
                        // Clicking the checked current type makes the controller call that takes
                        // no type id. For a selection this is the same call the first item made in
                        // ___xxx_xx_x_xx______xx__ uses.
                        checkedItem.Clicked += (sender, e) =>
                        {
                            if (forSelection)
                            {
                                if (controller._____x__x__x_xxx_xx__x__(false))
                                {
                                    // ToList copies the selected ids into a new list before
                                    // handing them to the controller.
                                    controller._xxx_x__x___xx___x_xxxxx(controller.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_.ToList());
                                }
                            }
                            else
                            {
                                controller.__xx____x__xx_xx__x_x_(controller.___xxxx_xx_xxx__x__xx_x_
                                    .___x_xxxx__x__x_xx_x_x.Id);
                            }
                        };
                    }
                    else
                    {
                        checkedItem.Sensitive = false;
                    }

                    // The macOS check item skips __x_xxxx_____xx_x_xx___x, which only the plain
                    // item path runs.
                    parentItem.SubMenu.Items.Add(checkedItem);
                }
                else
                {
                    var item = new MenuItem {Image = icon};
                    if (enabled)
                    {
                        item.Clicked += (sender, e) =>
                        {
                            // The current type is tested at click time using values the lambda
                            // captured, so one handler covers both cases. Clicking the current
                            // type repeats the macOS check-item action; clicking any other type
                            // passes type.Id to the controller.
                            if (currentTypeId == type.Id)
                            {
                                if (forSelection)
                                {
                                    if (controller._____x__x__x_xxx_xx__x__(false))
                                    {
                                        controller._xxx_x__x___xx___x_xxxxx(controller.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_.ToList());
                                    }
                                }
                                else
                                {
                                    controller.__xx____x__xx_xx__x_x_(controller.___xxxx_xx_xxx__x__xx_x_.___x_xxxx__x__x_xx_x_x.Id);
                                }
                            }
                            else
                            {
                                if (forSelection)
                                {
                                    if (controller._____x__x__x_xxx_xx__x__(false))
                                    {
                                        controller._xxxx_x__x_x_xxxxx_x__xx(controller.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_.ToList(), type.Id);
                                    }
                                }
                                else
                                {
                                    controller._x_x_xxxx_x_xxx_xx_xxx(controller
                                        .___xxxx_xx_xxx__x__xx_x_.___x_xxxx__x__x_xx_x_x.Id, type.Id);
                                }
                            }
                        };
                    }
                    else
                    {
                        item.Sensitive = false;
                    }

                    __x_xxxx_____xx_x_xx___x(icon, item);
                    parentItem.SubMenu.Items.Add(item);
                }

                // Recursing after the item is added gives depth-first order, so each child appears
                // directly below its parent.
                __x_xx____x_x___x_xx___(parentItem,
                    node._xxx_xxxx____xxx__x_xx_, depth + 1,
                    currentTypeId, forSelection);
            }
        }

        /// <summary>
        /// Builds the type submenu for the object in __x_xxxx_xx_x_x_xx___x__. If that object is
        /// null, the item comes back with no SubMenu. The context argument is not read in the shown
        /// code.
        /// </summary>
        private static MenuItem _xxxx_x_x_____x__x____x(_x___xx__x___x_x_xxxxx__ context)
        {
            _xxxx_x__x_xx___x_xx____ controller = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;

            var menu = new MenuItem(_x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("", "k'2 i¾f]"), 0, false));
            if (controller.___xxxx_xx_xxx__x__xx_x_.__x_xxxx_xx_x_x_xx___x__ == null)
                return menu;

            menu.SubMenu = new _____x_______xxx_xx___x_();
            // An object with no type maps to Guid.Empty, which the code below treats as the "none"
            // state.
            Guid typeId = controller.___xxxx_xx_xxx__x__xx_x_.__x_xxxx_xx_x_x_xx___x__.TypeId.HasValue
                ? controller.___xxxx_xx_xxx__x__xx_x_.__x_xxxx_xx_x_x_xx___x__.TypeId.Value
                : Guid.Empty;

            MenuItem noneItem;
            string noneText = _x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("", " /Q\u0082¸²§)£"), 0, false);
            // One permission check, keyed on the type field and the object's id, decides whether
            // the none, paste and type items are sensitive.
            bool canEdit = controller.__xx__xx___x_xx____x_xxx(_xx_xx__x_x_xx___xx_xxxx.TypeId, controller.___xxxx_xx_xxx__x__xx_x_.__x_xxxx_xx_x_x_xx___x__.Id);
            // When the object has no type, the none entry is shown checked and its click handler
            // does nothing, so clicking it changes nothing. Otherwise it is a plain item whose
            // click sets the type to Guid.Empty.
            if (typeId == Guid.Empty)
            {
                noneItem = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(noneText, true);
                if (canEdit)
                {
                    noneItem.Clicked += (sender, e) =>
                    {
                    };
                }
                else
                {
                    noneItem.Sensitive = false;
                }
            }
            else
            {
                noneItem = new MenuItem(noneText);
                if (canEdit)
                {
                    noneItem.Clicked += (sender, e) =>
                    {
                        controller._____x__x_xxxx_xxxxx(controller.___xxxx_xx_xxx__x__xx_x_.__x_xxxx_xx_x_x_xx___x__.Id, Guid.Empty);
                    };
                }
                else
                {
                    noneItem.Sensitive = false;
                }
            }

            ____x___xxxxx___xxx_x_x_(noneItem);
            menu.SubMenu.Items.Add(noneItem);

            var pasteItem = new MenuItem(_x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("", "æÈkùÆ({qÁ"), 0, false));
            if (canEdit)
            {
                pasteItem.Clicked += (sender, e) =>
                {
                    // When the static flag is false, the handler shows a two-text message and
                    // returns without opening the dialog.
                    if (!__x____x__x_xx_xxxx_xxx._x__x_x__xxx_x_xx______)
                    {
                        __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(
                            _x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("", "ýÏ&¼Â¿J"), 0, false),
                            _x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("]PLUrZ,8:5\u000FF;\u000F\ráøÓ÷ÄóÏÒÏ\u008A¤\u0081ª°", ""), 0, false));
                        return;
                    }
                    // The dialog gets the shared window, the controller and the current object,
                    // and is opened straight away.
                    var dialog = new _xx_xx_x_x___x_x_x__xx__(_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx,
                        controller,
                        controller.___xxxx_xx_xxx__x__xx_x_.__x_xxxx_xx_x_x_xx___x__);
                    dialog._x_x_x_x_x_x___xxxx__x_x();
                };
            }
            else
            {
                pasteItem.Sensitive = false;
            }

            ____x___xxxxx___xxx_x_x_(pasteItem);
            menu.SubMenu.Items.Add(pasteItem);

            menu.SubMenu.Items.Add(_xx__x____xxxxxxx__xx_x());

            // The type tree is cast to the generic tree type to reach its root. Only the root's
            // children are passed on, so the root itself gets no entry. An empty prefix makes the
            // top-level names appear unchanged.
            _xxxx___xxxxxxxx_xxxx_._______x_xxx_xx__xx__x types = controller._xx____x_x__xxxx_();
            ___x______x___xx_x_xx___(menu,
                ((_x_xxx_x_xxx__xxx_____xx<_x_xxx___xxxxx_xxxx___x_>)(
                    (_xxxx___xxxxxxxx_xxxx_.
                        _xx______xx__x_xx_xx_xx_<_x_xxx___xxxxx_xxxx___x_>)types).__xxxx_xxx__xx_x__x_)
                ._xxx_xxxx____xxx__x_xx_, "", typeId);

            return menu;
        }

        /// <summary>
        /// Text counterpart of __x_xx____x_x___x_xx___. Each level adds one more copy of the same
        /// suffix to the prefix, so a type two levels down is shown as the suffix twice followed by
        /// its name.
        /// </summary>
        private static void ___x______x___xx_x_xx___(MenuItem parentItem,
            List<_x_xxx_x_xxx__xxx_____xx<_x_xxx___xxxxx_xxxx___x_>> nodes,
            string prefix, Guid currentTypeId)
        {
            _xxxx_x__x_xx___x_xx____ controller = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;
            // This is recomputed on every recursive call, not passed down as the icon version does
            // it, but it gives the same answer for the same object.
            bool canEdit = controller.__xx__xx___x_xx____x_xxx(_xx_xx__x_x_xx___xx_xxxx.TypeId, controller.___xxxx_xx_xxx__x__xx_x_.__x_xxxx_xx_x_x_xx___x__.Id);
            foreach (_x_xxx_x_xxx__xxx_____xx<_x_xxx___xxxxx_xxxx___x_> node in nodes)
            {
                _x_xxx___xxxxx_xxxx___x_ type = node.___x__xxxx_xx_x_x__xxx__;

                // The current type shows as a checked item, and clicking it sets the type to
                // Guid.Empty, which turns it off. Any other type's item sets that type's id.
                if (currentTypeId == type.Id)
                {
                    CheckBoxMenuItem checkedItem = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(prefix + type.Name, true);

                    if (canEdit)
                    {
                        checkedItem.Clicked += (sender, e) =>
                        {
                            controller._____x__x_xxxx_xxxxx(controller.___xxxx_xx_xxx__x__xx_x_.__x_xxxx_xx_x_x_xx___x__.Id, Guid.Empty);
                        };
                    }
                    else
                    {
                        checkedItem.Sensitive = false;
                    }

                    ____x___xxxxx___xxx_x_x_(checkedItem);
                    parentItem.SubMenu.Items.Add(checkedItem);
                }
                else
                {
                    MenuItem item = new MenuItem(prefix + type.Name);
                    if (canEdit)
                    {
                        item.Clicked += (sender, e) =>
                        {
                            controller._____x__x_xxxx_xxxxx(controller.___xxxx_xx_xxx__x__xx_x_.__x_xxxx_xx_x_x_xx___x__.Id,
                                type.Id);
                        };
                    }
                    else
                    {
                        item.Sensitive = false;
                    }

                    ____x___xxxxx___xxx_x_x_(item);

                    parentItem.SubMenu.Items.Add(item);
                }

                ___x______x___xx_x_xx___(parentItem,
                    node._xxx_xxxx____xxx__x_xx_, prefix + _xx_xx____x__x_x_xx_x_xx("ëò", ";FpÙÈÆÝ@U$Bü\u0094\u000B"),
                    currentTypeId);
            }
        }

        /// <summary>
        /// Builds the type submenu for the whole selection. It indexes element 0 of the selected
        /// ids, so the selection must hold at least one id when the primary object is not among
        /// them.
        /// </summary>
        private static MenuItem ___xxx_xx_x_xx______xx__(_x___xx__x___x_x_xxxxx__ context)
        {
            var menu = new MenuItem(_x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("v''%y\r\0\0\u0016\u0019õáàøÉÝÛ×", "¦L©\u009EõkÚ"), 0, false));
            menu.SubMenu = new _____x_______xxx_xx___x_();

            _xxxx_x__x_xx___x_xx____ controller = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;

            Guid commonTypeId = Guid.Empty;
            Guid firstId;
            MenuItem clearItem, chooseItem;
            _xxxx___xxxxxxxx_xxxx_.__x___x___xxxx_x__xxxx_x types;
            // The starting type comes from the primary object only when that object is also
            // selected. Otherwise it comes from the first selected id, looked up as an Object
            // entry. If that lookup fails, the value stays Guid.Empty.
            if (controller.___xxxx_xx_xxx__x__xx_x_._x_xx_xx_____x___x____x != null &&
                controller.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_.Contains(
                    controller.___xxxx_xx_xxx__x__xx_x_
                        ._x_xx_xx_____x___x____x.Id))
            {
                commonTypeId =
                    controller.___xxxx_xx_xxx__x__xx_x_._x_xx_xx_____x___x____x.TypeId
                        .GetValueOrDefault();
                firstId = controller.___xxxx_xx_xxx__x__xx_x_._x_xx_xx_____x___x____x.Id;

            }
            else
            {
                if (controller.___xxxx_xx_xxx__x__xx_x_.___x_xxxxx__xxxxx_xx_xxx(controller
                    .___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_[0], out _x__xxxxx_x_x___xx__x__x._x__x___x_x___x_x_xx_ entry,
                    _x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_.Object))
                {
                    commonTypeId = entry._xxxx__xxxxx___xx_x_x___.TypeId.GetValueOrDefault();
                }

                firstId = controller.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_[0];
            }

            // Narrows the starting type to one type shared by every selected entry. Example: if A
            // and B have type T and C has type U, the loop passes A and B, then meets C and resets
            // to Guid.Empty. An id that cannot be looked up also resets it.
            if (commonTypeId != Guid.Empty)
            {
                foreach (Guid otherId in controller
                    .___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_)
                {
                    // Skips the id the starting type came from, so that entry is not compared with
                    // itself.
                    if (otherId != firstId)
                    {
                        _x__xxxxx_x_x___xx__x__x._x__x___x_x___x_x_xx_ other;
                        if (controller.___xxxx_xx_xxx__x__xx_x_.___x_xxxxx__xxxxx_xx_xxx(
                            otherId, out other,
                            _x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_.Object))
                        {
                            if (other._xxxx__xxxxx___xx_x_x___.TypeId == commonTypeId)
                            {
                                continue;
                            }
                        }

                        commonTypeId = Guid.Empty;
                        break;
                    }
                }
            }

            clearItem = new MenuItem(_xx_xx____x__x_x_xx_x_xx("ÓãàâÒÌÔ", "0D¤m\u0088w"));
            // Sensitivity comes from the check with true. The click handler checks again with
            // false, and only then passes a copy of the selected ids.
            if (!controller._____x__x__x_xxx_xx__x__(true))
            {
                clearItem.Sensitive = false;
            }

            clearItem.Clicked += (sender, e) =>
            {
                if (controller._____x__x__x_xxx_xx__x__(false))
                {
                    controller._xxx_x__x___xx___x_xxxxx(
                        controller.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_.ToList());
                }
            };
            ____x___xxxxx___xxx_x_x_(clearItem);

            menu.SubMenu.Items.Add(clearItem);

            chooseItem = new MenuItem(_x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("4åéû»ÒÆÝåÁÏ£", "/$ºk:ñß\u009C¬1\u008B"), 0, false));
            if (!controller._____x__x__x_xxx_xx__x__(true))
            {
                chooseItem.Sensitive = false;
            }

            chooseItem.Clicked += (sender, e) =>
            {
                if (controller._____x__x__x_xxx_xx__x__(false))
                {
                    // The dialog receives a copy of the selected ids, so later changes to the
                    // selection do not affect the list it was given.
                    _____x__x__xxxx__x_xxxx dialog = new _____x__x__xxxx__x_xxxx(
                        _x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx,
                        controller.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_.ToList(),
                        _x__x__xxxx__x_x_.___xx__xx_xx_____xx_, __x___x_xx__xxx_xx___x_x.None);
                    dialog._x_x_x_x_x_x___xxxx__x_x();
                }
            };

            ____x___xxxxx___xxx_x_x_(chooseItem);
            menu.SubMenu.Items.Add(chooseItem);

            menu.SubMenu.Items.Add(_xx__x____xxxxxxx__xx_x());
            types = controller._x_xx_xx__x___x______();

            // forSelection is true, so clicks act on every selected id. When no shared type was
            // found, commonTypeId is Guid.Empty and the tree shows the first item's no-type-id
            // action only for a node whose id is Guid.Empty.
            __x_xx____x_x___x_xx___(menu,
                ((_x_xxx_x_xxx__xxx_____xx<__x_____x_x__xx_x___>)((_xxxx___xxxxxxxx_xxxx_._xx______xx__x_xx_xx_xx_<__x_____x_x__xx_x___>)types)
                    .__xxxx_xxx__xx_x__x_)._xxx_xxxx____xxx__x_xx_, 0, commonTypeId, true);

            return menu;
        }

        /// <summary>
        /// Public helper used across this class. It does nothing unless the static flag is set;
        /// when the flag is set, it passes the item and a fixed string to another static object.
        /// </summary>
        public static void ____x___xxxxx___xxx_x_x_(MenuItem item)
        {
            if (__x____x__x_xx_xxxx_xxx._x_xxxxxx___xx_x__x____)
            {
                __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx_xxxx__x_xxx_xxx__xxx(item, _xx_xx____x__x_x_xx_x_xx("", "ShE!;èX"));
            }
        }
    }
}
