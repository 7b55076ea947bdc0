/*
 * Merges default key bindings into a user's custom bindings file, parses binding text into a key
 * with modifier flags, formats modifier flags as text, and builds Xwt menu items from menu
 * entries. The merge reads both binding files through the same parser, attaches each missing
 * default binding to its command's binding list, and runs two follow-up calls only when something
 * was added. Menu building dispatches on the entry's kind. Command entries get a check state, a
 * click handler or an insensitive state, a tooltip and a keyboard shortcut from that command's
 * bindings. Submenu entries are filled each time they open and are tracked by a fresh Guid until
 * they close.
 */
using System.Text.RegularExpressions;
using Xwt;
using WelreLio.Helpers;
using WelreLio.Media;
using WelreLio.___x___________xx_x_xx;
using WelreLio._x_______xxx_xxx__x_x_;
using WelreLio.___x__xx_xx____x___x_xx_;
using WelreLio._xxxxx_x_x______x;
using WelreLio.Services;
using WelreLio._xx__x_x__xx_x___x_xx_;
using OpenAI;

namespace WelreLio.___x__xx_xx____x___x_xx_;

/// <summary>
/// Utilities for configuring input bindings and managing the display of context menus.
/// </summary>
public partial class __xxx_x______xx_x__x____
{
    /// <summary>
    /// Update the context menu bindings as needed.
    /// <br/>
    /// If a custom key bindings file exists, it is compared with the default bindings.
    /// Default bindings of commands that the custom file doesn't define are added to those commands,
    /// and if any were added the bindings are saved.
    /// </summary>
    public static void ______x_xx_x__x_xxx_x__()
    {
        // Nothing happens unless the custom bindings file exists; without it the defaults are left
        // as they are.
        if (File.Exists(_xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._x__xxxx_xxxx_xx____xx_()))
        {
            string customBindingsPath = _xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._x__xxxx_xxxx_xx____xx_();
            string defaultBindingsPath = _xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________.__x__x__x_x_xx___xx_xx_x();
            // Both files go through the same parser, so each dictionary maps a command to one
            // binding.
            Dictionary<____x_xxxxx_x_x___x___x.__x_xx__xx_x_xx_x_x__xx, IInputBinding> defaultBindings = ______x___x___x_x_xx_x(defaultBindingsPath);
            Dictionary<____x_xxxxx_x_x___x___x.__x_xx__xx_x_xx_x_x__xx, IInputBinding> customBindings = ______x___x___x_x_xx_x(customBindingsPath);
            bool changed = false;
            // For each default binding, a linear scan of the custom bindings looks for one with
            // the same key and the same modifier flags, so the whole check costs defaults times
            // customs comparisons.
            foreach (IInputBinding defaultBinding in defaultBindings.Values)
            {
                ____x__xx_xx_x___xxxxx_x keyBinding = defaultBinding as ____x__xx_xx_x___xxxxx_x;
                bool found = false;
                foreach (IInputBinding customBinding in customBindings.Values)
                {
                    if (keyBinding.__x_xxxxx_xxx_xxxx____xx == (customBinding as ____x__xx_xx_x___xxxxx_x).__x_xxxxx_xxx_xxxx____xx
                        && keyBinding.__xx_x_x___xx__xxxx_x_xx == (customBinding as ____x__xx_xx_x___xxxxx_x).__xx_x_x___xx__xxxx_x_xx)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // The command is found by reference equality on the dictionary value;
                    // FirstOrDefault returns the first key that holds this exact binding object.
                    ____x_xxxxx_x_x___x___x.__x_xx__xx_x_xx_x_x__xx command 
                        = defaultBindings.Keys.FirstOrDefault(key => defaultBindings[key] == defaultBinding);

                    // A default is added only when its key combination is unused in the custom
                    // file and the custom file has no entry for the command at all. For example,
                    // if the custom file gives the command a different key, the default is not
                    // added to it.
                    if (command != null && !customBindings.Keys.Contains(command))
                    {
                        // The binding is appended to the command's own binding list, and the
                        // command's name is logged through the formatted message.
                        command._x_xx_x____xxxxx__xxx___.Add(defaultBinding as ____x__xx_xx_x___xxxxx_x);
                        __xx__xx_xx____xx__x._x_xxx______x_xx___x__x(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(__x_xxxxxx_x_xxx_xx___("Bnu}{\u0006FQB &1%:E\u0005\u001D\nôü¯ôôÊÏÛ×§ç¨º®Ã", "+\u007F¼\u009Bm") + command.__x__xxx_x___xx_xxx_xx));
                        changed = true;
                    }
                }
            }
            // The flag is set on the first addition; with no additions neither call runs.
            if (changed)
            {
                ____x____xxxxxxx__xxxx_x();
                ___x_x__x_xxxxxx_x__x__x(customBindingsPath);
            }
        }
    }

