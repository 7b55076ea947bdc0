/*
 * Builds context submenus for the active brain's selection (a type submenu, a tag submenu and a
 * mark submenu) and helps with command search and popup key navigation. Each menu item is greyed
 * out when the session denies modify or edit rights, and its click handler calls back into the
 * BrainSession. Type and tag entries come from trees returned by the session, and AddTypeItems
 * walks the type tree recursively, adding one prefix per depth. SearchCommands filters the
 * registered commands by title, HandleListNavigationKey sends unshifted Up and Down keys to an
 * open popup, and TimeSinceStart reports the elapsed UTC time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Xwt;
using WelreLio.Client;
using WelreLio.Collections;
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.Desktop
{
    public partial class CommandManager
    {
        /// <summary>
        /// When there is no active thought, only the labelled item is returned, with no submenu.
        /// Otherwise the submenu holds a "no type" entry, a dialog entry, a separator and then the
        /// type tree, in that order.
        /// </summary>
        private static Xwt.MenuItem CreateTypeMenu(BrainView view)
        {
            BrainSession brain = App.ActiveBrain;
            var item = new Xwt.MenuItem(Localizer.GetText(DecodeString("\\022a(s%P2", "\u009BM\u0019Kùõ\r¸"), 0, false));

            if (brain.Selection.ActiveThought == null)
                return item;

            item.SubMenu = new ThemedMenu();

            // A thought without a TypeId is treated as Guid.Empty, and the rest of this method and
            // AddTypeItems use that value to mean untyped.
            var parentTypeId = (brain.Selection.ActiveThought.TypeId.HasValue ? brain.Selection.ActiveThought.TypeId.Value : Guid.Empty);
            Xwt.MenuItem tmpItem;

            string itemText = Localizer.GetText(DecodeString("wS $ 1s0\u0003\u001D\u000CçïúÅîÌÚÔÊË¯¨§õ·\u0087\u0084\u008E\u008Eci", ""), 0, false);
            // Permission is checked once, against the active thought's id. Without it, every item
            // added here stays visible but is not sensitive.
            bool tmpIsComplete = brain.HasPermission(Permission.Modify, brain.Selection.ActiveThought.Id);

            // An untyped thought shows this entry as a checked item, while a typed thought shows a
            // plain item whose click resets the type to Guid.Empty.
            if (parentTypeId == Guid.Empty)
            {
                tmpItem = MenuHelper.CreateCheckItem(itemText, true);

                if (tmpIsComplete)
                {
                    tmpItem.Clicked += delegate
                    {
                    };
                }
                else
                {
                    tmpItem.Sensitive = false;
                }
            }
            else
            {
                tmpItem = new Xwt.MenuItem(itemText);

                if (tmpIsComplete)
                {
                    tmpItem.Clicked += delegate
                    {
                        brain.SetThoughtType(brain.Selection.ActiveThought.Id, Guid.Empty);
                    };
                }
                else
                {
                    tmpItem.Sensitive = false;
                }
            }

            StyleMenuItem(tmpItem);
            item.SubMenu.Items.Add(tmpItem);

            tmpItem = new Xwt.MenuItem(Localizer.GetText(DecodeString("<\u001D\u0011ó£ÚþÕýÉÇÛ", "·\u0001\u008B-ù}Ê\u009A9ø¹b<j"), 0, false));

            if (tmpIsComplete)
            {
                tmpItem.Clicked += delegate
                {
                    // The type-editing flag is checked again when the item is clicked, so the
                    // dialog is not opened while AppState.CanEditTypes is false, even though the
                    // item itself was enabled.
                    if (!AppState.CanEditTypes)
                    {
                        AppState.Dialogs.ShowError(Localizer.GetText(DecodeString("", ""), 0, false), Localizer.GetText(DecodeString("", "ÈE\u000C7\u0003¥\r«"), 0, false));
                        return;
                    }

                    var typesDialog = new ThoughtTypesDialog(App.MainWindow, brain, brain.Selection.ActiveThought);
                    typesDialog.Open();
                };
            }
            else
            {
                tmpItem.Sensitive = false;
            }

            StyleMenuItem(tmpItem);
            item.SubMenu.Items.Add(tmpItem);

            item.SubMenu.Items.Add(CreateSeparator());

            // Traversal starts at the root's children with an empty prefix, so top-level types
            // appear without indentation.
            Trees.TypeTree types = brain.GetThoughtTypes();

            AddTypeItems(item, types.Root.Children, "", parentTypeId);

            return item;
        }

        /// <summary>
        /// Adds items in depth-first pre-order, so each type is followed at once by its
        /// descendants, and every level appends one more prefix to the label. Example: root
        /// children A (with child B) and C give the labels A, prefix+B, C. The current type is
        /// shown checked and clicking it clears the type, while clicking any other type assigns it
        /// to the active thought.
        /// </summary>
        private static void AddTypeItems(Xwt.MenuItem menuItem, List<TreeNode<Thought>> typeNodes, string level, Guid 
            currentTypeId)
        {
            BrainSession brain = App.ActiveBrain;
            // This check runs again on every recursive call, always against the active thought.
            bool tmpIsComplete = brain.HasPermission(Permission.Modify, brain.Selection.ActiveThought.Id);

            foreach (TreeNode<Thought> typeNode in typeNodes)
            {
                Thought typeThought = typeNode.Value;

                // Matching by id means exactly one node is checked when the current type is in the
                // tree, and none when the thought is untyped (Guid.Empty).
                if (currentTypeId == typeThought.Id)
                {
                    Xwt.CheckBoxMenuItem menuItemTmp = MenuHelper.CreateCheckItem(level + typeThought.Name, true);

                    if (tmpIsComplete)
                    {
                        menuItemTmp.Clicked += delegate
                        {
                            // ActiveThought is read when the item is clicked, not when it is
                            // built, so the change applies to whichever thought is active at that
                            // moment.
                            brain.SetThoughtType(brain.Selection.ActiveThought.Id, Guid.Empty);
                        };
                    }
                    else
                    {
                        menuItemTmp.Sensitive = false;
                    }

                    StyleMenuItem(menuItemTmp);
                    menuItem.SubMenu.Items.Add(menuItemTmp);
                }
                else
                {
                    var menuItemTmp = new Xwt.MenuItem(level + typeThought.Name);

                    if (tmpIsComplete)
                    {
                        menuItemTmp.Clicked += delegate
                        {
                            // typeThought is a local declared inside the loop body, so each
                            // handler captures its own node's id rather than the last one visited.
                            brain.SetThoughtType(brain.Selection.ActiveThought.Id, typeThought.Id);
                        };
                    }
                    else
                    {
                        menuItemTmp.Sensitive = false;
                    }

                    StyleMenuItem(menuItemTmp);
                    menuItem.SubMenu.Items.Add(menuItemTmp);
                }

                AddTypeItems(menuItem, typeNode.Children, level + DecodeString("'.", ""), currentTypeId);
            }
        }

        /// <summary>
        /// Builds the tag submenu for the whole selection. It works out a type shared by every
        /// selected thought and passes it to AddTagItems, with Guid.Empty when no common type
        /// exists.
        /// </summary>
        private static Xwt.MenuItem CreateTagMenu(BrainView view)
        {
            var item = new Xwt.MenuItem(Localizer.GetText(DecodeString("¯\u008C\u009E\u0082ÐUhx~A]YXP\u00115#?", "Éû'õ84"), 0, false));
            item.SubMenu = new ThemedMenu();

            BrainSession brain = App.ActiveBrain;
            var parentTaskType = Guid.Empty;

            Guid taskId;

            // The focused thought is used as the reference only when it belongs to the selection.
            // Otherwise the first selected id is used, and its type is read from the cache only,
            // so a cache miss leaves the type as Guid.Empty.
            if (brain.Selection.FocusedThought != null && brain.Selection.SelectedIds.Contains(brain.Selection.FocusedThought.Id))
            {
                parentTaskType = (brain.Selection.FocusedThought.TypeId.HasValue ? brain.Selection.FocusedThought.TypeId.Value : Guid.Empty);
                taskId = brain.Selection.FocusedThought.Id;
            }
            else
            {
                ThoughtCache.Entry itemStruct;

                if (brain.TryGetThought(brain.Selection.SelectedIds[0], out itemStruct, ThoughtCache.LookupMode.Cached))
                {
                    parentTaskType = (itemStruct.Thought.TypeId.HasValue ? itemStruct.Thought.TypeId.Value : Guid.Empty);
                }

                taskId = brain.Selection.SelectedIds[0];
            }

            // The common type survives only if every other selected thought is cached and has the
            // same TypeId. One mismatch or cache miss resets it to Guid.Empty and ends the loop.
            // Example: three selected, reference type T, the second has T and the third is not
            // cached, which gives Guid.Empty.
            if (parentTaskType != Guid.Empty)
            {
                foreach (Guid parentTask in brain.Selection.SelectedIds)
                {
                    if (parentTask == taskId)
                        continue;

                    ThoughtCache.Entry itemStruct;

                    if (brain.TryGetThought(parentTask, out itemStruct, ThoughtCache.LookupMode.Cached))
                    {
                        var typeId = itemStruct.Thought.TypeId;

                        if (typeId == parentTaskType)
                            continue;
                    }

                    parentTaskType = Guid.Empty;
                    break;
                }
            }

            var tmpItem = new Xwt.MenuItem(DecodeString("Ozyh(|q`l(jo`y(ih(cmb~(\'%", "D#zâ;'\u009FÚã\u0010uV@kÈ$"));

            // Editability is checked twice: once here to set the item's initial sensitivity, and
            // again inside the click handler before anything changes.
            if (!brain.CanEdit(true))
            {
                tmpItem.Sensitive = false;
            }

            tmpItem.Clicked += delegate
            {
                if (brain.CanEdit(false))
                {
                    // ToList hands RemoveTags a new list of the ids selected at click time, not
                    // the live selection collection.
                    brain.RemoveTags(brain.Selection.SelectedIds.ToList());
                }
            };

            StyleMenuItem(tmpItem);
            item.SubMenu.Items.Add(tmpItem);

            tmpItem = new Xwt.MenuItem(Localizer.GetText(DecodeString("1{{d|xhq-~k~Uhqr", "Þ\u008324êä¿\u001B¬Þ"), 0, false));

            if (!brain.CanEdit(true))
            {
                tmpItem.Sensitive = false;
            }

            tmpItem.Clicked += delegate
            {
                if (brain.CanEdit(false))
                {
                    // The dialog edits the tags of the current selection in replace mode, using a
                    // list of ids copied when the item is clicked.
                    TagsDialog tagsDialog = new TagsDialog(App.MainWindow, brain.Selection.SelectedIds.ToList(), TagEditTarget.Selection, TagEditMode.Replace);
                    tagsDialog.Open();
                }
            };

            StyleMenuItem(tmpItem);
            item.SubMenu.Items.Add(tmpItem);

            item.SubMenu.Items.Add(CreateSeparator());

            Trees.TagTree tags = brain.GetTags();

            // Tag items start at depth 0 and receive the common type computed above.
            AddTagItems(item, tags.Root.Children, 0, parentTaskType, true);

            return item;
        }

        /// <summary>
        /// Every item built in this class passes through here, and one of two style names is chosen
        /// by AppState.IsDarkMode.
        /// </summary>
        public static void StyleMenuItem(Xwt.MenuItem menuItem)
        {
            AppState.Styles.ApplyStyle(menuItem, AppState.IsDarkMode ? DecodeString("e}d1daM\u00007ff", "\u001B}ä3ï\u00150\u0089y\u001B") : DecodeString("\'`{akys", "W®©*"));
        }

        private static Xwt.MenuItem CreateMarkMenu(BrainView view)
        {
            // The two entries below are identical apart from the value passed to MarkThoughts for
            // the selected ids.
            var item = new Xwt.MenuItem(Localizer.GetText(DecodeString("j`chff9Iohd`opj", ""), 0, false)) { SubMenu = new ThemedMenu() };
            BrainSession brain = App.ActiveBrain;

            var tmpItem = new Xwt.MenuItem(Localizer.GetText(DecodeString(">NPH\fZ1(tLIncrhA", "î<`\u0008@Ð"), 0, false));

            if (!brain.CanEdit(true))
            {
                tmpItem.Sensitive = false;
            }

            tmpItem.Clicked += delegate
            {
                if (brain.CanEdit(false))
                {
                    brain.MarkThoughts(brain.Selection.SelectedIds.ToList(), 1);
                }
            };

            StyleMenuItem(tmpItem);
            item.SubMenu.Items.Add(tmpItem);

            tmpItem = new Xwt.MenuItem(Localizer.GetText(DecodeString("ihLDGUlXpnuUl`fkX(h", ""), 0, false));
            if (!brain.CanEdit(true))
            {
                tmpItem.Sensitive = false;
            }

            tmpItem.Clicked += delegate
            {
                if (brain.CanEdit(false))
                {
                    brain.MarkThoughts(brain.Selection.SelectedIds.ToList(), 0);
                }
            };

            StyleMenuItem(tmpItem);

            item.SubMenu.Items.Add(tmpItem);
            return item;
        }

        /// <summary>
        /// A null search is treated as empty. The text is escaped, so regex characters typed by the
        /// user match literally, and it is appended to a stored pattern prefix. Matching ignores
        /// case, and a new compiled Regex is built on each call.
        /// </summary>
        public static List<CommandSearchResult> SearchCommands(string search)
        {
            List<CommandSearchResult> results = new List<CommandSearchResult>();
            Regex regex = new Regex(_x_xx__xx_x_xxx______xxx + Regex.Escape(search ?? string.Empty),
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

            foreach (CommandRegistry.Command command in __xx_xx_x_x___x_x_xx___x)
            {
                // Commands not marked searchable are skipped, even when their titles would match.
                if (command.IsSearchable)
                {
                    var title = CommandText.GetTitle(command);

                    if (regex.IsMatch(title))
                    {
                        // The result label joins the command's category and title with a
                        // separator, but only the title is tested against the regex.
                        CommandSearchResult result = CommandSearchResult.Create(CommandText.GetCategory(command) + DecodeString("@YN", "") + title);
                        result.Icon = command.Icon;

                        KeyGestureBinding tmp = null;

                        // Only the first KeyGestureBinding among the command's bindings provides
                        // the shortcut text. A command with no key binding gets a null Shortcut.
                        foreach (IInputBinding inputBinding in command.InputBindings)
                        {
                            if (inputBinding is KeyGestureBinding)
                            {
                                tmp = inputBinding as KeyGestureBinding;
                                break;
                            }
                        }

                        if (tmp != null)
                        {
                            result.Shortcut = CommandText.FormatShortcut(tmp);
                        }
                        else
                        {
                            result.Shortcut = null;
                        }

                        results.Add(result);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Returns true only when the key was consumed. If the search popup is open, it takes Up
        /// and Down before the autocomplete popup. Keys pressed with Shift, keys other than the two
        /// arrows, and windows without an active pane all return false so other handlers can use
        /// the key.
        /// </summary>
        private static bool HandleListNavigationKey(KeyboardKey key, KeyboardKeyModifiers modifiers)
        {
            if (App.CurrentWindow == null || App.CurrentWindow.ActivePane == null)
                return false;

            if ((modifiers & KeyboardKeyModifiers.Shift) != 0)
                return false;

            if (SearchPopup.IsOpen())
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    SearchPopup.MoveSelection(1);
                    return true;
                }
                else if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    SearchPopup.MoveSelection(-1);
                    return true;
                }
            }

            if (AutoComplete.Instance.OpenPopup != null)
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    AutoComplete.Instance.OpenPopup.MoveSelection(1);
                    return true;
                }
                else if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    AutoComplete.Instance.OpenPopup.MoveSelection(-1);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Computed on each read from the current UTC time minus the stored start time, so the
        /// value grows between reads and is unaffected by local clock offset changes.
        /// </summary>
        public static TimeSpan TimeSinceStart { get { return DateTime.UtcNow - __xxxxxxx_xx_xx_xxxxx_x_; } }
    }
}
