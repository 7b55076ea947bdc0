/*
 * Hosts one map tab's content and switches it between three views: a brain picker (EmptyBrain), a
 * progress bar while a brain is loaded by id, and a full Map view. Reopen shows the picker and
 * tears down any Map or progress bar through Close. The LoadBrain overloads build the Map or
 * progress bar and pass the brain to StartLoading, which drives BrainLoader and registers the
 * brain with OpenBrains; Close unregisters it. Several methods cast Parent to MapTabPage to update
 * the tab header, so the container must sit inside one before they run.
 */
using System;

namespace WelreLio.Desktop;

public class MapContainer : Xwt.Widget
{
    public Map Map { get; private set; }
    public EmptyBrain EmptyBrain { get; private set; }
    public MenuProgressBar MenuProgressBar { get; private set; }

    public bool HasContent { get; private set; }
    public Guid BrainId { get; private set; }

    /// <summary>
    /// Starts true, is set true by Reopen and false by both LoadBrain overloads, and backs
    /// IsShowingBrain.
    /// </summary>
    private bool _emptyBrain = true;

    /// <summary>
    /// With restoreBrain false nothing is shown until Reopen or a LoadBrain overload is called.
    /// </summary>
    public MapContainer(Guid brainId, bool restoreBrain, bool switchInstantly = false)
    {
        this.BrainId = brainId;
        this.BackgroundColor = Colors.GeneralBackground;

        if (restoreBrain)
            Reopen(brainId, switchInstantly);
    }

    /// <summary>
    /// Content is cleared before the old child is disposed, so the widget never holds a disposed
    /// child; the Map, EmptyBrain and MenuProgressBar properties are left untouched here.
    /// </summary>
    private void Content_Destroying()
    {
        if (Content != null)
        {
            var temp = Content;
            Content = null;
            temp.Dispose();
        }
    }

    /// <summary>
    /// Sums the first four characters of key into a 16-bit seed, then XORs each character with
    /// (seed + i * 7) % 255; % binds tighter than ^, so with seed 100 the character at i = 2 is
    /// XORed with 114. Because XOR undoes itself, applying the same key twice returns the input.
    /// </summary>
    private static string SimpleString(string s, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var array = s.ToCharArray();

        for (var i = 0; i < array.Length; i++)
            array[i] = (char)(array[i] ^ (seed + i * 7) % 255);

        return new string(array);
    }

    /// <summary>
    /// Drops the EmptyBrain reference after disposing the current content, so the next Reopen
    /// builds a fresh picker, then refreshes command states for the parent MainWindow.
    /// </summary>
    public void OpenBrain(Models.BrainInfo brain, bool newMap)
    {
        Content_Destroying();
        EmptyBrain = null;

        LoadBrain(brain, null, newMap);
        UpdateTabTitle();
        UpdateTabBrainStatus(brain);

        Commands.UpdateEnabledState(ParentWindow as MainWindow);
    }

    /// <summary>
    /// Ignored while a Map is showing; otherwise it relies on EmptyBrain being set and asks it to
    /// reassess at once.
    /// </summary>
    public void BrainIdChanged(Guid brainId)
    {
        if (Map != null)
            return;

        BrainId = brainId;
        MainWindow.SetActiveBrain(BrainId);
        EmptyBrain.AssessState(true);
    }

    /// <summary>
    /// Order matters: the state and active brain are set first, the old content is disposed, the
    /// picker is built once and shown, and only then does Close unregister and close any Map or
    /// progress bar.
    /// </summary>
    public void Reopen(Guid brainId, bool switchInstantly = false)
    {
        _emptyBrain = true;
        BrainId = brainId;

        MainWindow.SetActiveBrain(BrainId);

        Content_Destroying();

        if (EmptyBrain == null)
        {
            EmptyBrain = new EmptyBrain(this);
            // Cloud brains that have reached the sync limit get a message and are not opened.
            // Otherwise BrainSelection.Current is set only while the open command runs, so the
            // command can read the selected brain. Command on Mac or Control elsewhere opens it in
            // a new tab.
            EmptyBrain.BrainSelected = (brain) =>
            {
                if (brain.Kind == Models.BrainKind.Cloud && MainClass.SyncManager.IsLimitReached(brain))
                {
                    MainClass.NotificationCenter.ShowMessage(Sys.Localizer.Localize(SimpleString("", "ò?Àé¼"), 0, false), Sys.Localizer.Localize(SimpleString("cPO0+6=q$\u001F\u0015\u0012ìÀãÕûÌÂÔè¤¼½¿¸\u0092\u008E\u0096", "\u000Fª~õ;PÊ\u0086Ñ\r\u0087 \t4"), 1, false));
                    return;
                }

                BrainSelection.Current = brain;

                if (Xwt.Keyboard.CurrentModifiers.HasFlag(Sys.Platform.IsMac ? Xwt.ModifierKeys.Command : Xwt.ModifierKeys.Control))
                    Commands.Get<BrainCommands.OpenInNewTab>().Run(new CommandContext(CommandSource.EmptyBrain));
                else
                    Commands.Get<BrainCommands.Open>().Run(new CommandContext(CommandSource.EmptyBrain));

                BrainSelection.Current = null;
            };
        }

        EmptyBrain.AssessState(switchInstantly);
        Content = EmptyBrain;
        HasContent = true;

        Close();

        Xwt.Application.Invoke(() =>
        {
            ((MapTabPage)Parent).Header.Title = Sys.Localizer.Localize(SimpleString("", "¢^6G\u0014Z8òM"), 0, false);
        }, true);

        UpdateTabBrainStatus(null);
    }

