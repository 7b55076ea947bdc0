/*
 * Hosts one tab's content by switching the widget's Content between a home list of brains, a
 * loading view and an open brain view. ShowHome builds or reuses the home view, then closes any
 * brain or loading view. ShowLoading and OpenBrain set the other two views and register sync
 * callbacks that post progress notifications, and CloseContent stops those views and unregisters
 * their brains. Title and brain-label changes on the parent tab page go through
 * Application.Invoke, and the code expects Parent to be a BrainTabPage because several methods
 * cast it to that type.
 */
using System;
using Xwt;
using WelreLio.Common;
using WelreLio.Diagnostics.Logging;
using WelreLio.Model;
using WelreLio.Sync;

namespace WelreLio.Views;

/// <summary>
/// Represents the content of a tab that shows either the home view or a brain.
/// </summary>
public class BrainTabContent:Widget
{
    public BrainView?    BrainView
    {
        get;
        private set;
    }

    public HomeView? HomeView
    {
        get;
        private set;
    }
    
    public BrainLoadingView? LoadingView
    {
        get;
        private set;
    }

    public bool HasContent
    {
        get;
        private set;
    }

    public Guid TabId
    {
        get;
        private set;
    }

    /// <summary>
    /// Starts as true so a tab counts as home until ShowLoading or OpenBrain clears it. IsBrainTab
    /// reads the inverse of this flag.
    /// </summary>
    private bool isHome = true;

    public BrainTabContent(
        Guid tabId,
        bool showHome,
        bool reload = false)
    {
        TabId =
            tabId;
        BackgroundColor =
            TabColors.Background;

        // When showHome is false the tab starts empty, and HasContent stays false until a later
        // ShowHome, ShowLoading or OpenBrain call.
        if (showHome)
        {
            ShowHome(
                tabId,
                reload);
        }
    }

    /// <summary>
    /// Clears Content before disposing the old widget, so the widget is detached from this tab when
    /// it is disposed. The view properties keep their references, which lets ShowHome reuse the
    /// same HomeView.
    /// </summary>
    private void DisposeContent()
    {
        if (Content is not null)
        {
            var content =
                Content;
            Content = null;
            content.Dispose();
        }
    }

    public void ShowBrain(
        Brain brain,
        bool restoreState)
    {
        DisposeContent();
        // Dropping HomeView makes the next ShowHome build a new home view with a fresh
        // BrainActivated handler.
        HomeView = null;
        OpenBrain(
            brain,
            null,
            restoreState);
        UpdateTabTitle();
        SetTabBrain(
            brain);
        CommandManager.UpdateCommands(
            ParentWindow as MainWindow);
    }

    public void UpdateHomeTab(Guid tabId)
    {
        // Once a brain is open, this tab no longer acts as the home tab, so it keeps its current
        // id.
        if (BrainView is not null)
        {
            return;
        }

        TabId = tabId;
        MainWindow.SelectTab(
            TabId);
        HomeView.Reload(true);
    }

    public void ShowHome(
        Guid tabId,
        bool reload = false)
    {
        isHome = true;
        TabId = tabId;
        MainWindow.SelectTab(
            TabId);
        DisposeContent();

        // The home view and its activation handler are created only once per home view, and later
        // calls just reload it.
        if (HomeView is null)
        {
            HomeView =
                new HomeView(this);
            HomeView.BrainActivated =
                (selectedBrain) =>
                {
                    // A brain that is open in another session is not opened here. A message is
                    // shown instead.
                    if (selectedBrain.State == BrainState.Open &&
                        App.BrainSessions.IsOpenElsewhere(selectedBrain))
                    {
                        App.Notifications.ShowMessage(
                            Localizer.GetText(Decode("", ""), 0, false),
                            Localizer.GetText(Decode("XyPYP_Zh\u000F&:\u000B\u00079\u0004<àåýýóÍÛÄÔ¡½·½", ""), 1, false));
                    }
                    else
                    {
                        // HomeSelection.Brain carries the chosen brain to the open command for the
                        // length of Execute only, and is cleared right after.
                        HomeSelection.Brain = selectedBrain;

                        // Holding Command on Mac, or Control elsewhere, opens the brain in a new
                        // tab instead of this one.
                        if (Keyboard.CurrentModifiers.HasFlag(Platform.IsMac
                            ? ModifierKeys.Command
                            : ModifierKeys.Control))
                        {
                            CommandManager.GetCommand<Commands.OpenBrainInNewTabCommand>().Execute(
                                new CommandArgs(CommandSource.Home));
                        }
                        else
                        {
                            CommandManager.GetCommand<Commands.OpenBrainCommand>().Execute(
                                new CommandArgs(CommandSource.Home));
                        }

                        HomeSelection.Brain = null;
                    }
                };
        }

        HomeView.Reload(reload);
        Content = HomeView;
        HasContent = true;
        // Runs after Content already shows the home view, so it only stops and releases any brain
        // or loading view left from before.
        CloseContent();

        Application.Invoke(() => {
            ((BrainTabPage)Parent).Label.Title =
                Localizer.GetText(Decode(":\rçäú×ËÚÄ\u0099ü·\u00ADº´\u0092", "\u0090ä8Ê&³'\u008Dª"), 0, false);
        }, true);
        SetTabBrain(null);
    }

