/*
 * Builds context-menu items for styles and for types. The style submenu either sets a style
 * override on the active view or changes the saved settings for a source, then pushes those
 * settings to every open view. The type submenu works on the brain window's current item and
 * offers an entry for its type, an entry for creating a new type and a tree of existing types. A
 * recursive helper fills that tree, and it serves two cases: the current item alone, or the
 * window's selection, chosen by `forSelection`. Click handlers capture locals such as settings,
 * view, style and type, so each item acts on the objects that were present when the menu was
 * built.
 */
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x_x_x_xx_x_x_x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x_xx_xx____x__xx;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xxxx__xxx__xxxxx;
using static WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x;
using WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.__x_x_x__xx____x_;
using WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText;
using WelreLio.__x_xx_xx____x__xx;
using WelreLio.__x_xxx__xx_xx__xx____;
using WelreLio.__xxx_xx_xxxx___;
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public partial class _xx_xxxx_xxxxx_xx__xxx_
    {
        /// <summary>
        /// Builds the style submenu. When `forView` is true it edits the active view's own override
        /// and adds a default checkbox. When false it edits the stored settings for `source`, keyed
        /// by its two fields.
        /// </summary>
        private static MenuItem ___x_x__xx____x__x_xxxxx(__xx_xx_x_x___x___xxxx context, WelreLio._x__xx_____x____xx_xx_x_.__xxxxxxx_x_x_x__x__xx_ source, bool forView)
        {
            MenuItem menuItem = new MenuItem(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(forView ? _xx_xx__x_xx__x_xx___x_("\u0099¾\u008C\u009CÞ´\u008Buy{vvHRtQ)#!)", "") : _xx_xx__x_xx__x_xx___x_("0áåç·ãÒÝÁÓ®\u0088£¹¶\u0088®\u009B\u0097lxb", "Ä^¼\u009DSÑ©n\u0093¸"), 0, false));
            menuItem.SubMenu = new ___xxxxx___xx______x_xx();
            // Settings are looked up by both of the source's key fields. When none are stored, a
            // new object is built from the first key only. It is saved under both keys only if a
            // style item is later clicked.
            WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_._xxxx_x____xx_xx___xx___ settings = __x_xx___x__xxx____xx_._xxxxxx_xx_xx_x_x_xx__x_._____x_xxxxx___x___x_xxx(source._x___xxx_xx_xxx_x____xx, source.___x__x__x_x_x______x_);
            if (settings == null)
            {
                settings = new WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_._xxxx_x____xx_xx___xx___(source._x___xxx_xx_xxx_x____xx);
            }
            __x___xxxx__x__xx_xxx_x_ view = null;
            bool useDefault = false;
            if (forView)
            {
                view = __xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_._x_x____xxx__xxxxx_x_.___x___x__xx__x__x__xxxx;
                CheckBoxMenuItem checkBoxMenuItem = new CheckBoxMenuItem(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("FwwU\t{FY\u00018011%\u0002\u0018\u0014ð", "älÐè\u0098Þ>\u0016Èq"), 0, false));
                // The override is nullable, and having no value means the view follows the
                // default. Clicking the checkbox clears the override back to null.
                useDefault = !view.___x__x__xxxxx__xxx_xx__.HasValue;
                checkBoxMenuItem.Checked = useDefault;
                menuItem.SubMenu.Items.Add(checkBoxMenuItem);
                checkBoxMenuItem.Clicked += delegate (object sender, EventArgs e)
                {
                    view.___x__x__xxxxx__xxx_xx__ = null;
                };
                menuItem.SubMenu.Items.Add(new SeparatorMenuItem());
            }
            // View mode drops the last index from the style range. For example, with a count of 5,
            // view mode lists styles 0–3 and settings mode lists 0–4.
            int count = WelreLio._x__xx_____x____xx_xx_x_._xxxx_xxxxx___xx_x__xx.__x__xx_xx__xxxx_x______;
            if (forView)
            {
                count--;
            }
            for (int i = 0; i < count; i++)
            {
                MenuItem styleItem = new MenuItem();
                WelreLio._x_____xx_x___x_x_xx_._____x____xx_xxxxxxxxx_ style = WelreLio._x__xx_____x____xx_xx_x_._xxxx_xxxxx___xx_x__xx._x_xxxxxx_xx_x_xxx__xxxx(i);
                string imagePath = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("", "\u0014lÂæjÃ\u0016") + WelreLio._x__xx_____x____xx_xx_x_._xxxx_xxxxx___xx_x__xx._xxxxxxxx___xx__x__xx__x(i), 0, false);
                // Settings with no style fall back to a fixed default value. `current` is only
                // read in settings mode.
                WelreLio._x_____xx_x___x_x_xx_._____x____xx_xxxxxxxxx_ current = settings.______xxx_xx__xxx_x ?? WelreLio._x_____xx_x___x_x_xx_._____x____xx_xxxxxxxxx_._x_xxx_____xxxxx__xx;
                bool isChecked;
                // In view mode, a style is checked only when an override exists and equals it.
                // When `useDefault` is true, no style entry is checked and only the checkbox is.
                if (forView && !useDefault && view.___x__x__xxxxx__xxx_xx__ == style)
                {
                    isChecked = true;
                }
                else if (!forView)
                {
                    isChecked = current == style;
                }
                else
                {
                    isChecked = false;
                }
                // The image gets the style's path, a value derived from the style, and the checked
                // flag, so the check mark is drawn into the image rather than set on the item.
                ____x__xx__x_x__x_x_xx_ image = new ____x__xx__x_x__x_x_xx_(imagePath, ______xxx_x__xxxxxxx_x_x.____xxx_xxxx_xx____x__(style), isChecked, 0, 16);
                styleItem.Image = image;
                _x_x__x__x_x_xx__xx(image, styleItem);
                styleItem.Clicked += delegate (object sender, EventArgs e)
                {
                    // Settings mode saves the chosen style under the source's two keys, then
                    // updates every view in every window. Views whose source matches both keys get
                    // this same settings object assigned. Other views whose content is of the
                    // expected type, with a non-null member, get the settings and the second key
                    // passed to an update call.
                    if (!forView)
                    {
                        settings.______xxx_xx__xxx_x = style;
                        __x_xx___x__xxx____xx_._xxxxxx_xx_xx_x_x_xx__x_._x___x_x_xxx_x__x____xxx(source._x___xxx_xx_xxx_x____xx, source.___x__x__x_x_x______x_, settings);
                        foreach (__xx__x_xx_x_xx_xx_x__x_ window in __xx__x_xx_x_xx_xx_x__x_._xxxxxx__x___x_x__x_x_)
                        {
                            foreach (__x___xxxx__x__xx_xxx_x_ otherView in window._x_x____xxx__xxxxx_x_._x__xxxxx__xx_xxxxx_xx._____xxxxxxx__xx__x__)
                            {
                                if (otherView._x_xx_xx__xx_x_x_xxx___x != null && otherView._x_xx_xx__xx_x_x_xxx___x._x___xxx_xx_xxx_x____xx == source._x___xxx_xx_xxx_x____xx && otherView._x_xx_xx__xx_x_x_xxx___x.___x__x__x_x_x______x_ == source.___x__x__x_x_x______x_)
                                {
                                    otherView._x_xxx__xx_x_x__xx__x_x = settings;
                                }
                                else
                                {
                                    _x__x_xxx_x_x_x_____x___ content = otherView.__x_x_xxx_xx____xxxx as _x__x_xxx_x_x_x_____x___;
                                    if (content != null && content._x___x__xxx_xx_x_xx___x != null)
                                    {
                                        content._x___x__xxx_xx_x_xx___x.__x_xx__xx__xx__x_x__x__(settings, source.___x__x__x_x_x______x_);
                                    }
                                }
                            }
                            // One redraw is queued per window, after all of its views have been
                            // updated.
                            window._x_x____xxx__xxxxx_x_._x__xxxxx__xx_xxxxx_xx.QueueDraw();
                        }
                        // The return keeps settings mode from also writing a view override below.
                        return;
                    }
                    // View mode only touches the captured active view: it sets the override, then
                    // queues a redraw of that view alone.
                    view.___x__x__xxxxx__xxx_xx__ = style;
                    view._x__xx__x___xxx_x_x_xxx.QueueDraw();
                };
                menuItem.SubMenu.Items.Add(styleItem);
            }
            return menuItem;
        }

        /// <summary>
        /// Builds the type submenu for the brain window's current item. It returns null when there
        /// is no brain window or no current item. It also returns null when the other object's
        /// category is Thought and the item's Kind is Component, so callers must expect a null menu
        /// item.
        /// </summary>
        private static MenuItem _x_x__x_xx_x_xxx_xx____x(__xx_xx_x_x___x___xxxx context)
        {
            WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx brainWindow = __xx__x_xx_x_xx_xx_x__x_._x_xxxxx___xxx_xx__xx_xx;
            if (brainWindow == null)
            {
                return null;
            }
            MenuItem menuItem = new MenuItem(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("", ""), 0, false));
            if (brainWindow.__xx__x_x___xxx_x__xxxx_._xx___xx_x_xx_xxxx___xx_ == null || (brainWindow.__xx__x_x___xxx_x__xxxx_._xx_x__x___x___x___xx_x._xx__xxx_x_xx__x_xxxx__ == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.Thought &&
                brainWindow.__xx__x_x___xxx_x__xxxx_._xx___xx_x_xx_xxxx___xx_.Kind == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Component))
            {
                return null;
            }
            menuItem.SubMenu = new ___xxxxx___xx______x_xx();
            // A null `TypeId` is turned into `Guid.Empty`, which is then treated as "no type
            // assigned". The same value is passed down so the tree can mark the current type.
            Guid typeId = brainWindow.__xx__x_x___xxx_x__xxxx_._xx___xx_x_xx_xxxx___xx_.TypeId ?? Guid.Empty;
            MenuItem typeItem;
            string label = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("\u0008:;\r\u0007\u0008X)ìäçþÈÓþÇÓ³¯£¬¶\u0083\u009EÚ®m~hhzB", "\u009B\\ö]\u000CgÄ"), 0, false);
            // The permission is computed once and governs both the type entry and the new-type
            // entry. Without it, both are still shown but greyed out.
            bool canEdit = brainWindow._x_xx__x___x___xx_xx_x(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx.Component, brainWindow.__xx__x_x___xxx_x__xxxx_._xx___xx_x_xx_xxxx___xx_.Id);
            if (typeId == Guid.Empty)
            {
                // With no type assigned, the entry is built by the checkbox helper with true.
                typeItem = _x_xx_xxx_xxxx_x___xxx_.____xxxxxxx___x_x_x___x(label, true);
                if (canEdit)
                {
                    typeItem.Clicked += delegate (object sender, EventArgs e)
                    {
                    };
                }
                else
                {
                    typeItem.Sensitive = false;
                }
            }
            else
            {
                // With a type assigned, the entry is a plain item. Clicking it passes the Id of
                // the other object to a window method.
                typeItem = new MenuItem(label);
                if (canEdit)
                {
                    typeItem.Clicked += delegate (object sender, EventArgs e)
                    {
                        brainWindow._xxxxxx_x__x_xxxx__xx_xx(brainWindow.__xx__x_x___xxx_x__xxxx_._xx_x__x___x___x___xx_x.Id);
                    };
                }
                else
                {
                    typeItem.Sensitive = false;
                }
            }
            _x_x_x__x__x__x_x__x__x_(typeItem);
            menuItem.SubMenu.Items.Add(typeItem);
            MenuItem newTypeItem = new MenuItem(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("á¡®‹¡—\u008c›¦£)@X3×©ó", "\u0013@X3\u009E'ó"), 0, false));
            if (canEdit)
            {
                newTypeItem.Clicked += delegate (object sender, EventArgs e)
                {
                    // When the static flag is set, a dialog is opened with the main window, the
                    // item's Id, Child and Type. Otherwise a message with two texts is shown
                    // instead and no dialog appears.
                    if (__x_xx___x__xxx____xx_._x_x_xxxxx___x__xx___x)
                    {
                        ___xx__xx_x_x_____x_x___ dialog = new ___xx__xx_x_x_____x_x___(__xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_, brainWindow.__xx__x_x___xxx_x__xxxx_._xx___xx_x_xx_xxxx___xx_.Id, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_.Child, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Type);
                        dialog.__x____xx_xx___x_x___x__();
                        return;
                    }
                    __x_xx___x__xxx____xx_._xx_xxx_______x____x__._xxxxxxxx__x_x_x_x___x_x(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("", ""), 0, false), WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("GzjsX@BFP/)`\u0001%\u0013\u000F\u00029\u0011âÙõüÑàÞçÌª", "e.#JÞ*²èà"), 0, false));
                };
            }
            else
            {
                newTypeItem.Sensitive = false;
            }
            _x_x_x__x__x__x_x__x__x_(newTypeItem);
            menuItem.SubMenu.Items.Add(newTypeItem);
            // The tree section is only added when the type tree has entries. A separator is added
            // first, then the root's children at depth 0 with `forSelection` false.
            WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx.__x_____xxx_xxx___x___ typeTree = brainWindow._____x____x_x_____x_x__x();
            if (typeTree._x_____xxxx______xx_x_x_ > 0)
            {
                menuItem.SubMenu.Items.Add(_xx_______xx__xx____xxxx());
                _x_x_______xxxx_xx_xx_xx(menuItem, typeTree._xxxx___x__xx_xx_xxxxx_._xx__xx__xx_x__xx_x____, 0, typeId, false);
            }
            return menuItem;
        }

        /// <summary>
        /// Adds one item per type node straight into `parentItem`'s submenu. The result is a flat
        /// list, not nested submenus, and the hierarchy is shown only by indenting the image:
        /// `depth` × 16, so depth 2 gives 32.
        /// </summary>
        private static void _x_x_______xxxx_xx_xx_xx(MenuItem parentItem, List<WelreLio._x_x_xxx__x____x_xx_xx._x__x_xxxxx__xxx__x_xx__<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x>> nodes, int depth, Guid currentTypeId, bool forSelection)
        {
            WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx brainWindow = __xx__x_xx_x_xx_xx_x__x_._x_xxxxx___xxx_xx__xx_xx;
            // Recomputed on each recursive call. Selection mode asks the window whether the
            // selection can be edited (true). Item mode checks edit rights for the other object's
            // category and Id.
            bool canEdit = forSelection ? brainWindow.__xx__xx____xxxx__x_x_x(true) : brainWindow._x_xx__x___x___xx_xx_x(brainWindow.__xx__x_x___xxx_x__xxxx_._xx_x__x___x___x___xx_x._xx__xxx_x_xx__x_xxxx__, brainWindow.__xx__x_x___xxx_x__xxxx_._xx_x__x___x___x___xx_x.Id);
            foreach (WelreLio._x_x_xxx__x____x_xx_xx._x__x_xxxxx__xxx__x_xx__<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x> node in nodes)
            {
                WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x type = node._xxx__x_x____x__xxxxxxx;
                // The image receives whether this node is the current type, the indent, the size
                // 16 and the window.
                Image image = new __x_x______x__x_xx__xxx(type, currentTypeId == type.Id, depth * 16, 16, brainWindow);
                // On Mac, the current type is shown as a checkbox item. Everywhere else, every
                // node is a plain item and the current type is marked only through its image.
                if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac && currentTypeId == type.Id)
                {
                    CheckBoxMenuItem checkBoxMenuItem = _x_xx_xxx_xxxx_x___xxx_.____xxxxxxx___x_x_x___x("", true);
                    checkBoxMenuItem.Image = image;
                    if (canEdit)
                    {
                        // Clicking the current type does not reassign it. In selection mode, if
                        // the second check (false) passes, the selected ids are handed to the
                        // window as a list. In item mode, the item's Id is passed to the same
                        // method used by the type entry above.
                        checkBoxMenuItem.Clicked += delegate (object sender, EventArgs e)
                        {
                            if (forSelection)
                            {
                                if (brainWindow.__xx__xx____xxxx__x_x_x(false))
                                {
                                    brainWindow.__xx__xx_x_xxx___x___x_x(brainWindow.__xx__x_x___xxx_x__xxxx_._xxxx_xxxxx_x_x__x__x___.ToList<Guid>());
                                    return;
                                }
                            }
                            else
                            {
                                brainWindow._xxxxxx_x__x_xxxx__xx_xx(brainWindow.__xx__x_x___xxx_x__xxxx_._xx___xx_x_xx_xxxx___xx_.Id);
                            }
                        };
                    }
                    else
                    {
                        checkBoxMenuItem.Sensitive = false;
                    }
                    parentItem.SubMenu.Items.Add(checkBoxMenuItem);
                }
                else
                {
                    MenuItem menuItem = new MenuItem();
                    menuItem.Image = image;
                    if (canEdit)
                    {
                        menuItem.Clicked += delegate (object sender, EventArgs e)
                        {
                            // Same current-type behaviour as the Mac checkbox, so both platforms
                            // act alike when the existing type is clicked.
                            if (currentTypeId == type.Id)
                            {
                                if (forSelection)
                                {
                                    if (brainWindow.__xx__xx____xxxx__x_x_x(false))
                                    {
                                        brainWindow.__xx__xx_x_xxx___x___x_x(brainWindow.__xx__x_x___xxx_x__xxxx_._xxxx_xxxxx_x_x__x__x___.ToList<Guid>());
                                        return;
                                    }
                                }
                                else
                                {
                                    brainWindow._xxxxxx_x__x_xxxx__xx_xx(brainWindow.__xx__x_x___xxx_x__xxxx_._xx___xx_x_xx_xxxx___xx_.Id);
                                }
                                return;
                            }
                            // For any other type, selection mode assigns `type.Id` to every
                            // selected id once the check (false) passes. Item mode assigns it to
                            // the current item's Id.
                            if (forSelection)
                            {
                                if (brainWindow.__xx__xx____xxxx__x_x_x(false))
                                {
                                    brainWindow._xx___xxx__x_x_xx_xxxx_(brainWindow.__xx__x_x___xxx_x__xxxx_._xxxx_xxxxx_x_x__x__x___.ToList<Guid>(), type.Id);
                                    return;
                                }
                            }
                            else
                            {
                                brainWindow._x______x___xxx_x_x_xx_(brainWindow.__xx__x_x___xxx_x__xxxx_._xx___xx_x_xx_xxxx___xx_.Id, type.Id);
                            }
                        };
                    }
                    else
                    {
                        menuItem.Sensitive = false;
                    }
                    // Only plain items go through this image helper. The Mac checkbox item is not
                    // passed to it.
                    _x_x__x__x_x_xx__xx(image, menuItem);
                    parentItem.SubMenu.Items.Add(menuItem);
                }
                // Children are added right after their parent, so the list comes out in pre-order:
                // each type is followed by all of its descendants, one indent deeper.
                _x_x_______xxxx_xx_xx_xx(parentItem, node._xx__xx__xx_x__xx_x____, depth + 1, currentTypeId, forSelection);
            }
        }
    }
}
