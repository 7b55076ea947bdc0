/*
 * Builds the lists and submenus for history navigation, open windows, tabs, presets and
 * attachments, reading the active brain and window from BrainWindow each time a menu is created.
 * Each method creates fresh MenuItem objects and attaches Clicked delegates that capture the loop
 * variables or brain in force at build time. History clicks both move the brain through its
 * history and record a Navigate UserAction through App.Instance.Perform. CreatePresetsMenu and
 * CreateAttachmentsMenu return null when there is no brain or selection, and return an empty
 * submenu when MenuOptions.IsDeferred is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Navigation;
using WelreLio.Engine;

namespace WelreLio.Desktop.Menus
{
    public partial class MenuFactory
    {
        /// <summary>
        /// Returns a single root item when there is no active brain or at most one entry in the
        /// chosen direction; otherwise returns one parent item whose submenu holds the root item
        /// followed by the remaining entries.
        /// </summary>
        private static List<MenuItem> CreateHistoryItems(MenuContext context, bool back)
        {
            List<MenuItem> items = new List<MenuItem>();
            Brain brain = BrainWindow.ActiveBrain;
            if (brain != null)
            {
                History history = brain.GetHistory();
                if (back)
                {
                    List<HistoryEntry> entries = history.BackEntries;
                    // Reversing gives back entries an offset order of -1, -2, -3, and so on,
                    // counting outward from the current position.
                    entries.Reverse();
                    var entryItems = new List<MenuItem>();
                    int offset = -1;
                    for (int i = 0; i < entries.Count; i++)
                    {
                        // The per-iteration copy is required: offset is declared outside the loop,
                        // so a delegate capturing it directly would see only its final value after
                        // the loop.
                        int entryOffset = offset;
                        string name = entries[i].Name;
                        MenuItem entryItem = new MenuItem(Localization.GetText(DecodeString("", ""), new string[] { name }));
                        entryItem.Clicked += delegate
                        {
                            brain.GoToHistory(entryOffset);
                            // The action text uses the entry name for a single step back, and
                            // otherwise the step count made positive; an offset of -3 gives "3"
                            // followed by the second localized text.
                            UserAction action = UserAction.Create(Localization.GetText(DecodeString("\u0089®¡ª\u0081\u0080\u008BÛ¹`bf7uIJZ", "¨¦ù{QQ"), new string[] { entryOffset == -1 ? name : (-entryOffset).ToString() + DecodeString("", "\u0018±g\u0097~Ñä¸³") }), BrainWindow.ActiveBrain.BrainId, BrainWindow.ActiveBrain.CurrentView.Key, UserAction.ActionKind.Navigate, ActionSource.Menu);
                            App.Instance.Perform(action);
                        };
                        entryItems.Add(entryItem);
                        offset--;
                    }

                    // Entry 0 (offset -1) is never added to the submenu, because the root item
                    // takes its place; with three back entries, the submenu holds root, then
                    // offsets -2 and -3.
                    if (entryItems.Count <= 1)
                    {
                        MenuItem rootItem = CreateHistoryRootItem(context);
                        items.Add(rootItem);
                    }
                    else
                    {
                        MenuItem parentItem = new MenuItem(Localization.GetText(DecodeString("\u001A;\u000B\u0019]/ïìà", "\u0083(°ú\u00ADÐ6Ó\u0081ì$Æp"), 0, false));
                        items.Add(parentItem);
                        parentItem.SubMenu = new PopupMenu();
                        MenuItem rootItem = CreateHistoryRootItem(context);
                        parentItem.SubMenu.Items.Add(rootItem);
                        for (int j = 1; j < entryItems.Count; j++)
                        {
                            parentItem.SubMenu.Items.Add(entryItems[j]);
                        }
                    }
                }
                else
                {
                    List<HistoryEntry> entries = history.ForwardEntries;
                    var entryItems = new List<MenuItem>();
                    // Forward entries are not reversed and start at +1, so the first forward entry
                    // is one step ahead.
                    int offset = 1;
                    for (int i = 0; i < entries.Count; i++)
                    {
                        string name = entries[i].Name;
                        MenuItem entryItem = new MenuItem(Localization.GetText(DecodeString("\u0001&=:?\u000B\u0008]?åáû¸ÏÁÏÝ", "cÝ\u009Eb¡\u000Cq"), new string[] { name }));
                        int entryOffset = offset;
                        entryItem.Clicked += delegate
                        {
                            brain.GoToHistory(entryOffset);
                            // The text uses the name when the offset is 1, and otherwise the
                            // offset followed by a localized suffix, for example "2" followed by
                            // that suffix.
                            UserAction action = UserAction.Create(Localization.GetText(DecodeString("´d{|wzA\u0005w])3`\u00079\u0007\u0005", "ÏVijæfs\u0013(ú"), new string[] { entryOffset == 1 ? name : entryOffset.ToString() + DecodeString("", "¶ôÜÆgXü") }), BrainWindow.ActiveBrain.BrainId, BrainWindow.ActiveBrain.CurrentView.Key, UserAction.ActionKind.Navigate, ActionSource.Menu);
                            App.Instance.Perform(action);
                        };
                        entryItems.Add(entryItem);
                        offset++;
                    }

                    // This is the same collapse rule as the back branch: with two or more items,
                    // the first forward entry is replaced by the root item inside the submenu.
                    if (entryItems.Count <= 1)
                    {
                        MenuItem rootItem = CreateHistoryRootItem(context);
                        items.Add(rootItem);
                    }
                    else
                    {
                        MenuItem parentItem = new MenuItem(Localization.GetText(DecodeString("", "Ï!\u008BMÞS"), 0, false));
                        items.Add(parentItem);
                        parentItem.SubMenu = new PopupMenu();
                        MenuItem rootItem = CreateHistoryRootItem(context);
                        parentItem.SubMenu.Items.Add(rootItem);
                        for (int j = 1; j < entryItems.Count; j++)
                        {
                            parentItem.SubMenu.Items.Add(entryItems[j]);
                        }
                    }
                }
            }
            else
            {
                items.Add(CreateHistoryRootItem(context));
            }
            return items;
        }

        /// <summary>
        /// Produces one check item per BrainWindow, labelled with that window's active tab title.
        /// Only the active window is checked, and a click brings that window to the front.
        /// </summary>
        private static List<MenuItem> CreateWindowItems()
        {
            var items = new List<MenuItem>();
            foreach (BrainWindow window in BrainWindow.Windows)
            {
                var item = CheckItem.Create(window.TabHost.ActiveTab.Title, false);
                item.Clicked += delegate
                {
                    window.Present();
                };
                item.Checked = window == BrainWindow.ActiveWindow;
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Lists the active window's tabs and checks the one that is currently active. The result
        /// is an empty list when no window is active.
        /// </summary>
        private static List<MenuItem> CreateTabItems()
        {
            var items = new List<MenuItem>();
            if (BrainWindow.ActiveWindow == null) return items;
            BrainWindow window = BrainWindow.ActiveWindow;
            foreach (Tab tab in window.TabHost.TabBar.Tabs)
            {
                var item = CheckItem.Create(tab.Title, false);
                item.Clicked += delegate
                {
                    window.TabHost.ActiveTab = tab;
                };
                item.Checked = tab == window.TabHost.ActiveTab;
                items.Add(item);
            }
            return items;
        }

        private static MenuItem CreatePresetsMenu(MenuContext context)
        {
            Brain brain = BrainWindow.ActiveBrain;
            // The item is built before the null check, so it is discarded when there is no brain.
            MenuItem menu = new MenuItem(Localization.GetText(DecodeString("", "pt÷U¬=è"), 0, false));
            if (brain == null) return null;
            menu.SubMenu = new PopupMenu();
            // In deferred mode, the caller receives the submenu shell without any presets.
            if (MenuOptions.IsDeferred) return menu;
            Preset[] presets = brain.GetPresets();
            // Presets are sorted by name so that the menu order does not depend on the order
            // GetPresets returns.
            presets = presets.OrderBy(n => n.Name).ToArray();
            if (presets.Length == 0)
            {
                // An empty preset list shows a single disabled placeholder rather than an empty
                // submenu.
                MenuItem emptyItem = new MenuItem(Localization.GetText(DecodeString("", "\u0098ììþ¿x"), 0, false));
                emptyItem.Sensitive = false;
                menu.SubMenu.Items.Add(emptyItem);
            }
            else
            {
                foreach (Preset preset in presets)
                {
                    var presetItem = CheckItem.Create(preset.Name, false);
                    // The comparison is by Id, not by reference, and nothing is checked when
                    // Shell.Presets has no current preset.
                    if (BrainWindow.Shell.Presets.Current != null && preset.Id == BrainWindow.Shell.Presets.Current.Id) presetItem.Checked = true;
                    presetItem.Clicked += delegate
                    {
                        BrainWindow.Shell.Presets.Apply(preset);
                    };
                    menu.SubMenu.Items.Add(presetItem);
                }
            }

            return menu;
        }

        /// <summary>
        /// The link variant offers no add command and excludes nothing. The thing variant offers a
        /// permission-gated add command and passes the ids of the selected thing's children as
        /// excluded ids.
        /// </summary>
        private static MenuItem CreateAttachmentsMenu(MenuContext context, AttachmentTarget target)
        {
            Brain brain = BrainWindow.ActiveBrain;
            bool isLink = target == AttachmentTarget.Link;
            MenuItem menu = new MenuItem(Localization.GetText(isLink ? DecodeString("QvMJO[Xm\u001E97*\u0001\u0005\0UÐìàûÿÆÉçÛ¦", "") : DecodeString("", "(aS\u0002\u001D>"), 0, false));
            if (brain == null || brain.Selection.Thing == null) return null;
            menu.SubMenu = new PopupMenu();
            if (MenuOptions.IsDeferred) return menu;
            // For links, an empty list is used so that no attachment is filtered out.
            List<Guid> excludedIds = isLink ? new List<Guid>() : brain.GetNeighbors(BrainWindow.CurrentSelection.Thing.Id, false, true).Data.Children.Select(n => n.Id).ToList();
            bool canCreate = brain.HasPermission(Permission.Edit, BrainWindow.CurrentSelection.Thing.Id);
            AttachmentCollection attachments = brain.GetAttachments();
            if (!isLink)
            {
                MenuItem addItem = new MenuItem(Localization.GetText(DecodeString("§\u0094\u0096u)@pkwKV", "\u0019GÖ³>aÀð(¨\u0099"), 0, false));
                // Without Edit permission, the add item is shown but disabled rather than hidden.
                if (canCreate)
                {
                    addItem.Clicked += delegate
                    {
                        // Sign-in is checked at click time, not at build time, so the menu still
                        // shows add for signed-out users and explains the refusal in a message.
                        if (!App.IsSignedIn)
                        {
                            App.Instance.ShowMessage(Localization.GetText(DecodeString("", "Äaþ[ãÖ~ÐO"), 0, false), Localization.GetText(DecodeString("", "(#ÀÍ0$èâìo\u0005¡ÈøãR"), 0, false));
                            return;
                        }
                        var dialog = new AttachmentDialog(BrainWindow.Shell, brain.Selection.Thing.Id, DialogMode.Create, AttachmentKind.File);
                        dialog.Run();
                    };
                }
                else
                {
                    addItem.Sensitive = false;
                }
                menu.SubMenu.Items.Add(addItem);
                // The separator is added only when attachment entries will follow the add item.
                if (attachments.Count > 0) menu.SubMenu.Items.Add(CreateSeparator());
            }

            // When the count exceeds _x_x_xxxx__xxx__xxx___, a disabled informational line is
            // inserted. It is formatted with that limit as {0} and the actual count as {1}.
            if (attachments.Count > _x_x_xxxx__xxx__xxx___)
            {
                var limitItem = new MenuItem();
                limitItem.Sensitive = false;
                limitItem.Label = string.Format(Localization.GetText(DecodeString("", ""), 0, false), _x_x_xxxx__xxx__xxx___, attachments.Count);
                menu.SubMenu.Items.Add(limitItem);
            }

            // For a link, the target is the selected link and its thing. For a thing, the focus
            // thing's id is used and linkThingId stays null.
            Guid? thingId = isLink ? brain.Selection.LinkId : brain.Selection.FocusThing.Id;
            Guid? linkThingId = isLink ? brain.Selection.LinkThingId : null;
            AddAttachmentItems(menu, attachments.Source.Items, 0, excludedIds, thingId, linkThingId, false);
            return menu;
        }
    }
}
