/*
 * Builds desktop menu items from current application state: back and forward navigation history,
 * open windows, the active window's tabs, the list of brains, and pinned or linked thought lists.
 * Each builder reads static state on BrainWindow when the menu is built and attaches Clicked
 * handlers that act on that state later. When no brain is current, the history builder falls back
 * to a lone history item and the brain and thought-list builders return null. When
 * MenuSettings.Deferred is set, those two builders stop at an empty submenu. Navigation clicks
 * record a UserAction through App.Services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client;
using WelreLio.Collections;
using WelreLio.Core;
using WelreLio.Core.History;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Queries;
using Xwt;

namespace WelreLio.Desktop;

public partial class MenuBuilder
{
    /// <summary>
    /// Returns the menu items for one history direction: back entries when back is true, forward
    /// entries otherwise. Each entry's item navigates by a signed offset from the current position.
    /// </summary>
    private static List<MenuItem> CreateHistoryMenuItems(MainWindow window, bool back)
    {
        List<MenuItem> items = new List<MenuItem>();
        Brain brain = BrainWindow.CurrentBrain;
        if (brain != null)
        {
            NavigationHistory history = brain.GetHistory();
            if (back)
            {
                List<HistoryEntry> entries = history.BackEntries;
                // After the reversal the first entry gets offset -1, the next -2, and so on.
                entries.Reverse();
                List<MenuItem> entryItems = new List<MenuItem>();
                int offset = -1;
                foreach (HistoryEntry entry in entries)
                {
                    // Copying offset into a per-iteration local matters because the lambda would
                    // otherwise capture offset itself and see its final value after the loop.
                    int target = offset;
                    string title = entry.Title;
                    MenuItem entryItem = new MenuItem(Localization.GetText(Decode("+\0\u001B\u0010ååö·åÃÇÁ\u0092\u0096¤µ·", ""), new string[] { title }));
                    entryItem.Clicked += (sender, args) =>
                    {
                        brain.Navigate(target);
                        // The label uses the entry title for a one-step jump and the step count
                        // otherwise: a target of -3 passes "3".
                        string label = Localization.GetText(Decode("QFYBYX#c\u0011?\u000B\u001D^\"\u0010áã", "®\u001B\tIí"), new string[] { target == -1 ? title : (-target).ToString() + Decode("", "") });
                        // The brain for the action is read from BrainWindow.CurrentBrain when the
                        // item is clicked, not from the brain captured when the menu was built.
                        UserAction action = UserAction.Create(label, BrainWindow.CurrentBrain.Identifier, BrainWindow.CurrentBrain.Info.Name, UserAction.Kind.Navigation, ActionOrigin.Menu);
                        App.Services.Record(action);
                    };
                    entryItems.Add(entryItem);
                    offset--;
                }
                // With zero or one entry only the history item is added. The item for offset -1 is
                // not placed in the menu on either path.
                if (entryItems.Count <= 1)
                {
                    MenuItem historyItem = CreateHistoryItem(window);
                    items.Add(historyItem);
                }
                else
                {
                    MenuItem moreItem = new MenuItem(Localization.GetText(Decode("", "Ý\u008F\u000EFö"), 0, false));
                    items.Add(moreItem);
                    moreItem.SubMenu = new AppMenu();
                    MenuItem historyItem = CreateHistoryItem(window);
                    moreItem.SubMenu.Items.Add(historyItem);
                    // Starting at 1 skips the offset -1 item. With three back entries the submenu
                    // holds the history item plus items for -2 and -3.
                    for (int i = 1; i < entryItems.Count; i++)
                    {
                        moreItem.SubMenu.Items.Add(entryItems[i]);
                    }
                }
            }
            else
            {
                List<HistoryEntry> entries = history.ForwardEntries;
                List<MenuItem> entryItems = new List<MenuItem>();
                // Forward offsets count upward from 1 without reversing the list, mirroring the
                // back branch.
                int offset = 1;
                foreach (HistoryEntry entry in entries)
                {
                    string title = entry.Title;
                    MenuItem entryItem = new MenuItem(Localization.GetText(Decode("¹md}vpA\u0002v^(<a\u00048\0\u0004", ""), new string[] { title }));
                    int target = offset;
                    entryItem.Clicked += (sender, args) =>
                    {
                        brain.Navigate(target);
                        // A target of 1 uses the title. Larger targets use the number followed by
                        // a decoded suffix.
                        string label = Localization.GetText(Decode("\u0085ª¥®\u0085\u008C\u0097×Dlfb3vNVV", "ß\u0083¤ÀÎýkÀ"), new string[] { target == 1 ? title : target.ToString() + Decode("J\u0010\u001B\u000Bïâúè", " h!ÀÀ?G¹|¹s") });
                        UserAction action = UserAction.Create(label, BrainWindow.CurrentBrain.Identifier, BrainWindow.CurrentBrain.Info.Name, UserAction.Kind.Navigation, ActionOrigin.Menu);
                        App.Services.Record(action);
                    };
                    entryItems.Add(entryItem);
                    offset++;
                }
                if (entryItems.Count <= 1)
                {
                    MenuItem historyItem = CreateHistoryItem(window);
                    items.Add(historyItem);
                }
                else
                {
                    MenuItem moreItem = new MenuItem(Localization.GetText(Decode("", ""), 0, false));
                    items.Add(moreItem);
                    moreItem.SubMenu = new AppMenu();
                    MenuItem historyItem = CreateHistoryItem(window);
                    moreItem.SubMenu.Items.Add(historyItem);
                    // As in the back branch, the offset 1 item is skipped and only later entries
                    // follow the history item.
                    for (int i = 1; i < entryItems.Count; i++)
                    {
                        moreItem.SubMenu.Items.Add(entryItems[i]);
                    }
                }
            }
        }
        else
        {
            // With no current brain there is no history to list, so only the history item is
            // returned.
            items.Add(CreateHistoryItem(window));
        }
        return items;
    }

    /// <summary>
    /// Creates one check item per open window, labelled with that window's selected tab title. Only
    /// the active window is checked, and clicking an item presents that window.
    /// </summary>
    private static List<MenuItem> CreateWindowMenuItems()
    {
        List<MenuItem> items = new List<MenuItem>();
        foreach (BrainWindow window in BrainWindow.AllWindows)
        {
            CheckMenuItem item = CheckMenuItem.Create(window.TabView.SelectedTab.Title, false);
            item.Clicked += (sender, args) => window.Present();
            item.Checked = object.ReferenceEquals(window, BrainWindow.ActiveWindow);
            items.Add(item);
        }
        return items;
    }

    private static List<MenuItem> CreateTabMenuItems()
    {
        List<MenuItem> items = new List<MenuItem>();
        // Returns an empty list when no window is active, because tabs are listed only for the
        // active window.
        if (BrainWindow.ActiveWindow == null)
        {
            return items;
        }
        BrainWindow activeWindow = BrainWindow.ActiveWindow;
        foreach (BrainTab tab in activeWindow.TabView.TabStrip.Tabs)
        {
            CheckMenuItem item = CheckMenuItem.Create(tab.Title, false);
            // Each handler captures its own tab and the active window as they were at build time,
            // so it selects that tab in that window when clicked.
            item.Clicked += (sender, args) => activeWindow.TabView.SelectedTab = tab;
            item.Checked = object.ReferenceEquals(tab, activeWindow.TabView.SelectedTab);
            items.Add(item);
        }
        return items;
    }

    private static MenuItem CreateBrainsMenuItem(MainWindow window)
    {
        BrainBase brain = BrainWindow.CurrentBrain;
        MenuItem menuItem = new MenuItem(Localization.GetText(Decode("1æää¶ÌÇÛÑß\u0090¬\u00A0¸¬\u0091\u009F", ""), 0, false));
        // Returns null rather than an item when no brain is current, so callers must handle a
        // missing menu.
        if (brain == null)
        {
            return null;
        }
        menuItem.SubMenu = new AppMenu();
        // In deferred mode the item carries an empty submenu and the brain list is not fetched.
        if (MenuSettings.Deferred)
        {
            return menuItem;
        }
        // The list comes from the current brain cast to Brain, then is sorted by Name so the
        // submenu is alphabetical.
        BrainInfo[] brains = ((Brain)brain).GetBrainList();
        brains = brains.OrderBy(info => info.Name).ToArray();
        if (brains.Length == 0)
        {
            // An empty list yields one disabled placeholder item, so the submenu is never blank.
            MenuItem emptyItem = new MenuItem(Localization.GetText(Decode("i'9?%*K\"\u001C)àþêòÏÁÛÝË´´", "cV\rtºáìy\u0015E"), 0, false));
            emptyItem.Sensitive = false;
            menuItem.SubMenu.Items.Add(emptyItem);
        }
        else
        {
            foreach (BrainInfo info in brains)
            {
                CheckMenuItem item = CheckMenuItem.Create(info.Name, false);
                // The item is checked only when a current brain exists in the context and its Id
                // matches this entry.
                if (BrainWindow.Context.Brains.Current != null && ((Entity)info).Id == BrainWindow.Context.Brains.Current.Id)
                {
                    item.Checked = true;
                }
                item.Clicked += (sender, args) =>
                {
                    // Clicking converts the entry to a reference through the brain captured at
                    // build time and opens it in the shared context.
                    BrainReference reference = brain.ToReference(info);
                    BrainWindow.Context.Brains.Open(reference);
                };
                menuItem.SubMenu.Items.Add(item);
            }
        }
        return menuItem;
    }

    /// <summary>
    /// Builds either the pins menu or the linked-thoughts menu, depending on kind. It returns null
    /// without a current brain or an active thought.
    /// </summary>
    private static MenuItem CreateThoughtListMenuItem(MainWindow window, ThoughtListMenu kind)
    {
        Brain brain = BrainWindow.CurrentBrain;
        bool pins = kind == ThoughtListMenu.Pins;
        MenuItem menuItem = new MenuItem(Localization.GetText(pins ? Decode("\u0083¨£¸½\u008D\u008Eß¬hh{rtW\u0004c]O*,7>6\u0008\u0017", "HO÷1izf¢\u009A") : Decode("", "Õ\u000FG#³IØ1µ"), 0, false));
        if (brain == null || brain.State.ActiveThought == null)
        {
            return null;
        }
        menuItem.SubMenu = new AppMenu();
        if (MenuSettings.Deferred)
        {
            return menuItem;
        }
        // Pins need no link set. For the other kind, linkedIds collects the Ids of the active
        // thought's children from its thought graph.
        List<Guid> linkedIds = pins
            ? new List<Guid>()
            : brain.GetThoughtGraph(((Entity)BrainWindow.View.ActiveThought).Id, false, true).Data.Children.Select(thought => ((Entity)thought).Id).ToList();
        // Write permission on the active thought decides whether the add item is clickable or
        // disabled.
        bool canAdd = brain.HasPermission(Permission.Write, ((Entity)BrainWindow.View.ActiveThought).Id);
        QueryResult result = brain.QueryThoughts();
        PagedResult<Thought> thoughts = (PagedResult<Thought>)result;
        if (!pins)
        {
            MenuItem addItem = new MenuItem(Localization.GetText(Decode("", "à4\u00AD\\û\u0087\u0010&Z"), 0, false));
            if (canAdd)
            {
                addItem.Clicked += (sender, args) =>
                {
                    // The online check runs at click time, so an offline click shows a message
                    // instead of opening the dialog.
                    if (!App.IsOnline)
                    {
                        App.Services.ShowMessage(Localization.GetText(Decode("kF^'\u000C4>*\u000C\u0003\u001DTÔøèäüÀÎæÖ\u0090µ¡", "Ú\u0007\u0002I"), 0, false), Localization.GetText(Decode("", ""), 0, false));
                        return;
                    }
                    // The new thought is created as a Tag linked as a child of the brain's active
                    // thought.
                    NewThoughtDialog dialog = new NewThoughtDialog(BrainWindow.Context, ((Entity)brain.State.ActiveThought).Id, LinkRelation.Child, ThoughtKind.Tag);
                    dialog.Show();
                };
            }
            else
            {
                addItem.Sensitive = false;
            }
            menuItem.SubMenu.Items.Add(addItem);
            // The separator is added only when there are thoughts to list below the add item.
            if (thoughts.TotalCount > 0)
            {
                menuItem.SubMenu.Items.Add(CreateSeparator());
            }
        }
        // When the total exceeds _x___x_x_x_______x___xx, a disabled item shows that value and the
        // total, formatted into the localized text.
        if (thoughts.TotalCount > _x___x_x_x_______x___xx)
        {
            MenuItem limitItem = new MenuItem();
            limitItem.Sensitive = false;
            limitItem.Label = string.Format(Localization.GetText(Decode("øÙ°¹°¿ºÈ©\u009D\u0088sfpavHJyZ:\u0008=8+\u000B\u0018<\u001CÕéèå", "ãA>RäÇU4*ò\u008E\u000By"), 0, false), _x___x_x_x_______x___xx, thoughts.TotalCount);
            menuItem.SubMenu.Items.Add(limitItem);
        }
        // Pins start from the pins root and mark the selected pin. The other kind starts from the
        // home thought and marks nothing.
        Guid? rootId = pins ? brain.State.PinsRootId : brain.State.HomeThought.Id;
        Guid? selectedId = pins ? brain.State.SelectedPinId : null;
        // Only the items of the current result page are passed on, together with the linked Ids
        // used by AddThoughtItems.
        AddThoughtItems(menuItem, ((ResultPage<Thought>)thoughts.Page).Items, 0, linkedIds, rootId, selectedId, false);
        return menuItem;
    }
}
