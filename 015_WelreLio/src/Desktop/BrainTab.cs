/*
 * Builds one tab widget: a header row of buttons and a title label, an optional options bar, and a
 * content viewer picked by the tab kind. Both constructors store their inputs and then run
 * BuildInterface, which builds the header and options bar, works out the content location, and
 * calls ShowContent to create and pack the matching viewer. Close buttons store their callback in
 * a pending slot, and Dispose runs it before tearing down the tab and its viewers. Most literal
 * strings are stored transformed and restored at runtime by Unscramble.
 */
#pragma warning disable SA1512, SA1649, SA1201

namespace WelreLio.Desktop;
using System;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Documents;
using WelreLio.Diagnostics.Logging;
using WelreLio.Model;
using Xwt;

// Displays a tab: the name/title of welrelio and the tab content
public class BrainTab : VBox
{
    #region Private Static Vars

    /// <summary>
    /// The logger name is restored by Unscramble once, when the class is first used, and is shared
    /// by every tab.
    /// </summary>
    private static readonly ILogger Logger = LogFactory.CreateLogger(
        Unscramble(
            "ðÃ×û²¦§»ò§\u008F\u0082\u0093th~;]W^P[W+(:/2\u001B\u0015\u0001\u0017àûöè",
            "\u0001\u0005¥øT±<lô\u0008Zyd8"));

    #endregion

    #region Private Readonly Vars

    /// <summary>
    /// Zero-based position of this tab among tabs of the same target; set to -1 for a closed tab,
    /// which also suppresses the index text in the title.
    /// </summary>
    private readonly int _index;
    /// <summary>
    /// Number of tabs of the same target; the title shows an index only when this is greater than
    /// 1, so 0, 1 and the closed-tab value -1 all show none.
    /// </summary>
    private readonly int _count;
    private readonly string _titlePrefix;
    private readonly MainWindow _window;
    private readonly Action _onClose;
    private readonly Action _onCloseOthers;
    private readonly Action _onCloseToRight;
    private readonly Action _onNewTab;

    #endregion

    #region Public Readonly Vars

    /// <summary>
    /// Null for a closed tab (assigned with null! there), so members check it before use instead of
    /// relying on the non-nullable type.
    /// </summary>
    public readonly TabData Data;
    /// <summary>
    /// Non-null only for a closed tab; IsFile and the location lookup test it before touching Data.
    /// </summary>
    public readonly string? ClosedFilePath;

    #endregion

    #region Private Vars

    private TabOptionsBar _optionsBar;

    /// <summary>
    /// Set by a close button just before Dispose, and run once from Dispose so the owner's callback
    /// fires while the tab is being torn down.
    /// </summary>
    private Action? _pendingAction;
    private Label _titleLabel;

    //Option bar button
    private IconButton _optionsButton;
    private IconButton _assistantButton;

    // Location of the tab content
    private string _location;
    /// <summary>
    /// Picks which viewer ShowContent creates; OnBrainOpened can change it after a brain finishes
    /// loading.
    /// </summary>
    private TabContent.TabKind _kind;

    #endregion

    #region Public Vars

    /// <summary>
    /// Null for a closed tab, because Data is null there.
    /// </summary>
    public Guid? TabId
    {
        get { return Data?.Id; }
    }

    public HBox Header { get; private set; }

    #endregion

    #region Public Properties

    public ChatViewer? ChatView { get; private set; }
    public TaskViewer? TaskView { get; private set; }
    public NoteViewer? NoteView { get; private set; }
    public UserViewer? UserView { get; private set; }
    public BrainViewer? BrainView { get; private set; }
    public WebViewer? WebView { get; private set; }

    #endregion

    #region Constructors

    // Constructor for an open tab
    public BrainTab(
        MainWindow window,
        string titlePrefix,
        TabData data,
        int index,
        int count,
        TabContent.TabKind kind,
        Action onClose,
        Action onCloseOthers,
        Action onCloseToRight,
        Action onNewTab)
    {
        _window = window;
        _titlePrefix = titlePrefix;
        Data = data;
        // An open tab has no closed file path; IsFile then depends on the target kind alone.
        ClosedFilePath = null;
        _kind = kind;
        _onClose = onClose;
        _onCloseOthers = onCloseOthers;
        _onCloseToRight = onCloseToRight;
        _onNewTab = onNewTab;
        _index = index;
        _count = count;
        BuildInterface();
    }

