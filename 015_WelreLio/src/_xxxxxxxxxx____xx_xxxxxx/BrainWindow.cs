/*
 * Manages the application's top-level windows. Each window normally holds a tab view, and each tab
 * carries a controller that exposes brain, user and search views. Static state links the windows:
 * _HACK_allWindows lists every registered window, Current is the window that last became main, and
 * openedUserIds records user ids that tabs were opened for. Static helpers route links, files and
 * version checks to the right window through Current. Windows are built only by the factory
 * methods; the first one checks for a pending update, and a saved state is applied on Shown.
 * Closing runs through OnClosed, which disposes tab controllers and unregisters the window.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using LogMessage = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx;
using Localizer = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x;
using PlatformInfo = WelreLio.____xx__x__x__x__x._x_______x________x___;
using WelreLio.Design;

#nullable enable

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    /// <summary>
    /// The constructor is private, so instances come only from Create, CreateForBrain,
    /// CreateForUser and CreateForTab.
    /// </summary>
    public class BrainWindow : Window
    {
        /// <summary>
        /// The window's own full-screen flag. ApplyFullScreen sets it only after the platform
        /// calls, so it can trail WindowState while a deferred transition is pending.
        /// </summary>
        private bool isFullScreen;
        /// <summary>
        /// True when WindowState was already FullScreen as full screen was entered. ApplyFullScreen
        /// reads it so that leaving does not toggle a native full-screen state this window did not
        /// enter itself.
        /// </summary>
        private bool wasNativeFullScreen;
        /// <summary>
        /// Captured on entering full screen; on leaving, the non-_____xxx path re-maximizes the
        /// window in a deferred callback when this is set.
        /// </summary>
        private bool wasMaximized;
        /// <summary>
        /// Bounds captured on entering full screen and assigned back on leaving, on the
        /// non-_____xxx path only.
        /// </summary>
        private Rectangle boundsBeforeFullScreen;
        /// <summary>
        /// Saved state given to the constructor. It is kept until the first Shown, then cleared by
        /// RestoreState on success or by OnShownRestoreState on failure, so it is applied at most
        /// once.
        /// </summary>
        private __xx_x_xx___xx_xxx__x_x_? pendingRestoreState;
        /// <summary>
        /// Set only when the constructor returns early for an update. Such a window has no TabView
        /// or content panel, so CreateForUser and CreateForTab check this flag before adding tabs.
        /// </summary>
        private bool updateInProgress;

        /// <summary>
        /// Any non-null value makes IsHiddenBrain return true.
        /// </summary>
        public object? PlaceHolder;

        /// <summary>
        /// Time of the most recent attachment import; the deferred callback in
        /// ImportFilesAsAttachments compares against it so that a quick series of imports triggers
        /// the follow-up call only after a quiet period.
        /// </summary>
        private static DateTime lastAttachmentImportTime;

        public const int CompactLayoutWidth = 500;
        /// <summary>
        /// Lower clamp for the width in GetDefaultBounds; the content panel requests the same width
        /// in init_lazy_stuffs_for_the_main_window.
        /// </summary>
        public const int MinimumWidth = 400;
        /// <summary>
        /// Lower clamp for the height in GetDefaultBounds; the content panel requests the same
        /// height.
        /// </summary>
        public const int MinimumHeight = 525;
        /// <summary>
        /// Upper clamps for GetDefaultBounds, so default windows stay at most 2400 by 1600 on very
        /// large screens.
        /// </summary>
        public const int MaximumWidth = 2400;
        public const int MaximumHeight = 1600;
        public const int HeaderHeight = 54;
        /// <summary>
        /// Start value of the countdown in CheckPendingUpdate; with a 1000 ms repeating timer the
        /// final action runs on the eleventh tick.
        /// </summary>
        public const int UpdateCountdownSeconds = 10;
        /// <summary>
        /// Step added to X and Y each time CascadeFromOtherWindows finds another window at the same
        /// origin and size.
        /// </summary>
        public const int CascadeOffset = 30;

        /// <summary>
        /// Screen seen by the previous KeepOnScreen call; it is null when the window was not
        /// visible then.
        /// </summary>
        private Screen? lastScreen;
        /// <summary>
        /// Visible bounds seen by the previous KeepOnScreen call. Together with lastScreen it lets
        /// KeepOnScreen return early when nothing about the screen has changed.
        /// </summary>
        private Rectangle lastScreenVisibleBounds;
        /// <summary>
        /// Last bounds taken while WindowState was Normal. ToggleMaximized assigns them back to
        /// leave the maximized state.
        /// </summary>
        private Rectangle normalBounds;
        /// <summary>
        /// Root widget of the window, built in init_lazy_stuffs_for_the_main_window; TabView is its
        /// child.
        /// </summary>
        private __x_x_x__xxxx__x_xxxxx_x contentPanel;
        /// <summary>
        /// Width reserved for the logo: image width plus 4 at setup, later the image width, or 0
        /// when the content panel is narrower than 500.
        /// </summary>
        private int logoWidth;
        /// <summary>
        /// Title-bar widget that took the last button press on the _____xxx platform. It gets every
        /// later move and the release, and is cleared on release.
        /// </summary>
        private ITitleBarWidget? pressedTitleBarWidget;

        private static readonly WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger Logger = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger( Unscramble( "bU!\t 8\t\t@1\u0019ðáå÷ï\u0088àÕÒ¬\u009E¹¹º\u008A\u009B", "" ) );

        /// <summary>
        /// Every window whose constructor got past the update check, in creation order. Iterations
        /// that can close windows go over a copy, because OnClosed removes entries.
        /// </summary>
        private static List<BrainWindow> _HACK_allWindows = new List<BrainWindow>();

        /// <summary>
        /// True until the first constructor finishes, so CheckPendingUpdate does its work only for
        /// the first window. An early return for an update leaves it true.
        /// </summary>
        private static bool isFirstWindow = true;
        /// <summary>
        /// True only while CloseWindows runs with closingApplication set; OnClosed reads it to skip
        /// the last-window actions on the _x_x_xx_xxxx___x_x____xx platform.
        /// </summary>
        private static bool closingAll = false;
        /// <summary>
        /// User ids that OpenTab and OpenInboxTab have opened tabs for, each kept once.
        /// </summary>
        private static HashSet<Guid> openedUserIds = new HashSet<Guid>();
        /// <summary>
        /// Images loaded together on first construction and shared by every later window; all four
        /// are set whenever logoImage is non-null.
        /// </summary>
        private static Image? logoImage = null;
        private static Image? headerImage = null;
        private static Image? footerImage = null;
        private static Image? accentImage = null;

        /// <summary>
        /// Set in OnBecomeMain (also reached through OnBecomeKey) and cleared in OnClosed only when
        /// the closing window is still current.
        /// </summary>
        public static BrainWindow Current { get; private set; }

        /// <summary>
        /// Updated in OnBoundsChanged only while the window is Normal and not minimized. OnClosed
        /// persists it when the last window closes.
        /// </summary>
        public Rectangle LastNormalBounds { get; private set; }

        /// <summary>
        /// The seed is the char sum of the first four key characters, so key must have at least
        /// four. Each character i is XORed with (seed + 7 * i) % 255. For example, with seed 100
        /// the character at i = 3 is XORed with 121. XOR is its own inverse, so the same routine
        /// turns text either way.
        /// </summary>
        private static string Unscramble( string text, string key )
        {
            char seed = (char)( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
            char[] chars = text.ToCharArray();
            for ( int i = 0; i < chars.Length; i++ )
            {
                chars[ i ] = (char)( chars[ i ] ^ ( seed + i * 7 ) % 255 );
            }
            return new string( chars );
        }

        /// <summary>
        /// Null when no window is current or the current window has no selected brain view.
        /// </summary>
        public static ___xx___xx_________xxxx CurrentBrainView => Current?.BrainView;

        public static ___xx__xx__x__x_xx__xx CurrentUserView => Current?.UserView;

        /// <summary>
        /// Null unless a tab is selected and its controller reports the flag checked below; only
        /// then is the controller's stored id returned.
        /// </summary>
        public System.Guid? HiddenBrainID
        {
            get
            {
                if ( TabView?.__xx_x_xx_x_x_x___xx_ is null )
                {
                    return null;
                }

                if ( TabController is not null && TabController._x____xx__x___xx___x__ )
                {
                    return TabController._xx__xxx__x_x__x__xxx_;
                }

                return null;
            }
        }

        /// <summary>
        /// A read-only wrapper over the live list, so it shows later additions and removals. Code
        /// that closes windows while iterating must copy it first.
        /// </summary>
        public static IReadOnlyCollection<BrainWindow> AllWindows => _HACK_allWindows.AsReadOnly();

        /// <summary>
        /// Prefers editor results, then search results, then the current search panel's value.
        /// </summary>
        public static WelreLio._xxxxxxxxxx____xx_xxxxxx._xx_xxxx_x_xxxx__xx____._xxx___x__x_xx_x_x__ CurrentSearch
        {
            get
            {
                // SingleOrDefault throws when more than one matching item is present, so at most
                // one of either kind may exist at a time.
                var search = _xxx___xxx_x__x__x_x_xx._xx_x_xx__xxx_xx________()
                            .Where( x => x is __x_xx__x_xxxx__x__xxxxx || x is __x___x_xxx_x__xxxxxx__x ).SingleOrDefault();

                if ( search is __x___x_xxx_x__xxxxxx__x editorResults )
                {
                    return editorResults._xx____x__x_x_x__x____x;
                }
                if ( search is __x_xx__x_xxxx__x__xxxxx searchResults )
                {
                    return searchResults.__x_x__x_xx_x_x_x_;
                }
                // Null when there is no current window or it has no search panel.
                return CurrentSearchPanel?._x_xxxxx__xxxx_xx_x_x;
            }
        }

        public static WelreLio._x_x___x_xx_xx_xx______x.__x_xxx_x_xx_xx__x__x_x_ CurrentBrain => CurrentBrainView?.______x_x__xx__xxx_xxxx_;

        public static __x__xx__x_xxx__x_x_x_ CurrentSearchPanel => Current?.SearchPanel;

        /// <summary>
        /// Null when there is no current brain or the brain has no selection.
        /// </summary>
        public static WelreLio._x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_._xxxx_xx__xxx____xx_x___ CurrentSelection
        {
            get
            {
                // Casts CurrentBrain to the concrete type that holds the selection; a non-null
                // brain of any other type would throw here.
                var brain = (WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)CurrentBrain;
                if ( brain is null || brain._____xxx__xxx____xx_x_x is null )
                {
                    return null;
                }
                return brain._____xxx__xxx____xx_x_x;
            }
        }

        /// <summary>
        /// Null when no tab is selected; the ?. also gives null when the selected tab's controller
        /// is not a _xxx_xx_x_x__xxxx__x____.
        /// </summary>
        public ___xx___xx_________xxxx BrainView
        {
            get
            {
                if ( TabView.__xx_x_xx_x_x_x___xx_ is null )
                {
                    return null;
                }
                return TabController?.____xx_x__xx____xxxx__;
            }
        }

        /// <summary>
        /// Shows a two-part localized message and then calls the follow-up method with false.
        /// </summary>
        private void ShowStartupNotice()
        {
            __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                Localizer.GetText( Unscramble( "ÏìãäÿÂÉ\u009Dô®\u0084¦µ¸\u008A\u0098\u0097¿n}ar", "nhÁé\u0019\u0004\u000B" ), 0, false ),
                Localizer.GetText( Unscramble( "", "" ), 1, false ) );

            __x_x_xx____x____xx_x_x.___x_x_x_xx_x__x_xx_x_x( false );
        }

        /// <summary>
        /// Opens the brain in a new tab for the user id held in __x_x_x__x_x_x_xx_xxxxx. Unlike
        /// LoadBrain, it does not reuse the current tab.
        /// </summary>
        public void SwitchBrain( WelreLio._x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x brain, bool select = true )
        {
            OpenTab( brain, null, __x_x_xx____x____xx_x_x.__x_x_x__x_x_x_xx_xxxxx, select );
        }

        /// <summary>
        /// Loads into the selected tab, replacing what it shows. Remote brains go to a separate
        /// handler and no tab is touched.
        /// </summary>
        public void LoadBrain( WelreLio._x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x brain )
        {
            if ( brain.__x___x____x__x___xxx__x == WelreLio._x_x___x_xx_xx_xx______x._xx_____xx__x_____x_x_.Remote )
            {
                WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________._xxx__xx__x_xxxx_x_.__x__xx_xxxxx_______xx_x( brain );
                return;
            }

            // Without a selected tab there is nothing to load into, so the call does nothing.
            if ( TabView.__xx_x_xx_x_x_x___xx_ is null )
            {
                return;
            }
            // The controller method receives the brain and true; the call after it runs only when
            // this path is taken.
            TabController?.__x_xxxx_x___xx_xx__xx_( brain, true );
            _xx___x_____x_x__x__.__x__xxxxxxxx__x_x___x();
        }

        /// <summary>
        /// Null when there is no current window; it can still throw through TabController when
        /// Current has no selected tab.
        /// </summary>
        private static _xxx_xx_x_x__xxxx__x____ CurrentTabController => Current?.TabController;

        /// <summary>
        /// Dereferences the selected tab with no null check, so callers test
        /// TabView.__xx_x_xx_x_x_x___xx_ first. The as cast gives null for other controller types.
        /// </summary>
        private _xxx_xx_x_x__xxxx__x____ TabController => TabView.__xx_x_xx_x_x_x___xx_._xxx_xxx_xx_x_xx_xxxxxx as _xxx_xx_x_x__xxxx__x____;

        public ___xx__xx__x__x_xx__xx UserView
        {
            get
            {
                if ( TabView.__xx_x_xx_x_x_x___xx_ is null )
                {
                    return null;
                }
                return TabController?.__xxx__x_xx__xx__xx_xx_;
            }
        }

        public __x__xx__x_xxx__x_x_x_ SearchPanel
        {
            get
            {
                if ( TabView.__xx_x_xx_x_x_x___xx_ is null )
                {
                    return null;
                }
                return TabController?.__xx_xxxxxx__x______x;
            }
        }

        /// <summary>
        /// Repeated assignments of the current value do nothing. Bounds and window state are
        /// captured only on the way into full screen.
        /// </summary>
        public bool IsFullScreen
        {
            get
            {
                return isFullScreen;
            }
            set
            {
                if ( isFullScreen == value )
                {
                    return;
                }
                // Captured before any state change, so a maximized window records wasMaximized =
                // true even when it is un-maximized below.
                if ( !isFullScreen )
                {
                    boundsBeforeFullScreen = ScreenBounds;
                    wasNativeFullScreen = WindowState == WindowState.FullScreen;
                    wasMaximized = WindowState == WindowState.Maximized;
                }
                // On the _x_x_xx_xxxx___x_x____xx platform a maximized window is first set to
                // Normal. Full screen is then applied in a deferred callback, which samples
                // ScreenBounds again so boundsBeforeFullScreen holds the normal-size rectangle
                // instead of the maximized one.
                if ( PlatformInfo._x_x_xx_xxxx___x_x____xx && WindowState == WindowState.Maximized && !isFullScreen )
                {
                    WindowState = WindowState.Normal;
                    _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_( 100, () =>
                    {
                        boundsBeforeFullScreen = ScreenBounds;
                        ApplyFullScreen( value );
                        return false;
                    } );
                    return;
                }
                ApplyFullScreen( value );
            }
        }

        /// <summary>
        /// Marks the tab view for the new mode first, then takes one of two paths. The _____xxx
        /// platform toggles native full screen through a helper. Other platforms remove the
        /// decorations and resize the window to cover the screen. The last steps set isFullScreen,
        /// notify a helper about this window and refresh the current brain view.
        /// </summary>
        private void ApplyFullScreen( bool value )
        {
            TabView._xxxx_x_xx____x___xxx_x = value;
            // The same helper call toggles in both branches. It enters when the window is not yet
            // FullScreen, and it leaves only if this window entered native full screen itself.
            if ( PlatformInfo._____xxx___x_______xx___ )
            {
                if ( value && WindowState != WindowState.FullScreen )
                {
                    __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x_x_x_x_x__x_xxx___xxx( this );
                }
                else if ( !wasNativeFullScreen && WindowState == WindowState.FullScreen )
                {
                    __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x_x_x_x_x__x_xxx___xxx( this );
                }
            }
            else
            {
                // The helper gets the inverse flag, matching Decorated: false when entering full
                // screen, true when leaving.
                __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xx____x__xxx__xx_x___xx( this, !value );
                Decorated = !value;
                if ( value )
                {
                    // The window covers the screen with a 2-pixel margin on each side. For a
                    // 0,0,1920,1080 screen, Inflate(2, 2) gives -2,-2,1924,1084; when the check
                    // below applies as well, the origin first moves by -5, giving -7,-7,1924,1084.
                    Rectangle bounds = Screen.Bounds;
                    if ( PlatformInfo._x_x_xx_xxxx___x_x____xx && __x_x_xx____x____xx_x_x._x_xx__xx__xxx__x__xx_xx )
                    {
                        bounds.X -= 5;
                        bounds.Y -= 5;
                    }
                    bounds = bounds.Inflate( 2, 2 );
                    ScreenBounds = bounds;
                }
                else
                {
                    // Puts back the rectangle captured on entry, or re-sampled by the deferred
                    // path in the IsFullScreen setter.
                    ScreenBounds = boundsBeforeFullScreen;
                    // Maximizing in a deferred callback lets the bounds assignment above happen
                    // first; maximizing straight away could be overridden by that resize.
                    if ( wasMaximized )
                    {
                        _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_( 100, () =>
                        {
                            WindowState = WindowState.Maximized;
                            return false;
                        } );
                    }
                }
            }
            // Set after the platform calls. On the _____xxx platform OnBoundsChanged clears full
            // screen whenever this flag is true but WindowState is not FullScreen.
            isFullScreen = value;
            _x_xxx_xx_xx_x_x___x__x_._x__xx_xx___x_x_xx_____x( this );
            CurrentBrainView?.___xx__xx___xxx__xxx___x();
        }

        /// <summary>
        /// The order matters. The update check comes first and, when it succeeds, returns before
        /// any content exists. Next come the platform helper, the widgets, the initial bounds and
        /// the Shown handler. The window is registered last, so the cascading inside
        /// ApplyInitialBounds compares only against other windows.
        /// </summary>
        private BrainWindow( __xx_x_xx___xx_xxx__x_x_? restoreState )
        {
            // Only the first window can take this branch; later windows skip CheckPendingUpdate's
            // body.
            if ( CheckPendingUpdate() )
            {
                updateInProgress = true;
                return;
            }
            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.____xxx_x_x_x_xxx__xxxx( this );
            init_lazy_stuffs_for_the_main_window();
            // Must follow init_lazy_stuffs_for_the_main_window, because FitToScreens and the
            // ScreenBounds assignment work on the window set up there.
            ApplyInitialBounds( restoreState );
            pendingRestoreState = restoreState;
            // Saved window state and tabs are applied only once the window is shown; see
            // OnShownRestoreState.
            Shown += new EventHandler( OnShownRestoreState );
            // The first handler opens a user tab, without selecting the brain, for the user id in
            // __x_x_x__x_x_x_xx_xxxxx. The second calls a method on the controller of the tab
            // carried by its event args, the same call OnClosed makes on every tab's controller.
            TabView.__xxxxxx_x__xxxxxxx_xx__ += ( sender, e ) => OpenTab( __x_x_xx____x____xx_x_x.__x_x_x__x_x_x_xx_xxxxx, false );
            TabView._x_xx____xxx_xx__xxx_x += ( sender, e ) => ( (_xxx_xx_x_x__xxxx__x____)e._xx_xxx_xx_xxx____xx_xx._xxx_xxx_xx_x_xx_xxxxxx ).___xxx_xxx_xx__x_xxx____();
            // Registration happens only for fully built windows; a window that returned early for
            // an update is never in _HACK_allWindows.
            _HACK_allWindows.Add( this );
            isFirstWindow = false;
        }

        public static BrainWindow Create( __xx_x_xx___xx_xxx__x_x_ restoreState )
        {
            return new BrainWindow( restoreState );
        }

        /// <summary>
        /// Builds a window, sizes it, shows it, and then opens the brain in a selected tab. With
        /// thoughtId set, that thought is passed to the brain view's brain after the tab exists.
        /// The update flag is not checked here, so this path expects a TabView.
        /// </summary>
        public static BrainWindow CreateForBrain( WelreLio._x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x brain, System.Guid? thoughtId, Rectangle? bounds = null )
        {
            var window = new BrainWindow( null );

            // An explicit bounds value is used as given. Otherwise the current window's bounds, or
            // the default bounds, are passed through FitToScreens.
            Rectangle windowBounds;
            if ( bounds.HasValue )
            {
                windowBounds = bounds.Value;
            }
            else
            {
                if ( Current == null )
                {
                    windowBounds = GetDefaultBounds();
                }
                else
                {
                    // Starting from Current's exact rectangle makes CascadeFromOtherWindows shift
                    // it: a current window at 100,100 sized 800x600 gives a new one at 130,130.
                    windowBounds = Current.ScreenBounds;
                }
                windowBounds = window.FitToScreens( windowBounds, false );
            }
            window.ScreenBounds = windowBounds;
            // Shown before the tab opens, so OnShownRestoreState runs first; it does nothing
            // because pendingRestoreState is null here.
            window.Show();
            window.SwitchBrain( brain, true );
            // BrainView is read from the tab SwitchBrain just selected.
            if ( thoughtId.HasValue )
            {
                window.BrainView.______x_x__xx__xxx_xxxx_.________xx_x_xx__x_xxxx_( thoughtId.Value, true, null );
            }

            return window;
        }

        /// <summary>
        /// Replaces the bounds from ApplyInitialBounds with the default rectangle, without
        /// FitToScreens, so no cascading applies. The window is not shown here.
        /// </summary>
        public static BrainWindow CreateForUser( System.Guid? userId )
        {
            var window = new BrainWindow( null );

            Rectangle bounds = GetDefaultBounds();
            window.ScreenBounds = bounds;

            // A window that stopped for an update has no TabView, so no tab is opened.
            if ( !window.updateInProgress )
            {
                if ( userId.HasValue )
                {
                    window.OpenTab( userId.Value, false );
                }
                else
                {
                    window.OpenTab( __x_x_xx____x____xx_x_x.__x_x_x__x_x_x_xx_xxxxx, true );
                }
            }

            return window;
        }

        /// <summary>
        /// The tab is appended and selected only when construction completed.
        /// </summary>
        public static BrainWindow CreateForTab( ___xxxxxx___x___x___x_x_ tab )
        {
            var window = new BrainWindow( null );
            if ( !window.updateInProgress )
            {
                window.AddTab( tab );
            }
            return window;
        }

        /// <summary>
        /// Runs its body for the first window only. It moves any pending version into the other
        /// property and clears the pending one, so each pending version is handled once. It then
        /// starts a countdown timer and subscribes a screens-changed handler once for all windows.
        /// It returns true only when the platform update logic accepts the pending version.
        /// </summary>
        private static bool CheckPendingUpdate()
        {
            if ( isFirstWindow )
            {
                Version pendingVersion = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x_x_xx_xxx_x__x___x_x;
                if ( pendingVersion != null )
                {
                    // Cleared before the update attempt, so a failed attempt is not retried on the
                    // next start from this value.
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x_x_xx_xxx_x__x___x_x = null;
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_xx_x__xx_x_xx_x_x__ = pendingVersion;
                    // True makes the constructor stop before building content, and the window is
                    // flagged with updateInProgress.
                    if ( __x_x_xx____x____xx_x_x._x_xxxxxx_x__x___xxx_xxx.__xxx_x____xxxxxx__x_xxx<WelreLio._xxxxxxxxxx____xx_xxxxxx._xxxxx_xx__xxxxxx_xxx.IPlatformUpdateLogic>().__x_xxx____x_xx_x_xx__x_( pendingVersion, false ) )
                    {
                        return true;
                    }
                    // Reached when the update attempt returned false; a two-part localized message
                    // is shown and construction continues normally.
                    __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                        Localizer.GetText( Unscramble( "ù\u00ADª¾¶\u0087É»\u0085\u0098e\u007Fw7fFGYY'", "Ç)Wuûîdp" ), 0, false ),
                        Localizer.GetText( Unscramble( "ÔþÿÉÃÔ\u0094\u0094¸«·©\u0081Å´\u0098hdjr", "CýÛs6àuV\u009B`Mg\u009Dø" ), 1, false ) );
                }

                // This timer starts for the first window whether or not a version was pending.
                int countdown = UpdateCountdownSeconds;
                // Application.TimeoutInvoke repeats while the callback returns true. Ticks 1 to 10
                // count 10 down to 0. Tick 11 sees 0, makes the call, moves to -1 and returns
                // false, so the call runs once, about 11 seconds after start.
                Application.TimeoutInvoke( 1000, () =>
                {
                    if ( countdown == 0 )
                    {
                        __x_x_xx____x____xx_x_x._x_xxxxx_xx_xx___xx____._xx__x_xx____x__x___x_xx();
                    }
                    countdown--;
                    return countdown > -1;
                } );

                // Subscribed once because only the first window gets here; the handler walks every
                // registered window at the time of the event, runs the platform helper on it and
                // re-clamps it with KeepOnScreen.
                Desktop.ScreensChanged += ( sender, e ) =>
                {
                    Logger._xx_xxx_xxx__x__xx____x( LogMessage.__xxx__xxx_xx______xx__( Unscramble( "", "\u001E=ä\u00A0½òV\u00AD" ), Array.Empty<object>() ), 382 );
                    foreach ( var window in _HACK_allWindows )
                    {
                        __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.____xxx_x_x_x_xxx__xxxx( window );
                        window.KeepOnScreen();
                    }
                };
            }
            return false;
        }

        /// <summary>
        /// Stays subscribed for every Shown but acts only while pendingRestoreState is set. Success
        /// clears it inside RestoreState. On failure the exception, the saved rectangle values and
        /// the serialized settings are logged, and the state is dropped so it is not retried.
        /// </summary>
        private void OnShownRestoreState( object sender, EventArgs e )
        {
            if ( pendingRestoreState != null )
            {
                try
                {
                    RestoreState();
                }
                catch ( Exception ex )
                {
                    Logger._xxxx________x_x_xxxxxx_( LogMessage.__xxx__xxx_xx______xx__( string.Concat( Unscramble( "(\u000C\u0018çùäþñË\u008CÐÛ´¯§¢ý\u0093\u0083\u009B\u0095d(}snPD@P. n&(\u0002\u001E\u0014B_", "" ), $"{ex}" ), Array.Empty<object>() ), 402 );
                    Logger._xxxx________x_x_xxxxxx_( LogMessage.__xxx__xxx_xx______xx__( string.Concat( new string[]
                    {
                        Unscramble( "", "" ),
                        $"{pendingRestoreState.__xx_xx_x_xx___xx___xx_}",
                        Unscramble( "EP", "" ),
                        $"{pendingRestoreState._x__x_xx____xx___xxx_x}",
                        Unscramble( "V¡", "öªâõ" ),
                        $"{pendingRestoreState.__xxx__x_x_xxxxx_x_x}",
                        Unscramble( "&1", "q\u0097Þ\"rsÑ" ),
                        $"{pendingRestoreState.___x_x__xx__xx_x____xxx}",
                        Unscramble( "òØÉ", "uJ[À\u0008]\u0011YóiÌ«" ),
                        JsonConvert.SerializeObject( __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxx_xxxx___x_______xx_ )
                    } ), Array.Empty<object>() ), 403 );
                    // Dropped after logging, so a state that failed once is not applied on the
                    // next Shown.
                    pendingRestoreState = null;
                }
            }
        }

        /// <summary>
        /// Returns true when the brain may be opened. With no user the answer is false, and with an
        /// empty brain id it is true without a check. Otherwise the app version is compared with
        /// the recommended and required versions for the brain; silent suppresses every dialog and
        /// turns any shortfall into false.
        /// </summary>
        public static bool CheckBrainVersion( System.Guid? userId, System.Guid brainId, bool silent )
        {
            if ( !userId.HasValue )
            {
                return false;
            }

            if ( brainId == Guid.Empty )
            {
                return true;
            }

            // Both version strings come back as text; either may fail to parse and is then
            // replaced by a fixed default version.
            __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._________x___xxx__xx_( userId.Value, brainId, out string recommendedVersionText, out string requiredVersionText );

            // Version comparison counts missing components as lower: 2.0 compares less than 2.0.0,
            // so the version formats on both sides matter.
            Version appVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;

            if ( !Version.TryParse( recommendedVersionText, out Version recommendedVersion ) )
            {
                recommendedVersion = new Version( Unscramble( "SDAVO¨½", "" ) );
            }

            if ( !Version.TryParse( requiredVersionText, out Version requiredVersion ) )
            {
                requiredVersion = new Version( Unscramble( "", "=Þ4>3Îâßà³½\\\u0011¯" ) );
            }

            // Example: app 2.0, recommended 2.5, required 2.1: neither is met, so the
            // required-version path below runs.
            bool meetsRecommended = appVersion >= recommendedVersion;
            bool meetsRequired = appVersion >= requiredVersion;
            if ( meetsRequired && meetsRecommended )
            {
                return true;
            }

            // Every shortfall is logged with the brain id and all three versions, even when
            // silent.
            Logger._xx_xxx_xxx__x__xx____x( LogMessage.__xxx__xxx_xx______xx__( string.Concat( new string[]
            {
                Unscramble( "\u007F+/23\u001D\u0014\u000C\u001D\u0015ÏàþþóÐÁåß³»¦¹³©\u008E\u0086Ùgifzx@\u000BTV2g", ";ßõ+×\u001BÔ" ),
                $"{brainId}",
                Unscramble( "", "lî³Ç8\u001Bpi" ),
                $"{appVersion}",
                Unscramble( "í¦¾\u0081Ô", "Sîf%ûÓV," ),
                $"{recommendedVersion}",
                Unscramble( "\u0015N&;l", "" ),
                $"{requiredVersion}"
            } ), Array.Empty<object>() ), 432 );

            if ( silent )
            {
                return false;
            }

            // Below the required version the brain is refused. The message names the text of
            // whichever version is higher; in the example above that is the recommended 2.5.
            if ( !meetsRequired )
            {
                string neededVersion = requiredVersion > recommendedVersion ? requiredVersionText : recommendedVersionText;
                __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                    Localizer.GetText( Unscramble( "ö§º£¶¹\u0080Â½\u009Fu_uemLC]h$9:?/\u0001\u000F", "ªxÑÆu\u001BMEK" ), 0, false ),
                    Localizer.GetText( Unscramble( "ô¥´½´»\u0086Ä¿\u009DwQkgoJE_jZ78=)\u0007\r", "" ), 1, new string[] { neededVersion } ) );
                return false;
            }

            // Meeting the required but not the recommended version asks the user only for brain
            // ids not in the listed set; for listed ids the answer is true with no dialog.
            if ( !__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxx_xx_xx_x_xx_xxx__x_x.Contains( brainId ) )
            {
                // The result is true only when the dialog's returned string equals one particular
                // localized button text.
                var dialog = new __x__x__xx_xx_xxx_xx__( brainId, recommendedVersionText );
                return dialog.__xxxxxxxx___xx__x_xxxxx( Current ) == Localizer.GetText( Unscramble( "wI7>>6q)&", "Ô9fÀ\u0093ò&ôÄÕKá" ), 0, false );
            }

            return true;
        }

        /// <summary>
        /// Applies pendingRestoreState to a freshly built window: window state first, then one tab
        /// per saved entry, then the saved selected tab. Each saved entry opens exactly one tab in
        /// order, so saved indices match tab positions as long as the window started with no tabs,
        /// as Create's windows do.
        /// </summary>
        private void RestoreState()
        {
            // A saved Minimized state is never applied. On the _____xxx platform maximizing is
            // deferred with 2000 instead of being done at once.
            if ( PlatformInfo._____xxx___x_______xx___ )
            {
                if ( pendingRestoreState._xx_xx__xxxxxxxx_x__x_ == WindowState.Maximized )
                {
                    _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_( 2000, () =>
                    {
                        WindowState = WindowState.Maximized;
                        return false;
                    } );
                }
                else if ( pendingRestoreState._xx_xx__xxxxxxxx_x__x_ != WindowState.Minimized )
                {
                    WindowState = pendingRestoreState._xx_xx__xxxxxxxx_x__x_;
                }
            }
            else if ( pendingRestoreState._xx_xx__xxxxxxxx_x__x_ != WindowState.Minimized )
            {
                WindowState = pendingRestoreState._xx_xx__xxxxxxxx_x__x_;
            }

            // An empty saved tab list still leaves one user tab open.
            if ( pendingRestoreState._xxx__xxxx______x_xx.Count == 0 )
            {
                OpenTab( __x_x_xx____x____xx_x_x.__x_x_x__x_x_x_xx_xxxxx, false );
            }

            // For each entry the order of checks is: user tab, inbox tab, user tab when there is
            // no brain, user tab when the silent version check fails, and otherwise the brain tab
            // with its layout.
            foreach ( SearchTabState tabState in pendingRestoreState._xxx__xxxx______x_xx )
            {
                // Entries that fail the version check or lack a brain still produce a user tab, so
                // the tab count and order stay aligned with the saved indices.
                if ( tabState.SelectBrain && !tabState.IsInboxTab )
                {
                    OpenTab( tabState.UserId, false );
                }
                else if ( tabState.IsInboxTab )
                {
                    OpenInboxTab( tabState.UserId );
                }
                else if ( tabState.___xxxx__xxx_____x__x_ == null )
                {
                    OpenTab( tabState.UserId, false );
                }
                else if ( !CheckBrainVersion( tabState.___xxxx__xxx_____x__x_.__x_______xxx__x_x___x_, tabState.BrainId, true ) )
                {
                    OpenTab( tabState.UserId, false );
                }
                else
                {
                    // Only the entry whose index equals the saved selected index is opened
                    // selected; IndexOf finds the first equal entry in the list.
                    var tab = OpenTab( tabState.___xxxx__xxx_____x__x_, tabState.PlexPersistentUserState, tabState.UserId,
                        pendingRestoreState.____xx_x_x_xx___x_x___xx == pendingRestoreState._xxx__xxxx______x_xx.IndexOf( tabState ) );
                    tab._x_x_xx_x_xxxx_xxx_x_xxx = tabState.__x_x_xx_xx__x_xx_xx;
                    var controller = (_xxx_xx_x_x__xxxx__x____)tab._xxx_xxx_xx_x_xx_xxxxxx;
                    var brainView = controller.____xx_x__xx____xxxx__;
                    var brain = brainView.______x_x__xx__xxx_xxxx_;
                    // The splitter layout is set first: orientation, position, state and swap,
                    // then the right panel, timeline panel, editor zoom, display flags and
                    // selection.
                    brainView.__xxx__x___x______xx_x._x__xxxxx_xxxx_xxxxx__x = tabState.MainSplitterIsHorizontal
                        ? _xxxx____x_____xx___xx_.__x__x_xxxx_x_xxxxxxxxx.Horizontal
                        : _xxxx____x_____xx___xx_.__x__x_xxxx_x_xxxxxxxxx.Vertical;
                    brainView.__xxx__x___x______xx_x.__x___x______xx_xxx_xx_ = tabState.MainSplitterPosition;
                    // Two saved states each map to a splitter method; any other state leaves the
                    // splitter as the position assignment left it.
                    if ( tabState.MainSplitterState == _xxxx____x_____xx___xx_._xx__xx___xx____x_xxxx._x__xxx___x_xx__x_xx____ )
                    {
                        brainView.__xxx__x___x______xx_x._x___xx_x_____xxx_xxx___();
                    }
                    else if ( tabState.MainSplitterState == _xxxx____x_____xx___xx_._xx__xx___xx____x_xxxx.__x__x__x__x____xxxx____ )
                    {
                        brainView.__xxx__x___x______xx_x.__x____xx_xxxxx_xxxxxx__();
                    }
                    if ( tabState.MainSplitterSwapped )
                    {
                        // On the _____xxx platform the swap is deferred with 0 instead of being
                        // done at once.
                        if ( PlatformInfo._____xxx___x_______xx___ )
                        {
                            _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_( 0, () =>
                            {
                                brainView.__xxx__x___x______xx_x.__xxxx_x_xx__xxxx_x_();
                                return false;
                            } );
                        }
                        else
                        {
                            brainView.__xxx__x___x______xx_x.__xxxx_x_xx__xxxx_x_();
                        }
                    }
                    brainView.__xx__xx______xxxx____ = tabState.RightPanelIsOpen;
                    brainView.__x__x___xxx_x________x_.__x___x______xx_xxx_xx_ = tabState.RightPanelSpitterPosition;
                    brainView.__xxx_x_xx_____xxx__xxx_ = tabState.RightPanelSelectedTab;
                    brainView._x__x__xxxxx___xx__xxxxx = tabState.TimelinePanelIsOpen;
                    brain.____xxxxx___xxxx____x__x = tabState.NotesEditorTextZoomRatio;
                    if ( tabState.ShowForgottenThoughts )
                    {
                        brain._x___x_x__xx___xxxxx( true );
                        brainView._x______xx_x_x_xxx_xx__x = true;
                    }
                    if ( tabState.ShouldHidePrivateThoughts )
                    {
                        brain.______xx____x_xx_x_xxxx_( true );
                    }
                    // Selection is restored only for a non-empty list; null or empty leaves the
                    // brain's selection untouched.
                    if ( tabState.SelectedThoughtIds != null && tabState.SelectedThoughtIds.Count != 0 )
                    {
                        brain._____xxx__xxx____xx_x_x._x_xxxx_x___xxxx___xx_( tabState.SelectedThoughtIds, false, true );
                    }
                }
            }

            // The selected tab is restored only for an index from 0 up to the tab count minus one;
            // -1 or a stale index leaves the last opened selected tab.
            if ( pendingRestoreState.____xx_x_x_xx___x_x___xx > -1 && pendingRestoreState.____xx_x_x_xx___x_x___xx < TabView._x_xx__xxxxx_xxx__xx__._x____x_x____x___xx_xx_x.Count )
            {
                TabView._xxxx_x___x___x_x___xx__( TabView._x_xx__xxxxx_xxx__xx__._x____x_x____x___xx_xx_x[ pendingRestoreState.____xx_x_x_xx___x_x___xx ], true );
            }
            // Cleared so OnShownRestoreState does nothing on later Shown events.
            pendingRestoreState = null;
        }

        /// <summary>
        /// Reopens one saved tab in this window. Unlike RestoreState, a brain tab is always opened
        /// selected and the brain version is not checked. An entry with SelectBrain set becomes a
        /// user or inbox tab.
        /// </summary>
        public void RestoreTab( SearchTabState tabState )
        {
            if ( tabState.SelectBrain )
            {
                if ( tabState.IsInboxTab )
                {
                    OpenInboxTab( tabState.UserId );
                }
                else
                {
                    OpenTab( tabState.UserId, false );
                }
            }
            else
            {
                // Assumes the returned tab's controller is a _xxx_xx_x_x__xxxx__x____; the hard
                // cast throws otherwise.
                var controller = (_xxx_xx_x_x__xxxx__x____)OpenTab( tabState.___xxxx__xxx_____x__x_, tabState.PlexPersistentUserState, tabState.UserId, true )._xxx_xxx_xx_x_xx_xxxxxx;
                var brainView = controller.____xx_x__xx____xxxx__;
                var brain = brainView.______x_x__xx__xxx_xxxx_;
                brainView.__xxx__x___x______xx_x._x__xxxxx_xxxx_xxxxx__x = tabState.MainSplitterIsHorizontal
                    ? _xxxx____x_____xx___xx_.__x__x_xxxx_x_xxxxxxxxx.Horizontal
                    : _xxxx____x_____xx___xx_.__x__x_xxxx_x_xxxxxxxxx.Vertical;
                brainView.__xxx__x___x______xx_x.__x___x______xx_xxx_xx_ = tabState.MainSplitterPosition;
                if ( tabState.MainSplitterState == _xxxx____x_____xx___xx_._xx__xx___xx____x_xxxx._x__xxx___x_xx__x_xx____ )
                {
                    brainView.__xxx__x___x______xx_x._x___xx_x_____xxx_xxx___();
                }
                else if ( tabState.MainSplitterState == _xxxx____x_____xx___xx_._xx__xx___xx____x_xxxx.__x__x__x__x____xxxx____ )
                {
                    brainView.__xxx__x___x______xx_x.__x____xx_xxxxx_xxxxxx__();
                }
                // As in RestoreState, the swap is deferred on the _____xxx platform.
                if ( tabState.MainSplitterSwapped )
                {
                    if ( PlatformInfo._____xxx___x_______xx___ )
                    {
                        _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_( 0, () =>
                        {
                            brainView.__xxx__x___x______xx_x.__xxxx_x_xx__xxxx_x_();
                            return false;
                        } );
                    }
                    else
                    {
                        brainView.__xxx__x___x______xx_x.__xxxx_x_xx__xxxx_x_();
                    }
                }
                brainView.__xx__xx______xxxx____ = tabState.RightPanelIsOpen;
                brainView.__x__x___xxx_x________x_.__x___x______xx_xxx_xx_ = tabState.RightPanelSpitterPosition;
                brainView._x__x__xxxxx___xx__xxxxx = tabState.TimelinePanelIsOpen;
                brainView.__xxx_x_xx_____xxx__xxx_ = tabState.RightPanelSelectedTab;
                brain.____xxxxx___xxxx____x__x = tabState.NotesEditorTextZoomRatio;
                if ( tabState.ShowForgottenThoughts )
                {
                    brain._x___x_x__xx___xxxxx( true );
                    brainView._x______xx_x_x_xxx_xx__x = true;
                }
                if ( tabState.ShouldHidePrivateThoughts )
                {
                    brain.______xx____x_xx_x_xxxx_( true );
                }
                if ( tabState.SelectedThoughtIds != null && tabState.SelectedThoughtIds.Count != 0 )
                {
                    brain._____xxx__xxx____xx_x_x._x_xxxx_x___xxxx___xx_( tabState.SelectedThoughtIds, false, true );
                }
            }
            _xx___x_____x_x__x__.__x__xxxxxxxx__x_x___x();
        }

        /// <summary>
        /// Routing key-window activation through OnBecomeMain means either event makes this window
        /// Current.
        /// </summary>
        protected override void OnBecomeKey()
        {
            OnBecomeMain();
        }

        /// <summary>
        /// Refreshes the current brain view if there is one, and then the attachment panel if one
        /// exists.
        /// </summary>
        public static void RefreshCurrent()
        {
            if ( Current != null && Current.BrainView != null )
            {
                Current.BrainView._xx____xx__x_x__xxx___x();
            }
            ___x__xxxx_x__xxxxx._xx_x_____x_x___xxxxxx_?.__xx_xx_xx______x_();
        }

        public bool IsHiddenBrain
        {
            get
            {
                return PlaceHolder != null;
            }
        }

        /// <summary>
        /// Current is assigned first, so the loop below skips this window. The selected tab's
        /// controller supplies the global user id, the content is redrawn, and brain views in all
        /// other windows are refreshed.
        /// </summary>
        protected override void OnBecomeMain()
        {
            Current = this;

            if ( TabView.__xx_x_xx_x_x_x___xx_ is not null )
            {
                // The as cast followed by member access throws when the selected tab's controller
                // is of another type.
                __x_x_xx____x____xx_x_x.__x_x_x__x_x_x_xx_xxxxx = ( TabView.__xx_x_xx_x_x_x___xx_._xxx_xxx_xx_x_xx_xxxxxx as _xxx_xx_x_x__xxxx__x____ )._xx__xxx__x_x__x__xxx_;
            }

            _x_xxx_xx_xx_x_x___x__x_._x__xx_xx___x_x_xx_____x( this );
            contentPanel.QueueDraw();
            // Iterates the live list; the refresh calls are not expected to add or remove windows.
            foreach ( var window in _HACK_allWindows )
            {
                if ( Current != window && window.BrainView != null )
                {
                    window.BrainView._xx____xx__x_x__xxx___x();
                }
            }
        }

        public static int WindowCount => _HACK_allWindows.Count;

        /// <summary>
        /// Records each user id once; repeated calls do nothing.
        /// </summary>
        public static void RememberUser( System.Guid userId )
        {
            if ( openedUserIds.Contains( userId ) )
            {
                return;
            }
            openedUserIds.Add( userId );
        }

        /// <summary>
        /// The steps run in order: remember the user, let the current brain view prepare, then
        /// create the controller. The tab is added with a localized title and selected before the
        /// controller's follow-up call, so that call sees its tab already selected.
        /// </summary>
        public ___xxxxxx___x___x___x_x_ OpenTab( System.Guid userId, bool selectBrain = false )
        {
            RememberUser( userId );
            // Runs while the old tab is still selected, so the preparation applies to the view
            // being left.
            PrepareForNewTab();
            var controller = new _xxx_xx_x_x__xxxx__x____( userId, true, selectBrain );
            var tab = TabView._xxx___xxxx___x____x__x_( Localizer.GetText( Unscramble( ",\u0007\u001DêäÝñìÒ\u0083öÉ£\u00A0¾¤", "" ), 0, false ), controller, null, null );
            TabView.__xx_x_xx_x_x_x___xx_ = tab;
            controller.__xxx__x_x_xxxxx_x___x_x();
            _xx___x_____x_x__x__.__x__xxxxxxxx__x_x___x();
            return tab;
        }

        /// <summary>
        /// Same sequence as the user OpenTab, except the controller is created with false, false
        /// and given the user id through an extra call before the tab is added.
        /// </summary>
        public ___xxxxxx___x___x___x_x_ OpenInboxTab( System.Guid userId )
        {
            RememberUser( userId );
            PrepareForNewTab();
            var controller = new _xxx_xx_x_x__xxxx__x____( userId, false, false );
            controller._xx_x_x__x__xxxx__x____( userId );
            var tab = TabView._xxx___xxxx___x____x__x_( Localizer.GetText( Unscramble( "_LDE]Q2\u001B=>\u0015G1\u0013\u001A«ÅýøÎÐ", "¾÷\u001DH\u0010¢¥" ), 0, false ), controller, null, null );
            TabView.__xx_x_xx_x_x_x___xx_ = tab;
            controller.__xxx__x_x_xxxxx_x___x_x();
            _xx___x_____x_x__x__.__x__xxxxxxxx__x_x___x();
            return tab;
        }

        /// <summary>
        /// Opens a brain in a new tab with an empty title. The selection handling and the three
        /// controller calls below run in this order, and the notification targets the controller's
        /// parent window, which can be null when that is not a BrainWindow.
        /// </summary>
        public ___xxxxxx___x___x___x_x_ OpenTab( WelreLio._x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x brain, WelreLio._x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_._xx_x___x___xx_x_xxx_xxx plexState, System.Guid userId, bool select = true )
        {
            RememberUser( userId );
            PrepareForNewTab();
            var controller = new _xxx_xx_x_x__xxxx__x____( userId, false, false );
            // The last argument comes from a helper given the brain's two ids.
            var tab = TabView._xxx___xxxx___x____x__x_( "", controller, brain, __x_x_xx____x____xx_x_x.___x____xxxx_xx_xx__x_x._x__xxxx_xx__x_x_x__x___( brain._xxx_xx_x_xxx__xx___x_, brain.__x_______xxx__x_x___x_ ) );
            // Without select the new tab is selected and then the previous selection is put back,
            // so the user stays on the old tab while the new tab has still been selected once.
            if ( select )
            {
                TabView.__xx_x_xx_x_x_x___xx_ = tab;
            }
            else
            {
                var previousTab = TabView.__xx_x_xx_x_x_x___xx_;
                TabView.__xx_x_xx_x_x_x___xx_ = tab;
                TabView.__xx_x_xx_x_x_x___xx_ = previousTab;
            }
            // The controller learns after the selection step whether its tab is the selected one,
            // through the select flag.
            controller.__x_xx__xxx___x__xx_x__x( brain, plexState, select );
            controller._x_x__x__xx____xxxxxx___();
            controller.__xxx__x_x_xxxxx_x___x_x();
            _x_xxx_xx_xx_x_x___x__x_._x__xx_xx___x_x_xx_____x( controller.ParentWindow as BrainWindow );
            _xx___x_____x_x__x__.__x__xxxxxxxx__x_x___x();
            return tab;
        }

        /// <summary>
        /// Acts on Current's brain view, not this window's; nothing happens when there is none.
        /// </summary>
        private void PrepareForNewTab()
        {
            CurrentBrainView?._xxxx____xx_____xxxx___x._xxx__x_x_____xxxxx_xx_x();
        }

        public void AddTab( ___xxxxxx___x___x___x_x_ tab )
        {
            TabView.___x__x__xx_x__x________( tab );
            TabView.__xx_x_xx_x_x_x___xx_ = tab;
        }

        /// <summary>
        /// Does nothing for a window already unregistered by OnClosed. It closes a tab of Current,
        /// not necessarily of this window: the alternate tab when the flag is set, otherwise the
        /// selected one.
        /// </summary>
        public void CloseCurrentTab()
        {
            if ( _HACK_allWindows.Contains( this ) )
            {
                ( Current.TabView._xx_xx__x_xxxx_xxx_xxxxx ? Current.TabView._x__xxxx_x_x_x_x__xx : Current.TabView.__xx_x_xx_x_x_x___xx_ ).___x_xxxxxx_x__x_x__xx_x();
            }
        }

        /// <summary>
        /// Iterates a copy because closing tabs changes the tab collection. The kept tab is looked
        /// up again on each pass from Current's tab view; with the flag set, reaching the selected
        /// tab first selects the alternate tab that is kept.
        /// </summary>
        public void CloseOtherTabs()
        {
            foreach ( var tab in new List<___xxxxxx___x___x___x_x_>( TabView._x_xx__xxxxx_xxx__xx__._x____x_x____x___xx_xx_x ) )
            {
                var keptTab = Current.TabView.__xx_x_xx_x_x_x___xx_;
                if ( Current.TabView._xx_xx__x_xxxx_xxx_xxxxx )
                {
                    keptTab = Current.TabView._x__xxxx_x_x_x_x__xx;
                    if ( tab == TabView.__xx_x_xx_x_x_x___xx_ )
                    {
                        TabView._xxxx_x___x___x_x___xx__( keptTab, true );
                    }
                }
                if ( tab != keptTab )
                {
                    tab.___x_xxxxxx_x__x_x__xx_x();
                }
            }
        }

        /// <summary>
        /// Hides the base Close with new, so it runs only through a BrainWindow reference; a call
        /// through a Window reference runs the base Close.
        /// </summary>
        public new void Close()
        {
            OnClosed();
        }

        /// <summary>
        /// Runs the teardown in order: close the shared frame, notify a helper depending on whether
        /// this is the last window, dispose each tab's controller, unregister, persist bounds when
        /// no window is left, clear Current, notify once more and Dispose. The count check comes
        /// before Remove, so Count == 1 means this is the only window.
        /// </summary>
        protected override void OnClosed()
        {
            // The shared frame is closed and the static reference cleared, so the next OnClosed
            // skips it.
            if ( __x_x_xx____x____xx_x_x.___x__xxxxxxxx_x_x_xx___ != null )
            {
                ( (WindowFrame)__x_x_xx____x____xx_x_x.___x__xxxxxxxx_x_x_xx___ ).Close();
                __x_x_xx____x____xx_x_x.___x__xxxxxxxx_x_x_xx___ = null;
            }

            // Needs the _x_x_xx_xxxx___x_x____xx platform, no close-all in progress, the other
            // static flag unset, this as the only window and a nonzero tab-view value; any other
            // case makes the alternative call.
            if ( PlatformInfo._x_x_xx_xxxx___x_x____xx && !closingAll && !__x_x_xx____x____xx_x_x._x__xxxx_xxx__x_xx_x_xx_
                && _HACK_allWindows.Count == 1 && TabView != null && TabView._x__xx_xxxx____xx__x___x != 0 )
            {
                _xx___x_____x_x__x__._x____x_x_xx_x__xx__xxx();
            }
            else
            {
                _xx___x_____x_x__x__.__x__xxxxxxxx__x_x___x();
            }

            // TabView is null for a window that stopped for an update, so the controller loop is
            // skipped then.
            if ( TabView != null )
            {
                foreach ( var tab in TabView._x_xx__xxxxx_xxx__xx__._x____x_x____x___xx_xx_x )
                {
                    ( (_xxx_xx_x_x__xxxx__x____)tab._xxx_xxx_xx_x_xx_xxxxxx ).___xxx_xxx_xx__x_xxx____();
                }
            }

            _x_xxx_xx_xx_x_x___x__x_._x__xx_xx___x_x_xx_____x( this );
            // Unregistered before the last-window check, so Count == 0 means this was the final
            // window.
            _HACK_allWindows.Remove( this );
            if ( _HACK_allWindows.Count == 0 )
            {
                // LastNormalBounds rather than the current bounds is persisted, so a maximized or
                // minimized last window saves its normal rectangle.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____xx__x______xxx____x = _x__xxx_x_x__xxxx__xxx__.___x__xxx_x_x__x__x_xxx_( LastNormalBounds );
                __x_x_xx____x____xx_x_x._x_xxxxxx_x__x___xxx_xxx.__xxx_x____xxxxxx__x_xxx<WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____>()._x__x___xx___xx_x____x_();
                if ( PlatformInfo._x_x_xx_xxxx___x_x____xx && !closingAll )
                {
                    __x_x_xx____x____xx_x_x._x_x_x___xxx_x___x___x( false, true, true, true, true );
                }
            }

            // Clearing only when this window is still current avoids overwriting a window that
            // became main meanwhile.
            if ( Current == this )
            {
                Current = null;
            }

            __x_x_xx____x____xx_x_x._x_xxxxxx_x__x___xxx_xxx.__xxx_x____xxxxxx__x_xxx<WelreLio._x_x___x_xx_xx_xx______x._x____x_x__xxxx_x_x_>()._x__xxx_xxxx_x__xx_xx__();
            Dispose();
        }

        public static void CloseWindowsForUser( System.Guid userId )
        {
            CloseWindows( userId, true );
        }

        public static void CloseAllWindows( bool closingApplication )
        {
            CloseWindows( null, closingApplication );
        }

        /// <summary>
        /// Closes the windows from a copy, because Close removes each one from _HACK_allWindows.
        /// With a userId, windows whose HiddenBrainID differs, or is null, are skipped. closingAll
        /// holds closingApplication for the duration and goes back to false at the end.
        /// </summary>
        private static void CloseWindows( System.Guid? userId, bool closingApplication )
        {
            var windows = new List<BrainWindow>( _HACK_allWindows );
            closingAll = closingApplication;
            foreach ( var window in windows )
            {
                if ( userId.HasValue && window.HiddenBrainID != userId )
                {
                    continue;
                }
                window.Close();
            }
            closingAll = false;
        }

        /// <summary>
        /// After the base call and a platform helper, drops out of full screen on the _____xxx
        /// platform when the flag and WindowState disagree. It records LastNormalBounds while the
        /// window is Normal and not minimized, then makes the closing notification call.
        /// </summary>
        protected override void OnBoundsChanged( BoundsChangedEventArgs args )
        {
            base.OnBoundsChanged( args );
            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x_____xx_x_x____xxx_();
            if ( PlatformInfo._____xxx___x_______xx___ && isFullScreen && Current.WindowState != WindowState.FullScreen )
            {
                IsFullScreen = false;
            }
            if ( WindowState == WindowState.Normal && !IsMinimized )
            {
                Rectangle bounds = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xxx_xx_xx_x______xxxxx( this, false );
                // The rectangle is skipped only when both X and Y equal -32000; (-32000, 50) is
                // recorded.
                if ( bounds.X != -32000 || bounds.Y != -32000 )
                {
                    LastNormalBounds = bounds;
                }
            }
            _xx___x_____x_x__x__.__x__xxxxxxxx__x_x___x();
        }

        /// <summary>
        /// Keys are the tab strip's bounds, not the window's, and windows with Opacity 0 are left
        /// out. When two windows report equal bounds, the later one in _HACK_allWindows wins.
        /// </summary>
        public static Dictionary<Rectangle, BrainWindow> GetWindowsByBounds()
        {
            var dict = new Dictionary<Rectangle, BrainWindow>();
            foreach ( var window in _HACK_allWindows )
            {
                if ( window.Opacity != 0 )
                {
                    var tabStrip = window.TabView._x_xx__xxxxx_xxx__xx__;

                    var bounds = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___xxxxxx__xxxxx_( tabStrip );
                    dict[ bounds ] = window;
                }
            }
            return dict;
        }

        public bool IsMinimized
        {
            get
            {
                return __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xx__xxx_xxxx_xx__xx_xxx( this );
            }
        }

        public void RestoreFromMinimized()
        {
            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xx________xx__x___x_( this );
            _xx___x_____x_x__x__.__x__xxxxxxxx__x_x___x();
        }

        public void Minimize()
        {
            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xx_xxxxx____x_x_x__x___( this );
        }

        /// <summary>
        /// Looks the item up first as a thought and, if that gives no source, as a link. The source
        /// goes to the attachment panel when one exists, otherwise to the brain. Any exception is
        /// rethrown when handleErrors is false; otherwise the user sees either a yes/no question
        /// for synced brains with the checked flag, or a generic message.
        /// </summary>
        public static void ShowAttachments(
            WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx brain,
            System.Guid itemId,
            bool handleErrors = true )
        {
            try
            {
                WelreLio.Core.Model.IAttachmentSource source = brain.___xx__x_xx___xxx___x_x_( itemId ).Thought;
                if ( source == null )
                {
                    source = brain.______x___xx______xx_xx( itemId, true ).Link;
                }
                var attachmentPanel = ___x__xxxx_x__xxxxx._xx_x_____x_x___xxxxxx_;
                if ( attachmentPanel != null )
                {
                    attachmentPanel._x_xxx__x_xx_x____xx__x( source, false );
                }
                else
                {
                    brain.__x_x__xx_xxxx_x___xx_( source );
                }
            }
            catch ( Exception )
            {
                if ( !handleErrors )
                {
                    throw;
                }
                // Only synced brains whose info object has the flag set get the question; every
                // other failure falls through to the generic message.
                if ( brain.__x____x__xx_x_xx_xx__x.__x___x____x__x___xxx__x == WelreLio._x_x___x_xx_xx_xx______x._xx_____xx__x_____x_x_.Synced )
                {
                    var brainInfo = __x_x_xx____x____xx_x_x._x___x_x__xxx_x_x_x_._xxx_x__xxx__x__x____xx( brain.__x____x__xx_x_xx_xx__x );
                    if ( brainInfo is not null && brainInfo._xx___x__xxxx__xx__xxxxx )
                    {
                        var cap = Localizer.GetText( Unscramble( "2ãþçúÅÌ\u009EäÇ«¯\u0087µ§\u0081\u0081\u0092©mcf}I\\", "\u0087\u0005Ç+@Aí" ), 0, false );
                        var msg = Localizer.GetText( Unscramble( "Y~QZQP[k\u001F*4\u0002<\00\u0014êïÆñÏÒÉÝÈ", "P°û\u0017`ÍÂp\u000C" ), 1, false );
                        var yes = Localizer.GetText( Unscramble( "NfnUGA\u0018n=%1", "ú\u0017®KçBý" ), 0, false );
                        var no = Localizer.GetText( Unscramble( "·\u0089p\u007F}w\u000EdO[_&&", "yì\u0001\u008E" ), 0, false );
                        // Yes passes the item id to the brain-info handler; either answer returns
                        // without the generic message.
                        if ( __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x( cap, msg, new string[] { yes, no } ) == yes )
                        {
                            __x_x_xx____x____xx_x_x._x___x_x__xxx_x_x_x_._____x_x_xxxx_x__xxxxxx( brain.__x____x__xx_x_xx_xx__x, false, false, itemId );
                        }
                        return;
                    }
                }

                __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                    Localizer.GetText( Unscramble( "", "3\u0090Û¦fÄBÀÚC" ), 0, false ),
                    Localizer.GetText( Unscramble( "\u0008) )\0\u000F\nX9áøæðÎÆÚÜÓ\u00AD\u009E¹·ª\u0081\u0085\u0080µl~WwjHI", "" ), 1, false ) );
            }
        }

        /// <summary>
        /// Only URIs starting with the brain-side prefix are handled, compared with
        /// culture-sensitive StartsWith; the prefix is cut off and the rest goes to the handler.
        /// </summary>
        public static bool TryHandleBrainUri( string uri )
        {
            if ( uri.StartsWith( WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx._x_x__xx_xx__xx__x__x_xx ) )
            {
                uri = uri.Substring( WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx._x_x__xx_xx__xx__x__x_xx.Length );
                return __x___xxx_x___x_x_x_____.___xxxxx_________x( uri );
            }
            return false;
        }

        /// <summary>
        /// Collects brain views from every tab of every window, not only selected ones. Guid.Empty
        /// means all brain views; tabs whose controller is another type or has no brain view are
        /// skipped.
        /// </summary>
        public static List<___xx___xx_________xxxx> GetBrainViews( System.Guid brainId )
        {
            var views = new List<___xx___xx_________xxxx>();
            foreach ( var window in AllWindows )
            {
                foreach ( var tab in window.TabView._x_xx__xxxxx_xxx__xx__._x____x_x____x___xx_xx_x )
                {
                    var controller = tab._xxx_xxx_xx_x_xx_xxxxxx as _xxx_xx_x_x__xxxx__x____;
                    if ( controller != null && controller.____xx_x__xx____xxxx__ != null )
                    {
                        if ( brainId == Guid.Empty || controller.____xx_x__xx____xxxx__.______x_x__xx__xxx_xxxx_._x___x_xx___x_x__xx___x_ == brainId )
                        {
                            views.Add( controller.____xx_x__xx____xxxx__ );
                        }
                    }
                }
            }
            return views;
        }

        /// <summary>
        /// Same walk as GetBrainViews, collecting every non-null user view with no filter.
        /// </summary>
        public static List<___xx__xx__x__x_xx__xx> GetUserViews()
        {
            var views = new List<___xx__xx__x__x_xx__xx>();
            foreach ( var window in AllWindows )
            {
                foreach ( var tab in window.TabView._x_xx__xxxxx_xxx__xx__._x____x_x____x___xx_xx_x )
                {
                    var controller = tab._xxx_xxx_xx_x_xx_xxxxxx as _xxx_xx_x_x__xxxx__x____;
                    if ( controller != null && controller.__xxx__x_xx__xx__xx_xx_ != null )
                    {
                        views.Add( controller.__xxx__x_xx__xx__xx_xx_ );
                    }
                }
            }
            return views;
        }

        public static void RefreshAllBrainViews( bool force = false )
        {
            foreach ( var view in GetBrainViews( Guid.Empty ) )
            {
                view._x____xx____x_xxxx_xx_x.__x_xxxx_x____xx_x__( force );
            }
        }

        /// <summary>
        /// Refreshes with force only when the time span property exceeds 5 seconds; exactly 5 does
        /// nothing.
        /// </summary>
        public static void RefreshAllBrainViewsIfIdle()
        {
            if ( _x_xxx_xx_xx_x_x___x__x_.______x___xx_xx_xxxxx_xx.TotalSeconds > 5 )
            {
                RefreshAllBrainViews( true );
            }
        }

        /// <summary>
        /// A single file with either of two special extensions goes to a dialog. Any other single
        /// file, and any multi-file drop, is imported as attachments. The target brain comes from
        /// Current's selected tab and may be null.
        /// </summary>
        public static void OpenFiles( string[] paths )
        {
            WelreLio._x_x___x_xx_xx_xx______x.__x_xxx_x_xx_xx__x__x_x_ brain = ( Current?.TabView?.__xx_x_xx_x_x_x___xx_._xxx_xxx_xx_x_xx_xxxxxx as _xxx_xx_x_x__xxxx__x____ )?.____xx_x__xx____xxxx__?.______x_x__xx__xxx_xxxx_;
            if ( paths.Length == 1 )
            {
                string path = paths[ 0 ];
                string extension = System.IO.Path.GetExtension( path );
                // Path.GetExtension keeps the dot and the comparison ignores case, so report.ABC
                // gives .ABC, which matches .abc.
                if ( extension.Equals( WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____.___xxx____xxx_xx_xx_xx, StringComparison.OrdinalIgnoreCase ) )
                {
                    var importDialog = new __xx____xxxxxxx_x____x__( brain );
                    importDialog._x___x___x_xx__x____x( path );
                    importDialog.__xxxxxxxx___xx__x_xxxxx( Current );
                    return;
                }
                if ( extension.Equals( WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._xx_x__xx__xxxxx_x_xx__x, StringComparison.OrdinalIgnoreCase ) )
                {
                    // A null result from the check stops with an error message before any dialog
                    // opens.
                    if ( _x__xxx_xx_x_xx_xx__x_x_._x_xxx_x_xxx____x__xxx( path ) == null )
                    {
                        __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                            Localizer.GetText( Unscramble( "+\u001F\u001Cèäõ·âÕÏÜÒ\u0097¢´µºÈ¹\u009D\u008Foo", "\u0011:«x6" ), 0, false ),
                            Localizer.GetText( Unscramble( "\u0089½º\u008E\u0086\u0097Ù¼tl}uvAUZ[k\u0005=,\0\u0004\u0006\u0012?öêû÷ôÏËØÙ\u0085£½½", "¦àÙl.\u0080\u00183ÕÄ" ), 0, false ) );
                        return;
                    }
                    // The exchange dialog needs an open brain; without one a message is shown
                    // instead.
                    if ( brain != null )
                    {
                        var exchangeDialog = new ____xxx_xxx_x_xx_xx_x__( brain, ____xxx_xxx_x_xx_xx_x__._____xxx______x____xxxx._xxx_x_x_xxx_xx_xxxxx, null );
                        exchangeDialog.__xxxxxxxx___xx__x_xxxxx( Current );
                        return;
                    }
                    __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                        Localizer.GetText( Unscramble( "", "¼*V\u008E`ë\u008B" ), 0, false ),
                        Localizer.GetText( Unscramble( "dNOYS$d\u0013*>\u000F\u0003 \u0013çäõ¹ÛÝØÖÈ¯©£\u0082µ\u0081\u0086\u0097®`{NryAO", "+ð[¨\u001E" ), 0, false ) );
                    return;
                }
                ImportFilesAsAttachments( paths );
                return;
            }
            ImportFilesAsAttachments( paths );
        }

        /// <summary>
        /// Imports the paths as file attachments for Current's user, after refusing a missing user
        /// or one particular id with a message. Success shows a notification whose text depends on
        /// the path count, failure a message box. Either way a deferred follow-up for that user is
        /// scheduled.
        /// </summary>
        private static void ImportFilesAsAttachments( string[] paths )
        {
            // Captured here so the deferred callback below uses this user even if Current changes.
            System.Guid? userId = Current?.HiddenBrainID;
            if ( !userId.HasValue || userId.Value == WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_._x__xx_x_xx__x_xx_____ )
            {
                __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                    Localizer.GetText( Unscramble( "ßóÆÄÊ\u0097\u008E¨\u009B¦¹\u0091«\u0087\u0099ikowpFoCJP4", "\u009B©¿\u0091" ), 0, false ),
                    Localizer.GetText( Unscramble( "", "º\\\"*Âj" ), 1, false ) );
                return;
            }

            var result = __x_x_xx____x____xx_x_x.___x____xxxx_xx_xx__x_x._xx_xxxxxx_xx_xxxx__xxx_( userId.Value )
                .___xxx_xxxxxx____xxx___( WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x.File, paths );
            if ( result._x_xx_x__xx_xxx__xx_x() )
            {
                // More than one path uses the count-formatted text; a single path uses the plain
                // text.
                string message = paths.Length > 1
                    ? Localizer.GetText( Unscramble( "", "" ), new string[] { paths.Length.ToString( Unscramble( "\0e", "©\u0014,dì \u0088!" ) ) } )
                    : Localizer.GetText( Unscramble( "", "" ), 0, false );
                __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(
                    WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x._xxxxx____x_x_x_______(
                        message,
                        userId.Value,
                        WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Success,
                        WelreLio.____xx__x__x__x__x._xxxx_____x_x_x_xxxx_xxx.Default ) );
            }
            else
            {
                __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                    Localizer.GetText( Unscramble( "", "" ), 0, false ),
                    Localizer.GetText( Unscramble( "~P'#+t'\t\u0006\u001A\u0018àßýØÄÃ", "\u008F+\u0008t6*\r7tõÒ" ), 1, false ) );
            }

            // Each import restamps the time and schedules its own callback. A callback acts only
            // when at least 2 seconds have passed since the latest import. Example: imports at 0 s
            // and 1 s; a callback run at 2.1 s sees 1.1 s and skips, one at 3.1 s sees 2.1 s and
            // runs.
            lastAttachmentImportTime = DateTime.UtcNow;
            _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_( 2100, () =>
            {
                if ( ( DateTime.UtcNow - lastAttachmentImportTime ).TotalSeconds >= 2 )
                {
                    __x_x_xx____x____xx_x_x.___x____xxxx_xx_xx__x_x.__xx_x__xx__xx_xx_x_x( userId.Value );
                }
                return false;
            } );
        }

        /// <summary>
        /// Runs the account dialog against Current. A non-empty id from the dialog is handed to the
        /// current tab controller and also stored as the global user id.
        /// </summary>
        public static void ShowAccountDialog( WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___ account )
        {
            var dialog = new AccountWindow( account );
            dialog.__xxxxxxxx___xx__x_xxxxx( Current );
            if ( dialog.__x_xxxx_xxxxx__x_xxxx_x != Guid.Empty )
            {
                CurrentTabController._xx_x_xx_x__xx__xx_xxxxx( dialog.__x_xxxx_xxxxx__x_xxxx_x );
                __x_x_xx____x____xx_x_x.__x_x_x__x_x_x_xx_xxxxx = dialog.__x_xxxx_xxxxx__x_xxxx_x;
            }
        }

        /// <summary>
        /// The parser fills brainId and thoughtId by ref and returns the link kind. The activate
        /// kinds bring a window forward and make sure a user tab exists. A brain-thought link finds
        /// or opens the brain, or asks what to do with a remote one. A thought link works in the
        /// current brain only. Every other kind returns false.
        /// </summary>
        public static bool OpenLink( string link )
        {
            System.Guid brainId = default, thoughtId = default;
            var linkType = WelreLio.____xx__x__x__x__x.__xx___x_x__xxxx__x_xxxx.___xxxxxxx_x__x___xxx_x( link, ref brainId, ref thoughtId );
            switch ( linkType )
            {
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x____x______x_x___x__xx.Activate:
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x____x______x_x___x__xx.ActivateUser:
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x____x______x_x___x__xx.ActivateTab:
                    {
                        // A new window is created only when none is current.
                        if ( Current == null )
                        {
                            CreateForUser( null );
                        }
                        System.Guid? userId = Current.HiddenBrainID;
                        // With no usable user id the account dialog opens for the one account of
                        // the required kind; Single throws unless exactly one such account exists.
                        if ( !userId.HasValue || userId.Value == WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_._x__xx_x_xx__x_xx_____ )
                        {
                            ShowAccountDialog( __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._x__xx_xx_xx__x_xxxx__().Single( x =>
                                ( (WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.EntityBase)x )._x_x_xx_xxx__xx_xx__x_x
                                    == WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___.__x_x___xxx_xxx_xx__x_ ) );
                        }
                        var window = Current;
                        window.Present();
                        // Plain Activate, or any kind when a user view is already showing, stops
                        // after bringing the window forward.
                        if ( linkType == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x____x______x_x___x__xx.Activate || CurrentUserView != null )
                        {
                            return true;
                        }
                        // ActivateTab replaces the current tab: it is closed first, and a user tab
                        // is opened below when no user view remains.
                        if ( linkType == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x____x______x_x___x__xx.ActivateTab )
                        {
                            window.CloseCurrentTab();
                        }
                        if ( CurrentUserView == null )
                        {
                            window.OpenTab( __x_x_xx____x____xx_x_x.__x_x_x__x_x_x_xx_xxxxx, false );
                        }
                        return true;
                    }
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x____x______x_x___x__xx.BrainThought:
                    {
                        // A link without a brain id is logged and rejected.
                        if ( brainId == Guid.Empty )
                        {
                            Logger._xx_x___xx__xxx____x( LogMessage.__xxx__xxx_xx______xx__( string.Concat( Unscramble( "ToEB\\x.#\u001A=3\u0016\r\u0019\u000C3ïãÿ»ÕÀÄß\u009E\u00A0¡£®\u0098È\u008D\u0084\u009ClbZ~\u0001N]YPd\u001E\0\u0015ZG", "\u0011Ð¹z´" ), link ), Array.Empty<object>() ), 1095 );
                            return false;
                        }
                        // The window is presented only when no attachment panel exists.
                        if ( ___x__xxxx_x__xxxxx._xx_x_____x_x___xxxxxx_ == null )
                        {
                            Current.Present();
                        }
                        // Uses the non-silent check, so a shortfall can show a message or dialog
                        // before false is returned.
                        if ( !CheckBrainVersion( Current.HiddenBrainID, brainId, false ) )
                        {
                            return false;
                        }
                        // A found or opened window shows the thought's attachments. A null window
                        // with remoteBrain set leads to the three-way question, and a null window
                        // without it leads to the not-found message.
                        var window = FindOrOpenBrainWindow( brainId, thoughtId, out var remoteBrain );
                        if ( window != null )
                        {
                            ShowAttachments( window.BrainView.______x_x__xx__xxx_xxxx_, thoughtId, true );
                            return true;
                        }
                        if ( remoteBrain != null )
                        {
                            string title = Localizer.GetText( Unscramble( ":\u001BöÿòýÄ\u0086íÄÜ\u00AD¥ü\u008C²«\u00A0\u0094\u008AmlsmEsAgY.%%=\u001D\u0014\u000C\u001D\u0015", "" ), 0, false );
                            string question = Localizer.GetText( Unscramble( "CpoPKV]\u0011\u0004?52\u000CG%%2ËíåóÆÉÛÓé«\u0099·´\u008F\u0093\u008B·\u008Eeb|", "5@#u\u000C\u009F\u00AD<Qó¾\u0016B" ), 1, false );
                            string openOnlineOption = Localizer.GetText( Unscramble( "%\u001C\u001A\u000Bðïã¶ÐÖÈÚ", "" ), 0, false );
                            string downloadOption = Localizer.GetText( Unscramble( "ÊúâéËÅ\u009Cý¯°\u00A0¹³\u0082\u008E", "Lâ\u0096Â" ), 0, false );
                            string cancelOption = Localizer.GetText( Unscramble( "", "" ), 0, false );
                            // The answers come back as localized strings and are compared with the
                            // option texts; the first option in the array is the one passed to the
                            // brain-info handler.
                            string choice = __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x( title, question, new string[] { downloadOption, openOnlineOption, cancelOption } );
                            if ( choice == downloadOption )
                            {
                                __x_x_xx____x____xx_x_x._x___x_x__xxx_x_x_x_._____x_x_xxxx_x__xxxxxx( remoteBrain, false, false, thoughtId );
                                Logger._xx_xxx_xxx__x__xx____x( LogMessage.__xxx__xxx_xx______xx__( string.Concat( Unscramble( "", "7ß88¨ô³Ò\u0091-" ), $"{brainId}", Unscramble( "ÉÀÛ", "z0\u0001<\u001EÞI½/\u000Fe³éð" ) ), Array.Empty<object>() ), 1121 );
                            }
                            else if ( choice == openOnlineOption )
                            {
                                // The account is chosen by matching its id to the remote brain's
                                // user id.
                                var account = __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_.__x_x___x___xxxx__xxxxx_.SingleOrDefault( x => x.___xx_________x_xx == remoteBrain.__x_______xxx__x_x___x_ );
                                // For one account kind the URL starts from a fixed base on that
                                // kind. For other accounts the server URL is fetched, and on
                                // failure its status and first error are logged with no URL
                                // opened.
                                if ( ( (WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.EntityBase)__x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._x__xx_xx_xx__x_xxxx__().Single( x =>
                                        ( (WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.EntityBase)x )._x_x_xx_xxx__xx_xx__x_x == account._xxxxx__xx_xx_xxxx____x_ ) )._x_x_xx_xxx__xx_xx__x_x
                                    == WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___.__x_x___xxx_xxx_xx__x_ )
                                {
                                    _x__xxx_x_x__xxxx__xxx__._____xxx_xxx_xx___x___xx( string.Concat( new string[]
                                    {
                                        WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___.__x__x_____x___xx_xx_xxx,
                                        Unscramble( "«éàøÉÉÝ\u009A", "v;âï\u001E¿ÈùP6\u008Dæi" ),
                                        brainId.ToString(),
                                        Unscramble( "", "^\u0001§ÂO" ),
                                        thoughtId.ToString()
                                    } ), true );
                                }
                                else
                                {
                                    var serverUrl = __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._xxxx_x___xx_xx_x_x__x__( account.___xx_________x_xx ).__xx__xxx__xx_x__x__x_xx();
                                    if ( serverUrl._x_xx_x__xx_xxx__xx_x() )
                                    {
                                        _x__xxx_x_x__xxxx__xxx__._____xxx_xxx_xx___x___xx( string.Concat( new string[]
                                        {
                                            serverUrl.Item,
                                            Unscramble( "\u0008LG]*$\"w", "" ),
                                            brainId.ToString(),
                                            Unscramble( "", "" ),
                                            thoughtId.ToString()
                                        } ), true );
                                    }
                                    else
                                    {
                                        Logger._xxxx________x_x_xxxxxx_( LogMessage.__xxx__xxx_xx______xx__( string.Concat(
                                            Unscramble( "6\u001Díäþì¿ÐÄÑÌâ\u00A0¾÷¼\u0097\u0083\u0084\u0089g{0:>bIG|3'!\"\u0018\n\u000F0\u0018óâÛçð\u0083ÌÐÑÓ£©îû", "ÝÕOr\u0016\u0011[" ),
                                            $"{serverUrl.Status}",
                                            Unscramble( "¬¾º", "î}AÞ<" ),
                                            serverUrl.Errors.FirstOrDefault() ), Array.Empty<object>() ), 1136 );
                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                            return true;
                        }
                        // The not-found path shows a message naming the id, logs the link and ids,
                        // and still returns true.
                        string notFoundMessage = Localizer.GetText( Unscramble( "", "tO\u0091\u0001\nq" ), new string[] { WelreLio._xxx_x_x_xxx__xxxx__x_xx._x____x__xxx____x_xx____._xxxx_x_x_xxx__________( brainId ) } );
                        __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                            Localizer.GetText( Unscramble( "åÊÅÎ¥¬·÷¢\u0095\u008F\u009C\u0092*^@UnFXs]*&\u00051+\n\u0008", "³\r@§Í¸ør\u00ADÌE," ), 0, false ),
                            notFoundMessage );
                        Logger._xx_x___xx__xxx____x( LogMessage.__xxx__xxx_xx______xx__( string.Concat( new string[]
                        {
                            Unscramble( "ìÇÝª¤ñ¶°\u0092Í\u0092\u0094vdu6?oCBZ. 4w\u000B7 IZ", "" ),
                            link,
                            Unscramble( "4yPHYY\u0013,(iz", "" ),
                            brainId.ToString(),
                            Unscramble( "", "" ),
                            thoughtId.ToString()
                        } ), Array.Empty<object>() ), 1148 );
                        return true;
                    }
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x____x______x_x___x__xx.Thought:
                    {
                        // Works only on the current brain; without one the link is refused.
                        if ( CurrentBrain != null && CurrentBrainView != null )
                        {
                            var window = Current;
                            if ( ___x__xxxx_x__xxxxx._xx_x_____x_x___xxxxxx_ == null )
                            {
                                window.Present();
                            }
                            // brainId is checked against the current window's user before
                            // attachments of the current brain are shown.
                            if ( !CheckBrainVersion( window.HiddenBrainID, brainId, false ) )
                            {
                                return false;
                            }
                            ShowAttachments( (WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)CurrentBrain, thoughtId, true );
                            return true;
                        }
                        return false;
                    }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Search order: the current window's selected brain, then any window's selected brain,
        /// then any tab in any window (which is selected). After that the brain lists of the global
        /// user and of each other account with the checked flag are scanned. A remote match is
        /// returned through remoteBrain with a null window. A local match opens in Current, or in a
        /// new window when there is none.
        /// </summary>
        public static BrainWindow FindOrOpenBrainWindow( System.Guid brainId, System.Guid? thoughtId, out WelreLio._x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x remoteBrain )
        {
            remoteBrain = null;
            // The current window is presented only when no attachment panel exists; the other
            // matches below always present theirs.
            if ( CurrentBrain != null && CurrentBrainView != null
                && ( (WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)CurrentBrain )._x___x_xx___x_x__xx___x_ == brainId )
            {
                var current = Current;
                if ( ___x__xxxx_x__xxxxx._xx_x_____x_x___xxxxxx_ == null )
                {
                    current.Present();
                }
                return current;
            }

            foreach ( var window in AllWindows )
            {
                if ( window.BrainView != null && window.BrainView.______x_x__xx__xxx_xxxx_._x___x_xx___x_x__xx___x_ == brainId )
                {
                    window.Present();
                    return window;
                }
            }

            // A brain open in a non-selected tab is made visible by selecting that tab before
            // presenting.
            foreach ( var window in AllWindows )
            {
                foreach ( var tab in window.TabView._x_xx__xxxxx_xxx__xx__._x____x_x____x___xx_xx_x )
                {
                    var controller = tab._xxx_xxx_xx_x_xx_xxxxxx as _xxx_xx_x_x__xxxx__x____;
                    if ( controller != null && controller.____xx_x__xx____xxxx__ != null
                        && controller.____xx_x__xx____xxxx__.______x_x__xx__xxx_xxxx_._x___x_xx___x_x__xx___x_ == brainId )
                    {
                        window.TabView.__xx_x_xx_x_x_x___xx_ = tab;
                        window.Present();
                        return window;
                    }
                }
            }

            // The global user id comes first, so its brains win over a brain with the same id
            // under another account.
            var userIds = new List<System.Guid> { __x_x_xx____x____xx_x_x.__x_x_x__x_x_x_xx_xxxxx };
            userIds.AddRange( __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_.__x_x___x___xxxx__xxxxx_
                .Where( x => x.___xx_________x_xx != __x_x_xx____x____xx_x_x.__x_x_x__x_x_x_xx_xxxxx && x._xx____x_xxxx__xxx_x_xx )
                .Select( x => x.___xx_________x_xx ) );

            foreach ( var userId in userIds )
            {
                // SingleOrDefault throws when one user's list holds two brains with this id.
                var brain = __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_.______x___xx___xxx___xx( userId, true, true, true )
                    .SingleOrDefault( x => x._xxx_xx_x_xxx__xx___x_ == brainId );
                if ( brain != null )
                {
                    // Remote brains are not opened; the caller decides what to do with
                    // remoteBrain.
                    if ( brain.__x___x____x__x___xxx__x == WelreLio._x_x___x_xx_xx_xx______x._xx_____xx__x_____x_x_.Remote )
                    {
                        remoteBrain = brain;
                        return null;
                    }
                    var currentWindow = Current;
                    if ( currentWindow != null )
                    {
                        currentWindow.Present();
                        currentWindow.OpenTab( brain, null, userId, true );
                        return currentWindow;
                    }
                    CreateForBrain( brain, thoughtId, null );
                    return currentWindow;
                }
            }
            return null;
        }

        /// <summary>
        /// 0 while the tab view is in full-screen mode, 2 off the _____xxx platform, and 12 on it,
        /// where the window draws its own title area. OnContentBoundsChanged and the double-click
        /// check both use it.
        /// </summary>
        public int TitleBarHeight
        {
            get
            {
                if ( TabView._xxxx_x_xx____x___xxx_x )
                {
                    return 0;
                }
                if ( !PlatformInfo._____xxx___x_______xx___ )
                {
                    return 2;
                }
                return 12;
            }
        }

        public _xx_x_xxxx_x_x_xxxxxxxx_ TabView { get; private set; }

        public __x_x_x__xxxx__x_xxxxx_x ContentPanel => contentPanel;

        /// <summary>
        /// Adds a margin constant on both sides: with logoWidth 120 and a margin of 8 the result is
        /// 136.
        /// </summary>
        public int LogoAreaWidth => logoWidth + 2 * __xxx__x_xx_xxx_x_xx_xx_._xx___x_xx____x_xx__xxx;

        /// <summary>
        /// Builds the shared images once, then this window's content panel and tab view, and hooks
        /// up the bounds handlers. On the _____xxx platform it also sets up title-bar mouse
        /// routing, the tab-area rectangle and double-click detection, and returns without setting
        /// Content; the helper call receives the panel instead. Elsewhere the panel becomes Content
        /// and the title is set.
        /// </summary>
        private void init_lazy_stuffs_for_the_main_window()
        {
            Padding = default( WidgetSpacing );
            // The four static images are loaded only for the first window; later windows reuse
            // them.
            if ( logoImage == null )
            {
                logoImage = _x__xxx_x_x__xxxx__xxx__._x__xx__xx__xxx_x_xx_x__( UnscrambleResource( "\r\u0008\u0002,\u0007\u001Dêä¿ÜúÕÆÀÔ²ç\u0099º¿\u0082\u0089\u0080ÔAfby{W`\\].f?8:", "\u0013ÅÂ½Ò\u008F(ë\u00A0å" ), false );
                headerImage = _x__xxx_x_x__xxxx__xxx__._x__xx__xx__xxx_x_xx_x__( global::WelreLio.DesktopIntegration.UseAlternateLabels
                    ? UnscrambleResource( "ePZ\u0004?52\u000CG4\u0012\rîøüê\u008FáÂ×Ú¡¸ü\u009A\u008F\u0095\u0080\u0090\u008EHduvhNI]x\"8:v/\u0008\n", "\u0087ñ\u0004³ñ\\´Ç" )
                    : UnscrambleResource( "¨lnPkAN@\u001Bx&9:,0\u0016C=\u0016ãîõä°æÃÁÔ¤º\u0083¹º\u008B£\u009B\u009Ei&\u007Fxz", "Þy\u0003¡\u0014W@Dä" ), false );
                footerImage = _x__xxx_x_x__xxxx__xxx__._x__xx__xx__xxx_x_xx_x__( UnscrambleResource( "ÎÉÍíÄÜ\u00AD¥ü\u009D\u0085\u0094\u0085\u0081\u0093t%[tA@KF\u0012\n$37'/\u000E\u001B\u0015¬ùþð", "E\u0018ÌpÙ" ), false );
                accentImage = _x__xxx_x_x__xxxx__xxx__._x__xx__xx__xxx_x_xx_x__( UnscrambleResource( "k.(\u0016)\u0003\0\u001EY:àÿøîÎØ\u0081ÿÐ¥¬·ªÎ®\u0080\u0097\u0093|BqvNoGRTm:??", "\u0082Òñ÷(\u0087¹" ), true );
            }
            // This value holds only until the first content bounds change, when
            // OnContentBoundsChanged sets it to the image width or 0.
            logoWidth = (int)logoImage.Width + 4;
            contentPanel = new __x_x_x__xxxx__x_xxxxx_x( this, logoImage, headerImage, footerImage, accentImage );
            // Requests the same 400 by 525 as MinimumWidth and MinimumHeight.
            contentPanel.WidthRequest = 400;
            contentPanel.HeightRequest = 525;
            TabView = new _xx_x_xxxx_x_x_xxxxxxxx_( this );
            contentPanel.AddChild( TabView );
            contentPanel.BoundsChanged += OnContentBoundsChanged;
            // Tracks normalBounds only while Normal, so ToggleMaximized can return to the last
            // non-maximized size.
            BoundsChanged += ( sender, e ) =>
            {
                if ( WindowState == WindowState.Normal )
                {
                    normalBounds = ScreenBounds;
                }
            };

            if ( PlatformInfo._____xxx___x_______xx___ )
            {
                // Handles title-bar mouse events given in window coordinates. A press goes to the
                // widget under the point and is remembered; moves and the release go to that
                // widget until the release clears it. Coordinates are made widget-local by
                // subtracting the widget's bounds: a press at 300,20 on a widget at 250,10 arrives
                // as 50,10. True means the event was handled.
                Func<__xxxxxxxx___xx___x_xxxx, double, double, PointerButton, bool> titleBarMouseHandler = ( kind, x, y, button ) =>
                {
                    if ( kind == __xxxxxxxx___xx___x_xxxx.ButtonPressed )
                    {
                        pressedTitleBarWidget = _x__x_x______xx__xxx__x._xxx_xx_xx_xxxxxx__xx___( contentPanel, x, y );
                        if ( pressedTitleBarWidget != null )
                        {
                            Rectangle widgetBounds = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___xxxxxx__xxxxx_( pressedTitleBarWidget._x_____xx_x_x__x___ );
                            x -= widgetBounds.X;
                            y -= widgetBounds.Y;
                            var pressArgs = new ButtonEventArgs();
                            pressArgs.X = x;
                            pressArgs.Y = y;
                            pressArgs.Button = button;
                            pressedTitleBarWidget._x_x_x_____x_x_x__x____( pressedTitleBarWidget, pressArgs );
                            return true;
                        }
                        return false;
                    }
                    // Moves and releases with no remembered widget are left unhandled.
                    if ( pressedTitleBarWidget == null )
                    {
                        return false;
                    }
                    Rectangle bounds = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___xxxxxx__xxxxx_( pressedTitleBarWidget._x_____xx_x_x__x___ );
                    x -= bounds.X;
                    y -= bounds.Y;
                    if ( kind == __xxxxxxxx___xx___x_xxxx.__x__xxxxx_xx_xxxx__xx__ )
                    {
                        var releaseArgs = new ButtonEventArgs();
                        releaseArgs.X = x;
                        releaseArgs.Y = y;
                        releaseArgs.Button = button;
                        pressedTitleBarWidget._______xxx____x___x__x__( pressedTitleBarWidget, releaseArgs );
                        pressedTitleBarWidget = null;
                    }
                    else
                    {
                        var moveArgs = new MouseMovedEventArgs( DateTime.Now.Ticks, x, y );
                        pressedTitleBarWidget.____xxxxx__x___xxxxx___( pressedTitleBarWidget, moveArgs );
                    }
                    return true;
                };

                // Returns the union of all tab bounds, made relative to the window origin and
                // widened by 25. Example: tabs spanning screen X 110 to 410 in a window at X 100
                // give X 10 and width 325. With no tabs the result is the zero rectangle shifted
                // by the window origin, with width 25.
                Func<Rectangle> getTabsBounds = () =>
                {
                    Rectangle tabsBounds = Rectangle.Zero;
                    for ( int i = 0; i < TabView._x_xx__xxxxx_xxx__xx__._x__xxxx__xxx___x___xxxx; i++ )
                    {
                        var tab = TabView._x_xx__xxxxx_xxx__xx__._xx_x_x_xx_x_x___xxx_xx( i );
                        Rectangle tabBounds = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___xxxxxx__xxxxx_( tab );
                        // A Zero rectangle stands for "nothing collected yet", so the first tab's
                        // bounds replace it instead of being joined to the origin.
                        if ( tabsBounds == Rectangle.Zero )
                        {
                            tabsBounds = tabBounds;
                        }
                        else
                        {
                            tabsBounds = tabsBounds.Union( tabBounds );
                        }
                    }
                    tabsBounds.X -= ScreenBounds.X;
                    tabsBounds.Y -= ScreenBounds.Y;
                    tabsBounds.Width += 25;
                    return tabsBounds;
                };

                __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._x___x_x____xx__x_x_xxx_( this, contentPanel, 0, 0, titleBarMouseHandler, getTabsBounds );
                // The tab-area rectangle is handed to the helper again whenever the tab strip
                // raises this event, so it follows tabs as they change.
                TabView._x_xx__xxxxx_xxx__xx__.__xxxxxxxxx_x____xx___xx += ( sender, e ) =>
                {
                    __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.___xxxx__x____xxxx___x__( this, getTabsBounds );
                };
                TabView._x_xx__xxxxx_xxx__xx__.___xx_xxx____x_x_xxxxx__ = contentPanel._x__xx_x_x_xxxxx____xx__;

                // Captured by the release handler and kept per window. It holds the tick count of
                // the previous release on the content panel.
                long lastReleaseTicks = 0;
                contentPanel.ButtonReleased += ( sender, e ) =>
                {
                    if ( WindowState == WindowState.Normal || WindowState == WindowState.Maximized )
                    {
                        if ( lastReleaseTicks > 0 )
                        {
                            // Two releases within the threshold, measured in 100-ns ticks, with
                            // the second above TitleBarHeight count as a title-bar double click.
                            // The stamp updates on every release, so a third quick release counts
                            // again.
                            if ( DateTime.UtcNow.Ticks - lastReleaseTicks <= __xxx__x_xx_xxx_x_xx_xx_.___xxx___xx_____x___xxx && e.Y < TitleBarHeight )
                            {
                                HandleTitleBarDoubleClick();
                            }
                        }
                    }
                    lastReleaseTicks = DateTime.UtcNow.Ticks;
                    // Each release also re-checks the screen, which corrects the window after a
                    // drag to another screen.
                    KeepOnScreen();
                };
                Title = "";
                return;
            }

            Content = contentPanel;
            Title = __xxx__x_xx_xxx_x_xx_xx_._x_xx_____x____xx__xxxx;
        }

        /// <summary>
        /// Looks up the system's double-click action; one value toggles maximize and another
        /// minimizes, and any other value does nothing.
        /// </summary>
        public void HandleTitleBarDoubleClick()
        {
            var action = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___xx__xx_xx________x();
            if ( action == __xx___________xxxx___xx._xx_xx___xx___xx_xx__x__ )
            {
                ToggleMaximized();
                return;
            }
            if ( action == __xx___________xxxx___xx._x__x_x__x_xx__xx______ )
            {
                Minimize();
            }
        }

        /// <summary>
        /// Leaves the maximized state by assigning normalBounds instead of setting WindowState;
        /// entering saves the current bounds into normalBounds first.
        /// </summary>
        private void ToggleMaximized()
        {
            if ( WindowState == WindowState.Maximized )
            {
                ScreenBounds = normalBounds;
                return;
            }
            normalBounds = ScreenBounds;
            WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// Uses the saved rectangle when given, otherwise a rectangle converted from the persisted
        /// value. The result is fitted to the screens and stored as normalBounds as well.
        /// </summary>
        private void ApplyInitialBounds( _x_x_xxxx____xx__xxx_x_? savedState )
        {
            Rectangle bounds;
            if ( savedState != null )
            {
                bounds = new Rectangle( savedState.__xx_xx_x_xx___xx___xx_, savedState._x__x_xx____xx___xxx_x, savedState.__xxx__x_x_xxxxx_x_x, savedState.___x_x__xx__xx_x____xxx );
            }
            else
            {
                bounds = _x__xxx_x_x__xxxx__xxx__.__x_xx_xxxx_x_x_x_x_x_x_( __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____xx__x______xxx____x );
            }
            bounds = FitToScreens( bounds, false );
            ScreenBounds = bounds;
            normalBounds = bounds;
        }

        /// <summary>
        /// Shifts the rectangle off other windows first. If the result is not within any screen,
        /// the default bounds are used instead, converted with the primary screen's scale factor
        /// when scaled is set, and cascaded again.
        /// </summary>
        public Rectangle FitToScreens( Rectangle bounds, bool scaled )
        {
            bounds = CascadeFromOtherWindows( bounds );
            if ( !IsOnAnyScreen( bounds, scaled ) )
            {
                bounds = GetDefaultBounds();
                if ( scaled )
                {
                    bounds = _x__x_x______xx__xxx__x.__xxx___x_________x___xx( bounds, Desktop.PrimaryScreen.ScaleFactor );
                }
                bounds = CascadeFromOtherWindows( bounds );
            }
            return bounds;
        }

        /// <summary>
        /// An empty rectangle never counts. Otherwise some screen's visible bounds, grown by 10 on
        /// every side, must contain the whole rectangle. For a 0,0,1920,1040 screen the test area
        /// is -10,-10,1940,1060: a window at -5,0 sized 800x600 passes and one at -20,0 fails.
        /// </summary>
        private static bool IsOnAnyScreen( Rectangle bounds, bool scaled )
        {
            if ( bounds.IsEmpty )
            {
                return false;
            }
            foreach ( var screen in Desktop.Screens )
            {
                Rectangle visibleBounds = screen.VisibleBounds;
                if ( scaled )
                {
                    visibleBounds = _x__x_x______xx__xxx__x.__xxx___x_________x___xx( visibleBounds, screen.ScaleFactor );
                }
                if ( visibleBounds.Inflate( 10, 10 ).Contains( bounds ) )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Repeats until no other registered window has both the same size and an origin less than
        /// 2 pixels away (squared distance under 4). Each hit moves the rectangle by CascadeOffset
        /// on both axes. Example: windows at 100,100 and 130,130 of the same size move a new
        /// 100,100 rectangle to 160,160 in two passes.
        /// </summary>
        private Rectangle CascadeFromOtherWindows( Rectangle bounds )
        {
            bool overlaps;
            do
            {
                overlaps = false;
                foreach ( var window in _HACK_allWindows )
                {
                    if ( window != this )
                    {
                        double dx = bounds.X - window.ScreenBounds.X;
                        double dy = bounds.Y - window.ScreenBounds.Y;
                        if ( dx * dx + dy * dy < 4 )
                        {
                            if ( window.ScreenBounds.Size == bounds.Size )
                            {
                                overlaps = true;
                                break;
                            }
                        }
                    }
                }
                if ( overlaps )
                {
                    bounds.X += CascadeOffset;
                    bounds.Y += CascadeOffset;
                }
            } while ( overlaps );
            return bounds;
        }

        /// <summary>
        /// Takes 80% of the primary screen's visible area, clamped to the minimum and maximum
        /// sizes, and centres it. A 0,0,1920,1040 area gives 1536x832 at 192,104. An 800x600 area
        /// gives 640x525 at 80,37, the height raised to the minimum and the offset truncated.
        /// </summary>
        public static Rectangle GetDefaultBounds()
        {
            Rectangle screenBounds = Desktop.PrimaryScreen.VisibleBounds;
            Rectangle bounds = default;
            bounds.Width = (int)Math.Min( Math.Max( screenBounds.Width * 0.8f, MinimumWidth ), MaximumWidth );
            bounds.Height = (int)Math.Min( Math.Max( screenBounds.Height * 0.8f, MinimumHeight ), MaximumHeight );
            bounds.X = (int)( screenBounds.X + ( screenBounds.Width - bounds.Width ) * 0.5 );
            bounds.Y = (int)( screenBounds.Y + ( screenBounds.Height - bounds.Height ) * 0.5 );
            return bounds;
        }

        /// <summary>
        /// Same per-character XOR as Unscramble, also reading the first four key characters.
        /// </summary>
        private static string UnscrambleResource( string text, string key )
        {
            char seed = (char)( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
            char[] chars = text.ToCharArray();
            for ( int i = 0; i < chars.Length; i++ )
            {
                chars[ i ] = (char)( chars[ i ] ^ ( seed + i * 7 ) % 255 );
            }
            return new string( chars );
        }

        /// <summary>
        /// Hides the logo area when the content panel is narrower than 500. The tab view is laid
        /// out below the title bar only while this window is its parent: an 800x600 panel with
        /// TitleBarHeight 12 gives 0,12,800,588. A platform helper runs on the panel in either
        /// case.
        /// </summary>
        private void OnContentBoundsChanged( object sender, EventArgs e )
        {
            if ( contentPanel.Bounds.Width < 500 )
            {
                logoWidth = 0;
            }
            else
            {
                logoWidth = (int)logoImage.Width;
            }

            Rectangle tabBounds;
            if ( TabView.ParentWindow == this )
            {
                tabBounds = new Rectangle( 0, TitleBarHeight, contentPanel.Bounds.Width, contentPanel.Bounds.Height - TitleBarHeight );
                _x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx( contentPanel, TabView, tabBounds );
            }

            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.____x___x___x__xxxxxxx_x( contentPanel );
        }

        /// <summary>
        /// Uses the window's screen, or the primary screen when hidden, and does nothing when that
        /// screen and its visible bounds match the previous call. Errors reading the screen are
        /// logged and end the call. Otherwise the window is shrunk to fit and moved so its right
        /// edge stays inside, while its top may sit as low as 90% down the visible height. Example:
        /// a 1920x1040 area at 0,0 moves an 800x600 window from 1800,1000 to 1120,936.
        /// </summary>
        public void KeepOnScreen()
        {
            var previousScreen = lastScreen;
            Rectangle previousVisibleBounds = lastScreenVisibleBounds;
            if ( Visible )
            {
                lastScreen = Screen;
            }
            else
            {
                lastScreen = null;
            }

            Rectangle visibleBounds;
            try
            {
                if ( lastScreen == null )
                {
                    visibleBounds = Desktop.PrimaryScreen.VisibleBounds;
                }
                else
                {
                    visibleBounds = lastScreen.VisibleBounds;
                }
                lastScreenVisibleBounds = visibleBounds;
                // Because of this early return, moving the window within an unchanged screen is
                // not corrected here.
                if ( lastScreen == previousScreen && visibleBounds == previousVisibleBounds )
                {
                    return;
                }
            }
            catch ( Exception ex )
            {
                Logger._xx_x___xx__xxx____x( LogMessage.__xxx__xxx_xx______xx__( string.Concat( UnscrambleResource( "", ";\u0012Â\u0014µÕ¥ÞMû E" ), $"{ex}" ), Array.Empty<object>() ), 312 );
                return;
            }

            double x = ScreenBounds.X;
            double y = ScreenBounds.Y;
            double width = ScreenBounds.Width;
            double height = ScreenBounds.Height;
            // A window taller or wider than the visible area is snapped to that area's edge and
            // size on that axis before clamping.
            if ( ScreenBounds.Height > visibleBounds.Height )
            {
                y = visibleBounds.Top;
                height = visibleBounds.Height;
            }
            if ( ScreenBounds.Width > visibleBounds.Width )
            {
                x = visibleBounds.Left;
                width = visibleBounds.Width;
            }
            x = Math.Min( x, visibleBounds.Right - width );
            x = Math.Max( x, visibleBounds.Left );
            // The clamp uses the area's top plus 90% of its height, so at least 10% of the area's
            // height stays below the window's top edge.
            y = Math.Min( y, visibleBounds.Top + visibleBounds.Height * 0.9f );
            y = Math.Max( y, visibleBounds.Top );
            var bounds = new Rectangle( x, y, width, height );
            // The helper is called only when the clamped rectangle differs, so an already fitting
            // window is not touched.
            if ( bounds != ScreenBounds )
            {
                __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._x_x_x_x_x_x_xxxx__x_x__( this, bounds );
            }
        }
    }
}
