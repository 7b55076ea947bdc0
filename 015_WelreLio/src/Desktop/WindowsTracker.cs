/*
 * Saves the position, state and tabs of every open main window into
 * UserState.Default.SavedWindows, and rebuilds windows from that list at start-up. Saving runs
 * either directly through SaveWindows or through ScheduleSave, which restarts a shared timer whose
 * callback runs SaveWindows on the UI thread. Restoring matches each saved tab to a brain among
 * the users it can still reach, drops tabs and windows that stay unmatched, and falls back to
 * ResetToDefaultWindow when nothing usable remains. Log, prompt and dialog strings are stored
 * encoded and passed through Decode before use.
 */
using WelreLio.Data;
using WelreLio.Desktop.WindowManagement;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Util;
using Xwt;
using Application = Xwt.Application;
using ILogger = WelreLio.Sys.Logging.ILogger;

namespace WelreLio.Desktop;

public class WindowsTracker
{
    private const int SaveDelayMs = 5000;

    private static readonly ILogger Log =
        LoggerFactory.GetLogger(Decode(
            "~Y]}4,=5L-\u0015\u0004\u0015ñãã´ñÍÝÅÔ·¿··\u0094¦\u009E\u0085\u0090mhsmIH@fH\">4", "ÙÃc).Ø"));

    /// <summary>
    /// Shared by every caller: ScheduleSave restarts this one instance, and OnSaveTimer is the
    /// callback it was built with.
    /// </summary>
    private static TimedEvent<bool> SaveTimer =
        new TimedEvent<bool>(SaveDelayMs, OnSaveTimer, false);

    /// <summary>
    /// Filled only by SaveWindows on a throwaway instance, whose list is then handed to UserState
    /// as the saved layout.
    /// </summary>
    public List<UserWindowsState> Windows;

    public WindowsTracker()
    {
        Windows = new List<UserWindowsState>();
    }

    public static void ScheduleSave()
    {
        // Does not save by itself; it restarts the timer created with SaveDelayMs, and the save
        // happens later in OnSaveTimer.
        SaveTimer.Restart("", true);
    }

    private static void OnSaveTimer(bool value)
    {
        // The save reads window and tab widgets, so it is routed through Xwt's Application.Invoke
        // to run on the GUI thread rather than on whatever thread the timer callback uses.
        Application.Invoke(delegate { SaveWindows(); }, true);
    }

    public static void SaveWindows()
    {
        var windowsTracker = new WindowsTracker();
        // Copies OpenWindows so the loop works on a fixed snapshot even if the shared collection
        // changes meanwhile.
        var list = new List<MainWindow>(MainWindow.OpenWindows);
        // With no open windows it returns before assigning SavedWindows, so the previously saved
        // layout stays in place.
        if (list.Count == 0)
            return;

        for (var i = 0; i < list.Count; i++)
        {
            var userWindow = list[i];
            var userWindowState = new UserWindowsState();
            userWindowState.WindowState = userWindow.WindowState;
            // A maximized or minimized window stores its RestoreBounds, so reopening it later
            // yields its normal-size geometry rather than the full-screen or iconic one.
            if (userWindow.WindowState != WindowState.Normal)
            {
                userWindowState.Left = (int)userWindow.RestoreBounds.X;
                userWindowState.Top = (int)userWindow.RestoreBounds.Y;
                userWindowState.Width = (int)userWindow.RestoreBounds.Width;
                userWindowState.Height = (int)userWindow.RestoreBounds.Height;
            }
            else
            {
                userWindowState.Left = (int)userWindow.CurrentBounds.X;
                userWindowState.Top = (int)userWindow.CurrentBounds.Y;
                userWindowState.Width = (int)userWindow.CurrentBounds.Width;
                userWindowState.Height = (int)userWindow.CurrentBounds.Height;
            }

            // Stored as a position in the tab strip, which matches the order in which the tabs are
            // added below.
            userWindowState.SelectedTabIndex = userWindow.TabHost.TabStrip
                .Tabs
                .IndexOf(userWindow.TabHost.SelectedTab);
            // Only the window equal to MainWindow.ActiveWindow is flagged; RestoreWindows relies
            // on this flag to order window creation.
            if (userWindow == MainWindow.ActiveWindow)
                userWindowState.IsActive = true;
            for (var j = 0;
                 j < userWindow.TabHost.TabStrip.Tabs.Count;
                 j++)
            {
                var id = CreateTabState(userWindow.TabHost.TabStrip
                    .Tabs[j]);
                userWindowState.Tabs.Add(id);
            }

            windowsTracker.Windows.Add(userWindowState);
        }

        // Only the hand-off to UserState is guarded; an exception there is logged and swallowed,
        // so the caller never sees a save failure.
        try
        {
            UserState.Default.SavedWindows =
                windowsTracker.Windows;
        }
        catch (Exception ex)
        {
            Log.Error(
                LogMessage.Format(
                    Decode("ªÔüéĞ×ü\u00ADáÏŞÏÞœü²\u0089º¨\u00AD¼¢Š¢¦óôê©věiknme.mppmjNOK))}", "ðK1Óï") +
                    $"{ex}"), 90);
        }
    }

