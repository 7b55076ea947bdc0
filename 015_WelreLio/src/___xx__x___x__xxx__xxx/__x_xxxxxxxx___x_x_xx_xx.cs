/*
 * Two jobs are handled here: repairing the stored keyboard bindings, and building menu items for
 * actions. The repair method parses a defaults file and a user file into dictionaries that map
 * actions to bindings. It copies across each default keyboard binding whose shortcut and action
 * are both absent from the user set. The parsers turn a binding string into a keyboard binding
 * through a regex and a '+' split. CreateMenuItems switches on an action's type and hands most
 * cases to helpers; generic actions go to CreateActionMenuItem, which asks the action's handler
 * about checked state, enablement, caption and shortcut.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using WelreLio.___x__xx_xxx__x__xx_xx_;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public partial class __x_xxxxxxxx___x_x_xx_xx
    {
        /// <summary>
        /// Runs only when the file at the user-defined path exists; the existence check and
        /// pathUserDefined come from the same call. Both files are parsed by the same method, so
        /// the two dictionaries have the same shape and are keyed by action objects.
        /// </summary>
        public static void ___x_xxxxxx___xx__x_()
        {
            if (File.Exists(_xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x.__x___x_x__x_____x_xx_x_()))
            {
                string pathDefaults = _xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._xxxx__x_x___xx_x_x_xx__();
                string pathUserDefined = _xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x.__x___x_x__x_____x_xx_x_();

                Dictionary<_xx__xxxx__x_x__x_x____x._x___xx_x_xx__xxx___xx_x, IInputBinding> defaultBindings = __xx_x____x____xxxxxxx__(pathDefaults);
                Dictionary<_xx__xxxx__x_x__x_x____x._x___xx_x_xx__xxx___xx_x, IInputBinding> userDefinedBindings = __xx_x____x____xxxxxxx__(pathUserDefined);

                // Stays false unless at least one default binding is copied, so the two calls
                // after the loop run only when something changed.
                bool changes = false;

                foreach (IInputBinding defaultBinding in defaultBindings.Values)
                {
                    // Every binding in both dictionaries is expected to be of this keyboard type,
                    // because its members are read below without a null check.
                    ____x_xxxxx___x_xxxxxxx defaultKeyboardBinding = defaultBinding as ____x_xxxxx___x_xxxxxxx;

                    bool matchedActionByKey = false;
                    // A default counts as present if any user binding has the same key and the
                    // same modifiers, whatever action it belongs to. For example, a default Ctrl+S
                    // is skipped if the user has Ctrl+S on a different action, so a user's
                    // shortcut is never doubled.
                    foreach (var userDefinedBinding in userDefinedBindings.Values)
                    {
                        if (defaultKeyboardBinding._xx_x__xxx______xx_xx__ == (userDefinedBinding as ____x_xxxxx___x_xxxxxxx)._xx_x__xxx______xx_xx__
                            && defaultKeyboardBinding._xx_xxxx__x_x____x_x_x == (userDefinedBinding as ____x_xxxxx___x_xxxxxxx)._xx_xxxx__x_x____x_x_x)
                        {
                            matchedActionByKey = true;
                            break;
                        }
                    }

                    if (!matchedActionByKey)
                    {
                        // Reverse lookup by value: scans every key for the one whose binding is
                        // this exact default object. The result is null when none matches.
                        _xx__xxxx__x_x__x_x____x._x___xx_x_xx__xxx___xx_x sampleUDAction = defaultBindings.Keys.FirstOrDefault((x) => defaultBindings[x] == defaultBinding);

                        // The default is copied only when its action is missing from the user
                        // dictionary altogether. An action that the user file lists with other
                        // keys keeps the user's choice.
                        if (sampleUDAction != null && !userDefinedBindings.Keys.Contains(sampleUDAction))
                        {
                            // Action can be found in defaults bindings but can't be found in user bindings so the binding file is probably broken as a result of the platform move or something else.
                            sampleUDAction._xx__xxx_x_xxx____xxx_x_.Add(defaultBinding as ____x_xxxxx___x_xxxxxxx);

                            // Logs which action was repaired; the format call gets an empty
                            // argument array because the message is already concatenated.
                            _x_xxxxx_xxx__x_xx_.__xxx_xxx_x_xxxxx_xx__xx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx("Keyboard key bindings has been fixed for " + sampleUDAction.__x______x_x_xx__x_____, Array.Empty<object>()), 1337);
                            changes = true;
                        }
                    }
                }

                // The parameterless call runs before the user-defined path is passed to the last
                // call, and that order is kept here.
                if (changes)
                {
                    __x_x_x___xx_xxx_xx_x__();

                    _xx__xxx_xx___x___x_x__x(pathUserDefined);
                }
            }
        }


        /// <summary>
        /// Returns null for input of any type other than Keyboard, so callers must allow a null
        /// binding.
        /// </summary>
        private static IInputBinding ParseInputBinding(string bindingString)
        {
            bool isEscaped = false;

            if (bindingString.EndsWith(____xx_xx___x__x__xxxxxx("@/$", "_²kí\u0016½ÉYXÂóJP"), StringComparison.InvariantCulture))
            {
                isEscaped = true;
                bindingString = bindingString.Replace(____xx_xx___x__x__xxxxxx("¿Æÿ", ""), ____xx_xx___x__x__xxxxxx("¾àþ", "mM·#+yò"));
            }

            // If the pattern does not match, both named groups yield empty strings. Type then
            // fails the Keyboard test and the method logs and returns null.
            Match match = _x__x_xxx_xx__x_xx_xx__.Match(bindingString);
            string type = match.Groups[____xx_xx___x__x__xxxxxx("ÈÚÚÔ", ">È\u0016\u007FÈ`Êk")].Value;
            string keys = match.Groups[____xx_xx___x__x__xxxxxx("]suUB", "µ\u008D9\u008EÔçf")].Value;

            if (isEscaped)
            {
                keys = keys.Replace(____xx_xx___x__x__xxxxxx("á\u00AD", ""), ____xx_xx___x__x__xxxxxx("Á¬", "ýØû\u0018V\u0005£³É"));
            }

            // The comparison is exact and case-sensitive, so "keyboard" would fall through to the
            // log-and-null path.
            if (type == "Keyboard")
            {
                return ParseKeyboardBinding(keys);
            }
            
            // Not valid if from another device (e.g. Mouse, Touch)

            _x_xxxxx_xxx__x_xx_.________x_xxx___x__xxxxx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(____xx_xx___x__x__xxxxxx("\u0090Âðºìõµ\u0090Ê\u009F\u0097t'o5jBFX\\\u001F$$:?\u000B\u0007\u0017W\nüüö", ""), new object[] { type }), 1371);

            return null;
        }

        /// <summary>
        /// Expects modifier names followed by the key, joined with '+'. For example, "Ctrl+Shift+S"
        /// gives parts ["Ctrl","Shift","S"], key "S" and modifiers ControlKey|ShiftKey.
        /// </summary>
        private static ____x_xxxxx___x_xxxxxxx ParseKeyboardBinding(string keysString)
        {
            ____x_xxxxx___x_xxxxxxx binding = new ____x_xxxxx___x_xxxxxxx();
            // Empty entries are dropped, so doubled or trailing '+' signs add no parts.
            string[] parts = keysString.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries);

            // An empty string, or one made only of '+', leaves no parts; this is logged and gives
            // null.
            if (parts.Length == 0)
            {
                _x_xxxxx_xxx__x_xx_.__xxxx_x_xxxxxxx__x_x_x_(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(____xx_xx___x__x__xxxxxx("\u001DoÜzµÓ\u0086yÑ\u0090\u007F\u0098ñk@¯\u0006ùÅ?\u001Eþô»#ß½\u00168&ÊP4\u0097D¶«ý¹tx¢a.\u001A\u0001Æøhò\u001D\u0095}eôíc`¦ñ", "é±OkÏÒTG±{l¨\u009A"), Array.Empty<object>()), 1382);

                return null;
            }

            // The last part is always taken as the key, so a lone "Ctrl" is looked up as a key
            // name rather than a modifier.
            string keyString = parts[parts.Length - 1];

            // Matches on the key's configuration string. SingleOrDefault gives null when nothing
            // matches and throws InvalidOperationException if two keys share the string.
            binding._xx_x__xxx______xx_xx__ = Xwt.KeyboardKey.AllKeys.SingleOrDefault((key) => key.ConfigurationString == keyString);
            if (binding._xx_x__xxx______xx_xx__ == null)
            {
                _x_xxxxx_xxx__x_xx_.________x_xxx___x__xxxxx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(____xx_xx___x__x__xxxxxx("\u00A0ò\u00A0ê¼\u0085ÅÀ\u009A¯§»ö¼Ä\u009D\u0093\u0095hl/}x]\u000B[]%):<:\n\u000F\u0003", "OêRõ_ê¬"), new object[] { keyString }), 1390);

                return null;
            }

            // Modifier names are matched case-sensitively and unknown names are ignored without a
            // log. Repeats are harmless because flags are OR-ed in, and "Cmd" maps to MetaKey.
            if (parts.Length > 1)
            {
                for (int i = 0; i < parts.Length - 1; i++)
                {
                    switch (parts[i])
                    {
                        case "Cmd":
                            binding._xx_xxxx__x_x____x_x_x |= Xwt.KeyboardKeyModifiers.MetaKey;
                            break;
                        case "Ctrl":
                            binding._xx_xxxx__x_x____x_x_x |= Xwt.KeyboardKeyModifiers.ControlKey;
                            break;
                        case "Alt":
                            binding._xx_xxxx__x_x____x_x_x |= Xwt.KeyboardKeyModifiers.AltKey;
                            break;
                        case "Shift":
                            binding._xx_xxxx__x_x____x_x_x |= Xwt.KeyboardKeyModifiers.ShiftKey;
                            break;
                    }
                }
            }

            return binding;
        }

        /// <summary>
        /// Appends one fragment per set flag in a fixed order: Alt, Shift, Meta, then Control. No
        /// flags gives an empty string.
        /// </summary>
        private static string ModifiersToString(Xwt.KeyboardKeyModifiers modifiers)
        {
            string s = "";

            if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.AltKey))
            {
                s += ____xx_xx___x__x__xxxxxx("SuT\u000C", "ò\u0011\u000B\u0003¤y=ø\"Ã*\u0083¹");
            }

            if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.ShiftKey))
            {
                s += ____xx_xx___x__x__xxxxxx("ð¢÷¦Òúí\u0003", "ø\u009B³\u008FCÜÂR");
            }

            if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.MetaKey))
            {
                s += ____xx_xx___x__x__xxxxxx("L{y\u000F", "Ö\u0087\u008E\"4c^±@");
            }

            if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.ControlKey))
            {
                s += ____xx_xx___x__x__xxxxxx("ÎàéÎ\u0082", ">´»¦´DÇº×");
            }

            return s;
        }

        /// <summary>
        /// Every handler query and the click callback share one context object, built from a fixed
        /// value.
        /// </summary>
        private static Xwt.MenuItem CreateActionMenuItem(___x_x__x_xxxx___xxxxxxx action)
        {
            _x__x__x__xxxx__x_x__xx actionContext = new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx.___xxx______xxxxxx___x);

            Xwt.MenuItem menuItem;

            // When the handler reports true, the item comes from a helper and is cast to
            // CheckBoxMenuItem, so that helper must return that type or the cast throws.
            if (action._____x_xx_xx__x___xx_._x_x_xx__xxx__xxx_xx_(actionContext))
            {
                menuItem = _xx__xx_x_x_______x_.___x____x_xxx__x_xx__x(action._xx_____xxx___x__x___x(actionContext), false);

                ((Xwt.CheckBoxMenuItem)menuItem).Checked = true;
            }
            else
            {
                menuItem = new Xwt.MenuItem(action._xx_____xxx___x__x___x(actionContext));
            }

            // The lambda captures action and actionContext, so each click reuses the same context.
            // A disabled item is only greyed out and gets no click handler.
            if (action._____x_xx_xx__x___xx_._xx_x_xx_____xx_x__xxx_x(actionContext))
            {
                menuItem.Clicked += (sender, e) =>
                {
                    action._____x_xx_xx__x___xx_.___x__xxx____x_xxx_x__x_(actionContext);
                };
            }
            else
            {
                menuItem.Sensitive = false;
            }

            // The caption becomes a tooltip only when it differs from the label, so identical text
            // is not shown twice.
            string Caption = action._____x_xx_xx__x___xx_._xxxx__xx______xxxx___(actionContext);
            if (Caption != menuItem.Label)
            {
                menuItem.ToolTip = Caption;
            }

            // Only the first keyboard binding in the action's list becomes the shortcut; later
            // ones are not shown on the menu.
            var keyboardBinding =
                action._____x_xx_xx__x___xx_._xx__xxx_x_xxx____xxx_x_
                .OfType<____x_xxxxx___x_xxxxxxx>()
                .FirstOrDefault();

            if (keyboardBinding != null)
            {
                menuItem.Shortcut = new Xwt.KeyShortcut(
                    keyboardBinding._xx_x__xxx______xx_xx__,
                    keyboardBinding._xx_xxxx__x_x____x_x_x);
            }
         
            return menuItem;
        }

        /// <summary>
        /// The returned list may be empty, for example while notes are being generated or when a
        /// helper gives null.
        /// </summary>
        private static List<Xwt.MenuItem> CreateMenuItems(_x_xxx____x_x_x_xxxx_xxx owner, ___x_x__x_xxxx___xxxxxxx action)
        {
            List<Xwt.MenuItem> menuItems = new List<Xwt.MenuItem>();

            // Built the same way as the context in CreateActionMenuItem, and used only for the
            // submenu caption below.
            _x__x__x__xxxx__x_x__xx identifier = new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx.___xxx______xxxxxx___x);
            Xwt.MenuItem menuItem;

            _____x_xx_x_x_xx___xx___ actionType = action._x_xx___xx_x__xxx__x_x_x;
            switch (actionType)
            {
                case _____x_xx_x_x_xx___xx___.___x__xx___x_xxxx__:
                    // Two specific names go to one helper, which gets true for the first and false
                    // for the second. Any other name gets a single generic item.
                    if (action._____x_xx_xx__x___xx_.__x______x_x_xx__x_____ == ____xx_xx___x__x__xxxxxx("ãÉÝÏì\u009C¾³±", "ê\u0010±ù"))
                    {
                        menuItems.AddRange(__xxxxx__x__xx_x_x_____x(action, true));
                    }
                    else if (action._____x_xx_xx__x___xx_.__x______x_x_xx__x_____ == ____xx_xx___x__x__xxxxxx("óËáõÞî", "ïiúå\u00976\u008Au%"))
                    {
                        menuItems.AddRange(__xxxxx__x__xx_x_x_____x(action, false));
                    }
                    else
                    {
                        menuItem = CreateActionMenuItem(action);
                        menuItems.Add(menuItem);
                    }
                    break;
                case _____x_xx_x_x_xx___xx___.__x__x_x__x_xxxx__x__:
                    menuItem = _x__x__x____x_x_x_____x_();
                    menuItems.Add(menuItem);
                    break;
                case _____x_xx_x_x_xx___xx___._x_x_xxx___xx__xxxx__xx_:
                    menuItems.AddRange(____x__xxx_xxx____x_____());
                    break;
                case _____x_xx_x_x_xx___xx___._x___xx_xx_x_xx__xx_x__x: // GenerateNotes
                    // No item at all is produced while generation is running or awaiting
                    // confirmation.
                    if (!IsNoteGenerationInProgress && !IsNoteGenerationPendingConfirmation)
                    {
                        menuItems.AddRange(__xxxx_xxx___xx__xxx_x_x());
                    }
                    break;
                case _____x_xx_x_x_xx___xx___._xxx__xxx_____x__xx_x_x_:
                    // A label-only item with no click handler.
                    menuItem = new Xwt.MenuItem(____xx_xx___x__x__xxxxxx("Ùûõôû\u008B\u0098ó\u0098³©¦¸®%@ZIuU", ".Û&r÷^"));
                    menuItems.Add(menuItem);
                    break;
                case _____x_xx_x_x_xx___xx___.__xxxxxx_x_x____xx__x___:
                    // This case and the next call the same helper; the passed action type tells
                    // them apart. Null results are skipped.
                    Xwt.MenuItem shortcutItem = _xxxxxxxxx_x_x_xx_x__x_x(action, action._x_xx___xx_x__xxx__x_x_x);
                    if (shortcutItem != null)
                    {
                        menuItems.Add(shortcutItem);
                    }
                    break;
                
                case _____x_xx_x_x_xx___xx___._xxxx_xxx___x_x_xxx___x:
                    Xwt.MenuItem secondaryShortcutItem = _xxxxxxxxx_x_x_xx_x__x_x(action, action._x_xx___xx_x__xxx__x_x_x);
                    if (secondaryShortcutItem != null)
                    {
                        menuItems.Add(secondaryShortcutItem);
                    }
                    break;

                case _____x_xx_x_x_xx___xx___.__xxx___xx_xxx__x__xxx__:
                    Xwt.MenuItem searchItem = __xx__x__xx_x__x__x___xx(action);
                    if (searchItem != null)
                    {
                        menuItems.Add(searchItem);
                    }
                    break;

                case _____x_xx_x_x_xx___xx___._x__x_xxx__xxxx_____x:
                case _____x_xx_x_x_xx___xx___._xxx_x________x_xx_x____:
                    // One static source is used when its flag is set. Otherwise a member is cast,
                    // with a null-conditional read and a fallback. The cast throws if that member
                    // is non-null but of another type.
                    __xxx___x_xxxx____xxx___ provider = null;

                    if (_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx._xx___xx_x____xxxx_x___.__x_xx_xx____xx__x__x__x)
                    {
                        provider = _x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx._xx___xx_x____xxxx_x___._xxx____x_x__x_xx__x__x_._xxxx_x_xxx__x_x_xx;
                    }
                    else
                    {
                        provider = ((__xx__xxx__xx__xxx)_xx__xxxx__x_x__x_x____x._x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x)?._x_x_xxx_x__xxxx__x____ ?? __x______xx_xx__x___x_x_.__x___xxxxxxx_x___x_x___;
                    }

                    if (provider != null)
                    {
                        // The last argument is true only for the second of the two shared cases.
                        Xwt.MenuItem providerItem = _xx__xxx_xxx___xxxxxxxx(action, provider, actionType == _____x_xx_x_x_xx___xx___._xxx_x________x_xx_x____);
                        if (providerItem != null)
                        {
                            menuItems.Add(providerItem);
                        }
                    }
                    break;

                // This case and the three after it add the helper's result without the null check
                // used above.
                case _____x_xx_x_x_xx___xx___.___x_x_xxx__x_xx_xxxx_xx:
                    menuItems.Add(_x_x_x__xx_xx__x_x__x_xx(action));
                    break;

                case _____x_xx_x_x_xx___xx___.____x_x_x_x_____xxxx_x_:
                    menuItems.Add(__xx_x__xxx_xxxx_x_x____(action));
                    break;

                case _____x_xx_x_x_xx___xx___.__xxxx_x_xx_xx___x__xxx:
                    menuItems.Add(____xx__xx_x_xx__x__x__(action));
                    break;

                case _____x_xx_x_x_xx___xx___._x_xx__xx_x_x__xx_x_xx_:
                    {
                        Xwt.MenuItem extraItem = _x___x___x_x_x_x____x(action);
                        if (extraItem != null)
                        {
                            menuItems.Add(extraItem);
                        }
                    }
                    break;

                case _____x_xx_x_x_xx___xx___.___x___x__x_x_xxxx____x:
                    menuItems.Add(_xxxx_xxxxx__x_xxx___x(action));
                    break;

                case _____x_xx_x_x_xx___xx___._xxxxx_xxxx_xxx_x___x_x_:
                    menuItem = new Xwt.MenuItem(action._xx_____xxx___x__x___x(identifier));
                    menuItem.SubMenu = new _xx_xx_x__x______x__x();

                    // A fresh id per built item identifies this submenu in the calls made on open,
                    // close and dispose.
                    Guid submenuID = Guid.NewGuid();

                    // On Mac the item also polls through a timer helper, passed 250, until the
                    // submenu is no longer open. It then makes the same call as Closed with the id
                    // and returns false to stop the timer. Returning true keeps the timer running.
                    menuItem.SubMenu.Opening += ((sender, e) =>
                    {
                        _x_xxxx___x_x__x_xxxx(submenuID);

                        if (WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac)
                        {
                            ___x_xx_xx_x__xx______xx._x__x___xxx__________x__(250, () =>
                            {
                                if (!menuItem.IsSubMenuOpen)
                                {
                                    _xx_____xxx_x_x__xx__xx_(submenuID);

                                    return false;
                                }

                                // Return true if we should keep running our anon function
                                return true;
                            });
                        }
                    });

                    // Closed and Disposed both make the same call with the id, so it can run more
                    // than once for one submenu.
                    menuItem.SubMenu.Closed += ((sender, e) =>
                    {
                        _xx_____xxx_x_x__xx__xx_(submenuID);
                    });

                    menuItem.SubMenu.Disposed += ((sender, e) =>
                    {
                        _xx_____xxx_x_x__xx__xx_(submenuID);
                    });

                    // The submenu starts with one placeholder item so it can be opened before it
                    // is filled.
                    menuItem.SubMenu.Items.Add(_x__x__x____x_x_x_____x_());

                    // Subscribed after the id handler, so on each opening the id call runs first
                    // and then the submenu is filled from the action's data and owner.
                    menuItem.SubMenu.Opening += ((sender, e) =>
                    {
                        _xx__xx_xx____x___x__x_(action, menuItem.SubMenu, action.__xxx_xxxxx_x__xx__xx__x, owner, true, true);
                    });

                    menuItems.Add(menuItem);
                    break;
            }

            return menuItems;
        }
    }
}
