/*
 * Manages the application's top-level windows, each hosting a TabHost whose tabs carry
 * BrainTabContent (a brain view, a brain selector or an inbox). Every live window sits in a static
 * list, and the static Current* members resolve through whichever window last became main, so most
 * callers never hold a window reference. Construction runs one-time launch work, fits the bounds
 * to the screens and stores a session state that is replayed tab by tab once the window is shown.
 * Link, file and thought requests search the open windows first, then the users' brain lists,
 * opening a tab or a new window as needed. Closing the last window saves its bounds, flushes brain
 * files and, on Windows, exits the app unless windows are being closed as a set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Xwt;
using WelreLio.Common;
using WelreLio.Common.Links;
using WelreLio.Common.Storage;
using WelreLio.Desktop.Capture;
using WelreLio.Desktop.Updates;
using WelreLio.Diagnostics;
using WelreLio.Model;
using WelreLio.Model.Accounts;
using WelreLio.Model.Views;

namespace WelreLio.Desktop
{
    /// <summary>
    /// The constructor is private, so instances come only from Create and the CreateFor* factories.
    /// When the first-launch check asks to abort, the instance is left without TabHost or title bar
    /// and is never added to the window list; the factories then skip opening tabs in it.
    /// </summary>
    public class BrainWindow : Window
    {
        /// <summary>
        /// Shared logger for all windows; its name comes from DecodeText when the type is
        /// initialized.
        /// </summary>
        private static readonly Logging.ILogger Log = Logging.LogManager.GetLogger(DecodeText("QdvXSIFX\u0013\0.!2\u0014\u0008\u001E[1âãÿÏöÈÉÛÌ", "\u0086èô\u00A0§ô2"));
        /// <summary>
        /// Every constructed, non-aborted window, in creation order. Entries are added at the end
        /// of the constructor and removed in OnClosed, so loops that may close windows iterate over
        /// a copy.
        /// </summary>
        private static List<BrainWindow> _windows = new List<BrainWindow>();
        /// <summary>
        /// Stays true until a constructor gets past CheckFirstLaunch; an aborted construction
        /// returns before clearing it, so the next construction repeats the first-launch work.
        /// </summary>
        private static bool _isFirstWindow = true;
        /// <summary>
        /// Set only while CloseWindows runs its loop; OnClosed then schedules the session save
        /// instead of saving at once, and closing the last window does not exit the app.
        /// </summary>
        private static bool _closingAsSet = false;
        /// <summary>
        /// User ids that had a tab opened in any window during this run; entries are added and
        /// never removed.
        /// </summary>
        private static HashSet<Guid> _usedUserIds = new HashSet<Guid>();
        /// <summary>
        /// UTC time of the latest ImportFiles call, read by its delayed callback to tell whether
        /// another import followed within two seconds.
        /// </summary>
        private static DateTime _lastImportTime;

        /// <summary>
        /// Loaded once, on the first InitializeComponents call, and shared by the title bars of all
        /// later windows.
        /// </summary>
        private static Xwt.Drawing.Image _logoImage = null;
        private static Xwt.Drawing.Image _titleImage = null;
        private static Xwt.Drawing.Image _menuImage = null;
        private static Xwt.Drawing.Image _iconImage = null;

        /// <summary>
        /// Title-bar width below which OnTitleBarBoundsChanged hides the logo by setting _logoWidth
        /// to 0.
        /// </summary>
        public const int WideLayoutThreshold = 500;
        /// <summary>
        /// Also the lower limit GetDefaultBounds applies to its 80 percent width, and the width
        /// request given to the title bar.
        /// </summary>
        public const int MinimumWidth = 400;
        public const int MinimumHeight = 525;
        public const int TitleBarHeight = 54;
        /// <summary>
        /// Number of one-second ticks CheckFirstLaunch counts down before applying the admin
        /// configuration.
        /// </summary>
        public const int AdminConfigDelaySeconds = 10;
        /// <summary>
        /// Step added to both X and Y by AvoidOverlap each time a proposed position collides with
        /// an existing window.
        /// </summary>
        public const int WindowOffset = 30;

        /// <summary>
        /// Set only at the end of ApplyFullScreen, after the platform changes are made.
        /// </summary>
        private bool _isFullScreen;
        /// <summary>
        /// Captured when full screen is entered and read on exit: a window that was not maximized
        /// is un-maximized again, and a minimized one is minimized again.
        /// </summary>
        private bool _wasMaximized;
        private bool _wasMinimized;
        /// <summary>
        /// Bounds to return to when leaving full screen on platforms without the custom title bar.
        /// </summary>
        private Rectangle _boundsBeforeFullScreen;
        /// <summary>
        /// Session state handed to the constructor and replayed by the first Shown event; it is
        /// cleared after replay or after a failed replay, so later Shown events do nothing.
        /// </summary>
        private WindowSessionState _pendingSessionState;
        /// <summary>
        /// True when CheckFirstLaunch stopped construction; the factories test it before touching
        /// TabHost.
        /// </summary>
        private bool _isAborted;
        public object ModalDialog;

        /// <summary>
        /// Screen and visible area seen by the last KeepOnScreen call; when both are unchanged it
        /// returns without moving the window.
        /// </summary>
        private Screen _currentScreen = null;
        private Rectangle _visibleArea;
        /// <summary>
        /// Last bounds seen while the window was in the Normal state; ToggleMinimized restores to
        /// them.
        /// </summary>
        private Rectangle _normalBounds;
        private TitleBar _titleBar;
        /// <summary>
        /// Width reserved for the logo, feeding TabStripLeft; InitializeComponents sets image width
        /// plus 4, later title-bar resizes set 0 or the plain image width.
        /// </summary>
        private int _logoWidth = 0;
        /// <summary>
        /// Title-bar widget that received the last pointer press in the custom title-bar hook;
        /// moves and the release go to it until the release clears it.
        /// </summary>
        private ITitleBarWidget _pressedWidget;

        /// <summary>
        /// Assigned in OnBecomeMain and cleared in OnClosed, so every static Current* member
        /// returns null when no window is main.
        /// </summary>
        public static BrainWindow MainWindow { get; private set; }
        /// <summary>
        /// Updated only from Normal, non-snapped bounds in OnBoundsChanged, and written to the
        /// settings when the last window closes.
        /// </summary>
        public Rectangle RestoreBounds { get; private set; }

        public static BrainView CurrentBrainView { get { return MainWindow?.BrainView; } }
        public static BrainSelectorView CurrentBrainSelector { get { return MainWindow?.BrainSelector; } }

        /// <summary>
        /// Null when the window has no selected tab or the selected content reports no user.
        /// </summary>
        public Guid? CurrentUserId
        {
            get
            {
                if (TabHost == null || TabHost.SelectedTab == null)
                    return null;
                if (SelectedContent != null && SelectedContent.HasUser)
                    return SelectedContent.UserId;
                return null;
            }
        }

        public static IReadOnlyCollection<BrainWindow> Windows { get { return _windows.AsReadOnly(); } }

        /// <summary>
        /// Capture dialogs win over the inbox: the target of an open quick or note capture dialog
        /// is returned first, otherwise the main window's inbox view target. More than one such
        /// dialog being open makes SingleOrDefault throw.
        /// </summary>
        public static CaptureTarget CurrentCaptureTarget
        {
            get
            {
                var dialog = DialogBase.GetOpenDialogs().Where(openDialog => openDialog is QuickCaptureDialog || openDialog is NoteCaptureDialog).SingleOrDefault();
                if (dialog is NoteCaptureDialog) return (dialog as NoteCaptureDialog).Target;
                if (dialog is QuickCaptureDialog) return (dialog as QuickCaptureDialog).Target;
                if (CurrentInboxView != null) return CurrentInboxView.Target;
                return null;
            }
        }

        public static Brain CurrentBrain { get { return CurrentBrainView?.Brain; } }
        public static InboxView CurrentInboxView { get { return MainWindow?.InboxView; } }

        public static Selection CurrentSelection
        {
            get
            {
                var brain = CurrentBrain;
                if (brain == null || brain.Selection == null)
                    return null;
                return brain.Selection;
            }
        }

        /// <summary>
        /// SelectedContent dereferences SelectedTab without a check, so this and the sibling
        /// getters test SelectedTab first; a tab whose content is not BrainTabContent also yields
        /// null.
        /// </summary>
        public BrainView BrainView
        {
            get
            {
                if (TabHost.SelectedTab == null) return null;
                return SelectedContent?.BrainView;
            }
        }

        /// <summary>
        /// Selected tab content of the main window, or null when no window is main.
        /// </summary>
        private static BrainTabContent MainTabContent { get { return MainWindow?.SelectedContent; } }
        private BrainTabContent SelectedContent { get { return TabHost.SelectedTab.Content as BrainTabContent; } }

        public BrainSelectorView BrainSelector
        {
            get
            {
                if (TabHost.SelectedTab == null) return null;
                return SelectedContent?.BrainSelector;
            }
        }

        public InboxView InboxView
        {
            get
            {
                if (TabHost.SelectedTab == null) return null;
                return SelectedContent?.InboxView;
            }
        }

        /// <summary>
        /// Setting the current value does nothing. On entering, the bounds and the maximized and
        /// minimized flags are captured before any change, since ApplyFullScreen needs them on
        /// exit.
        /// </summary>
        public bool IsFullScreen
        {
            get { return _isFullScreen; }
            set
            {
                if (_isFullScreen == value)
                    return;

                if (!_isFullScreen)
                {
                    _boundsBeforeFullScreen = ScreenBounds;
                    _wasMaximized = base.WindowState == WindowState.Maximized;
                    _wasMinimized = base.WindowState == WindowState.Minimized;
                }
                // Only when entering full screen from a minimized window on Windows: the window is
                // first restored, and after 100 ms the bounds are captured again and full screen
                // applied, so the saved bounds are the restored window's. The earlier capture
                // already set _wasMinimized, so leaving full screen minimizes the window again.
                if (PlatformInfo.IsWindows && base.WindowState == WindowState.Minimized && !_isFullScreen)
                {
                    base.WindowState = WindowState.Normal;
                    UiHelper.Delay(100, () =>
                    {
                        _boundsBeforeFullScreen = ScreenBounds;
                        ApplyFullScreen(value);
                        return false;
                    });
                    return;
                }
                ApplyFullScreen(value);
            }
        }

        /// <summary>
        /// Shows the localized release-notes message and then rebuilds the main menu without a
        /// flag.
        /// </summary>
        private void ShowReleaseNotes()
        {
            App.Dialogs.ShowMessage(Localization.GetText(DecodeText("Nobk~AH\u001Au-\u000594;\u000B\u001F\u0016<îýáò", ""), 0, false), Localization.GetText(DecodeText("¥\u008A\u0085\u008Edkv4oGc_^!%!<&\u0008\u001B\u001B\u0018", "À/}{)\u0006Ç\u001B"), 1, false));
            App.RefreshMainMenu(false);
        }

        /// <summary>
        /// Opens the brain in a new tab under the active user, with no saved view state.
        /// </summary>
        public void OpenBrain(BrainInfo brain, bool select = true)
        {
            OpenTab(brain, null, App.ActiveUserId, select);
        }

        /// <summary>
        /// A brain still downloading is handed to the download monitor instead of being opened;
        /// otherwise it goes to the selected tab's content and the session save is scheduled.
        /// Without a selected tab nothing happens.
        /// </summary>
        public void OpenOrTrackBrain(BrainInfo brain)
        {
            if (brain.State == BrainState.Downloading)
            {
                BrainDownloadMonitor.Instance.Track(brain);
            }
            else
            {
                if (TabHost.SelectedTab == null) return;
                SelectedContent?.OpenBrain(brain);
                SessionStore.ScheduleSave();
            }
        }

        /// <summary>
        /// Reverses the XOR encoding of the string literals. The seed is the sum of the first four
        /// key characters, cast to char, and character i is XORed with (seed + 7 * i) % 255; with a
        /// seed of 100, character 2 is XORed with 114. Because XOR undoes itself, applying the same
        /// key twice returns the input. The key must have at least four characters.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// With the custom title bar, full screen is a maximized window: entering maximizes if
        /// needed, and leaving un-maximizes only when the window was not maximized before.
        /// Otherwise the frame and decorations are hidden and the window covers the screen bounds
        /// inflated by Size(2, 2); leaving restores the saved bounds. The flag, the menu state and
        /// the current brain view layout are updated last.
        /// </summary>
        private void ApplyFullScreen(bool value)
        {
            TabHost.IsFullScreen = value;
            if (PlatformInfo.UsesCustomTitleBar)
            {
                if (value && WindowState != WindowState.Maximized)
                    App.Platform.ToggleMaximize(this);
                else if (!_wasMaximized && WindowState == WindowState.Maximized)
                    App.Platform.ToggleMaximize(this);
            }
            else
            {
                App.Platform.SetFrameVisible(this, !value);
                Decorated = !value;
                if (value)
                    base.ScreenBounds = base.Screen.Bounds.Inflate(new Size(2, 2));
                else
                {
                    base.ScreenBounds = _boundsBeforeFullScreen;
                    // A window that was minimized before entering full screen is minimized again
                    // after 100 ms, once the restored bounds have been applied.
                    if (_wasMinimized)
                        UiHelper.Delay(100, () =>
                        {
                            base.WindowState = WindowState.Minimized;
                            return false;
                        });
                }
            }
            _isFullScreen = value;
            MenuState.Update(this);
            CurrentBrainView?.UpdateLayout();
        }

        /// <summary>
        /// Order matters: the first-launch check may stop construction before anything is built;
        /// components must exist before the initial bounds are applied, and the session state is
        /// only stored here, to be replayed from OnShown.
        /// </summary>
        private BrainWindow(WindowSessionState sessionState)
        {
            if (CheckFirstLaunch())
            {
                _isAborted = true;
                return;
            }

            App.Platform.AdjustForScreen(this);

            InitializeComponents();
            ApplyInitialBounds(sessionState);

            _pendingSessionState = sessionState;

            Shown += OnShown;
            // Closing the last tab opens a fresh brain-selector tab for the active user, so the
            // window is never left without tabs.
            TabHost.AllTabsClosed += (sender, e) => { OpenTab(App.ActiveUserId, false); };
            // Each closed tab releases its content; OnClosed does the same for the tabs still open
            // when the window closes.
            TabHost.TabClosed += (sender, e) => { ((BrainTabContent)e.Tab.Content).Release(); };
            _windows.Add(this);
            _isFirstWindow = false;
        }

        #region Static Methods

        /// <summary>
        /// Creates a window that restores the given session state when first shown; a null state
        /// uses the last saved window bounds.
        /// </summary>
        public static BrainWindow Create(WindowSessionState sessionState) => new BrainWindow(sessionState);

        /// <summary>
        /// Explicit bounds are used as given. Otherwise the main window's bounds, or the default
        /// bounds when there is none, go through FitToScreens, which offsets an exact overlap: with
        /// the main window at (100, 100) sized 800 by 600, the new window lands at (130, 130). The
        /// window is shown before the brain is opened, and the thought, if given, is then
        /// activated.
        /// </summary>
        public static BrainWindow CreateForBrain(BrainInfo brain, Guid? thoughtId, Rectangle? bounds = null)
        {
            var window = new BrainWindow(null);

            Rectangle windowBounds;
            if (bounds.HasValue)
            {
                windowBounds = bounds.Value;
            }
            else
            {
                windowBounds = MainWindow == null ? GetDefaultBounds() : MainWindow.ScreenBounds;
                windowBounds = window.FitToScreens(windowBounds, false);
            }
            window.ScreenBounds = windowBounds;

            window.Show();
            window.OpenBrain(brain, true);
            if (thoughtId.HasValue)
                window.BrainView.Brain.ActivateThought(thoughtId.Value, true, null);

            return window;
        }

        /// <summary>
        /// With a user id, opens that user's brain-selector tab without the welcome; without one,
        /// the active user's tab with the welcome.
        /// </summary>
        public static BrainWindow CreateForUser(Guid? userId)
        {
            var window = new BrainWindow(null);
            if (!window._isAborted)
            {
                if (userId.HasValue)
                    window.OpenTab(userId.Value, false);
                else
                    window.OpenTab(App.ActiveUserId, true);
            }
            return window;
        }

        /// <summary>
        /// Moves an existing tab into a new window and selects it there.
        /// </summary>
        public static BrainWindow CreateForTab(BrainTab tab)
        {
            var window = new BrainWindow(null);
            if (!window._isAborted)
            {
                window.AttachTab(tab);
            }
            return window;
        }
        #endregion

        /// <summary>
        /// Does its work only while no window has been fully constructed yet. It returns true only
        /// when a legacy version setting was found, migrated, and the updater reports an available
        /// update, in which case the caller abandons construction. The same run starts the
        /// admin-config countdown and subscribes to screen changes, so repeated runs after an abort
        /// would subscribe again.
        /// </summary>
        private static bool CheckFirstLaunch()
        {
            if (_isFirstWindow)   // First time
            {
                // Migrate the old version setting to the new updater version setting
                var legacyVersion = App.Settings.LegacyVersion;
                if (legacyVersion != null)
                {
                    App.Settings.LegacyVersion = null;
                    App.Settings.LastRunVersion = legacyVersion;

                    // Check update and let the updater start if an update is available
                    if (App.Services.Get<IPlatformUpdateLogic>().CheckForUpdate(legacyVersion, false))
                        return true;

                    App.Dialogs.ShowMessage(Localization.GetText(DecodeText("", ";5YÞ-"), 0, false), Localization.GetText(DecodeText("", "Æ\u0012Q»\u001A"), 1, false));
                }

                // Process admin config on application launch
                int secondsLeft = AdminConfigDelaySeconds;
                // TimeoutInvoke repeats every second while the callback returns true. secondsLeft
                // takes the values 10 down to 0 on successive ticks; on the tick where it is 0 the
                // config is applied, the decrement gives -1 and the timer stops, so the config is
                // applied on the eleventh tick, about eleven seconds after launch.
                Application.TimeoutInvoke(1000, () =>
                {
                    if (secondsLeft == 0)
                        App.AdminConfig.Apply();
                    return --secondsLeft > -1;
                });

                // When the screen layout changes, every open window is readjusted and moved back
                // into its screen's visible area.
                Desktop.ScreensChanged += (sender, e) =>
                {
                    Log.Info(Logging.LogText.Format(DecodeText("", ""), Array.Empty<object>()), 381);

                    foreach (var window in _windows)
                    {
                        App.Platform.AdjustForScreen(window);
                        window.KeepOnScreen();
                    }
                };
            }
            return false;
        }

        /// <summary>
        /// Only the first Shown event with a pending state restores anything. On failure the
        /// exception, the pending bounds and the serialized saved window states are logged before
        /// the state is dropped, so the log call must come before the field is cleared.
        /// </summary>
        void OnShown(object sender, EventArgs e)
        {
            if (_pendingSessionState != null)
            {
                try
                {
                    RestoreSession();
                }
                catch (Exception exception)
                {
                    Log.Error(Logging.LogText.Format(DecodeText("", "") + $"{exception}", Array.Empty<object>()), 401);
                    Log.Error(Logging.LogText.Format(DecodeText("ª\u0092\u0093nlt7\u007FU\\_S\");?2\nK\u0001\ráóëµ´", "r¨Öúêj\u000Bç§\u0088\u008A¦X") + $"{_pendingSessionState.X}" + DecodeText("ª\u00AD", "$(Ãvó\u000FWj") + $"{_pendingSessionState.Y}" + DecodeText("%0", "") + $"{_pendingSessionState.Width}" + DecodeText("\u0010c", "") + $"{_pendingSessionState.Height}" + DecodeText("´\u009E\u008B", "±K±î¹w¾A") + JsonConvert.SerializeObject(App.Settings.SavedWindowStates), Array.Empty<object>()), 402);

                    _pendingSessionState = null;
                }
            }
        }

        /// <summary>
        /// Compares the running version, taken from the entry assembly or the configured override,
        /// with the minimum and recommended versions the account reports for the brain; unparseable
        /// texts fall back to fixed versions from DecodeText. Meeting both returns true. Otherwise
        /// the result is logged, and silent mode returns false without any dialog.
        /// </summary>
        public static bool CheckBrainVersion(Guid userId, Guid brainId, bool silent)
        {
            string minimumVersionText, recommendedVersionText;
            App.Accounts.GetRequiredVersions(userId, brainId, out minimumVersionText, out recommendedVersionText);

            Version appVersion = Assembly.GetEntryAssembly().GetName().Version;
            if (App.UseVersionOverride)
                appVersion = new Version(App.VersionOverride);

            Version minimumVersion;
            if (!Version.TryParse(minimumVersionText, out minimumVersion))
                minimumVersion = new Version(DecodeText("", "øFÉ\u009A\u001CÁ*÷"));

            Version recommendedVersion;
            if (!Version.TryParse(recommendedVersionText, out recommendedVersion))
                recommendedVersion = new Version(DecodeText("", ""));

            bool meetsMinimum = appVersion >= minimumVersion;
            bool meetsRecommended = appVersion >= recommendedVersion;
            if (meetsRecommended & meetsMinimum)
                return true;

            Log.Info(Logging.LogText.Format(DecodeText("", "ñ1Ý\u001A\u0082\\tñ") + $"{brainId}" + DecodeText("¥\u0086ÎÁÉÿ", "Ú¾\u0017îÄ") + $"{appVersion}" + DecodeText("K\0\u001Cãº", "¦\u0097Àl[K«P-") + $"{minimumVersion}" + DecodeText("U\u000Eæû¬", "") + $"{recommendedVersion}", Array.Empty<object>()), 426);

            if (silent)
                return false;

            // Below the recommended version the user only sees a message and the brain is refused.
            // The remaining case meets the recommended but not the minimum version, which requires
            // the minimum to be the higher one: with app 2.0, recommended 1.5 and minimum 2.1, the
            // upgrade path below is taken.
            if (!meetsRecommended)
            {
                // The message names the higher of the two versions, using its original text:
                // recommended 3.0 over minimum 2.0 shows the recommended text.
                string requiredVersion = recommendedVersion > minimumVersion ? recommendedVersionText : minimumVersionText;
                App.Dialogs.ShowMessage(Localization.GetText(DecodeText("¹\u009Epyp\u007Fz\u0008cQL\u0014,\"$7\n\u0002!\u001FðýæäøÀ", ""), 0, false), Localization.GetText(DecodeText("", ""), 1, new string[] { requiredVersion }));
                return false;
            }

            // A brain the user has not already accepted opens the upgrade dialog, and only the
            // answer equal to the expected localized label lets it open; accepted brains pass
            // without asking.
            if (!App.Settings.AcceptedBrainIds.Contains(brainId))
            {
                var dialog = new BrainUpgradeDialog(brainId, minimumVersionText);
                return dialog.ShowModal(MainWindow) == Localization.GetText(DecodeText("", "\u009B]Uvé§\\[P"), 0, false);
            }
            return true;
        }

        /// <summary>
        /// Replays the pending session. Full screen is never restored as a window state; with the
        /// custom title bar a saved minimized state is applied only after a 2000 ms delay. Each tab
        /// state then opens a selector, inbox or brain tab, and a brain whose silent version check
        /// fails gets a selector tab instead. Brain tabs get their splitter, panel, zoom,
        /// visibility and selection settings back after the brain is loaded.
        /// </summary>
        private void RestoreSession()
        {
            if (PlatformInfo.UsesCustomTitleBar)
            {
                if (_pendingSessionState.WindowState == WindowState.Minimized)
                {
                    UiHelper.Delay(2000, () =>
                    {
                        base.WindowState = WindowState.Minimized;
                        return false;
                    });
                }
                else if (_pendingSessionState.WindowState != WindowState.FullScreen)
                {
                    base.WindowState = _pendingSessionState.WindowState;
                }
            }
            else if (_pendingSessionState.WindowState != WindowState.FullScreen)
            {
                base.WindowState = _pendingSessionState.WindowState;
            }

            // A session without tabs still gets one brain-selector tab.
            if (_pendingSessionState.Tabs.Count == 0)
                OpenTab(App.ActiveUserId, false);

            foreach (TabSessionState tabState in _pendingSessionState.Tabs)
            {
                if (tabState.SelectBrain && !tabState.IsInboxTab)
                {
                    OpenTab(tabState.UserId, false);
                }
                else if (tabState.IsInboxTab)
                {
                    OpenInboxTab(tabState.UserId);
                }
                else if (!CheckBrainVersion(tabState.Brain.OwnerUserId, tabState.BrainId, true))
                {
                    OpenTab(tabState.UserId, false);
                }
                else
                {
                    // The saved per-brain view state goes to OpenTab, while the panel and splitter
                    // layout below is applied to the view once the tab exists.
                    var content = (BrainTabContent)OpenTab(tabState.Brain, tabState.PlexPersistentUserState, tabState.UserId, true).Content;
                    BrainView view = content.BrainView;
                    Brain brain = view.Brain;
                    view.MainSplitter.Orientation = tabState.MainSplitterIsHorizontal ? SplitterSettings.SplitterOrientation.Horizontal : SplitterSettings.SplitterOrientation.Vertical;
                    view.MainSplitter.Position = tabState.MainSplitterPosition;
                    if (tabState.MainSplitterState == SplitterSettings.SplitterState.Collapsed)
                        view.MainSplitter.Collapse();
                    else if (tabState.MainSplitterState == SplitterSettings.SplitterState.Expanded)
                        view.MainSplitter.Expand();

                    if (tabState.MainSplitterSwapped)
                    {
                        if (PlatformInfo.UsesCustomTitleBar)
                        {
                            // On custom title-bar platforms the swap is queued with a zero delay
                            // instead of running inside this call.
                            UiHelper.Delay(0, () =>
                            {
                                view.MainSplitter.Swap();
                                return false;
                            });
                        }
                        else
                        {
                            view.MainSplitter.Swap();
                        }
                    }

                    view.RightPanelIsOpen = tabState.RightPanelIsOpen;
                    view.RightPanelSplitter.Position = tabState.RightPanelSpitterPosition;
                    view.RightPanelSelectedTab = tabState.RightPanelSelectedTab;
                    view.TimelineIsOpen = tabState.TimelinePanelIsOpen;
                    brain.NotesZoomRatio = tabState.NotesEditorTextZoomRatio;
                    if (tabState.ShowForgottenThoughts)
                    {
                        brain.SetShowForgotten(true);
                        view.ShowsForgottenThoughts = true;
                    }
                    if (tabState.ShouldHidePrivateThoughts)
                        brain.SetHidePrivate(true);
                    // Selection is applied last, after the forgotten and private visibility flags
                    // have been set on the brain.
                    if (tabState.SelectedThoughtIds != null && tabState.SelectedThoughtIds.Count != 0)
                        brain.Selection.SelectIds(tabState.SelectedThoughtIds, false, true);
                }
            }

            // Each opened tab becomes selected, so an index of -1 or past the end leaves the last
            // restored tab selected.
            if (_pendingSessionState.SelectedTabIndex > -1 && _pendingSessionState.SelectedTabIndex < TabHost.Tabs.Items.Count)
                TabHost.SelectTab(TabHost.Tabs.Items[_pendingSessionState.SelectedTabIndex], true);

            _pendingSessionState = null;
        }

        /// <summary>
        /// Branches on SelectBrain first: only when it is set does IsInboxTab choose between an
        /// inbox and a selector tab. Otherwise the brain is opened and its saved layout applied,
        /// without the CheckBrainVersion step RestoreSession uses, and the session save is
        /// scheduled at the end.
        /// </summary>
        public void RestoreTab(TabSessionState tabState)
        {
            if (tabState.SelectBrain)
            {
                if (tabState.IsInboxTab)
                    OpenInboxTab(tabState.UserId);
                else
                    OpenTab(tabState.UserId, false);
            }
            else
            {
                var content = (BrainTabContent)OpenTab(tabState.Brain, tabState.PlexPersistentUserState, tabState.UserId, true).Content;
                BrainView view = content.BrainView;
                Brain brain = view.Brain;
                view.MainSplitter.Orientation = tabState.MainSplitterIsHorizontal ? SplitterSettings.SplitterOrientation.Horizontal : SplitterSettings.SplitterOrientation.Vertical;
                view.MainSplitter.Position = tabState.MainSplitterPosition;
                if (tabState.MainSplitterState == SplitterSettings.SplitterState.Collapsed)
                    view.MainSplitter.Collapse();
                else if (tabState.MainSplitterState == SplitterSettings.SplitterState.Expanded)
                    view.MainSplitter.Expand();

                if (tabState.MainSplitterSwapped)
                {
                    if (PlatformInfo.UsesCustomTitleBar)
                    {
                        UiHelper.Delay(0, () =>
                        {
                            view.MainSplitter.Swap();
                            return false;
                        });
                    }
                    else
                    {
                        view.MainSplitter.Swap();
                    }
                }

                view.RightPanelIsOpen = tabState.RightPanelIsOpen;
                view.RightPanelSplitter.Position = tabState.RightPanelSpitterPosition;
                view.TimelineIsOpen = tabState.TimelinePanelIsOpen;
                view.RightPanelSelectedTab = tabState.RightPanelSelectedTab;
                brain.NotesZoomRatio = tabState.NotesEditorTextZoomRatio;
                if (tabState.ShowForgottenThoughts)
                {
                    brain.SetShowForgotten(true);
                    view.ShowsForgottenThoughts = true;
                }
                if (tabState.ShouldHidePrivateThoughts)
                    brain.SetHidePrivate(true);
                if (tabState.SelectedThoughtIds != null && tabState.SelectedThoughtIds.Count != 0)
                    brain.Selection.SelectIds(tabState.SelectedThoughtIds, false, true);
            }
            SessionStore.ScheduleSave();
        }

        protected override void OnBecomeKey()
        {
            base.OnBecomeMain();
        }

        /// <summary>
        /// Re-activates the main window's brain view and refreshes the presentation window when one
        /// is open.
        /// </summary>
        public static void RefreshActiveViews()
        {
            if (MainWindow?.BrainView != null)
                MainWindow.BrainView.Activate();

            PresentationWindow.Current?.Refresh();
        }

        public bool HasModalDialog { get { return ModalDialog != null; } }

        /// <summary>
        /// Makes this window the one the static Current* members resolve through and syncs the
        /// active user id with its selected tab's user. The menu state and title bar are refreshed,
        /// and the brain views of the other windows are activated as well.
        /// </summary>
        protected override void OnBecomeMain()
        {
            MainWindow = this;
            if (TabHost.SelectedTab != null)
                App.ActiveUserId = (TabHost.SelectedTab.Content as BrainTabContent).UserId;
            MenuState.Update(this);

            _titleBar.QueueDraw();

            foreach (var window in _windows)
            {
                if (MainWindow != window && window.BrainView != null)
                {
                    window.BrainView.Activate();
                }
            }
        }

        public static int WindowCount { get { return _windows.Count; } }

        /// <summary>
        /// A HashSet ignores duplicates, so each user id is stored once however many tabs are
        /// opened for it.
        /// </summary>
        public static void MarkUserUsed(Guid userId)
        {
            if (_usedUserIds.Contains(userId))
                return;

            _usedUserIds.Add(userId);
        }

        /// <summary>
        /// Opens a brain-selector tab with a localized title and selects it. Every tab opener first
        /// records the user and commits the pending edit in the main window's brain view, before
        /// the new tab takes the selection, and schedules a session save at the end.
        /// </summary>
        public BrainTab OpenTab(
            Guid userId,
            bool showWelcome = false)
        {
            MarkUserUsed(userId);
            CommitCurrentEdit();

            var content = new BrainTabContent(userId, true, showWelcome);

            var tab = TabHost.AddTab(Localization.GetText(DecodeText("æÙÓÐ®\u008B§¦¨Í¨\u0083\u0099ii}", "%ÍnCü"), 0, false), content, BrainState.None);
            TabHost.SelectedTab = tab;

            content.Activate();
            SessionStore.ScheduleSave();
            return tab;
        }

        /// <summary>
        /// Same order as the selector tab, but the content is created as a non-selector and
        /// switched to the user's inbox before the tab is added.
        /// </summary>
        public BrainTab OpenInboxTab(
            Guid userId)
        {
            MarkUserUsed(userId);
            CommitCurrentEdit();

            var content = new BrainTabContent(userId, false, false);
            content.ShowInbox(userId);

            var tab = TabHost.AddTab(Localization.GetText(DecodeText("ù®¦»³³\u0090½\u009B\u009Cv&Nry\nb\\[/?", ""), 0, false), content, BrainState.None);
            TabHost.SelectedTab = tab;

            content.Activate();
            SessionStore.ScheduleSave();
            return tab;
        }

        /// <summary>
        /// The tab starts with an empty title and the brain's state. With select false the new tab
        /// is selected and then the previous one reselected, so the visible tab does not change.
        /// The brain is loaded with the given view state (null for a fresh view), the state is
        /// applied and the content activated, and the menu is updated for the window the content
        /// reports as its parent.
        /// </summary>
        public BrainTab OpenTab(
            BrainInfo brain,
            ViewState viewState,
            Guid userId, bool select = true)
        {
            MarkUserUsed(userId);
            CommitCurrentEdit();

            var content = new BrainTabContent(userId, false, false);

            var tab = TabHost.AddTab("", content, brain.State);
            if (select)
                TabHost.SelectedTab = tab;
            else
            {
                var previousTab = TabHost.SelectedTab;
                TabHost.SelectedTab = tab;
                TabHost.SelectedTab = previousTab;
            }

            content.LoadBrain(brain, viewState);
            content.ApplyState();
            content.Activate();

            MenuState.Update(content.ParentWindow as BrainWindow);
            SessionStore.ScheduleSave();

            return tab;
        }

        /// <summary>
        /// Uses the static CurrentBrainView, so the edit committed is the main window's, not
        /// necessarily this window's.
        /// </summary>
        private void CommitCurrentEdit()
        {
            if (CurrentBrainView != null)
                CurrentBrainView.Editor.CommitEdit();
        }

        /// <summary>
        /// Adds a tab created elsewhere to this window's tab host and selects it.
        /// </summary>
        public void AttachTab(BrainTab tab)
        {
            TabHost.AttachTab(tab);
            TabHost.SelectedTab = tab;
        }

        /// <summary>
        /// Acts on the main window's tab host, not this window's; the check only requires this
        /// window to still be registered. While a tab is being previewed, the anchor tab is closed
        /// instead of the previewed one.
        /// </summary>
        public void CloseCurrentTab()
        {
            if (_windows.Contains(this))
            {
                (MainWindow.TabHost.IsPreviewing ? MainWindow.TabHost.AnchorTab : MainWindow.TabHost.SelectedTab).Close();
            }
        }

        /// <summary>
        /// Iterates over a copy because closing tabs changes the collection. The kept tab is the
        /// main window's selected tab, or its anchor tab while previewing; in that case a selected
        /// tab that is about to be closed hands the selection to the anchor first.
        /// </summary>
        public void CloseOtherTabs()
        {
            foreach (var tab in new List<BrainTab>(TabHost.Tabs.Items))
            {
                var keptTab = MainWindow.TabHost.SelectedTab;
                if (MainWindow.TabHost.IsPreviewing)
                {
                    keptTab = MainWindow.TabHost.AnchorTab;
                    if (tab == TabHost.SelectedTab)
                        TabHost.SelectTab(keptTab, true);
                }
                if (tab != keptTab)
                    tab.Close();
            }
        }

        /// <summary>
        /// Hides the base member and goes straight to OnClosed, which disposes the window.
        /// </summary>
        public void Close()
        {
            OnClosed();
        }

        /// <summary>
        /// Closes the app popup, saves or schedules the session, releases all tab contents and
        /// unregisters the window. Closing the last window stores its restore bounds, flushes brain
        /// files and, on Windows outside a set close, exits the app; MainWindow is cleared if it
        /// pointed here and the window is then disposed.
        /// </summary>
        protected override void OnClosed()
        {
            if (App.Popup != null)
            {
                App.Popup.Close();
                App.Popup = null;
            }

            // Save the settings right away when the last window closes
            if (PlatformInfo.IsWindows && !_closingAsSet && !App.IsQuitting && _windows.Count == 1 && TabHost != null && TabHost.PendingChanges != 0)
                SessionStore.SaveNow();
            else
                SessionStore.ScheduleSave();

            // TabHost is null for a window whose construction was aborted.
            if (TabHost != null)
                foreach (var tab in TabHost.Tabs.Items)
                    (tab.Content as BrainTabContent).Release();

            MenuState.Update(this);
            _windows.Remove(this);

            if (_windows.Count == 0)
            {
                App.Settings.LastWindowBounds = UiHelper.FromRectangle(RestoreBounds);

                App.Services.Get<BrainFiles>().Flush();

                if (PlatformInfo.IsWindows && !_closingAsSet)
                    App.Exit(false, true, true, true, true);
            }

            if (MainWindow == this)
                MainWindow = null;

            App.Services.Get<WindowTracker>().Refresh();

            Dispose();
        }

        public static void CloseWindowsForUser(Guid userId) { CloseWindows(userId, true); }
        public static void CloseAllWindows(bool closingAsSet) { CloseWindows(null, closingAsSet); }
        /// <summary>
        /// Works on a copy of the list because each Close removes a window. A null user id closes
        /// every window; otherwise only windows whose current user matches are closed.
        /// CloseWindowsForUser passes closingAsSet true, so closing a user's last window does not
        /// exit the app. The flag is cleared once the loop ends.
        /// </summary>
        private static void CloseWindows(Guid? userId, bool closingAsSet)
        {
            List<BrainWindow> windows = new List<BrainWindow>(_windows);

            _closingAsSet = closingAsSet; // Flag the windows are closing as a set

            foreach (var window in windows)
            {
                if (userId != default(Guid?) && window.CurrentUserId != userId) continue;
                window.Close();
            }

            _closingAsSet = false;
        }

        /// <summary>
        /// Every move or resize closes popups and schedules a session save.
        /// </summary>
        protected override void OnBoundsChanged(BoundsChangedEventArgs e)
        {
            base.OnBoundsChanged(e);

            App.Platform.ClosePopups();

            // With the custom title bar full screen is a maximized window, so once the main window
            // is no longer maximized full screen is switched off.
            if (PlatformInfo.UsesCustomTitleBar && _isFullScreen && MainWindow.WindowState != WindowState.Maximized)
                IsFullScreen = false;

            // Restore bounds are taken only from a Normal, non-snapped window, and normal bounds
            // reported at (-32000, -32000) are not recorded.
            if (base.WindowState == WindowState.Normal && !IsSnapped)
            {
                var normalBounds = App.Platform.GetNormalBounds(this);
                if (!(normalBounds.X == -32000 && normalBounds.Y == -32000))
                    RestoreBounds = normalBounds;
            }

            SessionStore.ScheduleSave();
        }

        /// <summary>
        /// Maps the screen rectangle of each window's tab strip to its window, skipping windows
        /// with zero opacity; when two strips have the same rectangle the later window wins.
        /// </summary>
        public static Dictionary<Rectangle, BrainWindow> GetTabStripBounds()
        {
            var result = new Dictionary<Rectangle, BrainWindow>();
            foreach (var window in _windows)
            {
                if (window.Opacity == 0)
                    continue;

                TabStrip tabs = window.TabHost.Tabs;
                var tabsBounds = App.Platform.GetScreenBounds(tabs);
                result[tabsBounds] = window;
            }
            return result;
        }

        public bool IsSnapped { get { return App.Platform.IsSnapped(this); } }

        /// <summary>
        /// Lets the platform maximize the window and schedules a session save.
        /// </summary>
        public void Maximize()
        {
            App.Platform.Maximize(this);
            SessionStore.ScheduleSave();
        }

        public void Zoom()
        {
            App.Platform.Zoom(this);
        }

        /// <summary>
        /// Shows the thought in the presentation window when one is open, otherwise activates it in
        /// the brain. Failures are rethrown when handleErrors is false. A local brain whose storage
        /// is marked corrupt gets a reset-or-cancel question, and a reset keeps the thought id;
        /// every other failure ends in a generic message.
        /// </summary>
        public static void OpenThought(Brain brain, Guid thoughtId, bool handleErrors = true)
        {
            try
            {
                var presentation = PresentationWindow.Current;
                if (presentation != null)
                    presentation.ShowThought(brain.GetThought(thoughtId).Thought, false);
                else
                    brain.ActivateThought(thoughtId, true, null);
            }
            catch (Exception)
            {
                if (!handleErrors)
                    throw;

                if (brain.Info.State == BrainState.Local)
                {
                    var storageInfo = App.BrainStorage.GetInfo(brain.Info);
                    if (storageInfo != null && storageInfo.IsCorrupt)
                    {
                        string title = Localization.GetText(DecodeText("ÔÅÔÝÔÛ¦ä\u0082¡±\u0085¹\u009B½jduLwIXSS6", "Þ¿\\\u009E¯¾"), 0, false);
                        string message = Localization.GetText(DecodeText("¾\u009Fqzqp{\u000B\u007FJT\"\u001C \u00104\n\u000F&\u0011ïòéýè", "¦\\±?}@"), 1, false);
                        string resetOption = Localization.GetText(DecodeText("RbjQC]\u0014\u00121!5", "°\u0087y^K\u001FCôN»sÇ\u009D"), 0, false);
                        string cancelOption = Localization.GetText(DecodeText("x4<;93J(\u0013\u0017ãââ", ""), 0, false);

                        var answer = App.Dialogs.Ask(title, message, new string[] { resetOption, cancelOption });
                        if (answer == resetOption)
                        {
                            App.BrainStorage.Reset(brain.Info, false, false, thoughtId);
                        }
                        return;
                    }
                }

                App.Dialogs.ShowMessage(Localization.GetText(DecodeText("", ""), 0, false), Localization.GetText(DecodeText("ÿÜ³´¯²¹Í®\u0094\u008Btn`thJE_lW)833\u0016'\u001F\u00038êùýþ", ""), 1, false));
            }
        }

        /// <summary>
        /// Only URLs with the brain prefix are handled: the prefix is removed and the remainder
        /// goes to LinkHandler, whose result is returned; any other URL returns false.
        /// </summary>
        public static bool TryOpenBrainUrl(string url)
        {
            if (url.StartsWith(Brain.UrlPrefix))
            {
                url = url.Substring(Brain.UrlPrefix.Length);
                return LinkHandler.Open(url);
            }
            return false;
        }

        /// <summary>
        /// Collects the brain views from every tab of every window; Guid.Empty matches all brains,
        /// which SaveAllNotes relies on.
        /// </summary>
        public static List<BrainView> GetBrainViews(Guid brainId)
        {
            List<BrainView> views = new List<BrainView>();
            foreach (var window in Windows)
            {
                foreach (var tab in window.TabHost.Tabs.Items)
                {
                    var content = tab.Content as BrainTabContent;
                    if (content != null && content.BrainView != null)
                    {
                        if (brainId == Guid.Empty || content.BrainView.Brain.Id == brainId)
                        {
                            views.Add(content.BrainView);
                        }
                    }
                }
            }
            return views;
        }

        /// <summary>
        /// Collects the brain selectors from every tab of every window.
        /// </summary>
        public static List<BrainSelectorView> GetBrainSelectors()
        {
            List<BrainSelectorView> selectors = new List<BrainSelectorView>();
            foreach (var window in Windows)
            {
                foreach (var tab in window.TabHost.Tabs.Items)
                {
                    var content = tab.Content as BrainTabContent;
                    if (content != null && content.BrainSelector != null)
                        selectors.Add(content.BrainSelector);
                }
            }
            return selectors;
        }

        /// <summary>
        /// Saves the notes panel of every open brain view, forcing the save when requested.
        /// </summary>
        public static void SaveAllNotes(bool force = false)
        {
            foreach (var view in GetBrainViews(Guid.Empty))
            {
                view.NotesPanel.Save(force);
            }
        }

        /// <summary>
        /// Forces a notes save only after more than five seconds without user activity.
        /// </summary>
        public static void SaveAllNotesIfIdle()
        {
            if (MenuState.IdleTime.TotalSeconds > 5)
                SaveAllNotes(true);
        }

        /// <summary>
        /// A single archive file opens the import dialog for the main window's current brain, and a
        /// single attachment file is first checked by loading it, then imported into the current
        /// brain, or a message is shown when no brain is open. Other single files and any
        /// multi-file drop go to ImportFiles. Extensions are compared without regard to case.
        /// </summary>
        public static void OpenFiles(string[] files)
        {
            var brain = (MainWindow?.TabHost?.SelectedTab.Content as BrainTabContent)?.BrainView?.Brain;

            if (files.Length == 1)
            {
                var fileName = files[0];

                var extension = Path.GetExtension(fileName);

                if (extension.Equals(BrainFiles.ArchiveExtension, StringComparison.OrdinalIgnoreCase))
                {
                    var importDialog = new ArchiveImportDialog(brain);
                    importDialog.SetFile(fileName);
                    importDialog.ShowModal(MainWindow);
                }
                else if (extension.Equals(BrainFiles.AttachmentExtension, StringComparison.OrdinalIgnoreCase))
                {
                    if (AttachmentFile.TryLoad(fileName) == null)
                    {
                        App.Dialogs.ShowMessage(Localization.GetText(DecodeText("", ""), 0, false), Localization.GetText(DecodeText("qU\"&>?q$\u001F\u0015\u0012ìÝøòóÀ\u0082úÔ·©£¿¹¦\u0099\u0093\u0090o\\gspAm[U%", "Ì>HáG\u001A,"), 0, false));
                        return;
                    }

                    if (brain != null)
                    {
                        var attachmentDialog = new AttachmentImportDialog(brain, AttachmentImportDialog.Mode.Import, null);
                        attachmentDialog.ShowModal(MainWindow);
                    }
                    else
                        App.Dialogs.ShowMessage(Localization.GetText(DecodeText("û¯¬¸´\u0085Ç²\u0085\u009Foc@sGDU\u0019j,8??", "[x\u0094W-"), 0, false), Localization.GetText(DecodeText("\u008A¼½\u008F\u0085\u0096ÖBuo|rwBTUZh\u0008,/\u0007\u001B\u001E\u0016\u0012Ñäö÷ÄÿÎÅü\u00A0¯·½", "à¼\n'\u0080"), 0, false));
                }
                else
                {
                    ImportFiles(files);
                }
            }
            else
            {
                ImportFiles(files);
            }
        }

        /// <summary>
        /// Imports only for a real current user; a missing user or the inbox user gets a message
        /// instead. Success shows a notification whose text depends on the file count, failure
        /// shows an error message.
        /// </summary>
        private static void ImportFiles(string[] files)
        {
            var userId = MainWindow?.CurrentUserId;
            if (!userId.HasValue || userId.Value == Connection.InboxUserId)
            {
                App.Dialogs.ShowMessage(Localization.GetText(DecodeText("£\u009F\u009Ao\u007F [svYTJ~0,=7\u0003\u000B\u001C\u0012;÷þüè", "\"\"äÁ!°\u008D¬"), 0, false), Localization.GetText(DecodeText("", ""), 1, false));
                return;
            }

            if (App.FileImport.ForUser(userId.Value).Import(ImportMode.OpenFiles, files).IsSuccessful())
            {
                string text = files.Length > 1
                    ? Localization.GetText(DecodeText("¤\u009A\u0099lr?QkC@Gz&-53\n\n.\u0001\u001BèæÍùå", "Á.«R\u001BPÖ»"), new string[] { files.Length.ToString(DecodeText("Ò\u0093", "øÂ\u001AÆ5½?\nÜ")) })
                    : Localization.GetText(DecodeText("&\u0018\u001Fëó¼ÐÔÂÃôØ§¯µ\u008C°¤\u009F\u0095\u0092mH~`", "IM\u0014Ä-¯Á\u008BK©Éà"), 0, false);
                App.Dialogs.ShowNotification(Notification.Create(text, userId.Value, Notification.Kind.Success, NotificationAction.None));
            }
            else
            {
                App.Dialogs.ShowMessage(Localization.GetText(DecodeText("\u0085½¸\u008E\u0090Á°\u009Cl`v~uGnRY", "\u0012yöJÀ67F\u001B\u00ADÒjÇ\u0096ò"), 0, false), Localization.GetText(DecodeText("e]X.0a\u0010<\r\u0007\u0017\u001DÔèÏñø", ""), 1, false));
            }

            // Debounces CompleteImport: every call stamps the time, and each delayed callback
            // completes only when two seconds have passed since the latest stamp. With calls at 0
            // s and 1 s, the first callback at 2.1 s sees 1.1 s and does nothing, and the second
            // at 3.1 s sees 2.1 s and completes.
            _lastImportTime = DateTime.UtcNow;
            UiHelper.Delay(2100, () =>
            {
                if ((DateTime.UtcNow - _lastImportTime).TotalSeconds >= 2)
                    App.FileImport.CompleteImport(userId.Value);
                return false;
            });
        }

        /// <summary>
        /// Guid.Empty from the dialog means no user was chosen and nothing changes; otherwise the
        /// main tab content switches to the chosen user, who also becomes the active user.
        /// </summary>
        public static void SwitchUser(User user)
        {
            var dialog = new UserSwitchDialog(user);
            dialog.ShowModal(MainWindow);
            if (dialog.SelectedUserId != Guid.Empty)
            {
                MainTabContent.SelectUser(dialog.SelectedUserId);
                App.ActiveUserId = dialog.SelectedUserId;
            }
        }

        /// <summary>
        /// Parses the link into a kind plus brain and thought ids and returns whether it was
        /// handled.
        /// </summary>
        public static bool OpenExportLink(string url)
        {
            Guid brainId = default(Guid), thoughtId = default(Guid);
            LinkKind kind = LinkParser.Parse(url, ref brainId, ref thoughtId);
            switch (kind)
            {
                case LinkKind.ShowApp:
                case LinkKind.ShowBrainList:
                case LinkKind.ReplaceWithBrainList:
                    {
                        // For app and brain-list links, a window is created when none is main, and
                        // a missing or inbox user is replaced by the default user.
                        if (MainWindow == null)
                            CreateForUser(null);

                        var userId = MainWindow.CurrentUserId;
                        if (!userId.HasValue || userId.Value == Connection.InboxUserId)
                            SwitchUser(App.Accounts.GetUsers().Single(user => user.Id == User.DefaultUserId));

                        var window = MainWindow;
                        window.Present();
                        // ShowApp only brings the window forward; list links stop here too when a
                        // brain selector is already current. Otherwise ReplaceWithBrainList closes
                        // the current tab first, and a selector tab is opened if none is current.
                        if (kind == LinkKind.ShowApp || CurrentBrainSelector != null)
                            return true;

                        if (kind == LinkKind.ReplaceWithBrainList)
                            window.CloseCurrentTab();

                        if (CurrentBrainSelector == null)
                            window.OpenTab(App.ActiveUserId, false);
                        return true;
                    }
                case LinkKind.BrainThought:
                    {
                        BrainInfo pendingBrain;
                        // A window comes back when the brain is open or could be opened, and the
                        // thought is then shown in it; a downloading brain comes back through
                        // pendingBrain instead.
                        var window = FindOrOpenBrain(brainId, thoughtId, out pendingBrain);
                        if (window != null)
                        {
                            OpenThought(window.BrainView.Brain, thoughtId, true);
                            return true;
                        }

                        if (pendingBrain != null)
                        {
                            string title = Localization.GetText(DecodeText("Lm|e|CN\u001C{2&';r68=6\u001EðäóúÖÌäØì\u00A0¡¼®\u0084ª\u009D\u0097\u0094k", ""), 0, false);
                            string message = Localization.GetText(DecodeText("lM\\E\\#.|\u001B\u0012\u0006\u0007\u001BRÖØÝÖþÐÄÓÚ¶¬\u0084¸\u008C\u0080\u0081\u009C\u008EgKbvwK", "~tz³i\u000F®yzd4"), 1, false);
                            string webOption = Localization.GetText(DecodeText("kBXI6)!t.\u0018\n\u0018", "¡\u0012c\u0012ÚH"), 0, false);
                            string resetOption = Localization.GetText(DecodeText("ÂòúáóÍ\u0084õ×È¨¡»º\u0086", "ãAèr9Ü\u0014\u009B0"), 0, false);
                            string cancelOption = Localization.GetText(DecodeText("\u0081¿¥¬°\u0088Ã·\u009Amitt", "|\u0017*\u0006"), 0, false);

                            // For a brain still downloading the user can reset local storage for
                            // it, open it on the web, or cancel, and only cancel returns false.
                            string answer = App.Dialogs.Ask(title, message, new string[] { resetOption, webOption, cancelOption });
                            if (answer == resetOption)
                            {
                                App.BrainStorage.Reset(pendingBrain, false, false, thoughtId);
                                Log.Info(Logging.LogText.Format(DecodeText("¶\u0096vfcy|@B\\^`\u0005<45\rJ", ":álja") + $"{brainId}" + DecodeText("wNI", ""), Array.Empty<object>()), 1097);
                            }
                            else if (answer == webOption)
                            {
                                var connection = App.Accounts.Connections.SingleOrDefault(candidate => candidate.UserId == pendingBrain.OwnerUserId);
                                var user = App.Accounts.GetUsers().Single(candidate => candidate.Id == connection.AccountId);
                                // The web app link is opened only when the brain's owner account
                                // is the default user; any other account is only logged.
                                if (user.Id == User.DefaultUserId)
                                {
                                    UiHelper.OpenUrl(string.Concat(User.WebAppUrl, DecodeText("\u007FVJ[W3h", "?.\u0011\u009EY!y"), brainId.ToString(), DecodeText("", "ñ®Þq\u000BoA,°Í`"), thoughtId.ToString()), true);
                                }
                                else
                                {
                                    Log.Error(Logging.LogText.Format(DecodeText("ü§£º´\u0096É\u0086\u009E\u009Bq-}u\u0002KBXI6)!z\u0003\r\u000C\u0017\u0008÷î²íÈÎÝ\u0095Õ°ê¿·«Æ\u0099\u009C\u009E#zcw{SN@R-'p20\u0001\u001C\u001C\u0013ïüµ¶", "") + user.Name, Array.Empty<object>()), 1106);
                                }
                            }
                            else
                            {
                                return false;
                            }
                            return true;
                        }

                        // An unknown brain ends in a message and a warning with the URL and both
                        // ids, yet still counts as handled.
                        string notFoundMessage = Localization.GetText(DecodeText("_|STORYm\u0008#96\u0008C!)ÎÇñá÷ÂÍÇß\u0087©¦º¸\u0080", "M\u0096cÊl\u0019Á3"), new string[] { IdFormatter.Format(brainId) });
                        App.Dialogs.ShowMessage(Localization.GetText(DecodeText("\u00A0\u0091\u0088pkv}1d_UR,g\u0005\u0005\u0012+\r\u0005<àáãÂôÐÇ×", ""), 0, false), notFoundMessage);
                        Log.Warning(Logging.LogText.Format(string.Concat(DecodeText("û²¦§»ü\u008D\u0085\u0085Øfh{{x\r\nxVI'!=?B<\";D¥", "´\u009E)='ývBm"), url, DecodeText("§ìçýÊÄ\u009CÑÛüí", "N38Í\u000F\u008D+|"), brainId.ToString(), DecodeText(";VA_BY-8~3\u0005RO", ""), thoughtId.ToString()), Array.Empty<object>()), 1117);
                        return true;
                    }
                case LinkKind.Thought:
                    // A thought link needs a brain already open in the main window; the window is
                    // brought forward unless a presentation is running.
                    if (CurrentBrain != null && CurrentBrainView != null)
                    {
                        var window = MainWindow;
                        if (PresentationWindow.Current == null)
                            window.Present();
                        OpenThought(CurrentBrain, thoughtId, true);
                        return true;
                    }
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Searches in order: the main window's current brain, the selected brain of each window,
        /// then any tab of each window, selecting that tab. Failing that, the brain lists of the
        /// active user and then of the other signed-in users are checked: a downloading brain is
        /// returned through pendingBrain with a null window, and any other is opened in a new tab
        /// of the main window or in a new window. The thought id is passed only to CreateForBrain;
        /// callers show the thought themselves.
        /// </summary>
        public static BrainWindow FindOrOpenBrain(Guid brainId, Guid? thoughtId, out BrainInfo pendingBrain)
        {
            pendingBrain = null;

            if (CurrentBrain != null && CurrentBrainView != null && CurrentBrain.Id == brainId)
            {
                var mainWindow = MainWindow;
                if (PresentationWindow.Current == null)
                    mainWindow.Present();
                return mainWindow;
            }

            foreach (var window in Windows)
            {
                if (window.BrainView != null && window.BrainView.Brain.Id == brainId)
                {
                    window.Present();
                    return window;
                }
            }

            foreach (var window in Windows)
            {
                foreach (var tab in window.TabHost.Tabs.Items)
                {
                    var content = tab.Content as BrainTabContent;
                    if (content != null && content.BrainView != null && content.BrainView.Brain.Id == brainId)
                    {
                        window.TabHost.SelectedTab = tab;
                        window.Present();
                        return window;
                    }
                }
            }

            List<Guid> userIds = new List<Guid> { App.ActiveUserId };
            userIds.AddRange(
                from connection in App.Accounts.Connections where connection.UserId != App.ActiveUserId && connection.IsSignedIn select connection.UserId);
            foreach (Guid userId in userIds)
            {
                BrainInfo brain = App.Accounts.GetBrains(userId, true, true, true).SingleOrDefault(candidate => candidate.Id == brainId);
                if (brain != null)
                {
                    if (brain.State == BrainState.Downloading)
                    {
                        pendingBrain = brain;
                        return null;
                    }

                    var window = MainWindow;
                    if (window != null)
                    {
                        window.Present();
                        window.OpenTab(brain, null, userId, true);
                        return window;
                    }

                    return CreateForBrain(brain, thoughtId, null);
                }
            }
            return null;
        }

        /// <summary>
        /// Vertical offset of the tab host inside the title bar: 0 in full screen, 12 with the
        /// custom title bar, 6 otherwise. Title-bar double clicks only count above this offset.
        /// </summary>
        public int TabStripOffset { get { return TabHost.IsFullScreen ? 0 : (PlatformInfo.UsesCustomTitleBar ? 12 : 6); } }

        public TabHost TabHost { get; private set; }
        public TitleBar TitleBar { get { return _titleBar; } }
        /// <summary>
        /// Horizontal start of the tab strip: the logo width plus 60.
        /// </summary>
        public int TabStripLeft { get { return _logoWidth + 60; } }

        /// <summary>
        /// The title bar is the root container and the tab host its child. With the custom title
        /// bar the platform hook forwards pointer events and the tab region, and double clicks are
        /// detected here; otherwise the title bar simply becomes the window content under the app
        /// title.
        /// </summary>
        private void InitializeComponents()
        {
            Padding = new Xwt.WidgetSpacing(0, 0, 0, 0);

            // Images are loaded only for the first window and kept in statics for later windows.
            if (_logoImage == null)
            {
                _logoImage = UiHelper.LoadImage(DecodeName("°\u0083\u0097»sifx3`NAR4(>{\u0015\u000E\u000B\u0016\u001D\u000C¨ÎûéÌÌÂûÑ¢£ýª\u008F\u008F", "\u001D ÖÐD¡&ä"), false);
                _titleImage = UiHelper.LoadImage(App.UseDarkImages ? DecodeName("ÞùýÝÔÌÝÕì\u008Dµ¤µ\u0091\u0083\u0083ÔKdqp{V\u0002pU3&*$\u0011\u000B\u000C\u001D1éàæÑýÑÁ\u009FÈÑ¡", "è\u0008ÌÌ2j©\u009Bì±?ì") : DecodeName("£\u0096cOfzKG\u001Es[6''5\u0011F&\u001B\u001Cãîá·ãÈÜÛÙ±\u0086¾¿°®\u0084\u0093\u0093-z\u007F\u007F", ""), false);
                _menuImage = UiHelper.LoadImage(DecodeName("\u0088\u008B\u008F³\u008Aan`;XFYZLP6c\u001D6\u0003\u000E\u0015\u0004PÌâñõÙáÌÙÓê»¼¾", ""), false);
                _iconImage = UiHelper.LoadImage(DecodeName("", "¹Ó\u008FMÄöÅ"), true);
            }

            _logoWidth = (int)_logoImage.Width + 4;

            _titleBar = new TitleBar(
                this,
                _logoImage,
                _titleImage,
                _menuImage,
                _iconImage);
            _titleBar.WidthRequest = MinimumWidth;
            _titleBar.HeightRequest = MinimumHeight;

            TabHost = new TabHost(this);

            _titleBar.AddChild(TabHost);
            _titleBar.BoundsChanged += OnTitleBarBoundsChanged;
            // Keeps the latest Normal-state bounds for ToggleMinimized.
            BoundsChanged += (sender, e) =>
            {
                if (base.WindowState == WindowState.Normal)
                    _normalBounds = ScreenBounds;
            };
            if (PlatformInfo.UsesCustomTitleBar)
            {
                // A press finds the title-bar widget under the point and forwards it; later moves
                // and the release go to the same widget until the release clears it. Coordinates
                // become widget-local by subtracting the widget's screen origin. Returning true
                // tells the hook the event was handled; a press over no widget and any move or
                // release without a pressed widget return false.
                Func<PointerEventKind, double, double, PointerButton, bool> handlePointer = (kind, x, y, button) =>
                {
                    if (kind == PointerEventKind.Pressed)
                    {
                        _pressedWidget = LayoutHelper.FindWidget(_titleBar, x, y);

                        if (_pressedWidget != null)
                        {
                            var widgetBounds = App.Platform.GetScreenBounds(_pressedWidget.Element);
                            x -= widgetBounds.X;
                            y -= widgetBounds.Y;

                            var pressedArgs = new ButtonEventArgs();
                            pressedArgs.X = x;
                            pressedArgs.Y = y;
                            pressedArgs.Button = button;
                            _pressedWidget.OnButtonPressed(_pressedWidget, pressedArgs);
                            return true;
                        }
                        return false;
                    }

                    if (_pressedWidget == null) return false;

                    var bounds = App.Platform.GetScreenBounds(_pressedWidget.Element);

                    x -= bounds.X;
                    y -= bounds.Y;

                    if (kind == PointerEventKind.Released)
                    {
                        var releasedArgs = new ButtonEventArgs();
                        releasedArgs.X = x;
                        releasedArgs.Y = y;
                        releasedArgs.Button = button;

                        _pressedWidget.OnButtonReleased(_pressedWidget, releasedArgs);
                        _pressedWidget = null;
                    }
                    else
                    {
                        var movedArgs = new MouseMovedEventArgs(DateTime.Now.Ticks, x, y);
                        _pressedWidget.OnMouseMoved(_pressedWidget, movedArgs);
                    }
                    return true;
                };
                // Rectangle.Zero marks an empty union. Tabs at screen (200, 10, 100x30) and (300,
                // 10, 100x30) unite into (200, 10, 200x30); with the window at (150, 0) this
                // becomes (50, 10, 200x30) relative to the window, then 25 wider, 225.
                Func<Rectangle> getTabRegion = () =>
                {
                    var region = Rectangle.Zero;

                    for (int i = 0; i < TabHost.Tabs.Count; i++)
                    {
                        var tab = TabHost.Tabs.GetTab(i);
                        var tabBounds = App.Platform.GetScreenBounds(tab);
                        if (region == Rectangle.Zero)
                            region = tabBounds;
                        else
                            region = region.Union(tabBounds);
                    }

                    region.X -= ScreenBounds.X;
                    region.Y -= ScreenBounds.Y;

                    region.Width += 25;

                    return region;
                };

                App.Platform.InstallTitleBarHook(this, _titleBar, 0, 5, handlePointer, getTabRegion);

                // The hook's tab region is recomputed whenever the tab strip layout changes.
                TabHost.Tabs.LayoutChanged += (sender, e) =>
                {
                    App.Platform.UpdateTitleBarRegion(this, getTabRegion);
                };
                TabHost.Tabs.ButtonPressedHandler = _titleBar.OnTabButtonPressed;

                // Time of the previous title-bar release, per window, stored on every release
                // whatever the window state.
                long lastClickTicks = 0;
                _titleBar.ButtonReleased += (sender, e) =>
                {
                    // A double click counts only in the Normal or Minimized state, when the second
                    // release comes within DoubleClickTicks of the first and lies above the tab
                    // strip.
                    if (WindowState == WindowState.Normal || WindowState == WindowState.Minimized)
                    {
                        if (lastClickTicks > 0)
                        {
                            var elapsed = DateTime.UtcNow.Ticks - lastClickTicks;
                            if (elapsed <= DesktopConstants.DoubleClickTicks && e.Y < TabStripOffset)
                            {
                                OnTitleBarDoubleClick();
                            }
                        }
                    }
                    lastClickTicks = DateTime.UtcNow.Ticks;

                    // Each release may end a drag, so the window is pulled back into view;
                    // KeepOnScreen only moves it when the screen or its visible area changed.
                    KeepOnScreen();
                };
                base.Title = "";
            }
            else
            {
                base.Content = _titleBar;
                base.Title = DesktopConstants.AppTitle;
            }
        }

        /// <summary>
        /// Same XOR transform as DecodeText, used for the image resource names.
        /// </summary>
        private static string DecodeName(string text, string key)
        {
            char num = ((char)(((key[0] + key[1]) + key[2]) + key[3]));
            char[] data = text.ToCharArray();
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = (char)(data[i] ^ ((int)((num + (i * 7)) % 255)));
            }
            return new string(data);
        }

        /// <summary>
        /// Only the Minimize and Zoom actions from the platform do something; any other action is
        /// ignored.
        /// </summary>
        public void OnTitleBarDoubleClick()
        {
            TitleBarDoubleClickAction action = App.Platform.GetTitleBarDoubleClickAction();
            switch (action)
            {
                case TitleBarDoubleClickAction.Minimize:
                    ToggleMinimized();
                    break;
                case TitleBarDoubleClickAction.Zoom:
                    Zoom();
                    break;
            }
        }

        /// <summary>
        /// Restoring from minimized sets the saved normal bounds instead of the window state;
        /// minimizing stores the current bounds first.
        /// </summary>
        void ToggleMinimized()
        {
            if (WindowState == WindowState.Minimized)
            {
                ScreenBounds = _normalBounds;
            }
            else
            {
                _normalBounds = ScreenBounds;
                WindowState = WindowState.Minimized;
            }
        }

        /// <summary>
        /// Uses the session's bounds when a state is given, otherwise the last saved window bounds,
        /// fits them to the screens and records them as the normal bounds too.
        /// </summary>
        void ApplyInitialBounds(WindowBoundsState boundsState)
        {
            Rectangle bounds;

            if (boundsState != null)
                bounds = new Rectangle(boundsState.X, boundsState.Y, boundsState.Width, boundsState.Height);
            else
                bounds = UiHelper.ToRectangle(App.Settings.LastWindowBounds);

            bounds = FitToScreens(bounds, false);

            base.ScreenBounds = bounds;
            _normalBounds = bounds;
        }

        /// <summary>
        /// An exact overlap with another window is offset first. Bounds outside every screen are
        /// replaced by the default centered bounds, scaled by the primary screen's factor when
        /// asked, and offset again in case they now overlap.
        /// </summary>
        public Rectangle FitToScreens(Rectangle bounds, bool useScaleFactor)
        {
            // Adjust most common multi-instance problem - window appears one over another.
            bounds = AvoidOverlap(bounds);

            // Is the target window inside any of screen areas?
            if (!IsOnAnyScreen(bounds, useScaleFactor))
            {
                // No, lets center it
                bounds = GetDefaultBounds();

                if (useScaleFactor)
                {
                    // Consider screen ScaleFactor for retina displays
                    bounds = LayoutHelper.Scale(bounds, Desktop.PrimaryScreen.ScaleFactor);
                }

                // Make sure there is an offset and it isn't overlapping an existing one
                bounds = AvoidOverlap(bounds);
            }

            return bounds;
        }

        /// <summary>
        /// Empty bounds never count as on screen. The whole rectangle must fit inside one screen's
        /// visible area, inflated by 10 as a tolerance and scaled by that screen's factor when
        /// asked.
        /// </summary>
        private static bool IsOnAnyScreen(Rectangle bounds, bool useScaleFactor)
        {
            if (bounds.IsEmpty)
                return false;
            foreach (Screen screen in Desktop.Screens)
            {
                Rectangle screenArea = screen.VisibleBounds;

                if (useScaleFactor)           // are we considering ScaleFactor?
                    screenArea = LayoutHelper.Scale(screenArea, screen.ScaleFactor);

                if (screenArea.Inflate(10, 10).Contains(bounds))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Another window counts as overlapping when its origin is less than 2 away, squared
        /// distance under 4, and its size is the same. Each hit moves the bounds by 30 on both axes
        /// and rescans all windows: with 800x600 windows at (100, 100) and (130, 130), a request at
        /// (100, 100) ends at (160, 160). The loop ends once no window matches.
        /// </summary>
        private Rectangle AvoidOverlap(Rectangle bounds)
        {
            bool needOffset;
            do
            {
                needOffset = false;
                foreach (var window in _windows)
                {
                    if (window != this)
                    {
                        var dx = bounds.X - window.ScreenBounds.X;
                        var dy = bounds.Y - window.ScreenBounds.Y;

                        if ((dx * dx) + (dy * dy) < 4)
                        {
                            if (window.ScreenBounds.Size == bounds.Size)
                            {
                                needOffset = true;
                                break;
                            }
                        }
                    }
                }

                if (needOffset)
                {
                    bounds.X += WindowOffset;
                    bounds.Y += WindowOffset;
                }
            } while (needOffset);
            return bounds;
        }

        /// <summary>
        /// Takes 80 percent of the primary screen's visible area, at least the minimum size,
        /// centered. A 1920x1080 area at the origin gives 1536x864 at (192, 108); a 450-wide area
        /// gives the 400 minimum at X 25.
        /// </summary>
        public static Rectangle GetDefaultBounds()
        {
            Rectangle screenArea = Desktop.PrimaryScreen.VisibleBounds;

            Rectangle bounds = new Rectangle();
            bounds.Width = (int)Math.Max(screenArea.Width * 0.8f, MinimumWidth);
            bounds.Height = (int)Math.Max(screenArea.Height * 0.8f, MinimumHeight);
            bounds.X = (int)(screenArea.X + (screenArea.Width - bounds.Width) * 0.5);
            bounds.Y = (int)(screenArea.Y + (screenArea.Height - bounds.Height) * 0.5);
            return bounds;
        }

        /// <summary>
        /// Below WideLayoutThreshold the logo's space is dropped. The tab host is laid out below
        /// TabStripOffset across the full title-bar width, but only while it reports this window as
        /// its parent.
        /// </summary>
        private void OnTitleBarBoundsChanged(object sender, EventArgs e)
        {
            if (_titleBar.Bounds.Width < WideLayoutThreshold)
                _logoWidth = 0;
            else
                _logoWidth = (int)_logoImage.Width;

            if (TabHost.ParentWindow == this)
            {
                var tabBounds = new Rectangle(0, TabStripOffset, _titleBar.Bounds.Width, _titleBar.Bounds.Height - TabStripOffset);
                _titleBar.SetChildBounds(TabHost, tabBounds);
            }
            App.Platform.UpdateTitleBarLayout(_titleBar);
        }

        /// <summary>
        /// Picks the window's screen, or the primary screen when hidden, and returns early when
        /// neither the screen nor its visible area changed since the last call, or when reading
        /// them throws. Otherwise a window larger than the area is shrunk to fit it, and the
        /// position is clamped.
        /// </summary>
        public void KeepOnScreen()
        {
            var screenPrev = _currentScreen;
            var rectPrev = _visibleArea;

            if (Visible)
            {
                _currentScreen = Screen;
            }
            else
            {
                _currentScreen = null;
            }
            try
            {
                Rectangle visibleArea;
                if (_currentScreen == null)
                    visibleArea = Desktop.PrimaryScreen.VisibleBounds;
                else
                    visibleArea = _currentScreen.VisibleBounds;
                _visibleArea = visibleArea;

                if (_currentScreen == screenPrev && visibleArea == rectPrev) return;
            }
            catch (Exception exception)
            {
                Log.Warning(Logging.LogText.Format(DecodeName("", "") + $"{exception}", Array.Empty<object>()), 319);
                return;
            }

            double xNew = ScreenBounds.X,
                    yNew = ScreenBounds.Y,
                    widthNew = ScreenBounds.Width,
                    heightNew = ScreenBounds.Height;

            if (ScreenBounds.Height > _visibleArea.Height)
            {
                yNew = _visibleArea.Top;
                heightNew = _visibleArea.Height;
            }

            if (ScreenBounds.Width > _visibleArea.Width)
            {
                xNew = _visibleArea.Left;
                widthNew = _visibleArea.Width;
            }

            // X keeps the whole width inside the area. Y only keeps the top edge within the upper
            // 90 percent, so the bottom may extend below. With area (0, 0, 1920x1040) and window
            // (1800, 1000, 800x600), X becomes 1120 and Y becomes 936.
            xNew = Math.Min(xNew, _visibleArea.Right - widthNew);
            xNew = Math.Max(xNew, _visibleArea.Left);

            yNew = Math.Min(yNew, _visibleArea.Top + _visibleArea.Height * 0.9f);
            yNew = Math.Max(yNew, _visibleArea.Top);

            var newbounds = new Rectangle(xNew, yNew, widthNew, heightNew);

            App.Platform.SetBounds(this, newbounds);
        }
    }
}