    /// <summary>
    /// Builds one tab record. Every tab gets its UserId, but brain-related fields are filled only
    /// when the tab hosts a brain, so an inbox or empty tab yields a record without a BrainId.
    /// </summary>
    public static UserWindowState CreateTabState(WindowTab tab)
    {
        var UserWindowState = new UserWindowState();
        // Assumes every tab's content is a RoomTab; any other content type makes this cast throw.
        var RoomWindowState = (RoomTab)tab.Content;
        UserWindowState.UserId = RoomWindowState.UserId;
        if (RoomWindowState.Inbox != null)
            UserWindowState.IsInboxTab = true;
        if (RoomWindowState.BrainTab != null)
        {
            var BrainTabState = RoomWindowState.BrainTab;
            var Brain = BrainTabState.Brain;
            UserWindowState.BrainId = Brain.Id;
            UserWindowState.Title =
                tab.Title;
            // Saved as false so that, on restore, the tab counts as unresolved until ResolveBrains
            // finds its brain or explicitly sets SelectBrain.
            UserWindowState.SelectBrain = false;
            UserWindowState.MainSplitterState = BrainTabState.MainSplitter.State;
            UserWindowState.MainSplitterIsHorizontal =
                BrainTabState.MainSplitter.Orientation == Splitter.SplitterOrientation.Horizontal;
            UserWindowState.MainSplitterPosition = BrainTabState.MainSplitter.Position;
            UserWindowState.MainSplitterSwapped = BrainTabState.MainSplitter.IsSwapped;
            UserWindowState.RightPanelIsOpen = BrainTabState.RightPanelIsOpen;
            UserWindowState.RightPanelSpitterPosition =
                BrainTabState.RightSplitter.Position;
            UserWindowState.TimelinePanelIsOpen = BrainTabState.TimelinePanelIsOpen;
            UserWindowState.RightPanelSelectedTab = BrainTabState.RightPanelSelectedTab;
            UserWindowState.ShowForgottenThoughts = Brain.ShowForgottenThoughts;
            UserWindowState.ShouldHidePrivateThoughts = Brain.HidePrivateThoughts;
            UserWindowState.PlexPersistentUserState = Brain.Plex.PersistentUserState;
            // The focus, active thought and history ids are written onto the brain's persistent
            // Plex state object before it is stored with the tab.
            UserWindowState.PlexPersistentUserState.FocusedItemId =
                Brain.Plex.FocusedItem.Id;
            UserWindowState.PlexPersistentUserState.FocusedItemType =
                Brain.Plex.FocusedItem.ItemType;
            UserWindowState.PlexPersistentUserState.ActiveThoughtId =
                Brain.Plex.ActiveThoughtId;
            UserWindowState.PlexPersistentUserState.PastThoughtIds =
                Brain.History.GetPastThoughtIds();
            UserWindowState.SelectedThoughtIds = Brain.Plex.SelectedThoughtIds.ToList();
            UserWindowState.NotesEditorTextZoomRatio = Brain.NotesZoomRatio;
        }

        return UserWindowState;
    }

