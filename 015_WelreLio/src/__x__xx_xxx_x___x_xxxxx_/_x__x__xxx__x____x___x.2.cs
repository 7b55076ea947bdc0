/*
 * Restores missing default keyboard shortcuts into the user's bindings, parses binding text into
 * keyboard bindings, formats modifier flags as text, and builds menu items from menu entries.
 * RestoreMissingDefaultBindings loads the default and user binding files with LoadBindings and
 * compares them. When it adds anything, it calls ApplyBindings and then SaveBindings.
 * CreateMenuItems turns one entry into zero or more items by its entry type. Command entries go
 * through CreateCommandMenuItem. Submenus are filled lazily by PopulateMenu when they open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Core.Logging;
using WelreLio.Model;
using static WelreLio.Platform;
using WelreLio.UI;
using WelreLio.__x__xx_xxx_x___x_xxxxx_.Commands;
using Xwt;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public partial class _x__x__xxx__x____x___x
    {
        /// <summary>
        /// Runs only when a user bindings file exists. Each default binding is matched against
        /// every user binding by key and modifiers. A default with no match is attached to its
        /// command, unless the user file already has an entry for that command. The file is saved
        /// only when at least one default was restored.
        /// </summary>
        public static void RestoreMissingDefaultBindings()
        {
            if (File.Exists(AppPaths.Current.GetUserBindingsPath()))
            {
                string userPath = AppPaths.Current.GetUserBindingsPath();
                string defaultPath = AppPaths.Current.GetDefaultBindingsPath();
                Dictionary<AppCommand, IInputBinding> defaultBindings = LoadBindings(defaultPath);
                Dictionary<AppCommand, IInputBinding> userBindings = LoadBindings(userPath);
                bool changed = false;
                foreach (IInputBinding defaultBinding in defaultBindings.Values)
                {
                    KeyboardBinding defaultKey = defaultBinding as KeyboardBinding;
                    bool found = false;
                    foreach (IInputBinding userBinding in userBindings.Values)
                    {
                        KeyboardBinding userKey = userBinding as KeyboardBinding;
                        // The match ignores which command owns the binding. A default shortcut
                        // counts as present even if the user gave that same key combination to a
                        // different command.
                        if (defaultKey.Key == userKey.Key && defaultKey.Modifiers == userKey.Modifiers)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        // Recovers the command that owns this default binding by scanning the
                        // dictionary for the entry whose value is this same binding object.
                        AppCommand command = defaultBindings.Keys.FirstOrDefault(c => defaultBindings[c] == defaultBinding);
                        // A command the user already binds to any key is left alone, so a
                        // deliberate remapping is not overridden by the default.
                        if (command != null && !userBindings.Keys.Contains(command))
                        {
                            // The key is added to the command's own Bindings list, not to the
                            // userBindings dictionary.
                            command.Bindings.Add(defaultKey);
                            _x__xx_x__xx_xx________x.Info(LogText.Format(Decrypt("!\u0003\n\u0010\u0018£áôáýÉÌÆßâ\u00A0¾§«\u0091Ì\u0091\u0093lmyyy\u0005J\\Ha", "×¦\u00A0AùB\u0091\u0082f\\R") + command.Name));
                            changed = true;
                        }
                    }
                }
                // When no default was restored, nothing is reapplied or written.
                if (changed)
                {
                    ApplyBindings();
                    SaveBindings(userPath);
                }
            }
        }

        /// <summary>
        /// Splits binding text into a device and a value using the named groups of the
        /// _xxx_x__x___x_x_xx_xx__ regex. Text ending with a particular suffix is treated as
        /// escaped: one replacement is applied before matching, and another is applied to the
        /// captured value afterwards. Only the "Keyboard" device is parsed; any other device is
        /// logged as a warning and yields null.
        /// </summary>
        private static IInputBinding ParseBinding(string text)
        {
            bool escaped = false;
            if (text.EndsWith(Decrypt("\\#Ø", "YÙ\u001D'"), StringComparison.InvariantCulture))
            {
                escaped = true;
                text = text.Replace(Decrypt("ð¿´", "ü§£\u0093Xò,í"), Decrypt("\u00ADñÉ", ":Q\u0018â\u000C¢Å)ÕWB\u0080w"));
            }
            // On a failed match the group values are empty strings, so device is not "Keyboard"
            // and the code falls through to the warning and null.
            Match match = _xxx_x__x___x_x_xx_xx__.Match(text);
            string device = match.Groups[Decrypt("NXXJ", "^1\u0080\n¼ÀP§ëøÈ\"")].Value;
            string value = match.Groups[Decrypt("`\\(>7", "")].Value;
            if (escaped)
            {
                value = value.Replace(Decrypt("q\u001D", "\u0005úÚ\u007FÁö3"), Decrypt("Ø§", "Ø+\u008Bd~?¢¡"));
            }
            if (device == "Keyboard")
            {
                return ParseKeyboardBinding(value);
            }
            _x__xx_x__xx_xx________x.Warning(LogText.Format(Decrypt("", "Á\t«º)c\u0091Ê}¾:N\u0088("), device));
            return null;
        }

        /// <summary>
        /// Treats the last '+'-separated piece as the key name and every earlier piece as a
        /// modifier. For example, "Ctrl+Shift+X" gives the parts [Ctrl, Shift, X], key X, and
        /// modifiers Control|Shift. Modifier names outside the four cases are skipped without any
        /// message. Returns null when there are no parts or the key name is unknown.
        /// </summary>
        private static KeyboardBinding ParseKeyboardBinding(string text)
        {
            KeyboardBinding binding = new KeyboardBinding();
            // Empty pieces are dropped, so text made only of plus signs gives zero parts and hits
            // the error branch below.
            string[] parts = text.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                _x__xx_x__xx_xx________x.Error(LogText.Format(Decrypt("ôÕÏ²´ô°\u0087\u0090Ð\u0094\u0091ko}uC]YXPe*</\u000F\u000C", "Éãz\u0089|¿¤\u0089Ü")));
                return null;
            }
            string keyName = parts[parts.Length - 1];
            // SingleOrDefault throws if two keys share the same ConfigurationString, and yields
            // null if none has it.
            binding.Key = KeyboardKey.AllKeys.SingleOrDefault(k => k.ConfigurationString == keyName);
            if (binding.Key == null)
            {
                _x__xx_x__xx_xx________x.Warning(LogText.Format(Decrypt("q!Q\u0015MV\u0014÷«üöÔ\u0087Ï\u0095Ê¢¦¸¼ÿ\u008D\u0088\u008DÛjntvkOK]^0", "%g\u00933Ù@"), keyName));
                return null;
            }
            if (parts.Length > 1)
            {
                // Modifier flags are OR-ed together, so repeating a modifier such as "Ctrl+Ctrl+X"
                // has no extra effect.
                for (int i = 0; i < parts.Length - 1; i++)
                {
                    switch (parts[i])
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
        /// Appends one fixed piece of text per set flag, always in the order Alt, Shift, Command,
        /// Control, whatever order the binding text used. With no flags set, the result is an empty
        /// string.
        /// </summary>
        private static string ModifiersToString(KeyboardKeyModifiers modifiers)
        {
            string text = "";
            if (modifiers.HasFlag(KeyboardKeyModifiers.Alt))
            {
                text += Decrypt("&\u0002\u0001W", "");
            }
            if (modifiers.HasFlag(KeyboardKeyModifiers.Shift))
            {
                text += Decrypt("«hnha7", "J´\u0093f");
            }
            if (modifiers.HasFlag(KeyboardKeyModifiers.Command))
            {
                text += Decrypt("\u008C»¹Ï", "á6&\u0091°a;Kã\u00911D");
            }
            if (modifiers.HasFlag(KeyboardKeyModifiers.Control))
            {
                text += Decrypt("ôÊ·\u00A0ø", "\u0014\u0097KÀ");
            }
            return text;
        }

        /// <summary>
        /// Builds a single item for a command entry. A checked command becomes a checkbox item. A
        /// command that cannot execute gets an insensitive item with no click handler. The tooltip
        /// is set only when it differs from the label. The command's first keyboard binding becomes
        /// the shortcut.
        /// </summary>
        private static MenuItem CreateCommandMenuItem(MenuEntry entry)
        {
            // This one context is used for IsChecked, CanExecute, the label and the tooltip, and
            // is captured by the click handler for Execute.
            CommandContext context = new CommandContext(CommandSource.Menu);
            MenuItem item;
            if (entry.Command.IsChecked(context))
            {
                // The checkbox item is created unchecked and then marked checked.
                item = MenuFactory.CreateCheckBoxMenuItem(entry.GetLabel(context), false);
                (item as CheckBoxMenuItem).Checked = true;
            }
            else
            {
                item = new MenuItem(entry.GetLabel(context));
            }
            // CanExecute is evaluated once, when the item is built. The item's enabled state
            // reflects that moment, not the moment of the click.
            if (entry.Command.CanExecute(context))
            {
                item.Clicked += (sender, e) =>
                {
                    entry.Command.Execute(context);
                };
            }
            else
            {
                item.Sensitive = false;
            }
            string toolTip = entry.Command.GetToolTip(context);
            if (toolTip != item.Label)
            {
                item.ToolTip = toolTip;
            }
            // Only the first keyboard binding is shown as the shortcut; any further bindings are
            // not displayed.
            KeyboardBinding binding = entry.Command.Bindings.OfType<KeyboardBinding>().FirstOrDefault();
            if (binding != null)
            {
                KeyShortcut shortcut = new KeyShortcut(binding.Key, binding.Modifiers);
                item.Shortcut = shortcut;
            }
            return item;
        }

        /// <summary>
        /// Returns a list because some entry types expand to several items (recent items, list
        /// items). Others can add nothing, for example while note generation is busy or when a
        /// helper returns null.
        /// </summary>
        private static List<MenuItem> CreateMenuItems(MainWindow window, MenuEntry entry)
        {
            MenuItem item;
            List<MenuItem> items = new List<MenuItem>();
            CommandContext context = new CommandContext(CommandSource.Menu);
            MenuItem modeItem;
            MenuEntryType type = entry.Type;
            switch (type)
            {
                case MenuEntryType.Command:
                    if (entry.Command.Name == Decrypt("", ""))
                    {
                        // This branch and the next one hand the entry to CreateListItems, with the
                        // flag true or false respectively, instead of building a single command
                        // item.
                        items.AddRange(CreateListItems(entry, true));
                    }
                    else if (entry.Command.Name == Decrypt("Äìæâ³öÎÖÖ", "|\"\u0088Zj\u000E]#©\\\u0010øýS"))
                    {
                        items.AddRange(CreateListItems(entry, false));
                    }
                    else
                    {
                        item = CreateCommandMenuItem(entry);
                        items.Add(item);
                    }
                    break;
                case MenuEntryType.Separator:
                    item = CreateSeparatorItem();
                    items.Add(item);
                    break;
                case MenuEntryType.RecentItems:
                    items.AddRange(CreateRecentItems());
                    break;
                case MenuEntryType.NoteGeneration:
                    // Note generation items are left out while generation runs or awaits
                    // confirmation.
                    if (!IsNoteGenerationInProgress && !IsNoteGenerationPendingConfirmation)
                    {
                        items.AddRange(CreateNoteGenerationItems());
                    }
                    break;
                case MenuEntryType.Label:
                    item = new MenuItem(Decrypt("", "6Î_\u0001êÉü\u008C"));
                    items.Add(item);
                    break;
                case MenuEntryType.ViewMode:
                    MenuItem viewModeItem = CreateModeItem(entry, entry.Type);
                    if (viewModeItem != null)
                    {
                        items.Add(viewModeItem);
                    }
                    break;
                case MenuEntryType.LayoutMode:
                    modeItem = CreateModeItem(entry, entry.Type);
                    if (modeItem != null)
                    {
                        items.Add(modeItem);
                    }
                    break;
                case MenuEntryType.Extension:
                    MenuItem extensionItem = CreateExtensionItem(entry);
                    if (extensionItem != null)
                    {
                        items.Add(extensionItem);
                    }
                    break;
                case MenuEntryType.Thought:
                case MenuEntryType.ThoughtAlternate:
                    // Uses the active selection when the brain is open. Otherwise it uses the
                    // thought from the last command context, falling back to
                    // BrainSession.DefaultThought. With no thought at all, the entry adds nothing.
                    Thought thought = null;
                    if (MainWindow.Active.Brain.IsOpen)
                    {
                        thought = MainWindow.Active.Brain.Selection.ActiveThought;
                    }
                    else
                    {
                        thought = ((ThoughtContext)AppCommand.LastContext)?.Thought ?? BrainSession.DefaultThought;
                    }
                    if (thought != null)
                    {
                        // The ThoughtAlternate entry type is what sets the boolean passed to
                        // CreateThoughtItem.
                        MenuItem thoughtItem = CreateThoughtItem(entry, thought, entry.Type == MenuEntryType.ThoughtAlternate);
                        if (thoughtItem != null)
                        {
                            items.Add(thoughtItem);
                        }
                    }
                    break;
                case MenuEntryType.Theme:
                    items.Add(CreateThemeItem(entry));
                    break;
                case MenuEntryType.Zoom:
                    items.Add(CreateZoomItem(entry));
                    break;
                case MenuEntryType.Font:
                    items.Add(CreateFontItem(entry));
                    break;
                case MenuEntryType.Account:
                    {
                        MenuItem accountItem = CreateAccountItem(entry);
                        if (accountItem != null)
                        {
                            items.Add(accountItem);
                        }
                        break;
                    }
                case MenuEntryType.Help:
                    items.Add(CreateHelpItem(entry));
                    break;
                case MenuEntryType.SubMenu:
                    item = new MenuItem(entry.GetLabel(context));
                    item.SubMenu = new ThemedMenu();
                    {
                        // A fresh Guid identifies this submenu to RegisterOpenMenu and
                        // UnregisterOpenMenu. Both Closed and Disposed unregister it, so
                        // UnregisterOpenMenu can be called more than once for the same id.
                        Guid menuId = Guid.NewGuid();
                        item.SubMenu.Opening += (sender, e) =>
                        {
                            RegisterOpenMenu(menuId);
                            if (OSInfo.IsLinux)
                            {
                                // On Linux, a 250 ms repeating callback checks IsSubMenuOpen. It
                                // unregisters the menu and returns false once the submenu reports
                                // closed, and returns true while it stays open.
                                UiTimer.Repeat(250, () =>
                                {
                                    if (!item.IsSubMenuOpen)
                                    {
                                        UnregisterOpenMenu(menuId);
                                        return false;
                                    }
                                    return true;
                                });
                            }
                        };
                        item.SubMenu.Closed += (sender, e) =>
                        {
                            UnregisterOpenMenu(menuId);
                        };
                        item.SubMenu.Disposed += (sender, e) =>
                        {
                            UnregisterOpenMenu(menuId);
                        };
                    }
                    // Only a separator is added here. The real children are added by PopulateMenu,
                    // called from the Opening handler below whenever the submenu opens.
                    item.SubMenu.Items.Add(CreateSeparatorItem());
                    item.SubMenu.Opening += (sender, e) =>
                    {
                        PopulateMenu(entry, item.SubMenu, entry.Children, window, true, true);
                    };
                    items.Add(item);
                    break;
            }
            // The list can be empty when the entry type produced nothing.
            return items;
        }
    }
}
