/*
 * Turns shortcut configuration text into keyboard shortcuts on commands, and builds Xwt menu items
 * from menu entries. ApplyUserShortcuts loads the default and user shortcut maps. It adds default
 * shortcuts back to commands when the user map uses neither the key combination nor the command,
 * and if any were added it reloads the defaults and applies the user file again. ParseInputBinding
 * pulls a binding type and shortcut text out with a regular expression and hands keyboard ones to
 * ParseKeyboardShortcut, which splits on '+' into modifiers and a final key. CreateMenuItems
 * dispatches on a menu entry's kind, uses CreateMenuItem for plain commands, and wires each
 * submenu to register itself while open and to fill itself on every opening.
 */
namespace WelreLio.Desktop {
    using System.Linq;

    public partial class Program {
        /// <summary>Keeps those default keyboard shortcuts that the user configuration neither reuses nor assigns to another shortcut.</summary>
        public static void ApplyUserShortcuts() {
            // The merge runs only when a user shortcuts file exists; without one nothing is loaded
            // or changed here.
            if (System.IO.File.Exists(AppConfiguration.Files.GetUserShortcutsFile())) {
                var userShortcuts = AppConfiguration.Files.GetUserShortcutsFile();
                var defaultShortcuts = AppConfiguration.Files.GetDefaultShortcutsFile();
                // Both maps are read with their keys as commands (each key has InputBindings and
                // Name) and their values as bindings.
                var defaultInputBindings = LoadInputBindings(defaultShortcuts);
                var userInputBindings = LoadInputBindings(userShortcuts);
                // Set once any default binding is added to a command; it alone decides whether the
                // reload after the loop runs.
                var hasContradictoryDefaultBindingBeenRemoved = false;

                // Each default binding is compared against every user binding, so the work grows
                // with the product of the two counts.
                foreach (var defaultBinding in defaultInputBindings.Values) {
                    var defaultKeyboardShortcut = defaultBinding as KeyboardShortcut;
                    var isOnUserMap = false;

                    foreach (var userBinding in userInputBindings.Values) {
                        // A match needs the same key and the same modifier set, so Ctrl+K in the
                        // defaults and Ctrl+Shift+K in the user file count as different, and the
                        // default stays a candidate.
                        if (defaultKeyboardShortcut.Key == (userBinding as KeyboardShortcut).Key
                            && defaultKeyboardShortcut.Modifiers == (userBinding as KeyboardShortcut).Modifiers) {
                            isOnUserMap = true;

                            break;
                        }
                    }

                    if (!isOnUserMap) {
                        // Finds the command that owns this default binding by scanning the default
                        // map for the entry whose value is this binding; the first such key wins.
                        var contradictoryDefaultCommand = defaultInputBindings.Keys.FirstOrDefault(key => defaultInputBindings[key] == defaultBinding);

                        // The binding is added only when the user map does not mention that
                        // command at all. Example: if the defaults bind Save to Ctrl+S and the
                        // user file binds Save to Ctrl+Alt+S, Ctrl+S is unused by the user, but
                        // Save is in the user map, so nothing is added.
                        if (contradictoryDefaultCommand != null && !userInputBindings.Keys.Contains(contradictoryDefaultCommand)) {
                            contradictoryDefaultCommand.InputBindings.Add(defaultBinding as KeyboardShortcut);

                            _x_xx_xx__xx_x__xx__x_x_.Info(
                                WelreLio.Sys.Logging.LogMessage.Format(
                                    DecodeText("4\u0018çïõ¸ôÃÔÖÔ£»´÷·\u008B\u009C\u0086\u008E\"kyyzLBT\u001A''=v", "")
                                    + contradictoryDefaultCommand.Name,
                                    System.Array.Empty<object>())
                            );

                            hasContradictoryDefaultBindingBeenRemoved = true;
                        }
                    }
                }

                // The reload and the reapply happen once after the loop, not once per added
                // binding, and the user file is applied after the reload.
                if (hasContradictoryDefaultBindingBeenRemoved) {
                    ReloadDefaultShortcuts();

                    ApplyShortcutsFile(userShortcuts);
                }
            }
        }

