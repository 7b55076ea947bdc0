/*
 * Builds the submenus for the selected objects and also provides command filtering and up/down
 * arrow handling. All of it reads and acts through the shared `application` object held in
 * `_x_x_x__xxxx_x_xxxx_x__x._xxx_xxxx__x___x_____`. The type submenus start with fixed items, then
 * a separator, then items generated from a type tree. Every generated item gets the same treatment
 * from `__x_x_x_x___xxxx_xx__x_x` before it is added. Click handlers capture `application` and
 * read its selection at click time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xwt;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_ {
    public partial class _x__x__xxx__x____x___x {
        /// <summary>
        /// Builds the type submenu for the object in
        /// `__x_xxx_x__x_x__x_x_._xx_xx_x_x__xx_xx____x__`. The submenu lists a "no type" entry, an
        /// edit entry, a separator, and then one entry per type from the tree, with the current
        /// type marked checked.
        /// </summary>
        private static MenuItem __xx__xx___xxx_x_xx_x_xx(__xx__x__xxxx__x____xx parameter)
        {
            WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x application = _x_x_x__xxxx_x_xxxx_x__x._xxx_xxxx__x___x_____;
            var menu = new MenuItem(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__x_x_xxx_xxxx_x_x__x_xx("Khzn\u000C}IG[", "×$\u0091xÝ»aÍÚ\u0088ÆöÛÌü"), 0, false));
            // With no such object there is nothing to show, so the item is returned without a
            // submenu.
            if (application.__x_xxx_x__x_x__x_x_._xx_xx_x_x__xx_xx____x__ == null)
                return menu;
            menu.SubMenu = new ______x__xxx_xx_x__x_x_();
            // A missing TypeId becomes Guid.Empty, so "no type" and "empty type" are handled as
            // one case below.
            Guid typeId = application.__x_xxx_x__x_x__x_x_._xx_xx_x_x__xx_xx____x__.TypeId.HasValue ? application.__x_xxx_x__x_x__x_x_._xx_xx_x_x__xx_xx____x__.TypeId.Value : Guid.Empty;
            MenuItem typeItem;
            string typeText = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__x_x_xxx_xxxx_x_x__x_xx("", "öÜÕv²\u008Cá0{ðp\u0002¥"), 0, false);
            // The Edit permission is computed once for this object and decides, for each item
            // below, whether it gets a handler or is disabled.
            bool canEdit = application.__xx__xx__x________x(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x__x_____x_x_xx___xxx_x.Edit, application.__x_xxx_x__x_x__x_x_._xx_xx_x_x__xx_xx____x__.Id);
            // When the object has no type, the "no type" entry is shown as an already-checked item
            // and clicking it does nothing.
            if (typeId == Guid.Empty)
            {
                typeItem = _x_xxxx_xxx__x__xx_x_x_x.___x___xx_x___x_xx____(typeText, true);
                if (canEdit)
                    typeItem.Clicked += delegate
                    {
                    };
                else
                    typeItem.Sensitive = false;
            }
            else
            {
                typeItem = new MenuItem(typeText);
                if (canEdit)
                    typeItem.Clicked += delegate
                    {
                        // Otherwise clicking the entry assigns Guid.Empty as the object's type.
                        application.____xxxx__x__xx__xx__x_x(application.__x_xxx_x__x_x__x_x_._xx_xx_x_x__xx_xx____x__.Id, Guid.Empty);
                    };
                else
                    typeItem.Sensitive = false;
            }
            __x_x_x_x___xxxx_xx__x_x(typeItem);
            menu.SubMenu.Items.Add(typeItem);
            MenuItem editItem = new MenuItem(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__x_x_xxx_xxxx_x_x__x_xx("ÝòðÐ\u0082ýß¶\u009C¶¦¸", "ÉÅï\u0011"), 0, false));
            if (canEdit)
                editItem.Clicked += delegate
                {
                    // While this static flag is false, a message is shown and the edit dialog is
                    // not opened.
                    if (!_xx_xxx__x_xx__x__x__x__.__x_xx_xxxxxxxxxxxxx___)
                    {
                        _xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x.__xxx__xxx_x_____xxxxx__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__x_x_xxx_xxxx_x_x__x_xx("", ""), 0, false), WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__x_x_xxx_xxxx_x_x__x_xx("Âù÷üåÃÇÁÕ¬¤ÿ\u008C¦\u0096\u0088\u0087ºmnEyxUdZk0&", ""), 0, false));
                        return;
                    }
                    __x__x_x__x___x_xxxxx_xx dialog = new __x__x_x__x___x_xxxxx_xx(_x_x_x__xxxx_x_xxxx_x__x.____x_x______x_xx__x_x_x, application, application.__x_xxx_x__x_x__x_x_._xx_xx_x_x__xx_xx____x__);
                    dialog._xxxxxx_xxxxx_____x_x__x();
                };
            else
                editItem.Sensitive = false;
            __x_x_x_x___xxxx_xx__x_x(editItem);
            menu.SubMenu.Items.Add(editItem);
            menu.SubMenu.Items.Add(__xxx_xx__xxxxx_x__x_x__());
            // The type entries are appended flat into the same submenu after the separator,
            // starting with an empty prefix.
            WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___.__x__x___xx_x______xx_x typeTree = application.____________xx__xx__xxx();
            _xxx_xx_x__xx__xx_x_x_x(menu,
                typeTree._x__x_xx___xx___xx____x_.__xxxxx_xxxxxx_x_xx__xx_,
                "", typeId);
            return menu;
        }

        /// <summary>
        /// Walks the type tree depth first and adds one item per node to `menu.SubMenu`, a parent
        /// before its children. Nesting is shown only through the growing label prefix, not through
        /// nested submenus. `menu.SubMenu` must already exist, and the object in
        /// `_xx_xx_x_x__xx_xx____x__` must be non-null because its Id is read here.
        /// </summary>
        private static void _xxx_xx_x__xx__xx_x_x_x(MenuItem menu, List<WelreLio._xx_xx__xx__xxxxx_x_xx__._x_x____xx_x_xx_x__xxx__<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>> nodes, string prefix,
            Guid selectedTypeId)
        {
            WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x application = _x_x_x__xxxx_x_xxxx_x__x._xxx_xxxx__x___x_____;

            bool canEdit = application.__xx__xx__x________x(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x__x_____x_x_xx___xxx_x.Edit, application.__x_xxx_x__x_x__x_x_._xx_xx_x_x__xx_xx____x__.Id);
            // Each iteration has its own `type` variable, so each click handler captures its own
            // node's type and not the last one in the loop.
            foreach (WelreLio._xx_xx__xx__xxxxx_x_xx__._x_x____xx_x_xx_x__xxx__<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x> node in nodes)
            {
                WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x type = node._xxx___x_x_xxxxx_x_xx__x;
                // The type that is currently set is shown checked, and clicking it clears the type
                // back to Guid.Empty.
                if (selectedTypeId == type.Id)
                {
                    CheckBoxMenuItem checkItem = _x_xxxx_xxx__x__xx_x_x_x.___x___xx_x___x_xx____(prefix + type.Name, true);
                    if (canEdit)
                        checkItem.Clicked += delegate
                        {
                            application.____xxxx__x__xx__xx__x_x(application.__x_xxx_x__x_x__x_x_._xx_xx_x_x__xx_xx____x__.Id, Guid.Empty);
                        };
                    else
                        checkItem.Sensitive = false;

                    __x_x_x_x___xxxx_xx__x_x(checkItem);
                    menu.SubMenu.Items.Add(checkItem);
                }
                else
                {
                    MenuItem typeItem = new MenuItem(prefix + type.Name);
                    if (canEdit)
                        typeItem.Clicked += delegate
                        {
                            // Clicking any other type assigns that type's Id to the object.
                            application.____xxxx__x__xx__xx__x_x(application.__x_xxx_x__x_x__x_x_._xx_xx_x_x__xx_xx____x__.Id, type.Id);
                        };
                    else
                        typeItem.Sensitive = false;

                    __x_x_x_x___xxxx_xx__x_x(typeItem);
                    menu.SubMenu.Items.Add(typeItem);
                }

                // Children get one more prefix piece than their parent. A root label has an empty
                // prefix, its child has one piece and a grandchild has two.
                _xxx_xx_x__xx__xx_x_x_x(menu, node.__xxxxx_xxxxxx_x_xx__xx_, prefix + __x_x_xxx_xxxx_x_x__x_xx("ip", ""), selectedTypeId);
            }
        }

        /// <summary>
        /// Builds the submenu for the whole selection in `_xx___xxxxxxx__xxxxx__x_`. The submenu
        /// has a select action and a search action, then a separator, then a type tree. The type
        /// shown as current is the one that every selected object shares, or Guid.Empty if they
        /// differ.
        /// </summary>
        private static MenuItem __xxx__xx__x_xxxxx_xx___(__xx__x__xxxx__x____xx parameter)
        {
            var menu = new MenuItem(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__x_x_xxx_xxxx_x_x__x_xx("xY-?\u007F\u000B:\n\u0008\u0017\u000FëæþÃçÕÉ", "Eb\u000F~üW¥è\u0098)HSð"), 0, false));
            menu.SubMenu = new ______x__xxx_xx_x__x_x_();

            WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x application = _x_x_x__xxxx_x_xxxx_x__x._xxx_xxxx__x___x_____;

            Guid typeId = Guid.Empty;
            Guid firstId;
            // The object in `_xx_xxx_x__x_x__x_x_x__` is used as the reference only if it is part
            // of the selection. Otherwise the first selected Id is used.
            if (application.__x_xxx_x__x_x__x_x_._xx_xxx_x__x_x__x_x_x__ != null && application.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_.Contains(application.__x_xxx_x__x_x__x_x_._xx_xxx_x__x_x__x_x_x__.Id))
            {
                Guid? nullableTypeId = application.__x_xxx_x__x_x__x_x_._xx_xxx_x__x_x__x_x_x__.TypeId;
                Guid activeTypeId;
                if (!nullableTypeId.HasValue)
                    activeTypeId = Guid.Empty;
                else
                {
                    Guid? currentTypeId = application.__x_xxx_x__x_x__x_x_._xx_xxx_x__x_x__x_x_x__.TypeId;
                    activeTypeId = currentTypeId.Value;
                }

                typeId = activeTypeId;
                firstId = application.__x_xxx_x__x_x__x_x_._xx_xxx_x__x_x__x_x_x__.Id;
            }
            else
            {
                WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_._____xxxxx__xxx_x_x_xx_ firstEntry;
                // The first selected Id is looked up in Local scope. If the lookup fails, typeId
                // stays Guid.Empty and the check below is skipped.
                if (application.__x_xxx_x__x_x__x_x_._xx__x__x_xxx___xx_x__x(application.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_[0], out firstEntry,
                    WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__xx__x_____xxxx_xx__x__.Local))
                {
                    Guid? nullableTypeId = firstEntry.____x___x_xx_xx_xx_x__.TypeId;
                    Guid firstTypeId;
                    if (!nullableTypeId.HasValue)
                        firstTypeId = Guid.Empty;
                    else
                    {
                        Guid? currentTypeId = firstEntry.____x___x_xx_xx_xx_x__.TypeId;
                        firstTypeId = currentTypeId.Value;
                    }
                    typeId = firstTypeId;
                }

                firstId = application.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_[0];
            }

            // Every other selected object must be found and must carry the same type, or typeId
            // falls back to Empty. For example, A and B both typed T keep T. A typed T with B
            // untyped, or B not found, gives Empty, and the loop stops at the first mismatch.
            if (typeId != Guid.Empty)
                foreach (Guid selectedId in application.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_)
                    if (selectedId != firstId)
                    {
                        WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_._____xxxxx__xxx_x_x_xx_ entry;
                        if (application.__x_xxx_x__x_x__x_x_._xx__x__x_xxx___xx_x__x(selectedId, out entry, WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__xx__x_____xxxx_xx__x__.Local))
                        {
                            Guid? nullableTypeId = entry.____x___x_xx_xx_xx_x__.TypeId;
                            Guid expectedTypeId = typeId;
                            if (nullableTypeId.HasValue && nullableTypeId.GetValueOrDefault() == expectedTypeId)
                                continue;
                        }

                        typeId = Guid.Empty;
                        break;
                    }

            MenuItem selectItem = new MenuItem(__x_x_xxx_xxxx_x_x__x_xx("aU60 2:", "0es+k\u008A"));
            // Sensitivity is set from a call with true. The same check is repeated with false when
            // the item is clicked, before acting.
            if (!application.___xx__xx__x_____x___xx_(true))
                selectItem.Sensitive = false;
            selectItem.Clicked += delegate
            {
                if (application.___xx__xx__x_____x___xx_(false))
                    application._x__xxx____x_xxxxx_xx(application.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_.ToList());
            };
            __x_x_x_x___xxxx_xx__x_x(selectItem);
            menu.SubMenu.Items.Add(selectItem);
            MenuItem searchItem = new MenuItem(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__x_x_xxx_xxxx_x_x__x_xx("¸\u0099j~<WEPzLL&", "þÑ¯u&u"), 0, false));
            if (!application.___xx__xx__x_____x___xx_(true))
                searchItem.Sensitive = false;
            searchItem.Clicked += delegate
            {
                if (application.___xx__xx__x_____x___xx_(false))
                {
                    // The search dialog gets a copy of the selection and the EqualOrSuperType and
                    // OwnBehaviorLinks options.
                    ___x__x_xx_x__x_xxxx_ dialog = new ___x__x_xx_x__x_xxxx_(_x_x_x__xxxx_x_xxxx_x__x.____x_x______x_xx__x_x_x, application.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_.ToList(), WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x_x_______xxx_xx_____.EqualOrSuperType, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx.OwnBehaviorLinks);
                    dialog._xxxxxx_xxxxx_____x_x__x();
                }
            };
            __x_x_x_x___xxxx_xx__x_x(searchItem);
            menu.SubMenu.Items.Add(searchItem);
            menu.SubMenu.Items.Add(__xxx_xx__xxxxx_x__x_x__());
            WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___.___xx____x_xxxxx___xx_ typeTree = application._x_x_xx____xxx_xxx__xxx();
            // Hands the tree roots, a starting value of 0, the shared type (or Empty) and true to
            // the recursive builder for this tree.
            _x______x___x_xxx_x_x_x(menu, typeTree._x__x_xx___xx___xx____x_.__xxxxx_xxxxxx_x_xx__xx_, 0, typeId, true);
            return menu;
        }

        /// <summary>
        /// Applies one of two fixed strings to the item through
        /// `_x__xxxx___x_____xx_x_._x_x_xxx_x_xxx_xx_`. The string is chosen by the static flag
        /// `____x_x_x_x__xx_xxx_xxxx`. Every item built in this file passes through here.
        /// </summary>
        public static void __x_x_x_x___xxxx_xx__x_x(MenuItem __xx__x_xx___x__xx__xx_)
        {
            _xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_._x_x_xxx_x_xxx_xx_(__xx__x_xx___x__xx__xx_, _xx_xxx__x_xx__x__x__x__.____x_x_x_x__xx_xxx_xxxx ? __x_x_xxx_xxxx_x_x__x_xx("Df|~QLNTuZ(8\u001D/\u0007\u0004", "") : __x_x_xxx_xxxx_x_x__x_xx("8\u0012åáäÚñÁÉþß¯½\u0086¢¸\u0089", ""));
        }

        /// <summary>
        /// Builds a two-item submenu that calls `__x__x___xxxx_____xx_x_x` on a copy of the
        /// selection. The "on" item passes 1 and the "off" item passes 0.
        /// </summary>
        private static MenuItem __xxxx__xxx_x_xx__x_x__(__xx__x__xxxx__x____xx parameter)
        {
            MenuItem menu = new MenuItem(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__x_x_xxx_xxxx_x_x__x_xx("\u000677\u0015I=\u0010\u0010æéåñðÈýÆÒ´¨³®", "Õhø\u0014^m¿"), 0, false)){SubMenu = new ______x__xxx_xx_x__x_x_()};
            WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x application = _x_x_x__xxxx_x_xxxx_x__x._xxx_xxxx__x___x_____;
            MenuItem onItem = new MenuItem(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__x_x_xxx_xxxx_x_x__x_xx("\u0019>\u000C\u001C^:\u001FîéÃèÈÞÎÂØ", "L°këJ§Ï\u0098÷e¦"), 0, false));
            if (!application.___xx__xx__x_____x___xx_(true))
                onItem.Sensitive = false;
            onItem.Clicked += delegate
            {
                if (application.___xx__xx__x_____x___xx_(false))
                    application.__x__x___xxxx_____xx_x_x(application.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_.ToList(), 1);
            };
            __x_x_x_x___xxxx_xx__x_x(onItem);
            menu.SubMenu.Items.Add(onItem);
            MenuItem offItem = new MenuItem(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__x_x_xxx_xxxx_x_x__x_xx("", ""), 0, false));
            if (!application.___xx__xx__x_____x___xx_(true))
                offItem.Sensitive = false;
            offItem.Clicked += delegate
            {
                if (application.___xx__xx__x_____x___xx_(false))
                    application.__x__x___xxxx_____xx_x_x(application.__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_.ToList(), 0);
            };
            __x_x_x_x___xxxx_xx__x_x(offItem);
            menu.SubMenu.Items.Add(offItem);
            return menu;
        }

        /// <summary>
        /// Returns one entry for each command whose flag `__________x_x__x__xx____` is set and
        /// whose text matches the filter. If nothing matches, the list is empty.
        /// </summary>
        public static List<WelreLio._xx_xx_x___xxx_x_xx__._xxxx___x__x_xx_x_xxx_x> ___xx_x___x_x_x_x__x___(string ___xxx__x__xx_xxxxxxxxxx)
        {
            List<WelreLio._xx_xx_x___xxx_x_xx__._xxxx___x__x_xx_x_xxx_x> list = new();
            // The argument is appended to the static prefix `___xxx__xx_xx_____x__x_` without
            // escaping, so its characters are read as regex syntax. Matching ignores case, and a
            // new compiled Regex is built on every call.
            var filterRegex = new Regex(___xxx__xx_xx_____x__x_ + ___xxx__x__xx_xxxxxxxxxx, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx._xxxxxx______x_x_xxxxx__ command in _xxx_xxx__xx_xxxx___x_x_)
                if (command.__________x_x__x__xx____)
                {
                    string text = __x___xx_x__xx_xx_xx__x_._x___xxxxx___x___xxx(command);
                    if (filterRegex.IsMatch(text))
                    {
                        // The entry label joins the command's other text, a fixed separator and
                        // the matched text, in that order.
                        WelreLio._xx_xx_x___xxx_x_xx__._xxxx___x__x_xx_x_xxx_x entry = WelreLio._xx_xx_x___xxx_x_xx__._xxxx___x__x_xx_x_xxx_x._x_x_xxxx__x_xxxx_x__x(__x___xx_x__xx_xx_xx__x_.__x_x_____xx_xxxxx_____(command) + __x_x_xxx_xxxx_x_x__x_xx("Ü:+", "\u001F\u00832(V].") + text);
                        entry._x_xxx_x__xx__x___x___x = command._x_xxx_xx__x___xx_xx__xx;
                        _____x_x_x_xx__x__x_xxxx keyBinding = null;
                        // Only the first binding of type `_____x_x_x_xx__x__x_xxxx` is used. A
                        // command without one gets a null value in `_xx___x__x_x______xx__x_`.
                        foreach (IInputBinding binding in command.__x______x__x__xx__xx__x)
                            if (!(binding is _____x_x_x_xx__x__x_xxxx))
                                continue;
                            else
                            {
                                keyBinding = binding as _____x_x_x_xx__x__x_xxxx;
                                break;
                            }

                        if (keyBinding != null)
                            entry._xx___x__x_x______xx__x_ = __x___xx_x__xx_xx_xx__x_._xxx_x_____x__xx_xxx___x(keyBinding);
                        else
                            entry._xx___x__x_x______xx__x_ = null;
                        list.Add(entry);
                    }
                }

            return list;
        }

        /// <summary>
        /// Handles the Down and Up arrows by moving one of two targets by +1 or -1, and returns
        /// true when the key was consumed. The target passing `_xxx_x_x__xx__x____xx_x()` takes
        /// priority over the static `_x__xx__xx______xx__xxx`. Any other key, or no available
        /// target, returns false.
        /// </summary>
        private static bool _xx_xx_xxxxxx_x_x____(Xwt.KeyboardKey key, Xwt.KeyboardKeyModifiers modifiers)
        {
            // Without this static object and its member, no key is handled.
            if (_x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_ == null || _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_._x__x___xx_____xxxx_x___ == null)
                return false;

            // When the lowest modifier bit is set, the key is left unhandled whatever it is.
            if (((int)modifiers & 1) != 0)
                return false;

            if (_xxxxx__x_x___xx_x_____x._xxx_x_x__xx__x____xx_x())
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    _xxxxx__x_x___xx_x_____x._xx___xx_xxxx_xxxxxx_xx_(1);
                    return true;
                }
                else if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    _xxxxx__x_x___xx_x_____x._xx___xx_xxxx_xxxxxx_xx_(-1);
                    return true;
                }
            }

            if (WelreLio.__x__xx_xxx_x___x_xxxxx_._x_x__xx___xx_x____xxx__._xxx____x_xx_xx_xx_xxx._x__xx__xx______xx__xxx != null)
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    WelreLio.__x__xx_xxx_x___x_xxxxx_._x_x__xx___xx_x____xxx__._xxx____x_xx_xx_xx_xxx._x__xx__xx______xx__xxx._xx___xx_xxxx_xxxxxx_xx_(1);
                    return true;
                }
                else if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    WelreLio.__x__xx_xxx_x___x_xxxxx_._x_x__xx___xx_x____xxx__._xxx____x_xx_xx_xx_xxx._x__xx__xx______xx__xxx._xx___xx_xxxx_xxxxxx_xx_(-1);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Recomputed on every read as the time since `_x__x__xxx__x_x__x__x_x`. DateTime
        /// subtraction ignores Kind, so that field has to hold a UTC value for the result to be
        /// correct.
        /// </summary>
        public static TimeSpan __xx__x_x__x_x____x_xxxx => DateTime.UtcNow - _x__x__xxx__x_x__x__x_x;
    }
}
