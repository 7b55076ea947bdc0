/*
 * Builds the context submenus for a thought's type and for the type and direction of selected
 * links, and routes arrow keys to open pickers. It also searches the command list by title and
 * reports the elapsed time since a stored start value. Every builder reads AppState.CurrentSession
 * when it runs, and click handlers read the active thought or selection again when clicked, not
 * when the menu was built. Each item is styled through ApplyMenuItemStyle before it is added. Type
 * entries come from a depth-first walk of the session's type hierarchy, so child types are listed
 * under their parents with a growing prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xwt;
using WelreLio.Collections;
using WelreLio.Engine;
using WelreLio.Model;
using WelreLio.Model.Entities;
using WelreLio.Desktop.Controls;

namespace WelreLio.Desktop;

public partial class AppShell
{
    /// <summary>
    /// When there is no active thought, the item is returned with no submenu at all. Otherwise the
    /// order is: the no-type entry, the create-type entry, a separator, then the whole type
    /// hierarchy.
    /// </summary>
    private static MenuItem CreateThoughtTypeMenu(MenuContext context)
    {
        BrainSession session = AppState.CurrentSession;
        MenuItem menu = new MenuItem(Localization.GetText(DecodeString("", "ÑßBÒ"), 0, false));
        if (session.State.ActiveThought == null)
        {
            return menu;
        }
        menu.SubMenu = new StyledMenu();
        // A missing TypeId becomes Guid.Empty, so "no type" and real types can be compared as one
        // Guid value.
        Guid currentTypeId = (session.State.ActiveThought.TypeId.HasValue ? session.State.ActiveThought.TypeId.Value : Guid.Empty);
        MenuItem noTypeItem;
        string noTypeText = Localization.GetText(DecodeString("\u0082¤µ·\u008D\u008EÞ£\u0096ixssVyBXN >'3\u0004\u001BA#\u0013ðòâüÄ", "SBÏaq1Ú\u0016"), 0, false);
        // Edit access is checked once, for the active thought, while the menu is built; without it
        // the items stay visible but are disabled.
        bool canEdit = session.HasAccess(AccessRight.Edit, session.State.ActiveThought.Id);
        // Exactly one entry ends up checked: this no-type item when the type is empty, otherwise
        // the matching node in AddThoughtTypeItems.
        if (currentTypeId == Guid.Empty)
        {
            noTypeItem = MenuFactory.CreateCheckItem(noTypeText, true);
            if (canEdit)
            {
                noTypeItem.Clicked += (sender, e) =>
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
            if (canEdit)
            {
                // The thought id is read when the item is clicked, so the change goes to whichever
                // thought is active at that moment.
                noTypeItem.Clicked += (sender, e) =>
                {
                    session.SetThoughtType(session.State.ActiveThought.Id, Guid.Empty);
                };
            }
            else
            {
                noTypeItem.Sensitive = false;
            }
        }
        ApplyMenuItemStyle(noTypeItem);
        menu.SubMenu.Items.Add(noTypeItem);
        MenuItem createTypeItem = new MenuItem(Localization.GetText(DecodeString("¡\u0096\u0094w'^riqUC_", "æÜ \t,2"), 0, false));
        if (canEdit)
        {
            createTypeItem.Clicked += (sender, e) =>
            {
                // Permission to create types is checked on each click; if it is missing, a message
                // is shown and no dialog opens.
                if (!DesktopApp.CanCreateTypes)
                {
                    DesktopApp.Dialogs.ShowMessage(Localization.GetText(DecodeString("uH$-\n24\u0010\u0002\u001D\u0017®ÒþòîÂÎÔìÐ\u0096¿»", ""), 0, false), Localization.GetText(DecodeString("D{ur[AEGS.&a\u0002$\u0014\u000E\u00018îãÚôûÐãßèÍ©", "m\u0085¸Vt#"), 0, false));
                    return;
                }
                NewThoughtTypeDialog dialog = new NewThoughtTypeDialog(AppState.MainWindow, session, session.State.ActiveThought);
                dialog.Run();
            };
        }
        else
        {
            createTypeItem.Sensitive = false;
        }
        ApplyMenuItemStyle(createTypeItem);
        menu.SubMenu.Items.Add(createTypeItem);
        menu.SubMenu.Items.Add(CreateSeparator());
        Hierarchies.ThoughtTypeTree typeTree = session.GetThoughtTypeHierarchy();
        // Starting with an empty prefix leaves top-level types without indentation.
        AddThoughtTypeItems(menu, typeTree.Root.Children, "", currentTypeId);
        return menu;
    }

    /// <summary>
    /// Adds each node before its children, recursively, so the flat submenu follows the tree order.
    /// It reads ActiveThought.Id without a null check, so it relies on its caller having already
    /// returned early when there is no active thought.
    /// </summary>
    private static void AddThoughtTypeItems(MenuItem menu, List<TreeNode<ThoughtType>> nodes, string prefix, Guid selectedTypeId)
    {
        BrainSession session = AppState.CurrentSession;
        bool canEdit = session.HasAccess(AccessRight.Edit, session.State.ActiveThought.Id);
        // The foreach casts each node to KeyedTreeNode<ThoughtType, Guid>; a node of any other
        // runtime type would throw InvalidCastException.
        foreach (KeyedTreeNode<ThoughtType, Guid> node in nodes)
        {
            ThoughtType thoughtType = node.Value;
            if (selectedTypeId == thoughtType.Id)
            {
                CheckBoxMenuItem checkItem = MenuFactory.CreateCheckItem(prefix + thoughtType.Name, true);
                if (canEdit)
                {
                    // Clicking the already-checked type sets the type to Guid.Empty, so this item
                    // acts as a toggle that clears the type.
                    checkItem.Clicked += (sender, e) =>
                    {
                        session.SetThoughtType(session.State.ActiveThought.Id, Guid.Empty);
                    };
                }
                else
                {
                    checkItem.Sensitive = false;
                }
                ApplyMenuItemStyle(checkItem);
                menu.SubMenu.Items.Add(checkItem);
            }
            else
            {
                MenuItem typeItem = new MenuItem(prefix + thoughtType.Name);
                if (canEdit)
                {
                    typeItem.Clicked += (sender, e) =>
                    {
                        session.SetThoughtType(session.State.ActiveThought.Id, thoughtType.Id);
                    };
                }
                else
                {
                    typeItem.Sensitive = false;
                }
                ApplyMenuItemStyle(typeItem);
                menu.SubMenu.Items.Add(typeItem);
            }
            // Each level of depth adds the prefix segment once more; a grandchild of a top-level
            // type is drawn with the segment twice before its name.
            AddThoughtTypeItems(menu, node.Children, prefix + DecodeString("[¢", "±Ñ~yø7"), selectedTypeId);
        }
    }

    /// <summary>
    /// Works out one type shared by all selected links and passes it on, so the list of link types
    /// can reflect it. Edit and properties items come first, then a separator.
    /// </summary>
    private static MenuItem CreateLinkTypeMenu(MenuContext context)
    {
        MenuItem menu = new MenuItem(Localization.GetText(DecodeString("oS/?+b5r;h?3k", "AÙ\u0098ðaÉvvxÓ"), 0, false))
        {
            SubMenu = new StyledMenu()
        };
        BrainSession session = AppState.CurrentSession;
        Guid commonTypeId = Guid.Empty;
        Guid primaryLinkId;
        MenuItem editItem, propertiesItem;
        Hierarchies.LinkTypeTree linkTypeTree;
        // The active link is the reference only when it is itself selected; otherwise the first
        // selected id is. That branch indexes [0], so an empty selection would throw.
        if (session.State.ActiveLink != null && session.State.SelectedLinkIds.Contains(session.State.ActiveLink.Id))
        {
            Guid? typeId = session.State.ActiveLink.TypeId;
            commonTypeId = (typeId.HasValue ? typeId.GetValueOrDefault() : Guid.Empty);
            primaryLinkId = session.State.ActiveLink.Id;
        }
        else
        {
            LinkStore.LinkRecord record;
            // If the cached lookup fails, commonTypeId stays Guid.Empty and the comparison loop
            // below is skipped.
            if (session.State.TryGetLink(session.State.SelectedLinkIds[0], out record, LinkStore.LookupOption.Cached))
            {
                Guid? typeId = record.Link.TypeId;
                commonTypeId = (typeId.HasValue ? typeId.GetValueOrDefault() : Guid.Empty);
            }
            primaryLinkId = session.State.SelectedLinkIds[0];
        }
        // Only a typed reference link can share its type, so an untyped reference skips the loop.
        if (commonTypeId != Guid.Empty)
        {
            foreach (Guid linkId in session.State.SelectedLinkIds)
            {
                if (!(linkId == primaryLinkId))
                {
                    LinkStore.LinkRecord otherRecord;
                    if (session.State.TryGetLink(linkId, out otherRecord, LinkStore.LookupOption.Cached))
                    {
                        Guid? typeId = otherRecord.Link.TypeId;
                        Guid expected = commonTypeId;
                        // The loop continues only when the other link has a type equal to the
                        // common one. An untyped link, a different type or a failed cached lookup
                        // resets the result to Guid.Empty and stops. Example: links A and B typed
                        // T plus an untyped C give Guid.Empty.
                        if (typeId.HasValue ? (typeId.HasValue ? (typeId.GetValueOrDefault() == expected) : true) : false)
                        {
                            continue;
                        }
                    }
                    commonTypeId = Guid.Empty;
                    break;
                }
            }
        }
        editItem = new MenuItem(DecodeString("vDEAO#)", "¡´m_\u008D6\u0016Ò\u000C"));
        // Sensitivity is decided at build time with CanEditLinks(true); the handler checks again
        // with false, so a click does nothing if editing is not possible by then.
        if (!session.CanEditLinks(true))
        {
            editItem.Sensitive = false;
        }
        editItem.Clicked += (sender, e) =>
        {
            if (session.CanEditLinks(false))
            {
                // ToList takes a copy of the selection at click time, so later selection changes
                // do not alter the list passed on.
                session.EditLinks(session.State.SelectedLinkIds.ToList());
            }
        };
        ApplyMenuItemStyle(editItem);
        menu.SubMenu.Items.Add(editItem);
        propertiesItem = new MenuItem(Localization.GetText(DecodeString(")*\n\u0002.\u0004w", "LORlL\u0007\\\\"), 0, false));
        if (!session.CanEditLinks(true))
        {
            propertiesItem.Sensitive = false;
        }
        propertiesItem.Clicked += (sender, e) =>
        {
            if (session.CanEditLinks(false))
            {
                // Opens the properties dialog on its type page, scoped to the current selection.
                LinkPropertiesDialog dialog = new LinkPropertiesDialog(AppState.MainWindow, session.State.SelectedLinkIds.ToList(), LinkEditScope.Selection, LinkDialogPage.Type);
                dialog.Run();
            }
        };
        ApplyMenuItemStyle(propertiesItem);
        menu.SubMenu.Items.Add(propertiesItem);
        menu.SubMenu.Items.Add(CreateSeparator());
        linkTypeTree = session.GetLinkTypeHierarchy();
        // Starts at depth 0 and passes the common type, which is Guid.Empty when the selected
        // links share no single type.
        AddLinkTypeItems(menu, linkTypeTree.Root.Children, 0, commonTypeId, true);
        return menu;
    }

    /// <summary>
    /// Chooses one of two style names from the current theme; every item built in this class goes
    /// through here before it is added.
    /// </summary>
    public static void ApplyMenuItemStyle(MenuItem item)
    {
        DesktopApp.MenuStyles.SetStyle(item, (DesktopApp.IsDarkTheme ? DecodeString("P\u00122U#5>", "ӯ\u0086F.׈\u0007") : DecodeString("<\u001E\u0019íøÞõÅÍâÓÓ±\u0082¦¼\u008D", "ë\u008F]G>0M\t\u001FykV̫.\u0010\u001E\u0019sN6\b\u001C[\u0017")));
    }

    /// <summary>
    /// Two items apply direction value 1 or 0 to all selected links; both follow the same
    /// build-time and click-time edit checks as the link type menu.
    /// </summary>
    private static MenuItem CreateLinkDirectionMenu(MenuContext context)
    {
        MenuItem menu = new MenuItem(Localization.GetText(DecodeString("", "\u0011ëM¦ãm\u0087a®ð"), 0, false))
        {
            SubMenu = new StyledMenu()
        };
        BrainSession session = AppState.CurrentSession;
        MenuItem firstItem = new MenuItem(Localization.GetText(DecodeString("=\u0012\u0010ð¢ÞûÊÍÿÄÔ²ª¦¼", "\u001Dòzå¨T¬\u0093"), 0, false));
        if (!session.CanEditLinks(true))
        {
            firstItem.Sensitive = false;
        }
        firstItem.Clicked += (sender, e) =>
        {
            if (session.CanEditLinks(false))
            {
                session.SetLinkDirection(session.State.SelectedLinkIds.ToList(), 1);
            }
        };
        ApplyMenuItemStyle(firstItem);
        menu.SubMenu.Items.Add(firstItem);
        MenuItem secondItem = new MenuItem(Localization.GetText(DecodeString("\u009D²°\u0090Â¾\u009Bil@b|IEP", ">äéÃ*\u0013"), 0, false));
        if (!session.CanEditLinks(true))
        {
            secondItem.Sensitive = false;
        }
        secondItem.Clicked += (sender, e) =>
        {
            if (session.CanEditLinks(false))
            {
                session.SetLinkDirection(session.State.SelectedLinkIds.ToList(), 0);
            }
        };
        ApplyMenuItemStyle(secondItem);
        menu.SubMenu.Items.Add(secondItem);
        return menu;
    }

    public static List<SearchResult> FindCommands(string query)
    {
        List<SearchResult> list = new List<SearchResult>();
        // The pattern is the _x_x_xxxxxx_x_xxxx___xxx prefix followed by the escaped query, so
        // regex characters in the query match literally ("a.b" matches only a real dot). A null
        // query leaves just the prefix, and case is ignored.
        Regex regex = new Regex(_x_x_xxxxxx_x_xxxx___xxx + Regex.Escape(query ?? string.Empty), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        foreach (CommandManager.Command item in ______x_xxx_x_xx_xxxxxxx)
        {
            // Commands not marked searchable never appear, even when their title matches.
            if (item.IsSearchable)
            {
                string text = CommandText.GetTitle(item);
                if (regex.IsMatch(text))
                {
                    // Only the title is tested, but the shown text is the category, a separator
                    // and the title, so matching on a category name alone finds nothing.
                    SearchResult item2 = SearchResult.Create(CommandText.GetCategory(item) + DecodeString("JOX", "\u0003ô÷zJ|-ù\u0003ð¦") + text);
                    item2.Action = item.Action;
                    KeyBinding keyBinding = null;
                    // The first KeyBinding among the bindings becomes the shortcut; bindings of
                    // other kinds are skipped, and with no KeyBinding the shortcut is null.
                    foreach (IInputBinding item3 in item.Bindings)
                    {
                        if (item3 is KeyBinding)
                        {
                            keyBinding = item3 as KeyBinding;
                            break;
                        }
                    }
                    if (keyBinding != null)
                    {
                        item2.Shortcut = CommandText.FormatShortcut(keyBinding);
                    }
                    else
                    {
                        item2.Shortcut = null;
                    }
                    list.Add(item2);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Returns true only when an up or down arrow was consumed by an open popup or picker; callers
    /// get false for every other key, and when no canvas view is active.
    /// </summary>
    private static bool HandleArrowKey(KeyboardKey key, KeyboardKeyModifiers modifiers)
    {
        if (AppState.ActiveView == null || AppState.ActiveView.Canvas == null)
        {
            return false;
        }
        // Any Shift-modified arrow is left unhandled, so it passes on to other handlers.
        if (((modifiers & KeyboardKeyModifiers.Shift) != 0))
        {
            return false;
        }
        // An open search popup takes priority: up and down move it and return before the picker
        // list is checked, while other keys fall through.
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
        if (PickerList.Active != null)
        {
            if (key.ConsoleKey == ConsoleKey.DownArrow)
            {
                PickerList.Active.MoveSelection(1);
                return true;
            }
            if (key.ConsoleKey == ConsoleKey.UpArrow)
            {
                PickerList.Active.MoveSelection(-1);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Computed on each read as the current UTC time minus the value in _x__x_x__xxx__xx_xxx_xx, so
    /// it keeps growing between reads.
    /// </summary>
    public static TimeSpan Uptime => DateTime.UtcNow - _x__x_x__xxx__xx_xxx_xx;
}