        /// <summary>Parses key bindings specified by string.</summary>
        /// <param name="bindingText">Key binding in string format.</param>
        /// <returns>The input binding, or null if parsing failed.</returns>
        private static IInputBinding ParseInputBinding(string bindingText) {
            // Set when the text ends with a particular suffix; the text is then rewritten before
            // the pattern runs, and the captured shortcut gets a second replacement after
            // matching.
            var isAlternative = false;

            if (bindingText.EndsWith(DecodeText("Î±®", "TÑ[dj«ä[yô%ò"), System.StringComparison.InvariantCulture)) {
                isAlternative = true;
                bindingText = bindingText.Replace(DecodeText("\u0099ä\u009D", ".\u008F,È"), DecodeText("Ë\u009B³", ""));
            }

            // If the pattern does not match, both named groups report an empty Value, so type
            // differs from "Keyboard" and the method logs a warning and returns null instead of
            // throwing.
            var match = _x_xx_x_xxxx____xxx_.Match(bindingText);
            var type = match.Groups[DecodeText("\u00102\"<", "x\u000CðÎA|M")].Value;
            var shortcut = match.Groups[DecodeText("æÖÒ°©", "")].Value;

            if (isAlternative) {
                shortcut = shortcut.Replace(DecodeText("\u00A0î", "ü(>(¢¬æ"), DecodeText("\u001D`", ""));
            }

            // The comparison is ordinal and case-sensitive, so only the exact word Keyboard is
            // accepted; every other type, including a failed match, falls through to the warning
            // below.
            if (type == "Keyboard") {
                return ParseKeyboardShortcut(shortcut);
            }

            _x_xx_xx__xx_x__xx__x_x_.Warn(
                WelreLio.Sys.Logging.LogMessage.Format(
                    DecodeText("~\u0018Z\u000CZ_ïþ´õÍÝ\u0090Ö\u009E³\u00AD¿³\u0085È\u008D\u009F\u0093ae}}\u0001\\VFX", "%@T¢pO\u0090\u0096"), new object[] { type }));

            return null;
        }

        /// <summary>Parses a key bindings string in Xwt key format.</summary>
        /// <param name="shortcutText">The string, e. g. 'Cmd+Ctrl+K'.</param>
        /// <returns>The input binding.</returns>
        private static KeyboardShortcut ParseKeyboardShortcut(string shortcutText) {
            var keyboardShortcut = new KeyboardShortcut();
            // Empty entries are dropped, so "Ctrl++" yields just ["Ctrl"], and "Ctrl" is then
            // looked up as the key; an empty or all-'+' string yields no tokens and takes the
            // error path.
            var keyAndModifiers = shortcutText.Split(new char[] { '+' }, System.StringSplitOptions.RemoveEmptyEntries);

            if (keyAndModifiers.Length == 0) {
                _x_xx_xx__xx_x__xx__x_x_.Error(WelreLio.Sys.Logging.LogMessage.Format(
                    DecodeText("", "\u0097Rw~¬\u008D"), System.Array.Empty<object>()));

                return null;
            }

            // The last token is always the key and all tokens before it are modifiers:
            // "Cmd+Ctrl+K" gives the key "K" and the modifier tokens "Cmd" and "Ctrl".
            var key = keyAndModifiers[keyAndModifiers.Length - 1];

            // Lookup is by exact ConfigurationString; SingleOrDefault returns null when no key
            // matches and throws InvalidOperationException if two keys share the string.
            keyboardShortcut.Key = Xwt.KeyboardKey.AllKeys.SingleOrDefault(
                keyboardKey => keyboardKey.ConfigurationString == key);

            if (keyboardShortcut.Key == null) {
                _x_xx_xx__xx_x__xx__x_x_.Warn(WelreLio.Sys.Logging.LogMessage.Format(
                    DecodeText("Ó\u00830z,5uP\n_WKf,t-\u0003\u0005\u0019\u0013^îéêºÈÌÊØÉ\u00AD\u00AD»¼\u0092", ""), new object[] { key }));

                return null;
            }

            if (keyAndModifiers.Length > 1) {
                for (var i = 0; i < keyAndModifiers.Length - 1; i++) {
                    // Tokens are OR-ed into Modifiers, so order and repetition make no difference
                    // ("Ctrl+Cmd+K" gives the same Super | Control as "Cmd+Ctrl+K"), and
                    // unrecognised tokens are skipped without failing the parse.
                    switch (keyAndModifiers[i]) {
                        case "Cmd":
                            keyboardShortcut.Modifiers |= Xwt.KeyboardKeyModifiers.Super;

                            break;
                        case "Ctrl":
                            keyboardShortcut.Modifiers |= Xwt.KeyboardKeyModifiers.Control;

                            break;
                        case "Alt":
                            keyboardShortcut.Modifiers |= Xwt.KeyboardKeyModifiers.Alt;

                            break;
                        case "Shift":
                            keyboardShortcut.Modifiers |= Xwt.KeyboardKeyModifiers.Shift;

                            break;
                    }
                }
            }

            return keyboardShortcut;
        }

