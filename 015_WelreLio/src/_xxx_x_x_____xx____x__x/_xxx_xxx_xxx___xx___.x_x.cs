/*
 * Merges default keybindings into a user keymap, parses binding text into keyboard bindings, and
 * builds Xwt menu items for menu entries. MergeMissingDefaultKeybindings reads the default and
 * user keymaps through the same loader. It attaches each default binding whose key and modifier
 * pair the user keymap lacks to its command, then calls two methods with the user file path only
 * if something was added. ParseInputBinding splits a binding text into device and key combination
 * with a regular expression, and NewKeyboardBinding resolves the key and modifier flags.
 * CreateMenuItems dispatches on an entry's kind, and CreateCommandMenuItem builds the item for a
 * single command.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xwt;
using WelreLio.___xx__xxx____xx_xxx___;
using WelreLio._xxx_x_x_____xx____x__x;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
using WelreLio.garvabex._x_x__xx___xxxxx___xxxx;
using WelreLio.garvabex._x_xxx_xx_xxx_x__x__x_x;
using WelreLio.__xxxxx_xxxxxx_x_x_xx;
using Xwt.Drawing;

namespace WelreLio._xxx_x_x_____xx____x__x {
    public partial class _x_____x_x__x_xx_xxx_xx {

        #region Custom(third-party) keybindings

        /// <summary>
        /// Does nothing unless the user keymap path already exists, so a missing user file is never
        /// created here.
        /// </summary>
        public static void MergeMissingDefaultKeybindings() {
            if (File.Exists(__x_x_____xx___x___xx_xx.__x_xx_xxxx_xxxxx__x__x_._x_x__xxxxx___x__xxx_x())) {
                var userKeymapFile = __x_x_____xx___x___xx_xx.__x_xx_xxxx_xxxxx__x__x_._x_x__xxxxx___x__xxx_x();

                var defaultKeymapFile = __x_x_____xx___x___xx_xx.__x_xx_xxxx_xxxxx__x__x_._x_x_xx______xxx_x_xxxx();

                // Both maps are keyed by command and hold one binding per command, and both are
                // read through the same loader.
                Dictionary<___x_xxxx_xx__x_xx__xx._____x__xx_xx__xxxxx, IInputBinding> defaultKeymap = __x_x___x_x_x_xxxx_xx__(defaultKeymapFile);

                Dictionary<___x_xxxx_xx__x_xx__xx._____x__xx_xx__xxxxx, IInputBinding> userKeymap = __x_x___x_x_x_xxxx_xx__(userKeymapFile);

                // Check if any binding in defaultKeymap does not exist in userKeymap
                bool hasChanges = false;
                // For each default binding, every user binding is scanned, so the cost grows with
                // the product of the two map sizes.
                foreach (var defaultBinding in defaultKeymap.Values)
                {
                    // Cast to the concrete type to check modifiers
                    var defaultKeyBinding = defaultBinding as _xx_x_xxxx__xxxx_xx___x;

                    bool bindingExists = false;
                    foreach (var userBinding in userKeymap.Values)
                    {
                        var userKeyBinding = userBinding as _xx_x_xxxx__xxxx_xx___x;

                        // A default counts as present when any user binding has the same key and
                        // the same modifier flags, even if that user binding belongs to another
                        // command. A shortcut the user already gave to a different command is
                        // therefore not reassigned.
                        if (defaultKeyBinding.__x_xxxx_x_x_xxxx__xxx__ == userKeyBinding.__x_xxxx_x_x_xxxx__xxx__ &&
                            defaultKeyBinding.___x__x_xx_xx__xx__x_xxx == userKeyBinding.___x__x_xx_xx__xx__x_xxx)
                        {
                            bindingExists = true;
                            break;
                        }
                    }

                    if (!bindingExists)
                    {
                        // Recovers the command by reverse lookup, comparing binding references,
                        // because the loop walks only the values.
                        var command = defaultKeymap.Keys.FirstOrDefault(key => defaultKeymap[key] == defaultBinding);

                        // A command the user keymap already lists is left alone even when its
                        // binding differs from the default. The new binding is added to the
                        // command's own binding collection, not to the user dictionary.
                        if (command != null && !userKeymap.Keys.Contains(command))
                        {
                            // Add the missing default binding to the user's keymap
                            command._x__xx______xx_____x_x__.Add(defaultBinding as _xx_x_xxxx__xxxx_xx___x);

                            ___xxx___xxx____xx_x_xx._x_xxxx_____xx_xxxx_xx_(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(__x_xxx___xxxxxx_x__xx_("@lksy\u0004@W@\"(/'8C\u0003\u001F\u0008\nò\u00ADöòÌÍÙÙÙåª¼¨Á", "\u0005dé\u00AD") + command.____xx_xxx_x_______xxxxx, System.Array.Empty<object>()), 1337);

                            hasChanges = true;
                        }
                    }
                }

                // If there were changes, write the updated userKeymap back to the file
                if (hasChanges)
                {
                    // Runs only after at least one binding was added, and before the method that
                    // receives the user keymap path.
                    __xxxx_xxx_xxx__x_xxx_x();
                    _x__xx___xx_xxxx__x__(userKeymapFile);
                }

            }
        }

        /// <summary>
        /// Returns null for any device other than "Keyboard". That includes text the pattern
        /// doesn't match, because a failed match yields empty group values.
        /// </summary>
        static IInputBinding ParseInputBinding(string bindingText) {

            bool hasSuffix = false;
            // When the text ends with this suffix, the substitution below is applied to the whole
            // text, not just its end, before matching. The flag triggers a second substitution on
            // the extracted key combination.
            if (bindingText.EndsWith(__x_xxx___xxxxxx_x__xx_("è\u0097\u008C", "\u008D\u0082éÉ¬÷"), System.StringComparison.InvariantCulture)) {
                hasSuffix = true;
                bindingText = bindingText.Replace(__x_xxx___xxxxxx_x__xx_("Ó]Z", "Û¦üy"), __x_xxx___xxxxxx_x__xx_("³ãû", ""));
            }

            // The pattern is a shared static regex, and its named groups supply the device and the
            // key combination.
            Match match = _x_____xx_xxx_xxxxxx_xx.Match(bindingText);

            // Extract device and key combination
            string device = match.Groups[__x_xxx___xxxxxx_x__xx_("»\u008F\u008D`", "")].Value;
            string keyCombination = match.Groups[__x_xxx___xxxxxx_x__xx_("Th|b{", "ÁzËù\rÛá\u0094è\u007F¸")].Value;

            if (hasSuffix) {
                keyCombination = keyCombination.Replace(__x_xxx___xxxxxx_x__xx_("ö\u0098", "»rs<\u0093x\u009BËN«\u009C½ä"), __x_xxx___xxxxxx_x__xx_("=@", ""));
            }

            if (device == "Keyboard") {
                return NewKeyboardBinding(keyCombination);
            }

            // Unknown devices are logged with the device name as the format argument and produce
            // no binding.
            ___xxx___xxx____xx_x_xx.__xxx__xx_x____xx__x_xx(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(__x_xxx___xxxxxx_x__xx_("", "¯\u0004¸ß¥\u009EÂèÔ"), new object[] { device }), 1371);
            return null;
        }

        /// <summary>
        /// Expects text such as "Ctrl+Shift+B", with modifiers first and the key last. It returns
        /// null after logging when there are no parts or the key name is unknown.
        /// </summary>
        static _xx_x_xxxx__xxxx_xx___x NewKeyboardBinding(string keyCombination) {
            var binding = new _xx_x_xxxx__xxxx_xx___x();

            // -> { Ctrl, Shift, B }
            string[] parts = keyCombination.Split(new char[] { '+' }, System.StringSplitOptions.RemoveEmptyEntries);

            // Empty parts are dropped by the split, so text made only of '+' characters also ends
            // up here.
            if (parts.Length == 0) {
                ___xxx___xxx____xx_x_xx._x_x__xxx_x___x_x______x(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(__x_xxx___xxxxxx_x__xx_("", ":\u0090:ÎP\u0092§FEû%"), System.Array.Empty<object>()), 1382);
                return null;
            }

            // Last one is the key

            string keyName = parts[parts.Length - 1];

            // Matches the key by its exact configuration string. SingleOrDefault throws if two
            // keys share that string.
            binding.__x_xxxx_x_x_xxxx__xxx__ = KeyboardKey.AllKeys.SingleOrDefault((KeyboardKey key) => (key.ConfigurationString == keyName));

            if (binding.__x_xxxx_x_x_xxxx__xxx__ == null) {
                ___xxx___xxx____xx_x_xx.__xxx__xx_x____xx__x_xx(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(__x_xxx___xxxxxx_x__xx_("Ùx:l:?O^\u0014U-=p6~\u0013\r\u001F\u0013å¨äóä\u0084ÂÖÜ®³§³µ\u0086\u0098", ""), new object[] { keyName }), 1390);
                return null;
            }

            // Read modifiers

            if (parts.Length > 1) {
                // Each part before the last is read as a modifier. The flags are OR-ed, so
                // repeating one, as in "Ctrl+Ctrl+A", has no extra effect. For "Cmd+Alt+F5" the
                // result is Command and Alt, with "F5" as the key name.
                for (int i = 0; i < parts.Length - 1; i++) {
                    var modifier = parts[i];

                    switch (modifier) {
                        case "Cmd":
                            binding.___x__x_xx_xx__xx__x_xxx |= KeyboardKeyModifiers.Command;
                            continue;
                        case "Ctrl":
                            binding.___x__x_xx_xx__xx__x_xxx |= KeyboardKeyModifiers.Control;
                            continue;
                        case "Alt":
                            binding.___x__x_xx_xx__xx__x_xxx |= KeyboardKeyModifiers.Alt;
                            continue;
                        case "Shift":
                            binding.___x__x_xx_xx__xx__x_xxx |= KeyboardKeyModifiers.Shift;
                            continue;
                        // Matching is case-sensitive, and unrecognised modifier names such as
                        // "ctrl" are skipped silently rather than failing the binding.
                        default:
                            continue;
                    }
                }
            }

            return binding;
        }

        /// <summary>
        /// Appends one fixed text per set flag in the order Alt, Shift, Command, Control, whatever
        /// order the flags were set in. No flags gives an empty string.
        /// </summary>
        static string ModifiersToString(KeyboardKeyModifiers modifiers) {

            string text = "";

            if (modifiers.HasFlag(KeyboardKeyModifiers.Alt)) {
                text += __x_xxx___xxxxxx_x__xx_("\"\u0006\u0005S", "\u0082Àõ*VZ$÷Ì");
            }
            if (modifiers.HasFlag(KeyboardKeyModifiers.Shift)) {
                text += __x_xxx___xxxxxx_x__xx_("Ñáùñê\u008E", "ù¡«;Ë\u0017Ê¡Á");
            }
            if (modifiers.HasFlag(KeyboardKeyModifiers.Command)) {
                text += __x_xxx___xxxxxx_x__xx_("'\u0006\u0016R", "\u009C¼Ù1dü[àíÞ7Ô");
            }
            if (modifiers.HasFlag(KeyboardKeyModifiers.Control)) {
                text += __x_xxx___xxxxxx_x__xx_("ÜÒßØ\u0090", "î¡:Ô\nÙ4D®ú");
            }

            return text;
        }

        static MenuItem CreateCommandMenuItem(_x__x_xx_xxx___x__x_x entry) {

            // One target instance is built per item and shared by the label, state and tooltip
            // calls and by the click handler.
            var target = new _xx___xx_xxxx____x_x(___xx_x_x_xx_xxx_x___xx.__x___xx_____x_x______);

            MenuItem menuItem = null;
            // When the command reports true for the target, the factory's item is cast to
            // CheckBoxMenuItem and checked. The factory must therefore return that type, or the
            // cast throws.
            if (entry._x_xx__xxx__x__x_xxx_xx.____xx__x__xxx_x___xx___(target)) {

                menuItem = __xxx_xxxxx_xxxxx_xxx___.__x__x_x_xxxx_xx_xxxxxxx(entry._x_x___xxx__x__xxxxx__x_(target), false);
                ((CheckBoxMenuItem)menuItem).Checked = true;

            } else {
                menuItem = new MenuItem(entry._x_x___xxx__x__xxxxx__x_(target));
            }

            // Commands that report false here get a greyed-out item with no click handler.
            // Otherwise each click runs the command against the captured target.
            if (entry._x_xx__xxx__x__x_xxx_xx.___xx_x_x___x___x__xxx_x(target)) {
                menuItem.Clicked += (sender, e) => entry._x_xx__xxx__x__x_xxx_xx._x_x_xx_x__x___x_xx(target);
            } else {
                menuItem.Sensitive = false;
            }
            var toolTip = entry._x_xx__xxx__x__x_xxx_xx.__xxx_x____x__xx_xx__x_(target);
            // The tooltip is set only when it differs from the label, so items don't repeat their
            // own text on hover.
            if (toolTip != menuItem.Label) {
                menuItem.ToolTip = toolTip;
            }

            // Only the command's first keyboard binding becomes the shortcut, and bindings of
            // other types are skipped.
            var keyBinding = entry._x_xx__xxx__x__x_xxx_xx._x__xx______xx_____x_x__.OfType<_xx_x_xxxx__xxxx_xx___x>().FirstOrDefault();
            if (keyBinding != null) {
                var shortcut = new KeyShortcut(keyBinding.__x_xxxx_x_x_xxxx__xxx__, keyBinding.___x__x_xx_xx__xx__x_xxx);
                menuItem.Shortcut = shortcut;
            }

            return menuItem;

        }

        #endregion

        /// <summary>
        /// Returns a possibly empty list, since several kinds add nothing when a helper returns
        /// null or a condition fails. The owner is used only when building a submenu.
        /// </summary>
        static List<MenuItem> CreateMenuItems(__xx____x_x_xxx_x_x__xx_ owner, _x__x_xx_xxx___x__x_x entry) {
            MenuItem menuItem = null;

            List<MenuItem> items = new List<MenuItem>();

            var target = new _xx___xx_xxxx____x_x(___xx_x_x_xx_xxx_x___xx.__x___xx_____x_x______);

            switch (entry._x__x_xxx_x_xxxxxxx___x_) {
                case _x_x_xxxx__xxx__x_xxxx_._xx____x____x_____xx__:

                    // Two specific command names are expanded into a list of items through the
                    // same helper, differing only in the boolean argument. Every other command
                    // gets one item from CreateCommandMenuItem.
                    if (entry._x_xx__xxx__x__x_xxx_xx.____xx_xxx_x_______xxxxx == __x_xxx___xxxxxx_x__xx_("\u00139\r\u001F\\,îãá", "7OÓûþ")) {
                        items.AddRange(______x_xx_x_____x_xx_(entry, true));
                    } else if (entry._x_xx__xxx__x__x_xxx_xx.____xx_xxx_x_______xxxxx == __x_xxx___xxxxxx_x__xx_("\u0018\u0007\u001F\u0017\n3\u00030024\u000E%)\u0015\u0006&\u0013", "¡Ýf`1¨ÀmÞ¸Q")) {
                        items.AddRange(______x_xx_x_____x_xx_(entry, false));
                    } else {
                        menuItem = CreateCommandMenuItem(entry);
                        items.Add(menuItem);
                    }

                    break;
                case _x_x_xxxx__xxx__x_xxxx_.__x_____x_x_xx__xx__xx__:
                    menuItem = ____x___xx___x__xxx____x();
                    items.Add(menuItem);

                    break;
                case _x_x_xxxx__xxx__x_xxxx_._x_x_x__x_x____x___x_x:
                    items.AddRange(__x__x_xx_xxxx_x__xx____());
                    break;
                case _x_x_xxxx__xxx__x_xxxx_._x__x___xxxxx__x_x__x_x:
                    // Items for this kind are added only while note generation is neither running
                    // nor waiting for confirmation.
                    if (!IsNoteGenerationInProgress && !IsNoteGenerationPendingConfirmation) {
                        items.AddRange(___xxx_x__xx____xx_x());
                    }
                    break;
                case _x_x_xxxx__xxx__x_xxxx_.___xxxx____xx_____x___x:
                    menuItem = new MenuItem(__x_xxx___xxxxxx_x__xx_("", ""));
                    items.Add(menuItem);

                    break;
                // This kind and the next share the same helper, which receives the entry kind to
                // tell them apart, and a null result is left out.
                case _x_x_xxxx__xxx__x_xxxx_._xx___xx_____xxxxxxx_:

                    var firstItem = __x__xxx_x_xx__x_x(entry, entry._x__x_xxx_x_xxxxxxx___x_);
                    if (firstItem != null) {
                        items.Add(firstItem);
                    }

                    break;

                case _x_x_xxxx__xxx__x_xxxx_.__x___x__xxxxxx_______x_:
                    var secondItem = __x__xxx_x_xx__x_x(entry, entry._x__x_xxx_x_xxxxxxx___x_);
                    if (secondItem != null) {
                        items.Add(secondItem);
                    }

                    break;

                case _x_x_xxxx__xxx__x_xxxx_.__xxxxxx__xxx__xx_x_xxx:
                    var optionalItem = __xx_xxx_x___x_xxxxxxx(entry);
                    if (optionalItem != null) {
                        items.Add(optionalItem);
                    }
                    break;

                case _x_x_xxxx__xxx__x_xxxx_._xxx__x_xx__x___xxx__xx_:
                case _x_x_xxxx__xxx__x_xxxx_.__x__x_x__x_x_x__x______:

                    WelreLio.___xx__xxx____xx_xxx___.__xx_xx_xx____x_x_xxxx_ source = null;

                    // The source comes from one static chain when this flag is set. Otherwise it
                    // comes from a cast static member of the command type, falling back to the
                    // BrainTile member when that is null.
                    if (__xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx.__x_x__x_x_x_xxx_x_x_x_x._xx____xxx____x_xxx_x__) {
                        source = __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx.__x_x__x_x_x_xxx_x_x_x_x._xx_x_x__x__x_x_x_xx___.__x_xxx__xxxxx__x_____x_;
                    } else {
                        source = ((_x____xx_x_xx_xx_xxx_xx_)___x_xxxx_xx__x_xx__xx._____x__xx_xx__xxxxx.__xx__x___x__x__xxx___x)?.__xx_x_xx_x_xxxxxxxx__x_ ?? BrainTile._xx____xx_x_x__xx___xx;
                    }

                    if (source != null) {
                        // Both kinds build their item the same way, and the boolean passed is true
                        // only for the second of the two kinds.
                        var on = _x____xxx_xx___xx___x(entry, source, entry._x__x_xxx_x_xxxxxxx___x_ == _x_x_xxxx__xxx__x_xxxx_.__x__x_x__x_x_x__x______);
                        if (on != null) {
                            items.Add(on);
                        }
                    }

                    break;
                case _x_x_xxxx__xxx__x_xxxx_._________xx______xx_____:
                    items.Add(_x__x____x__x_xxxxx___x_(entry));
                    break;
                case _x_x_xxxx__xxx__x_xxxx_.__x____x_x____xx_xxx_xxx:
                    items.Add(_x__xx__x_xx_xx__x__xx_(entry));
                    break;
                case _x_x_xxxx__xxx__x_xxxx_._xxx_x_xxx_x_____xxxxx_x:
                    items.Add(_x____x___xx__xxxxx___x_(entry));
                    break;
                case _x_x_xxxx__xxx__x_xxxx_._______xx__xx___x___x_:

                    MenuItem future_past = __x__xx_xx__x___xxx_x_x(entry);
                    if (future_past != null) {
                        items.Add(future_past);
                    }

                    break;
                case _x_x_xxxx__xxx__x_xxxx_._x_x___xxxx_x_x__x_xx__x:
                    items.Add(_xx__x__x__x_x_xx__(entry));

                    break;

                // Builds a submenu whose contents are produced when it opens, not when the item is
                // created.
                case _x_x_xxxx__xxx__x_xxxx_._xxx_xx_____x__x__x_xx_x:
                    menuItem = new MenuItem(entry._x_x___xxx__x__xxxxx__x_(target));

                    menuItem.SubMenu = new _x__xxx__x________xx__x_();

                    // The fresh identifier ties together the calls made on open, close and dispose
                    // for this one submenu.
                    var subMenuId = System.Guid.NewGuid();

                    menuItem.SubMenu.Opening += (sender, e) => {
                        _x_xx_xx__xxxxxxxxx__xxx(subMenuId);
                        if (WelreLio.garvabex._x________xxxx_x_x_x__x.UiTestingEnabled) {
                            // With UI testing enabled, a repeating check makes the same call as
                            // Closed and Disposed with this identifier once the submenu is no
                            // longer open, returning false at that point and true while it stays
                            // open.
                            __xxx__xxxxxx_xx_x_xxx.____x_xxx_xxxx_x___x_x(250, () => {
                                if (!menuItem.IsSubMenuOpen) {
                                    _xx_x___x_x_xx_x______x(subMenuId);
                                    return false;
                                }
                            return true;});
                        }
                    };

                    // Closed and Disposed both call the same method with the identifier. It can
                    // therefore be reached more than once for one submenu and must tolerate
                    // repeated calls.
                    menuItem.SubMenu.Closed += (sender, e) => {
                        _xx_x___x_x_xx_x______x(subMenuId);
                    };

                    menuItem.SubMenu.Disposed += (sender, e) => {
                        _xx_x___x_x_xx_x______x(subMenuId);
                    };

                    // The submenu starts with one placeholder item until the opening handler fills
                    // it.
                    menuItem.SubMenu.Items.Add(____x___xx___x__xxx____x());

                    // This handler is attached after the first Opening handler and fills the
                    // submenu from the entry's children with the owner.
                    menuItem.SubMenu.Opening += (sender, e) => {
                        ___x___xx____x_x__x_x_(entry, menuItem.SubMenu, entry.___xxx_xx____x__x__x_xx, owner, true, true);
                    };                    
                    
                    items.Add(menuItem);


                    break;


            }

            return items;
        }
    }
}