    /// <summary>
    /// Reverses the encoding of the embedded strings with a per-position XOR. Because XOR undoes
    /// itself, encoding and decoding use the same routine and the same key.
    /// </summary>
    private static string Decode(string text,
        string key)
    {
        // Only the first four characters of the key count, so any key shorter than four characters
        // throws here.
        var num =
            (char)(key[0] + key[1] +
                   key[2] + key[3]);
        var array = text.ToCharArray();
        for (var i = 0; i < array.Length; i++)
            array[i] = (char)(array[i] ^ ((num + (i * 7)) % 255));
        return new string(array);
    }

    private static void ShowStartWindowIfNeeded()
    {
        // Respects the user's start-window preference.
        if (!UserState.Default.ShowStartWindow)
            return;

        // Skips when the active window already has its start panel open, so the start window is
        // not shown twice.
        if (MainWindow.ActiveWindow != null &&
            MainWindow.ActiveWindow.StartPanel != null &&
            MainWindow.ActiveWindow.StartPanel.IsOpen)
            return;

        // Deferred by 200 ms, letting the windows just opened by the callers appear first.
        UiTimer.RunLater(200, delegate
        {
            ComponentFactory.Get<StartWindowManager>()
                .OpenWindow(
                    new WindowCreationParameters(
                        WindowKind.Main));
            return false;
        });
    }