        /// <summary>Converts a set of modifiers into a string representation.</summary>
        /// <param name="modifiers">The modifiers.</param>
        /// <returns>The string representation.</returns>
        private static string ModifiersToString(Xwt.KeyboardKeyModifiers modifiers) {
            // Starts empty, so a value with no flags set produces an empty string.
            var keyboardModifiers = "";

            // Pieces are appended in the fixed order Alt, Shift, Super, Control, whatever order
            // the flags were combined in, so equal flag sets always give the same string.
            if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.Alt)) {
                keyboardModifiers += DecodeText("#\u0005\u0004\\", "bF\u001A\u009Fø´");
            }

            if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.Shift)) {
                keyboardModifiers += DecodeText("\u0010\"8>+M", "");
            }

            if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.Super)) {
                keyboardModifiers += DecodeText("fAW\u0011", "mhée\u0013ú'ëõ«\u000B");
            }

            if (modifiers.HasFlag(Xwt.KeyboardKeyModifiers.Control)) {
                keyboardModifiers += DecodeText("3\u0003\u000Cé§", "\u001DáR\u001FàÅkun");
            }

            return keyboardModifiers;
        }

        /// <summary>
        /// Creates a basic menu item.
        /// </summary>
        /// <returns>The menu item.</returns>
        private static Xwt.MenuItem CreateMenuItem(MenuEntry menuEntry) {
            // One context is shared by the checked test, the label, CanExecute, the tooltip and
            // the click handler, so the item reflects the command's state when it is built.
            var context = new CommandContext(CommandSource.Menu);
            Xwt.MenuItem menuItem;

            // A checkbox item is made only when the command reports checked: it is created
            // unchecked and then set to true, while unchecked commands get a plain item with no
            // check box.
            if (menuEntry.Command.IsChecked(context)) {
                menuItem = MenuItemFactory.CreateCheckBoxItem(menuEntry.GetLabel(context), false);
                ((object)menuItem as Xwt.CheckBoxMenuItem).Checked = true;
            } else {
                menuItem = new Xwt.MenuItem(menuEntry.GetLabel(context));
            }

            // Executability is checked once here. A command that cannot run at build time gets a
            // disabled item with no click handler, and one that can keeps its handler even if it
            // later becomes unavailable.
            if (menuEntry.Command.CanExecute(context)) {
                menuItem.Clicked += (sender, e) => menuEntry.Command.Execute(context);
            } else {
                menuItem.Sensitive = false;
            }

            var tooltip = menuEntry.Command.GetToolTip(context);

            // The tooltip is skipped when it equals the label, so hovering does not repeat the
            // item's own text.
            if (tooltip != menuItem.Label) {
                menuItem.ToolTip = tooltip;
            }

            // Only the command's first keyboard shortcut is shown on the item; further keyboard
            // bindings and other kinds of binding are not displayed.
            var commandKeyboardShortcut = menuEntry.Command.InputBindings.OfType<KeyboardShortcut>().FirstOrDefault();

            if (commandKeyboardShortcut != null) {
                var keyboardShortcutMenu = new Xwt.KeyShortcut(
                    commandKeyboardShortcut.Key,
                    commandKeyboardShortcut.Modifiers
                );

                menuItem.Shortcut = keyboardShortcutMenu;
            }

            return menuItem;
        }

        /// <summary>
        /// Creates multiple menu items representing commands.
        /// </summary>
        /// <returns>The menu items.</returns>
        private static System.Collections.Generic.List<Xwt.MenuItem> CreateMenuItems(MainWindow window, MenuEntry entry) {
            // Returns a list because a kind may expand to several items or to none; a kind the
            // switch does not handle yields an empty list.
            var menuItems = new System.Collections.Generic.List<Xwt.MenuItem>();
            var context = new CommandContext(CommandSource.Menu);

            switch (entry.Kind) {
                case MenuEntryKind.Command: {
                    // Two specific command names expand into toggle items that differ only in the
                    // boolean passed; every other command becomes one item from CreateMenuItem.
                    if (entry.Command.Name == DecodeText("`HZNo\u001D!22", "ÐÚ&S\u001B\u0002&Ú!\u00A0Ã4")) {
                        menuItems.AddRange(CreateToggleItems(entry, true));
                    } else if (entry.Command.Name == DecodeText("y'#%v\r\u0003\t\u001B", "òÈK5\u008F")) {
                        menuItems.AddRange(CreateToggleItems(entry, false));
                    } else {
                        var menuItem = CreateMenuItem(entry);

                        menuItems.Add(menuItem);
                    }

                    break;
                }
                case MenuEntryKind.Separator: {
                    var menuItem = CreateSeparator();

                    menuItems.Add(menuItem);

                    break;
                }
                case MenuEntryKind.Recent: {
                    menuItems.AddRange(CreateRecentItems());

                    break;
                }
                case MenuEntryKind.NoteGeneration: {
                    // Note generation items are left out entirely while a generation is running or
                    // waiting for confirmation.
                    if (!IsNoteGenerationInProgress && !IsNoteGenerationPendingConfirmation) {
                        menuItems.AddRange(CreateNoteGenerationItems());
                    }

                    break;
                }
                case MenuEntryKind.Heading: {
                    var menuItem = new Xwt.MenuItem(DecodeText("hHdkjxid\t\0\u0018))=U0ÊÙÅå", "×²í\u009A\u001C"));

                    menuItems.Add(menuItem);

                    break;
                }
                case MenuEntryKind.Bookmarks: {
                    // Bookmarks and History share CreateListItem, which gets the kind to tell them
                    // apart; a null result adds nothing.
                    var menuItem = CreateListItem(entry, entry.Kind);

                    if (menuItem != null) {
                        menuItems.Add(menuItem);
                    }

                    break;
                }
                case MenuEntryKind.History: {
                    var menuItem = CreateListItem(entry, entry.Kind);

                    if (menuItem != null) {
                        menuItems.Add(menuItem);
                    }

                    break;
                }
                case MenuEntryKind.Extension: {
                    var menuItem = CreateExtensionItem(entry);

                    if (menuItem != null) {
                        menuItems.Add(menuItem);
                    }

                    break;
                }
                case MenuEntryKind.Brain:
                case MenuEntryKind.BrainDetailed: {
                    WelreLio.Model.Brain brain = null;

                    // The brain comes from the current selection first, then from the command
                    // context, and from BrainManager.DefaultBrain when the context is null; the
                    // explicit cast throws if the context holds some other type.
                    if (MainWindow.Current.Session.HasSelection) {
                        brain = MainWindow.Current.Session.Selection.Brain;
                    } else {
                        brain = ((WelreLio.Model.BrainView)Commands.Command.Context)?.Brain ?? BrainManager.DefaultBrain;
                    }

                    // If no brain is found at all, these kinds add no item.
                    if (brain != null) {
                        var menuItem = CreateBrainItem(entry, brain, entry.Kind == MenuEntryKind.BrainDetailed);

                        if (menuItem != null) {
                            menuItems.Add(menuItem);
                        }
                    }

                    break;
                }
                case MenuEntryKind.View: {
                    // View, Layout, Theme and Zoom results are added as returned, with no null
                    // filtering.
                    menuItems.Add(CreateViewItem(entry));

                    break;
                }
                case MenuEntryKind.Layout: {
                    menuItems.Add(CreateLayoutItem(entry));

                    break;
                }
                case MenuEntryKind.Theme: {
                    menuItems.Add(CreateThemeItem(entry));

                    break;
                }
                case MenuEntryKind.Window: {
                    var menuItem = CreateWindowItem(entry);

                    if (menuItem != null) {
                        menuItems.Add(menuItem);
                    }

                    break;
                }
                case MenuEntryKind.Zoom: {
                    menuItems.Add(CreateZoomItem(entry));

                    break;
                }
                case MenuEntryKind.SubMenu: {
                    var menuItem = new Xwt.MenuItem(entry.GetLabel(context)) { SubMenu = new DynamicMenu() };
                    // Each submenu gets its own identifier, so the open-menu registry tracks it
                    // separately from other open submenus.
                    var openMenuId = System.Guid.NewGuid();

                    menuItem.SubMenu.Opening += (sender, e) => {
                        RegisterOpenMenu(openMenuId);

                        // On Mac the submenu is also polled through UiTimer.Repeat with an
                        // interval of 250. The callback unregisters and returns false once the
                        // submenu is no longer open, and returns true to keep polling while it
                        // stays open.
                        if (WelreLio.Runtime.Platform.IsMac) {
                            UiTimer.Repeat(250, () => {
                                if (!menuItem.IsSubMenuOpen) {
                                    UnregisterOpenMenu(openMenuId);

                                    return false;
                                }

                                return true;
                            });
                        }
                    };

                    // Both Closed and Disposed unregister, so the identifier is dropped whichever
                    // ends the submenu; the Mac polling may unregister the same identifier as
                    // well.
                    menuItem.SubMenu.Closed += (sender, e) => UnregisterOpenMenu(openMenuId);

                    menuItem.SubMenu.Disposed += (sender, e) => UnregisterOpenMenu(openMenuId);

                    // The submenu starts with a single separator, so it has an item before its
                    // first opening; its real contents come from PopulateMenu.
                    menuItem.SubMenu.Items.Add(CreateSeparator());

                    // Attached after the registration handler, so the menu is registered before it
                    // is filled. It runs on every opening with the entry's children, the window
                    // and two true flags.
                    menuItem.SubMenu.Opening += (sender, e) => {
                        PopulateMenu(entry, menuItem.SubMenu, entry.Children, window, true, true);
                    };

                    menuItems.Add(menuItem);

                    break;
                }
            }

            return menuItems;
        }
    }
}
