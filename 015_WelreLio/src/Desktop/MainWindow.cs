/*
 * Hosts the top-level window that holds a tabbed browser of brain tabs, and keeps the static
 * registry of all such windows together with the one that became main last. The constructor runs
 * the one-time startup checks for the first window, builds the frame and browser, and places the
 * window. The window then restores its saved tabs when it is first shown. Later calls open
 * chooser, inbox or brain tabs, and route application links, dropped files and thought requests to
 * the right window, opening a window or a brain when needed. Placement code cascades new windows
 * away from identical ones, keeps them on a screen and switches full screen per platform. Closing
 * a window removes it from the shared list, and on Windows closing the last one shuts the
 * application down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Xwt;
using Xwt.Drawing;
using WelreLio.Common;
using WelreLio.Common.Files;
using WelreLio.Common.Links;
using WelreLio.Common.Results;
using WelreLio.Diagnostics;
using WelreLio.Diagnostics.Logging;
using WelreLio.Model;
using WelreLio.Model.Cloud;
using WelreLio.Model.Views;
using WelreLio.Desktop.Updates;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Top level window holding welrelio tabs.
    /// </summary>
    public class MainWindow : Xwt.Window
    {
        /// <summary>
        /// Application-level full screen flag, set only by ApplyFullScreen; on macOS it can differ
        /// from WindowState.FullScreen until OnBoundsChanged brings the two back in step.
        /// </summary>
        bool isFullScreen;
        /// <summary>
        /// Whether the window was already in native full screen when our full screen began; leaving
        /// then does not toggle native full screen back off.
        /// </summary>
        bool wasNativeFullScreen;
        /// <summary>
        /// Captured on entering full screen so that leaving it re-maximizes the window after its
        /// bounds are restored.
        /// </summary>
        bool wasMaximized;
        /// <summary>
        /// Window bounds to return to when full screen ends on non-macOS platforms.
        /// </summary>
        Rectangle boundsBeforeFullScreen;
        /// <summary>
        /// Saved layout handed to the constructor; OnShown applies it once through RestoreState and
        /// then clears it.
        /// </summary>
        SavedWindowState restoreState;
        /// <summary>
        /// Set when MustClose reports that an update is being installed; the constructor then stops
        /// early, so the window is never registered and has no Browser, and the factory methods
        /// skip opening tabs.
        /// </summary>
        bool closingForUpdate;
        public object AttachedObject;
        /// <summary>
        /// Time of the most recent inbox import, so that each delayed sync can tell whether another
        /// import came later.
        /// </summary>
        private static DateTime lastFilesImportTime;

        /// <summary>
        /// Below this main frame width, OnMainFrameBoundsChanged sets buttonsWidth to zero.
        /// </summary>
        public const int NarrowWindowWidth = 500;
        /// <summary>
        /// Lower bound for default bounds and the initial size request of the main frame.
        /// </summary>
        public const int DefaultWidth = 400;
        public const int DefaultHeight = 525;
        /// <summary>
        /// Upper bounds that keep default windows from growing with very large screens.
        /// </summary>
        public const int MaximumDefaultWidth = 2400;
        public const int MaximumDefaultHeight = 1600;
        public const int ClosedWidth = 54;
        /// <summary>
        /// Initial value of the one-second countdown in MustClose before App.Startup.RunDeferred
        /// runs.
        /// </summary>
        public const int DelayedStartupSeconds = 10;
        /// <summary>
        /// Distance added to X and Y each time Cascade finds a window with the same size and
        /// position.
        /// </summary>
        public const int CascadeOffset = 30;

        /// <summary>
        /// Screen and visible area seen by the previous KeepOnScreen call; if both are unchanged
        /// the call returns without moving the window.
        /// </summary>
        Xwt.Screen screenForBoundsChanged;
        Rectangle visibleBoundsForBoundsChanged;
        /// <summary>
        /// Last bounds seen in normal state, kept by the BoundsChanged handler and used by
        /// ToggleMaximize to leave the maximized state.
        /// </summary>
        Rectangle savedBounds;
        MainWindowFrame mainFrame;
        /// <summary>
        /// Width reserved for the title bar buttons image; it feeds TitleBarInset and is zero in
        /// narrow windows.
        /// </summary>
        int buttonsWidth;
        /// <summary>
        /// On macOS, the title bar widget that got the last button press; moves and the release go
        /// to it until the release clears it.
        /// </summary>
        ITitleBarWidget mousePressedInChild;

        /// <summary>
        /// The window that became main last.
        /// </summary>
        public static MainWindow Current { get; private set; }

        /// <summary>
        /// Bounds of the window in normal state.
        /// </summary>
        public Rectangle NormalBounds { get; private set; }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
        /// key characters and i is the position. For example, if those characters sum to 300,
        /// character 0 is XORed with 45 and character 1 with 52. The % is applied before the ^, and
        /// XOR with the same key reverses itself.
        /// </summary>
        private static string Decode(string text, string key)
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
        /// Welrelio view of the current window.
        /// </summary>
        public static BrainView CurrentBrainView
        {
            // Resolves through Current, so it is null when no window has become main or the
            // selected tab shows no brain.
            get
            {
                if (Current == null)
                {
                    return null;
                }
                return Current.SelectedBrainView;
            }
        }

        /// <summary>
        /// Welrelio chooser of the current window.
        /// </summary>
        public static BrainChooserView CurrentChooserView
        {
            get
            {
                if (Current == null)
                {
                    return null;
                }
                return Current.SelectedChooserView;
            }
        }

        /// <summary>
        /// The user of the selected tab or null if there is none.
        /// </summary>
        public Guid? CurrentUserId
        {
            // Null when the window has no selected tab or the selected content is not a BrainTab
            // with a user.
            get
            {
                if (Browser == null || Browser.SelectedTab == null)
                {
                    return null;
                }
                if (CurrentTab != null && CurrentTab.HasUser)
                {
                    return CurrentTab.UserId;
                }
                return null;
            }
        }

        /// <summary>
        /// Read-only wrapper over the shared windows list, so callers see windows added or removed
        /// later.
        /// </summary>
        public static IReadOnlyCollection<MainWindow> Windows
        {
            get { return windows.AsReadOnly(); }
        }

        public static Advisor.AdvisorState CurrentAdvisorState
        {
            // An advisor info window takes priority over the inbox view of the current tab.
            // SingleOrDefault throws InvalidOperationException if more than one advisor or OpenAI
            // info window exists.
            get
            {
                InfoItemMainWindow item = InfoItemMainWindow.GetAll().Where(d => d is AdvisorInfoItemMainWindow || d is OpenAIInfoItemMainWindow).SingleOrDefault();
                if (item is OpenAIInfoItemMainWindow)
                {
                    return (item as OpenAIInfoItemMainWindow).AdvisorState;
                }
                if (item is AdvisorInfoItemMainWindow)
                {
                    return (item as AdvisorInfoItemMainWindow).AdvisorState;
                }
                if (CurrentInboxView != null)
                {
                    return CurrentInboxView.AdvisorState;
                }
                return null;
            }
        }

        public static Brain CurrentBrain
        {
            get
            {
                if (CurrentBrainView != null)
                {
                    return CurrentBrainView.Brain;
                }
                return null;
            }
        }

        public static InboxView CurrentInboxView
        {
            get
            {
                if (Current == null)
                {
                    return null;
                }
                return Current.SelectedInboxView;
            }
        }

        public static ThoughtSelection CurrentSelection
        {
            get
            {
                // CurrentBrain returns null without a current window or brain tab, which is why
                // the property falls back to null.
                BrainModel brain = CurrentBrain;
                if (brain == null || brain.Selection == null)
                {
                    return null;
                }
                return brain.Selection;
            }
        }

        public BrainView SelectedBrainView
        {
            // Browser is used without a null check, so this is valid only on windows whose
            // constructor ran in full.
            get
            {
                if (Browser.SelectedTab == null)
                {
                    return null;
                }
                if (CurrentTab != null)
                {
                    return CurrentTab.BrainView;
                }
                return null;
            }
        }

        /// <summary>
        /// Opens the brain for the active user rather than for the user of the current tab.
        /// </summary>
        public void OpenBrain(BrainInfo brain, bool select = true)
        {
            OpenTab(brain, null, App.ActiveUserId, select);
        }

        /// <summary>
        /// A brain that is not downloaded only shows the download dialog; nothing is opened and the
        /// session is not saved.
        /// </summary>
        public void OpenBrainInCurrentTab(BrainInfo brain)
        {
            if (brain.State == BrainState.NotDownloaded)
            {
                Dialogs.DownloadBrainDialog.Show(brain);
                return;
            }
            if (Browser.SelectedTab == null)
            {
                return;
            }
            // Replaces what the selected tab shows instead of adding a tab, then saves the session
            // so the change persists.
            CurrentTab?.ShowBrain(brain, true);
            WindowSession.Save();
        }

        /// <summary>
        /// Selected tab of the current window, used by ShowLogin to show a newly signed-in user.
        /// </summary>
        private static BrainTab ActiveTab
        {
            get
            {
                if (Current == null)
                {
                    return null;
                }
                return Current.CurrentTab;
            }
        }

        /// <summary>
        /// Dereferences SelectedTab, so callers check it for null first; the as-cast yields null
        /// for content that is not a BrainTab.
        /// </summary>
        private BrainTab CurrentTab
        {
            get
            {
                return Browser.SelectedTab.Content as BrainTab;
            }
        }

        public BrainChooserView SelectedChooserView
        {
            get
            {
                if (Browser.SelectedTab == null)
                {
                    return null;
                }
                if (CurrentTab != null)
                {
                    return CurrentTab.ChooserView;
                }
                return null;
            }
        }

        public InboxView SelectedInboxView
        {
            get
            {
                if (Browser.SelectedTab == null)
                {
                    return null;
                }
                if (CurrentTab != null)
                {
                    return CurrentTab.InboxView;
                }
                return null;
            }
        }

        /// <summary>
        /// The fullscreen boolean.
        /// </summary>
        public bool IsFullScreen
        {
            get
            {
                return isFullScreen;
            }
            // Setting the current value does nothing. Bounds and native or maximized state are
            // captured only on the way into full screen, so leaving full screen uses the values
            // from when it started.
            set
            {
                if (isFullScreen == value)
                {
                    return;
                }
                if (!isFullScreen)
                {
                    boundsBeforeFullScreen = ScreenBounds;
                    wasNativeFullScreen = WindowState == WindowState.FullScreen;
                    wasMaximized = WindowState == WindowState.Maximized;
                }
                // On Windows a maximized window is first restored to normal state before going full screen
                if (OS.IsWindows && WindowState == WindowState.Maximized && !isFullScreen)
                {
                    WindowState = WindowState.Normal;
                    Util.TimeoutInvoke(100, () =>
                    {
                        boundsBeforeFullScreen = ScreenBounds;
                        ApplyFullScreen(value);
                        return false;
                    });
                    return;
                }
                ApplyFullScreen(value);
            }
        }

        /// <summary>
        /// Performs the switch and then records it. The Browser is told first, CommandManager is
        /// refreshed, and the current brain view is relaid out for the new space.
        /// </summary>
        private void ApplyFullScreen(bool value)
        {
            Browser.IsFullScreen = value;
            if (OS.IsMac)
            {
                // macOS uses native full screen. Leaving toggles native full screen only if the
                // window was not already native full screen when our full screen began.
                if (value && WindowState != WindowState.FullScreen)
                {
                    App.WindowHelper.ToggleNativeFullScreen(this);
                }
                else if (!wasNativeFullScreen && WindowState == WindowState.FullScreen)
                {
                    App.WindowHelper.ToggleNativeFullScreen(this);
                }
            }
            else
            {
                // Other platforms hide the frame and decorations and stretch the window over the
                // screen bounds, grown by a 2×2 size so the edges lie past the screen edges.
                App.WindowHelper.SetFrameVisible(this, !value);
                Decorated = !value;
                if (value)
                {
                    ScreenBounds = Screen.Bounds.Inflate(new Size(2, 2));
                }
                else
                {
                    ScreenBounds = boundsBeforeFullScreen;
                    if (wasMaximized)
                    {
                        // Maximizing is deferred 100 ms so it takes effect after the restored
                        // bounds are applied.
                        Util.TimeoutInvoke(100, () =>
                        {
                            WindowState = WindowState.Maximized;
                            return false;
                        });
                    }
                }
            }
            isFullScreen = value;
            CommandManager.Refresh(this);
            if (CurrentBrainView != null)
            {
                CurrentBrainView.UpdateLayout();
            }
        }

        /// <summary>
        /// MustClose must run before anything else, because a started update install means this
        /// window is abandoned. In that case nothing is built, the window is not added to windows
        /// and isFirstWindow stays set.
        /// </summary>
        private MainWindow(SavedWindowState state)
        {
            if (MustClose())
            {
                closingForUpdate = true;
                return;
            }
            // Screen settings are applied before CreateWidget and SetInitialBounds, so sizes and
            // positions use the current screen setup.
            App.WindowHelper.ApplyScreenSettings(this);
            CreateWidget();
            SetInitialBounds(state);
            restoreState = state;
            Shown += OnShown;
            // The new-tab button always opens a chooser for the active user, without refresh.
            Browser.NewTabRequested += (sender, e) =>
            {
                OpenTab(App.ActiveUserId, false);
            };
            Browser.TabClosed += (sender, e) =>
            {
                ((BrainTab)e.Tab.Content).CloseTab();
            };
            // Only here does a window join the shared list. Clearing isFirstWindow after that
            // means the startup checks in MustClose ran for this window only.
            windows.Add(this);
            isFirstWindow = false;
        }

        public static MainWindow Create(SavedWindowState state)
        {
            return new MainWindow(state);
        }

        /// <summary>
        /// Open a brain in a new window, optionally selecting a thought.
        /// </summary>
        public static MainWindow OpenInNewWindow(BrainInfo brain, Guid? thoughtId, Rectangle? rect = null)
        {
            MainWindow window = new MainWindow(null);
            Rectangle bounds;
            if (rect.HasValue)
            {
                bounds = rect.Value;
            }
            else
            {
                if (Current == null)
                {
                    bounds = GetDefaultBounds();
                }
                else
                {
                    bounds = Current.ScreenBounds;
                }
                bounds = window.GetVisibleBounds(bounds, false); // For multi monitor
            }
            window.ScreenBounds = bounds;
            // The window is shown before the brain opens, and the thought is selected only after
            // the brain view exists.
            window.Show();
            window.OpenBrain(brain, true);
            if (thoughtId.HasValue)
            {
                window.SelectedBrainView.Brain.SelectThought(thoughtId.Value, true, null);
            }
            return window;
        }

        /// <summary>
        /// Uses default bounds without cascading. A given user gets a chooser without refresh,
        /// while the active user gets one with refresh.
        /// </summary>
        public static MainWindow OpenNewWindow(Guid? userId)
        {
            MainWindow window = new MainWindow(null);
            Rectangle bounds = GetDefaultBounds();
            window.ScreenBounds = bounds;
            if (!window.closingForUpdate)
            {
                if (userId.HasValue)
                {
                    window.OpenTab(userId.Value, false);
                }
                else
                {
                    window.OpenTab(App.ActiveUserId, true);
                }
            }
            return window;
        }

        /// <summary>
        /// Reattaches an existing tab from another window; it is skipped when the constructor
        /// stopped early for an update.
        /// </summary>
        public static MainWindow MoveTabToNewWindow(TabItem tab)
        {
            MainWindow window = new MainWindow(null);
            if (!window.closingForUpdate)
            {
                window.AddTab(tab);
            }
            return window;
        }

        /// <summary>
        /// Does work only for the first window of the process. A pending update version is cleared
        /// and recorded as installing before the install starts, so the next start does not retry
        /// it. If InstallUpdate returns true, this returns true and none of the steps below run.
        /// </summary>
        private static bool MustClose()
        {
            if (isFirstWindow)
            {
                Version pendingVersion = App.Settings.PendingUpdateVersion;
                if (pendingVersion != null)
                {
                    App.Settings.PendingUpdateVersion = null;
                    App.Settings.InstallingUpdateVersion = pendingVersion;
                    if (App.Services.Get<IPlatformUpdateLogic>().InstallUpdate(pendingVersion, false))
                    {
                        return true;
                    }
                    App.Dialogs.ShowError(Localization.GetText(Decode("", "§\u0096´\u00A0\\4\n\u0014"), 0, false), Localization.GetText(Decode("`BSU/ `\0,\u0007\u000B\u0005\u001DQÀìý÷ÇÍ", "·wÑ#§bâÆ¿\u0014¨\u001B\u0019\u008F"), 1, false));
                }
                // Starts a one-second timer. With countdown 10, the ticks see 10 down to 0, and
                // RunDeferred runs on the eleventh tick, about 11 seconds in. Countdown then
                // becomes -1 and returning false stops the timer.
                int countdown = DelayedStartupSeconds;
                Xwt.Application.TimeoutInvoke(1000, () =>
                {
                    if (countdown == 0)
                    {
                        App.Startup.RunDeferred();
                    }
                    countdown--;
                    return countdown > -1;
                });
                // Installed once, for the first window. Each screen change reapplies screen
                // settings to every open window and moves each one back onto a screen.
                Xwt.Desktop.ScreensChanged += (sender, e) =>
                {
                    logger.Info(LogFormat.Format(Decode("", "fØ?õ)}÷º?Ó"), Array.Empty<object>()), 385);
                    foreach (MainWindow window in windows)
                    {
                        App.WindowHelper.ApplyScreenSettings(window);
                        window.KeepOnScreen();
                    }
                };
            }
            return false;
        }

        /// <summary>
        /// Saved layout is applied only after the window is shown. If restoring throws, the error,
        /// the saved bounds and all saved window states are logged, and restoreState is dropped so
        /// the window keeps whatever state it reached.
        /// </summary>
        private void OnShown(object sender, EventArgs e)
        {
            if (restoreState != null)
            {
                try
                {
                    RestoreState();
                }
                catch (Exception ex)
                {
                    logger.Error(LogFormat.Format(string.Concat(Decode("ÇñóòîÑÅÜÔá«®£º\u008C\u009FÒ\u008Eiacs=VNAM/5';;C\u0019\u0005\u0019\u000Bã·´", "\u008EeS;ª\u007F.ã"), $"{ex}"), Array.Empty<object>()), 405);
                    logger.Error(LogFormat.Format(string.Concat(new string[]
                    {
                        Decode("é×Ô¨®¶ù\u0081\u0097\u009E\u0099\u0095gjfpOI\u000EFH\">4xw", ""),
                        $"{restoreState.X}",
                        Decode("çò", "\u0014V«µ@s"),
                        $"{restoreState.Y}",
                        Decode("ËÎ", "Ú\u00A0\u009EÍ\u0007#ß@"),
                        $"{restoreState.Width}",
                        Decode("ÝØ", ""),
                        $"{restoreState.Height}",
                        Decode("\u0016|m", "_\u0089vß®\u0088ð÷Á"),
                        JsonConvert.SerializeObject(App.Settings.WindowStates)
                    }), Array.Empty<object>()), 406);
                    restoreState = null;
                }
            }
        }

        /// <summary>
        /// Check whether this version of the application may open welrelio.
        /// </summary>
        public static bool CheckBrainVersion(Guid userId, Guid brainId, bool silent)
        {
            // Returns true when the entry assembly version meets both the required and the
            // recommended version for the brain. Version texts that fail to parse fall back to
            // fixed defaults.
            string recommendedVersionText, requiredVersionText;
            App.Accounts.GetRequiredVersions(userId, brainId, out recommendedVersionText, out requiredVersionText);
            Version appVersion = Assembly.GetEntryAssembly().GetName().Version;
            Version recommendedVersion;
            if (!Version.TryParse(recommendedVersionText, out recommendedVersion))
            {
                recommendedVersion = new Version(Decode("àùîËÜÝÊ", "É\rU¤"));
            }
            Version requiredVersion;
            if (!Version.TryParse(requiredVersionText, out requiredVersion))
            {
                requiredVersion = new Version(Decode("", "S®¿ç®%\u0087"));
            }
            bool meetsRecommended = appVersion >= recommendedVersion;
            bool meetsRequired = appVersion >= requiredVersion;
            // The non-short-circuit & only joins two booleans that are already computed.
            if (meetsRequired & meetsRecommended)
            {
                return true;
            }
            logger.Info(LogFormat.Format(string.Concat(new string[]
            {
                Decode("©\u0099\u009DclLg}JD|QQ/ !64\u000C\u0002\u0004\u0017êâÞÿÕ\u0088É×Ô¨®¶ù\u0086\u0088\u009CÕ", "Z*\u000EXøÍµ"),
                $"{brainId}",
                Decode("º§íàî\u009E", "Æµ>ÅO,\u001E"),
                $"{appVersion}",
                Decode("B\u001B\u0015\u0014C", "*Ïöq\u007F\\\u0003"),
                $"{recommendedVersion}",
                Decode("p%;\u0014Q", ""),
                $"{requiredVersion}"
            }), Array.Empty<object>()), 427);
            // Silent calls return false after logging and never show dialogs, which is how
            // RestoreState checks saved tabs.
            if (silent)
            {
                return false;
            }
            if (!meetsRequired)
            {
                // The error names the higher of the two versions. For example, app 2.0 with
                // required 2.1 and recommended 2.5 shows the recommended text, 2.5.
                string neededVersion = requiredVersion > recommendedVersion ? requiredVersionText : recommendedVersionText;
                App.Dialogs.ShowError(Localization.GetText(Decode("", "J\u0080à¡\u0007|f"), 0, false), Localization.GetText(Decode("s ? ;\u0006\rA8\u0018óÝ÷ëÓÎÁÛî¦»¤±\u00AD\u0083\u0089", "\u0081wå_èUÆ\u000B"), 1, new string[] { neededVersion }));
                return false;
            }
            // When only the recommended version is missed, a brain accepted earlier opens without
            // asking. Otherwise the answer counts as true only if the pressed button label equals
            // the localized accept text.
            if (!App.Settings.AcceptedBrainIds.Contains(brainId))
            {
                VersionWarningDialog dialog = new VersionWarningDialog(brainId, recommendedVersionText);
                return dialog.Run(Current) == Localization.GetText(Decode(";õóúúò\u008Dåú", ""), 0, false);
            }
            return true;
        }

        /// <summary>
        /// Applies the saved window state except Minimized, then adds one tab per saved tab in
        /// order. If no tabs were saved, a single chooser tab is added. This is why
        /// SelectedTabIndex can still point at the matching tab at the end.
        /// </summary>
        private void RestoreState()
        {
            if (OS.IsMac)
            {
                if (restoreState.WindowState == WindowState.Maximized)
                {
                    // On macOS a restored maximize is delayed 2000 ms; other states are applied at
                    // once.
                    Util.TimeoutInvoke(2000, () =>
                    {
                        WindowState = WindowState.Maximized;
                        return false;
                    });
                }
                else if (restoreState.WindowState != WindowState.Minimized)
                {
                    WindowState = restoreState.WindowState;
                }
            }
            else if (restoreState.WindowState != WindowState.Minimized)
            {
                WindowState = restoreState.WindowState;
            }
            if (restoreState.Tabs.Count == 0)
            {
                OpenTab(App.ActiveUserId, false);
            }
            // Chooser-like tabs, inbox tabs, tabs without a brain and brains that fail the silent
            // version check become chooser or inbox tabs for the saved user. Only the saved
            // selected tab is selected while brain tabs open.
            foreach (SavedTab savedTab in restoreState.Tabs)
            {
                if (savedTab.SelectBrain && !savedTab.IsInboxTab)
                {
                    OpenTab(savedTab.UserId, false);
                }
                else if (savedTab.IsInboxTab)
                {
                    OpenInboxTab(savedTab.UserId);
                }
                else if (savedTab.Brain == null)
                {
                    OpenTab(savedTab.UserId, false);
                }
                else if (!CheckBrainVersion(savedTab.Brain.UserId, savedTab.BrainId, true))
                {
                    OpenTab(savedTab.UserId, false);
                }
                else
                {
                    TabItem item = OpenTab(savedTab.Brain, savedTab.PlexPersistentUserState, savedTab.UserId, restoreState.SelectedTabIndex == restoreState.Tabs.IndexOf(savedTab));
                    item.IsPinned = savedTab.IsPinned;
                    BrainTab brainTab = (BrainTab)item.Content;
                    BrainView brainView = brainTab.BrainView;
                    BrainModel brain = brainView.Brain;
                    // Orientation and position are set before collapsing, so a collapse works on
                    // the restored layout.
                    brainView.MainSplitter.Orientation = savedTab.MainSplitterIsHorizontal ? CollapsibleSplitter.Orientation.Horizontal : CollapsibleSplitter.Orientation.Vertical;
                    brainView.MainSplitter.Position = savedTab.MainSplitterPosition;
                    if (savedTab.MainSplitterState == CollapsibleSplitter.SplitterState.FirstCollapsed)
                    {
                        brainView.MainSplitter.CollapseFirst();
                    }
                    else if (savedTab.MainSplitterState == CollapsibleSplitter.SplitterState.SecondCollapsed)
                    {
                        brainView.MainSplitter.CollapseSecond();
                    }
                    if (savedTab.MainSplitterSwapped)
                    {
                        if (OS.IsMac)
                        {
                            // On macOS the swap is posted to run after the current work ends,
                            // rather than done at once.
                            Util.TimeoutInvoke(0, () =>
                            {
                                brainView.MainSplitter.Swap();
                                return false;
                            });
                        }
                        else
                        {
                            brainView.MainSplitter.Swap();
                        }
                    }
                    brainView.RightPanelIsOpen = savedTab.RightPanelIsOpen;
                    brainView.RightPanelSplitter.Position = savedTab.RightPanelSpitterPosition;
                    brainView.RightPanelSelectedTab = savedTab.RightPanelSelectedTab;
                    brainView.TimelinePanelIsOpen = savedTab.TimelinePanelIsOpen;
                    brain.NotesZoom = savedTab.NotesEditorTextZoomRatio;
                    if (savedTab.ShowForgottenThoughts)
                    {
                        // Forgotten thoughts are shown in the model and flagged on the view, while
                        // hiding private thoughts is set on the model only.
                        brain.SetShowForgotten(true);
                        brainView.ShowForgotten = true;
                    }
                    if (savedTab.ShouldHidePrivateThoughts)
                    {
                        brain.SetHidePrivate(true);
                    }
                    if (savedTab.SelectedThoughtIds != null && savedTab.SelectedThoughtIds.Count != 0)
                    {
                        brain.Selection.Select(savedTab.SelectedThoughtIds, false, true);
                    }
                }
            }
            // The index is checked against the current tab count, so an out-of-range saved index
            // leaves the selection from opening the tabs.
            if (restoreState.SelectedTabIndex > -1 && restoreState.SelectedTabIndex < Browser.TabStrip.Tabs.Count)
            {
                Browser.SelectTab(Browser.TabStrip.Tabs[restoreState.SelectedTabIndex], true);
            }
            restoreState = null;
        }

        /// <summary>
        /// Reopens a single saved tab, applying the same view settings as RestoreState. The
        /// difference is that a brain tab is always selected, the version check is not repeated,
        /// and the session is saved afterwards.
        /// </summary>
        public void RestoreTab(SavedTab savedTab)
        {
            if (savedTab.SelectBrain)
            {
                if (savedTab.IsInboxTab)
                {
                    OpenInboxTab(savedTab.UserId);
                }
                else
                {
                    OpenTab(savedTab.UserId, false);
                }
            }
            else
            {
                BrainTab brainTab = (BrainTab)OpenTab(savedTab.Brain, savedTab.PlexPersistentUserState, savedTab.UserId, true).Content;
                BrainView brainView = brainTab.BrainView;
                BrainModel brain = brainView.Brain;
                brainView.MainSplitter.Orientation = savedTab.MainSplitterIsHorizontal ? CollapsibleSplitter.Orientation.Horizontal : CollapsibleSplitter.Orientation.Vertical;
                brainView.MainSplitter.Position = savedTab.MainSplitterPosition;
                if (savedTab.MainSplitterState == CollapsibleSplitter.SplitterState.FirstCollapsed)
                {
                    brainView.MainSplitter.CollapseFirst();
                }
                else if (savedTab.MainSplitterState == CollapsibleSplitter.SplitterState.SecondCollapsed)
                {
                    brainView.MainSplitter.CollapseSecond();
                }
                if (savedTab.MainSplitterSwapped)
                {
                    if (OS.IsMac)
                    {
                        Util.TimeoutInvoke(0, () =>
                        {
                            brainView.MainSplitter.Swap();
                            return false;
                        });
                    }
                    else
                    {
                        brainView.MainSplitter.Swap();
                    }
                }
                brainView.RightPanelIsOpen = savedTab.RightPanelIsOpen;
                brainView.RightPanelSplitter.Position = savedTab.RightPanelSpitterPosition;
                brainView.TimelinePanelIsOpen = savedTab.TimelinePanelIsOpen;
                brainView.RightPanelSelectedTab = savedTab.RightPanelSelectedTab;
                brain.NotesZoom = savedTab.NotesEditorTextZoomRatio;
                if (savedTab.ShowForgottenThoughts)
                {
                    brain.SetShowForgotten(true);
                    brainView.ShowForgotten = true;
                }
                if (savedTab.ShouldHidePrivateThoughts)
                {
                    brain.SetHidePrivate(true);
                }
                if (savedTab.SelectedThoughtIds != null && savedTab.SelectedThoughtIds.Count != 0)
                {
                    brain.Selection.Select(savedTab.SelectedThoughtIds, false, true);
                }
            }
            WindowSession.Save();
        }

        /// <summary>
        /// Called when the window has focus.
        /// </summary>
        protected override void OnBecomeKey()
        {
            // Gaining key focus is treated the same as becoming the main window.
            OnBecomeMain();
        }

        /// <summary>
        /// Commit pending edits of the current window.
        /// </summary>
        public static void CommitEdits()
        {
            // Commits the brain view of the current window and the open attachment panel, if
            // either exists.
            if (Current != null && Current.SelectedBrainView != null)
            {
                Current.SelectedBrainView.CommitEdits();
            }
            AttachmentPanel.Current?.CommitEdits();
        }

        public bool HasAttachedObject
        {
            get
            {
                return AttachedObject != null;
            }
        }

        /// <summary>
        /// Called when the Window becomes the main window.
        /// </summary>
        protected override void OnBecomeMain()
        {
            // Current changes here, and the active user follows the selected tab, which is assumed
            // to hold a BrainTab. Every other window's brain view commits its pending edits so
            // edits left in background windows are stored.
            Current = this;
            if (Browser.SelectedTab != null)
            {
                App.ActiveUserId = (Browser.SelectedTab.Content as BrainTab).UserId;
            }
            CommandManager.Refresh(this);
            mainFrame.QueueDraw();
            foreach (MainWindow window in windows)
            {
                if (Current != window && window.SelectedBrainView != null)
                {
                    window.SelectedBrainView.CommitEdits();
                }
            }
        }

        public static int WindowCount
        {
            get
            {
                return windows.Count;
            }
        }

        /// <summary>
        /// Records each user that got a tab in the static set; repeated ids leave the set
        /// unchanged.
        /// </summary>
        public static void MarkUserOpened(Guid userId)
        {
            if (openedUserIds.Contains(userId))
            {
                return;
            }
            openedUserIds.Add(userId);
        }

        /// <summary>
        /// Open a tab with welrelio chooser of a user.
        /// </summary>
        public TabItem OpenTab(Guid userId, bool refresh = false)
        {
            MarkUserOpened(userId);
            // The editor is committed before the new tab is selected. CurrentBrainView follows the
            // selected tab, so committing afterwards would target the new tab.
            SaveCurrentEditor();
            BrainTab tab = new BrainTab(userId, true, refresh);
            // Chooser tabs get a localized title, while brain tabs get their title from the brain
            // passed to AddTab.
            TabItem item = Browser.AddTab(Localization.GetText(Decode("®\u0081\u009Bkg\\~mQ\u0002qH !!%", "@\u007Fq»Û.z³"), 0, false), tab, null, null);
            Browser.SelectedTab = item;
            tab.Initialize();
            WindowSession.Save();
            return item;
        }

        /// <summary>
        /// Builds the tab with the inbox already showing before it is added and selected, then
        /// initializes it and saves the session.
        /// </summary>
        public TabItem OpenInboxTab(Guid userId)
        {
            MarkUserOpened(userId);
            SaveCurrentEditor();
            BrainTab tab = new BrainTab(userId, false, false);
            tab.ShowInbox(userId);
            TabItem item = Browser.AddTab(Localization.GetText(Decode("Íúò×ÏßÌé¯¨£õ£\u008D\u0094Ù·ho{c", ""), 0, false), tab, null, null);
            Browser.SelectedTab = item;
            tab.Initialize();
            WindowSession.Save();
            return item;
        }

        /// <summary>
        /// Open a tab with a brain.
        /// </summary>
        public TabItem OpenTab(BrainInfo brain, ViewState viewState, Guid userId, bool select = true)
        {
            MarkUserOpened(userId);
            SaveCurrentEditor();
            BrainTab tab = new BrainTab(userId, false, false);
            TabItem item = Browser.AddTab("", tab, brain, App.Brains.GetBrainIcon(brain.Id, brain.UserId));
            // When select is false, the new tab is selected briefly and the previous tab is
            // selected again, so the new tab has been selected once but focus stays where it was.
            if (select)
            {
                Browser.SelectedTab = item;
            }
            else
            {
                TabItem previous = Browser.SelectedTab;
                Browser.SelectedTab = item;
                Browser.SelectedTab = previous;
            }
            // The brain is opened, loaded and initialized in that order, after the tab is in the
            // strip. Commands are then refreshed for the window that actually holds the tab.
            tab.OpenBrain(brain, viewState, select);
            tab.LoadBrain();
            tab.Initialize();
            CommandManager.Refresh(tab.ParentWindow as MainWindow);
            WindowSession.Save();
            return item;
        }

        /// <summary>
        /// Commits the thought editor of the current window's selected brain view, not necessarily
        /// this window's.
        /// </summary>
        private void SaveCurrentEditor()
        {
            if (CurrentBrainView != null)
            {
                CurrentBrainView.ThoughtEditor.Commit();
            }
        }

        public void AddTab(TabItem tab)
        {
            Browser.AttachTab(tab);
            Browser.SelectedTab = tab;
        }

        /// <summary>
        /// Does nothing once this window has left the list. It acts on Current's browser and
        /// prefers the tab whose context menu is open over the selected one.
        /// </summary>
        public void CloseCurrentTab()
        {
            if (windows.Contains(this))
            {
                (Current.Browser.HasContextMenuTab ? Current.Browser.ContextMenuTab : Current.Browser.SelectedTab).Close();
            }
        }

        /// <summary>
        /// Iterates over a copy because closing tabs changes the strip. The kept tab is Current's
        /// context-menu tab or selected tab; when keeping the context-menu tab, selection moves to
        /// it before the selected tab is closed.
        /// </summary>
        public void CloseOtherTabs()
        {
            foreach (TabItem tab in new List<TabItem>(Browser.TabStrip.Tabs))
            {
                TabItem keep = Current.Browser.SelectedTab;
                if (Current.Browser.HasContextMenuTab)
                {
                    keep = Current.Browser.ContextMenuTab;
                    if (tab == Browser.SelectedTab)
                    {
                        Browser.SelectTab(keep, true);
                    }
                }
                if (tab != keep)
                {
                    tab.Close();
                }
            }
        }

        /// <summary>
        /// Hides the framework Close and runs the full teardown in OnClosed directly.
        /// </summary>
        public new void Close()
        {
            OnClosed();
        }

        protected override void OnClosed()
        {
            if (App.FloatingWindow != null)
            {
                ((Xwt.WindowFrame)App.FloatingWindow).Close();
                App.FloatingWindow = null;
            }
            // On Windows, closing the only window while it still has brain tabs, outside a
            // close-all and outside quitting, saves it as the last window. Every other case saves
            // the normal session.
            if (OS.IsWindows && !closingAll && !App.IsQuitting && windows.Count == 1 && Browser != null && Browser.BrainTabCount != 0)
            {
                WindowSession.SaveLastWindow();
            }
            else
            {
                WindowSession.Save();
            }
            if (Browser != null)
            {
                // Each tab releases its content before the window leaves the list.
                foreach (TabItem tab in Browser.TabStrip.Tabs)
                {
                    ((BrainTab)tab.Content).CloseTab();
                }
            }
            CommandManager.Refresh(this);
            windows.Remove(this);
            // When the last window closes, its normal bounds become the default for the next
            // window without saved state, and file cleanup runs. On Windows the application shuts
            // down unless a close-all is in progress.
            if (windows.Count == 0)
            {
                App.Settings.LastWindowBounds = Util.FormatRectangle(NormalBounds);
                App.Services.Get<BrainFiles>().CleanUp();
                if (OS.IsWindows && !closingAll)
                {
                    App.Shutdown(false, true, true, true, true);
                }
            }
            if (Current == this)
            {
                Current = null;
            }
            App.Services.Get<MemoryMonitor>().Collect();
            // Memory collection and Dispose come last, after the window is out of the list and is
            // no longer Current.
            Dispose();
        }

        public static void CloseWindowsOfUser(Guid userId)
        {
            CloseWindows(userId, true);
        }

        public static void CloseAll(bool closingAllWindows)
        {
            CloseWindows(null, closingAllWindows);
        }

        /// <summary>
        /// Works on a copy because each Close removes the window from the list. closingAll is set
        /// only for the loop, so OnClosed neither saves the last window nor shuts down during it.
        /// With a user id, windows whose current user differs, including those with none, are
        /// skipped.
        /// </summary>
        private static void CloseWindows(Guid? userId, bool closingAllWindows)
        {
            List<MainWindow> windowsToClose = new List<MainWindow>(windows);
            closingAll = closingAllWindows;
            foreach (MainWindow window in windowsToClose)
            {
                if (userId.HasValue && window.CurrentUserId != userId)
                {
                    continue;
                }
                window.Close();
            }
            closingAll = false;
        }

        /// <summary>
        /// On macOS, leaving native full screen by the system means our flag no longer matches, so
        /// it is cleared. NormalBounds follow only normal, unminimized bounds, and a rect at
        /// exactly (-32000, -32000) is ignored. The session is saved on every change.
        /// </summary>
        protected override void OnBoundsChanged(BoundsChangedEventArgs args)
        {
            base.OnBoundsChanged(args);
            App.WindowHelper.OnWindowMoved();
            if (OS.IsMac && isFullScreen && WindowState != WindowState.FullScreen)
            {
                IsFullScreen = false;
            }
            if (WindowState == WindowState.Normal && !IsMinimized)
            {
                Rectangle rect = App.WindowHelper.GetWindowRect(this, false);
                if (rect.X != -32000 || rect.Y != -32000)
                {
                    NormalBounds = rect;
                }
            }
            WindowSession.Save();
        }

        /// <summary>
        /// The screen bounds of the tab strip of every visible window.
        /// </summary>
        public static Dictionary<Rectangle, MainWindow> GetTabStripBounds()
        {
            // Windows with zero opacity are skipped. Two tab strips with equal screen bounds share
            // one key, and the later window wins.
            Dictionary<Rectangle, MainWindow> result = new Dictionary<Rectangle, MainWindow>();
            foreach (MainWindow window in windows)
            {
                if (window.Opacity != 0)
                {
                    TabStrip tabStrip = window.Browser.TabStrip;
                    Rectangle bounds = App.WindowHelper.GetScreenBounds(tabStrip);
                    result[bounds] = window;
                }
            }
            return result;
        }

        public bool IsMinimized
        {
            get
            {
                return App.WindowHelper.IsMinimized(this);
            }
        }

        public void RestoreWindow()
        {
            App.WindowHelper.Restore(this);
            WindowSession.Save();
        }

        public void MinimizeWindow()
        {
            App.WindowHelper.Minimize(this);
        }

        /// <summary>
        /// Show a thought or link of a brain.
        /// </summary>
        public static void OpenThought(BrainModel brain, Guid thoughtId, bool handleErrors = true)
        {
            // The id is tried first as a thought and then as a link. The source opens in the
            // attachment panel when one is open, otherwise the brain navigates to it.
            try
            {
                IAttachmentSource source = brain.GetThought(thoughtId).Thought;
                if (source == null)
                {
                    source = brain.GetLink(thoughtId, true).Link;
                }
                AttachmentPanel panel = AttachmentPanel.Current;
                if (panel != null)
                {
                    panel.ShowSource(source, false);
                }
                else
                {
                    brain.GoTo(source);
                }
            }
            catch (Exception)
            {
                // With handleErrors false the exception goes to the caller. Otherwise a brain that
                // needs an update and has an available remote copy offers a download, which
                // reopens this thought. Any other case shows a generic error.
                if (!handleErrors)
                {
                    throw;
                }
                if (brain.Info.State == BrainState.NeedsUpdate)
                {
                    RemoteBrain remoteBrain = App.Sync.GetRemoteBrain(brain.Info);
                    if (remoteBrain != null && remoteBrain.IsAvailable)
                    {
                        string title = Localization.GetText(Decode("", "\u0095Í)ÀV"), 0, false);
                        string message = Localization.GetText(Decode("", "ÏìÃØ°c®î"), 1, false);
                        string download = Localization.GetText(Decode("1\u000Fõüàø³÷ÒÜÚ", "a7Ô\u0006\u008C½ÄÂqZ®"), 0, false);
                        string cancel = Localization.GetText(Decode("a_ELP(c\u0017:\u000C\n\u0015\u001B", ""), 0, false);
                        if (App.Dialogs.Ask(title, message, new string[] { download, cancel }) == download)
                        {
                            App.Sync.DownloadBrain(brain.Info, false, false, thoughtId);
                        }
                        return;
                    }
                }
                App.Dialogs.ShowError(Localization.GetText(Decode("", "\u0091¸Z^½\u0010ó«"), 0, false), Localization.GetText(Decode("+\u0008\u0007\u0008ãîõ¹ÚÀßÇÓ¯©»¿²\u008A¿\u009A\u0096togbSK_tV5)*", "|pð\u0088Y|"), 1, false));
            }
        }

        /// <summary>
        /// Only URLs with the internal prefix are handled; the prefix is removed before
        /// InternalLinks.Open, and other URLs return false.
        /// </summary>
        public static bool OpenInternalLink(string url)
        {
            if (url.StartsWith(BrainModel.InternalUrlPrefix))
            {
                url = url.Substring(BrainModel.InternalUrlPrefix.Length);
                return InternalLinks.Open(url);
            }
            return false;
        }

        /// <summary>
        /// All open views of a brain, or of all brains for an empty id.
        /// </summary>
        public static List<BrainView> GetBrainViews(Guid brainId)
        {
            List<BrainView> result = new List<BrainView>();
            foreach (MainWindow window in Windows)
            {
                foreach (TabItem tab in window.Browser.TabStrip.Tabs)
                {
                    BrainTab brainTab = tab.Content as BrainTab;
                    if (brainTab != null && brainTab.BrainView != null)
                    {
                        if (brainId == Guid.Empty || brainTab.BrainView.Brain.Id == brainId)
                        {
                            result.Add(brainTab.BrainView);
                        }
                    }
                }
            }
            return result;
        }

        public static List<BrainChooserView> GetChooserViews()
        {
            List<BrainChooserView> result = new List<BrainChooserView>();
            foreach (MainWindow window in Windows)
            {
                foreach (TabItem tab in window.Browser.TabStrip.Tabs)
                {
                    BrainTab brainTab = tab.Content as BrainTab;
                    if (brainTab != null && brainTab.ChooserView != null)
                    {
                        result.Add(brainTab.ChooserView);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// force is passed to every notes editor; GetBrainViews with an empty id covers all open
        /// brain views.
        /// </summary>
        public static void SaveAllEditors(bool force = false)
        {
            foreach (BrainView view in GetBrainViews(Guid.Empty))
            {
                view.NotesEditor.Save(force);
            }
        }

        /// <summary>
        /// Forces a save only after more than five seconds without user activity.
        /// </summary>
        public static void SaveAllEditorsIfIdle()
        {
            if (CommandManager.IdleTime.TotalSeconds > 5)
            {
                SaveAllEditors(true);
            }
        }

        /// <summary>
        /// Handle files dropped on or opened with the application.
        /// </summary>
        public static void OpenFiles(string[] paths)
        {
            // Brain of the current window's selected tab, or null when there is none. It decides
            // whether an archive can be imported.
            Brain brain = (Current?.Browser?.SelectedTab.Content as BrainTab)?.BrainView?.Brain;
            // Only a single file is checked by extension, ignoring case. Import files open the
            // import dialog, archives are validated and need an open brain, and every other file,
            // like every multi-file drop, goes to the inbox.
            if (paths.Length == 1)
            {
                string path = paths[0];
                string extension = System.IO.Path.GetExtension(path);
                if (extension.Equals(BrainFiles.ImportExtension, StringComparison.OrdinalIgnoreCase))
                {
                    ImportFileDialog importDialog = new ImportFileDialog(brain);
                    importDialog.SetFile(path);
                    importDialog.Run(Current);
                    return;
                }
                if (extension.Equals(BrainFiles.ArchiveExtension, StringComparison.OrdinalIgnoreCase))
                {
                    if (ArchiveInfo.Read(path) == null)
                    {
                        App.Dialogs.ShowError(Localization.GetText(Decode("", "\u0017°ÄÙÅä\u0004v¸"), 0, false), Localization.GetText(Decode("\u0002$57\r\u000E^5\u000CäåýÎÉÍÂÓ\u0093\u008D¥¤¸\u008C\u008E\u008A·\u008Eeb|MHBCPz*&4", ""), 0, false));
                        return;
                    }
                    if (brain != null)
                    {
                        ImportBrainDialog archiveDialog = new ImportBrainDialog(brain, ImportBrainDialog.Source.Archive, null);
                        archiveDialog.Run(Current);
                        return;
                    }
                    App.Dialogs.ShowError(Localization.GetText(Decode(">èéãùú\u008AéÀØ©©\u009A½¹\u008E\u008Fß¬isbp", ""), 0, false), Localization.GetText(Decode("\u0087£°´°\u0081Ã¶\u0089bc\u007FLwC@Q\u0015\u00071$2,\u000B\r\u001F.éíâóÊÅØóÝ¤¢ª", "\u009A,÷\u0005£O"), 0, false));
                    return;
                }
                ImportFilesToInbox(paths);
                return;
            }
            ImportFilesToInbox(paths);
        }

        /// <summary>
        /// Needs a signed-in account on the current tab; the local user cannot import to the inbox.
        /// The notification text depends on the count, with one wording for a single file and a
        /// counted one for several.
        /// </summary>
        private static void ImportFilesToInbox(string[] paths)
        {
            Guid? userId = Current?.CurrentUserId;
            if (!userId.HasValue || userId.Value == Account.LocalUserId)
            {
                App.Dialogs.ShowError(Localization.GetText(Decode("", "Zu2Y16ìÅ\u0004§"), 0, false), Localization.GetText(Decode("Yy|JT\u001Dt.\u001D<3/%\u001D\u0013\u0010ìæìùùæØÃ×Í", "\u0085cÒT«¸Ü´²Ú,"), 1, false));
                return;
            }
            Result<Unit> result = App.Brains.GetUserApi(userId.Value).ImportFiles(ImportKind.Files, paths);
            if (result.IsSuccess)
            {
                string message = paths.Length > 1
                    ? Localization.GetText(Decode("Êäó÷ç\u0088äÀÞ¯º\u0091³º\u0080\u0088§\u0095@{q~pgCK", ""), new string[] { paths.Length.ToString(Decode("Ô\u0091", "")) })
                    : Localization.GetText(Decode("&\u0018\u001Fëó¼ÐÔÂÃôØ§¯µ\u008C°¤\u009F\u0095\u0092mH~`", ""), 0, false);
                App.Dialogs.ShowNotification(Notification.Create(message, userId.Value, Notification.Target.Inbox, NotificationPriority.Normal));
            }
            else
            {
                App.Dialogs.ShowError(Localization.GetText(Decode("/\u0003\u0016\u0014ú§Öö÷ÉÉ×î®\u0089«²", "Ï\u0015'ZÆ\u0014#"), 0, false), Localization.GetText(Decode("Jdswg\u0008kUR.,4\u00031$\u0008\u0017", ""), 1, false));
            }
            // Every import restarts the quiet period and starts a 2100 ms timer, and a timer syncs
            // only if at least 2 s have passed since the newest import. Imports at 0 s and 1.0 s
            // give checks at 2.1 s (1.1 s, skipped) and 3.1 s (2.1 s, synced), so a burst syncs
            // once.
            lastFilesImportTime = DateTime.UtcNow;
            Util.TimeoutInvoke(2100, () =>
            {
                if ((DateTime.UtcNow - lastFilesImportTime).TotalSeconds >= 2)
                {
                    App.Brains.Sync(userId.Value);
                }
                return false;
            });
        }

        /// <summary>
        /// After a successful sign-in, the current window's selected tab shows the new user and
        /// that user becomes active.
        /// </summary>
        public static void ShowLogin(Server server)
        {
            LoginDialog dialog = new LoginDialog(server);
            dialog.Run(Current);
            if (dialog.SignedInUserId != Guid.Empty)
            {
                ActiveTab.ShowUser(dialog.SignedInUserId);
                App.ActiveUserId = dialog.SignedInUserId;
            }
        }

        /// <summary>
        /// Handle an application link.
        /// </summary>
        public static bool OpenUrl(string url)
        {
            // The parser fills the brain and thought ids by reference and returns the link kind
            // that selects the branch.
            Guid brainId = default, thoughtId = default;
            LinkType linkType = UrlParser.Parse(url, ref brainId, ref thoughtId);
            switch (linkType)
            {
                case LinkType.Activate:
                case LinkType.Show:
                case LinkType.ShowNew:
                {
                    // Activate and show links make sure a window exists and ask for login when the
                    // tab has no signed-in user. They return early if a chooser is already
                    // visible. ShowNew first closes the current tab, then a chooser tab is opened.
                    if (Current == null)
                    {
                        OpenNewWindow(null);
                    }
                    Guid? userId = Current.CurrentUserId;
                    if (!userId.HasValue || userId.Value == Account.LocalUserId)
                    {
                        ShowLogin(App.Accounts.GetServers().Single(server => server.Id == Server.DefaultId));
                    }
                    MainWindow window = Current;
                    window.Present();
                    if (linkType == LinkType.Activate || CurrentChooserView != null)
                    {
                        return true;
                    }
                    if (linkType == LinkType.ShowNew)
                    {
                        window.CloseCurrentTab();
                    }
                    if (CurrentChooserView == null)
                    {
                        window.OpenTab(App.ActiveUserId, false);
                    }
                    return true;
                }
                case LinkType.BrainThought:
                {
                    BrainInfo missingBrain;
                    // Returns a window already showing the brain, null with missingBrain set for
                    // an undownloaded brain, or null when no account knows the brain.
                    MainWindow window = FindOrOpenBrain(brainId, thoughtId, out missingBrain);
                    if (window != null)
                    {
                        OpenThought(window.SelectedBrainView.Brain, thoughtId, true);
                        return true;
                    }
                    if (missingBrain != null)
                    {
                        string title = Localization.GetText(Decode("", ""), 0, false);
                        string message = Localization.GetText(Decode("ÃðïÐËÖÝ\u0091\u0084¿µ²\u008CÇ¥¥²HlbrEHDRj*\u001E67\u000E\u001C\n4\u000Fåâü", "^¶\u0003v"), 1, false);
                        string openOnWeb = Localization.GetText(Decode("", ""), 0, false);
                        string download = Localization.GetText(Decode("", "8\u0007`\u0088"), 0, false);
                        string cancel = Localization.GetText(Decode("", ""), 0, false);
                        // Cancel returns false. Download starts a download aimed at the thought,
                        // and the web choice builds the web app address from the default server or
                        // from the account's client.
                        string answer = App.Dialogs.Ask(title, message, new string[] { download, openOnWeb, cancel });
                        if (answer == download)
                        {
                            App.Sync.DownloadBrain(missingBrain, false, false, thoughtId);
                            logger.Info(LogFormat.Format(string.Concat(Decode("äÈÙÛÐ¬«µ±±\u0081Í¶\u0089bc\u007F8", "ô%6P¡»"), $"{brainId}", Decode("¥¼·", "hQ\u0082O>")), Array.Empty<object>()), 1104);
                        }
                        else if (answer == openOnWeb)
                        {
                            Account account = App.Accounts.AllAccounts.SingleOrDefault(candidate => candidate.UserId == missingBrain.UserId);
                            if (App.Accounts.GetServers().Single(server => server.Id == account.ServerId).Id == Server.DefaultId)
                            {
                                Util.OpenInBrowser(string.Concat(new string[] { Server.WebAppUrl, Decode("Ü\u0098phyym\n", "<L\u00A0Ê`!HÄj"), brainId.ToString(), Decode("<nIGZQU08}", "ÆÜ\u001CS/Å"), thoughtId.ToString() }), true);
                            }
                            else
                            {
                                ValueResult<string> webAppUrl = App.Accounts.GetClient(account.UserId).GetWebAppUrl();
                                if (webAppUrl.IsSuccess)
                                {
                                    Util.OpenInBrowser(string.Concat(new string[] { webAppUrl.Item, Decode("<xSIFXNk", ""), brainId.ToString(), Decode("", "\u0083÷WíA0"), thoughtId.ToString() }), true);
                                }
                                else
                                {
                                    logger.Error(LogFormat.Format(string.Concat(Decode("ãÆÀÛÓ·ê§±º\u0091Í\u009D\u0095#hcwhUHF\u001Boi\u00172*#\u001E\u001C\u0014õÍáòßÅØ×ì²«î³½\u008A\u0086\u0094\u009C:'", ",dÇHüºøþ"), $"{webAppUrl.Status}", Decode("æàô", ""), webAppUrl.Errors.FirstOrDefault()), Array.Empty<object>()), 1119);
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                        return true;
                    }
                    // For an unknown brain, an error with the short brain id is shown and a
                    // warning is logged, yet the link still counts as handled.
                    string notFound = Localization.GetText(Decode("", ">\u0090\u009ExM"), new string[] { GuidFormat.ToShortString(brainId) });
                    App.Dialogs.ShowError(Localization.GetText(Decode("bSN7*5<N%\u001C\u0014\u0015í¤ÄÊÓèÌÂý£\u00A0¼\u0083·\u0091\u0080\u0096", ")&´+Y\u00038\u00054"), 0, false), notFound);
                    logger.Warn(LogFormat.Format(string.Concat(new string[] { Decode("", ""), url, Decode("", "òµú0\u000C\u0015b"), brainId.ToString(), Decode("\tD_Q0+;.L\u0001\u000BL]", "¯\u0003Ì©\t"), thoughtId.ToString() }), Array.Empty<object>()), 1131);
                    return true;
                }
                case LinkType.Thought:
                {
                    // A plain thought link needs an open brain view and resolves against the
                    // current brain.
                    if (CurrentBrain != null && CurrentBrainView != null)
                    {
                        MainWindow window = Current;
                        if (AttachmentPanel.Current == null)
                        {
                            window.Present();
                        }
                        OpenThought(CurrentBrain, thoughtId, true);
                        return true;
                    }
                    return false;
                }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Find the window showing a brain or open welrelio. A brain that is not downloaded is returned in missingBrain.
        /// </summary>
        public static MainWindow FindOrOpenBrain(Guid brainId, Guid? thoughtId, out BrainInfo missingBrain)
        {
            // Search order: the current brain view, then any window's selected view, then any tab
            // in any window (which gets selected). After that, the brains of the active user and
            // then of the other signed-in accounts are searched. The thought id is only passed on
            // when a new window is opened.
            missingBrain = null;
            if (CurrentBrain != null && CurrentBrainView != null && CurrentBrain.Id == brainId)
            {
                MainWindow current = Current;
                if (AttachmentPanel.Current == null)
                {
                    current.Present();
                }
                return current;
            }
            foreach (MainWindow window in Windows)
            {
                if (window.SelectedBrainView != null && window.SelectedBrainView.Brain.Id == brainId)
                {
                    window.Present();
                    return window;
                }
            }
            foreach (MainWindow window in Windows)
            {
                foreach (TabItem tab in window.Browser.TabStrip.Tabs)
                {
                    BrainTab brainTab = tab.Content as BrainTab;
                    if (brainTab != null && brainTab.BrainView != null && brainTab.BrainView.Brain.Id == brainId)
                    {
                        window.Browser.SelectedTab = tab;
                        window.Present();
                        return window;
                    }
                }
            }
            List<Guid> userIds = new List<Guid> { App.ActiveUserId };
            userIds.AddRange(App.Accounts.AllAccounts
                .Where(account => account.UserId != App.ActiveUserId && account.IsSignedIn)
                .Select(account => account.UserId));
            foreach (Guid userId in userIds)
            {
                // SingleOrDefault throws if a user's list holds the same brain id twice.
                BrainInfo brain = App.Accounts.GetBrains(userId, true, true, true).SingleOrDefault(candidate => candidate.Id == brainId);
                if (brain != null)
                {
                    if (brain.State == BrainState.NotDownloaded)
                    {
                        missingBrain = brain;
                        return null;
                    }
                    // A found brain opens as a selected tab in the current window; a new window is
                    // created only when no window is current.
                    MainWindow current = Current;
                    if (current != null)
                    {
                        current.Present();
                        current.OpenTab(brain, null, userId, true);
                        return current;
                    }
                    return OpenInNewWindow(brain, thoughtId, null);
                }
            }
            return null;
        }

        public int TitleBarHeight
        {
            // Height kept above the Browser in OnMainFrameBoundsChanged and the y limit for title
            // bar double-clicks: 0 in full screen, 2 off macOS and 12 on macOS.
            get
            {
                if (Browser.IsFullScreen)
                {
                    return 0;
                }
                if (!OS.IsMac)
                {
                    return 2;
                }
                return 12;
            }
        }

        public TabbedBrowser Browser { get; private set; }

        public MainWindowFrame Frame
        {
            get
            {
                return mainFrame;
            }
        }

        public int TitleBarInset
        {
            get
            {
                // Button width plus a shadow margin on each side, for example 60 + 2 × 8 = 76 if
                // the image were 60 wide and the margin 8.
                return buttonsWidth + 2 * UIConstants.ShadowMargin;
            }
        }

        /// <summary>
        /// Create the main frame structure.
        /// </summary>
        private void CreateWidget()
        {
            // Builds the frame and the Browser inside it. The button images are static, loaded by
            // the first window and shared by every later window. On macOS the frame goes into a
            // custom title bar whose mouse events are routed to title bar widgets.
            Padding = default(WidgetSpacing);
            if (buttonsImage == null)
            {
                buttonsImage = Util.LoadImage(DecodeImageName("õÚµ¾µ¼ÇÇÁ²iokp©LvXK+(", "Ñ¿a¨íÉ3ù½"), false);
                buttonsAltImage = Util.LoadImage(App.IsDarkTheme ? DecodeImageName("ÁÂ©²¡Z[|¯ ", "\u0095\u0097³í") : DecodeImageName("LwCoFZ+'~\u0013;\u0016\u0007\u0007\u0015ñ¦ÆûüÃÎÁ\u0097\u0083¨¼»¹\u0091¦\u009E\u009FoOgrt\rZ__", "[ùH\u008CÜ\u0010ZÊç\u0006"), false);
                buttonsPressedImage = Util.LoadImage(DecodeImageName("!\u0014æÈãùöÈ\u0083ðÞ±¢¤¸®Ë¥\u009E\u009Belc9WKN\\B\u0008+ 8s\u0014\u0005\u0015", "L5¸;¦¼ìL-\u001Eb"), false);
                buttonsTemplateImage = Util.LoadImage(DecodeImageName("»\u009E\u0098G~rsO\u0006kSN/?=)N.\u0003\u0014\u001Bæù¿ÑñÄÂÌò¡¦¾\u009F·\u0082\u0084Ý\u008Aln", "g£Ü\u0008¼m\u008A"), true);
            }
            // Four extra units are added at creation; OnMainFrameBoundsChanged later resets the
            // width from the frame size.
            buttonsWidth = (int)buttonsImage.Width + 4;
            mainFrame = new MainWindowFrame(this, buttonsImage, buttonsAltImage, buttonsPressedImage, buttonsTemplateImage);
            mainFrame.WidthRequest = DefaultWidth;
            mainFrame.HeightRequest = DefaultHeight;
            Browser = new TabbedBrowser(this);
            mainFrame.AddChild(Browser);
            mainFrame.BoundsChanged += OnMainFrameBoundsChanged;
            // Only normal-state bounds are kept, so savedBounds stays the last non-maximized size
            // for ToggleMaximize.
            BoundsChanged += (sender, e) =>
            {
                if (WindowState == WindowState.Normal)
                {
                    savedBounds = ScreenBounds;
                }
            };
            if (OS.IsMac)
            {
                // On a press, the title bar widget under the pointer gets the event in its own
                // coordinates, and true marks it handled. Later moves and the release go to that
                // same widget with coordinates converted again, and the release ends the capture.
                Func<TitleBarMouseEvent, double, double, PointerButton, bool> mouseHandler = (mouseEvent, x, y, button) =>
                {
                    if (mouseEvent == TitleBarMouseEvent.ButtonPressed)
                    {
                        mousePressedInChild = WidgetUtil.FindTitleBarWidget(mainFrame, x, y);
                        if (mousePressedInChild != null)
                        {
                            Rectangle childBounds = App.WindowHelper.GetScreenBounds(mousePressedInChild.Widget);
                            x -= childBounds.X;
                            y -= childBounds.Y;
                            ButtonEventArgs pressedArgs = new ButtonEventArgs();
                            pressedArgs.X = x;
                            pressedArgs.Y = y;
                            pressedArgs.Button = button;
                            mousePressedInChild.RaiseButtonPressed(mousePressedInChild, pressedArgs);
                            return true;
                        }
                        return false;
                    }
                    if (mousePressedInChild == null)
                    {
                        return false;
                    }
                    Rectangle parent = App.WindowHelper.GetScreenBounds(mousePressedInChild.Widget);
                    x -= parent.X;
                    y -= parent.Y;
                    if (mouseEvent == TitleBarMouseEvent.ButtonReleased)
                    {
                        ButtonEventArgs releasedArgs = new ButtonEventArgs();
                        releasedArgs.X = x;
                        releasedArgs.Y = y;
                        releasedArgs.Button = button;
                        mousePressedInChild.RaiseButtonReleased(mousePressedInChild, releasedArgs);
                        mousePressedInChild = null;
                    }
                    else
                    {
                        MouseMovedEventArgs movedArgs = new MouseMovedEventArgs(DateTime.Now.Ticks, x, y);
                        mousePressedInChild.RaiseMouseMoved(mousePressedInChild, movedArgs);
                    }
                    return true;
                };

                // Union of the screen bounds of all tabs, converted to window-relative coordinates
                // and widened by 25 units on the right.
                Func<Rectangle> getHittableRect = () =>
                {
                    Rectangle res = Rectangle.Zero;
                    for (int i = 0; i < Browser.TabStrip.TabCount; i++)
                    {
                        TabItem tab = Browser.TabStrip.GetTab(i);
                        Rectangle local = App.WindowHelper.GetScreenBounds(tab);
                        if (res == Rectangle.Zero)
                            res = local;
                        else
                            res = res.Union(local);
                    }
                    res.X -= ScreenBounds.X;
                    res.Y -= ScreenBounds.Y;
                    res.Width += 25;
                    return res;
                };
                App.WindowHelper.InstallTitleBar(this, mainFrame, 0, 0, mouseHandler, getHittableRect);
                // Hit regions are recomputed whenever the tabs change, because the union depends
                // on the tab layout.
                Browser.TabStrip.TabsChanged += (sender, e) =>
                {
                    App.WindowHelper.UpdateTitleBarHitRegions(this, getHittableRect);
                };
                Browser.TabStrip.ButtonClicked = mainFrame.OnTitleBarButtonClicked;
                long lastClicked = 0;
                // Two releases within DoubleClickTicks count as a double click only in normal or
                // maximized state and above TitleBarHeight. Every release updates the time and
                // calls KeepOnScreen.
                mainFrame.ButtonReleased += (sender, e) =>
                {
                    if (WindowState == WindowState.Normal || WindowState == WindowState.Maximized)
                    {
                        if (lastClicked > 0 && DateTime.UtcNow.Ticks - lastClicked <= UIConstants.DoubleClickTicks && e.Y < TitleBarHeight)
                        {
                            TitleBarDoubleClick();
                        }
                    }
                    lastClicked = DateTime.UtcNow.Ticks;
                    KeepOnScreen();
                };
                // On macOS the frame was handed to InstallTitleBar and Content is not set here;
                // other platforms use the frame as content with the application name as title.
                Title = "";
                return;
            }
            Content = mainFrame;
            Title = UIConstants.AppName;
        }

        /// <summary>
        /// Apply the system action for a double click on the title bar.
        /// </summary>
        public void TitleBarDoubleClick()
        {
            // Zoom toggles maximize and Minimize minimizes; any other system action does nothing.
            TitleBarAction action = App.WindowHelper.GetTitleBarDoubleClickAction();
            if (action == TitleBarAction.Zoom)
            {
                ToggleMaximize();
                return;
            }
            if (action == TitleBarAction.Minimize)
            {
                MinimizeWindow();
            }
        }

        /// <summary>
        /// Leaving maximize assigns the saved normal bounds instead of setting WindowState.
        /// Entering first stores the current bounds.
        /// </summary>
        private void ToggleMaximize()
        {
            if (WindowState == WindowState.Maximized)
            {
                ScreenBounds = savedBounds;
                return;
            }
            savedBounds = ScreenBounds;
            WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// Uses saved state bounds or the last stored window bounds, then GetVisibleBounds. An
        /// empty or off-screen rectangle is replaced by cascaded default bounds, and savedBounds
        /// starts equal to the result.
        /// </summary>
        private void SetInitialBounds(SavedWindowState state)
        {
            Rectangle bounds;
            if (state != null)
            {
                bounds = new Rectangle(state.X, state.Y, state.Width, state.Height);
            }
            else
            {
                bounds = Util.ParseRectangle(App.Settings.LastWindowBounds);
            }
            bounds = GetVisibleBounds(bounds, false);
            ScreenBounds = bounds;
            savedBounds = bounds;
        }

        /// <summary>
        /// Same XOR transform as Decode: seed from the first four key characters, then (seed + i *
        /// 7) % 255 per position.
        /// </summary>
        private static string DecodeImageName(string text, string key)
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
        /// Move bounds so that they do not cover another window and lie on a screen.
        /// </summary>
        public Rectangle GetVisibleBounds(Rectangle bounds, bool scaled)
        {
            // Cascading comes first. If the result lies on no screen, default bounds are used
            // instead, scaled by the primary screen factor when requested, and cascaded again.
            bounds = Cascade(bounds);
            if (!IsOnScreen(bounds, scaled))
            {
                bounds = GetDefaultBounds();
                if (scaled)
                {
                    bounds = WidgetUtil.ScaleRectangle(bounds, Xwt.Desktop.PrimaryScreen.ScaleFactor);
                }
                bounds = Cascade(bounds);
            }
            return bounds;
        }

        private static bool IsOnScreen(Rectangle bounds, bool scaled)
        {
            // Empty bounds never count as on screen. Otherwise the bounds must lie fully inside
            // one screen's visible area grown by 10 units. For a 1920×1080 screen at the origin,
            // an 800×600 window at x = -5 passes, while at x = -20 it fails.
            if (bounds.IsEmpty)
            {
                return false;
            }
            foreach (Xwt.Screen screen in Xwt.Desktop.Screens)
            {
                Rectangle visible = screen.VisibleBounds;
                if (scaled)
                {
                    visible = WidgetUtil.ScaleRectangle(visible, screen.ScaleFactor);
                }
                if (visible.Inflate(10, 10).Contains(bounds))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A window counts as covered when another window has the same size and a top-left corner
        /// less than 2 units away (squared distance under 4). Each hit shifts both coordinates by
        /// CascadeOffset and rechecks all windows. With same-size windows at (100,100) and
        /// (130,130), new bounds at (100,100) end at (160,160). Screens are not checked here.
        /// </summary>
        private Rectangle Cascade(Rectangle bounds)
        {
            bool overlaps;
            do
            {
                overlaps = false;
                foreach (MainWindow window in windows)
                {
                    if (window != this)
                    {
                        double dx = bounds.X - window.ScreenBounds.X;
                        double dy = bounds.Y - window.ScreenBounds.Y;
                        if (dx * dx + dy * dy < 4 && window.ScreenBounds.Size == bounds.Size)
                        {
                            overlaps = true;
                            break;
                        }
                    }
                }
                if (overlaps)
                {
                    bounds.X += CascadeOffset;
                    bounds.Y += CascadeOffset;
                }
            } while (overlaps);
            return bounds;
        }

        /// <summary>
        /// Centered bounds covering most of the primary screen.
        /// </summary>
        public static Rectangle GetDefaultBounds()
        {
            // Takes 80% of the primary screen's visible area, clamped between the default and
            // maximum sizes, and centers it. A 1920×1080 screen at the origin gives 1536×864 at
            // (192,108). A 3840×2160 screen gives 2400×1600 at (720,280).
            Rectangle screen = Xwt.Desktop.PrimaryScreen.VisibleBounds;
            Rectangle bounds = default(Rectangle);
            bounds.Width = (int)Math.Min(Math.Max(screen.Width * 0.8f, DefaultWidth), MaximumDefaultWidth);
            bounds.Height = (int)Math.Min(Math.Max(screen.Height * 0.8f, DefaultHeight), MaximumDefaultHeight);
            bounds.X = (int)(screen.X + (screen.Width - bounds.Width) * 0.5);
            bounds.Y = (int)(screen.Y + (screen.Height - bounds.Height) * 0.5);
            return bounds;
        }

        /// <summary>
        /// Called when the boundaries of the main frame change.
        /// </summary>
        void OnMainFrameBoundsChanged(object sender, EventArgs e)
        {
            // Buttons take no width in narrow frames; wider frames reserve the image width without
            // the extra four units added at creation.
            if (mainFrame.Bounds.Width < NarrowWindowWidth)
            {
                buttonsWidth = 0;
            }
            else
            {
                buttonsWidth = (int)buttonsImage.Width;
            }
            // The Browser is laid out below the title bar only while this window is its parent.
            if (Browser.ParentWindow == this)
            {
                Rectangle r = new Rectangle(0, TitleBarHeight, mainFrame.Bounds.Width, mainFrame.Bounds.Height - TitleBarHeight);
                WidgetUtil.SetChildBounds(mainFrame, Browser, r);
            }
            App.WindowHelper.LayoutTitleBar(mainFrame);
        }

        /// <summary>
        /// Move the window back onto its screen when the screen changed.
        /// </summary>
        public void KeepOnScreen()
        {
            // Uses the window's screen, or the primary screen when the window is hidden. It
            // returns early when neither the screen nor its visible area changed since the last
            // call. Errors reading the screens are logged and leave the window unmoved.
            Xwt.Screen previousScreen = screenForBoundsChanged;
            Rectangle previousVisibleBounds = visibleBoundsForBoundsChanged;
            if (Visible)
            {
                screenForBoundsChanged = Screen;
            }
            else
            {
                screenForBoundsChanged = null;
            }
            Rectangle visible;
            try
            {
                if (screenForBoundsChanged == null)
                {
                    visible = Xwt.Desktop.PrimaryScreen.VisibleBounds;
                }
                else
                {
                    visible = screenForBoundsChanged.VisibleBounds;
                }
                visibleBoundsForBoundsChanged = visible;
                if (screenForBoundsChanged == previousScreen && visible == previousVisibleBounds)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                logger.Warn(LogFormat.Format(string.Concat(DecodeImageName("", "1¼7âÍË¹\u0084U\u0093A±"), $"{ex}"), Array.Empty<object>()), 321);
                return;
            }
            double x = ScreenBounds.X;
            double y = ScreenBounds.Y;
            double width = ScreenBounds.Width;
            double height = ScreenBounds.Height;
            // A window taller or wider than the visible area is snapped to it on that axis.
            if (ScreenBounds.Height > visible.Height)
            {
                y = visible.Top;
                height = visible.Height;
            }
            if (ScreenBounds.Width > visible.Width)
            {
                x = visible.Left;
                width = visible.Width;
            }
            // X keeps the right edge inside the visible area, and Y stays between the top and 90%
            // of the visible height below it. For a 1920×1080 area at the origin, an 800×600
            // window at (1800,1000) moves to (1120,972).
            x = Math.Min(x, visible.Right - width);
            x = Math.Max(x, visible.Left);
            y = Math.Min(y, visible.Top + visible.Height * 0.9f);
            y = Math.Max(y, visible.Top);
            Rectangle bounds = new Rectangle(x, y, width, height);
            // The window is moved only when the clamped bounds differ, so an unchanged window
            // causes no move.
            if (bounds != ScreenBounds)
            {
                App.WindowHelper.MoveWindow(this, bounds);
            }
        }

        private static readonly ILogger logger = LogManager.GetLogger(Decode("þÙÝý´¬½µÌ\u00AD\u0095\u0084\u0095rbd5oHYYi,\"75\u0016", "ènÕ}"));
        /// <summary>
        /// Shared registry of open windows. Windows join it in the constructor and leave it in
        /// OnClosed, and window counts, lookups and close-all loops all use it.
        /// </summary>
        private static List<MainWindow> windows = new List<MainWindow>();
        /// <summary>
        /// True until the first window finishes construction; MustClose runs its startup steps only
        /// while it is set.
        /// </summary>
        private static bool isFirstWindow = true;
        /// <summary>
        /// Set by CloseWindows only while its loop runs; it changes how OnClosed saves the session
        /// and blocks the Windows shutdown.
        /// </summary>
        private static bool closingAll = false;
        private static HashSet<Guid> openedUserIds = new HashSet<Guid>();
        /// <summary>
        /// Title bar button images, shared by all windows and loaded once by the first CreateWidget
        /// call.
        /// </summary>
        private static Image buttonsImage = null;
        private static Image buttonsAltImage = null;
        private static Image buttonsPressedImage = null;
        private static Image buttonsTemplateImage = null;
    }
}