    public void FocusContent()
    {
        if (BrainView is not null)
        {
            BrainView.Plex.SetFocus();
            return;
        }

        if (HomeView is not null)
        {
            HomeView.BrainList.SetFocus();
        }
    }

    public void ShowLoading(
        Guid tabId)
    {
        isHome = false;
        TabId = tabId;
        // The loading view replaces Content without disposing the previous widget first, unlike
        // ShowBrain and ShowHome.
        LoadingView =
            new BrainLoadingView(tabId);
        Content = LoadingView;
        HasContent = true;
        // Passing false clears the sync callbacks for this brain, while UpdateSyncHandlers still
        // registers the brain as active.
        UpdateSyncHandlers(
            LoadingView.Loader.Request.Brain,
            false);
    }

    public void OpenBrain(
        Brain brain,
        BrainOpenOptions.StartLocation? startLocation = null,
        bool restoreState = false)
    {
        isHome = false;

        var orientation =
            ViewLayout.Orientation.Landscape;
        // A zero size means the widget has not been laid out yet, so the view picks its own
        // orientation.
        if (Size.Width == 0 ||
            Size.Height == 0)
        {
            orientation =
                ViewLayout.Orientation.Auto;
        }
        else
        {
            // The width is scaled by 0.8 before the comparison. For example, 1000x700 gives 800 >
            // 700, which is landscape, and 800x700 gives 640 < 700, which is portrait.
            orientation =
                Size.Width * 0.8 > Size.Height
                ? ViewLayout.Orientation.Landscape
                : ViewLayout.Orientation.Portrait;
        }

        _ = MainWindow.GetTabsForBrain(
                brain.Id).Count;
        BrainView = new BrainView(
            brain,
            TabId,
            startLocation,
            orientation);
        // The brain view reports name and status changes back through these delegates, which
        // update the parent tab's label.
        BrainView.BrainInfo.UpdateTabName =
            OnTabNameChanged;
        BrainView.BrainInfo.UpdateTabBrainStatus =
            SetTabBrain;
        Content = BrainView;
        BrainView.Load(restoreState);
        // Saved per-tab settings are switched on only when the settings hold an entry for this tab
        // id.
        if (App.Settings.Get<TabSettings>().Contains(TabId))
        {
            BrainView.UseTabSettings = true;
        }
        HasContent = true;
        UpdateSyncHandlers(brain, true);
    }