    // Constructor for a closed tab
    public BrainTab(
        MainWindow window,
        string titlePrefix,
        string closedFilePath,
        TabContent.TabKind kind,
        Action onClose,
        Action onCloseOthers,
        Action onCloseToRight,
        Action onNewTab)
    {
        _window = window;
        _titlePrefix = titlePrefix;
        // A closed tab has no TabData; every member that reads Data either checks for null or runs
        // only on paths where ClosedFilePath is set.
        Data = null!;
        ClosedFilePath = closedFilePath;
        _kind = kind;
        _onClose = onClose;
        _onCloseOthers = onCloseOthers;
        _onCloseToRight = onCloseToRight;
        _onNewTab = onNewTab;
        // -1 marks the tab as having no position, which keeps _count > 0 false in BuildInterface
        // so no index text is added.
        _index = (-1);
        _count = (-1);
        BuildInterface();
    }

    #endregion

    #region Private Properties

    /// <summary>
    /// True for a closed tab or a document target. The ClosedFilePath test must come first: for a
    /// closed tab Data is null, and the short-circuit keeps Data.Kind from being read.
    /// </summary>
    private bool IsFile =>
        ClosedFilePath != null
        || Data.Kind ==
            TabTarget.TargetKind.Document;

    #endregion

    #region Public Methods

    public void FocusChat()
    {
        ChatView?.FocusInput();
    }

    /// <summary>
    /// Makes this tab's data the window's active tab, then either shows the brain view or reopens
    /// the tab, depending on what the window is currently showing.
    /// </summary>
    public void Activate()
    {
        if (_assistantButton != null)
        {
            _window.ActiveTab = Data;
            if (_window.ShowsBrain)
            {
                Messenger.ShowBrain(null);
            }
            else
            {
                Messenger.OpenTab(null, true);
            }
        }
    }

