/*
 * Builds main-menu submenus from the session model in DesktopMainWindow.CurrentBrain: one for the
 * type of the single selected item, one for assigning a type across the whole selection, and one
 * that passes the selected ids with a flag of 1 or 0. It also filters shortcuts into list entries,
 * handles up and down arrow keys, and reports idle time. Edit and permission checks run when a
 * menu is built, to disable items, and most click handlers run them again or read the selection
 * again when clicked. Each item passes through ___x__x______xxx___x before it is added, and type
 * entries come from a recursive walk of a template tree that flattens every depth into one
 * submenu.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    using _xx_x____x__xxx_x__;
    using _xx_x_____x___x;
    using Xwt;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using WelreLio._____x__x__x__xxx_______;
    using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
    using WelreLio;
    using WelreLio._xx_x_____x___x._xx__xxx__xxx__xxx;

    public partial class MainMenu
    {
        /// <summary>
        /// Returns a bare item with no SubMenu when no single item is selected. Otherwise it adds a
        /// "no type" entry, a dialog entry, the item from _xxxx_____x_x____x__xx_() and then the
        /// flattened type tree.
        /// </summary>
        private static MenuItem __x_x_x_x_xxx_xx_xx___x_(__x___xx___x__x_xxxxx___ context)
        {
            // The session is read once, and every click delegate below closes over this same
            // instance.
            var sessionModel = DesktopMainWindow.CurrentBrain;

            var menu = new MenuItem(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx("'\u0014\u0016\n¨ÙíëÇ", "\u0090eæ\u008D)ª`"), 0, false));
            if (sessionModel.Selection._xxxx___x___x_xx___x___x == null)
            {
                return menu;
            }

            menu.SubMenu = new _x_xxx_xxxxx_x_xxx__();

            // An item with no TypeId maps to Guid.Empty. The recursive builder then matches no
            // template to it, so only the "no type" entry below takes the true-flag form.
            Guid key;
            if (!sessionModel.Selection._xxxx___x___x_xx___x___x.TypeId.HasValue)
            {
                key = Guid.Empty;
            }
            else
            {
                Guid? typeId = sessionModel.Selection._xxxx___x___x_xx___x___x.TypeId;
                key = typeId.Value;
            }

            MenuItem menuItem;
            string label = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx("O{xLHI\u001Bh+%$?7\u0012=\u0006\u0014òìâã÷Àß\u009Dï¯¼¶¦¸\u0080", ""), 0, false);
            // The Edit permission is checked once, for the selected id, and decides the
            // sensitivity of all three fixed entries.
            bool canEdit = sessionModel._xxxx_x_xxxxxx___x___x_(_xxx_x____x__xx__xxxxx_.Edit, sessionModel.Selection._xxxx___x___x_xx___x___x.Id);
            // With no current type, the "no type" entry is made with the same helper and true
            // argument used for the entry that matches the current type. Its handler is empty, so
            // clicking it changes nothing.
            if (key == Guid.Empty)
            {
                menuItem = _x__xxxxx____x_xxx_x___x.______x___xxx_x_x___x___(label, true);
                if (canEdit)
                {
                    menuItem.Clicked += delegate
                    {
                    };
                }
                else
                {
                    menuItem.Sensitive = false;
                }
            }
            else
            {
                // With a current type, this entry clears it by passing Guid.Empty for the selected
                // id at click time.
                menuItem = new MenuItem(label);
                if (canEdit)
                {
                    menuItem.Clicked += delegate
                    {
                        sessionModel._x_x_x_xxxxx____x_(sessionModel.Selection._xxxx___x___x_xx___x___x.Id, Guid.Empty);
                    };
                }
                else
                {
                    menuItem.Sensitive = false;
                }
            }

            MainMenu.___x__x______xxx___x(menuItem);
            menu.SubMenu.Items.Add(menuItem);
            var moveToMenu = new MenuItem(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx("", "±MåÑò\tºbÆqÒ\u0019r"), 0, false));

            if (canEdit)
            {
                moveToMenu.Clicked += delegate
                {
                    // The static flag is read at click time. When it is false, a message is shown
                    // and the dialog is never opened.
                    if (!_x_xx__xx__x_xxx___x_xx_._x_x____xxx_xxxx___x__)
                    {
                        _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx("UhDMjRT0\"=7N2\u001E\u0012\u000EâîôÌðößÛ", "@~fíøxG¸oÒ±5~Þ"), 0, false), _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx("çÚÊÓø\u00A0¢¦°\u008F\u0089À¡\u0085tnaXNCzT[0\u0003?\u0008-\t", "¯«?\u0007\u0097RïG"), 0, false));
                        return;
                    }

                    _xx__xx__xx_x__x__xxx___ dialog = new _xx__xx__xx_x__x__xxx___(DesktopMainWindow.___x___xxxxxx_x_xxx_xx__, sessionModel, sessionModel.Selection._xxxx___x___x_xx___x___x);
                    dialog.__xx__x_xx___xxx__xx();
                };
            }
            else
            {
                moveToMenu.Sensitive = false;
            }

            MainMenu.___x__x______xxx___x(moveToMenu);
            menu.SubMenu.Items.Add(moveToMenu);
            menu.SubMenu.Items.Add(MainMenu._xxxx_____x_x____x__xx_());
            var query = sessionModel.__x_x_x_x_x_xx_x_x___xxx();
            // Starts the tree walk with an empty prefix and the current type, so top-level
            // templates get no prefix.
            MainMenu._xxx__x__xx_______xx_x__(menu, query._xxx______xxx_____x_.__x_xxxx___x_xxx__x__xx, "", key);
            return menu;
        }

        /// <summary>
        /// Adds one item per node to menu.SubMenu, which must already exist, then recurses into the
        /// node's children. All depths land in the same flat submenu, and only the growing prefix
        /// tells levels apart. For example, a root, its child and its grandchild get labels built
        /// from the prefixes "", s and s+s, where s is the string added at each call.
        /// </summary>
        private static void _xxx__x__xx_______xx_x__(MenuItem menu, List<_____x__x__x_xx___x_x_._xx__xxx_xxx_xxxxx___x_x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>> nodes, string prefix, Guid selectedTypeId)
        {
            var sessionModel = DesktopMainWindow.CurrentBrain;
            // Recomputed on every recursive call, so each level re-queries the permission for the
            // currently selected id.
            bool canEdit = sessionModel._xxxx_x_xxxxxx___x___x_(_xxx_x____x__xx__xxxxx_.Edit, sessionModel.Selection._xxxx___x___x_xx___x___x.Id);

            foreach (var node in nodes)
            {
                var entityTemplate = node.__xxx___xxxxx_x_xx_x_x;

                // The entry for the current type also sends Guid.Empty when clicked, so picking
                // the current type again clears it.
                if (selectedTypeId == entityTemplate.Id)
                {
                    var mi = _x__xxxxx____x_xxx_x___x.______x___xxx_x_x___x___(prefix + entityTemplate.Name, true);
                    if (canEdit)
                    {
                        mi.Clicked += delegate
                        {
                            sessionModel._x_x_x_xxxxx____x_(sessionModel.Selection._xxxx___x___x_xx___x___x.Id, Guid.Empty);
                        };
                    }
                    else
                    {
                        mi.Sensitive = false;
                    }

                    MainMenu.___x__x______xxx___x(mi);
                    menu.SubMenu.Items.Add(mi);
                }
                else
                {
                    var menuItem = new MenuItem(prefix + entityTemplate.Name);
                    if (canEdit)
                    {
                        menuItem.Clicked += delegate
                        {
                            // entityTemplate is declared inside the loop, so each delegate
                            // captures its own node's template id rather than the last one.
                            sessionModel._x_x_x_xxxxx____x_(sessionModel.Selection._xxxx___x___x_xx___x___x.Id, entityTemplate.Id);
                        };
                    }
                    else
                    {
                        menuItem.Sensitive = false;
                    }

                    MainMenu.___x__x______xxx___x(menuItem);
                    menu.SubMenu.Items.Add(menuItem);
                }

                // Recursion ends when a node's child list is empty. The prefix is extended only
                // for the children's labels, not for siblings.
                MainMenu._xxx__x__xx_______xx_x__(menu, node.__x_xxxx___x_xxx__x__xx, prefix + __xx_x______xx__xx__x_xx("07", ""), selectedTypeId);
            }
        }

        /// <summary>
        /// Builds the type menu for a multi-selection. It works out a type shared by every selected
        /// id, or Guid.Empty if they differ, and uses it to mark the matching entry in the type
        /// tree.
        /// </summary>
        private static MenuItem ______xxxx_x___x_xx___x_(__x___xx___x__x_xxxxx___ context)
        {
            var menu = new MenuItem(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx("", "òÏU\u0093."), 0, false))
            {
                SubMenu = new _x_xxx_xxxxx_x_xxx__()
            };

            var sessionModel = DesktopMainWindow.CurrentBrain;
            Guid typeId = Guid.Empty;
            Guid firstId;
            // The primary item's type is used only when that item is also in the selected id list.
            // Otherwise the first selected id is looked up, so the list is assumed to hold at
            // least one id.
            if (sessionModel.Selection.___xxx___xxx_xx_xx_xx_ != null && sessionModel.Selection._x____xxxxxx_xxxx_x_xxx.Contains(sessionModel.Selection.___xxx___xxx_xx_xx_xx_.Id))
            {
                var typeId2 = sessionModel.Selection.___xxx___xxx_xx_xx_xx_.TypeId;
                typeId = (!typeId2.HasValue) ? Guid.Empty : typeId2.Value;
                firstId = sessionModel.Selection.___xxx___xxx_xx_xx_xx_.Id;
            }
            else
            {
                // If the binding lookup fails, typeId stays Guid.Empty and the agreement check
                // below is skipped.
                if (sessionModel.Selection._xxxx_xx__xxx____xx_xx_(sessionModel.Selection._x____xxxxxx_xxxx_x_xxx[0], out var thoughtBinding, WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xx__xx_xxxx__xxx_.Thought))
                {
                    var typeId2 = thoughtBinding.___x__x__xx__x_xx_______.TypeId;
                    typeId = (!typeId2.HasValue) ? Guid.Empty : typeId2.Value;
                }

                firstId = sessionModel.Selection._x____xxxxxx_xxxx_x_xxx[0];
            }

            // Any other selected id that cannot be looked up or has a different type resets the
            // result to Guid.Empty. For example, types A, A, A keep A, while A, A, B give
            // Guid.Empty after the third id.
            if (typeId != Guid.Empty)
            {
                foreach (Guid thoughtId in sessionModel.Selection._x____xxxxxx_xxxx_x_xxx)
                {
                    if (thoughtId != firstId
                        && (!sessionModel.Selection._xxxx_xx__xxx____xx_xx_(thoughtId, out var innerBinding, WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xx__xx_xxxx__xxx_.Thought) || innerBinding.___x__x__xx__x_xx_______.TypeId != typeId))
                    {
                        typeId = Guid.Empty;
                        break;
                    }
                }
            }

            // Sensitivity comes from the check with true at build time, and the click runs the
            // same check with false before acting. The menu is not rebuilt in between, so the
            // click-time check is the one that decides.
            var applyItem = new MenuItem(__xx_x______xx__xx__x_xx("", ""));
            if (!sessionModel._xx__x__xxx__xx__xxxxxx_(true))
            {
                applyItem.Sensitive = false;
            }

            applyItem.Clicked += delegate
            {
                if (sessionModel._xx__x__xxx__xx__xxxxxx_(false))
                {
                    // ToList hands over a snapshot of the selected ids, so later selection changes
                    // do not affect the call.
                    sessionModel.___xxx_x_xxx____xxx_x_xx(sessionModel.Selection._x____xxxxxx_xxxx_x_xxx.ToList());
                }
            };

            MainMenu.___x__x______xxx___x(applyItem);
            menu.SubMenu.Items.Add(applyItem);
            var chooseItem = new MenuItem(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx("±aeg7nBYaE3/", ""), 0, false));

            if (!sessionModel._xx__x__xxx__xx__xxxxxx_(true))
            {
                chooseItem.Sensitive = false;
            }

            chooseItem.Clicked += delegate
            {
                if (sessionModel._xx__x__xxx__xx__xxxxxx_(false))
                {
                    _x_____x______x_xx_x_xx dialog;
                    // The dialog gets its own copy of the selection together with the Type and
                    // Assign options.
                    dialog = new _x_____x______x_xx_x_xx(DesktopMainWindow.___x___xxxxxx_x_xxx_xx__, sessionModel.Selection._x____xxxxxx_xxxx_x_xxx.ToList(), ___x_xxxxxx__x_x_x_x__.Type, __xxx_xx_x______x____x__.Assign);
                    dialog.__xx__x_xx___xxx__xx();
                }
            };

            MainMenu.___x__x______xxx___x(chooseItem);
            menu.SubMenu.Items.Add(chooseItem);
            menu.SubMenu.Items.Add(MainMenu._xxxx_____x_x____x__xx_());
            var query = sessionModel.__x_xxxx_x___xxx_____x__();
            // Unlike the single-item menu, this walk starts at depth 0 with the shared type
            // computed above.
            MainMenu._xxxxx__x_x_xxxxx_x_xxx(menu, query._xxx______xxx_____x_.__x_xxxx___x_xxx__x__xx, 0, typeId, true);
            return menu;
        }

        /// <summary>
        /// Changes the item only when the dark theme is active and leaves it untouched otherwise.
        /// Every item built in this class passes through here before it is added.
        /// </summary>
        public static void ___x__x______xxx___x(MenuItem menuItem)
        {
            if (_x_xx__xx__x_xxx___x_xx_.IsDarkTheme)
            {
                _x_xx__xx__x_xxx___x_xx_.Platform.___x___x_x_xx____xx__(menuItem, __xx_x______xx__xx__x_xx("", "©óç=Y=\u0098\u0019\""));
            }
        }

        /// <summary>
        /// Two entries call the same session method on a snapshot of the selected ids, one with 1
        /// and one with 0. Both use the same true/false check pattern as the type menu.
        /// </summary>
        private static MenuItem _xx__x__x____x__xx__x__x(__x___xx___x__x_xxxxx___ context)
        {
            var menu = new MenuItem(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx("", "wá;'÷0q\u0014"), 0, false))
            {
                SubMenu = new _x_xxx_xxxxx_x_xxx__()
            };

            var sessionModel = DesktopMainWindow.CurrentBrain;
            var enableCutItem = new MenuItem(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx("Mb``2nKZ]o4$\":\u0016\u000C", "5\u0006\u0002Âý\u009DÔÚûzgÅõI^"), 0, false));
            if (!sessionModel._xx__x__xxx__xx__xxxxxx_(true))
            {
                enableCutItem.Sensitive = false;
            }

            enableCutItem.Clicked += delegate
            {
                if (sessionModel._xx__x__xxx__xx__xxxxxx_(false))
                {
                    sessionModel.__xxxxxxx___xxx_x__x_xx_(sessionModel.Selection._x____xxxxxx_xxxx_x_xxx.ToList(), 1);
                }
            };

            MainMenu.___x__x______xxx___x(enableCutItem);
            menu.SubMenu.Items.Add(enableCutItem);
            var menuItem = new MenuItem(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xx_x______xx__xx__x_xx("Ol~b0hMX_\u0011=-:4\u0007", "'k¶¸ÀÏ}\u001FJT\u0013\u0019ÜB"), 0, false));

            if (!sessionModel._xx__x__xxx__xx__xxxxxx_(true))
            {
                menuItem.Sensitive = false;
            }

            menuItem.Clicked += delegate
            {
                if (sessionModel._xx__x__xxx__xx__xxxxxx_(false))
                {
                    sessionModel.__xxxxxxx___xxx_x__x_xx_(sessionModel.Selection._x____xxxxxx_xxxx_x_xxx.ToList(), 0);
                }
            };

            MainMenu.___x__x______xxx___x(menuItem);
            menu.SubMenu.Items.Add(menuItem);
            return menu;
        }

        /// <summary>
        /// The filter is appended to a static pattern prefix as raw regex text. Characters such as
        /// . or * therefore act as pattern syntax, and a malformed pattern makes the Regex
        /// constructor throw ArgumentException. Matching ignores case.
        /// </summary>
        public static List<__xxx_xxxxx__xx___x_xxx> _xx_xx__x_____xx__x__xx(string filter)
        {
            var list = new List<__xxx_xxxxx__xx___x_xxx>();
            var regex = new Regex(_x_xx_x_x____x_x___x + filter, RegexOptions.Compiled | RegexOptions.IgnoreCase);

            foreach (_____xx_xx_x__x_x__xx.____xx___x__x__xxxxxxx__ shortcut in __x__x_xx_xxx___xxx_x_x)
            {
                // Shortcuts not marked for the menu are skipped before any text is built.
                if (!shortcut.ShowInMenu)
                {
                    continue;
                }

                string accelText = __xxxx___x_xx_______._xx______x_x___xxx__xx__(shortcut);

                // Only the accelerator text is tested against the pattern, not the name the label
                // is built from.
                if (regex.IsMatch(accelText))
                {
                    // The label joins the shortcut's display text, a fixed separator and the
                    // accelerator text, in that order.
                    __xxx_xxxxx__xx___x_xxx item = __xxx_xxxxx__xx___x_xxx.____xxxxx__x_______x__x_(__xxxx___x_xx_______.____xxxxxxxxx_xx_____xxx(shortcut) + __xx_x______xx__xx__x_xx(".+<", "\u009BH[Îz_s\u0097ë") + accelText);
                    item._x__xxx__x_xxx__xx_xxxx = shortcut._x__xx_____x_____xx_x_x;
                    _xx__x__xx_x____x_xxxx_x mouseBinding = null;
                    // Only the first binding of the matching type is used, and any later ones are
                    // ignored.
                    foreach (IInputBinding binding in shortcut.__xxx_x_xx__x____xx__x_x)
                    {
                        if (binding is _xx__x__xx_x____x_xxxx_x candidate)
                        {
                            mouseBinding = candidate;
                            break;
                        }
                    }

                    if (mouseBinding != null)
                    {
                        item._xxx_x___xx__x_____xxxx = __xxxx___x_xx_______._xx____x___x_x_xx___x__(mouseBinding);
                    }
                    else
                    {
                        // Set explicitly so the entry always has a value for this property, even
                        // when no such binding exists.
                        item._xxx_x___xx__x_____xxxx = null;
                    }

                    list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns true only when an arrow key was consumed. It returns false with no window or
        /// brain view, with modifier bit 1 set, or for any other key, so the caller can handle the
        /// key itself.
        /// </summary>
        private static bool _xxxxx__xx_x____xxxx_x_(KeyboardKey key, KeyboardKeyModifiers modifiers)
        {
            if (DesktopMainWindow.Current == null || DesktopMainWindow.Current.BrainView == null)
            {
                return false;
            }

            // Any modifier combination that includes bit value 1 is passed through unhandled.
            if ((modifiers & (KeyboardKeyModifiers)1) != 0)
            {
                return false;
            }

            // This source takes priority: when its check is true, down moves by +1 and up by -1,
            // and the second handler below is never reached.
            if (_xxxxxxx__xx_xxx_x_x_x_._x_x_x__x_xxx___xxxxx())
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    _xxxxxxx__xx_xxx_x_x_x_._x_x____xx___xx_x__xx___(1);
                    return true;
                }

                if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    _xxxxxxx__xx_xxx_x_x_x_._x_x____xx___xx_x__xx___(-1);
                    return true;
                }
            }

            // Handles arrows only while this static instance exists, calling separate methods for
            // down and up.
            if (WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xx_xx_xx__x_xxxx_____x._xx____x___x_xxx___xx != null)
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xx_xx_xx__x_xxxx_____x._xx____x___x_xxx___xx.____xxx_xx__x_xx__x_x__x();
                    return true;
                }

                if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xx_xx_xx__x_xxxx_____x._xx____x___x_xxx___xx.___xxxx_x__x__x_xx_xx_();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The difference is only meaningful if the stored timestamp is a UTC value. A timestamp
        /// later than now gives a negative TimeSpan.
        /// </summary>
        public static TimeSpan IdleTime
        {
            get { return DateTime.UtcNow - __xxx_xxx_x__x__x____xxx; }
        }
    }
}