    /// <summary>
    /// Rebuilds the saved windows. promptToRestore allows a restore-or-reset question unless
    /// StartupOptions.SkipRestorePrompt is set, and noDefaultWindow suppresses the blank window
    /// only when nothing was saved.
    /// </summary>
    public static void RestoreWindows(bool promptToRestore,
        bool noDefaultWindow)
    {
        var windowCreationParameters = new WindowCreationParameters(WindowKind.Main);
        Log.Info(
            LogMessage.Format(
                Decode("£\\mjMHÕåÜ«õƒÈ¸TFFS!){gqrs1:pâä÷÷øèÐÚÜ¢¬¤¾ifbz{", "£\u000CjMH ñ\u0004ÃZÒ") +
                $"{promptToRestore}" +
                Decode("~\u0016\u0004\u001C\rèæè×èÐÃ××´®\u00AD´¨\u008A\u0085\u009F¼ifbz{\u0019", "\u009C8ì\u009CPfi") +
                $"{noDefaultWindow}"), 167);
        if (UserState.Default.SavedWindows == null ||
            UserState.Default.SavedWindows.Count == 0)
        {
            Log.Debug(LogMessage.Format(Decode(
                "ª\u0084Ò\u0089dz|\u007FnPN\\M`&>%0\n\t\u0010\u000C\u0016éã´èÖÈÄÒ\u009E££¦´\u0085",
                "ô¸Ôb8\u00954e0ÉÎ")), 171);
            // noDefaultWindow matters only here; the later reset paths always open a default
            // window.
            if (!noDefaultWindow)
            {
                ComponentFactory.Get<WindowManager>()
                    .OpenWindow(windowCreationParameters);
                ShowStartWindowIfNeeded();
            }

            return;
        }

        if (promptToRestore && !StartupOptions.SkipRestorePrompt)
        {
            var text = StringUtil.Localize(Decode("²+â\u0006\u001Cûù±", "²+â\u0006\u001C±Þ§"), 0, false);
            var text2 = StringUtil.Localize(Decode("ßÑßÆÖ®é\u0080º", "y\u001B\u0012ö¿<h|'"), 0, false);
            // Any answer other than the first choice, text, discards the saved layout.
            if (UserState.Dialogs.AskChoice(
                    StringUtil.Localize(Decode("÷Ó\u00A0¤\u00A0±ó§\u0099\u0093\u008Ai&[\u007FiHN", "3im©ñ\u0019B^püï"), 0, false),
                    StringUtil.Localize(Decode("'%jdSSYOR^UWXz|z", "|\u0084\u009ADâo\u000B"), 0, false),
                    new[] { text, text2 })
                != text)
            {
                ResetToDefaultWindow();
                return;
            }
        }

        // A single tab without a user id invalidates the whole saved layout, not just that tab.
        if (UserState.Default.SavedWindows
            .SelectMany(delegate(UserWindowsState window) { return window.Tabs; })
            .Count(delegate(UserWindowState tab) { return tab.UserId == Guid.Empty; }) >
            0)
        {
            Log.Warn(LogMessage.Format(Decode(
                "÷Ô°³·õ©\u0090\u008F\u0083ØIC.qyWORLZ\"m=5B\u0008\0\u0007\u0012ìïòîÈÇÁ\u0096Î°ª¦¼ÎÇ\u00AD\u0099\u0099ey{wG\u0007]A]7/\u007F",
                "\u0098,\u001AÓ¹ÝÂH?Dd¶")), 198);
            ResetToDefaultWindow();
            return;
        }

        // list collects the distinct user ids across all tabs; the Contains check keeps it free of
        // duplicates, so the dictionary Add calls below cannot meet a repeated key.
        var list = new List<Guid>();
        var list2 = new List<RestoredWindowState>();
        foreach (var item in UserState.Default.SavedWindows)
        {
            list2.Add(new RestoredWindowState(item));
            foreach (var tabState in item.Tabs)
                if (!list.Contains(tabState.UserId))
                    list.Add(tabState.UserId);
        }

        // Keeps the local user and any user with a signed-in known account; tabs of removed users
        // find no entry in the dictionary and stay unresolved.
        list.RemoveAll(delegate(Guid userId)
        {
            return userId != UserAccounts.Account.LocalUserId &&
                   UserState.Accounts.KnownAccounts
                       .Count(delegate(UserAccounts.Account account)
                       {
                           return account.UserId ==
                                  userId &&
                                  account.IsSignedIn;
                       }) == 0;
        });
        var dictionary = new Dictionary<Guid, List<BrainState>>();
        foreach (var item2 in list)
            dictionary.Add(item2,
                UserState.Accounts.GetBrainStates(item2, true, true, false));

        // First pass, using brain states fetched with the last argument false.
        ResolveBrains(list2, dictionary);
        // Only when some tab is still unresolved are the brain states fetched again with the last
        // argument true and matching repeated.
        if (HasUnresolvedTabs(list2))
        {
            var dictionary2 = new Dictionary<Guid, List<BrainState>>();
            foreach (var item3 in list)
                dictionary2.Add(item3,
                    UserState.Accounts.GetBrainStates(item3, true, true, true));

            ResolveBrains(list2, dictionary2);
            if (HasUnresolvedTabs(list2))
            {
                foreach (var userWindowState in list2)
                {
                    // The bound is re-read on every pass, so it follows Tabs as entries are
                    // removed.
                    for (var j = 0;
                         j < new List<RoomTabState>(userWindowState.Tabs)
                             .Count;
                         j++)
                    {
                        var roomTabState = userWindowState.Tabs[j];
                        if (!(roomTabState.Brain != null) &&
                            !roomTabState.SelectBrain)
                        {
                            // Keeps the selection on the same tab: with tabs A, B, C and C
                            // selected at 2, removing A makes the index 1, which still points at
                            // C. Removing the selected tab itself falls back to 0.
                            if (j < userWindowState.SelectedTabIndex)
                                userWindowState.SelectedTabIndex--;
                            else if (j == userWindowState.SelectedTabIndex)
                                userWindowState.SelectedTabIndex = 0;

                            userWindowState.Tabs.Remove(roomTabState);
                            // Removal shifts later tabs down one slot, so the index steps back to
                            // visit the tab that moved into position j.
                            j--;
                        }
                    }
                }

                // Iterates over a copy because windows left with no tabs are removed from list2
                // during the loop.
                foreach (var item4 in new List<RestoredWindowState>(list2))
                    if (item4.Tabs.Count == 0)
                        list2.Remove(item4);
            }
        }

        // Every window was dropped, so the saved layout is discarded and a default window opened.
        if (list2.Count == 0)
        {
            Log.Warn(LogMessage.Format(Decode(
                "¯\u0087Ï\u0080\u009Ciew:vAARR38r?\u000F\u0012\0\u0011R£ÉýýþÔÄÚÜâº¤¶ª\u0080Â",
                "\\8\u0096¶#²ãa\ró¹¢¬")), 267);
            ResetToDefaultWindow();
            return;
        }

        // OrderBy is stable and sorts false before true, so the active window is created and shown
        // last while the others keep their saved order.
        var list3 = list2.OrderBy(delegate(RestoredWindowState window)
            {
                return window.IsActive;
            })
            .ToList();
        foreach (var value in list3)
        {
            var mainWindow = MainWindow.CreateFromState(value);
            mainWindow.Show();
            // On platforms that need it, normal-state bounds are applied again 10 ms after Show,
            // clamped first by NormalizeRectangle; maximized and minimized windows are left alone.
            if (Platform.ReapplyBoundsAfterShow)
                UiTimer.RunLater(10,
                    delegate
                    {
                        if (value.WindowState != WindowState.Maximized &&
                            value.WindowState != WindowState.Minimized)
                        {
                            var rect = new Rectangle(value.Left, value.Top, value.Width,
                                value.Height);
                            rect = mainWindow.NormalizeRectangle(rect, true);
                            UserState.WindowPlacement.Apply(mainWindow,
                                rect);
                        }

                        return false;
                    });
        }

        ShowStartWindowIfNeeded();
        // Focus is set 50 ms later on the active tab of whichever window ended up active, skipping
        // quietly when there is no window or tab.
        UiTimer.RunLater(50, delegate
        {
            MainWindow
                .ActiveWindow?.ActiveTab?.
                FocusTarget.SetFocus();
            return false;
        });
    }