    /// <summary>
    /// Returns null when the type is not recognised or the key text fails to parse.
    /// </summary>
    private static IInputBinding ParseBinding(string bindingText)
    {
        bool replaced = false;
        // When the text ends with a particular suffix, one substring is swapped for another before
        // the regex runs; replaced records that the captured value needs a second replacement
        // afterwards.
        if (bindingText.EndsWith(__x_xxxxxx_x_xxx_xx___("RÝÚ", "óÜ\u000C\u009CÖ¬ê\""), StringComparison.InvariantCulture))
        {
            replaced = true;
            bindingText = bindingText.Replace(__x_xxxxxx_x_xxx_xx___("©ÔÍ", ""), __x_xxxxxx_x_xxx_xx___("ö\u0098¶", "\u0094_\u0091XÂle¿\u000C"));
        }

        // Values are read from two named groups. On a failed match those groups have empty values,
        // so the empty type falls through to the log-and-null path below.
        Match match = _xx___xx_xx_______x_xxx.Match(bindingText);
        string bindingType = match.Groups[__x_xxxxxx_x_xxx_xx___("XjjD", "ý3D\u0096ÁÙ")].Value;
        string bindingValue = match.Groups[__x_xxxxxx_x_xxx_xx___("%\u001Bíýê", "<p9\u008D[®")].Value;
        if (replaced)
        {
            bindingValue = bindingValue.Replace(__x_xxxxxx_x_xxx_xx___("\u0091½", "īŸ"), __x_xxxxxx_x_xxx_xx___("ù\u0084", "ω12"));
        }

        // "Keyboard" is the only type handled; the comparison is exact and case-sensitive.
        if (bindingType == "Keyboard")
        {
            return ParseKeyBinding(bindingValue);

        }
        __xx__xx_xx____xx__x._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(__x_xxxxxx_x_xxx_xx___("ÕŚ;Yu\n˜ŗy“ŲhÅā5c", "\u008FÂÕ\u0016,BÏ"), bindingType));
        return null;
    }

    /// <summary>
    /// Splits on '+', takes the last part as the key name and the earlier parts as modifiers. For
    /// example, "Ctrl+Shift+K" looks up "K" and sets Control and Shift.
    /// </summary>
    private static ____x__xx_xx_x___xxxxx_x ParseKeyBinding(string keysText)
    {
        ____x__xx_xx_x___xxxxx_x keyBinding = new ____x__xx_xx_x___xxxxx_x();
        // Empty entries are removed, so "" or "+" yields no parts and takes the log-and-null path.
        string[] keyParts = keysText.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
        if (keyParts.Length == 0)
        {
            __xx__xx_xx____xx__x.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(__x_xxxxxx_x_xxx_xx___("", "ìüÆ´e¶\u0091M\u0089E")));
            return null;
        }

        string keyName = keyParts[keyParts.Length - 1];
        // The match on ConfigurationString is exact and case-sensitive. SingleOrDefault throws if
        // two keys share the same string and returns null when none matches.
        keyBinding.__x_xxxxx_xxx_xxxx____xx = KeyboardKey.AllKeys.SingleOrDefault(key => key.ConfigurationString == keyName);
        if (keyBinding.__x_xxxxx_xxx_xxxx____xx == null)
        {
            __xx__xx_xx____xx__x._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(__x_xxxxxx_x_xxx_xx___("", "\u000Caf¶\u0093«/Ú\u00A0t,þ(¹\u001C"), keyName));
            return null;

        }
        if (keyParts.Length > 1)
        {
            // The loop stops before the last part, which is the key itself. Modifiers are OR'ed,
            // so repeats are harmless and "Ctrl+Ctrl+A" equals "Ctrl+A".
            for (int i = 0; i < keyParts.Length - 1; i++)
            {
                switch (keyParts[i])
                {
                    case "Cmd":
                        keyBinding.__xx_x_x___xx__xxxx_x_xx |= KeyboardKeyModifiers.Command;
                        break;
                    case "Ctrl":
                        keyBinding.__xx_x_x___xx__xxxx_x_xx |= KeyboardKeyModifiers.Control;
                        break;
                    case "Alt":
                        keyBinding.__xx_x_x___xx__xxxx_x_xx |= KeyboardKeyModifiers.Alt;
                        break;
                    case "Shift":
                        keyBinding.__xx_x_x___xx__xxxx_x_xx |= KeyboardKeyModifiers.Shift;
                        break;
                    // Unrecognised names are ignored, so "Super+A" produces A with no modifiers.
                    default:
                        break;
                }
            }
        }
        return keyBinding;
    }

    /// <summary>
    /// Appends one text fragment per set flag in a fixed order (Alt, Shift, Command, Control)
    /// whatever order the flags were combined in; with no flags set the result is an empty string.
    /// </summary>
    private static string ModifiersToString(KeyboardKeyModifiers modifiers)
    {
        string result = "";
        if (modifiers.HasFlag(KeyboardKeyModifiers.Alt))
        {
            result += __x_xxxxxx_x_xxx_xx___("=ïþº", "®ë\u009CE");
        }
        if (modifiers.HasFlag(KeyboardKeyModifiers.Shift))
        {
            result += __x_xxxxxx_x_xxx_xx___("ķ’ģ’¤", "ìmJA\u0094Tó\u001B=");
        }
        if (modifiers.HasFlag(KeyboardKeyModifiers.Command))
        {
            result += __x_xxxxxx_x_xxx_xx___("1\u0014ä¬", "Ì0\u0082òIã");
        }
        if (modifiers.HasFlag(KeyboardKeyModifiers.Control))
        {
            result += __x_xxxxxx_x_xxx_xx___("\u0083³¼¹÷", "ß‚ā‘ŚUŸ’\x1b");
        }
        return result;
    }

    /// <summary>
    /// A single context object is built here and shared by the label, check-state, executable,
    /// tooltip and click calls, including the click handler, which captures it.
    /// </summary>
    private static MenuItem CreateCommandMenuItem(__xx_x_x_xxx_xxx_xx_ entry)
    {
        ______x____x___xxx_x_ context = new ______x____x___xxx_x_(_x_x__x__xx____xxx____x.__x_x_xxxx_xxxxxx__x_xxx);
        MenuItem menuItem;
        // When the command reports a checked state, the helper's check box item is used and marked
        // checked; otherwise a plain item carries the same label.
        if (entry._xx__x___xxx_xxx_x___xx.____xxxx__x_xx_x____xxx_(context))
        {
            // Here MenuItem is a CheckBoxMenuItem.
            menuItem = __x_x__xx____xx_xxx__.___x_xx_x_xxxxxx___xxx__(entry.___________x____x__xxx_x(context), false);
            ((CheckBoxMenuItem)menuItem).Checked = true;
        }
        else
        {
            menuItem = new MenuItem(entry.___________x____x__xxx_x(context));
        }
        // A command that cannot execute gets no click handler and is shown insensitive.
        if (entry._xx__x___xxx_xxx_x___xx.______x_xx____xx__x__xx_(context))
        {
            menuItem.Clicked += (sender, args) =>
            {
                entry._xx__x___xxx_xxx_x___xx._xx_____x_x___x_xx______(context);
            };
        }
        else
        {
            menuItem.Sensitive = false;
        }
        string toolTip = entry._xx__x___xxx_xxx_x___xx.___x__x_____xxx_x___x__x(context);
        // The tooltip is set only when it differs from the label, so a command whose tooltip
        // equals its label shows none.
        if (toolTip != menuItem.Label)
        {
            menuItem.ToolTip = toolTip;
        }

        // Tweak the shortcut if needs be.
        ____x__xx_xx_x___xxxxx_x keyBinding = (from IInputBinding binding in entry._xx__x___xxx_xxx_x___xx._x_xx_x____xxxxx__xxx___ where binding is ____x__xx_xx_x___xxxxx_x select binding as ____x__xx_xx_x___xxxxx_x).FirstOrDefault();
        if (keyBinding != null)
        {
            KeyShortcut shortcut = new KeyShortcut(keyBinding.__x_xxxxx_xxx_xxxx____xx, keyBinding.__xx_x_x___xx__xxxx_x_xx);
            menuItem.Shortcut = shortcut;
        }
        return menuItem;
    }

    /// <summary>
    /// Returns a list that may be empty, for example for a note-generation entry while generation
    /// is busy, or when a helper returns null.
    /// </summary>
    private static List<MenuItem> CreateMenuItems(__x__xxx______x_x_x_____ view, __xx_x_x_xxx_xxx_xx_ entry)
    {
        MenuItem menuItem;
        List<MenuItem> items = new();
        ______x____x___xxx_x_ context = new ______x____x___xxx_x_(_x_x__x__xx____xxx____x.__x_x_xxxx_xxxxxx__x_xxx);
        switch (entry._x_xxx___xx_____xx__xx_x)
        {
            // The two guarded cases compare the command name and must stay above the unguarded
            // case for the same kind, because the first matching case wins and the unguarded one
            // catches every other name. They differ only in the flag passed to the helper.
            case _xxxxx_xx_x___x__xxx._x__x_xx__x_xx_xx_x__xxx
            when entry._xx__x___xxx_xxx_x___xx.__x__xxx_x___xx_xxx_xx == __x_xxxxxx_x_xxx_xx___("4\u001C\u0016ò£ÁõÆÆ", "@¤Ù²x§ez\u000F\\\u0012R"):
                items.AddRange(__x__x_xxxx_x___x__xxx(entry, true));

                break;
            case _xxxxx_xx_x___x__xxx._x__x_xx__x_xx_xx_x__xxx
            when entry._xx__x___xxx_xxx_x___xx.__x__xxx_x___xx_xxx_xx == __x_xxxxxx_x_xxx_xx___("ïÕÑËè\u009F±¿\u008D", ""):
                items.AddRange(__x__x_xxxx_x___x__xxx(entry, false));
                break;

            case _xxxxx_xx_x___x__xxx._x__x_xx__x_xx_xx_x__xxx:
                {
                    menuItem = CreateCommandMenuItem(entry);
                    items.Add(menuItem);
                    break;
                }

            case _xxxxx_xx_x___x__xxx._____xx__xx_xxxxx___xx__:
                {
                    menuItem = __x_xx___xxx_x_x___x_x__();
                    items.Add(menuItem);
                    break;
                }

            case _xxxxx_xx_x___x__xxx.__x_____x_xx_xxxxxx__x__:
                {
                    items.AddRange(____x__xxx_xxx__xx__x__());
                    break;
                }

            // No items are produced while note generation is in progress or waiting for
            // confirmation.
            case _xxxxx_xx_x___x__xxx._xx_x_x_xx___xxxx_xxx_:
                {
                    if (!IsNoteGenerationInProgress
                        && !IsNoteGenerationPendingConfirmation)
                    {
                        items.AddRange(____x___xxxxx___x_xx__());
                    }
                    break;
                }

            case _xxxxx_xx_x___x__xxx._xxxxx_____xxxx_x___xx:
                {
                    menuItem = new MenuItem(__x_xxxxxx_x_xxx_xx___("", "þ¹\u001Dö"));
                    items.Add(menuItem);

                    break;
                }

            case _xxxxx_xx_x___x__xxx.__x_______x_x_xx_xxxx:
                {
                    // The helper receives the entry's kind and may return null; a null result adds
                    // nothing.
                    MenuItem firstItem = __xxxx_x_xxxxxxx___xxxx(entry, _xxxxx_xx_x___x__xxx.__x_______x_x_xx_xxxx);
                    if (firstItem != null)
                    {
                        items.Add(firstItem);
                    }
                    break;
                }

            case _xxxxx_xx_x___x__xxx._xx_x_x_x__xx_x__xxx_x_x:
                {
                    MenuItem secondItem = __xxxx_x_xxxxxxx___xxxx(entry, _xxxxx_xx_x___x__xxx._xx_x_x_x__xx_x__xxx_x_x);
                    if (secondItem != null)
                    {
                        items.Add(secondItem);
                    }
                    break;
                }

            case _xxxxx_xx_x___x__xxx.__xx____xx_xx_x_xxxxx_x_:
                {
                    MenuItem thirdItem = __xxxx__xxxxx___xx_xxxxx(entry);
                    if (thirdItem != null)
                    {
                        items.Add(thirdItem);
                    }

                    break;
                }
            // Two kinds share this body; the final argument is true only for the second kind.
            case _xxxxx_xx_x___x__xxx.__x_x____xxxxx_x_xxxx_x_:
            case _xxxxx_xx_x___x__xxx._xx_x__x________x_x:
                {
                    ___x___________xx_x_xx._xxxx_x__xxx__xxx____xx_ target;

                    // When the flag is set, the target comes from that static path. Otherwise it
                    // comes from the casted static property, where ?. yields null if the property
                    // is null and ?? then falls back to the BrainTile value.
                    if (__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_.___x__x_xx_x__xxxxx_x_xx.__xxx_x_xx______x_x_x_x)
                    {
                        target = __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_.___x__x_xx_x__xxxxx_x_xx.__xx___xx____xx___x___xx.___xx_x__xxx__x___x_x__x;
                    }
                    else
                    {
                        target = ((_x____x_xx_____xx_xx_x_)____x_xxxxx_x_x___x___x.__x_xx__xx_x_xx_x_x__xx._xxx__xx____x_______x_)?._x__x_x__x___x_______x_x ?? BrainTile.___x_xx_xxxx_x__xx___x_x;
                    }
                    // With no target at all, no item is added.
                    if (target != null)
                    {
                        MenuItem targetItem = __x_x_x__xx_x__xxx_x___x(entry, target, entry._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx._xx_x__x________x_x);
                        if (targetItem != null)
                        {
                            items.Add(targetItem);
                        }
                    }

                    break;
                }

            case _xxxxx_xx_x___x__xxx._xxx_xxxx_x__xxxx_x__x__:
                {
                    // These three helpers' results are added directly, without the null checks
                    // used for the helpers above.
                    items.Add(_xx_xxx_xx_xxx_xx__x____(entry));
                    break;
                }

            case _xxxxx_xx_x___x__xxx.__xxx_______xxxxx_xx_xx:
                {

                    items.Add(___x_x______x__x_xxxxxx(entry));
                    break;
                }

            case _xxxxx_xx_x___x__xxx.__x___x_xxxx___x_xxxx_xx:
                {
                    items.Add(_xx_xx___x__x_xx_x_x_x_(entry));

                    break;
                }

            case _xxxxx_xx_x___x__xxx.__x_xxx__x___xxx_xxxxx_:
                {
                    MenuItem fourthItem = __xx_x_xxxxx__xxx_x__xx(entry);
                    if (fourthItem != null)
                    {
                        items.Add(fourthItem);
                    }
                    break;
                }

            case _xxxxx_xx_x___x__xxx.__x_x___x____xx_xx_x__x:
                {
                    items.Add(_x__x_x_xxx__x__xx_xxx_(entry));
                    break;
                }

            case _xxxxx_xx_x___x__xxx._x_____x____x____xxxx___:
                {
                    // The submenu starts empty apart from one item added below and is filled on
                    // each opening.
                    menuItem = new MenuItem(entry.___________x____x__xxx_x(context));
                    menuItem.SubMenu = new _xxxxx_x____x__xx__x__x_();
                    // A new Guid per submenu identifies it to the open and close calls, so each
                    // submenu's opening and closing are paired by id.
                    Guid submenuId = Guid.NewGuid();

                    menuItem.SubMenu.Opening += (sender, args) =>
                    {
                        // The opening call comes first. On Windows a callback then runs with 250
                        // as its first argument and calls the closing method once the submenu is
                        // no longer open, returning false after that call and true while the
                        // submenu stays open.
                        __xxx_x__x_xxx_xx____x__(submenuId);
                        if (WelreLio.Core.ClientInfo.IsWindows)
                        {
                            _x__x___xxxxxx__x_xxxxxx._xxxx_x_xxx_x_x_x____x__(250, () =>
                            {
                                if (!menuItem.IsSubMenuOpen)
                                {
                                    _xx____x_xxxx____xx_xx__(submenuId);
                                    return false;
                                }
                                return true;
                            });
                        }
                    };
                    // Closed and Disposed also call the closing method with the same id, so for
                    // one opening it can be called more than once.
                    menuItem.SubMenu.Closed += (sender, args) =>
                    {
                        _xx____x_xxxx____xx_xx__(submenuId);
                    };
                    menuItem.SubMenu.Disposed += (sender, args) =>
                    {
                        _xx____x_xxxx____xx_xx__(submenuId);
                    };

                    // This single item is what the submenu holds before its first population.
                    menuItem.SubMenu.Items.Add(__x_xx___xxx_x_x___x_x__());

                    // Handlers on the same event run in subscription order, so the id is
                    // registered above before this handler fills the submenu.
                    menuItem.SubMenu.Opening += (sender, args) =>
                    {
                        _x_____xxx_x__x___(entry, menuItem.SubMenu, entry._x_____x_xxx_____x_xx__x, view, true, true);
                    };

                    items.Add(menuItem);
                    break;
                }
        }
        return items;
    }
}