    /// <summary>
    /// A showing Map takes precedence over the picker's search field.
    /// </summary>
    public void FocusSearch()
    {
        if (Map != null)
        {
            Map.SearchField.SetFocus();
            return;
        }

        if (EmptyBrain != null)
            EmptyBrain.SearchField.SetFocus();
    }

    /// <summary>
    /// The id-only path shows a progress bar and loads the brain held by its request, without
    /// progress notifications.
    /// </summary>
    public void LoadBrain(Guid brainId)
    {
        _emptyBrain = false;
        BrainId = brainId;

        MenuProgressBar = new MenuProgressBar(brainId);
        Content = MenuProgressBar;
        HasContent = true;

        StartLoading(MenuProgressBar.BrainHelpers.Request.Brain, false);
    }

    /// <summary>
    /// Uses the brain passed in for loading and the window lookup, but builds the Map with the
    /// container's own BrainId.
    /// </summary>
    public void LoadBrain(Models.BrainInfo brain, Models.MapSettings.InitialView initialView = null, bool newMap = false)
    {
        _emptyBrain = false;

        MapView.Orientation orientation;

        // A zero size, before layout, gives Automatic. For 1000x700, 800 > 700 gives Horizontal;
        // for 800x700, 640 < 700 gives Vertical.
        if (Size.Width == 0 || Size.Height == 0)
            orientation = MapView.Orientation.Automatic;
        else
            orientation = Size.Width * 0.8 > Size.Height ? MapView.Orientation.Horizontal : MapView.Orientation.Vertical;

        _ = MainWindow.GetWindowsForBrain(brain.BrainId).Count;

        Map = new Map(brain, BrainId, initialView, orientation);
        Map.Model.OnUpdateTabName = UpdateTabName;
        Map.Model.OnUpdateTabBrainStatus = UpdateTabBrainStatus;
        Content = Map;
        Map.Initialize(newMap);

        // Checked after Initialize, so IsNewBrain is only set once the map is set up.
        if (MainClass.Services.Get<Models.RecentlyCreatedBrains>().Contains(BrainId))
            Map.IsNewBrain = true;

        HasContent = true;
        StartLoading(brain, true);
    }