    /// <summary>
    /// Marks each tab as resolved by assigning its brain when the matching brain is available, or
    /// by setting SelectBrain when the brain exists but is unavailable. Tabs whose user is missing
    /// from brainsByUser, or whose BrainId is not found, are left untouched.
    /// </summary>
    private static List<RestoredWindowState> ResolveBrains
    (List<RestoredWindowState> windows,
        Dictionary<Guid, List<BrainState>> brainsByUser)
    {
        foreach (var userWindowsState in windows)
        using (var enumerator2 = userWindowsState.Tabs.GetEnumerator())
        {
            while (enumerator2.MoveNext())
            {
                var tabState = enumerator2.Current;
                if (brainsByUser.ContainsKey(tabState.UserId))
                {
                    var brainState =
                        brainsByUser[tabState.UserId].FirstOrDefault(
                            delegate(BrainState candidate)
                            {
                                return candidate.BrainId ==
                                       tabState.BrainId;
                            });
                    // When several states share a BrainId, FirstOrDefault takes the first one.
                    if (brainState != null)
                    {
                        if (brainState.IsAvailable)
                            tabState.Brain = brainState;
                        else
                            tabState.SelectBrain = true;
                    }
                }
            }
        }

        // Returns the same list it changed in place; RestoreWindows ignores the result.
        return windows;
    }

    /// <summary>
    /// A tab is unresolved when it has neither a brain nor the SelectBrain flag; the scan stops at
    /// the first such tab.
    /// </summary>
    private static bool HasUnresolvedTabs(List<RestoredWindowState> windows)
    {
        foreach (var userWindowsState in windows)
        foreach (var tabState in userWindowsState.Tabs)
            if (tabState.Brain == null && !tabState.SelectBrain)
                return true;

        return false;
    }

    /// <summary>
    /// Clears both the saved bounds and the saved window list so the discarded layout is not
    /// offered again, then opens one main window and, if enabled, the start window.
    /// </summary>
    private static void ResetToDefaultWindow()
    {
        UserState.Default.MainWindowBounds = CoreFx.System.Drawing.RectangleF.Empty;
        UserState.Default.SavedWindows = null;
        ComponentFactory.Get<WindowManager>()
            .OpenWindow(
                new WindowCreationParameters(WindowKind.Main));
        ShowStartWindowIfNeeded();
    }
}
