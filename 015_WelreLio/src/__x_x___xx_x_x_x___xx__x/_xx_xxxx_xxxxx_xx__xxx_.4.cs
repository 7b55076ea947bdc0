/*
 * Builds context menus for changing the type of the active thought or of the selected thoughts,
 * and for applying a numbered action to a selection. It also searches commands by title and moves
 * the search selection with the arrow keys. The type menus list a fixed "no type" entry and an
 * edit entry, then a separator, then the type tree walked depth first, with the current type shown
 * as a check item. Write access is read when a menu is built and greys out items; selection items
 * check access again when clicked. Menu items pass through the shared style method before they are
 * added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Collections;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Views;
using Xwt;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public partial class _xx_xxxx_xxxxx_xx__xxx_
    {
        /// <summary>
        /// Builds the type submenu for the active thought. With no active thought it returns the
        /// bare item with no SubMenu set, so callers must not assume a submenu exists. A null
        /// TypeId counts as Guid.Empty, which means "no type".
        /// </summary>
        private static MenuItem __xxxxx_x_________(ValviDex.Helpers.TransformedThoughtFreezedContent.ThoughtNameReplacingAlgorithm context)
        {
            BrainView view = WelreLioWindow.ActiveView;
            MenuItem typeMenu = new MenuItem(Localization.GetText(_xx_xx__x_xx__x_xx___x_("\u00A0\u0091\u0095v$EaoC", "Æ'\u001Dâ³£Û¦"), 0, false));
            if (view.Brain.ActiveThought == null)
            {
                return typeMenu;
            }
            typeMenu.SubMenu = new BorderlessMainMenu();
            Guid currentTypeId = view.Brain.ActiveThought.TypeId ?? Guid.Empty;
            MenuItem noTypeItem;
            string noTypeLabel = Localization.GetText(_xx_xx__x_xx__x_xx___x_("øª«½·¸È¹\u009C\u0094vmylOTBD^0=92-K9\u001D\u000Eøøêò", ""), 0, false);
            // Access is read once, when the menu is built, so an item that is enabled or greyed
            // here keeps that state until the menu is rebuilt.
            bool canEdit = view.HasAccess(AccessRight.Write, view.Brain.ActiveThought.Id);
            // With no current type, the "no type" entry is shown checked, because it is the
            // current choice.
            if (currentTypeId == Guid.Empty)
            {
                noTypeItem = MenuItemFactory.CreateCheckItem(noTypeLabel, true);
                if (canEdit)
                {
                    noTypeItem.Clicked += delegate
                    {
                    };
                }
                else
                {
                    noTypeItem.Sensitive = false;
                }
            }
            else
            {
                noTypeItem = new MenuItem(noTypeLabel);
                if (canEdit)
                {
                    // With a type set, choosing this entry clears the type by assigning
                    // Guid.Empty.
                    noTypeItem.Clicked += delegate
                    {
                        view.SetThoughtType(view.Brain.ActiveThought.Id, Guid.Empty);
                    };
                }
                else
                {
                    noTypeItem.Sensitive = false;
                }
            }
            _x_x_x__x__x__x_x__x__x_(noTypeItem);
            typeMenu.SubMenu.Items.Add(noTypeItem);
            MenuItem editTypesItem = new MenuItem(Localization.GetText(_xx_xx__x_xx__x_xx___x_("", ""), 0, false));
            if (canEdit)
            {
                editTypesItem.Clicked += delegate
                {
                    // Without a full license only a message is shown, and the settings window is
                    // not opened.
                    if (!WelreLioWindow.HasFullLicense)
                    {
                        WelreLioWindow.Messages.ShowMessage(
                            Localization.GetText(_xx_xx__x_xx__x_xx___x_("\u0091¬\u0080\u0089¶\u009Ek}yxp\u000ByC]3)+3\t\u000B;\0\u0016", ".\\ýO#ãY"), 0, false),
                            Localization.GetText(_xx_xx__x_xx__x_xx___x_("", ""), 0, false));
                        return;
                    }
                    SettingsWindow settingsWindow = new SettingsWindow(WelreLioWindow.MainWindow, view, view.Brain.ActiveThought);
                    settingsWindow.Open();
                };
            }
            else
            {
                editTypesItem.Sensitive = false;
            }
            _x_x_x__x__x__x_x__x__x_(editTypesItem);
            typeMenu.SubMenu.Items.Add(editTypesItem);
            typeMenu.SubMenu.Items.Add(_xx_______xx__xx____xxxx());
            EntityTrees.TypeTree typeTree = view.GetThoughtTypes();
            // The recursion starts at the root's children with an empty label prefix, so top-level
            // types are not indented.
            _xxxx___xxx_xxxxxx_xxx(typeMenu, typeTree.Root.Children, "", currentTypeId);
            return typeMenu;
        }

        /// <summary>
        /// Adds one item per type node to parentItem's submenu and then recurses into that node's
        /// children. The tree is flattened into one list in depth-first order, with nesting shown
        /// only through the label prefix. Example: root types A (child B) and C give A, prefix+B,
        /// C. It needs parentItem.SubMenu to be set and an active thought to exist.
        /// </summary>
        private static void _xxxx___xxx_xxxxxx_xxx(MenuItem parentItem, List<TreeNode<Thought>> typeNodes, string labelPrefix, Guid currentTypeId)
        {
            BrainView view = WelreLioWindow.ActiveView;
            // Access is read again on every recursive call, not passed down from the caller.
            bool canEdit = view.HasAccess(AccessRight.Write, view.Brain.ActiveThought.Id);
            foreach (KeyedTreeNode<Thought, Guid> typeNode in typeNodes)
            {
                Thought typeThought = typeNode.Value;
                if (currentTypeId == typeThought.Id)
                {
                    CheckBoxMenuItem checkedItem = MenuItemFactory.CreateCheckItem(labelPrefix + typeThought.Name, true);
                    if (canEdit)
                    {
                        // Clicking the type that is already checked clears it (Guid.Empty) instead
                        // of applying it again, so the item works as a toggle.
                        checkedItem.Clicked += delegate
                        {
                            view.SetThoughtType(view.Brain.ActiveThought.Id, Guid.Empty);
                        };
                    }
                    else
                    {
                        checkedItem.Sensitive = false;
                    }
                    _x_x_x__x__x__x_x__x__x_(checkedItem);
                    parentItem.SubMenu.Items.Add(checkedItem);
                }
                else
                {
                    MenuItem typeItem = new MenuItem(labelPrefix + typeThought.Name);
                    if (canEdit)
                    {
                        typeItem.Clicked += delegate
                        {
                            view.SetThoughtType(view.Brain.ActiveThought.Id, typeThought.Id);
                        };
                    }
                    else
                    {
                        typeItem.Sensitive = false;
                    }
                    _x_x_x__x__x__x_x__x__x_(typeItem);
                    parentItem.SubMenu.Items.Add(typeItem);
                }
                // Each level adds the same prefix once more, so a node two levels down carries it
                // twice.
                _xxxx___xxx_xxxxxx_xxx(parentItem, typeNode.Children, labelPrefix + _xx_xx__x_xx__x_xx___x_("\u008D\u0094", "\u007F-u\u008B©·è"), currentTypeId);
            }
        }

        /// <summary>
        /// Builds the type submenu for the current selection. A type is treated as current only
        /// when every selected thought has that same type.
        /// </summary>
        private static MenuItem _x_xx_x_x_x__x__xxx___x(ValviDex.Helpers.TransformedThoughtFreezedContent.ThoughtNameReplacingAlgorithm context)
        {
            MenuItem selectionTypeMenu = new MenuItem(Localization.GetText(_xx_xx__x_xx__x_xx___x_("", "·u\u0010}H¼fZ2#¶a)"), 0, false));
            selectionTypeMenu.SubMenu = new BorderlessMainMenu();
            BrainView view = WelreLioWindow.ActiveView;
            Guid sharedTypeId = Guid.Empty;
            Guid firstId;
            // The focused thought is the reference when it is part of the selection; otherwise the
            // first selected id is used.
            if (view.Brain.FocusedThought != null && view.Brain.SelectedIds.Contains(view.Brain.FocusedThought.Id))
            {
                sharedTypeId = view.Brain.FocusedThought.TypeId ?? Guid.Empty;
                firstId = view.Brain.FocusedThought.Id;
            }
            else
            {
                // Uses only the local cache; if the lookup fails, sharedTypeId stays empty and no
                // type is treated as shared.
                if (view.Brain.TryGetThought(view.Brain.SelectedIds[0], out ThoughtCache.ThoughtEntry firstEntry, ThoughtCache.ReadMode.Local))
                {
                    sharedTypeId = firstEntry.Thought.TypeId ?? Guid.Empty;
                }
                firstId = view.Brain.SelectedIds[0];
            }
            // Compares every other selected thought with the reference. Any thought that cannot be
            // read locally, or whose type differs, resets sharedTypeId to empty. Example: types T,
            // T, U give empty.
            if (sharedTypeId != Guid.Empty)
            {
                foreach (Guid selectedId in view.Brain.SelectedIds)
                {
                    if (selectedId != firstId)
                    {
                        if (view.Brain.TryGetThought(selectedId, out ThoughtCache.ThoughtEntry otherEntry, ThoughtCache.ReadMode.Local) && otherEntry.Thought.TypeId == sharedTypeId)
                        {
                            continue;
                        }
                        sharedTypeId = Guid.Empty;
                        break;
                    }
                }
            }
            MenuItem clearTypesItem = new MenuItem(_xx_xx__x_xx__x_xx___x_("", ""));
            // The item is greyed when the selection cannot be edited. The click handler checks
            // again with false, so it only acts if editing is still allowed when clicked.
            if (!view.CanEditSelection(true))
            {
                clearTypesItem.Sensitive = false;
            }
            clearTypesItem.Clicked += delegate
            {
                if (view.CanEditSelection(false))
                {
                    // ToList takes a copy of the selected ids as they are at click time.
                    view.ClearThoughtTypes(view.Brain.SelectedIds.ToList());
                }
            };
            _x_x_x__x__x__x_x__x__x_(clearTypesItem);
            selectionTypeMenu.SubMenu.Items.Add(clearTypesItem);
            MenuItem chooseTypeItem = new MenuItem(Localization.GetText(_xx_xx__x_xx__x_xx___x_("", ""), 0, false));
            if (!view.CanEditSelection(true))
            {
                chooseTypeItem.Sensitive = false;
            }
            chooseTypeItem.Clicked += delegate
            {
                if (view.CanEditSelection(false))
                {
                    BrainMessagesWindow typeWindow = new BrainMessagesWindow(WelreLioWindow.MainWindow, view.Brain.SelectedIds.ToList(), TypeCategory.ThoughtType, TypeEditScope.Selection);
                    typeWindow.Open();
                }
            };
            _x_x_x__x__x__x_x__x__x_(chooseTypeItem);
            selectionTypeMenu.SubMenu.Items.Add(chooseTypeItem);
            selectionTypeMenu.SubMenu.Items.Add(_xx_______xx__xx____xxxx());
            EntityTrees.SelectionTree typeTree = view.GetSelectionTypes();
            // Fills the submenu from the selection type tree, using the shared type id computed
            // above.
            _x_x_______xxxx_xx_xx_xx(selectionTypeMenu, typeTree.Root.Children, 0, sharedTypeId, true);
            return selectionTypeMenu;
        }

        /// <summary>
        /// Applies the common menu style, choosing between two style strings according to the
        /// dark-menu setting.
        /// </summary>
        public static void _x_x_x__x__x__x_x__x__x_(MenuItem menuItem)
        {
            WelreLioWindow.MenuStyle.Apply(menuItem, WelreLioWindow.UseDarkMenus ? _xx_xx__x_xx__x_xx___x_("", "6(Þ¡Ë@Ý¿û1D\u000E8") : _xx_xx__x_xx__x_xx___x_("-\u0001\u0008\u001E\tÉäöüíÂÀÀõ·¯¼", ""));
        }

        /// <summary>
        /// Builds a submenu of two selection actions that call ApplySelectionAction on a copy of
        /// the selected ids. The first item passes 1 and the second passes 0. Each item is greyed
        /// when the selection cannot be edited, and each click checks again before acting.
        /// </summary>
        private static MenuItem _x_x_x__xx_xx__x____xx_x(ValviDex.Helpers.TransformedThoughtFreezedContent.ThoughtNameReplacingAlgorithm context)
        {
            MenuItem selectionMenu = new MenuItem(Localization.GetText(_xx_xx__x_xx__x_xx___x_("¡\u0096\u0094w'Crr@OGS.&\u001F$4\u0012\n\u0011\0", "p=òLÄ\u0090H\u001A"), 0, false))
            {
                SubMenu = new BorderlessMainMenu()
            };
            BrainView view = WelreLioWindow.ActiveView;
            MenuItem setItem = new MenuItem(Localization.GetText(_xx_xx__x_xx__x_xx___x_("", ""), 0, false));
            if (!view.CanEditSelection(true))
            {
                setItem.Sensitive = false;
            }
            setItem.Clicked += delegate
            {
                if (view.CanEditSelection(false))
                {
                    view.ApplySelectionAction(view.Brain.SelectedIds.ToList(), 1);
                }
            };
            _x_x_x__x__x__x_x__x__x_(setItem);
            selectionMenu.SubMenu.Items.Add(setItem);
            MenuItem unsetItem = new MenuItem(Localization.GetText(_xx_xx__x_xx__x_xx___x_("", ""), 0, false));
            if (!view.CanEditSelection(true))
            {
                unsetItem.Sensitive = false;
            }
            unsetItem.Clicked += delegate
            {
                if (view.CanEditSelection(false))
                {
                    view.ApplySelectionAction(view.Brain.SelectedIds.ToList(), 0);
                }
            };
            _x_x_x__x__x__x_x__x__x_(unsetItem);
            selectionMenu.SubMenu.Items.Add(unsetItem);
            return selectionMenu;
        }

        /// <summary>
        /// Returns one search entry for each visible command whose title matches the search text.
        /// Each entry carries the command's action and, if it has one, its first keyboard shortcut.
        /// </summary>
        public static List<SearchEntry> ____x_x_xx_xxxxx___x__xx(string searchText)
        {
            List<SearchEntry> results = new List<SearchEntry>();
            // The search text is escaped, so regex characters match literally ("a.b" becomes
            // "a\.b"), and null counts as empty. A fixed pattern prefix is placed in front.
            // Matching ignores case, and the regex is compiled again on every call.
            Regex matcher = new Regex(_xx____xx__xx_xxxx__xx_x + Regex.Escape(searchText ?? string.Empty), RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Commands.PrimaryMenuCommand command in __xxxxxx___x_x_x_x__x_xx)
            {
                if (command.IsVisible)
                {
                    string title = CommandText.GetTitle(command);
                    if (matcher.IsMatch(title))
                    {
                        // The entry label is the command's category, a separator string and the
                        // title.
                        SearchEntry entry = SearchEntry.Create(CommandText.GetCategory(command) + _xx_xx__x_xx__x_xx___x_("", "B%\r8½vl") + title);
                        entry.Action = command.Action;
                        KeyInputBinding keyBinding = null;
                        // Only the first key binding is used; other kinds of binding are skipped.
                        foreach (IInputBinding binding in command.InputBindings)
                        {
                            if (binding is KeyInputBinding)
                            {
                                keyBinding = binding as KeyInputBinding;
                                break;
                            }
                        }
                        if (keyBinding != null)
                        {
                            entry.Shortcut = CommandText.FormatShortcut(keyBinding);
                        }
                        else
                        {
                            // Commands without a key binding get an explicit null shortcut.
                            entry.Shortcut = null;
                        }
                        results.Add(entry);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Handles arrow keys for search navigation. It returns true when it has used the key and
        /// false to let it pass on. Down moves the selection by +1 and Up by -1.
        /// </summary>
        private static bool _x__xxxx_x_xxx__x___xx__(KeyboardKey key, KeyboardKeyModifiers modifiers)
        {
            // Nothing is handled until the search box and its popup exist.
            if (WelreLioWindow.SearchBox == null || WelreLioWindow.SearchBox.Popup == null)
            {
                return false;
            }
            // Any key held with Shift is left to other handlers.
            if ((modifiers & KeyboardKeyModifiers.Shift) != 0)
            {
                return false;
            }
            // An open search popup takes priority, so quick-search results only get the arrows
            // when the popup is closed.
            if (SearchPopup.IsOpen())
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    SearchPopup.MoveSelection(1);
                    return true;
                }
                if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    SearchPopup.MoveSelection(-1);
                    return true;
                }
            }
            if (QuickSearch.Results.Current != null)
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    QuickSearch.Results.Current.MoveSelection(1);
                    return true;
                }
                if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    QuickSearch.Results.Current.MoveSelection(-1);
                    return true;
                }
            }
            // Other keys, or arrows with nothing to navigate, are not handled.
            return false;
        }

        /// <summary>
        /// Time passed since the stored UTC timestamp. It is computed again on each read, from
        /// DateTime.UtcNow.
        /// </summary>
        public static TimeSpan _xx__xx_xx__xxxx__x_x_xx => DateTime.UtcNow - __xxxx__xx_xx_x_x__xxxx_;
    }
}