    /// <summary>
    /// Flips the options bar and saves the new state to settings, so new tabs open with the same
    /// choice.
    /// </summary>
    public void ToggleOptionsBar()
    {
        OptionsBarVisible = !OptionsBarVisible;
        AppServices.Settings.ShowTabOptions = OptionsBarVisible;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// XORs each character with a mask built from the first four key characters. The seed is their
    /// sum, truncated to 16 bits, and character i uses (seed + 7*i) % 255 as its mask, because %
    /// binds tighter than ^. For a seed of 300, character 0 uses 45 and character 1 uses 52. Since
    /// XOR undoes itself, running the result through again with the same key gives back the input.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    // Update the interface
    private void BuildInterface()
    {
        // Read once, so the header layout and the content choice agree on compact mode for the
        // whole build.
        var isCompact = _window
            .IsCompact;

        // Create the tab gui
        Spacing = 0;

        Header = new()
        {
            Spacing = 0,
            MarginLeft = 2,
            MarginRight = 2
        };
        // The header is packed first, so it sits above the options bar and the content viewer that
        // are packed after it.
        PackStart(Header);

        // Create the options bar
        CreateOptionsBar();

        // Open brain
        string brainName;
        // An open tab shows its brain name, or a localized label for chat targets; a closed tab
        // shows its file path instead.
        if (Data != null)
        {
            brainName = Data
                .BrainName;

            if (Data
                    .Kind ==
                TabTarget.TargetKind.Chat)
            {
                brainName =
                    Localizer
                        .GetText(
                            Unscramble(
                                "\u000E/\"+>\u0001\u0008Z2ïè÷ò×ËâÜÎ¤»",
                                "1b,\u0083"),
                            0,
                            false);
            }
        }
        else
        {
            brainName = ClosedFilePath;
        }

        string indexText = "";
        // Example: with _index 0 and _count 3, the suffix holds 1 and 3 between fixed separators;
        // a single tab (count 1) gets an empty suffix.
        if (_count > 0)
        {
            indexText = _count > 1
                ? Unscramble("\u0080\u008F", "\u009E.Ôþ# ¿{·a\u0099") + (_index + 1) +
                  Unscramble("\u00AD", "") + _count +
                  Unscramble("Ó", "×öçDë\u001FìÞj\u000F")
                : "";
        }

        // Create the tab button
        if (!isCompact)
        {
            // Compact mode uses a different separator and leaves out the index suffix.
            _titleLabel =
                new TabLabel(
                    _titlePrefix +
                    Unscramble("<\u001D\n", "\u0082FÙyr¥0¯\u00ADÃ®ë") +
                    brainName +
                    indexText);
        }
        else
        {
            _titleLabel =
                new TabLabel(
                    _titlePrefix +
                    Unscramble("\u0092\u0087à", "L0¤\u0091±") +
                    brainName);
        }

        _titleLabel.Ellipsize = EllipsizeMode.Middle;
        _titleLabel.ButtonPressed += OnTitleButtonPressed;
        // Starting width only; OnBoundsChanged resizes it to fit the tab once the widget is
        // realized.
        _titleLabel.WidthRequest = 200d;

        // Create the close tab button
        var closeButton = CreateButton(Unscramble(",\u001A\u0012÷î", "°aß}W$l0"));
        // The callback is stored rather than called, so Dispose runs it during teardown.
        closeButton.Clicked +=
            (sender, e) =>
            {
                _pendingAction = _onClose;
                Dispose();
            };

        // New Tab Button
        var newTabButton = CreateButton(
            Unscramble("¾\u0088ei", "â`ÙÔy\u008F\u0006Ü"),
            Unscramble(
                "ÂçâûüÊÏ\u009Cø´³¯¶´\u008E\u008F\u009F\u008C.H~prb^EY\\. 15\u0016",
                "õ\u0008Õ\u00AD°³k¨\u008D\u0086ªÓ\u001B"));
        newTabButton.Clicked += (
            sender,
            e) =>
        {
            _onNewTab.Invoke();
        };

        // Close other tabs button
        var closeOthersButton =
            CreateButton(Unscramble("Kikn", "±\u0097zAjÐªFèÔ8"));
        closeOthersButton.MarginRight = 5;
        // The button stays in the header but is greyed out when no callback was supplied, and then
        // it gets no click handler.
        closeOthersButton.Sensitive = _onCloseOthers != null;
        if (_onCloseOthers != null)
        {
            closeOthersButton.Clicked += (
                sender,
                e) =>
            {
                _pendingAction = _onCloseOthers;
                Dispose();
            };
        }

        // Close tabs to the right button
        var closeToRightButton =
            CreateButton(
                Unscramble("ýÆÞ´\u00A0¿¢\u00AD", ":ÏMVm*\u0090"));
        closeToRightButton.Sensitive = _onCloseToRight != null;
        if (_onCloseToRight != null)
        {
            closeToRightButton.Clicked += (
                sender,
                e) =>
            {
                _pendingAction = _onCloseToRight;
                Dispose();
            };
        }

        // Both bulk-close buttons are shown only for open tabs outside compact mode.
        closeOthersButton.Visible = closeToRightButton.Visible =
            (Data != null) && !isCompact;

        // Create the options button
        _optionsButton =
            CreateButton(
                Unscramble("°\u009Ewkxtl", "\u001B\u0010fcÚr\u0091wÑØkÁ~À¹"));
        // A toggle button whose active state is kept in step with the bar by the OptionsBarVisible
        // setter.
        _optionsButton
            .IsToggle =
            true;
        _optionsButton
            .IsActive =
            true;
        _optionsButton.Visible =
            Data != null;

        // Runs after _optionsButton exists, because the setter also updates that button's active
        // state; for a closed tab the setter does nothing.
        OptionsBarVisible = AppServices.Settings.ShowTabOptions;

        // The click doesn't toggle the bar directly; it publishes an event, and the handler is
        // expected to come back through ToggleOptionsBar.
        _optionsButton.Clicked += (
            sender,
            e) =>
        {
            Messenger
                .GetEvent<
                    TabEvents.ToggleTabOptions
                >()
                .Publish(
                    new CommandArgs(
                        CommandSource.Tab));
        };

        // New owl button
        _assistantButton =
            CreateButton(
                Unscramble("®\u0095\u0089lc}i", ""),
                Unscramble(
                    "\u008B¿¼\u0088\u0084\u0095×U``czL_bK/7+'(\n\u000F\u0002V>åùýôÌÚ",
                    ":Ò\rµ\u0001Ä#Å"));
        _assistantButton.MarginRight = 5;
        _assistantButton.Visible = Data != null;

        _assistantButton.Clicked += (
            sender,
            e) =>
        {
            Messenger
                .GetEvent<
                    TabEvents.OpenAssistant
                >()
                .Publish(
                    new CommandArgs(
                        CommandSource.Tab));
        };

        // hide the owl if context is chat
        if ((Data?.Kind ==
                TabTarget.TargetKind.Chat) || isCompact)
        {
            _assistantButton.Visible = false;
            _optionsButton.Visible = false;
            OptionsBarVisible = false;
            closeButton.Visible = false;
        }

        Header.PackStart(closeButton);
        Header.PackStart(newTabButton);
        Header.PackStart(_titleLabel);
        if (closeOthersButton is not null)
        {
            Header.PackEnd(closeOthersButton);
            Header.PackEnd(closeToRightButton);
        }

        Header.PackEnd(_assistantButton);
        Header.PackEnd(_optionsButton);

        // Get the location of the tab content
        _location = ClosedFilePath != null
            ? ClosedFilePath
            : IsFile
                ? Data.FilePath
                : Data.Location;

        // History tabs read history from the tab's file, render it into a temporary HTML file, and
        // point _location at that file; if no history comes back, the location stays unchanged.
        if (_kind ==
            TabContent.TabKind.History)
        {
            var history = TabContent
                .ReadHistory(
                    Data.FilePath);

            if (history != null)
            {
                var html = BuildHistoryHtml(
                    history,
                    HtmlStyles.Default);

                _location =
                    WriteTempHtml(html);
            }
        }

        ShowContent();
    }

    private void OnTitleButtonPressed(object? sender, ButtonEventArgs e)
    {
        // Always marks the press handled, so it doesn't reach the parent containers.
        e.Handled = true;
        if (MouseHelper.IsLeftClick(e))
        {
            // Only open tabs can be activated by a click; on a closed tab a left click does
            // nothing.
            if (Data != null)
            {
                _window.ActiveTab = Data;
                if (_window.ShowsBrain)
                {
                    Messenger.ShowBrain(null);
                }
                else
                {
                    Messenger.OpenTab(null, true);
                }
            }
        }
        else if (e.MultiplePress == 2 && AppWindow.Current != null)
        {
            AppWindow.Current.ToggleMaximized();
        }
    }

    private IconButton CreateButton(string name, string? tooltip = null)
    {
        // Without an explicit tooltip, one is built from a fixed prefix plus the button name.
        if (tooltip == null)
        {
            tooltip = Unscramble("ÿ¬§¼¹±\u0082Ãµ\u008FwkrprCC@\u0015", "|g!·\"±") + name;
        }

        // The icon name is the button name wrapped in a fixed prefix and suffix, so name must
        // match an existing icon.
        return new IconButton(
            Unscramble(
                "ÆñÅåÜÔÕ\u00ADä\u0095½¬\u008D\u0099\u009B\u008B-C|yxC^\u001Az6=146\u0008\t\u001D\u000EÑúêàôÁÜ\u009C",
                "") +
            name +
            Unscramble("ú«\u008C\u008E", "}h½1\u0010^d+\u0017Ä"),
            tooltip)
        {
            CanGetFocus = false
        };
    }

    private bool OptionsBarVisible
    {
        get
        {
            // A closed tab never has an options bar, so reads report hidden and writes are
            // ignored.
            if (Data == null)
            {
                return false;
            }

            return _optionsBar.Visible;
        }
        set
        {
            if (Data == null)
            {
                return;
            }

            _optionsBar.Visible = value;

            _optionsButton.IsActive = value;
        }
    }

    private string BuildHistoryHtml(
        string body,
        string style)
    {
        // Wraps the body in an HTML page: fixed markup, then the given style, then the shared
        // history CSS, then more fixed markup, the body, and a closing fragment.
        return Unscramble(
                   "\"MX^V\u007Ft-99\u001DK\u001D\u0017ãèàáùÛÞÜÝÑ³ðó©\u0087\u009D\u0085\u0085\u0090&kuwQL\u000B\u0010\u001E68*6\u0004UH\u0014\u001CçàõëÏÒÀÑ\u0086ã",
                   "Næ~j×\u009D,|þ@\u008C-") +
               style +
               Unscramble("+gkL\u000F\u000C", "\u0002¸=\u0013²") +
               TabContent.HistoryCss +
               Unscramble(
                   "ÃÁÔÖ\u009Fdox}SGZXYi8;#\u0005]NGLóò±ª¯ÖÕ\u008F\u009B\u00A0¨³¼¹\u0097\u0083\u0086\u0094f$brn@MG\0a& {/\u0001\u001B\u0017\u0018ô¼®÷ýÀÁÖÊÐ³£°ö\u0092\u0086\u0083\u009E\u008Aobz!\u0002JUYJ >s9\u0004\u0006\u001B\u0013\u000F¿«ÿøÒÀÇÛ\u0086ãú¡\u00A0äÁÓ",
                   "Û¨wå") +
               body +
               Unscramble("", "còä\u0093ü\u0001");
    }

    // Copy generic HTML to text file and return the path
    private string WriteTempHtml(
        string html)
    {
        // The same file name is used on every call, and FileMode.Create truncates any existing
        // file, so each history tab overwrites the previous temporary page.
        var fileName = Unscramble("\u0018íçäòðÑúÚß¶\u00AD½øµ\u0090\u0086", "");
        var path = AppServices
            .TempFiles
            .GetPath(
                fileName);

        using (var stream = System.IO.File.Open(
                   path,
                   System.IO.FileMode.Create))
        {
            // Disposing the writer flushes the HTML before the path is returned to the viewer.
            using (var writer =
                   new System.IO.StreamWriter(stream))
            {
                writer.WriteLine(html);
            }
        }

        return path;
    }

    protected override void OnReallocate()
    {
        base.OnReallocate();
        // A reallocation can change the tab's size without a bounds event, so the width logic is
        // run here as well.
        OnBoundsChanged();
    }

    protected override void OnBoundsChanged()
    {
        base.OnBoundsChanged();
        if (WidgetHelper.IsRealized(this))
        {
            // Leaves room for the header buttons. Example: a 500-wide tab with wide buttons gives
            // the title 310, and a 120-wide tab gives 0 instead of a negative width.
            _titleLabel.WidthRequest = Math.Max(
                0,
                ScreenBounds.Width - (UiMetrics
                    .UseWideTabButtons ? 190 : 150));
        }
    }

    // Update info
    private void OnBrainOpened(
        object? sender,
        EventArgs? e)
    {
        // Once the brain has loaded, the kind and location are worked out again from the current
        // data, so the tab can switch to a different viewer.
        _kind =
            _window.DetectTabKind(
                Data,
                _window.IsCompact);

        _location = Data
            .Location;

        // The old brain viewer is removed and disposed before ShowContent packs the new content,
        // so it isn't left in the layout.
        Remove(BrainView);
        BrainView.Dispose();

        ShowContent();
    }

    // Everything is open, update interface according to page type
    private void ShowContent()
    {
        if (Data == null)
        {
            _optionsButton.Sensitive = false;
        }

        // Each branch creates one viewer, loads it from _location (from a file or by reference,
        // depending on IsFile), and packs it to fill the space below the header.
        if (_kind ==
            TabContent.TabKind.Brain)
        {
            BrainView = new();
            BrainView.Load(
                _location);
            // Subscribed so OnBrainOpened can replace this viewer after the brain opens.
            BrainView.Opened +=
                OnBrainOpened;
            PackStart(BrainView, true, true);
        }
        else if (_kind ==
             TabContent.TabKind.Chat)
        {
            ChatView = new();
            if (IsFile)
            {
                ChatView.LoadFile(
                    _location);
            }
            else
            {
                ChatView.LoadChat(
                    _location);
            }

            PackStart(ChatView, true, true);
        }
        else if (_kind ==
             TabContent.TabKind.Task)
        {
            TaskView = new();
            TaskView.Load(
                _location,
                IsFile,
                TaskListMode.Default);

            PackStart(TaskView, true, true);
        }
        else if (_kind ==
             TabContent.TabKind.Note)
        {
            NoteView = new();
            if (IsFile)
            {
                NoteView.OpenFile(
                    _location);
            }
            else
            {
                NoteView.Open(
                    _location);
            }

            PackStart(NoteView, true, true);
        }
        else if (_kind ==
             TabContent.TabKind.Article ||
            _kind ==
             TabContent.TabKind.Web)
        {
            // Only a location ending in .art, in any letter case, opens as an article; everything
            // else opens as HTML.
            var format = _location.EndsWith(
                ".art",
                StringComparison.OrdinalIgnoreCase)
                ? DocumentFormat.Article
                : DocumentFormat.Html;

            // Any scheme other than Light is passed as Dark.
            var colorScheme = AppServices.Settings
                .ColorScheme == ColorScheme.Light
                ? ColorScheme.Light
                : ColorScheme.Dark;

            WebView = new(
                _window.Host,
                null,
                format,
                colorScheme,
                !_window.Host
                    .IsReadOnly(),
                false,
                !_window
                    .IsCompact);

            // The web viewer opens from the tab data rather than _location.
            WebView.Open(
                Data);

            PackStart(WebView, true, true);
        }
        else if (_kind ==
             TabContent.TabKind.User)
        {
            UserView = new();
            if (IsFile)
            {
                UserView.LoadFile(
                    _location);
            }
            else
            {
                UserView.Load(
                    _location);
            }

            if (AppServices.Settings
                .ExpandUserEditor)
            {
                UserView.Editor
                    .Expand();
            }

            PackStart(UserView, true, true);
        }
        else if (_kind ==
             TabContent.TabKind.History)
        {
            // History reuses the task viewer, loading the temporary HTML path from
            // BuildHistoryHtml (or the original location) and always as a non-file source.
            TaskView = new();
            TaskView.Load(
                _location,
                false,
                TaskListMode.Default);

            PackStart(TaskView, true, true);
        }
        else if (_kind ==
                 TabContent.TabKind.Any ||
                 _kind ==
                 TabContent.TabKind.New)
        {
            // Any and New tabs show the options bar with its toggle disabled, so it can't be
            // hidden.
            OptionsBarVisible = true;

            _optionsButton.Sensitive = false;

            if (AppServices.Settings
                    .PreviewWebPages &&
                _kind !=
                TabContent.TabKind.New)
            {
                string? previewPath = null;
                // The page preview is downloaded in the background, and the continuation is
                // scheduled on the synchronization context captured here.
                Task.Run(() =>
                        previewPath =
                            AppServices
                                .PageCache.DownloadAsync(
                                    Data
                                        .Location,
                                    1024,
                                    500).Result)
                    .ContinueWith(
                        task =>
                        {
                            // A failed download is logged; the continuation still runs, and the
                            // file check below skips the preview.
                            if (task.IsFaulted)
                            {
                                Logger.Error(
                                    LogText.Format(
                                        task.Exception.ToString()),
                                    381);
                            }

                            if (previewPath != null &&
                                System.IO.File.Exists(previewPath))
                            {
                                // The preview note viewer is created and packed on the application
                                // thread, and the downloaded file is deleted once it has been
                                // opened.
                                Application.ExecuteOnApplicationThread(() =>
                                {
                                    NoteView = new();
                                    NoteView
                                        .Open(
                                            previewPath);

                                    PackStart(
                                        NoteView,
                                        true,
                                        true);

                                    System.IO.File.Delete(
                                        previewPath);
                                }, true);
                            }
                        }, TaskScheduler.FromCurrentSynchronizationContext());

                return;
            }
        }
        else
        {
            // Any kind without a branch fails construction with a message that ends with the
            // kind's name.
            throw new Exception(
                Unscramble(
                    "bP 4#?\u0002\u001C\n\u0012]Ôù÷ïÉÂÙôß·£¾¶åÆ",
                    "\u0083ÑX\u0089Õ/«µ") +
                _kind);
        }
    }

    // Options bar
    private void CreateOptionsBar()
    {
        // Only open tabs get an options bar; its fixed 100-pixel height and packing before the
        // content keep it between the header and the viewer.
        if (Data != null)
        {
            _optionsBar = new(_window);
            _optionsBar.Load(
                Data);
            _optionsBar.HeightRequest = 100;
            PackStart(_optionsBar);
        }
    }

    protected override void Dispose(bool disposing)
    {
        // The action is cleared before it runs, so a Dispose call made again while the action is
        // running doesn't run it a second time.
        if (_pendingAction != null)
        {
            Action action = _pendingAction;

            _pendingAction = null;
            action();
        }

        // Dispose children
        base.Dispose(disposing);
        // Child viewers and the options bar are disposed after the base container; viewers never
        // created for this tab are null and skipped.
        ChatView?.Dispose();
        TaskView?.Dispose();
        NoteView?.Dispose();
        WebView?.Dispose();
        UserView?.Dispose();
        BrainView?.Dispose();
        _optionsBar?.Dispose();
    }

    #endregion
}
