/*
 * Builds desktop menus from command entries and merges default keyboard bindings into a user's
 * saved bindings. MergeDefaultKeyBindings loads both binding files, adds the missing defaults to
 * their commands, then applies and saves the result. ParseBinding and ParseKeyboardBinding turn
 * stored binding text into KeyboardBinding objects, and GetModifiersText builds text from a
 * modifier set. CreateMenuItems turns one MenuEntry into zero or more Xwt menu items by its kind.
 * It hands plain commands to CreateMenuItem, which reads the command's checked state, enabled
 * state, description and first keyboard binding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Logging;
using WelreLio.Model;
using Xwt;

namespace WelreLio.Desktop;

public partial class MenuBuilder
{
    public static void MergeDefaultKeyBindings()
    {
        // The merge runs only when a user bindings file already exists; without one, nothing is
        // loaded or written.
        if (File.Exists (AppSettings.KeyBindings.GetUserFilePath()))
        {
            var userFilePath = AppSettings.KeyBindings.GetUserFilePath();

            var defaultFilePath = AppSettings.KeyBindings.GetDefaultFilePath();

            var defaultBindings = LoadBindings(defaultFilePath);
            var userBindings = LoadBindings(userFilePath);

            var changed = false;
            // A default binding is skipped when any user binding, under any command, already has
            // the same key and modifiers, so a user's reassignment of that shortcut is kept.
            foreach (var defaultBinding in defaultBindings.Values)
            {
                var keyboardBinding = defaultBinding as KeyboardBinding;

                var found = false;
                foreach (var userBinding in userBindings.Values)
                {
                    if (keyboardBinding.Key == (userBinding as KeyboardBinding).Key)
                    {
                        if (keyboardBinding.Modifiers == (userBinding as KeyboardBinding).Modifiers)
                        {
                            found = true;
                            break;
                        }
                    }
                }
                if (found)
                {
                    continue;
                }

                // This finds the command that owns the current default binding by comparing
                // references over the default map, since the loop walks values rather than pairs.
                var command = defaultBindings.Keys.FirstOrDefault (key => defaultBindings [key] == defaultBinding);

                // The default is added only when the user file has no entry at all for that
                // command, so commands the user has already configured are left as they are.
                if (command !=null && !userBindings.Keys.Contains (command))
                {
                    command.Bindings.Add (keyboardBinding);
                    _x_xx_______x__xx_.Info (LogManager.Messages.Format (DecodeText("Àï\ue006ò÷\ue104üûÁÓ\ue017ÉØ²°\ue012è÷¢§F\x15jo{\x00\x13\x00\x00\x00ÇÉÓÐ", "ÂðÛÉç)°") + command.Name), 1337);

                    changed = true;
                }
            }

            // ApplyBindings runs before SaveBindings writes the user file. Neither runs when every
            // default was already present.
            if (changed)
            {
                ApplyBindings();

                SaveBindings(userFilePath);
            }
        }
    }

    /// <summary>
    /// Returns a KeyboardBinding, or null when the text names another binding type or the keyboard
    /// text cannot be parsed.
    /// </summary>
    private static IInputBinding ParseBinding(string text)
    {
        var escaped = false;

        // When the text ends with this suffix, it is rewritten before the regex match and the flag
        // is set, so the matching replacement is undone in the captured value below.
        if (text.EndsWith (DecodeText("ºÅÂ", "\rÉÐéÕ'P\u0091Õ\u0091·«\u0085=:¸8Ä\u0017"), StringComparison.InvariantCulture))
        {
            escaped = true;
            text = text.Replace (DecodeText("½Àù", "ELÈ<ïCê\u001A\u0008B"), DecodeText("5Yq", "/Ì!\u0001ÆsÕ\r#"));
        }

        // If the regex does not match, both group values are empty strings, so the type check
        // below fails and the method logs a warning and returns null.
        var match = _x____x__x_xxx__x_xx_xxx.Match (text);

        var type = match.Groups [DecodeText("åÁÏ£", "¨¿ÉÁÖ")].Value;

        var value = match.Groups [DecodeText("ÝóõÕÂ", "ÁÒò\u0004¾ª¥¡P\u0004p\tä¼")].Value;

        if (escaped)
        {
            value = value.Replace(DecodeText("\u0014:", "\u000f"), DecodeText("z\u0005", "\u008C\u007FÛié©R"));
        }

        if (type == "Keyboard")
        {
            return ParseKeyboardBinding(value);
        }
        else
        {
            _x_xx_______x__xx_.Warn(LogManager.Messages.Format(DecodeText("\u0082Ü\u009EÈ\u009Eã£¢ø±\u0089\u0099Ô\u009A#|ptvB\rVR,-999E\u0018\n\nä", "J\u0004ãn\u0012G"), type), 1371);

            return null;
        }
    }

    /// <summary>
    /// Splits on '+' and drops empty pieces. For example, "Ctrl+Shift+S" gives
    /// ["Ctrl","Shift","S"]: key "S" with Control and Shift set. "Ctrl++" gives only ["Ctrl"], so
    /// "Ctrl" is looked up as the key name.
    /// </summary>
    private static KeyboardBinding ParseKeyboardBinding(string text)
    {
        var binding = new KeyboardBinding();

        var parts = text.Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries);

        if (parts.Length == 0)
        {
            _x_xx_______x__xx_.Error (LogManager.Messages.Format(DecodeText("\x00\x1d³\x00ÖíÁÙÁÁF·XYÙ×ÝÎÇù\x03\x05Ë©½\x009Ñ\x18-", "©´õ\u0007×Ûá'\u0004")), 1382);

            return null;
        }

        // The last piece is always taken as the key, and every earlier piece as a modifier.
        var keyName = parts[parts.Length - 1];

        // The key name must match a ConfigurationString exactly. SingleOrDefault throws if two
        // keys share that string.
        binding.Key = KeyboardKey.AllKeys.SingleOrDefault (key => key.ConfigurationString == keyName);

        if (binding.Key ==null)
        {
            _x_xx_______x__xx_.Warn (LogManager.Messages.Format(DecodeText("ï¯ë\u009FËÐ\u009E\u008D&c{o\u0002H\u0010A_)%7z\n\r\u0016V\u0014àîüíÉÁÇÐÎ", "vH£kÁ3\u0081á:\u000EýÜ"), keyName), 1390);

            return null;
        }

        if (parts.Length > 1)
        {
            for (var index = 0; index < parts.Length - 1; index++)
            {
                // Modifier words must match exactly. An unrecognised word is ignored and the
                // binding is still returned.
                switch (parts [index])
                {
                    case "Cmd":
                        binding.Modifiers |= KeyboardKeyModifiers.Command;
                        break;
                    case "Ctrl":
                        binding.Modifiers |= KeyboardKeyModifiers.Control;
                        break;
                    case "Alt":
                        binding.Modifiers |= KeyboardKeyModifiers.Alt;
                        break;
                    case "Shift":
                        binding.Modifiers |= KeyboardKeyModifiers.Shift;
                        break;
                }
            }
        }

        return binding;
    }

    /// <summary>
    /// Appends one fixed piece of text per flag that is set, always in the order Alt, Shift,
    /// Command, Control. With no flags set, the result is an empty string.
    /// </summary>
    private static string GetModifiersText(KeyboardKeyModifiers modifiers)
    {
        var text = "";

        if (modifiers.HasFlag(KeyboardKeyModifiers.Alt))
        {
            text += DecodeText("\u00157\u0016B", "äÃÔãË");
        }

        if (modifiers.HasFlag(KeyboardKeyModifiers.Shift))
        {
            text += DecodeText("R`fpi\u000F", "A\t5\u0081\u009B");
        }

        if (modifiers.HasFlag(KeyboardKeyModifiers.Command))
        {
            text += DecodeText("¤\u0083\u0091×", "ôÔÉÌäõÊ");
        }

        if (modifiers.HasFlag(KeyboardKeyModifiers.Control))
        {
            text += DecodeText("Æøáö\u008A", "DßÕ÷Ò");
        }

        return text;
    }

    /// <summary>
    /// The enabled state and checked state are read once, when the item is built. The click handler
    /// reuses the context that was created here.
    /// </summary>
    private static MenuItem CreateMenuItem(MenuEntry entry)
    {
        var context = new CommandContext (DesktopApp.Instance);

        MenuItem menuItem;

        if (entry.Command.IsChecked (context))
        {
            // The checkbox item is created unchecked and then marked checked.
            menuItem = MenuItems.CreateCheckBoxItem(entry.GetLabel(context), false);

            (menuItem as CheckBoxMenuItem).Checked = true;
        }
        else
        {
            menuItem = new MenuItem(entry.GetLabel(context));
        }

        if (entry.Command.CanExecute(context))
        {
            menuItem.Clicked += delegate { entry.Command.Execute(context); };
        }
        else
        {
            // A command that cannot execute gets no click handler and is shown disabled.
            menuItem.Sensitive = false;
        }

        var description = entry.Command.GetDescription(context);
        // The tooltip is set only when the description adds something beyond the label.
        if (description != menuItem.Label)
        {
            menuItem.ToolTip = description;
        }

        // Only the first keyboard binding becomes the displayed shortcut. Other bindings stay
        // active but are not shown.
        var keyboardBinding = entry.Command.Bindings.OfType<KeyboardBinding>().FirstOrDefault();

        if (keyboardBinding != null)
        {
            var shortcut = new KeyShortcut(keyboardBinding.Key, keyboardBinding.Modifiers);
            menuItem.Shortcut = shortcut;
        }

        return menuItem;
    }

    /// <summary>
    /// Returns an empty list for kinds not handled here. Some kinds can also return no item, for
    /// example when a builder returns null.
    /// </summary>
    private static List<MenuItem> CreateMenuItems(BrainWindow window, MenuEntry entry)
    {
        var menuItems = new List<MenuItem>();

        var context = new CommandContext(DesktopApp.Instance);

        switch (entry.Kind)
        {
            case MenuEntryKind.Command:
                // Two command names are expanded into a list of items instead of a single item.
                // The only difference between them is the boolean passed to CreateListItems.
                if (entry.Command.Name == DecodeText("Bj|h\r\u007F_\\P", "Ë±ÇÿÑðÛð"))
                {
                    menuItems.AddRange (CreateListItems(entry, true));
                }
                else if (entry.Command.Name == DecodeText("¶³\u000006\a,", "¶Söµ\u0017ÜË®9íé"))
                {
                    menuItems.AddRange (CreateListItems(entry, false));
                }
                else
                {
                    var commandItem = CreateMenuItem(entry);

                    menuItems.Add(commandItem);
                }

                break;
            case MenuEntryKind.Separator:
                var separatorItem = CreateSeparator();

                menuItems.Add(separatorItem);
                break;
            case MenuEntryKind.RecentItems:
                menuItems.AddRange (CreateRecentItems());
                break;
            case MenuEntryKind.NoteGeneration:
                // Note generation items are left out while a generation is running or waiting for
                // confirmation.
                if (!IsNoteGenerationInProgress && !IsNoteGenerationPendingConfirmation)
                {
                    menuItems.AddRange (CreateNoteGenerationItems());
                }
                break;
            case MenuEntryKind.Placeholder:
                var placeholderItem = new MenuItem(DecodeText("ç¿áìæ¼ë", "\u0095\u000EÖ|¥B"));

                menuItems.Add(placeholderItem);

                break;
            case MenuEntryKind.Layouts:
                {
                    var kindItem = CreateKindMenuItem(entry, entry.Kind);

                    if (kindItem != null)
                    {
                        menuItems.Add(kindItem);
                    }
                    break;
                }

            case MenuEntryKind.Views:
                {
                    var kindItem = CreateKindMenuItem(entry, entry.Kind);

                    if (kindItem != null)
                    {
                        menuItems.Add(kindItem);
                    }
                    break;
                }

            case MenuEntryKind.Zoom:
                {
                    var zoomItem = CreateZoomMenuItem(entry);

                    if (zoomItem != null)
                    {
                        menuItems.Add(zoomItem);
                    }

                    break;
                }

            case MenuEntryKind.TypeMenu:
            case MenuEntryKind.LinkTypeMenu:
                ThoughtType selectedType = null;

                // The selected thought's type is used first. Otherwise the type falls back to the
                // current target's DefaultType, and a null target gives ThoughtTypes.None. The
                // cast throws if the target is not a TypeSettings.
                if (BrainWindow.Current.Plex.HasSelectedThought)
                {
                    selectedType = BrainWindow.Current.Plex.SelectedThought.Type;
                }
                else
                {
                    selectedType = ((TypeSettings)Commands.Command.CurrentTarget)?.DefaultType ?? ThoughtTypes.None;
                }


                if (selectedType != null)
                {
                    var typeItem = CreateTypeMenuItem(entry, selectedType, entry.Kind == MenuEntryKind.LinkTypeMenu);

                    if (typeItem != null)
                    {
                        menuItems.Add(typeItem);
                    }
                }

                break;
            case MenuEntryKind.Fonts:
                // Unlike the Layouts, Views, Zoom and Plugins cases, the results of the font,
                // color, icon and help builders are added without a null check.
                menuItems.Add(CreateFontMenuItem(entry));
                break;
            case MenuEntryKind.Colors:
                menuItems.Add(CreateColorMenuItem(entry));
                break;
            case MenuEntryKind.Icons:
                menuItems.Add(CreateIconMenuItem(entry));
                break;
            case MenuEntryKind.Plugins:
                {
                    var pluginItem = CreatePluginMenuItem(entry);

                    if (pluginItem != null)
                    {
                        menuItems.Add(pluginItem);
                    }

                    break;
                }

            case MenuEntryKind.Help:
                menuItems.Add(CreateHelpMenuItem(entry));
                break;
            case MenuEntryKind.Submenu:
                var submenuItem = new MenuItem(entry.GetLabel(context))
                {
                    SubMenu = new BrainMenu()
                };

                // Each submenu gets its own id so that its open and close notifications can be
                // paired up.
                var submenuId = Guid.NewGuid();

                submenuItem.SubMenu.Opening += delegate
                {
                    OnSubmenuOpened(submenuId);

                    if (WelreLio.Platform.PlatformInfo.IsMac)
                    {
                        // On Mac, the open state is checked every 250 ms. The callback returns
                        // false once the submenu is no longer open, after reporting it closed, and
                        // true to keep polling.
                        UiTimer.Repeat(250, () =>
                        {
                            if (!submenuItem.IsSubMenuOpen)
                            {
                                OnSubmenuClosed(submenuId);

                                return false;
                            }

                            return true;
                        });
                    }
                };

                // Closing and disposing both report the close, so OnSubmenuClosed can run more
                // than once for the same id.
                submenuItem.SubMenu.Closed += delegate
                {
                    OnSubmenuClosed(submenuId);
                };

                submenuItem.SubMenu.Disposed += delegate
                {
                    OnSubmenuClosed(submenuId);
                };

                // The submenu starts with a single separator. Its real children are built each
                // time it opens.
                submenuItem.SubMenu.Items.Add(CreateSeparator());

                submenuItem.SubMenu.Opening += delegate
                {
                    // The children are rebuilt through FillSubmenu on every opening, so the
                    // commands' current state is read each time.
                    FillSubmenu(entry, submenuItem.SubMenu, entry.Children, window, true, true);
                };

                menuItems.Add(submenuItem);

                break;
        }

        return menuItems;
    }
}
