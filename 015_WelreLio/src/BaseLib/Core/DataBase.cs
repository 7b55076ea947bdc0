/*
 * Builds the context-menu entries for the active tab's type, the selected thoughts' type and their
 * flag. It also finds visible commands whose labels match a filter, routes up and down arrow keys
 * to list selection, and reports the time since the last refresh. The menu builders read the
 * current session when the menu is built and decide there which items are enabled and which entry
 * is checked. Their click handlers read the session's selection again when clicked. Each type menu
 * adds two action items and a separator, then passes the root's children of the session's type
 * tree to a helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xwt;
using WelreLio.Collections;
using WelreLio.Common;
using WelreLio.Common.Data;
using WelreLio.Engine;

namespace WelreLio.BaseLib.Core
{
    public partial class DataBase
    {
        /// <summary>
        /// Returns just the titled item, with no submenu, when no tab is active.
        /// </summary>
        private static MenuItem _createTabTypeMenu(MenuContext context)
        {
            BrainSession session = AppState.CurrentSession;
            var item = new MenuItem(Localizer.GetText(DecodeString("", " VwÎ2·£t¤"), 0, false));
            if (session.Selection.ActiveTab == null)
            {
                return item;
            }

            item.SubMenu = new StyledMenu();
            // A tab with no type id is treated as Guid.Empty, which checks the first entry below
            // and leaves every type entry in the helper unchecked.
            Guid contextualId = session.Selection.ActiveTab.TypeId ?? Guid.Empty;
            MenuItem editSubItem;
            string label = Localizer.GetText(DecodeString("", ""), 0, false);
            // Write permission is checked once, at build time; without it the items are disabled
            // rather than hidden.
            bool isEnabled = session.HasPermission(AccessRight.Write, ((Entity)session.Selection.ActiveTab).Id);

            // With no type, the first entry is shown checked; otherwise it is a plain item whose
            // click resets the tab's type to Guid.Empty.
            if (contextualId == Guid.Empty)
            {
                editSubItem = MenuFactory.CreateCheckItem(label, true);
                if (isEnabled)
                {
                    editSubItem.Clicked += (sender, e) =>
                    {
                    };
                }
                else
                {
                    editSubItem.Sensitive = false;
                }
            }
            else
            {
                editSubItem = new MenuItem(label);
                if (isEnabled)
                {
                    editSubItem.Clicked += (sender, e) =>
                    {
                        // The active tab is read again at click time, so the tab changed is
                        // whichever one is active then.
                        session.SetTabType(((Entity)session.Selection.ActiveTab).Id, Guid.Empty);
                    };
                }
                else
                {
                    editSubItem.Sensitive = false;
                }
            }

            ApplyMenuItemStyle(editSubItem);

            item.SubMenu.Items.Add(editSubItem);

            var listSubItem = new MenuItem(Localizer.GetText(DecodeString("", "\u0084vÆÒÜ§"), 0, false));
            if (isEnabled)
            {
                listSubItem.Clicked += (sender, e) =>
                {
                    // The type list dialog requires a signed-in user; otherwise a message is shown
                    // and no dialog opens.
                    if (!Ui.IsSignedIn)
                    {
                        Ui.Messages.Show(Localizer.GetText(DecodeString("ÝÐÌÕòÚ¬¸ºµ\u008FÆº\u0086\u009Awmw\u007FuG\u007FDR", "\u009BJeP5ÎÃüj"), 0, false), Localizer.GetText(DecodeString("", "\u00A0\u0004ÝPÓ'r0\u009Eë"), 0, false));
                        return;
                    }
                    var dialog = new TabTypeDialog(AppState.MainWindow, session, session.Selection.ActiveTab);
                    dialog.Open();
                };
            }
            else
            {
                listSubItem.Sensitive = false;
            }
            ApplyMenuItemStyle(listSubItem);

            item.SubMenu.Items.Add(listSubItem);

            item.SubMenu.Items.Add(CreateSeparator());

            var tabTypes = session.GetTabTypes();
            // Recursion starts at the root's children with no prefix, so top-level types carry no
            // indentation.
            _addTabTypeItems(item, tabTypes.Root.Children, "", contextualId);
            return item;
        }

        /// <summary>
        /// Adds one item per tree node, depth first, to the given item's submenu, then recurses
        /// into that node's children with a longer name prefix. For a type A with child B, the
        /// order is A, then prefix plus B. It relies on an active tab, which its only caller
        /// ensures by returning early otherwise.
        /// </summary>
        private static void _addTabTypeItems(MenuItem editSubItem, List<TreeNode<TabType>> tabList, string namePattern, Guid contextualId)
        {
            BrainSession session = AppState.CurrentSession;

            bool isEnabled = session.HasPermission(AccessRight.Write, ((Entity)session.Selection.ActiveTab).Id);
            foreach (var tab in tabList)
            {
                TabType tabType = tab.Value;
                // The tab's current type is shown checked, and clicking it clears the type back to
                // Guid.Empty, so the checked entry acts as a toggle.
                if (contextualId == ((Entity)tabType).Id)
                {
                    var menuItem = MenuFactory.CreateCheckItem(namePattern + tabType.Name, true);
                    if (isEnabled)
                    {
                        menuItem.Clicked += (sender, e) =>
                        {
                            session.SetTabType(((Entity)session.Selection.ActiveTab).Id, Guid.Empty);
                        };
                    }
                    else
                    {
                        menuItem.Sensitive = false;
                    }
                    ApplyMenuItemStyle(menuItem);
                    editSubItem.SubMenu.Items.Add(menuItem);
                }
                else
                {
                    var menuItem = new MenuItem(namePattern + tabType.Name);
                    if (isEnabled)
                    {
                        menuItem.Clicked += (sender, e) =>
                        {
                            // tabType is a fresh variable in each loop iteration, so each handler
                            // captures its own type id.
                            session.SetTabType(((Entity)session.Selection.ActiveTab).Id, ((Entity)tabType).Id);
                        };
                    }
                    else
                    {
                        menuItem.Sensitive = false;
                    }
                    ApplyMenuItemStyle(menuItem);
                    editSubItem.SubMenu.Items.Add(menuItem);
                }
                // The prefix grows by the same appended string at each level, so the prefix length
                // reflects nesting depth.
                _addTabTypeItems(editSubItem, tab.Children, namePattern + DecodeString("¾\u0085", "Ö¡å@.xÎô"), contextualId);
            }
        }

        /// <summary>
        /// A common type is kept only when every selected thought, looked up from the cache, has
        /// the same type id. Otherwise contextualId stays Guid.Empty.
        /// </summary>
        private static MenuItem _createThoughtTypeMenu(MenuContext context)
        {
            var item = new MenuItem(Localizer.GetText(DecodeString("©\u008E\u009C\u008C/[jzxG_[V.\u00137%9", "Ö\u0095O)%VCt"), 0, false));
            item.SubMenu = new StyledMenu();
            BrainSession session = AppState.CurrentSession;
            Guid contextualId = Guid.Empty;
            Guid firstId;
            MenuItem clearSubItem;
            MenuItem assignSubItem;
            // The active thought is the reference only when it is part of the selection; otherwise
            // the first selected id is used, which requires SelectedIds to be non-empty.
            if (session.Selection.ActiveThought != null && session.Selection.SelectedIds.Contains(((Entity)session.Selection.ActiveThought).Id))
            {
                contextualId = session.Selection.ActiveThought.TypeId ?? Guid.Empty;
                firstId = ((Entity)session.Selection.ActiveThought).Id;
            }
            else
            {
                // This is a cached lookup only; a miss leaves contextualId at Guid.Empty.
                if (session.Selection.TryGetThought(session.Selection.SelectedIds[0], out ThoughtStore.Entry first, ThoughtStore.LookupMode.Cached))
                {
                    contextualId = first.Thought.TypeId ?? Guid.Empty;
                }
                firstId = session.Selection.SelectedIds[0];
            }

            if (contextualId != Guid.Empty)
            {
                // Example: with ids a, b and c, and a as the reference of type T, if b has type T
                // but c is not cached or has another type, contextualId becomes Guid.Empty and the
                // loop stops.
                foreach (var id in session.Selection.SelectedIds)
                {
                    if (id != firstId)
                    {
                        if (session.Selection.TryGetThought(id, out ThoughtStore.Entry other, ThoughtStore.LookupMode.Cached) && other.Thought.TypeId == contextualId)
                        {
                            continue;
                        }

                        contextualId = Guid.Empty;
                        break;
                    }
                }
            }

            clearSubItem = new MenuItem(DecodeString("þÜÍ¹·«±", "üË~daA\u001Cé\u0094"));
            // CheckCanModify(true) sets sensitivity at build time, and the handler calls
            // CheckCanModify(false) again before acting, so the change is also guarded at click
            // time.
            if (!session.CheckCanModify(true))
            {
                clearSubItem.Sensitive = false;
            }
            clearSubItem.Clicked += (sender, e) =>
            {
                if (session.CheckCanModify(false))
                {
                    // ToList takes the selected ids at click time, so the call gets the selection
                    // as it is then.
                    session.RemoveThoughtType(session.Selection.SelectedIds.ToList());
                }
            };
            ApplyMenuItemStyle(clearSubItem);
            item.SubMenu.Items.Add(clearSubItem);

            assignSubItem = new MenuItem(Localizer.GetText(DecodeString("", ""), 0, false));
            if (!session.CheckCanModify(true))
            {
                assignSubItem.Sensitive = false;
            }
            assignSubItem.Clicked += (sender, e) =>
            {
                if (session.CheckCanModify(false))
                {
                    var dialog = new TypeAssignDialog(AppState.MainWindow, session.Selection.SelectedIds.ToList(), TypeTarget.Thoughts, TypeSelectionMode.Assign);
                    dialog.Open();
                }
            };
            ApplyMenuItemStyle(assignSubItem);
            item.SubMenu.Items.Add(assignSubItem);

            item.SubMenu.Items.Add(CreateSeparator());

            var thoughtTypes = session.GetThoughtTypes();

            AddThoughtTypeItems(item, thoughtTypes.Root.Children, 0, contextualId, true);
            return item;
        }

        /// <summary>
        /// Chooses one of two background values by theme; every menu item built here, separators
        /// aside, goes through this so submenu entries match.
        /// </summary>
        public static void ApplyMenuItemStyle(MenuItem item)
        {
            Ui.Styler.SetBackground(item, Ui.IsDarkTheme ? DecodeString("", "Ûðf \u0090Vê") : DecodeString("", "@A\u0088¹\u00A0µO"));
        }

        /// <summary>
        /// Both entries act on the whole selection at click time: the first writes flag value 1 and
        /// the second writes 0.
        /// </summary>
        private static MenuItem _createFlagMenu(MenuContext context)
        {
            var item = new MenuItem(Localizer.GetText(DecodeString("", "\u00A0\u007FlÝë2ø"), 0, false)) { SubMenu = new StyledMenu() };
            BrainSession session = AppState.CurrentSession;

            var setSubItem = new MenuItem(Localizer.GetText(DecodeString("", ""), 0, false));
            if (!session.CheckCanModify(true))
            {
                setSubItem.Sensitive = false;
            }
            setSubItem.Clicked += (sender, e) =>
            {
                if (session.CheckCanModify(false))
                {
                    session.SetThoughtsFlag(session.Selection.SelectedIds.ToList(), 1);
                }
            };
            ApplyMenuItemStyle(setSubItem);
            item.SubMenu.Items.Add(setSubItem);

            var unsetSubItem = new MenuItem(Localizer.GetText(DecodeString("\n+;)M'\u0010\u0013\u001AÖøö÷ËÊ", ""), 0, false));
            if (!session.CheckCanModify(true))
            {
                unsetSubItem.Sensitive = false;
            }
            unsetSubItem.Clicked += (sender, e) =>
            {
                if (session.CheckCanModify(false))
                {
                    session.SetThoughtsFlag(session.Selection.SelectedIds.ToList(), 0);
                }
            };
            ApplyMenuItemStyle(unsetSubItem);
            item.SubMenu.Items.Add(unsetSubItem);

            return item;
        }

        /// <summary>
        /// Builds a case-insensitive regex from the __xx__xx_xxxxx_x_____ field followed by the raw
        /// filter, so filter characters keep their regex meaning. A pattern that does not parse
        /// makes the Regex constructor throw ArgumentException. Only visible commands with a
        /// matching label are returned, in the collection's order.
        /// </summary>
        public static List<CommandInfo> FindCommands(string filter)
        {
            var result = new List<CommandInfo>();
            var regex = new Regex(__xx__xx_xxxxx_x_____ + filter, RegexOptions.IgnoreCase | RegexOptions.Compiled);

            foreach (var command in _x____x___x_x____xxx_xx_)
            {
                if (command.IsVisible)
                {
                    string label = CommandText.GetLabel(command);
                    if (regex.IsMatch(label))
                    {
                        // The display text is the category, a fixed separator string, then the
                        // label.
                        var info = CommandInfo.Create(CommandText.GetCategory(command) + DecodeString("ïèý", "K{CÅYµb\u0011") + label);
                        info.Execute = command.Execute;
                        KeyGestureBinding keyBinding = null;
                        // Only the first key gesture binding becomes the shortcut; a command with
                        // none gets a null shortcut.
                        foreach (IInputBinding binding in command.Bindings)
                        {
                            if (binding is KeyGestureBinding gestureBinding)
                            {
                                keyBinding = gestureBinding;
                                break;
                            }
                        }
                        if (keyBinding != null)
                        {
                            info.Shortcut = CommandText.FormatGesture(keyBinding);
                        }
                        else
                        {
                            info.Shortcut = null;
                        }
                        result.Add(info);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true when it handled the key, false otherwise. Nothing is handled without a
        /// focused element or while Shift is held, which leaves Shift plus arrow to other handlers.
        /// </summary>
        private static bool _handleListNavigationKey(Xwt.KeyboardKey key, Xwt.KeyboardKeyModifiers modifiers)
        {
            if (AppState.ActiveView?.FocusedElement is null)
                return false;

            if ((modifiers & Xwt.KeyboardKeyModifiers.Shift) != 0)
                return false;

            // The search panel comes first: while it has focus, an arrow moves its selection by
            // one and returns. Any other key falls through to the result list check.
            if (SearchPanel.HasFocus())
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    SearchPanel.MoveSelection(1);
                    return true;
                }
                if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    SearchPanel.MoveSelection(-1);
                    return true;
                }
            }

            // Arrow keys reach the result list whenever it exists, whether or not it has focus.
            if (Workspace.Current.ResultList != null)
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    Workspace.Current.ResultList.SelectNext();
                    return true;
                }
                if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    Workspace.Current.ResultList.SelectPrevious();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This is measured against UTC now, so the subtracted field must hold a UTC time; the
        /// result is negative if that time lies in the future.
        /// </summary>
        public static TimeSpan TimeSinceLastRefresh
        {
            get
            {
                return DateTime.UtcNow - ___x_x__x___x___xxxx__x_;
            }
        }
    }
}
