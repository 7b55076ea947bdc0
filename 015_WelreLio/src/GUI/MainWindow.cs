/*
 * Hosts the application's tabbed main windows and the static registry that holds them. Each
 * constructor runs a one-time startup check for the first window, builds the title canvas and tab
 * panel, places the window on screen and joins the shared windows list. Restoring saved tabs waits
 * for the first Shown event. Current is set whenever a window becomes main and is cleared when it
 * closes, and most static helpers (brain, inbox, selection, URL and file handling) reach the
 * active tab through it. Placement keeps windows on a visible screen and cascades new ones away
 * from identical bounds, and closing the last window copies its last normal bounds into the shared
 * static store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Newtonsoft.Json;

using Xwt;

namespace WelreLio.Gui {
    using WelreLio._xx__xxx_x__x__xxx_xx_xx;

    public partial class MainWindow : Xwt.Window {
        /// <summary>
        /// Canvas width below which OnCanvasBoundsChanged reserves no room for the title buttons;
        /// for example a 480-wide canvas sets titleButtonsWidth to 0.
        /// </summary>
        public const int NarrowWidthThreshold = 500;
        /// <summary>
        /// Used both as the canvas size request and as the floor for DefaultBounds, so a default
        /// window is never narrower than this, even on a small screen.
        /// </summary>
        public const int MinimumWidth = 400;
        /// <summary>
        /// Has the same double role as MinimumWidth, applied to height.
        /// </summary>
        public const int MinimumHeight = 525;
        public const int TitleBarAreaHeight = 54;
        /// <summary>
        /// Starting value for the startup countdown; with one tick per second, the delayed call
        /// fires on the tick that finds the count at zero, about eleven seconds after the first
        /// window is created.
        /// </summary>
        public const int StartupCountdownSeconds = 10;
        /// <summary>
        /// Pixels added to both X and Y each time AvoidOverlap finds another window at the same
        /// spot with the same size.
        /// </summary>
        public const int CascadeOffset = 30;

        private static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Log = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(Decode("", "Í^ùÊ\u0003"));
        /// <summary>
        /// Every window whose constructor completes is appended here, and OnClosed removes it; an
        /// aborted first-window construction returns before being added. CloseWindows copies the
        /// list before closing because Close removes entries.
        /// </summary>
        private static readonly List<MainWindow> windows = new List<MainWindow>();
        /// <summary>
        /// Stays true until one constructor gets past HandleFirstWindowStartup, so an aborted first
        /// attempt leaves the startup work to run again on the next construction.
        /// </summary>
        private static bool isFirstWindow = true;
        /// <summary>
        /// True only while CloseWindows runs its loop; OnClosed tests it in both of its conditional
        /// steps.
        /// </summary>
        private static bool skipSavingState = false;
        /// <summary>
        /// Filled by RegisterUser from every tab-opening method; as a set it holds each user id
        /// once.
        /// </summary>
        private static readonly HashSet<Guid> registeredUserIds = new HashSet<Guid>();
        /// <summary>
        /// Loaded lazily by the first InitializeContent and then shared by every window's title
        /// canvas; the other three images below follow the same rule.
        /// </summary>
        private static Xwt.Drawing.Image buttonsImage = null;
        private static Xwt.Drawing.Image buttonsHighlightImage = null;
        private static Xwt.Drawing.Image buttonsPressedImage = null;
        private static Xwt.Drawing.Image buttonsInvertedImage = null;
        /// <summary>
        /// Time of the most recent UploadFiles call; each delayed follow-up compares against it, so
        /// only the last of a quick burst triggers.
        /// </summary>
        private static DateTime lastUploadTime;

        /// <summary>
        /// Set at the very end of ApplyFullScreen, so it reflects a finished switch; on the
        /// deferred Windows path it stays false during the 100 ms wait.
        /// </summary>
        private bool isFullScreen;
        /// <summary>
        /// Captured only when entering full screen; on macOS, leaving full screen skips the native
        /// toggle if the window was already natively full screen before.
        /// </summary>
        private bool wasNativeFullScreen;
        /// <summary>
        /// Also captured on entry; on non-macOS platforms, when this is set, leaving full screen
        /// re-maximizes 100 ms after restoring the bounds.
        /// </summary>
        private bool wasMaximized;
        /// <summary>
        /// Screen bounds to return to after full screen on non-macOS platforms; on the Windows
        /// maximized path they are re-read after the window has been restored to Normal.
        /// </summary>
        private Rectangle boundsBeforeFullScreen;
        /// <summary>
        /// Saved state handed to the constructor and kept until the first Shown event; RestoreTabs
        /// or its failure handler sets it to null, which turns later Shown events into no-ops.
        /// </summary>
        private _xx_x_x_x__xx_x_xx_____x pendingState;
        /// <summary>
        /// Set when the first-window startup check asks to stop; the window then has no content and
        /// is not in the windows list, and the factory methods skip adding tabs.
        /// </summary>
        private bool isAborted;
        /// <summary>
        /// Any non-null value makes HasOpenPopup true.
        /// </summary>
        public object OpenPopup;
        /// <summary>
        /// Together with currentVisibleBounds, holds the screen and visible area seen by the last
        /// UpdateScreen; when both match again, the refit is skipped.
        /// </summary>
        private Xwt.Screen currentScreen;
        private Rectangle currentVisibleBounds;
        /// <summary>
        /// Last bounds seen while WindowState was Normal; ToggleMaximized writes them back to leave
        /// maximized, and RestorePosition seeds them.
        /// </summary>
        private Rectangle normalBounds;
        private _x_x___x_x_xxx_x__xxx___ canvas;
        /// <summary>
        /// Starts as the button image width plus 4 and is then switched between 0 and the plain
        /// image width by OnCanvasBoundsChanged; TitleAreaWidth adds 60 to it.
        /// </summary>
        private int titleButtonsWidth;
        /// <summary>
        /// On macOS, the widget hit by a forwarded title-bar press; later move and release events
        /// go to it until the release clears it.
        /// </summary>
        private ITitleBarWidget trackedTitleBarWidget;

        #region Properties

        /// <summary>
        /// Assigned in OnBecomeMain and reset to null in OnClosed when the closing window is the
        /// current one; the static Current-based properties below return null while it is unset.
        /// </summary>
        public static MainWindow Current {
            get;
            private set;
        }

        /// <summary>
        /// Updated by OnBoundsChanged only while the window is Normal and not hidden; OnClosed of
        /// the last window stores it in the shared static store.
        /// </summary>
        public Rectangle LastNormalBounds {
            get;
            private set;
        }

        public static _x_xx_x_xx_x_x__x__xxxx CurrentBrainView {
            get {
                return Current?.BrainView;
            }
        }

        public static _xxx___xxx___x____xx_x__ CurrentInboxView {
            get {
                return Current?.InboxView;
            }
        }

        /// <summary>
        /// Requires both a tab panel and a current tab. The user id comes from the current tab
        /// content only when its flag is set, so a tab of another content type, or one with the
        /// flag cleared, gives null.
        /// </summary>
        public Guid? ActiveUserId {
            get {
                if (TabPanel == null || TabPanel._x__xx__xxxx___x_x___xxx == null) {
                    return null;
                }
                var content = ActiveTabContent;
                if (content != null && content.__x_xxx_xxx_xxx) {
                    return content._____xx_xxx___x___xxx;
                }
                return null;
            }
        }

        /// <summary>
        /// AsReadOnly wraps the live list rather than copying it, so the view sees later adds and
        /// removals and must not be enumerated while windows are being closed.
        /// </summary>
        public static IReadOnlyCollection<MainWindow> AllWindows {
            get {
                return windows.AsReadOnly();
            }
        }

        /// <summary>
        /// The static call returns a sequence that is searched for either of two panel types, and
        /// SingleOrDefault throws if more than one item matches. A matching panel decides the mode;
        /// otherwise the current window's detail panel does, and with neither the result is null.
        /// </summary>
        public static WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_._xxx_xx__x___xxx_x___x__ ActiveViewMode {
            get {
                var panel = _xxx_xx__x________xxx.__x_xxxx___xx___x___x_x().Where(
                    candidate => candidate is _xxx_xxxx___xx_x_xxxxxxx ||
                    candidate is _xxx__x___xxx__x__x_x___).SingleOrDefault();
                if (panel is _xxx__x___xxx__x__x_x___) {
                    return (panel as _xxx__x___xxx__x__x_x___)._xxx_x_x_xxxxx___xxx___;
                } else if (panel is _xxx_xxxx___xx_x_xxxxxxx) {
                    return (panel as _xxx_xxxx___xx_x_xxxxxxx)._x__x_x_x__xx_xxxx_x_xxx;
                } else if (CurrentDetailPanel != null) {
                    return CurrentDetailPanel.__xx_xxx_x__x_____x_x___;
                } else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Null when there is no current window, when its current tab has no brain view, or when
        /// the last member in the chain is null.
        /// </summary>
        public static WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____ CurrentBrain {
            get {
                return CurrentBrainView?.__xx_x___x__x__x____xx;
            }
        }

        public static _x_____x_x_x_x__xx__x CurrentDetailPanel {
            get {
                return Current?.DetailPanel;
            }
        }

        public static WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._______xx_xx___x_x_xxx_ CurrentSelection {
            get {
                var brain = CurrentBrain;
                return brain?.___xxxx_xx_xxx__x__xx_x_;
            }
        }

        /// <summary>
        /// Unlike ActiveUserId, this does not test TabPanel for null, so it is only valid after
        /// InitializeContent. It returns null when there is no current tab or when the tab content
        /// is not the expected content type.
        /// </summary>
        public _x_xx_x_xx_x_x__x__xxxx BrainView {
            get {
                if (TabPanel._x__xx__xxxx___x_x___xxx == null) {
                    return null;
                }
                return ActiveTabContent?.__x_x_xxx_x__x____x_xxx;
            }
        }

        private static __x__xxx_____x__x__xx_xx CurrentTabContent {
            get {
                return Current?.ActiveTabContent;
            }
        }

        /// <summary>
        /// The as-cast gives null for tabs holding other content, but a current tab must exist,
        /// otherwise dereferencing it throws; the getters above test for that first.
        /// </summary>
        private __x__xxx_____x__x__xx_xx ActiveTabContent {
            get {
                return TabPanel._x__xx__xxxx___x_x___xxx._____x___x_xxx___xx__ as __x__xxx_____x__x__xx_xx;
            }
        }

        public _xxx___xxx___x____xx_x__ InboxView {
            get {
                if (TabPanel._x__xx__xxxx___x_x___xxx == null) {
                    return null;
                }
                return ActiveTabContent?._x_xxx_____xxxxx__xx__x_;
            }
        }

        public _x_____x_x_x_x__xx__x DetailPanel {
            get {
                if (TabPanel._x__xx__xxxx___x_x___xxx == null) {
                    return null;
                }
                return ActiveTabContent?._x_x_xx__xx_________x__x;
            }
        }

        /// <summary>
        /// Setting the same value is ignored. On entry, the current bounds are recorded along with
        /// whether the window was natively full screen or maximized, so that leaving can restore
        /// them.
        /// </summary>
        public bool IsFullScreen {
            get {
                return isFullScreen;
            }
            set {
                if (isFullScreen == value) {
                    return;
                }
                if (!isFullScreen) {
                    boundsBeforeFullScreen = ScreenBounds;
                    wasNativeFullScreen = WindowState == WindowState.FullScreen;
                    wasMaximized = WindowState == WindowState.Maximized;
                }
                // On Windows a maximized window is first put back to Normal, and the actual switch
                // waits 100 ms. The bounds are re-read in that callback so the saved bounds are
                // the normal ones, and wasMaximized remains true, so leaving full screen
                // re-maximizes.
                if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows && WindowState == WindowState.Maximized && !isFullScreen) {
                    WindowState = WindowState.Normal;
                    _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(100, () => {
                        boundsBeforeFullScreen = ScreenBounds;
                        ApplyFullScreen(value);
                        return false;
                    });
                    // The deferred callback finishes the switch, so isFullScreen is still
                    // unchanged when the setter returns.
                    return;
                }
                ApplyFullScreen(value);
            }
        }

        public bool HasOpenPopup => OpenPopup != null;

        public static int WindowCount {
            get { return windows.Count; }
        }

        public bool IsHidden => __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.___xx___xx_x______xx___x(this);

        /// <summary>
        /// ApplyFullScreen sets the flag tested here to the full-screen value, so in full screen
        /// the tab panel starts at the very top; otherwise it sits 6 pixels down, or 12 on macOS.
        /// </summary>
        public int TabPanelTop {
            get {
                if (TabPanel._xxx_x_xx_x_xx___xx_) {
                    return 0;
                }
                if (!WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) {
                    return 6;
                }
                return 12;
            }
        }

        public ___x__xx_xx_xx_xxx___ TabPanel {
            get; private set;
        }

        public _x_x___x_x_xxx_x__xxx___ TitleCanvas {
            get { return canvas; }
        }

        /// <summary>
        /// The 60 pixels are added on top of the current button width, which is 0 for a narrow
        /// canvas, giving 60.
        /// </summary>
        public int TitleAreaWidth {
            get { return titleButtonsWidth + 60; }
        }
        #endregion

        /// <summary>
        /// Each character is XORed with (seed + index * 7) % 255, because % binds tighter than ^;
        /// the seed is the sum of the first four key characters cast to char. With a seed of 300
        /// the masks run 45, 52, 59 and so on, always within 0..254, and applying the same key
        /// twice gives back the input.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++) {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Applies the same per-character transform as Decode; it is used for the image resource
        /// names and for one log message.
        /// </summary>
        private static string DecodeResource(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++) {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        private void ShowFatalMessage() {
            __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), 1, false));
            __x____x__x_xx_xxxx_xxx._____x_xx_x__x_x_x_x___x(false);
        }

        #region Full screen
        /// <summary>
        /// Records the full-screen flag on the tab panel first, which TabPanelTop then reports as
        /// 0. macOS uses the native full-screen toggle, calling it only when the window state
        /// disagrees with the request, while other platforms remove the decoration and cover the
        /// whole screen. Every path then stores the flag, calls the static listener and asks the
        /// current brain view to update.
        /// </summary>
        private void ApplyFullScreen(bool value) {
            TabPanel._xxx_x_xx_x_xx___xx_ = value;
            if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) {
                if (value && WindowState != WindowState.FullScreen) {
                    __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx______xxx_xx_x__xxx__(this);
                } else if (!wasNativeFullScreen && WindowState == WindowState.FullScreen) {
                    __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx______xxx_xx_x__xxx__(this);
                }
            } else {
                __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._x_x__xxxx_x_xxx_x_x_x(this, !value);
                Decorated = !value;
                if (value) {
                    // Inflate grows the rectangle by 2 on each side, so a 1920×1080 screen at the
                    // origin gives bounds (-2, -2, 1924, 1084), and the window edges lie just past
                    // the screen.
                    ScreenBounds = Screen.Bounds.Inflate(new Size(2, 2));
                } else {
                    ScreenBounds = boundsBeforeFullScreen;
                    if (wasMaximized) {
                        // The re-maximize is deferred by 100 ms so that it comes after the bounds
                        // change above.
                        _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(100, () => {
                            WindowState = WindowState.Maximized;
                            return false;
                        });
                    }
                }
            }
            isFullScreen = value;
            _xx_xxxx_x_xxxxxxx___x._xx_xxxx_xx__x__x_xx____(this);
            if (CurrentBrainView != null) {
                CurrentBrainView.___xx__x___x_____xx___xx();
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Order matters here: the startup check can abort before any content exists, the content
        /// must exist before placement, and the window joins the windows list only once it is fully
        /// set up. Saved tabs are restored later, in OnFirstShown.
        /// </summary>
        private MainWindow(_xx_x_x_x__xx_x_xx_____x savedState) {
            if (HandleFirstWindowStartup()) {
                isAborted = true;
                return;
            }

            __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x__x___xx_xx_xxx(this);
            InitializeContent();
            RestorePosition(savedState);
            pendingState = savedState;
            Shown += OnFirstShown;

            // When the tab panel raises this event, a new selection tab is opened for the shared
            // static user id; OpenSelectBrainTab always makes it the current tab.
            TabPanel._x_x_xxx__x_xxx_x____x_ += (sender, e) => {
                OpenSelectBrainTab(__x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_, false);
            };

            // The cast assumes the event's tab holds the usual tab content type and throws
            // InvalidCastException otherwise; the call made on it is the same one OnClosed makes
            // for each tab.
            TabPanel._xx__xxx_x_x__x_xxx_x__x += (sender, e) => {
                ((__x__xxx_____x__x__xx_xx)e._____xxx__x__xxx_x_x__x_._____x___x_xxx___xx__).___xxx__xx____xxxxxxx___();
            };

            windows.Add(this);
            isFirstWindow = false;
        }

        public static MainWindow Create(_xx_x_x_x__xx_x_xx_____x savedState) {
            return new MainWindow(savedState);
        }

        /// <summary>
        /// Given bounds are used unchanged. Otherwise the new window copies the current window's
        /// bounds, or DefaultBounds when there is none, and FitToScreens then cascades it: a
        /// current window at (100, 100) of 800×600 yields a new one at (130, 130) of the same size.
        /// The window is shown before the brain opens, and a thought is selected only when an id is
        /// passed.
        /// </summary>
        public static MainWindow OpenInNewWindow(WelreLio.__xx__x___x_xxxx____x_x.___x_xx__x_xx_x__xx____ location, Guid? thoughtId, Rectangle? bounds = null) {
            var window = new MainWindow(null);
            Rectangle windowBounds;
            if (bounds.HasValue) {
                windowBounds = bounds.Value;
            } else {
                windowBounds = Current == null ? DefaultBounds() : Current.ScreenBounds;
                // Passes false for scaled, so the screen test uses unscaled visible bounds.
                windowBounds = window.FitToScreens(windowBounds, false);
            }
            window.ScreenBounds = windowBounds;
            window.Show();
            window.OpenBrain(location, true);
            if (thoughtId.HasValue) {
                window.BrainView.__xx_x___x__x__x____xx._xx_______xx___xxxxxx_x_(thoughtId.Value, true);
            }
            return window;
        }

        /// <summary>
        /// Without a user id, the shared static user id is used and fromNewWindow is true; with an
        /// explicit id, fromNewWindow is false. Nothing is added to an aborted window.
        /// </summary>
        public static MainWindow CreateWithBrainSelection(Guid? userId) {
            var window = new MainWindow(null);
            if (!window.isAborted) {
                if (userId.HasValue) {
                    window.OpenSelectBrainTab(userId.Value, false);
                } else {
                    window.OpenSelectBrainTab(__x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_, true);
                }
            }
            return window;
        }

        /// <summary>
        /// An aborted window does not adopt the tab.
        /// </summary>
        public static MainWindow CreateWithTab(__x_______x_xxx____xxx__ tab) {
            var window = new MainWindow(null);
            if (!window.isAborted) {
                window.AdoptTab(tab);
            }
            return window;
        }
        #endregion

        #region Initialize
        /// <summary>
        /// The body runs only for the first window. A pending version left in the shared static
        /// store is moved to another field and handed to the platform update logic; a true answer
        /// aborts the window, otherwise a two-part message is shown. It then starts the startup
        /// countdown, subscribes once to screen changes and returns false so construction
        /// continues.
        /// </summary>
        private static bool HandleFirstWindowStartup() {
            if (isFirstWindow) {
                var pendingVersion = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.______xx__x____xxx__x_xx;
                if (pendingVersion != null) {
                    // The pending value is cleared before the update attempt, so it is acted on
                    // once even if this first attempt aborts the window.
                    __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.______xx__x____xxx__x_xx = null;
                    __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxx_xxx______xx_xxx = pendingVersion;
                    if (__x____x__x_xx_xxxx_xxx._xxxxx__xx_x___x_xxx__x_._x__x_xxxxx___x_x__xx_xx<WelreLio._xx__xxx_x__x__xxx_xx_xx.__xxxx__x___xx____xx_xx_.IPlatformUpdateLogic>().___x______xx_x_x__xx__x_(pendingVersion, false)) {
                        return true;
                    }
                    __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("ÅáîúòÃ\u0085çÉ¤¦º°ò¥\u008B\u0098\u0094ec", "àvú/7Ë"), 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "\u0092«â¿\u0017\u00A0"), 1, false));
                }

                // Xwt repeats the callback every second while it returns true. Starting at 10,
                // ticks decrement the count to 0; the eleventh tick sees 0, makes the call, drops
                // the count to -1 and returns false, so the call happens once and the timer stops.
                int countdown = StartupCountdownSeconds;
                Xwt.Application.TimeoutInvoke(1000, () => {
                    if (countdown == 0) {
                        __x____x__x_xx_xxxx_xxx._xxxxx_xxxxxxxxxx_x_xx_._x____x____xx_x_____xx_x();
                    }
                    countdown--;
                    return countdown > -1;
                });

                // Subscribed inside the first-window branch, so only one handler exists; it walks
                // the live list and refits every open window to the new screen layout.
                Xwt.Desktop.ScreensChanged += (sender, e) => {
                    Log._xx__x__x__xx_xx_xxxx_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("", ""), Array.Empty<object>()), 381);
                    foreach (var window in windows) {
                        __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x__x___xx_xx_xxx(window);
                        window.UpdateScreen();
                    }
                };
            }
            return false;
        }

        /// <summary>
        /// Only the first Shown event does work, because both RestoreTabs and the failure path set
        /// pendingState to null. A failure is logged with the exception, then logged again with the
        /// four saved position fields and a JSON dump of a field of the shared static store, and
        /// the window keeps whatever tabs were already opened.
        /// </summary>
        private void OnFirstShown(object sender, EventArgs e) {
            if (pendingState != null) {
                try {
                    RestoreTabs();
                } catch (Exception ex) {
                    Log.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("\u009A\u009E\u008E\u0091\u008Bwc~v?ELA\\*=p 6\u000C\0\u0016ZóíüâòÖÂÜÞà´º´¨\u0086ÐÑ", "") + ex, Array.Empty<object>()), 401);
                    Log.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("0\u001Cíç÷ý\u0080ÆÞÅÐª©°¬¶\u0089\u0083Ô\u0088wke}?\u000E", "CóLòÃ\u001AwÍ«Uç") + pendingState._xx_x_x_xxx__x_x + Decode("Ü×", "ZÔ^cT2") + pendingState._______x_x_xxxxxxx_xx_x + Decode(":=", "Ch¨ÁUÑøU\u000F\u000Bð") + pendingState._xxxx__xxxx_x_xxxx__xx_ + Decode("Ð$", "¼\u00A0\u0096\tæn\u001FÐM") + pendingState._xxxx____x_xx__xxxxxxxx + Decode("", "½Á\u001B\u0007K/") + JsonConvert.SerializeObject(__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_x___x__xx_x_x___x_x), Array.Empty<object>()), 402);
                    pendingState = null;
                }
            }
        }

        /// <summary>
        /// Compares the running version with the recommended and required versions looked up for
        /// this user and brain. The entry assembly's version is used unless an override flag
        /// supplies a version string, and texts that do not parse fall back to fixed versions.
        /// Meeting both returns true at once; otherwise the shortfall is logged and quiet callers
        /// get false. For example, app 2.5 against recommended 3.0 and required 2.0 meets only the
        /// required version and goes on to the dialog branch.
        /// </summary>
        public static bool IsBrainVersionSupported(Guid userId, Guid brainId, bool quiet) {
            __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._____x__x__xxx_xx_xxx___(userId, brainId, out string recommendedText, out string requiredText);
            Version appVersion = Assembly.GetEntryAssembly().GetName().Version;
            if (__x____x__x_xx_xxxx_xxx.________x_x_xx_x_xxx_x__) {
                appVersion = new Version(__x____x__x_xx_xxxx_xxx._____x__xxxxx_xxx__xxx__);
            }
            if (!Version.TryParse(recommendedText, out Version recommended)) {
                recommended = new Version(Decode("ER³¤¡¶¯", ""));
            }
            if (!Version.TryParse(requiredText, out Version required)) {
                required = new Version(Decode("óäáöïÈÝ", ""));
            }
            bool meetsRecommended = appVersion >= recommended;
            bool meetsRequired = appVersion >= required;
            if (meetsRequired & meetsRecommended) {
                return true;
            }

            Log._xx__x__x__xx_xx_xxxx_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("", "·Ôìoýoû¿") + brainId + Decode("TU\u001Föø¬", "oØ3òcÝ\u0016") + appVersion + Decode("\u0088ÝÓÞù", "") + recommended + Decode("ç¼°\u00ADÞ", "§Î&+ÏÖ\u0086Q\u0011¦ÀÇÂ") + required, Array.Empty<object>()), 426);
            if (quiet) {
                return false;
            }

            // Below the required version the user only gets a message showing whichever of the two
            // versions is higher, as raw text: required 3.1 and recommended 3.0 shows the required
            // text.
            if (!meetsRequired) {
                string shownVersion = required > recommended ? requiredText : recommendedText;
                __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("ûØ·¸³¾\u0085É\u00A0\u0090\u008BRn`jIH@gY2?8*:\u0002", "*ºJ\u0087?O¢\u0002J"), 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("^\u007FR[NQXj\u00057.6\u0002\u001C\u0006\u0015ìäÃýîÓÄÆÞ¦", ""), 1, new string[] { shownVersion }));
                return false;
            }

            // This point is reached only when the app is below the recommended version. Brains
            // listed in the shared set are accepted silently; others get a dialog whose answer
            // must equal one localized label for the brain to be accepted.
            if (!__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx_x_x___x___xx___xxxx.Contains(brainId)) {
                var dialog = new ___xxx___xx___x_xx___x_x(brainId, recommendedText);
                return dialog.__x_x_x_xx_x_____xx__x_x(Current) == WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("$\u0018\0\u000Fíç¾ØÕ", "e»øLöñ\n\u0003"), 0, false);
            }
            return true;
        }

        /// <summary>
        /// Restores the saved window state, except that a minimized state is never reapplied; on
        /// macOS a maximized state is applied after a 2000 ms delay. Each saved tab then becomes a
        /// selection, inbox or brain tab, and the saved selected index is reapplied at the end.
        /// </summary>
        private void RestoreTabs() {
            if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) {
                if (pendingState._____x___x_x__xx_xx_x___ == WindowState.Maximized) {
                    _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(2000, () => {
                        WindowState = WindowState.Maximized;
                        return false;
                    });
                } else if (pendingState._____x___x_x__xx_xx_x___ != WindowState.Iconified) {
                    WindowState = pendingState._____x___x_x__xx_xx_x___;
                }
            } else if (pendingState._____x___x_x__xx_xx_x___ != WindowState.Iconified) {
                WindowState = pendingState._____x___x_x__xx_xx_x___;
            }

            // With no saved tabs, a single selection tab is opened, and the loop below then has
            // nothing to do.
            if (pendingState._____x___xx______xxxxx_.Count == 0) {
                OpenSelectBrainTab(__x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_, false);
            }

            foreach (var tabState in pendingState._____x___xx______xxxxx_) {
                // The inbox flag wins over the selection flag: a state with both set opens an
                // inbox tab.
                if (tabState.SelectBrain && !tabState.IsInboxTab) {
                    OpenSelectBrainTab(tabState.UserId, false);
                } else if (tabState.IsInboxTab) {
                    OpenInboxTab(tabState.UserId);
                } else if (!IsBrainVersionSupported(tabState._x______xx___x___xx___xx.____x__xxxxxxx_xxxxx___x, tabState.BrainId, true)) {
                    OpenSelectBrainTab(tabState.UserId, false);
                } else {
                    // Each brain tab is opened with select set to true, so the last one opened is
                    // current until the saved index is applied below. The cast throws if the new
                    // tab does not hold the usual content type.
                    var content = (__x__xxx_____x__x__xx_xx)OpenBrainTab(tabState._x______xx___x___xx___xx, tabState.PlexPersistentUserState, tabState.UserId, true)._____x___x_xxx___xx__;
                    var view = content.__x_x_xxx_x__x____x_xxx;
                    var brain = view.__xx_x___x__x__x____xx;
                    // Orientation and position are applied before the splitter state and the
                    // optional swap; on macOS the swap is scheduled through the delayed-call
                    // helper with 0 ms.
                    view.__xx_x_xxxxx_xxxxx___._x____xx_x_x___xx__xxx_x = tabState.MainSplitterIsHorizontal ? _x__x_x_xxx_x_x__xxx_._xx___x_xxxx__xxxx_x__x.Horizontal : _x__x_x_xxx_x_x__xxx_._xx___x_xxxx__xxxx_x__x.Vertical;
                    view.__xx_x_xxxxx_xxxxx___._x_x___x_xx_xxxxx_x__ = tabState.MainSplitterPosition;
                    if (tabState.MainSplitterState == _x__x_x_xxx_x_x__xxx_._xxx___xxx_x___xx__x_xx._x__xx_xx___x_x_xxxx_x) {
                        view.__xx_x_xxxxx_xxxxx___.___xxx__xxxx____xxxxxx_();
                    } else if (tabState.MainSplitterState == _x__x_x_xxx_x_x__xxx_._xxx___xxx_x___xx__x_xx.__x_x____xxxx____x__xxxx) {
                        view.__xx_x_xxxxx_xxxxx___._x__xx_xx_xx_x___xx____x();
                    }
                    if (tabState.MainSplitterSwapped) {
                        if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) {
                            _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(0, () => {
                                view.__xx_x_xxxxx_xxxxx___.__xx__xx_x__xx____xx_x();
                                return false;
                            });
                        } else {
                            view.__xx_x_xxxxx_xxxxx___.__xx__xx_x__xx____xx_x();
                        }
                    }
                    view._xxx_x_xx_xx_xxx__x_xx_ = tabState.RightPanelIsOpen;
                    view._x__xxx_x___xxxxxxxx_x__._x_x___x_xx_xxxxx_x__ = tabState.RightPanelSpitterPosition;
                    view._xx_xxx_xx__x___x____xxx = tabState.RightPanelSelectedTab;
                    view.___xxxx_x_x___x__x_xx = tabState.TimelinePanelIsOpen;
                    brain.__x_xxx___x_xx__xx___xx = tabState.NotesEditorTextZoomRatio;
                    // Only true saved values are applied, so a false value leaves the brain and
                    // view as they were created.
                    if (tabState.ShowForgottenThoughts) {
                        brain.__x__xx__x_xx___xxx_(true);
                        view._x__x_xx_xx_xx_xx_x__xx_ = true;
                    }
                    if (tabState.ShouldHidePrivateThoughts) {
                        brain.____x__x____xx____x____x(true);
                    }
                    // Selection is restored only for a non-empty list; a null or empty list leaves
                    // the new brain's selection alone.
                    if (tabState.SelectedThoughtIds != null && tabState.SelectedThoughtIds.Count != 0) {
                        brain.___xxxx_xx_xxx__x__xx_x_._x_x_xx__x____xx_xxx_x_x(tabState.SelectedThoughtIds, false, true);
                    }
                }
            }

            // An index of -1, or one past the end of the tab list, is ignored: with three tabs, 2
            // selects the third tab and 3 does nothing.
            int selectedIndex = pendingState.__xx___x_xx_x_xx__xx__;
            if (selectedIndex > -1 && selectedIndex < TabPanel.___xx___xx_xxx_xx_x_x__x._xxxx_xx___xxx___xxx__xx.Count) {
                TabPanel.___x_xx__x____xx__xxx_xx(TabPanel.___xx___xx_xxx_xx_x_x__x._xxxx_xx___xxx___xxx__xx[selectedIndex], true);
            }
            // Clearing the pending state here is what stops later Shown events from restoring
            // again.
            pendingState = null;
        }

        /// <summary>
        /// Restores a single tab outside the startup path. Unlike RestoreTabs, the selection flag
        /// decides first, with the inbox flag choosing between an inbox tab and a selection tab,
        /// and no version check is made before opening a brain tab. It ends with the same static
        /// call that the tab-opening methods make.
        /// </summary>
        public void RestoreTab(__x____xx_x_x_x___x____ tabState) {
            if (tabState.SelectBrain) {
                if (tabState.IsInboxTab) {
                    OpenInboxTab(tabState.UserId);
                } else {
                    OpenSelectBrainTab(tabState.UserId, false);
                }
            } else {
                var content = (__x__xxx_____x__x__xx_xx)OpenBrainTab(tabState._x______xx___x___xx___xx, tabState.PlexPersistentUserState, tabState.UserId, true)._____x___x_xxx___xx__;
                var view = content.__x_x_xxx_x__x____x_xxx;
                var brain = view.__xx_x___x__x__x____xx;
                view.__xx_x_xxxxx_xxxxx___._x____xx_x_x___xx__xxx_x = tabState.MainSplitterIsHorizontal ? _x__x_x_xxx_x_x__xxx_._xx___x_xxxx__xxxx_x__x.Horizontal : _x__x_x_xxx_x_x__xxx_._xx___x_xxxx__xxxx_x__x.Vertical;
                view.__xx_x_xxxxx_xxxxx___._x_x___x_xx_xxxxx_x__ = tabState.MainSplitterPosition;
                if (tabState.MainSplitterState == _x__x_x_xxx_x_x__xxx_._xxx___xxx_x___xx__x_xx._x__xx_xx___x_x_xxxx_x) {
                    view.__xx_x_xxxxx_xxxxx___.___xxx__xxxx____xxxxxx_();
                } else if (tabState.MainSplitterState == _x__x_x_xxx_x_x__xxx_._xxx___xxx_x___xx__x_xx.__x_x____xxxx____x__xxxx) {
                    view.__xx_x_xxxxx_xxxxx___._x__xx_xx_xx_x___xx____x();
                }
                if (tabState.MainSplitterSwapped) {
                    if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) {
                        _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(0, () => {
                            view.__xx_x_xxxxx_xxxxx___.__xx__xx_x__xx____xx_x();
                            return false;
                        });
                    } else {
                        view.__xx_x_xxxxx_xxxxx___.__xx__xx_x__xx____xx_x();
                    }
                }
                view._xxx_x_xx_xx_xxx__x_xx_ = tabState.RightPanelIsOpen;
                view._x__xxx_x___xxxxxxxx_x__._x_x___x_xx_xxxxx_x__ = tabState.RightPanelSpitterPosition;
                view.___xxxx_x_x___x__x_xx = tabState.TimelinePanelIsOpen;
                view._xx_xxx_xx__x___x____xxx = tabState.RightPanelSelectedTab;
                brain.__x_xxx___x_xx__xx___xx = tabState.NotesEditorTextZoomRatio;
                if (tabState.ShowForgottenThoughts) {
                    brain.__x__xx__x_xx___xxx_(true);
                    view._x__x_xx_xx_xx_xx_x__xx_ = true;
                }
                if (tabState.ShouldHidePrivateThoughts) {
                    brain.____x__x____xx____x____x(true);
                }
                if (tabState.SelectedThoughtIds != null && tabState.SelectedThoughtIds.Count != 0) {
                    brain.___xxxx_xx_xxx__x__xx_x_._x_x_xx__x____xx_xxx_x_x(tabState.SelectedThoughtIds, false, true);
                }
            }
            _xxxx_x_x__xx_xxx_x_xx_x._xx_xxx__xxxxxxx__xxxxx_();
        }

        /// <summary>
        /// Images are loaded only while the shared ones are still null, with a static flag choosing
        /// between two highlight resources. The canvas gets the minimum size and the tab panel as a
        /// child. On macOS the canvas is handed to the platform helper with two callbacks instead
        /// of becoming Content, and the method returns early with an empty title; elsewhere it
        /// becomes Content with a fixed title.
        /// </summary>
        void InitializeContent() {
            Padding = new WidgetSpacing();
            if (buttonsImage == null) {
                buttonsImage = _x_x_x___x__x_xx__xx__x._x_x____x_xx__xxx_x_x_x(DecodeResource("", "\u0090:JñÛ\u0002"), false);
                buttonsHighlightImage = _x_x_x___x__x_xx__xx__x._x_x____x_xx__xxx_x_x_x(__x____x__x_xx_xxxx_xxx._x_xxxxxx___xx_x__x____ ? DecodeResource("i,.\u0010+\u0001\u000E\0[8æùúìðÖ\u0083ýÖ£®µ¤ð¦\u0083\u0081\u0094g{\\xyJdZ])\u000C.$6J\u001B\u001C\u001E", "Âz\u009F`TáW\u001EÄ") : DecodeResource("VauUlDE]\u0014\u0005-<=)\u000B\u001B\\0íæéðï\u008DéÞÊÑ£¿\u0098´\u0085\u0086¸\u009E\u0099n#duE", "F\u0087\t+ûgw¸"), false);
                buttonsPressedImage = _x_x_x___x__x_xx__xx__x._x_x____x_xx__xxx_x_x_x(DecodeResource("\u0088\u008B\u008F³\u008Aan`;XFYZLP6c\u001D6\u0003\u000E\u0015\u0004PÌâñõÙáÌÙÓê»¼¾", ""), false);
                buttonsInvertedImage = _x_x_x___x__x_xx__xx__x._x_x____x_xx__xxx_x_x_x(DecodeResource("\u0012%1\u0019\u0010\u0008\u0019\u0019PÁéàñÕÇß\u0098ô©ªµ¼\u0093É§\u009B\u009Eks[zOIf\\[+d!68", ""), true);
            }

            // Provisional width; OnCanvasBoundsChanged replaces it with either 0 or the plain
            // image width once the canvas is laid out.
            titleButtonsWidth = (int)buttonsImage.Width + 4;

            canvas = new _x_x___x_x_xxx_x__xxx___(this, buttonsImage, buttonsHighlightImage, buttonsPressedImage, buttonsInvertedImage);

            canvas.WidthRequest = MinimumWidth;
            canvas.HeightRequest = MinimumHeight;

            TabPanel = new ___x__xx_xx_xx_xxx___(this);
            canvas.AddChild(TabPanel);
            canvas.BoundsChanged += OnCanvasBoundsChanged;
            // Only Normal-state bounds are kept, so maximizing or going full screen never
            // overwrites the bounds ToggleMaximized returns to.
            BoundsChanged += (sender, e) => {
                if (WindowState == WindowState.Normal) {
                    normalBounds = ScreenBounds;
                }
            };

            if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) {
                // Routes title-bar mouse events to the tab widgets. A press is hit-tested on the
                // canvas; if a widget is found, the point is made relative to its bounds, a press
                // is sent and the widget is tracked. Later events go only to the tracked widget, a
                // release ends tracking, and the return value says whether the event was consumed.
                // A press at (150, 20) on a widget whose bounds start at (120, 10) arrives as (30,
                // 10).
                Func<_x___x_xx__xxxx___xxx_, double, double, PointerButton, bool> forwardTitleBarEvent = (kind, x, y, button) => {
                    if (kind == _x___x_xx__xxxx___xxx_._____x_x______x__xxx_x__xxx_xx_x_) {
                        trackedTitleBarWidget = ____x_xxxx_x____xx_x._x_x_x______xxxx_xxxx(canvas, x, y);
                        if (trackedTitleBarWidget != null) {
                            var widgetBounds = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x__xx___x_x_x_x_xxxx_(trackedTitleBarWidget._x_x_xxxxxxxx__x__x__xx_);
                            x -= widgetBounds.X;
                            y -= widgetBounds.Y;
                            var pressArgs = new Xwt.ButtonEventArgs();
                            pressArgs.X = x;
                            pressArgs.Y = y;
                            pressArgs.Button = button;
                            trackedTitleBarWidget.__x_xxxxxxx__xxxx_xx_x(trackedTitleBarWidget, pressArgs);
                            return true;
                        }
                        return false;
                    }
                    if (trackedTitleBarWidget == null) {
                        return false;
                    }
                    var trackedBounds = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x__xx___x_x_x_x_xxxx_(trackedTitleBarWidget._x_x_xxxxxxxx__x__x__xx_);
                    x -= trackedBounds.X;
                    y -= trackedBounds.Y;
                    if (kind == _x___x_xx__xxxx___xxx_._xx_xxxx_x_xx_xx_xxx_xx_) {
                        var releaseArgs = new Xwt.ButtonEventArgs();
                        releaseArgs.X = x;
                        releaseArgs.Y = y;
                        releaseArgs.Button = button;
                        trackedTitleBarWidget._x_______x_xx__xx___xxx_(trackedTitleBarWidget, releaseArgs);
                        trackedTitleBarWidget = null;
                    } else {
                        // Any kind other than press and release is sent as a move, stamped with
                        // the current local ticks.
                        var moveArgs = new Xwt.MouseMovedEventArgs(DateTime.Now.Ticks, x, y);
                        trackedTitleBarWidget._x_xx__xx____x__x__xxx_x(trackedTitleBarWidget, moveArgs);
                    }
                    return true;
                };
                // Unions the bounds of every tab, using Rectangle.Zero to mean nothing has been
                // collected yet, then converts the result to window-relative coordinates and adds
                // 25 to the width. Tabs at (110, 205, 80, 30) and (190, 205, 80, 30) in a window
                // at (100, 200) give (10, 5, 185, 30).
                Func<Rectangle> getTabsBounds = () => {
                    var tabsBounds = Rectangle.Zero;
                    for (int index = 0; index < TabPanel.___xx___xx_xxx_xx_x_x__x._x_xx_x_x_x_xxx__xx_xxx_; index++) {
                        var tab = TabPanel.___xx___xx_xxx_xx_x_x__x._xx_xx_xxxx_____xx___xx(index);
                        var tabBounds = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x__xx___x_x_x_x_xxxx_(tab);
                        if (tabsBounds == Rectangle.Zero) {
                            tabsBounds = tabBounds;
                        } else {
                            tabsBounds = tabsBounds.Union(tabBounds);
                        }
                    }
                    tabsBounds.X -= ScreenBounds.X;
                    tabsBounds.Y -= ScreenBounds.Y;
                    tabsBounds.Width += 25;
                    return tabsBounds;
                };

                // Hands the window, the canvas and both callbacks above to the platform helper.
                __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.___x____x__xxx_xxx_x_xxx(this, canvas, 0, 5, forwardTitleBarEvent, getTabsBounds);

                // Whenever the tab strip raises this event, the tab area is recomputed through the
                // same callback.
                TabPanel.___xx___xx_xxx_xx_x_x__x._x__xx___xx_x_xx__x___x_ += (sender, e) => {
                    __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.___x_x___xx_x_xx___xx(this, getTabsBounds);
                };

                TabPanel.___xx___xx_xxx_xx_x_x__x.__x____x__x_x_xxxx_x_x_x = canvas._xxx__x____x______xx_;
                // Captured by the release handler below, so each window tracks its own last
                // release time. Two releases within the helper's threshold count as a
                // double-click, but only in Normal or Maximized state and only when the second
                // release lies above TabPanelTop.
                long lastReleaseTicks = 0L;
                canvas.ButtonReleased += (sender, e) => {
                    if (WindowState == WindowState.Normal || WindowState == WindowState.Maximized) {
                        if (lastReleaseTicks > 0L) {
                            if (DateTime.UtcNow.Ticks - lastReleaseTicks <= ______x__xx__x_______x_._x_xxx___x_xx_____xx__xx && e.Y < TabPanelTop) {
                                HandleTitleBarDoubleClick();
                            }
                        }
                    }
                    // Every release updates the timestamp and refits the window to its screen,
                    // even when no double-click was detected.
                    lastReleaseTicks = DateTime.UtcNow.Ticks;
                    UpdateScreen();
                };
                Title = "";
                return;
            }

            Content = canvas;
            Title = ______x__xx__x_______x_.__xx_x_xx__xx__x_x_____x;
        }
        #endregion

        #region Window placement
        /// <summary>
        /// The platform helper decides the double-click action; only the maximize toggle and
        /// minimize are handled, and any other result does nothing.
        /// </summary>
        public void HandleTitleBarDoubleClick() {
            var action = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx__x__x__x___xx__xxxxx();
            if (action == _______x__xx_xx_xx__xx._____xx____xx___x____xx) {
                ToggleMaximized();
                return;
            }
            if (action == _______x__xx_xx_xx__xx.____xxxxxx__xx_x______xx) {
                MinimizeWindow();
            }
        }

        /// <summary>
        /// Leaving maximized writes back normalBounds rather than changing WindowState, and
        /// entering maximized saves the current bounds first.
        /// </summary>
        private void ToggleMaximized() {
            if (WindowState == WindowState.Maximized) {
                ScreenBounds = normalBounds;
                return;
            }
            normalBounds = ScreenBounds;
            WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// Saved bounds come from the four position fields of the saved state; without a saved
        /// state, a value from the shared static store is converted instead. Either way
        /// FitToScreens may move the result, which also seeds normalBounds.
        /// </summary>
        private void RestorePosition(_x__x_x_x_x_xxxxxxx_x__ savedState) {
            Rectangle bounds;
            if (savedState != null) {
                bounds = new Rectangle(savedState._xx_x_x_xxx__x_x, savedState._______x_x_xxxxxxx_xx_x, savedState._xxxx__xxxx_x_xxxx__xx_, savedState._xxxx____x_xx__xxxxxxxx);
            } else {
                bounds = _x_x_x___x__x_xx__xx__x._xx____x_x_x_xx_xxx__xx(__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_xxx__xx___x__x___xxx);
            }

            bounds = FitToScreens(bounds, false);
            ScreenBounds = bounds;
            normalBounds = bounds;
        }

        /// <summary>
        /// Cascades the bounds away from other windows first. If the result is not on any screen,
        /// it is replaced by the default bounds, scaled by the primary screen's scale factor when
        /// requested, and cascaded again. Bounds that no attached screen contains therefore end up
        /// centred on the primary screen.
        /// </summary>
        public Rectangle FitToScreens(Rectangle bounds, bool scaled) {
            bounds = AvoidOverlap(bounds);
            if (!IsOnAnyScreen(bounds, scaled)) {
                bounds = DefaultBounds();
                if (scaled) {
                    bounds = ____x_xxxx_x____xx_x.__xx____xx_x_xxxxxx_xxxx(bounds, Xwt.Desktop.PrimaryScreen.ScaleFactor);
                }
                bounds = AvoidOverlap(bounds);
            }
            return bounds;
        }

        /// <summary>
        /// Empty bounds never count as visible. Bounds pass if some screen's visible area, grown by
        /// 10 on every side, fully contains them: a visible area of (0, 25, 1920, 1055) becomes
        /// (-10, 15, 1940, 1075), so a window at (-5, 20) of 800×600 still passes.
        /// </summary>
        private static bool IsOnAnyScreen(Rectangle bounds, bool scaled) {
            if (bounds.IsEmpty) {
                return false;
            }

            foreach (var screen in Xwt.Desktop.Screens) {
                var visible = screen.VisibleBounds;
                if (scaled) {
                    visible = ____x_xxxx_x____xx_x.__xx____xx_x_xxxxxx_xxxx(visible, screen.ScaleFactor);
                }
                if (visible.Inflate(10, 10).Contains(bounds)) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Repeats until no other window has a top-left corner within 2 pixels (squared distance
        /// under 4) and exactly the same size. Each hit shifts both coordinates by CascadeOffset
        /// and rescans, so with same-sized windows at (100, 100) and (130, 130), bounds at (100,
        /// 100) end at (160, 160). A window of a different size never counts as overlapping.
        /// </summary>
        private Rectangle AvoidOverlap(Rectangle bounds) {
            bool overlapping;
            do {
                overlapping = false;
                foreach (var window in windows) {
                    if (window != this) {
                        double dx = bounds.X - window.ScreenBounds.X;
                        double dy = bounds.Y - window.ScreenBounds.Y;
                        if (dx * dx + dy * dy < 4) {
                            if (window.ScreenBounds.Size == bounds.Size) {
                                overlapping = true;
                                break;
                            }
                        }
                    }
                }
                if (overlapping) {
                    bounds.X += CascadeOffset;
                    bounds.Y += CascadeOffset;
                }
            }
            while (overlapping);
            return bounds;
        }

        /// <summary>
        /// Takes 80% of the primary screen's visible area, raised to the minimum size, and centres
        /// it. A visible area of (0, 0, 1600, 900) gives 1280×720 at (160, 90); a 450-wide area
        /// gives width 400 at X 25.
        /// </summary>
        public static Rectangle DefaultBounds() {
            var visible = Xwt.Desktop.PrimaryScreen.VisibleBounds;
            var bounds = new Rectangle();
            bounds.Width = (int)Math.Max(visible.Width * 0.8f, MinimumWidth);
            bounds.Height = (int)Math.Max(visible.Height * 0.8f, MinimumHeight);
            bounds.X = (int)(visible.X + (visible.Width - bounds.Width) * 0.5);
            bounds.Y = (int)(visible.Y + (visible.Height - bounds.Height) * 0.5);
            return bounds;
        }

        /// <summary>
        /// Below the narrow threshold the title buttons get no width; otherwise they get the plain
        /// image width, without the extra 4 used at start-up. The tab panel fills the canvas below
        /// TabPanelTop only while it belongs to this window, and then the platform helper is called
        /// with the canvas.
        /// </summary>
        void OnCanvasBoundsChanged(object sender, EventArgs e) {
            if (canvas.Bounds.Width < NarrowWidthThreshold) {
                titleButtonsWidth = 0;
            } else {
                titleButtonsWidth = (int)buttonsImage.Width;
            }

            if (TabPanel.ParentWindow == this) {
                var tabPanelBounds = new Rectangle(0, TabPanelTop, canvas.Bounds.Width, canvas.Bounds.Height - TabPanelTop);
                canvas.SetChildBounds(TabPanel, tabPanelBounds);
            }

            __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__xxx_x_____x_xxxx_xxx_(canvas);
        }

        /// <summary>
        /// Uses the window's screen when the window is visible, otherwise the primary screen. If
        /// neither the screen nor the visible area changed since the last call, it stops, and a
        /// failure while reading them is logged and also stops. Otherwise the window is shrunk to
        /// the visible area where it is larger, kept inside horizontally and kept with its top
        /// inside the limits below, and the result goes to the platform helper.
        /// </summary>
        public void UpdateScreen() {
            var oldScreen = currentScreen;
            var oldVisibleBounds = currentVisibleBounds;
            if (Visible) {
                currentScreen = Screen;
            } else {
                currentScreen = null;
            }

            Rectangle visible;
            try {
                if (currentScreen == null) {
                    visible = Xwt.Desktop.PrimaryScreen.VisibleBounds;
                } else {
                    visible = currentScreen.VisibleBounds;
                }

                currentVisibleBounds = visible;
                if (currentScreen == oldScreen && visible == oldVisibleBounds) {
                    return;
                }
            } catch (Exception ex) {
                Log.___xxxxx_xxxxxxxx___x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeResource("", "\u000Bßbz¥?ûmXJN") + ex, Array.Empty<object>()), 319);
                return;
            }

            double x = ScreenBounds.X;
            double y = ScreenBounds.Y;
            double width = ScreenBounds.Width;
            double height = ScreenBounds.Height;
            if (ScreenBounds.Height > visible.Height) {
                y = visible.Top;
                height = visible.Height;
            }
            if (ScreenBounds.Width > visible.Width) {
                x = visible.Left;
                width = visible.Width;
            }
            // With a visible area of (0, 0, 1440, 900), a window at (1000, 50) of 800×600 is moved
            // to X 640, so its right edge meets 1440; Y 50 is already inside its range.
            x = Math.Min(x, visible.Right - width);
            x = Math.Max(x, visible.Left);
            // Only the top is limited here, to 810 for a 900-high area starting at 0, so the
            // bottom may still extend past the visible area.
            y = Math.Min(y, visible.Top + visible.Height * 0.9f);
            y = Math.Max(y, visible.Top);
            var fitted = new Rectangle(x, y, width, height);

            __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.____x_x_xx__xxx___x_____(this, fitted);
        }
        #endregion

        #region Activation
        /// <summary>
        /// Key activation is treated the same as becoming main.
        /// </summary>
        protected override void OnBecomeKey() {
            OnBecomeMain();
        }

        /// <summary>
        /// Makes the same call on the current brain view that OnBecomeMain makes on other windows'
        /// views, then calls a method on the static viewer if one is set.
        /// </summary>
        public static void DeactivateCurrent() {
            if (Current != null && Current.BrainView != null) {
                Current.BrainView._x___x_xxx_xx__x___xxx_();
            }
            _x__x_xxx___x__xxx__x_._xxxxx_xxxx_x__x___xx_xx?.__xxx__x_x__x_x_x__x___x();
        }

        /// <summary>
        /// Becoming main makes this the Current window and copies its current tab's user id into
        /// the shared static user id; the as-cast result is dereferenced, so the current tab must
        /// hold the usual content type. After the static listener call and a redraw, every other
        /// window's brain view gets the call DeactivateCurrent makes.
        /// </summary>
        protected override void OnBecomeMain() {
            Current = this;
            if (TabPanel._x__xx__xxxx___x_x___xxx != null) {
                __x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_ = (TabPanel._x__xx__xxxx___x_x___xxx._____x___x_xxx___xx__ as __x__xxx_____x__x__xx_xx)._____xx_xxx___x___xxx;
            }
            _xx_xxxx_x_xxxxxxx___x._xx_xxxx_xx__x__x_xx____(this);
            canvas.QueueDraw();

            foreach (var window in windows) {
                if (Current != window && window.BrainView != null) {
                    window.BrainView._x___x_xxx_xx__x___xxx_();
                }
            }
        }
        #endregion

        #region Tabs
        /// <summary>
        /// The set keeps each id once, so repeated calls from every tab open have no effect after
        /// the first.
        /// </summary>
        public static void RegisterUser(Guid userId) {
            if (registeredUserIds.Contains(userId)) {
                return;
            }
            registeredUserIds.Add(userId);
        }

        /// <summary>
        /// Always uses the shared static user id.
        /// </summary>
        public void OpenBrain(WelreLio.__xx__x___x_xxxx____x_x.___x_xx__x_xx_x__xx____ location, bool select = true) {
            OpenBrainTab(location, null, __x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_, select);
        }

        /// <summary>
        /// Web locations are handed to a static handler and never reach a tab; other locations go
        /// to the current tab's content and are ignored when there is no current tab.
        /// </summary>
        public void OpenLocation(WelreLio.__xx__x___x_xxxx____x_x.___x_xx__x_xx_x__xx____ location) {
            if (location.____xx_____xx______x_ == WelreLio.__xx__x___x_xxxx____x_x.___x_x___xx___x_xxx_x___.Web) {
                WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_._x_x__xx_xx_____x_x__._x_xxxx__xx__x__xx___x_(location);
                return;
            }
            if (TabPanel._x__xx__xxxx___x_x___xxx == null) {
                return;
            }
            ActiveTabContent?._xx_xxx_x____xxxx_xxxx_x(location);
            _xxxx_x_x__xx_xxx_x_xx_x._xx_xxx__xxxxxxx__xxxxx_();
        }

        /// <summary>
        /// CommitCurrentBrain runs before the new content is created; the tab is then added with a
        /// localized title, made current and initialized. OpenInboxTab and OpenBrainTab use the
        /// same order.
        /// </summary>
        public __x_______x_xxx____xxx__ OpenSelectBrainTab(Guid userId, bool fromNewWindow = false) {
            RegisterUser(userId);
            CommitCurrentBrain();
            var content = new __x__xxx_____x__x__xx_xx(userId, true, fromNewWindow);
            var tab = TabPanel._xxx__x_x__x_xx_xxxx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("\u000F&:\u000B\u0007<\u001E\rñ¢ÑèÀÁÁÅ", "¬D:\"Q"), 0, false), content, WelreLio.__xx__x___x_xxxx____x_x.___x_x___xx___x_xxx_x___.None);
            TabPanel._x__xx__xxxx___x_x___xxx = tab;
            content.___xx_xx______xx_xxx_xx_();
            _xxxx_x_x__xx_xxx_x_xx_x._xx_xxx__xxxxxxx__xxxxx_();
            return tab;
        }

        /// <summary>
        /// Same as OpenSelectBrainTab, except that the content is created with its flag cleared and
        /// is given the user id through an extra call before its tab is added.
        /// </summary>
        public __x_______x_xxx____xxx__ OpenInboxTab(Guid userId) {
            RegisterUser(userId);
            CommitCurrentBrain();
            var content = new __x__xxx_____x__x__xx_xx(userId, false, false);
            content.___x__x__x_xxxx_xx_xx__(userId);
            var tab = TabPanel._xxx__x_x__x_xx_xxxx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "ç1sZ)\u001C\u008D"), 0, false), content, WelreLio.__xx__x___x_xxxx____x_x.___x_x___xx___x_xxx_x___.None);
            TabPanel._x__xx__xxxx___x_x___xxx = tab;
            content.___xx_xx______xx_xxx_xx_();
            _xxxx_x_x__xx_xxx_x_xx_x._xx_xxx__xxxxxxx__xxxxx_();
            return tab;
        }

        /// <summary>
        /// The tab starts with an empty title. When select is false, the new tab is still made
        /// current for a moment and then the previous tab, which may be null, is restored, so the
        /// panel goes through a selection change. The content is then given the location and user
        /// state and initialized.
        /// </summary>
        public __x_______x_xxx____xxx__ OpenBrainTab(WelreLio.__xx__x___x_xxxx____x_x.___x_xx__x_xx_x__xx____ location, WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x_x_xx_xx____x___x__xx userState, Guid userId, bool select = true) {
            RegisterUser(userId);
            CommitCurrentBrain();
            var content = new __x__xxx_____x__x__xx_xx(userId, false, false);
            var tab = TabPanel._xxx__x_x__x_xx_xxxx_x("", content, location.____xx_____xx______x_);
            if (select) {
                TabPanel._x__xx__xxxx___x_x___xxx = tab;
            } else {
                var previousTab = TabPanel._x__xx__xxxx___x_x___xxx;
                TabPanel._x__xx__xxxx___x_x___xxx = tab;
                TabPanel._x__xx__xxxx___x_x___xxx = previousTab;
            }
            content._xxx_x_x__x_x_xxxx___x(location, userState);
            content._____x_____x_x_x___x_x__();
            content.___xx_xx______xx_xxx_xx_();
            // The content's parent window is passed on as a MainWindow, which is null if the cast
            // fails.
            _xx_xxxx_x_xxxxxxx___x._xx_xxxx_xx__x__x_xx____(content.ParentWindow as MainWindow);
            _xxxx_x_x__xx_xxx_x_xx_x._xx_xxx__xxxxxxx__xxxxx_();
            return tab;
        }

        /// <summary>
        /// Works on the Current window's brain view, which is not necessarily this window's.
        /// </summary>
        private void CommitCurrentBrain() {
            if (CurrentBrainView != null) {
                CurrentBrainView._x___xx____x__x_x______x._____x_x_xxx____xxxx();
            }
        }

        /// <summary>
        /// The tab is added to this panel and made its current tab.
        /// </summary>
        public void AdoptTab(__x_______x_xxx____xxx__ tab) {
            TabPanel._xx____xx__xxx____x__x_x(tab);
            TabPanel._x__xx__xxxx___x_x___xxx = tab;
        }

        /// <summary>
        /// Does nothing once this window has left the list. Otherwise it acts on the Current
        /// window's tab panel, closing the alternate tab when the panel's flag is set and the
        /// current tab when it is not.
        /// </summary>
        public void CloseCurrentTab() {
            if (windows.Contains(this)) {
                var tabPanel = Current.TabPanel;
                (tabPanel.___x_xx_xxxx_x__xxx_x_x_ ? tabPanel._x______x__x_x_xxxx_xx__ : tabPanel._x__xx__xxxx___x_x___xxx).__xxx___xx___x_xx_x_xx__();
            }
        }

        /// <summary>
        /// Iterates a copy because closing tabs changes the list. The kept tab is re-read from the
        /// Current window's panel on each pass; with the flag set the alternate tab is kept, and if
        /// the loop reaches the current tab, selection first moves to the kept tab so that the
        /// current tab can then be closed.
        /// </summary>
        public void CloseOtherTabs() {
            foreach (var tab in new List<__x_______x_xxx____xxx__>(TabPanel.___xx___xx_xxx_xx_x_x__x._xxxx_xx___xxx___xxx__xx)) {
                var keptTab = Current.TabPanel._x__xx__xxxx___x_x___xxx;
                if (Current.TabPanel.___x_xx_xxxx_x__xxx_x_x_) {
                    keptTab = Current.TabPanel._x______x__x_x_xxxx_xx__;
                    if (tab == TabPanel._x__xx__xxxx___x_x___xxx) {
                        TabPanel.___x_xx__x____xx__xxx_xx(keptTab, true);
                    }
                }
                if (tab != keptTab) {
                    tab.__xxx___xx___x_xx_x_xx__();
                }
            }
        }
        #endregion

        #region Closing
        /// <summary>
        /// Calls OnClosed directly, so all of its cleanup also runs through this method.
        /// </summary>
        public void Close()
        {
            OnClosed();
        }

        /// <summary>
        /// Cleanup runs in a fixed order. A static window frame is closed, then one of two static
        /// calls is made. Every tab's content gets its close call and the window leaves the list.
        /// If it was the last window, it stores its bounds and calls two static services. Finally
        /// Current is cleared, another service is called and the window is disposed.
        /// </summary>
        protected override void OnClosed() {
            if (__x____x__x_xx_xxxx_xxx._xx___x____x___xxx_xxxx_ != null) {
                ((WindowFrame)__x____x__x_xx_xxxx_xxx._xx___x____x___xxx_xxxx_).Close();
                __x____x__x_xx_xxxx_xxx._xx___x____x___xxx_xxxx_ = null;
            }

            // The first call is made only on Windows, for the last open window with a non-zero
            // count from its tab panel, when neither skipSavingState nor a static flag is set;
            // this window is still in the list here, so a count of 1 means it is the last one.
            if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows && !skipSavingState && !__x____x__x_xx_xxxx_xxx._____xxx___xxxxx_____xx_ && windows.Count == 1 && TabPanel != null && TabPanel._x___x__x_x_xxx__x_xxxx != 0) {
                _xxxx_x_x__xx_xxx_x_xx_x.____x__xxx__xx__x_xx__xx();
            } else {
                _xxxx_x_x__xx_xxx_x_xx_x._xx_xxx__xxxxxxx__xxxxx_();
            }

            if (TabPanel != null) {
                foreach (var tab in TabPanel.___xx___xx_xxx_xx_x_x__x._xxxx_xx___xxx___xxx__xx) {
                    ((__x__xxx_____x__x__xx_xx)tab._____x___x_xxx___xx__).___xxx__xx____xxxxxxx___();
                }
            }

            _xx_xxxx_x_xxxxxxx___x._xx_xxxx_xx__x__x_xx____(this);
            windows.Remove(this);

            // The list has already lost this window, so zero means it was the last one.
            if (windows.Count == 0) {
                __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_xxx__xx___x__x___xxx = _x_x_x___x__x_xx__xx__x.__x_xx__xxxxxx__xx_x_x_(LastNormalBounds);
                __x____x__x_xx_xxxx_xxx._xxxxx__xx_x___x_xxx__x_._x__x_xxxxx___x_x__xx_xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_>()._xxxx_x__x___x_xx_xxxx();
                // This closing call with these flags runs only on Windows and only when
                // CloseWindows is not skipping saves.
                if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows && !skipSavingState) {
                    __x____x__x_xx_xxxx_xxx.___xx_x_x__xxxxxxx___x(false, true, true, true, true);
                }
            }

            // Another window may already be Current, in which case Current is left unchanged.
            if (Current == this) {
                Current = null;
            }

            __x____x__x_xx_xxxx_xxx._xxxxx__xx_x___x_xxx__x_._x__x_xxxxx___x_x__xx_xx<WelreLio.__xx__x___x_xxxx____x_x.__x_xxx__xx_x__x_x__xxx>()._______xx_xxxxxx__xxxxx();

            // Dispose comes last so that every step above can still use the window.
            Dispose();
        }

        /// <summary>
        /// Passes true, so closing windows by user never takes the save paths in OnClosed.
        /// </summary>
        public static void CloseWindowsForUser(Guid userId) {
            CloseWindows(userId, true);
        }

        public static void CloseAllWindows(bool skipSave) {
            CloseWindows(null, skipSave);
        }

        /// <summary>
        /// Works on a copy because Close removes each window from the list. skipSavingState holds
        /// the caller's choice only for this loop and is reset afterwards. With a user id, only
        /// windows whose current tab belongs to that user close, and a window with no current user
        /// never matches.
        /// </summary>
        private static void CloseWindows(Guid? userId, bool skipSave) {
            var windowsToClose = new List<MainWindow>(windows);

            skipSavingState = skipSave;
            foreach (var window in windowsToClose) {
                if (userId.HasValue) {
                    if (window.ActiveUserId != userId) {
                        continue;
                    }
                }
                window.Close();
            }
            skipSavingState = false;
        }
        #endregion

        /// <summary>
        /// On macOS, when isFullScreen is set but the Current window's state is not FullScreen, the
        /// flag is cleared through the setter. LastNormalBounds follows only Normal, non-hidden
        /// windows, and is not updated when both coordinates are -32000; afterwards the same static
        /// call used after tab changes is made.
        /// </summary>
        protected override void OnBoundsChanged(BoundsChangedEventArgs args) {
            base.OnBoundsChanged(args);
            __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__________x____x__x_x_x();

            if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs && isFullScreen && Current.WindowState != WindowState.FullScreen) {
                IsFullScreen = false;
            }

            if (WindowState == WindowState.Normal && !IsHidden) {
                Rectangle bounds = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.____xx_x_xx___x__x_xx_x_(this);
                if (bounds.X != -32000 || bounds.Y != -32000) {
                    LastNormalBounds = bounds;
                }
            }
            _xxxx_x_x__xx_xxx_x_xx_x._xx_xxx__xxxxxxx__xxxxx_();
        }

        /// <summary>
        /// Windows with zero opacity are left out. Bounds are the dictionary key, so when two
        /// windows' tab strips report identical bounds, only the later window is kept.
        /// </summary>
        public static Dictionary<Rectangle, MainWindow> GetTabStripBounds() {
            var result = new Dictionary<Rectangle, MainWindow>();
            foreach (var window in windows) {
                if (window.Opacity != 0) {
                    var tabStrip = window.TabPanel.___xx___xx_xxx_xx_x_x__x;
                    Rectangle bounds = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x__xx___x_x_x_x_xxxx_(tabStrip);
                    result[bounds] = window;
                }
            }
            return result;
        }

        public void CancelDrag() {
            __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__xxx__x__x____x_(this);
            _xxxx_x_x__xx_xxx_x_xx_x._xx_xxx__xxxxxxx__xxxxx_();
        }

        public void MinimizeWindow() {
            __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx_xx__x_x_____x____x(this);
        }

        #region Navigation
        /// <summary>
        /// With a static viewer present, the thought is shown there; otherwise the brain selects it
        /// directly. Any failure is rethrown when handleErrors is false. A cloud brain with a
        /// flagged sync object offers a choice, and picking the first option calls the static
        /// helper with the brain's location and the thought id; any other failure shows a generic
        /// message.
        /// </summary>
        public static void NavigateToThought(WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____ brain, Guid thoughtId, bool handleErrors = true) {
            try {
                var viewer = _x__x_xxx___x__xxx__x_._xxxxx_xxxx_x__x___xx_xx;
                if (viewer != null) {
                    viewer.___x__x____xx_x_x_x_____(brain._xxxxx_x_x_x______xx__(thoughtId).Thought, false);
                } else {
                    brain._xx_______xx___xxxxxx_x_(thoughtId, true);
                }
            } catch (Exception) {
                if (!handleErrors) {
                    throw;
                }
                if (brain.___x__x______x_____xx___.____xx_____xx______x_ == WelreLio.__xx__x___x_xxxx____x_x.___x_x___xx___x_xxx_x___.Cloud) {
                    var sync = __x____x__x_xx_xxxx_xxx._xxxxxxxxxxx_____x__xx__._x___xx______xx___xxx_x_(brain.___x__x______x_____xx___);
                    if (sync != null && sync.__x_x__x_xx_xx_xxx_xx_x_) {
                        string title = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "P\u00196·_ZÒÂ\u009A¶"), 0, false);
                        string message = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("ÊëæïÂÍÔ\u0096ì¿£·\u008F\u008D¯\u0099\u0099\u009ARe{nEAD", "µÐ¶J\u0088Û7ËM5W"), 1, false);
                        string syncOption = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("ÝÓÙÀÔ¬ç\u0083®°\u0086", "\u00865\u0003à¡®õPÌ"), 0, false);
                        string cancelOption = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("BrzasM\u0004rYQ%(8", ""), 0, false);
                        if (__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_.__xxxx_x___x__x___xx_xxx(title, message, new string[] { syncOption, cancelOption }) == syncOption) {
                            __x____x__x_xx_xxxx_xxx._xxxxxxxxxxx_____x__xx__._x___x__x_xxxx__x__xx_(brain.___x__x______x_____xx___, false, false, thoughtId);
                        }
                        return;
                    }
                }
                __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("øÙ°¹°¿ºÈ©\u0091\u0088wc\u007FykOBZo*&%06\u0011\"\u001C\u000EÇçúøù", "Ï¿4ñC\u0010"), 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("ËèçèÃÎÕ\u0099ú\u00A0¿§³\u008F\u0089\u009B\u009F\u0092kX{uTOGBs+?\u00146\u0015\t\n", "@Lö\u0003\u0094"), 1, false));
            }
        }

        /// <summary>
        /// The prefix is compared with the culture-sensitive StartsWith overload; only a prefixed
        /// link is passed on, with the prefix removed, and anything else returns false.
        /// </summary>
        public static bool TryOpenBrainLink(string link) {
            if (link.StartsWith(WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____.__x____xx__x_xx__xxxx_)) {
                link = link.Substring(WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____.__x____xx__x_xx__xxxx_.Length);
                return ___xxx_xx__x_xxx_xx_x__x._xx___x_x_xxx_xx_x_x_xx_(link);
            }
            return false;
        }

        /// <summary>
        /// Guid.Empty acts as a wildcard and returns every brain view in every window's tabs, in
        /// window order and then tab order.
        /// </summary>
        public static List<_x_xx_x_xx_x_x__x__xxxx> GetBrainViews(Guid brainId) {
            var result = new List<_x_xx_x_xx_x_x__x__xxxx>();
            foreach (var window in AllWindows) {
                foreach (var tab in window.TabPanel.___xx___xx_xxx_xx_x_x__x._xxxx_xx___xxx___xxx__xx) {
                    var content = tab._____x___x_xxx___xx__ as __x__xxx_____x__x__xx_xx;
                    if (content != null && content.__x_x_xxx_x__x____x_xxx != null) {
                        if (brainId == Guid.Empty || content.__x_x_xxx_x__x____x_xxx.__xx_x___x__x__x____xx.__xxx____x_xx___x_xx_xx_ == brainId) {
                            result.Add(content.__x_x_xxx_x__x____x_xxx);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Collects every inbox view across all windows' tabs, in window order and then tab order.
        /// </summary>
        public static List<_xxx___xxx___x____xx_x__> GetInboxViews() {
            var result = new List<_xxx___xxx___x____xx_x__>();
            foreach (var window in AllWindows) {
                foreach (var tab in window.TabPanel.___xx___xx_xxx_xx_x_x__x._xxxx_xx___xxx___xxx__xx) {
                    var content = tab._____x___x_xxx___xx__ as __x__xxx_____x__x__xx_xx;
                    if (content != null && content._x_xxx_____xxxxx__xx__x_ != null) {
                        result.Add(content._x_xxx_____xxxxx__xx__x_);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Passes force through to every brain view found with the wildcard id.
        /// </summary>
        public static void RefreshAllBrainViews(bool force = false) {
            foreach (var view in GetBrainViews(Guid.Empty)) {
                view.___xxxx_xxxxx__xx_xxx_x.__x_x_x_xx_x__xxxxx_xxxx(force);
            }
        }

        /// <summary>
        /// Refreshes with force only when the static interval exceeds five seconds; shorter gaps do
        /// nothing.
        /// </summary>
        public static void RefreshAfterInactivity() {
            if (_xx_xxxx_x_xxxxxxx___x._xx__x____x_xx_xx___xx__.TotalSeconds > 5) {
                RefreshAllBrainViews(true);
            }
        }

        /// <summary>
        /// A single file with either of two special extensions gets special handling; the
        /// comparison ignores case and includes the dot returned by Path.GetExtension. Everything
        /// else, including any drop of several files, is uploaded. The first extension always opens
        /// the import dialog, even when there is no current brain.
        /// </summary>
        public static void OpenFiles(string[] paths) {
            var brain = (Current?.TabPanel?._x__xx__xxxx___x_x___xxx._____x___x_xxx___xx__ as __x__xxx_____x__x__xx_xx)?.__x_x_xxx_x__x____x_xxx?.__xx_x___x__x__x____xx;
            if (paths.Length == 1) {
                string path = paths[0];
                string extension = Path.GetExtension(path);
                if (extension.Equals(WelreLio.____x___xxxxx_x_xx_xxxx._xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_.__x__xx__xxxx___xxx__x, StringComparison.OrdinalIgnoreCase)) {
                    var importDialog = new ___xxx_______x__xx______(brain);
                    importDialog._xx___x__x_____xx___x(path);
                    importDialog.__x_x_x_xx_x_____xx__x_x(Current);
                    return;
                }
                // For the second extension, the file must first pass the static check; it then
                // needs a current brain for the dialog, and without one a message is shown
                // instead.
                if (extension.Equals(WelreLio.____x___xxxxx_x_xx_xxxx._xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_._x_x_x_x__x_x_x__x_xxx_, StringComparison.OrdinalIgnoreCase)) {
                    if (_xxx_xxx_x______xx_x._____xxx______x_x__x__xx(path) == null) {
                        __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "^ñ:\u0085ß\u0011"), 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("çÃÐÔÐ¡ã\u0096©\u0083\u0080\u009E£\u0096c`q5kGFVR,(\u0011(\0\u0001\u0001\"\u0015áæ÷ßÉËË", "êã\u0007Í\u000Fùx-i\u0081BíÚ"), 0, false));
                        return;
                    }
                    if (brain != null) {
                        var dialog = new ____xx__x__x__x___xxx_xx(brain, ____xx__x__x__x___xxx_xx._xx__xxx___x___xxxxx__xx._xx_x_x__x_xxx_x__x___x, null);
                        dialog.__x_x_x_xx_x_____xx__x_x(Current);
                        return;
                    }
                    __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "Ø\u009E'0¥nI\u0012\u008Ay=zz"), 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), 0, false));
                    return;
                }
                UploadFiles(paths);
                return;
            }
            UploadFiles(paths);
        }

        /// <summary>
        /// Requires an active user id other than a special value, otherwise a message is shown and
        /// nothing is uploaded. The outcome message uses the file count when more than one file was
        /// sent. After each call the follow-up waits 2100 ms and runs only if no newer upload came
        /// within the last 2 seconds: uploads at 0 s and 1 s skip the first follow-up at 2.1 s and
        /// run the second at 3.1 s.
        /// </summary>
        private static void UploadFiles(string[] paths) {
            Guid? userId = Current?.ActiveUserId;
            if (!userId.HasValue || userId == WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x.___xx___xxx__x___xxxxx_x._____xxx_xx__xx__x_____x) {
                __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("\u0089©¬º¤Í¤\u009E\u00ADsb|TjBC]Y]*(\u0011)\u0010\u0006\u0002", "Lí\u0018n*~ö«ócªx\u0088as½4"), 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("?\u0013æäê·îÈûÆÙ±\u008B§¹¶\u008A\u008C\u0096\u0097fOcjpT", ""), 1, false));
                return;
            }

            var result = (WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x>)__x____x__x_xx_xxxx_xxx.___x____x_xx_x_xxx_xxx_x._xxxxx_xxxxx_xx__xxxxx(userId.Value).__x_x___x_x___x__x_xx_x_(WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx.Files, paths);
            if (result._x__xxxx___x_xxx__xxx__()) {
                string message = paths.Length > 1
                    ? WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "lZ\u0098ýLðªY\u008B+ªCÉ"), new string[] { paths.Length.ToString(Decode("\u0018m", "jY\u0015}×w")) })
                    : WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("s/* .s-\u001F\u0017\u0014Áãêðø÷ÅóÊÞ¯£\u0096´\u009A", "õ\u0012¸y\"S"), 0, false);
                __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_xx_____xxxxx_x___(WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx.__x_xx__xx_x______xxx___(message, userId.Value, WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx.Success, WelreLio.____x___xxxxx_x_xx_xxxx._xxxx__xxx__x__xxxx_xxxx.Default));
            } else {
                __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("ð®¥¡\u00ADò¥\u008B\u0098\u0094ecZz]GN", "?ÅsA\u0016:[sÅÛ\u000Ff\u0089"), 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("n@WS;d\u001796\n\u0008\u0010/íÈôó", "¶¾®\u0003g\u0018ê\u0008Þ}OÌ´"), 1, false));
            }

            lastUploadTime = DateTime.UtcNow;
            _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(2100, () => {
                if ((DateTime.UtcNow - lastUploadTime).TotalSeconds >= 2) {
                    // The follow-up uses the user id captured when the upload was made, not the
                    // user who is active when it runs.
                    __x____x__x_xx_xxxx_xxx.___x____x_xx_x_xxx_xxx_x.__x__x_xx________x___xx_(userId.Value);
                }
                return false;
            });
        }

        /// <summary>
        /// The dialog is run against Current; a non-empty user id from it is given to the current
        /// tab content and becomes the shared static user id.
        /// </summary>
        public static void ShowLogin(WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x._x_x__x_xxx_x_x____xx_ server) {
            var dialog = new ___x__xxxx___x____x_x(server);
            dialog.__x_x_x_xx_x_____xx__x_x(Current);
            if (dialog._x_x_x_x__x_x__x_xxxx_ != Guid.Empty) {
                CurrentTabContent.___x_xx__xxx___xxxx__x_x(dialog._x_x_x_x__x_x__x_xxxx_);
                __x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_ = dialog._x_x_x_x__x_x__x_xxxx_;
            }
        }

        /// <summary>
        /// Parses the URL into a command plus brain and thought ids. Window commands make sure a
        /// window exists, ask for login when no user is active and bring the window forward.
        /// Brain-thought commands look for the brain and fall back to web or download choices.
        /// Show-thought works only on the current brain. The return value tells the caller whether
        /// the URL was handled.
        /// </summary>
        public static bool HandleUrl(string url) {
            Guid brainId = Guid.Empty;
            Guid thoughtId = Guid.Empty;
            var command = WelreLio.____x___xxxxx_x_xx_xxxx.___x___x____xxx____xx_xx._____x___xx__x_xxx_x____(url, ref brainId, ref thoughtId);
            switch (command) {
                case WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x.ShowWindow:
                case WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x.ShowBrainList:
                case WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x.ReplaceCurrentTab: {
                    if (Current == null) {
                        CreateWithBrainSelection(null);
                    }
                    Guid? userId = Current.ActiveUserId;
                    if (!userId.HasValue || userId == WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x.___xx___xxx__x___xxxxx_x._____xxx_xx__xx__x_____x) {
                        ShowLogin(__x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._x_xxxxxxxx_x__x_xx___x().Single(server => ((WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x._x___xxxx____xxx_xx__)server)._____xx_______xx___xxx == WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x._x_x__x_xxx_x_x____xx_.___x_x__x_xx______));
                    }
                    var window = Current;
                    window.Present();
                    // ShowWindow ends here, as do the other two commands when the current tab
                    // already shows an inbox; otherwise ReplaceCurrentTab closes the current tab
                    // and a selection tab is opened.
                    if (command == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x.ShowWindow || CurrentInboxView != null) {
                        return true;
                    }
                    if (command == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x.ReplaceCurrentTab) {
                        window.CloseCurrentTab();
                    }
                    if (CurrentInboxView == null) {
                        window.OpenSelectBrainTab(__x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_, false);
                    }
                    return true;
                }
                case WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x.OpenBrainThought: {
                    // A window found here already shows the brain, so only navigation remains.
                    var window = FindWindowForBrain(brainId, thoughtId, out var location);
                    if (window != null) {
                        NavigateToThought(window.BrainView.__xx_x___x__x__x____xx, thoughtId, true);
                        return true;
                    }
                    // The brain exists only as a web location. The user can download it; pick the
                    // web option, which builds a URL from the server constant, brain id and
                    // thought id and passes it to a static helper; or cancel, which returns false.
                    if (location != null) {
                        string title = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "m¡ôI`º£"), 0, false);
                        string message = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("¸\u0099wxs~E\tlG]*$\u007F\r\r*#\u0015\rëîñãûñÃáß¬§»³\u009F\u0096\u008A\u009B\u0097", ""), 1, false);
                        string webOption = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("/\u0006\u0014õúõå°êÜÖÔ", ""), 0, false);
                        string downloadOption = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("qO5< 8s \u0004\u0005\u0017ìèïñ", "M?\u007F'¿\u0017Ú£¡q\u0003´éZ"), 0, false);
                        string cancelOption = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "¨Mñ2î%a+\u008D"), 0, false);
                        string answer = __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_.__xxxx_x___x__x___xx_xxx(title, message, new string[] { downloadOption, webOption, cancelOption });
                        if (answer == downloadOption) {
                            __x____x__x_xx_xxxx_xxx._xxxxxxxxxxx_____x__xx__._x___x__x_xxxx__x__xx_(location, false, false, thoughtId);
                            Log._xx__x__x__xx_xx_xxxx_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("³\u0091qcxtCMYYYe\u000E!;\u0008\u0006O", "õoa1\u0010\u0087") + brainId + Decode("¸³\u008A", "[¤ï¦\u000E¡-Ð ²mr\u0091"), Array.Empty<object>()), 1097);
                        } else if (answer == webOption) {
                            var user = __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._______x__x_xx__x_.SingleOrDefault(candidate => candidate._xx__x_x_x___x_xx_x___x_ == location.____x__xxxxxxx_xxxxx___x);
                            // Single throws unless exactly one server matches the user's server;
                            // only one specific server gets the web URL, and any other is logged.
                            var server = __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._x_xxxxxxxx_x__x_xx___x().Single(candidate => ((WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x._x___xxxx____xxx_xx__)candidate)._____xx_______xx___xxx == user._x__xxx_xxx_xx_x_x____x);
                            if (((WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x._x___xxxx____xxx_xx__)server)._____xx_______xx___xxx == WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x._x_x__x_xxx_x_x____xx_.___x_x__x_xx______) {
                                string webUrl = WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x._x_x__x_xxx_x_x____xx_.__xxx_xx____xxxxxxx__x_x + Decode("", "\u009DJÅ25dö\u0081") + brainId.ToString() + Decode("¬þù÷êÁÅÀÈí", "") + thoughtId.ToString();
                                _x_x_x___x__x_xx__xx__x.__xxx__xxxx_xx_x______x(webUrl, true);
                            } else {
                                Log.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("", "Êy±á^¡ÞO\u000Bò") + server.__x____x_xxx_xx_xx___x__, Array.Empty<object>()), 1106);
                            }
                        } else {
                            return false;
                        }
                        return true;
                    }

                    // When nothing is found, a message with the brain id is shown and the URL and
                    // ids are logged, and true is still returned.
                    string notFoundMessage = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "÷«=v¶\u0001ä\u008A\u0087¦ÔMÁº«"), new string[] { WelreLio.__xxxx_x__xx_x_xx_x_x___.___xxx____xxx_xxx_xx_xx.__x____xx_xx_x___x_____(brainId) });
                    __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("íÂÝÆÝ¤¯ÿ\u009A\u00AD\u0087\u0084\u009AÕVX]V~PkUR.\u001D9#2\0", ""), 0, false), notFoundMessage);
                    Log.___xxxxx_xxxxxxxx___x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("", "¥êHyàQ") + url + Decode("\u0001J]WT*f;=ZG", "j\u0014n4,N°") + brainId.ToString() + Decode("³îÉÇÚÑÕ°æ»½ÚÇ", "\u000C\u0016\u00ADÃ\u00ADý\u007Fè") + thoughtId.ToString(), Array.Empty<object>()), 1117);
                    return true;
                }
                // Needs a current brain and brain view; the window is presented only when no
                // static viewer is open, and navigation follows.
                case WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x.ShowThought: {
                    if (CurrentBrain != null && CurrentBrainView != null) {
                        var window = Current;
                        if (_x__x_xxx___x__xxx__x_._xxxxx_xxxx_x__x___xx_xx == null) {
                            window.Present();
                        }
                        NavigateToThought(CurrentBrain, thoughtId, true);
                        return true;
                    }
                    return false;
                }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Searches in widening steps: the current brain first, then each window's current brain,
        /// then every tab of every window, selecting the tab it finds; each hit brings its window
        /// forward. Failing that, it searches the brain lists of the shared static user and then of
        /// other flagged users. A web location is returned through webLocation with a null window,
        /// and any other location opens in the Current window or, when there is none, in a new
        /// window.
        /// </summary>
        public static MainWindow FindWindowForBrain(Guid brainId, Guid? thoughtId, out WelreLio.__xx__x___x_xxxx____x_x.___x_xx__x_xx_x__xx____ webLocation) {
            webLocation = null;
            if (CurrentBrain != null && CurrentBrainView != null && CurrentBrain.__xxx____x_xx___x_xx_xx_ == brainId) {
                var current = Current;
                if (_x__x_xxx___x__xxx__x_._xxxxx_xxxx_x__x___xx_xx == null) {
                    current.Present();
                }
                return current;
            }

            foreach (var window in AllWindows) {
                if (window.BrainView != null && window.BrainView.__xx_x___x__x__x____xx.__xxx____x_xx___x_xx_xx_ == brainId) {
                    window.Present();
                    return window;
                }
            }

            foreach (var window in AllWindows) {
                foreach (var tab in window.TabPanel.___xx___xx_xxx_xx_x_x__x._xxxx_xx___xxx___xxx__xx) {
                    var content = tab._____x___x_xxx___xx__ as __x__xxx_____x__x__xx_xx;
                    if (content != null && content.__x_x_xxx_x__x____x_xxx != null && content.__x_x_xxx_x__x____x_xxx.__xx_x___x__x__x____xx.__xxx____x_xx___x_xx_xx_ == brainId) {
                        window.TabPanel._x__xx__xxxx___x_x___xxx = tab;
                        window.Present();
                        return window;
                    }
                }
            }

            // The shared static user comes first and is excluded from the flagged users, so that
            // user's list is not searched twice.
            var userIds = new List<Guid> { __x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_ };
            userIds.AddRange(__x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._______x__x_xx__x_
                .Where(user => user._xx__x_x_x___x_xx_x___x_ != __x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_ && user._xxxxx___x_x_xx_____xx__)
                .Select(user => user._xx__x_x_x___x_xx_x___x_));
            foreach (var userId in userIds) {
                // SingleOrDefault throws if one user's list holds the brain more than once.
                var location = __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._x__xx_x_x_xxx_xx__xx___(userId, true, true, true).SingleOrDefault(candidate => candidate.___xxxxxxx_xx_x__x__x_xx == brainId);
                if (location != null) {
                    if (location.____xx_____xx______x_ == WelreLio.__xx__x___x_xxxx____x_x.___x_x___xx___x_xxx_x___.Web) {
                        webLocation = location;
                        return null;
                    }
                    var current = Current;
                    if (current != null) {
                        current.Present();
                        current.OpenBrainTab(location, null, userId, true);
                        return current;
                    }
                    // The new window also selects the thought when an id was given.
                    return OpenInNewWindow(location, thoughtId);
                }
            }
            return null;
        }
        #endregion
    }
}