    private void StartLoading(Models.BrainInfo brain, bool showProgress)
    {
        var ownerId = brain.OwnerId;
        var brainId = brain.BrainId;

        // Without progress, no callbacks are passed to the loader; the brain is still registered
        // below.
        if (!showProgress)
        {
            MainClass.BrainLoader.Load(ownerId, brainId, null, null, null, null);
        }
        else
        {
            var total = Core.BrainStatistics.CountItems(brain);
            var name = brain.Name;
            var notifications = MainClass.NotificationCenter;
            // A single sticky notification is reused and reposted at start, on each progress step,
            // and as Done on completion or error, each followed by a separate toast.
            var notification = Sys.Notification.Create(string.Format(Sys.Localizer.Localize(SimpleString("d_UR,\u001A56,\u0006\u0004\u0016\u0008¯Êý÷ôÊâÜÝ¥¿§»»", "ý³2B<%Ô\u0088z"), 0, false), name), brainId, ownerId, Sys.Notification.NotificationType.Progress, Sys.NotificationDisplay.Sticky);

            MainClass.BrainLoader.Load(ownerId, brainId,
                (id) =>
                {
                    notifications.PostNotification(notification);
                },
                (id, thoughts, links, attachments) =>
                {
                    notification.Type = Sys.Notification.NotificationType.Done;
                    notifications.PostNotification(notification);

                    var message = string.Format(Sys.Localizer.Localize(SimpleString("", "ø!ÏB\u008C²\u009Få"), 0, false), thoughts, links, attachments);
                    MainClass.NotificationCenter.PostNotification(Sys.Notification.Create(message, brainId, ownerId, Sys.Notification.NotificationType.Info, Sys.NotificationDisplay.Toast));
                },
                (id, thoughts, links, attachments) =>
                {
                    // Loaded item counts are taken against the total from CountItems, so 150 of
                    // 200 gives 75. Progress is capped at 99, so only the completion callback
                    // shows the notification as finished.
                    var percent = (thoughts + links + attachments) * 100d / total;
                    Logger.Info(Diagnostics.Logging.LogMessage.Format(string.Concat(new[] { SimpleString("", ""), $"{brainId}", SimpleString("in", "\u008Eð\u00934uØ"), $"{thoughts}", SimpleString("", "F8\u008F¤\r\t¾"), $"{links}", SimpleString("", ""), $"{attachments}", SimpleString("", ""), $"{percent:N2}", SimpleString("ûÌ", "Ec´\u0081ÒW\u000FH") }), Array.Empty<object>()), 195);
                    notification.Progress = (int)Math.Min(percent, 99d);
                    MainClass.NotificationCenter.PostNotification(notification);
                },
                (id, error) =>
                {
                    notification.Type = Sys.Notification.NotificationType.Done;
                    notifications.PostNotification(notification);
                    Logger.Error(Diagnostics.Logging.LogMessage.Format(SimpleString("Î¶íÖÄÐÕ¥ªîº¿\u0080\u009F\u0083\u008Aec.trG\nEPZf$:?\u0007\u0011P\u001A\u001Fü¬ýõÕ\u0088Ç×Ë¡ë±¶\u008D\u0097\u0082\u0090\u0088ao<9e_MPL7#>6eF", "\u0088\u001DòöõÄ") + error + SimpleString("\u0003", ""), Array.Empty<object>()), 201);

                    var message = string.Format(Sys.Localizer.Localize(SimpleString("", "Ú.ð-FÇðz\u007F"), 0, false), name);
                    MainClass.NotificationCenter.PostNotification(Sys.Notification.Create(message, brainId, ownerId, Sys.Notification.NotificationType.Info, Sys.NotificationDisplay.Toast));
                });
        }

        // Runs for both loading modes; Close undoes it for the Map or the progress bar.
        MainClass.OpenBrains?.Register(brain);
    }

    public void UpdateTabTitle()
    {
        if (Map == null)
            return;

        var model = Map.Model;
        var header = ((MapTabPage)Parent).Header;

        var title = model.Brain.Name;
        var status = model.StatusSummary;
        // With the preference set, the tab shows only the status description and moves the brain
        // name into the tooltip; otherwise the name and the description are joined into one title.
        if (MainClass.Preferences.ShowStatusInTabTitle)
        {
            title = status.Description;
            header.TooltipText = model.Brain.Name;
        }
        else
        {
            title = title + SimpleString("\u0002", "')Áõñ\u0015vCà1j") + status.Description;
        }
        header.Title = title;
    }

    /// <summary>
    /// The rename and the title refresh run through Xwt.Application.Invoke; the brain list menu
    /// refresh is called directly after it.
    /// </summary>
    private void UpdateTabName(string s)
    {
        Xwt.Application.Invoke(() =>
        {
            Map.Model.Brain.Name = s;
            UpdateTabTitle();
        }, true);

        BrainListMenu.Refresh();
    }

    private void UpdateTabBrainStatus(Models.BrainInfo brain)
    {
        Xwt.Application.Invoke(() =>
        {
            ((MapTabPage)Parent).Header.Brain = brain;
        }, true);
    }

    /// <summary>
    /// Leaves Content and EmptyBrain alone; both fields are nulled, so a second call does nothing.
    /// </summary>
    public void Close()
    {
        if (Map != null)
        {
            MainClass.OpenBrains?.Unregister(Map.Model.Brain);
            Map.Close();
            Map = null;
        }

        if (MenuProgressBar != null)
        {
            MainClass.OpenBrains?.Unregister(MenuProgressBar.BrainHelpers.Request.Brain);
            MenuProgressBar.Close();
            MenuProgressBar = null;
        }
    }

    /// <summary>
    /// True after either LoadBrain overload until the next Reopen, and false before any brain is
    /// loaded.
    /// </summary>
    public bool IsShowingBrain
    {
        get { return !_emptyBrain; }
    }

    private static readonly Diagnostics.Logging.ILogger Logger = Diagnostics.Logging.LogManager.GetLogger(SimpleString("\u0083¶\u0080®\u0081\u009Bkg>S{VGGU1f\r$<\r\u0005&\u0018âÄáûèÆÄÅ", "E´P\u008D!ôWµR@Z"));
}
