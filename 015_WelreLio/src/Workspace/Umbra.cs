/*
 * Keeps the process-wide state for the workspace's menus, node lists and generation tasks, and
 * builds and shows its popup menus. Every menu comes from CreateMenu, which adds its id to the
 * open-menu set on opening and removes it on close or dispose. Removing an id calls
 * RunPendingActions, which runs the actions RunWhenIdle queued while menus were open. The Show
 * methods share one sequence: create a tracked menu, optionally replace its items with
 * caller-supplied ones, pass one of the static node lists to PopulateMenu, then pop it up.
 * Generation progress is read from whether the two cancellation sources are non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ixlerio;
using Ixlerio.Editing;
using Ixlerio.Organizing;
using Xwt;
using WelreLio.Runtime;
using WelreLio.Services;
using WelreLio.Generator;

namespace WelreLio.Workspace
{
public partial class Umbra
{
    /// <summary>
    /// These static lists live for the whole process and are shared by all callers. Several are
    /// exposed below through AsReadOnly wrappers, and the menu lists are handed to PopulateMenu by
    /// the matching Show method.
    /// </summary>
    private static List<NodeEntity> _allNodes                   = new List<NodeEntity>();   
    private static List<NodeEntity> _generatedNodes             = new List<NodeEntity>();
    private static List<NodeEntity> _linkedNodes                = new List<NodeEntity>();
    private static List<NodeEntity> _favoriteNodes              = new List<NodeEntity>();
    private static List<NodeEntity> _newLinkedNodes             = new List<NodeEntity>();
    private static List<NodeEntity> _recentNodes                = new List<NodeEntity>();
    private static List<NodeEntity> _pendingNodes               = new List<NodeEntity>();
    private static List<NodeEntity> _importedNodes              = new List<NodeEntity>();
    private static List<NodeEntity> _noteJabMenuNodes           = new List<NodeEntity>();
    private static List<NodeEntity> _ipJabMenuNodes             = new List<NodeEntity>();
    private static List<NodeEntity> _cloudJabMenuNodes          = new List<NodeEntity>();
    private static List<NodeEntity> _noteTabMenuNodes           = new List<NodeEntity>();
    private static List<NodeEntity> _contextMenuNodes           = new List<NodeEntity>();
    private static List<NodeEntity> _thoughtMenuNodes           = new List<NodeEntity>();
    private static List<NodeEntity> _assistantMenuNodes         = new List<NodeEntity>();
    private static List<NodeEntity> _popupMenuNodes             = new List<NodeEntity>();
    private static List<NodeEntity> _relativePopupMenuNodes     = new List<NodeEntity>();
    private static List<NodeEntity> _suggestedNodes             = new List<NodeEntity>();
    private static List<NodeEntity> _candidateNodes             = new List<NodeEntity>();
    private static List<NodeEntity> _stagedNodes                = new List<NodeEntity>();
    private static List<NodeEntity> _queuedNodes                = new List<NodeEntity>();
    private static List<NodeEntity> _cachedNodes                = new List<NodeEntity>();
    private static List<NodeEntity> _savedNodes                 = new List<NodeEntity>();
    private static List<NodeEntity> _restoredNodes              = new List<NodeEntity>();
    private static List<NodeEntity> _selectedNodes              = new List<NodeEntity>();
    private static List<NodeEntity> _visibleNodes               = new List<NodeEntity>();
    private static List<NodeEntity> _hiddenNodes                = new List<NodeEntity>();
    private static List<NodeEntity> _removedNodes               = new List<NodeEntity>();
    private static List<NodeEntity> _addedNodes                 = new List<NodeEntity>();
    private static List<NodeEntity> _changedNodes               = new List<NodeEntity>();
    private static List<NodeEntity> _secondaryNodes             = new List<NodeEntity>();
    private static List<NodeEntity> _sourceNodes                = new List<NodeEntity>();
    private static List<NodeEntity> _targetNodes                = new List<NodeEntity>();
    private static List<NodeEntity> _parentNodes                = new List<NodeEntity>();
    private static List<NodeEntity> _childNodes                 = new List<NodeEntity>();
    private static List<NodeEntity> _rootNodes                  = new List<NodeEntity>();
    private static List<NodeEntity> _workingNodes               = new List<NodeEntity>();
    private static List<NodeEntity> _tempNodes                  = new List<NodeEntity>();
    private static List<NodeEntity> _lastNodes                  = new List<NodeEntity>();
    private static List<NodeEntity> _alternateNodes             = new List<NodeEntity>();
    private static List<NodeEntity> _referenceNodes             = new List<NodeEntity>();
    private static List<NodeEntity> _extraNodes                 = new List<NodeEntity>();
    private static List<NodeEntity> _additionalNodes            = new List<NodeEntity>();
    private static List<NodeEntity> _supplementaryNodes         = new List<NodeEntity>();
    private static List<NodeEntity> _firstNodes                 = new List<NodeEntity>();
    private static List<NodeEntity> _otherNodes                 = new List<NodeEntity>();
    private static List<NodeEntity> _reservedNodes              = new List<NodeEntity>();
    private static List<NodeEntity> _spareNodes                 = new List<NodeEntity>();

    public static EventHandler<NodeEventArgs> NodeRecorded;

    public const int ImageSize = 200;
    /// <summary>
    /// Written only by SetActiveTab; the two Is...Active properties below test its runtime type.
    /// </summary>
    private static Widget _activeTab;

    /// <summary>
    /// Remembers the given widget as the active tab
    /// </summary>
    public static void SetActiveTab(Widget widget)
    {
        _activeTab = widget;
    }

    /// <summary>
    /// The generator entry currently in use
    /// </summary>
    public static GeneratorCatalog.Entry CurrentGenerator 
    { 
        get;
        set;
    }
        
    /// <summary>
    /// Decodes an obfuscated string with a position-dependent XOR derived from the key
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        // The key must have at least four characters, or indexing throws. The four char codes are
        // summed into a char, so the sum wraps at 65536.
        char seed = (char) (key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();

        // Each character is XORed with (seed + i * 7) % 255. For example, with seed 400 at i = 2
        // the mask is (400 + 14) % 255 = 159. XOR is its own inverse, so the same text and key run
        // through twice give back the input.
        for (int i = 0; i < chars.Length; i++) 
        {{
            chars[i] = (char)(chars[i] ^ (int)((seed + i * 7)%255));
        }}

        return new string(chars);
    }

    /// <summary>
    /// True if the active tab is a note jab
    /// </summary>
    public static bool IsNoteJabActive
    { 
        get
        {
            // Null is ruled out first, so the type test is only made on a set tab.
            return _activeTab != null && _activeTab is NoteJabBox;
        }
    }

    /// <summary>
    /// True if the active tab is a note generation box whose document can be edited
    /// </summary>
    public static bool IsEditableNoteBoxActive
    {
        get
        {
            // The && order matters: the cast only runs after the is-test succeeds, so any other
            // tab type gives false instead of an InvalidCastException. Organizer and Document are
            // assumed to be non-null.
            return _activeTab != null && _activeTab is Studio.NoteGenerationDockBox && !((Studio.NoteGenerationDockBox)_activeTab).Organizer.Document.IsReadOnly;  
        }           
    }

    public static List<NodeEntity> SuggestedNodes 
    {
        get 
        {
            return _suggestedNodes;
        }
    }

    /// <summary>
    /// Number of menus currently open
    /// </summary>
    public static int OpenMenuCount
    {
        get
        {
            // The count is of distinct menu ids, because RegisterOpenMenu skips an id that is
            // already present.
            return _xxxxxxx__x_x_xx___xxx_.Count;
        }
    }        

    /// <summary>
    /// Cancellation source for the thought generation task
    /// </summary>  
    public static CancellationTokenSource ThoughtGenerationCancellation { get; set; }

    /// <summary>
    /// Cancellation source for the note generation task
    /// </summary>
    public static CancellationTokenSource NoteGenerationCancellation { get; set; }        

    /// <summary> 
    /// Determines whether note generation is currently in progress       
    /// </summary>            
    [UmbraPreserve]
    public static bool IsNoteGenerationInProgress => NoteGenerationCancellation != null; 

    /// <summary>
    /// Determines whether thought generation is currently in progress
    /// </summary>
    [UmbraPreserve]
    public static bool IsThoughtGenerationInProgress => ThoughtGenerationCancellation != null;

    [UmbraPreserve]
    public static bool IsNoteGenerationPendingConfirmation {get; set;}=false;


    /// <summary>
    /// Either calls the delegate now, or queues the call until all open menus have closed.
    /// </summary>
    public static void RunWhenIdle(Action action)
    {
        // Actions are deferred only when the preference is on and at least one tracked menu is
        // open. In every other case the action runs at once on the calling thread, even while
        // menus are open.
        if (Preferences.DeferPendingActions && OpenMenuCount > 0)
        {
            ____x_xxx_xxx__x___xxx_x.Add(action);
        }
        else
        {
            action();       
        }
    }

    public static IReadOnlyCollection<NodeEntity> GeneratedNodes
    { 
        get 
        {
            // AsReadOnly gives a wrapper rather than a copy, so callers see later changes to the
            // list but cannot add or remove entries.
            return _generatedNodes.AsReadOnly();
        }
    }
    public static IReadOnlyCollection<NodeEntity> ImportedNodes
    { 
        get 
        {
            return _importedNodes.AsReadOnly();
        }
    }
    public static IReadOnlyCollection<NodeEntity> LinkedNodes
    { 
        get 
        {
            return _linkedNodes.AsReadOnly();
        }
    }
    public static IReadOnlyCollection<NodeEntity> FavoriteNodes
    { 
        get 
        {
            return _favoriteNodes.AsReadOnly();
        }
    }
    public static IReadOnlyCollection<NodeEntity> RecentNodes
    { 
        get 
        {
            return _recentNodes.AsReadOnly();
        }
    }
    public static IReadOnlyCollection<NodeEntity> PendingNodes
    { 
        get 
        {
            return _pendingNodes.AsReadOnly();
        }
    }
    public static IReadOnlyCollection<NodeEntity> SecondaryNodes
    { 
        get 
        {
            return _secondaryNodes.AsReadOnly();
        }
    }
    public static IReadOnlyCollection<NodeEntity> ReferenceNodes
    { 
        get 
        {
            return _referenceNodes.AsReadOnly();
        }
    }
    public static IReadOnlyCollection<NodeEntity> AlternateNodes
    { 
        get 
        {
            return _alternateNodes.AsReadOnly();
        }
    }
    public static IReadOnlyCollection<NodeEntity> ExtraNodes
    { 
        get 
        {
            return _extraNodes.AsReadOnly();
        }
    }
    public static IReadOnlyCollection<NodeEntity> AdditionalNodes
    { 
        get 
        {
            return _additionalNodes.AsReadOnly();
        }
    }
    public static IReadOnlyCollection<NodeEntity> SupplementaryNodes
    { 
        get 
        {
            return _supplementaryNodes.AsReadOnly();
        }
    }
    public static IReadOnlyCollection<NodeEntity> ReservedNodes
    { 
        get 
        {
            return _reservedNodes.AsReadOnly();
        }
    }
    public static IReadOnlyCollection<NodeEntity> NewLinkedNodes 
    { 
        get 
        {
            return _newLinkedNodes.AsReadOnly();
        }
    }
    public static IReadOnlyCollection<GeneratorCatalog.Entry> Generators 
    { 
        get 
        {
            // ToList copies the values each time, so the collection returned is a snapshot and
            // does not follow later changes to the dictionary.
            return __xxxx_xxx_xx_xx_xx_xxxx.Values.ToList().AsReadOnly();
        }
    }

    /// <summary>
    /// Called at startup - initializes the note generator for use
    /// </summary>
    public static void Initialize()
    {
        // Runs the setup steps in this fixed sequence, with handler registration last, after the
        // lists, menus, generators and templates have been set up.
        InitializeNodeLists();
        InitializeMenuNodes();
        InitializeGenerators();
        InitializeTemplates();
        RegisterHandlers();
    }


    private static void RegisterOpenMenu(Guid menuId)
    {
        // Opening can fire more than once for the same menu; the Contains check keeps each id in
        // the set only once.
        if (!_xxxxxxx__x_x_xx___xxx_.Contains(menuId))
        {
            _xxxxxxx__x_x_xx___xxx_.Add(menuId);
        }
    }

    private static void UnregisterOpenMenu(Guid menuId)
    {
        // This is reached from both Closed and Disposed, so a second call finds the id gone and
        // skips the removal.
        if (_xxxxxxx__x_x_xx___xxx_.Contains(menuId))
        {
            _xxxxxxx__x_x_xx___xxx_.Remove(menuId);
        }
        // Called after every unregister, even when nothing was removed; RunPendingActions itself
        // returns early unless no menus are open and the queue is non-empty.
        RunPendingActions();
    }

    /// <summary>
    /// Creates a menu that is tracked as open from opening until it is closed or disposed
    /// </summary>
    public static Menu CreateMenu()
    {            
        // Each menu gets its own Guid, captured by the three handlers, so opening, closing and
        // disposing the same menu all act on one entry in the open-menu set.
        UmbraMenu menu = new UmbraMenu();
        Guid menuId = Guid.NewGuid();

        menu.Opening += (object sender, System.EventArgs e) => {RegisterOpenMenu(menuId);};
        menu.Closed += (object sender, System.EventArgs e) => 
        {
            UnregisterOpenMenu(menuId);
        };
        // Disposal also unregisters, so a menu disposed without a Closed event does not stay
        // counted and block the queued actions.
        menu.Disposed += (object sender, System.EventArgs e) => {UnregisterOpenMenu(menuId);};
        
            
        return menu;
    }
    /// <summary>
    /// Runs the queued actions once no menu is open
    /// </summary>
    private static void RunPendingActions()
    {
        // Runs nothing while any menu is still open or when the queue is empty.
        if (OpenMenuCount != 0 || ____x_xxx_xxx__x___xxx_x.Count == 0) 
        { 
            return; 
        }

        // All menus are closed: run the queued actions and clear the queue
        foreach (Action x in ____x_xxx_xxx__x___xxx_x) 
        {
            x.Invoke();  
        }
        // The queue is cleared only after every action has run, so each queued action runs once
        // for each time it was queued.
        ____x_xxx_xxx__x___xxx_x.Clear();
    }

    /// <summary>
    /// Shows the menu of the note generation tab
    /// </summary>
     public static void ShowNoteTabMenu()
    {
        Menu menu = CreateMenu(); 
        // Passes true for the last flag, the same value the other Show methods use when the caller
        // gives no extra items.
        PopulateMenu(null, menu, _noteTabMenuNodes, DesktopShell.Window, true, true);
        menu.Popup(__xx_x_____xxxxxx_x__xxx);
    }
    /// <summary>
    /// Builds the spelling menu items for the word at the cursor, or null if none apply
    /// </summary>
    public static List<MenuItem> CreateSpellingMenuItems(TextCursor cursor, IIxlerioOrganizer organizer)
    {
        TextCursor start, end;
        List<MenuItem> items = null;
        // The word's start and end cursors come back through out parameters; the replacement
        // handler below captures them.
        string word = organizer.TextView.GetWordAt(cursor, out start, out end);
        bool hasSelection = organizer.TextView.HasSelection(cursor, cursor, true, false);
        NodeLinkEntity link = organizer.GetLinkAt(cursor);
        // Items are built only for a misspelled word in an editable document, with no selection at
        // the cursor and no link under it. In every other case the method returns null rather than
        // an empty list.
        if (!hasSelection && link == null && organizer.IsMisspelled(word) && !organizer.Document.IsReadOnly)
        {
            List<string> suggestions = organizer.SpellChecker.GetSuggestions(word);
            items = new List<MenuItem>();
            // With suggestions, each one becomes an item that replaces the word's range with that
            // suggestion. With none, a single disabled item is shown in their place.
            if (suggestions.Count > 0)
            {
                foreach (var suggestion in suggestions) 
                {
                   MenuItem suggestionItem = new MenuItem(suggestion);
                   suggestionItem.Clicked += (object sender, System.EventArgs e) => {
                        organizer.ReplaceText(suggestion, start, end, out _, false);
                    };
                   items.Add(suggestionItem);
                }
            }
            else
            {
                // The label text is passed through Unscramble and then looked up with
                // Localizer.GetText.
                MenuItem noSuggestionsItem = new MenuItem(Localizer.GetText(Unscramble("»\u0093pna\\DNZZNm\u0019!=3\n\u000E\u001C\u001Eáâ¾ÙñöÙÔÝ¤»»¿²\u008A\u0098", "\u000B!Þê"), 0, false));
                noSuggestionsItem.Sensitive = false;
                items.Add(noSuggestionsItem);
            }
            // The add-word and ignore-word items are always appended after the suggestions or the
            // disabled item.
            MenuItem addWordItem = new MenuItem(Localizer.GetText(Unscramble("®\u0088\u009A\u0090\u008FAo{mOU\0fL&&=;7\u0003\u000E\u001FUËîþøìÀíßÖ", "{\u0080>¦oÎw\u0097=äø"), 0, false));

            addWordItem.Clicked += (object sender, System.EventArgs e) => {
                organizer.SpellChecker.AddWord(word);
                // Refreshing the cursor's block with RefreshKind.Spelling redraws the spelling
                // state of that block once the word has been added; the ignore handler below does
                // the same.
                organizer.TextView.Refresh(cursor.Block, RefreshKind.Spelling, organizer.Document);};
            MenuItem ignoreWordItem = new MenuItem(Localizer.GetText(Unscramble("\u008E¨º°¯¦\u008E\u0098\u008Cou FlFF][W#.?u#\r\u0014#\u0011ÁåðîÈÇÁ×Ï½", "¤\t»WÞ°"), 0, false));
            ignoreWordItem.Clicked += (object sender, System.EventArgs e) => {
                organizer.SpellChecker.IgnoreWord(word);
                organizer.TextView.Refresh(cursor.Block, RefreshKind.Spelling, organizer.Document);};
            items.Add(addWordItem);
            items.Add(ignoreWordItem);
        }
        return items;
    }
        
    public static Xwt.Menu ShowContextMenu(Widget widget, double x, double y, List<Xwt.MenuItem> extraItems)
    {
        Xwt.Menu menu = CreateMenu(); 
        // With a non-empty extraItems, the menu's items are replaced by the caller's items plus a
        // clear item, and includeDefaults becomes false for PopulateMenu. With null or an empty
        // list, the menu is populated with defaults included.
        bool includeDefaults = true;
        if (extraItems != null && extraItems.Count > 0) 
        {
            menu.Items.Clear();
            foreach (Xwt.MenuItem mi in extraItems)
            {menu.Items.Add(mi);}
            menu.Items.Add(CreateClearMenuItem());
            includeDefaults = false;
        }
        // The node list passed here is what sets this menu apart from the thought and assistant
        // menus, which follow the same pattern.
        PopulateMenu(null, menu, _contextMenuNodes, DesktopShell.Window, true, includeDefaults);
        menu.Popup(widget, x, y);
        return menu;
    }
    /// <summary>
    /// Pops up a thought menu with the given menu items attached
    /// </summary>  
    public static Menu ShowThoughtMenu(Widget widget, double x, double y, List<Xwt.MenuItem> extraItems)
    {
        Menu menu = CreateMenu(); 
        bool includeDefaults = true;
        // Same handling as ShowContextMenu: caller items plus a clear item replace the defaults,
        // and only an empty or null list keeps them.
        if (extraItems != null && extraItems.Count > 0) 
        {
            menu.Items.Clear();
            foreach (Xwt.MenuItem mi in extraItems)
            {menu.Items.Add(mi);}
            menu.Items.Add(CreateClearMenuItem());
            includeDefaults = false;
        }
        PopulateMenu(null, menu, _thoughtMenuNodes, DesktopShell.Window, true, includeDefaults);
        menu.Popup(widget, x, y);
        return menu;
    }

    public static Menu ShowAssistantMenu(Widget widget, double x, double y, List<Xwt.MenuItem> extraItems)
    {
        Menu menu = CreateMenu(); 
        // Same replacement rule as the other menus; _assistantMenuNodes is the list handed to
        // PopulateMenu.
        bool includeDefaults = true;
        if (extraItems != null && extraItems.Count > 0) 
        {
            menu.Items.Clear();
            foreach (Xwt.MenuItem mi in extraItems)
            {menu.Items.Add(mi);}
            menu.Items.Add(CreateClearMenuItem());
            includeDefaults = false;
        }
        PopulateMenu(null, menu, _assistantMenuNodes, DesktopShell.Window, true, includeDefaults);
        menu.Popup(widget, x, y);
        return menu;
    }

    public static Menu ShowPopupMenu(Xwt.Widget widget, double x, double y)
    {
        Menu menu = CreateMenu(); 
        // No caller items here, so PopulateMenu is always asked to include defaults.
        PopulateMenu(null, menu, _popupMenuNodes, DesktopShell.Window, true, true);
        menu.Popup(widget, x, y);
        return menu;
    }

    public static Menu ShowRelativePopupMenu(Xwt.Widget widget, double x, double y)
    {
        Menu menu = CreateMenu(); 
        // Same as ShowPopupMenu except that _relativePopupMenuNodes is the list used.
        PopulateMenu(null, menu, _relativePopupMenuNodes, DesktopShell.Window, true, true);
        menu.Popup(widget, x, y);
        return menu;
    }
    /// <summary>
    /// Creates the popup menu for the note jab
    /// </summary>
    public static Menu ShowNoteJabMenu()
    {
        Menu menu = CreateMenu(); 
        // Unlike the context menus, this one pops up at __xx_x_____xxxxxx_x__xxx rather than at
        // caller-given coordinates.
        PopulateMenu(null, menu, _noteJabMenuNodes, DesktopShell.Window, true, true);
        menu.Popup(__xx_x_____xxxxxx_x__xxx);
        return menu;
    }
    /// <summary>
    /// Creates the popup menu for the IP jab
    /// </summary>
    public static Menu ShowIpJabMenu()
    {
        Menu menu = CreateMenu(); 
        // Same sequence as ShowNoteJabMenu, with _ipJabMenuNodes as the source list.
        PopulateMenu(null, menu, _ipJabMenuNodes, DesktopShell.Window, true, true);
        menu.Popup(__xx_x_____xxxxxx_x__xxx);
        return menu;
    }

    /// <summary>
    /// Creates the popup menu for the cloud jab
    /// </summary>
    public static Menu ShowCloudJabMenu()
    {
        Menu menu = CreateMenu(); 
        PopulateMenu(null, menu, _cloudJabMenuNodes, DesktopShell.Window, true, true);
        menu.Closed += (object sender, System.EventArgs e) => 
        {
            // The counter goes down when a cloud jab menu closes and up just before one pops up,
            // so it counts the cloud jab menus currently shown.
            __xx__xxx_xx_____xxx_--;
            UiTimer.Schedule
            (50, () => 
            { 
                // The check runs 50 ms after the close. If another cloud jab menu was opened in
                // that gap, the counter is above zero and CloudJabView.Current is kept. For
                // example, open A (1), close A (0), open B (1): the timer sees 1 and leaves
                // Current set.
                if (__xx__xxx_xx_____xxx_ == 0)
                {
                    CloudJabView.Current = null;
                }
                return false;
            });
        };
        // This increment happens before Popup, so the counter is already raised if the Closed
        // handler runs.
        __xx__xxx_xx_____xxx_++;
        menu.Popup(DesktopShell.Window.Content);
        return menu;
    }

    /// <summary>
    /// Queues a regeneration of the given note and refreshes
    /// </summary>
    public static void RefreshNote(Guid noteId)
    {
        // The job uses the Refresh trigger and an unlimited budget for the given note id.
        NoteGeneration.Job job = new NoteGeneration.Job(noteId, Generation.Settings.Trigger.Refresh, NoteGeneration.Budget.Unlimited);
        DesktopShell.Generation.Run(job);
        // Calls the parameterless overload right after handing the job to
        // DesktopShell.Generation.Run, without waiting for the job to finish.
        RefreshNote();
    }
}

}