    /// <summary>
    /// Subscribes to or unsubscribes from the sync events of welrelio.
    /// </summary>
    private void UpdateSyncHandlers(
        Brain brain,
        bool subscribe)
    {
        var accountId =
            brain.AccountId;
        var brainId =
            brain.Id;

        // Unsubscribing passes null for all four callbacks, which removes the handlers for this
        // account and brain pair.
        if (!subscribe)
        {
            App.Sync.SetHandlers(
                accountId,
                brainId,
                null,
                null,
                null,
                null);
        }
        else
        {
            // The item count is read once here, so progress is measured against the brain's size
            // at the moment of subscribing.
            var totalItems =
                SyncStatistics.CountItems(brain);
            var brainName =
                brain.Name;
            var notifications =
                App.Notifications;
            // A single progress notification object is captured by every callback below. Each
            // callback changes its state or progress and posts the same object again.
            var notification =
                Notification.Create(
                    string.Format(
                        Localizer.GetText(Decode("»sifxNAJ@Z(\"<{\u001E\u0011\u000B\u0018\u00166èéñãËÇ×", "_&ò\u0081O_/"), 0, false),
                        brainName),
                    brainId,
                    accountId,
                    Notification.States.Running,
                    NotificationKind.Progress);

            App.Sync.SetHandlers(
                accountId,
                brainId,
                (_) =>
                {
                    notifications.Post(
                        notification);
                },
                (_, first, second, third) =>
                {
                    notification.State = Notification.States.Finished;
                    notifications.Post(
                        notification);

                    var summary = string.Format(
                        Localizer.GetText(Decode("", ""), 0, false),
                        first,
                        second,
                        third);
                    App.Notifications.Post(
                        Notification.Create(
                            summary,
                            brainId,
                            accountId,
                            Notification.States.Summary,
                            NotificationKind.Plain));
                },
                (_, first, second, third) =>
                {
                    // Progress is the sum of the three counts as a share of totalItems. For
                    // example, counts of 30, 10 and 10 out of 200 items give 25 percent.
                    var percent =
                        (first + second + third) * 100d / totalItems;
                    Logger.Debug(
                        LogText.Format(
                            Decode("Ocp~Z\t@EQ\">6)\u0012RO4\u000Fåâü¹", "ÂûýI\u0088Þ!")
                            + brainId
                            + Decode("{|", "")
                            + first
                            + Decode("", "\u0003vº-*¹æ¨")
                            + second
                            + Decode("", "")
                            + third
                            + Decode("É\u0091\u0083\u008Agn|vLL^CMkl{", "çé¾YªI¤V²")
                            + $"{percent:N2}"
                            + Decode("\u0097\u0090", "ºh\r\u0082¢Ðµì\u0094"),
                            Array.Empty<object>()),
                        185);
                    // Capping at 99 keeps the bar short of 100 while syncing continues, and the
                    // completion callback marks the notification as finished.
                    notification.Progress = (int)Math.Min(percent, 99d);
                    App.Notifications.Post(
                        notification);
                },
                (_, error) =>
                {
                    // A failure also marks the progress notification as finished before the error
                    // is logged and a separate summary message is posted.
                    notification.State = Notification.States.Finished;
                    notifications.Post(
                        notification);
                    Logger.Error(
                        LogText.Format(
                            Decode("", "") + error + Decode("Î", ""),
                            Array.Empty<object>()),
                        191);

                    var message = string.Format(
                        Localizer.GetText(Decode("ÙÐÈÙÙí\u00A0\u00AD¡¹\u0089\u008D\u009DØ¿wmzthFKSE\r%16\r\u0017\u0002\u0010\u0008æ", "QÏ[\u001Fµ1Ü\u0092ã7Fí4KA"), 0, false),
                        brainName);
                    App.Notifications.Post(
                        Notification.Create(
                            message,
                            brainId,
                            accountId,
                            Notification.States.Summary,
                            NotificationKind.Plain));
                });
        }

        // The brain is registered as active on both paths, and CloseContent unregisters it again.
        App.ActiveBrains?.Register(brain);
    }

    public void UpdateTabTitle()
    {
        if (BrainView is null)
            return;

        var brainInfo =
            BrainView.BrainInfo;
        var tabLabel =
            ((BrainTabPage)Parent).Label;

        var title =
            brainInfo.Brain.Name;
        var location =
            brainInfo.Location;
        // Compact titles show only the location and move the brain name into the tooltip.
        // Otherwise the title is the brain name, a space and the location title.
        if (App.Preferences.CompactTabTitles)
        {
            title = location.Title;
            tabLabel.TooltipText = brainInfo.Brain.Name;
        }
        else
        {
            title = title + " " + location.Title;
        }

        tabLabel.Title =
            title;
    }

    private void OnTabNameChanged(string name)
    {
        // The new name is applied and the title is refreshed in the queued call, and the tab
        // session is saved after queuing.
        Application.Invoke(() => {
            BrainView.BrainInfo.Brain.Name = name;
            UpdateTabTitle();
        }, true);
        TabSession.Save();
    }

    private static string Decode(
        string text,
        string key)
    {
        // The seed is the sum of the key's first four characters, truncated to a char.
        char seed = (char)
            (key[0]
            + key[1]
            + key[2]
            + key[3]);

        var chars = text
            .ToCharArray();
        for (var index = 0;
             index < chars.Length;
             index++)
        {
            // Each character is XORed with (seed + index * 7) % 0xff, so the mask changes with
            // position and stays within 0 to 254.
            chars[index] = (char)
                (chars[index]
                 ^ ((seed + index * 7) % 0xff));
        }

        return new string(chars);
    }

    private void SetTabBrain(Brain? brain)
    {
        Application.Invoke(() =>
            {
                ((BrainTabPage)Parent).Label.Brain = brain;
            },
            true);
    }

    public void CloseContent()
    {
        if (BrainView is not null)
        {
            // Unregistering here matches the Register call in UpdateSyncHandlers for the brain
            // this view was showing.
            App.ActiveBrains?.Unregister(
                BrainView.BrainInfo.Brain);

            BrainView.Close();
            BrainView = null;
        }

        if (LoadingView is not null)
        {
            App.ActiveBrains?.Unregister(
                LoadingView.Loader.Request.Brain);
            // The loading view is stopped and dropped but not disposed here, because disposal
            // happens only through DisposeContent.
            LoadingView.Stop();
            LoadingView = null;
        }
    }

    public bool IsBrainTab =>
        !isHome;

    static readonly ILogger Logger =
        LogManager.GetLogger(
            Decode("/êìÒåÿÌÂ\u009Dþ¤»¤¢²\u0094Å°\u008B`aaB|Fh]W4\" !", "8H¨RP\u0013©N@Öà&"));
}
