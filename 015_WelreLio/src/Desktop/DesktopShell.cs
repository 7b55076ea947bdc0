/*
 * Builds the submenus for setting a thought's type, tags and visibility, plus helpers for command
 * search, arrow-key routing to popups and idle time. Each menu builder reads App.CurrentBrain and
 * its State while building. Click handlers then call back into the brain (SetThoughtType, AddTags,
 * SetThoughtVisibility) or open a dialog, and they read the selection again at click time. When
 * editing isn't allowed, items are disabled rather than left out. Every item created here,
 * separators aside, goes through StyleMenuItem before it is added to its submenu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Collections;
using WelreLio.Controllers;
using WelreLio.Core;
using WelreLio.Core.Model;
using Xwt;

namespace WelreLio.Desktop
{
    public partial class DesktopShell
    {
        private static MenuItem BuildThoughtTypeMenu(MenuContext context)
        {
            Brain brain = App.CurrentBrain;
            MenuItem typeMenu = new MenuItem((Localizer.GetText(Unscramble("ZIZ^YR", "Ü©Às'ãI"), 0, false)));
            // With no active thought, the item is returned with no submenu at all, so the type
            // list and its actions are not offered.
            if (brain.State.ActiveThought == null)
            {
                return typeMenu;
            }
            ThemedMenu subMenu = new ThemedMenu();
            typeMenu.SubMenu = subMenu;
            // Guid.Empty stands for "no type" and decides which entry is ticked: the no-type item
            // or one entry in the type tree.
            Guid typeId = ((brain.State.ActiveThought.TypeId != null) ? (brain.State.ActiveThought.TypeId.Value) : (Guid.Empty));
            MenuItem noTypeItem;
            string noTypeText = Localizer.GetText(Unscramble("gh7839inj", ""), 0, false);
            // One permission check against the active thought governs the no-type and create
            // items. AddThoughtTypeItems repeats the check for the tree entries.
            bool flag = brain.HasPermission(Permission.Edit, (brain.State.ActiveThought).Id);
            if (typeId == Guid.Empty)
            {
                // The thought already has no type, so this item is shown ticked and its click
                // handler does nothing.
                noTypeItem = MenuHelper.CreateCheckItem(noTypeText, true);
                if (flag)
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
                noTypeItem = new MenuItem(noTypeText);
                if (flag)
                {
                    noTypeItem.Clicked += delegate
                    {
                        // Clearing the type means passing Guid.Empty as the new type id.
                        brain.SetThoughtType((brain.State.ActiveThought).Id, Guid.Empty);
                    };
                }
                else
                {
                    noTypeItem.Sensitive = false;
                }
            }
            StyleMenuItem(noTypeItem);
            typeMenu.SubMenu.Items.Add(noTypeItem);
            MenuItem createTypeItem = new MenuItem((Localizer.GetText(Unscramble("1æää¶ÑÃÚàÂ²¬", "i¢Ë¤\u0018ÆÉ"), 0, false)));
            if (flag)
            {
                createTypeItem.Clicked += delegate
                {
                    // Outside the full version, clicking shows a notifier message instead of
                    // opening the type editor dialog.
                    if (!AppEnvironment.IsFullVersion)
                    {
                        AppEnvironment.Notifier.ShowMessage(Localizer.GetText(Unscramble("LKM", "UON"), 0, false), Localizer.GetText(Unscramble("TQPZ_LPV_\\QNWOT", "¾õNÇû±Á"), 0, false));
                    }
                    else
                    {
                        ThoughtTypeEditorDialog dialog = new ThoughtTypeEditorDialog(App.MainWindow, brain, (brain.State.ActiveThought));
                        dialog.Run();
                    }
                };
            }
            else
            {
                createTypeItem.Sensitive = false;
            }
            StyleMenuItem(createTypeItem);
            typeMenu.SubMenu.Items.Add(createTypeItem);
            typeMenu.SubMenu.Items.Add(CreateSeparator());
            EntityTrees.TypeTree typeTree = brain.GetThoughtTypeTree();
            // The tree's root node itself gets no item. Its children become the top-level entries,
            // starting with an empty prefix.
            AddThoughtTypeItems(typeMenu, ((TreeNode<ThoughtType>)((EntityTrees.Tree<ThoughtType>)typeTree).Root).Children, "", typeId);
            return typeMenu;
        }
        /// <summary>
        /// Adds one menu entry per node, depth first, to the same flat submenu. Each nesting level
        /// lengthens the text prefix, so depth shows only through the label. The entry whose id
        /// matches selectedTypeId is ticked.
        /// </summary>
        private static void AddThoughtTypeItems(MenuItem parentItem, List<TreeNode<ThoughtType>> nodes, string prefix, Guid selectedTypeId)
        {
            Brain brain = App.CurrentBrain;
            // The edit permission is worked out again on every recursive call, always against the
            // brain's active thought.
            bool canEdit = brain.HasPermission(Permission.Edit, (brain.State.ActiveThought).Id);
            foreach (KeyedTreeNode<ThoughtType, Guid> node in nodes)
            {
                ThoughtType thoughtType = node.Item;
                // The assigned type is shown ticked, and clicking it clears the type, so the item
                // works as a toggle. Any other type's item assigns that type.
                if (selectedTypeId == (thoughtType).Id)
                {
                    Xwt.CheckBoxMenuItem checkItem = MenuHelper.CreateCheckItem(prefix + thoughtType.Name, true);
                    if (canEdit)
                    {
                        checkItem.Clicked += delegate
                        {
                            brain.SetThoughtType((brain.State.ActiveThought).Id, Guid.Empty);
                        };
                    }
                    else
                    {
                        checkItem.Sensitive = false;
                    }
                    StyleMenuItem(checkItem);
                    parentItem.SubMenu.Items.Add(checkItem);
                }
                else
                {
                    MenuItem typeItem = new MenuItem(prefix + thoughtType.Name);
                    if (canEdit)
                    {
                        typeItem.Clicked += delegate
                        {
                            brain.SetThoughtType((brain.State.ActiveThought).Id, (thoughtType).Id);
                        };
                    }
                    else
                    {
                        typeItem.Sensitive = false;
                    }
                    StyleMenuItem(typeItem);
                    parentItem.SubMenu.Items.Add(typeItem);
                }
                // Recursion passes parentItem on unchanged, so children land in the same submenu
                // straight after their parent. Each child's label gets one more prefix fragment
                // per level.
                AddThoughtTypeItems(parentItem, node.Children, prefix + Unscramble("jq", "\u0093\u0019ØÄ<ö"), selectedTypeId);
            }
        }

        private static MenuItem BuildTagMenu(MenuContext context)
        {
            MenuItem mi = new MenuItem((Localizer.GetText(Unscramble("", ""), 0, false)));
            mi.SubMenu = new ThemedMenu();
            Brain brain = App.CurrentBrain;
            Guid commonTypeId = Guid.Empty;
            Guid guid;
            // The reference thought is the focused one if it belongs to the selection; otherwise
            // it is the first selected id.
            if (brain.State.FocusedThought != null && brain.State.SelectedThoughtIds.Contains(brain.State.FocusedThought.Id))
            {
                commonTypeId = ((brain.State.FocusedThought.TypeId != null) ? brain.State.FocusedThought.TypeId.Value : Guid.Empty);
                guid = brain.State.FocusedThought.Id;
            }
            else
            {
                BrainState.ThoughtInfo firstInfo = default;
                // If the first selected thought can't be loaded or has no type, commonTypeId stays
                // Guid.Empty.
                if (brain.State.TryGetThought(brain.State.SelectedThoughtIds[0], out firstInfo, BrainState.LoadFlags.CreatedBy) && firstInfo.Thought.TypeId != null)
                {
                    commonTypeId = firstInfo.Thought.TypeId.Value;
                }
                guid = brain.State.SelectedThoughtIds[0];
            }
            // Every other selected thought must load and share the reference type. For example,
            // with types A, A, B the loop reaches B, resets commonTypeId to Guid.Empty and stops.
            // A thought that fails to load resets it in the same way.
            if (commonTypeId != Guid.Empty)
            {
                foreach (Guid guid3 in brain.State.SelectedThoughtIds)
                {
                    if (!(guid3 == guid))
                    {
                        BrainState.ThoughtInfo info;
                        if (brain.State.TryGetThought(guid3, out info, BrainState.LoadFlags.CreatedBy))
                        {
                            Guid? typeId = info.Thought.TypeId;
                            Guid guid4 = commonTypeId;
                            if (typeId == guid4)
                            {
                                continue;
                            }
                        }
                        commonTypeId = Guid.Empty;
                        break;
                    }
                }
            }
            MenuItem mi2 = new MenuItem(Unscramble(".ìýéçûÁ", ""));
            // Editability is checked when the menu is built to grey the item out, and checked
            // again inside the handler. A click acts only if editing is allowed at that moment.
            if (!brain.CanEdit(true))
            {
                mi2.Sensitive = false;
            }
            mi2.Clicked += delegate
            {
                if (brain.CanEdit(false))
                {
                    // The selection is copied with ToList at click time, so the current selection
                    // is used rather than the one present when the menu was built.
                    brain.AddTags(brain.State.SelectedThoughtIds.ToList<Guid>());
                }
            };
            StyleMenuItem(mi2);
            mi.SubMenu.Items.Add(mi2);
            MenuItem mi3 = new MenuItem((Localizer.GetText(Unscramble("TQPZNTRZ[YOT", ""), 0, false)));
            if (!brain.CanEdit(true))
            {
                mi3.Sensitive = false;
            }
            mi3.Clicked += delegate
            {
                if (brain.CanEdit(false))
                {
                    // The tag editor dialog opens in edit mode over the current selection.
                    // TagListScope.Selection is passed as its list scope.
                    TagEditorDialog dialog = new TagEditorDialog(App.MainWindow, brain.State.SelectedThoughtIds.ToList<Guid>(), TagEditorMode.Edit, TagListScope.Selection);
                    dialog.Run();
                }
            };
            StyleMenuItem(mi3);
            mi.SubMenu.Items.Add(mi3);
            mi.SubMenu.Items.Add(CreateSeparator());
            EntityTrees.TagTree tagTree = brain.GetTagTree();
            // As with types, the root's children are the top-level entries, and the common type id
            // found above is handed to AddTagItems.
            AddTagItems(mi, ((TreeNode<Tag>)((EntityTrees.Tree<Tag>)tagTree).Root).Children, 0, commonTypeId, true);
            return mi;
        }

        public static void StyleMenuItem(MenuItem item)
        {
            // One of two style keys is picked depending on whether the dark theme is active.
            AppEnvironment.Styler.ApplyStyle(item, ((AppEnvironment.IsDarkTheme) ? (Unscramble("®\u0090\u008AkJaqynO_Mv2(9", "FÂ\\\u0085<")) : (Unscramble("¦\u0098\u009FhsCzxFgTVJ\u000F916", "¦ã\u0098Çb^\n£"))));
        }
        private static MenuItem BuildVisibilityMenu(MenuContext context)
        {
            MenuItem visibilityMenu = new MenuItem((Localizer.GetText(Unscramble("¿\u009Co}!ExHNQM)( \u0005.\n\u001C\u0010\u001B\u0006", "»\u0016DÜ,\u008DnÕ\u0004ß4ó/"), 0, false)))
            {
                SubMenu = new ThemedMenu()
            };
            Brain brain = App.CurrentBrain;
            MenuItem onItem = new MenuItem((Localizer.GetText(Unscramble("\u0005*8(J&\u0013\u0012å×üüêÂÞÔ", "Ü-\u000F/(zy"), 0, false)));
            if (!brain.CanEdit(true))
            {
                onItem.Sensitive = false;
            }
            onItem.Clicked += delegate
            {
                if (brain.CanEdit(false))
                {
                    // This item passes visibility value 1 for all selected thoughts; the item
                    // below passes 0.
                    brain.SetThoughtVisibility(brain.State.SelectedThoughtIds.ToList<Guid>(), 1);
                }
            };
            StyleMenuItem(onItem);
            visibilityMenu.SubMenu.Items.Add(onItem);
            MenuItem offItem = new MenuItem((Localizer.GetText(Unscramble("tqnkoZ\nUSG", "]J¿;=°Í?´"), 0, false)));
            if (!brain.CanEdit(true))
            {
                offItem.Sensitive = false;
            }
            offItem.Clicked += delegate
            {
                if (brain.CanEdit(false))
                {
                    brain.SetThoughtVisibility(brain.State.SelectedThoughtIds.ToList<Guid>(), 0);
                }
            };
            StyleMenuItem(offItem);
            visibilityMenu.SubMenu.Items.Add(offItem);
            return visibilityMenu;
        }
        
        public static List<CommandMatch> FindCommands(string query)
        {
            List<CommandMatch> list = new List<CommandMatch>();
            // The query is used directly as part of a regex pattern, after a fixed prefix field,
            // and matching ignores case. Regex metacharacters typed in the query therefore act as
            // pattern syntax.
            Regex regex = new Regex(__xxx_x_x__xxx___xxx___ + query, RegexOptions.Compiled | RegexOptions.IgnoreCase);
            // Commands not marked searchable are skipped. Of the rest, only the title is matched,
            // never the category.
            foreach (CommandRegistry.Command command in __xxxx_x_x_x_x_xx_xx__)
            {
                if (command.IsSearchable)
                {
                    string text = CommandText.GetTitle(command);
                    if (regex.IsMatch(text))
                    {
                        // The displayed text is the category, a separator string, then the title.
                        CommandMatch match = CommandMatch.Create(CommandText.GetCategory(command) + Unscramble("½\u009A\u008B", "=§Km\u00177o") + text);
                        match.CommandId = command.Id;
                        KeyInputBinding keyBinding = null;
                        // Only the first key binding is used for the shortcut text, and other
                        // binding types are ignored. With no key binding, Shortcut is set to null.
                        foreach (IInputBinding binding in command.Bindings)
                        {
                            if (binding is KeyInputBinding)
                            {
                                keyBinding = (binding as KeyInputBinding);
                                break;
                            }
                        }
                        if (keyBinding != null)
                        {
                            match.Shortcut = CommandText.FormatShortcut(keyBinding);
                        }
                        else
                        {
                            match.Shortcut = null;
                        }
                        list.Add(match);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns true when the key was consumed by a popup. A false return leaves the key to the
        /// caller, which is also the result whenever there is no active plex view or its plex is
        /// missing.
        /// </summary>
        private static bool HandleListNavigationKey(KeyboardKey key, KeyboardKeyModifiers modifiers)
        {
            if (App.ActivePlexView == null || App.ActivePlexView.Plex == null)
            {
                return false;
            }
            // Any combination that includes Alt is never handled here.
            if ((modifiers & KeyboardKeyModifiers.Alt) != KeyboardKeyModifiers.None)
            {
                return false;
            }
            // The search popup is checked first. If it and the thought list popup are both open,
            // the search popup receives the arrows.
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
            if (Popups.ThoughtListPopup.Current != null)
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    Popups.ThoughtListPopup.Current.MoveSelection(1);
                    return true;
                }
                if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    Popups.ThoughtListPopup.Current.MoveSelection(-1);
                    return true;
                }
            }
            // Keys other than the up and down arrows fall through to false, even when a popup is
            // open.
            return false;
        }

        public static TimeSpan TimeSinceLastActivity
        {
            get
            {
                // The elapsed time is measured from DateTime.UtcNow, so the stored timestamp must
                // also be in UTC for the result to be meaningful.
                return DateTime.UtcNow - _xx__x__x_____x_x______x;
            }
        }
    }
}
