/*
 * Hosts a top-level desktop window whose title bar contains a tab selector. Tabs opened here each
 * hold a TabContent for a user's default view, an inbox or a brain. A static list tracks every
 * open window, and Current points at whichever one last became main. The static factories call a
 * private constructor that builds the layout, picks bounds that stay on a screen and do not sit
 * exactly on another window, and waits until the Shown event to restore saved tabs and splitter
 * state. Static helpers route program links, dropped files and thought activation, and search open
 * tabs before loading a brain into the current window. On macOS the title bar is installed as a
 * custom native title bar, and its mouse events are forwarded to title-bar widgets by hand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using WelreLio._________x_xxx_xx___xxx_.___x__xxxxxx_x_xxx_xx__;
using WelreLio._________x_xxx_xx___xxx_.___x__xxxxxx_x_xxx_xx__.__xx_xxx____xxxxxxxxx;
using WelreLio._________x_xxx_xx___xxx_.___x__xxxxxx_x_xxx_xx__.__xx_xxx____xxxxxxxxx.__x_______xx_xxx_x_xx_x;
using WelreLio._________x_xxx_xx___xxx_.___x__xxxxxx_x_xxx_xx__.__xx_xxx____xxxxxxxxx._x____x__x__xxx;
using WelreLio._________x_xxx_xx___xxx_.__x____x_x_xxxxx__x_x.___x____x_xx____x___x._x______xxxxxxxxx___;
using WelreLio._________x_xxx_xx___xxx_.__x__x___x___x_x_x_xx_xx.___x____x_xx___x__x;
using WelreLio._x_x_xx___xxx_xxxxxxx_._x_xxxxx__x_x__x.Api._xxxxxxx__x_xxxxx______x;
using WelreLio._x_x_xx___xxx_xxxxxxx_._x_xxxxx__x_x__x.Api._xxxxxxx__x_xxxxx______x._xxx_xx__xx_xx___x____;
using WelreLio._x_x_xx___xxx_xxxxxxx_._x____x__x_x____._xxxxxxx._xx_x_xx___x___x_x_._x___x_x___x__x_____x;
using WelreLio._x_x_xx___xxx_xxxxxxx_._x____x__x_x____._x____x__xxxxxx_x__x.___xxx_xx_x_x_____x___;
using WelreLio.Core.Logic.AutomationRules.Actions;
using WelreLio.Core.Logic.AutomationRules.Extensions;
using WelreLio.Core.Logic.AutomationRules.Models;
using WelreLio.Core.Logic.Core;
using WelreLio.Core.Logic.Platform;
using WelreLio.Core.Models;
using WelreLio.Models;
using WelreLio_MUI_Client_API;
using WelreLio_MUI_Client_API.Models;
using WelreLio_MUI_Client_API.ModelsEx;
using WelreLio_MUI_Common.ApiEvents;
using WelreLio_MUI_Common_Models_Ex;
using WelreLio_MUI_Common_Models_UI;
using WelreLio_MUI_UI_Models;
using TheBrondouXwtApp.Scripts._________x_xxx_xx___xxx_.___x__xxxxxx_x_xxx_xx__;
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
public class DesktopMainWindow : Xwt.Window
{
/// <summary>
/// isFullScreen is the app-level full-screen flag and can differ from WindowState, which on macOS
/// is compared against it in OnBoundsChanged.
/// </summary>
private bool isFullScreen;
/// <summary>
/// Captured on entering full screen so that leaving it only toggles native full screen off on macOS
/// if the window was not already natively full screen.
/// </summary>
private bool wasNativeFullScreen;
private bool wasMaximized;
/// <summary>
/// Bounds to return to when leaving non-macOS full screen; the Windows maximized path re-reads them
/// after the window has been restored to Normal.
/// </summary>
private Xwt.Rectangle boundsBeforeFullScreen;
/// <summary>
/// Saved window and tab state handed to the constructor and applied in OnShown; it is nulled after
/// a restore or after a failed restore, so it is applied at most once.
/// </summary>
private WelreLio.SearchTabs.SearchTabsState pendingSettings;
/// <summary>
/// Set when the constructor stops early because an update install started; the window then has no
/// layout and is not in allWindows, and CreateForUser and CreateForTab skip opening tabs.
/// </summary>
private bool isUpdating;
public object _xxx_x__x_x_xxxx_x___xx;
/// <summary>
/// Time of the latest file import, shared by all windows so that several drops in quick succession
/// trigger only one follow-up call.
/// </summary>
private static System.DateTime lastDropTime;
public const int ___x_xxxx___xxxx__xxxx_x = 500;
public const int ____xxx_xx_xxxx_x_x_xxxx = 400;
public const int _x_x____x_xxx_x_____x_x_ = 525;
public const int _xx__x__x_____xxx__x_x__ = 54;
public const int _x__x_________x__xx_x__x = 10;
public const int __xx__xx_xxx_______x___x = 30;
/// <summary>
/// currentScreen and currentScreenBounds hold what KeepOnScreen saw last time, so it only moves the
/// window when the screen or its visible area has changed.
/// </summary>
private Xwt.Screen currentScreen;
private Xwt.Rectangle currentScreenBounds;
/// <summary>
/// Tracked from BoundsChanged only while the window is Normal; ToggleMaximize restores to it.
/// </summary>
private Xwt.Rectangle normalBounds;
private TitleBar titleBar;
/// <summary>
/// Horizontal offset derived from the icon width; it is reset to 0 when the title bar is narrower
/// than 500 and exposed with 60 added.
/// </summary>
private int titleOffset;
/// <summary>
/// Title-bar widget that received the last macOS button press; move and release events go to it
/// until the release clears it.
/// </summary>
private ITitleBarWidget pressedWidget;

/// <summary>
/// Updated in OnBecomeMain and cleared in OnClosed when this window was current, so it can be null
/// between windows.
/// </summary>
public static DesktopMainWindow Current { get; private set; }

/// <summary>
/// Last Normal-state bounds read from the platform; when the final window closes it is written to
/// settings and InitBounds later parses it back.
/// </summary>
public Xwt.Rectangle LastNormalBounds { get; private set; }

public static WelreLio.BrainView ___x___xxxxxx_x_xxx_xx__
{
get
{
if (Current == null)
{
return (null);
}
else
{
return (Current.BrainView);
}
}
}

public static DialogView _x_x_xx__xxxxxxxxxxxxx_x
{
get
{
if (Current == null)
{
return (null);
}
else
{
return (Current._x__xx_xxx___x__xx_xx_xx);
}
}
}

/// <summary>
/// Returns a user only when a tab is selected and its TabContent reports IsLoaded, so callers get
/// null while a tab is still loading.
/// </summary>
public System.Nullable<System.Guid> CurrentUserId
{
get
{
if (TabSelector == null || TabSelector.SelectedTab == null)
{
return (null);
}
else
if (ActiveBrainView != null && ActiveBrainView.IsLoaded)
{
return (ActiveBrainView.UserId);
}
else
{
return (null);
}}
}

public static System.Collections.Generic.IReadOnlyCollection<DesktopMainWindow> Windows
{
get
{
return (allWindows.AsReadOnly());
}
}

public static WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xx_xxx__xxxx____x_ CurrentNoteEditor
{
get
{
// SingleOrDefault throws if more than one note or report tool window is open at once. A report
// window takes priority over a note window, and the current search panel is used only when neither
// exists.
ToolWindow item = ToolWindow.GetAll().Where(candidate => candidate is NoteWindow || candidate is ReportWindow).SingleOrDefault();
if (item is ReportWindow)
{
return ((item as ReportWindow).NoteEditor);
}
else
if (item is NoteWindow)
{
return ((item as NoteWindow).NoteEditor);
}
else
if (CurrentSearchPanel != null)
{
return (CurrentSearchPanel._xx__xx_xx___x_xxx_xx_);
}
else
{
return (null);
}}
}

public static WelreLio.Core.Brain CurrentBrain
{
get
{
if (___x___xxxxxx_x_xxx_xx__ != null)
{
return (___x___xxxxxx_x_xxx_xx__.Brain);
}
else
{
return (null);
}}
}

public static TabSearchPanel CurrentSearchPanel
{
get
{
if (Current == null)
{
return (null);
}
else
{
return (Current.___xxx____xx_x__x__xxx);
}
}
}

public static WelreLio.Controllers.ThoughtSelection CurrentSelection
{
get
{
WelreLio.Core.Brain inst = CurrentBrain;
if (inst != null&&inst.Selection != null)
{
return (inst.Selection);
}
else
{
return (null);
}}
}

/// <summary>
/// Unlike the static accessors, this assumes TabSelector exists and only guards against no selected
/// tab or a selected tab whose content is not a TabContent.
/// </summary>
public WelreLio.BrainView BrainView
{
get
{
if (TabSelector.SelectedTab == null)
{
return (null);
}
else
if (ActiveBrainView != null)
{
return (ActiveBrainView.BrainView);
}
else
{
return (null);
}}
}

/// <summary>
/// Reverses a simple XOR mask, and applying it twice with the same key returns the input. A key
/// shorter than four characters leaves the text unchanged.
/// </summary>
private static string DecodeString(string text, string key)
{
if (key.Length < 4)
return (text);
// The seed is the sum of the first four key characters, cast to char.
char seed = ((char) (key[0] + key[1] + key[2] + key[3]));
char[] chars = text.ToCharArray();
for (int index = 0; index < chars.Length; index++)
{
// The mask for each position is (seed + index * 7) % 255, so it stays within 0..254. With a seed
// of 100, index 0 uses 100, index 1 uses 107, index 22 uses 254 and index 23 wraps to 6.
chars[index] = (char) (chars[index] ^ ((seed + index * 7) % 255));
}
return (new string(chars));
}

/// <summary>
/// Shows a localized two-part message and then makes a single call with false on the app object.
/// </summary>
private void ShowUnsupportedAndQuit()
{
_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("]rmVMT_o\u0006 \u001A4\u0007\u000E\u001C\nåÁáàòÇ", "\u0016ØKÕ\u00AD"), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "RÞäÅkÅ\u0001\u008B½"), 1, false));
_x_xx__xx__x_xxx___x_xx_.___xx_____x__xxxx_xx__x(false);
}

public void OpenBrain(WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_ brain, bool activate = true)
{
OpenTab(brain, null, _x_xx__xx__x_xxx___x_xx_.ActiveUserId, activate);
}

/// <summary>
/// A brain whose availability matches this state is handed to PendingBrainOpener instead of being
/// opened. Otherwise it replaces the content of the selected tab and schedules a session save, and
/// nothing happens when no tab is selected.
/// </summary>
public void _____xx__x_xx_x_x___xxx_(WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_ brain)
{
if (brain.Availability == WelreLio._xx_x_____x___x.BrainAvailability.__xxx_xxx__xxx______xx)
{
WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.PendingBrainOpener._xxxxxx_x_______x_xxx__x(brain);
return;
}
if (TabSelector.SelectedTab == null)
{
return;
}
ActiveBrainView?.OpenBrain(brain);
WindowSession.ScheduleSave();
}

private static TabContent CurrentBrainView
{
get
{
if (Current == null)
{
return (null);
}
return (Current.ActiveBrainView);
}
}

/// <summary>
/// Dereferences SelectedTab without a null check, so every caller tests TabSelector.SelectedTab
/// first; a non-TabContent tab yields null.
/// </summary>
private TabContent ActiveBrainView
{
get
{
return (TabSelector.SelectedTab.Content as TabContent);
}
}

public DialogView _x__xx_xxx___x__xx_xx_xx
{
get
{
if (TabSelector.SelectedTab == null)
{
return (null);
}
if (ActiveBrainView != null)
{
return (ActiveBrainView.__x_x__xx_xxx____xxxxx_x);
}
return (null);
}
}

public TabSearchPanel ___xxx____xx_x__x__xxx
{
get
{
if (TabSelector.SelectedTab == null)
{
return (null);
}
if (ActiveBrainView != null)
{
return (ActiveBrainView.SearchPanel);
}
return (null);
}
}

public bool IsFullScreen
{
get
{
return (isFullScreen);
}
set
{
if (isFullScreen == value)
{
return;
}
// Pre-full-screen bounds and state are captured only on the transition into full screen, never on
// the way out.
if (!isFullScreen)
{
boundsBeforeFullScreen = base.ScreenBounds;
wasNativeFullScreen = base.WindowState == Xwt.WindowState.FullScreen;
wasMaximized = base.WindowState == Xwt.WindowState.Maximized;
}
// On Windows, a maximized window entering full screen is first restored to Normal. After 100 ms
// its now-normal bounds are recorded and full screen is applied, so leaving full screen later
// returns to a normal-sized frame rather than the maximized one.
if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows && base.WindowState == Xwt.WindowState.Maximized && !isFullScreen)
{
base.WindowState = Xwt.WindowState.Normal;
_xx_x_x______x____xx__.TimeoutInvoke(100, () => {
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
/// Does the actual switch once IsFullScreen has decided it should happen. It tells the tab selector
/// first, then sets the platform state, and only then updates the flag, main menu and brain view
/// layout.
/// </summary>
private void ApplyFullScreen(bool value)
{
TabSelector.____x___xx__xxxxx_x____ = value;
if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
{
// macOS uses native full screen. It toggles on when entering if the window is not already full
// screen, and toggles off when leaving unless the window was natively full screen before.
if (value && base.WindowState != Xwt.WindowState.FullScreen)
{
_x_xx__xx__x_xxx___x_xx_.Platform.ToggleFullScreen(this);
}
else if (!wasNativeFullScreen && base.WindowState == Xwt.WindowState.FullScreen)
{
_x_xx__xx__x_xxx___x_xx_.Platform.ToggleFullScreen(this);
}
}
else
{
// Elsewhere full screen is emulated by hiding the title bar, removing window decorations and
// covering the screen.
_x_xx__xx__x_xxx___x_xx_.Platform.SetTitleBarVisible(this, !value);
base.Decorated = !value;
if (value)
{
// Inflating the screen bounds by 2 makes the frame slightly larger than the screen, so no edge of
// the window shows.
base.ScreenBounds = base.Screen.Bounds.Inflate(new Xwt.Size(2, 2));
}
else
{
base.ScreenBounds = boundsBeforeFullScreen;
if (wasMaximized)
{
// Re-maximizing is delayed 100 ms, after the restored bounds have been applied.
_xx_x_x______x____xx__.TimeoutInvoke(100, () => {
WindowState = Xwt.WindowState.Maximized;
return false;
});
}
}
}
// The flag is set only after the platform calls, so UpdateFor and UpdateLayout see the new state.
isFullScreen = value;
MainMenu.UpdateFor(this);
if (___x___xxxxxx_x_xxx_xx__ != null)
{
___x___xxxxxx_x_xxx_xx__.UpdateLayout();
}
}

/// <summary>
/// Order matters here. The update check can end construction before anything is built, the layout
/// must exist before InitBounds and the event hookups, and isFirstWindow is cleared only once a
/// window has been fully constructed.
/// </summary>
private DesktopMainWindow(WelreLio.SearchTabs.SearchTabsState settings)
{
// If an update install began, the window is left empty and the caller sees isUpdating.
if (CheckPendingUpdate())
{
isUpdating = true;
return;
}
_x_xx__xx__x_xxx___x_xx_.Platform.__xxx_x_x_xxxx__x__xx__(this);
BuildLayout();
InitBounds(settings);
pendingSettings = settings;
// Saved tabs are restored only when the window is first shown, not during construction.
Shown += OnShown;
TabSelector.__xxx_x_x____xx____xxxxx += (sender, e) =>
{
OpenTab(_x_xx__xx__x_xxx___x_xx_.ActiveUserId, false);
};
// Closing a tab also closes its TabContent; tab content must therefore always be a TabContent, or
// this cast throws.
TabSelector.TabClosed += (sender, e) =>
{
((TabContent) e.Tab.Content).Close();
};
// Registering here is what makes Windows, GetBrainViews, AvoidOverlap and CloseWindows see this
// window.
allWindows.Add(this);
isFirstWindow = false;
}

public static DesktopMainWindow Create(WelreLio.SearchTabs.SearchTabsState settings)
{
return (new DesktopMainWindow(settings));
}

/// <summary>
/// Opens a brain in a brand-new window. Explicit bounds are used as given; otherwise it takes the
/// current window's bounds or the default bounds and adjusts them. For example, copying a window at
/// (100,100) with the same size shifts the new one to (130,130). The window is shown before the
/// brain is opened, and a thought id is then activated in it.
/// </summary>
public static DesktopMainWindow __xxxx_x_xxxxxxx__x_x___(WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_ brain, System.Nullable<System.Guid> thoughtId, System.Nullable<Xwt.Rectangle> bounds = null)
{
var window = new DesktopMainWindow(null);
Xwt.Rectangle r;
if (bounds.HasValue)
{
r = bounds.Value;
}
else
{
if (Current == null)
{
r = GetDefaultBounds();
}
else
{
r = Current.ScreenBounds;
}r = window._xxxxx_x_x_xxx_x_x_xx__x(r, false);
}window.ScreenBounds = r;
window.Show();
window.OpenBrain(brain, true);
if (thoughtId.HasValue)
{
window.BrainView.Brain.ActivateThought(thoughtId.Value, true);
}return (window);
}

/// <summary>
/// Opens a default tab for the given user, or for the active user with isDefault true when no user
/// is given. Nothing is opened if construction stopped for an update.
/// </summary>
public static DesktopMainWindow CreateForUser(System.Nullable<System.Guid> userId)
{
var window = new DesktopMainWindow(null);
if (!window.isUpdating)
{
if (userId.HasValue)
{
window.OpenTab(userId.Value, false);
}
else
{
window.OpenTab(_x_xx__xx__x_xxx___x_xx_.ActiveUserId, true);
}}
return (window);
}

/// <summary>
/// Moves an existing TabItem, for example one dragged out of another window, into a new window and
/// selects it.
/// </summary>
public static DesktopMainWindow CreateForTab(TabItem tab)
{
var window = new DesktopMainWindow(null);
if (!window.isUpdating)
{
window.AddTab(tab);
}return (window);
}

/// <summary>
/// Runs only while no window has been fully constructed yet. It handles a pending update version
/// and installs the app-wide timer and screen-change handler once.
/// </summary>
private static bool CheckPendingUpdate()
{
if (isFirstWindow)
{
System.Version pendingVersion = _x_xx__xx__x_xxx___x_xx_.Settings.__xx____x____xx___xx__xx;
if (pendingVersion != null)
{
// The pending version is cleared before the install attempt and recorded in a second setting, so a
// failed install is not retried on the next window.
_x_xx__xx__x_xxx___x_xx_.Settings.__xx____x____xx___xx__xx = null;
_x_xx__xx__x_xxx___x_xx_.Settings._xx___xxx__x__xx___xx__ = pendingVersion;
// A true result from InstallUpdate stops window construction entirely; a false result shows a
// localized message and startup continues.
if (_x_xx__xx__x_xxx___x_xx_.Services._x_x_xxxx__xxx____x_xxxx<WelreLio.Desktop.Updates.IPlatformUpdateLogic>().InstallUpdate(pendingVersion, false))
{
return true;
}
_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "0»À5d½Ýf\u00149c£_x"), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("\u00151>\n\u0002\u0013U×ùôöêÀ\u0082õÛ¨¤ª²", ""), 1, false));
}
// The countdown starts at the constant 10 with a 1000 ms timer. Ticks take it 10→9→…→0; on the
// eleventh tick it is 0, so the call runs and the count drops to -1. The lambda then returns
// false, so the call fires once, about 11 seconds after the first window.
int countdown = _x__x_________x__xx_x__x;
Xwt.Application.TimeoutInvoke(1000, () => {
if (countdown == 0)
_x_xx__xx__x_xxx___x_xx_._xx____x__xx__x__xx__xxx.___xx____x_x_xxx_xx___xx();
countdown--;
return (countdown > -1);
});
// When screens change, every open window is re-registered with the platform and pulled back onto a
// visible screen.
Xwt.Desktop.ScreensChanged += (sender, e) =>
{
Logger._____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("äÝ·©¶´\u0092«\u0087\u0097\u0093biw:D^JXId97:\u0005\u000E\u0018\u0010\u0018\u00ADªÇùóÏÉÕÏ«§·÷¿\u0089\u0080Ó\u00ADkgtxi\u0005N\\O/,<", ""), System.Array.Empty<object>()), 381);
foreach (DesktopMainWindow win in allWindows)
{
_x_xx__xx__x_xxx___x_xx_.Platform.__xxx_x_x_xxxx__x__xx__(win);
win.KeepOnScreen();
}};
}
return (false);
}

/// <summary>
/// A restore that throws is logged together with the saved geometry and the serialized settings,
/// and pendingSettings is dropped so a broken state is not applied again.
/// </summary>
private void OnShown(object sender, System.EventArgs e)
{
if (pendingSettings != null)
{
try
{
RestoreSettings();
}
catch (System.Exception ex)
{
Logger.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("_YKJFI-$<y\u0003\u0006\u001B\u0012\u0014÷ªæðöÊÈ\u0094É§º¤¸¬\u008C\u0082\u0094Úq}qc{\u001F\u000C", "}\u0088\n\n\u0014µð") + string.Format("{0}", (ex)), System.Array.Empty<object>()), 401);
Logger.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "rc\u0089ª¡µè\u0084ßÉú") + string.Format("{0}", (pendingSettings.X)) + DecodeString("BU", "#Å²Ò/\u0008·Ê") + string.Format("{0}", (pendingSettings.Y)) + DecodeString("¯ª", "\u0007%oçÍ\u00AD½ý¯þõ3\u0096kh") + string.Format("{0}", (pendingSettings.Width)) + DecodeString("\u0007\u0012", "¡Óù»\u0092\u0087Ù") + string.Format("{0}", (pendingSettings.Height)) + DecodeString("ÅÉÚ", "Êpô¼¯Ð´* \u00A0\u0093Ý8") + JsonConvert.SerializeObject(_x_xx__xx__x_xxx___x_xx_.Settings.____x__xxx_xx_xxxx__x__x), System.Array.Empty<object>()), 402);
pendingSettings = null;
}
}
}

/// <summary>
/// Checks the running version against a brain's minimum and required versions. An unparseable
/// version falls back to a built-in default. For example, with app 2.1, min 2.3 and required 2.0,
/// the required check passes and the minimum check fails, so the upgrade dialog path is taken.
/// </summary>
public static bool CheckBrainVersion(System.Guid userId, System.Guid brainId, bool silent)
{
string minVersionText, requiredVersionText;
_x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x.GetRequiredVersions(userId, brainId, out minVersionText, out requiredVersionText);
// An app-level version override replaces the entry assembly's version.
var appVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
if (_x_xx__xx__x_xxx___x_xx_.HasVersionOverride)
{
appVersion = new Version(_x_xx__xx__x_xxx___x_xx_.VersionOverride);
}
Version minVersion;
if (!Version.TryParse(minVersionText, out minVersion))
{
minVersion = new Version(DecodeString("ÚßÈ.7 %", ""));
}
Version requiredVersion;
if (!Version.TryParse(requiredVersionText, out requiredVersion))
{
requiredVersion = new Version(DecodeString("", "h,Ë§,\u0093\u0011"));
}
// Both checks must pass for an immediate true; any failure is logged first.
bool meetsMin = appVersion >= minVersion;
bool meetsRequired = appVersion >= requiredVersion;
if (meetsRequired && meetsMin)
{
return true;
}
Logger._____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "¶\u0093£\u00AD_M") + string.Format("{0}", (brainId)) + DecodeString("Á#idj\"", "") + string.Format("{0}", (appVersion)) + DecodeString("\u0093È¤«ò", "\u0094\u009A\\(ï¾È") + string.Format("{0}", (minVersion)) + DecodeString("\u0083ØÔÉ\u0082", "vP\u0080\\;\nF") + string.Format("{0}", (requiredVersion)), System.Array.Empty<object>()), 426);
// With silent set, any shortfall returns false without a dialog; RestoreSettings uses this to fall
// back to a default tab.
if (silent)
{
return false;
}
if (!meetsRequired)
{
// The message quotes the text of whichever parsed version is higher.
string neededVersion = requiredVersion > minVersion ? requiredVersionText : minVersionText;
_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("}RM6-4?O&\n\u0001+áùáðÏÉüÐÍ¶££½»", ""), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "Ð-ññ\u009C«"), 1, new[]{neededVersion}));
return false;
}
// If only the minimum is not met, brains listed in this settings collection pass. Others pass only
// when the upgrade dialog returns the localized text for the accepting choice.
if (!_x_xx__xx__x_xxx___x_xx_.Settings._x_xx_x___xx___x__x__.Contains(brainId))
{
var dialog = new UpgradeRequiredDialog(brainId, minVersionText);
return dialog.RunModal(Current) == WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "»\u008Aõ%IðK"), 0, false);
}
return true;
}

/// <summary>
/// Applies the saved window state and rebuilds every saved tab in order, then selects the saved tab
/// index. It runs from OnShown after construction and clears pendingSettings when done.
/// </summary>
private void RestoreSettings()
{
if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
{
// On macOS maximizing waits 2000 ms after Shown. A saved Minimized state is never restored on any
// platform.
if (pendingSettings._xxx_x_x________x_x__x__ == Xwt.WindowState.Maximized)
{
_xx_x_x______x____xx__.TimeoutInvoke(2000, () => {
WindowState = Xwt.WindowState.Maximized;
return false;
});
}
else
{
if (pendingSettings._xxx_x_x________x_x__x__ != Xwt.WindowState.Minimized)
{
WindowState = pendingSettings._xxx_x_x________x_x__x__;
}}
}else
{
if (pendingSettings._xxx_x_x________x_x__x__ != Xwt.WindowState.Minimized)
{
WindowState = pendingSettings._xxx_x_x________x_x__x__;
}}
// An empty tab list still produces one default tab, so the window is never left without tabs.
if (pendingSettings.____xxxx__xx____x_____x.Count == 0)
{
OpenTab(_x_xx__xx__x_xxx___x_xx_.ActiveUserId, false);
}foreach (WelreLio.SearchTabs.SearchTabState tabSettings in pendingSettings.____xxxx__xx____x_____x)
{
// Tabs that select a brain become default tabs, and inbox tabs reopen as inbox tabs. A brain tab
// whose version check fails, silently, also reopens as a default tab for the same user.
if (tabSettings.SelectBrain && !tabSettings.IsInboxTab)
{
OpenTab(tabSettings.UserId, false);
continue;
}
if (tabSettings.IsInboxTab)
{
OpenInboxTab(tabSettings.UserId);
continue;
}
if (!CheckBrainVersion(tabSettings.Brain.UserId, tabSettings.BrainId, true))
{
OpenTab(tabSettings.UserId, false);
continue;
}
TabContent view = (TabContent) OpenTab(tabSettings.Brain, tabSettings.PlexPersistentUserState, tabSettings.UserId, true).Content;
WelreLio.BrainView brainView = view.BrainView;
WelreLio.Core.Brain brain = brainView.Brain;
// The orientation enum is cast from 0 when horizontal and 1 otherwise. Position is applied before
// any collapse state.
brainView.MainSplitter.___x__xxxx____x_x_x_x_ = ((_x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x) (tabSettings.MainSplitterIsHorizontal ? 0 : 1));
brainView.MainSplitter.Position = tabSettings.MainSplitterPosition;
if (tabSettings.MainSplitterState == _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.FirstCollapsed)
{
brainView.MainSplitter.CollapseFirst();
}
else if (tabSettings.MainSplitterState == _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.SecondCollapsed)
{
brainView.MainSplitter.CollapseSecond();
}
if (tabSettings.MainSplitterSwapped)
{
// On macOS the swap is deferred with a 0 ms timeout instead of running immediately.
if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
{
_xx_x_x______x____xx__.TimeoutInvoke(0, () => {
brainView.MainSplitter.Swap();
return false;
});
}
else
{
brainView.MainSplitter.Swap();
}}
brainView.RightPanelIsOpen = tabSettings.RightPanelIsOpen;
brainView.RightSplitter.Position = tabSettings.RightPanelSpitterPosition;
brainView.RightPanelSelectedTab = tabSettings.RightPanelSelectedTab;
brainView.TimelinePanelIsOpen = tabSettings.TimelinePanelIsOpen;
brain.NotesZoom = tabSettings.NotesEditorTextZoomRatio;
if (tabSettings.ShowForgottenThoughts)
{
brain.SetShowForgotten(true);
brainView.ShowForgotten = true;
}
if (tabSettings.ShouldHidePrivateThoughts)
{
brain.SetHidePrivate(true);
}
// Saved selections are re-selected only when at least one thought id was stored.
if (tabSettings.SelectedThoughtIds != null && tabSettings.SelectedThoughtIds.Count > 0)
{
brain.Selection.Select(tabSettings.SelectedThoughtIds, false, true);
}}
// The saved index is used only when in range; for example, index 3 with two restored tabs is
// ignored and the last opened tab stays selected.
if (pendingSettings._____xxx_xx__x_x_x__xx__ > -1 && pendingSettings._____xxx_xx__x_x_x__xx__ < TabSelector.TabBar.Tabs.Count)
{
TabSelector.SelectTab(TabSelector.TabBar.Tabs[pendingSettings._____xxx_xx__x_x_x__xx__], true);
}pendingSettings = null;
}

/// <summary>
/// Rebuilds one tab from saved state, using the same per-tab steps as RestoreSettings but without
/// the brain version check. A SelectBrain entry becomes an inbox or default tab, and all other
/// entries open the saved brain.
/// </summary>
public void RestoreTab(WelreLio.SearchTabs.SearchTabState tabSettings)
{
if (tabSettings.SelectBrain)
{
if (tabSettings.IsInboxTab)
{
OpenInboxTab(tabSettings.UserId);
}
else
{
OpenTab(tabSettings.UserId, false);
}
}
else
{
TabContent view = (TabContent) OpenTab(tabSettings.Brain, tabSettings.PlexPersistentUserState, tabSettings.UserId, true).Content;
WelreLio.BrainView brainView = view.BrainView;
WelreLio.Core.Brain brain = brainView.Brain;
brainView.MainSplitter.___x__xxxx____x_x_x_x_ = ((_x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x) (tabSettings.MainSplitterIsHorizontal ? 0 : 1));
brainView.MainSplitter.Position = tabSettings.MainSplitterPosition;
if (tabSettings.MainSplitterState == _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.FirstCollapsed)
{
brainView.MainSplitter.CollapseFirst();
}
else if (tabSettings.MainSplitterState == _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.SecondCollapsed)
{
brainView.MainSplitter.CollapseSecond();
}
if (tabSettings.MainSplitterSwapped)
{
if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
{
_xx_x_x______x____xx__.TimeoutInvoke(0, () => {
brainView.MainSplitter.Swap();
return false;
});
}
else
{
brainView.MainSplitter.Swap();
}}
brainView.RightPanelIsOpen = tabSettings.RightPanelIsOpen;
brainView.RightSplitter.Position = tabSettings.RightPanelSpitterPosition;
brainView.TimelinePanelIsOpen = tabSettings.TimelinePanelIsOpen;
brainView.RightPanelSelectedTab = tabSettings.RightPanelSelectedTab;
brain.NotesZoom = tabSettings.NotesEditorTextZoomRatio;
if (tabSettings.ShowForgottenThoughts)
{
brain.SetShowForgotten(true);
brainView.ShowForgotten = true;
}
if (tabSettings.ShouldHidePrivateThoughts)
{
brain.SetHidePrivate(true);
}
if (tabSettings.SelectedThoughtIds != null && tabSettings.SelectedThoughtIds.Count > 0)
{
brain.Selection.Select(tabSettings.SelectedThoughtIds, false, true);
}}
WindowSession.ScheduleSave();
}

/// <summary>
/// Treats becoming the key window the same as becoming main, so Current follows keyboard focus.
/// </summary>
protected override void OnBecomeKey()
{
OnBecomeMain();
}

public static void __x__xxxxxxxxx_____x_xx_()
{
if (Current != null && Current.BrainView != null)
{
Current.BrainView.Redraw();
}EmbeddedHost.__x_x_xx__x_xx__xxxx?._xxx_x_x___xxx_x___xx_xx();
}

public bool __xx____x_xx_xxx_xx__x
{
get
{
return (_xxx_x__x_x_xxxx_x___xx != null);
}
}

/// <summary>
/// Makes this window current and syncs the active user to the selected tab's TabContent. It then
/// refreshes the menu and title bar, and redraws the brain views of other windows.
/// </summary>
protected override void OnBecomeMain()
{
Current = this;
if (TabSelector.SelectedTab != null)
{
_x_xx__xx__x_xxx___x_xx_.ActiveUserId = (TabSelector.SelectedTab.Content as TabContent).UserId;
}
MainMenu.UpdateFor(this);
titleBar.QueueDraw();
foreach (DesktopMainWindow win in allWindows)
{
if (Current != win && win.BrainView != null)
{
win.BrainView.Redraw();
}
}}

public static int _xxx____xx_x___x_xxxxx_x
{
get
{
return (allWindows.Count);
}
}

/// <summary>
/// Records each user that had a tab opened; duplicates are ignored.
/// </summary>
public static void RememberUser(System.Guid userId)
{
if (openedUserIds.Contains(userId))
{
return;
}
openedUserIds.Add(userId);
}

/// <summary>
/// Opens and selects a default tab for the user. The tab is added and selected before Load runs,
/// and each open schedules a session save.
/// </summary>
public TabItem OpenTab(System.Guid userId, bool isDefault = false)
{
RememberUser(userId);
// Resets search in the current brain view before another tab becomes selected.
SaveActiveView();
var root = new TabContent(userId, true, isDefault);
// A cast -1 is passed as the availability for tabs that hold no brain.
TabItem tab = TabSelector.AddTab(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "*\u0014ë9"), 0, false), root, ((WelreLio._xx_x_____x___x.BrainAvailability) (-1)));
TabSelector.SelectedTab = tab;
root.Load();
WindowSession.ScheduleSave();
return (tab);
}

/// <summary>
/// Same sequence as the default tab, but the content is set up as an inbox for the user before it
/// is added.
/// </summary>
public TabItem OpenInboxTab(System.Guid userId)
{
RememberUser(userId);
SaveActiveView();
var view = new TabContent(userId, false, false);
view.InitializeInbox(userId);
TabItem tab = TabSelector.AddTab(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "§\u001Au«Î"), 0, false), view, ((WelreLio._xx_x_____x___x.BrainAvailability) (-1)));
TabSelector.SelectedTab = tab;
view.Load();
WindowSession.ScheduleSave();
return (tab);
}

/// <summary>
/// Opens a brain in a new tab. Selection is settled first; the content is then initialized,
/// attached and loaded, and the menu is refreshed for the window that hosts it.
/// </summary>
public TabItem OpenTab(WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_ brain, WelreLio.Client.Plex.PlexPersistentUserState userState, System.Guid userId, bool activate = true)
{
RememberUser(userId);
SaveActiveView();
var view = new TabContent(userId, false, false);
var tab = TabSelector.AddTab("", view, brain.Availability);
if (activate)
{
TabSelector.SelectedTab = tab;
}
else
{
// When not activating, the new tab is selected for a moment and the previous selection is then put
// back, so the tab is added but the visible tab does not change.
var previous = TabSelector.SelectedTab;
TabSelector.SelectedTab = tab;
TabSelector.SelectedTab = previous;
}view.Initialize(brain, userState);
view.Attach();
view.Load();
MainMenu.UpdateFor(view.ParentWindow as DesktopMainWindow);
WindowSession.ScheduleSave();
return (tab);
}

private void SaveActiveView()
{
if (___x___xxxxxx_x_xxx_xx__ != null)
{
___x___xxxxxx_x_xxx_xx__.__xx_xxx____x_xx_x_x__x_.ResetSearch();
}
}

/// <summary>
/// Attaches an existing TabItem to this window and selects it.
/// </summary>
public void AddTab(TabItem tab)
{
TabSelector.AttachTab(tab);
TabSelector.SelectedTab = tab;
}

/// <summary>
/// Does nothing once this window has left allWindows. Otherwise it closes, on the current window,
/// the tab named by the selector's alternate property when its flag is set, or else the selected
/// tab.
/// </summary>
public void CloseCurrentTab()
{
if (allWindows.Contains(this))
{
(Current.TabSelector.___xx__x_xxxxx_xxxx___xx ? Current.TabSelector.________x__x_x_xx__xxx_ : Current.TabSelector.SelectedTab).Close();
}
}

/// <summary>
/// Closes every tab except the one kept, which is the selected tab or the selector's alternate tab
/// when the flag is set. It iterates a copy because closing changes the tab collection.
/// </summary>
public void CloseOtherTabs()
{
foreach (var tab in new List<TabItem>(TabSelector.TabBar.Tabs))
{
var keptTab = Current.TabSelector.SelectedTab;
if (Current.TabSelector.___xx__x_xxxxx_xxxx___xx)
{
keptTab = Current.TabSelector.________x__x_x_xx__xxx_;
// When the selected tab is about to be closed, selection first moves to the kept tab.
if (tab == TabSelector.SelectedTab)
{
TabSelector.SelectTab(keptTab, true);
}}
if (tab != keptTab)
{
tab.Close();
}}
}

/// <summary>
/// Hides the base Close so that closing goes through OnClosed.
/// </summary>
public new void Close()
{
OnClosed();
}

/// <summary>
/// Tears the window down. It closes any popup, saves the session, closes each tab's content and
/// leaves the window registry. The last window writes its bounds and may quit, and Current is
/// cleared before Dispose.
/// </summary>
protected override void OnClosed()
{
if (_x_xx__xx__x_xxx___x_xx_.PopupWindow != null)
{
_x_xx__xx__x_xxx___x_xx_.PopupWindow.Close();
_x_xx__xx__x_xxx___x_xx_.PopupWindow = null;
}
// On Windows, closing the last window that has tabs during a normal close saves immediately, since
// the app may quit below. Bulk closes and quits only schedule a save.
if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows
&& !isClosingAll
&& !_x_xx__xx__x_xxx___x_xx_.IsQuitting
&& allWindows.Count == 1
&& TabSelector != null
&& TabSelector.TabCount != 0)
{
WindowSession.SaveNow();
}
else
{
WindowSession.ScheduleSave();
}
if (TabSelector != null)
{
foreach (var tab in TabSelector.TabBar.Tabs)
{
((TabContent) tab.Content).Close();
}}
MainMenu.UpdateFor(this);
allWindows.Remove(this);
if (allWindows.Count == 0)
{
// With no windows left, the last normal bounds are serialized into settings for the next
// InitBounds.
_x_xx__xx__x_xxx___x_xx_.Settings.____x_____x___xxx_x__x_x = _xx_x_x______x____xx__.SerializeRectangle(LastNormalBounds);
_x_xx__xx__x_xxx___x_xx_.Services._x_x_xxxx__xxx____x_xxxx<WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_>().____xxx_x__x_x__x_x__xxx();
// On Windows the app quits when its last window closes, unless the close is part of CloseWindows
// with closingAll set.
if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows
&& !isClosingAll)
{
_x_xx__xx__x_xxx___x_xx_.Quit(false, true, true, true, true);
}}
if (Current == this)
{
Current = null;
}
_x_xx__xx__x_xxx___x_xx_.Services._x_x_xxxx__xxx____x_xxxx<WelreLio._xx_x_____x___x.BrainChangeNotifier>().____xx_xx____xx_xxxxxx_x();
Dispose();
}

public static void CloseWindowsForUser(System.Guid userId)
{
CloseWindows(userId, true);
}

public static void CloseAllWindows(bool closingAll)
{
CloseWindows(null, closingAll);
}

/// <summary>
/// Closes all windows, or only those whose selected tab's loaded user matches userId. Windows with
/// no loaded user never match a user filter.
/// </summary>
private static void CloseWindows(System.Nullable<System.Guid> userId, bool closingAll)
{
// Works on a copy because each Close removes the window from allWindows.
var windows = new List<DesktopMainWindow>(allWindows);
// isClosingAll stays set for the whole loop so that OnClosed skips its immediate-save and quit
// path for each window, and it is reset afterwards.
isClosingAll = closingAll;
foreach (var win in windows)
{
if (userId.HasValue)
{
if (win.CurrentUserId != userId)
{
continue;
}}
win.Close();
}
isClosingAll = false;
}

/// <summary>
/// Runs on every move or resize: it notifies the platform, syncs the full-screen flag, records
/// normal bounds and schedules a session save.
/// </summary>
protected override void OnBoundsChanged(Xwt.BoundsChangedEventArgs args)
{
base.OnBoundsChanged(args);
_x_xx__xx__x_xxx___x_xx_.Platform.OnWindowBoundsChanged();
// On macOS, leaving native full screen through the system clears the app's full-screen flag.
if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac
&& isFullScreen
&& Current.WindowState != Xwt.WindowState.FullScreen)
{
IsFullScreen = false;
}
// LastNormalBounds is updated only in Normal state and not while minimized.
if (WindowState == Xwt.WindowState.Normal && !___x__xxx___xxx_x__xx___)
{
var windowRect = _x_xx__xx__x_xxx___x_xx_.Platform.GetWindowRect(this);
// Windows parks minimized windows at -32000; a rectangle is skipped only when both X and Y equal
// that value.
if (windowRect.X != -32000d || windowRect.Y != -32000d)
{
LastNormalBounds = windowRect;
}}
WindowSession.ScheduleSave();
}

/// <summary>
/// Maps the screen bounds of each visible window's tab bar to that window; windows with zero
/// opacity are left out, and identical rectangles keep the later window.
/// </summary>
public static System.Collections.Generic.Dictionary<Xwt.Rectangle, DesktopMainWindow> ____xxx_x___x_x_x___x___()
{
var result = new System.Collections.Generic.Dictionary<Xwt.Rectangle, DesktopMainWindow>();
foreach (var win in allWindows)
if (win.Opacity != 0)
{
var tabBar = win.TabSelector.TabBar;
var tabBarBounds = _x_xx__xx__x_xxx___x_xx_.Platform._x__xx_xx_x______x_xx_x_(tabBar);
result[tabBarBounds] = win;
}return (result);
}

public bool ___x__xxx___xxx_x__xx___
{
get
{
return (_x_xx__xx__x_xxx___x_xx_.Platform.IsMinimized(this));
}
}

public void __x__x_xx__xxx_xx__x_xxx()
{
_x_xx__xx__x_xxx___x_xx_.Platform.ZoomWindow(this);
WindowSession.ScheduleSave();
}

public void _x__xx__________x_x_xx_x()
{
_x_xx__xx__x_xxx___x_xx_.Platform.Minimize(this);
}

/// <summary>
/// Shows a thought through the embedded host when one exists, otherwise activates it in the brain.
/// </summary>
public static void OpenThought(WelreLio.Core.Brain brain, System.Guid thoughtId, bool handleErrors = true)
{
try
{
var presenter = EmbeddedHost.__x_x_xx__x_xx__xxxx;
if (presenter != null)
{
presenter._____x___x___xx__xxxx__x(brain.FindThought(thoughtId).Thought, false);
}
else
{
brain.ActivateThought(thoughtId, true);
}}
catch (System.Exception)
{
// With handleErrors false any failure propagates to the caller.
if (!handleErrors)
{
throw;
}
// For brains in this availability state whose pre-sync status reports remote changes, the user is
// asked whether to proceed with the thought id. That path returns without the generic error
// message.
if (brain._xx_x_xx___xx____xxxxx.Availability == WelreLio._xx_x_____x___x.BrainAvailability.__xxxxxxx__x_xxxxx_)
{
WelreLio.Client.ClientPreSyncStatus share = _x_xx__xx__x_xxx___x_xx_._x__xxx_x__x____x_x__x._x_xxx__x_x_xxxxxx_x__x_(brain._xx_x_xx___xx____xxxxx);
if (share != null && share.RemoteHasChanges)
{
string title = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", ""), 0, false);
string message = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "²\u0088^Â\u008Aø//Ð[y£"), 1, false);
string confirm = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("/\u0001\u000Föæþ¹ÍÜÂÐ", "Ø'¡Ë=ºÜÉ#"), 0, false);
string cancel = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", ""), 0, false);
if (_x_xx__xx__x_xxx___x_xx_.Dialogs.Ask(title, message, new string[]{confirm, cancel}) == confirm)
{
_x_xx__xx__x_xxx___x_xx_._x__xxx_x__x____x_x__x.____x_xx_x_x_x_xx__x_x__(brain._xx_x_xx___xx____xxxxx, false, false, thoughtId);
}
return;
}}
_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", ""), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("\u0093\u0080\u009F\u0080\u009Bel>S{VXZT <&930\u0003\u001D\u000CçïúÛó×ìÞÍÑ¢", ""), 1, false));
}
}

/// <summary>
/// Handles links that start with the brain's command prefix by passing the rest to UrlRouter; other
/// links return false.
/// </summary>
public static bool __x_xx___x_xx_xx__x____(string link)
{
if (link.StartsWith(WelreLio.Core.Brain._xxxx_x_xx____x__xxxx_xx))
{
link = link.Substring(WelreLio.Core.Brain._xxxx_x_xx____x__xxxx_xx.Length);
return (UrlRouter.HandleCommand(link));
}
return false;
}

/// <summary>
/// Collects brain views from every tab of every window. Guid.Empty matches every brain.
/// </summary>
public static System.Collections.Generic.List<WelreLio.BrainView> GetBrainViews(System.Guid brainId)
{
var result = new System.Collections.Generic.List<WelreLio.BrainView>();
foreach (DesktopMainWindow win in Windows)
{
foreach (TabItem tab in win.TabSelector.TabBar.Tabs)
{
var view = tab.Content as TabContent;
if (view != null && view.BrainView != null)
{
if (brainId == System.Guid.Empty || view.BrainView.Brain.___x__x_xxxx__x__xxx__x_ == brainId)
{
result.Add(view.BrainView);
}
}
}
}
return (result);
}

public static System.Collections.Generic.List<DialogView> __x_____x_xx___x_xx_xxxx()
{
var result = new System.Collections.Generic.List<DialogView>();
foreach (DesktopMainWindow win in Windows)
{
foreach (TabItem tab in win.TabSelector.TabBar.Tabs)
{
var view = tab.Content as TabContent;
if (view != null && view.__x_x__xx_xxx____xxxxx_x != null)
{
result.Add(view.__x_x__xx_xxx____xxxxx_x);
}
}
}
return (result);
}

/// <summary>
/// Refreshes tiles in every open brain view, in all windows.
/// </summary>
public static void __x_x__x_x__xx__xx_xx__x(bool force = false)
{
foreach (WelreLio.BrainView brainView in GetBrainViews(System.Guid.Empty))
{
brainView._xxx__xxxxx_xxx___x_x__x.RefreshTiles(force);
}
}

/// <summary>
/// Forces a tile refresh only after more than 5 seconds of idle time.
/// </summary>
public static void ___x___x___xxx__xx__xxx()
{
if (MainMenu.IdleTime.TotalSeconds > 5)
{
__x_x__x_x__xx__xx_xx__x(true);
}
}

/// <summary>
/// A single file with one of two recognized extensions opens a dedicated import flow. Any other
/// single file, and every multi-file drop, goes to ImportFiles.
/// </summary>
public static void OpenFiles(string[] files)
{
// The target brain is the one in the current window's selected tab and may be null.
WelreLio.Core.Brain brain = (Current?.TabSelector?.SelectedTab.Content as TabContent)?.BrainView?.Brain;
if (files.Length == 1)
{
string file = files[0];
string extension = System.IO.Path.GetExtension(file);
if (extension.Equals(WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xx_x_xx_xxx_x_xxxx__x_x, System.StringComparison.OrdinalIgnoreCase))
{
var importDialog = new BrainImportDialog(brain);
importDialog.SetFile(file);
importDialog.RunModal(Current);
return;
}
if (extension.Equals(WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._x__xxx__x__xxxxx_x_x, System.StringComparison.OrdinalIgnoreCase))
{
// An archive the reader cannot read, where it returns null, shows an error. A readable one needs
// an open brain for the import wizard.
if (BrainArchiveReader.__xxx_x_x_x_xxxxxxx____x(file) == null)
{
_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "PÌ¯£\u0013"), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "f\u00967°³åÉS»\u0017üãÑ"), 0, false));
return;
}
if (brain != null)
{
var addDialog = new ImportWizard(brain, ImportWizard.ImportWizardMode.__xxx_xxx__xxx______xx, null);
addDialog.RunModal(Current);
return;
}
_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", ""), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("\u007F+(<89K.\u0001\u001BèæÛþøÉÎ\u009Cü¸³«§²\u0082\u0086¥\u0090ejkB}PkU\\Z\"", "I\u008FÌ\u0095oxWîXÁ "), 0, false));
return;
}
ImportFiles(files);
return;
}
ImportFiles(files);
}

/// <summary>
/// Imports files for the current window's user and shows a result notice or error. Another service
/// call follows once drops have stopped for 2 seconds.
/// </summary>
private static void ImportFiles(string[] files)
{
System.Nullable<System.Guid> userId = Current?.CurrentUserId;
// There must be a signed-in, non-guest user; otherwise a message is shown and nothing is imported.
if (!userId.HasValue || userId.Value == WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx.GuestUserId)
{
_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", ""), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("ÜòÁÅÉ\u0096ñ©\u0098§¾\u0090¨\u0086\u0096\u0097jlvwGlBEQ7", ""), 1, false));
return;
}
if (((WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___>) _x_xx__xx__x_xxx___x_xx_.__xx___xxxx__xxx__x_.__x_x_x_x_x____x_xxx_xx_(userId.Value)._____x__x__xx_xxx_xx_xx_(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__.Import, files)).IsSuccess())
{
// The notice for several files includes the file count, and a single file gets its own fixed text.
string notice = files.Length > 1 ? WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "09\u0095ç a\u0016\u000C"), new string[]{files.Length.ToString(DecodeString("M:", "T¬è\u0019óV"))}) : WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("üÒ¡¥©ö\u0096\u0092\u0088\u0099ºgnt|KIoFZ+'\u00128&", ""), 0, false);
_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.___x___x__xxxx___x___x_(notice, userId.Value, WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.Success, WelreLio._____x__x__x__xxx_______.NotificationPriority.Normal));
}
else
{
_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("¬\u0082\u0091\u0095z'VvwIIWn.\t+2", "ZVô@p\u009E_©Ø\u0082z"), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("²mh~`1`L]W'-\u00048\u001F\u0001\u0008", ""), 1, false));
}
lastDropTime = System.DateTime.UtcNow;
_xx_x_x______x____xx__.TimeoutInvoke(2100, () => {
if ((System.DateTime.UtcNow - lastDropTime).TotalSeconds >= 2)
{
_x_xx__xx__x_xxx___x_xx_.__xx___xxxx__xxx__x_._xxx_xxxx_xx_x__xx______(userId.Value);
}
return false;
});
}

/// <summary>
/// Runs the sign-in dialog and, if a user signed in, opens that user in the current tab and makes
/// them active.
/// </summary>
public static void ___xxx_xxxxx_xx__x_x_xx(WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__ account)
{
var dialog = new SignInDialog(account);
dialog.RunModal(Current);
if (dialog.SignedInUserId != System.Guid.Empty)
{
CurrentBrainView.OpenSignedInUser(dialog.SignedInUserId);
_x_xx__xx__x_xxx___x_xx_.ActiveUserId = dialog.SignedInUserId;
}
}

/// <summary>
/// Parses a program link into a kind plus brain and thought ids and acts on it. It returns true
/// when the link was handled, even if handling ended in an error message, and false for unhandled
/// kinds or a cancelled choice.
/// </summary>
public static bool HandleLink(string link)
{
System.Guid brainId = default, thoughtId = default;
WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ProgramLinkKind linkKind = WelreLio._____x__x__x__xxx_______._x_x_x_______x____x__xx.__xx_x_x_x____xx__xxxxxx(link, ref brainId, ref thoughtId);
switch (linkKind)
{
case WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ProgramLinkKind.Activate:
case WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ProgramLinkKind.ActivateBrain:
case WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ProgramLinkKind.ActivateTab:
{
// A window is created if none exists. A missing or guest user is sent to sign-in with the single
// cloud server account, and Single throws unless exactly one exists.
if (Current == null)
{
CreateForUser(null);
}
System.Nullable<System.Guid> activeUserId = Current.CurrentUserId;
if (!activeUserId.HasValue || activeUserId.Value == WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx.GuestUserId)
{
___xxx_xxxxx_xx__x_x_xx(_x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x.GetServers().Single(account => ((WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.ServerAccount) account).___xxx_x___x_xx____x_ == WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__.CloudServer));
}
var window = Current;
window.Present();
// Plain activation, or a tab whose dialog view is already open, only brings the window forward.
if (linkKind == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ProgramLinkKind.Activate || _x_x_xx__xxxxxxxxxxxxx_x != null)
{
return true;
}
// ActivateTab replaces the current tab with a fresh default tab; ActivateBrain adds one without
// closing anything.
if (linkKind == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ProgramLinkKind.ActivateTab)
{
window.CloseCurrentTab();
}
if (_x_x_xx__xxxxxxxxxxxxx_x == null)
{
window.OpenTab(_x_xx__xx__x_xxx___x_xx_.ActiveUserId, false);
}
return true;
}
case WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ProgramLinkKind.BrainThought:
{
WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_ unavailableBrain;
// Looks for a window that has the brain, or loads it; an unavailable brain comes back through the
// out parameter instead.
var window = FindOrOpenBrain(brainId, thoughtId, out unavailableBrain);
if (window != null)
{
OpenThought(window.BrainView.Brain, thoughtId, true);
return true;
}
// For an unavailable brain the user picks download, open in browser, or cancel. The browser route
// only works for brains on the cloud server account and is only logged for other servers.
if (unavailableBrain != null)
{
string title = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "iÛ\u0095þÜ"), 0, false);
string message = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("Z{V_R]$f\r$<\r\u0005\\,ÒËÀôêÊÍÐÌÚ\u0092¢\u0086¾\u008F\u0086\u0084\u0092¼tl}u", "êX\u009D6ºÍª"), 1, false);
string openInBrowser = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "å\u009A\u008B¡Geª"), 0, false);
string download = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", ""), 0, false);
string cancel = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "×\u00A0=ô\u000B»"), 0, false);
string choice = _x_xx__xx__x_xxx___x_xx_.Dialogs.Ask(title, message, new string[]{download, openInBrowser, cancel});
if (choice == download)
{
_x_xx__xx__x_xxx___x_xx_._x__xxx_x__x____x_x__x.____x_xx_x_x_x_xx__x_x__(unavailableBrain, false, false, thoughtId);
Logger._____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("ÒòÓÅÞÖ¡£§»»Ã¨\u0083\u0099ii.", "") + string.Format("{0}", (brainId)) + DecodeString("©\u00A0»", "æÓ£)_Ú8\u0008æ/"), System.Array.Empty<object>()), 1097);
}
else if (choice == openInBrowser)
{
var user = _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._x_x___x_xx___x__xxx__x.SingleOrDefault(candidate => candidate.UserId == unavailableBrain.UserId);
var account = _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x.GetServers().Single(candidate => ((WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.ServerAccount) candidate).___xxx_x___x_xx____x_ == user._________x_xxxxxx__x____);
if (((WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.ServerAccount) account).___xxx_x___x_xx____x_ == WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__.CloudServer)
{
string url = WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__._xxxx__xx__x_x_x__x_x__ + DecodeString(",'=\n\u0004\u0002W", "qÚ\u008Bv 4") + brainId.ToString() + DecodeString("\nX[U4/'\".K", "\u0090Bpáë¯eâ") + thoughtId.ToString();
_xx_x_x______x____xx__.LaunchUrl(url, true);
}
else
{
Logger.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "He\u007F£") + account.Name, System.Array.Empty<object>()), 1106);
}
}
else
{
// Cancel returns false.
return false;
}
return true;
}
// When the brain cannot be found anywhere, an error naming the brain is shown and logged, and the
// link still counts as handled.
string notFoundMessage = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("ÐÁØÁØ§¢à\u0097®\u0082\u0083\u009FÖUUB[}UCVYK#\u000B52\u000E\u000C\u0014", "ÓËÀ=þ"), new string[]{WelreLio._____x__x__x_xx___x_x_._____xxxx_xx___xxx____._x__x_xx_x_x_x_xxxx__xx_(brainId)});
_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("Nobk~AH\u001Ay0(99p0>?4àþÉ÷ôÈÿÛÍ¬¢", "=Ôï\u0001O¦¤ß?"), 0, false), notFoundMessage);
Logger.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "póxpÍ××P4{") + link + DecodeString("", "u-uÔ¦Olý\u000B³ó\r\u0002¤") + brainId.ToString() + DecodeString("", "¤vó=\u001Bi") + thoughtId.ToString(), System.Array.Empty<object>()), 1117);
return true;
}
case WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ProgramLinkKind.Thought:
// A plain thought link needs a current brain; the window is raised unless an embedded host is
// present.
if (CurrentBrain != null && ___x___xxxxxx_x_xxx_xx__ != null)
{
var window = Current;
if (EmbeddedHost.__x_x_xx__x_xx__xxxx == null)
{
window.Present();
}
OpenThought(CurrentBrain, thoughtId, true);
return true;
}
return false;
default:
return false;
}
}

/// <summary>
/// Search order is the current brain, then each window's selected tab, then every tab of every
/// window, where a match becomes the selected tab. Last come the active user's brains followed by
/// other signed-in users' brains. An unavailable match is returned only through unavailableBrain,
/// with a null window.
/// </summary>
public static DesktopMainWindow FindOrOpenBrain(System.Guid brainId, System.Nullable<System.Guid> thoughtId, out WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_ unavailableBrain)
{
unavailableBrain = null;
if (CurrentBrain != null && ___x___xxxxxx_x_xxx_xx__ != null && CurrentBrain.___x__x_xxxx__x__xxx__x_ == brainId)
{
var current = Current;
if (EmbeddedHost.__x_x_xx__x_xx__xxxx == null)
{
current.Present();
}
return (current);
}
foreach (DesktopMainWindow win in Windows)
{
if (win.BrainView != null && win.BrainView.Brain.___x__x_xxxx__x__xxx__x_ == brainId)
{
win.Present();
return (win);
}
}
foreach (DesktopMainWindow win in Windows)
{
foreach (TabItem tab in win.TabSelector.TabBar.Tabs)
{
var view = tab.Content as TabContent;
if (view != null && view.BrainView != null && view.BrainView.Brain.___x__x_xxxx__x__xxx__x_ == brainId)
{
win.TabSelector.SelectedTab = tab;
win.Present();
return (win);
}
}
}
// The active user is searched first so that their copy of a brain wins over other signed-in
// users'.
var userIds = new System.Collections.Generic.List<System.Guid>(){_x_xx__xx__x_xxx___x_xx_.ActiveUserId};
userIds.AddRange(_x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._x_x___x_xx___x__xxx__x.Where(user => user.UserId != _x_xx__xx__x_xxx___x_xx_.ActiveUserId && user.IsSignedIn).Select(user => user.UserId));
foreach (System.Guid userId in userIds)
{
var brain = _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._xx_x_xxx__xx_xxxx__xx_(userId, true, true, true).SingleOrDefault(candidate => candidate.____xxx______x_xx______x == brainId);
if (brain != null)
{
if (brain.Availability == WelreLio._xx_x_____x___x.BrainAvailability.__xxx_xxx__xxx______xx)
{
unavailableBrain = brain;
return (null);
}
var current = Current;
// A found brain opens in a new tab of the current window. With no current window it is opened
// through the new-window factory instead.
if (current != null)
{
current.Present();
current.OpenTab(brain, null, userId, true);
return (current);
}
__xxxx_x_xxxxxxx__x_x___(brain, thoughtId);
return (current);
}
}
return (null);
}

/// <summary>
/// Top inset above the tab selector: 0 when the selector's flag is set, 6 on non-macOS platforms
/// and 12 on macOS. It is also the height below which a title-bar double click counts.
/// </summary>
public int _____x___x_xxxxx____xxxx
{
get
{
if (TabSelector.____x___xx__xxxxx_x____)
{
return (0);
}
else
if (!WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
{
return (6);
}
else
{
return (12);
}}
}

public MainWindowTabSelector TabSelector { get; private set; }

public TitleBar _xxx_____xxxx__xx_xx__
{
get
{
return (titleBar);
}
}

/// <summary>
/// The title offset plus a fixed 60.
/// </summary>
public int __x__x__x____xxxxxxxxxx
{
get
{
return (titleOffset + 60);
}
}

/// <summary>
/// Builds the title bar with the tab selector as its child and hooks bounds tracking. On macOS it
/// installs a custom native title bar with hand-routed mouse events and double-click detection;
/// elsewhere the title bar becomes the window content.
/// </summary>
private void BuildLayout()
{
base.Padding = new Xwt.WidgetSpacing();
// The images are static, so they are loaded once by the first window and shared by all later ones.
if (iconImage == null)
{
iconImage = _xx_x_x______x____xx__.LoadImage(DecodeName("", "ï5uVÝqe)\u0006"), false);
logoImage = _xx_x_x______x____xx__.LoadImage(_x_xx__xx__x_xxx___x_xx_.IsDarkTheme ? DecodeName("^y}]TL]Ul\r5$5\u0011\u0003\u0003TÈåîñø×\u0085ñÖ²©«§\u0090\u008C\u008D\u009E°i`fQ}QA\u001FHQ!", "\u0087kê,t\u009E") : DecodeName("ßúüâÕÏÜÒí\u008E´«´\u0092\u0082\u0084ÕJgp\u007FzU\u0003wT0'5%\u0012\n\u000B\u001C2èïç¸íÊÌ", "f\u009Az\u0010¡ì\u001B"), false);
secondaryLogoImage = _xx_x_x______x____xx__.LoadImage(DecodeName("ßúüâÕÏÜÒí\u008E´«´\u0092\u0082\u0084ÕJgp\u007FzU\u0003}U &(\u001E=\n\u0002]\nïï", "\nÍS`.O\u000C\u009A"), false);
menuImage = _xx_x_x______x____xx__.LoadImage(DecodeName("", "7R£fv\u0094\u008C"), true);
}
// The initial offset includes 4 extra pixels beyond the icon width; OnTitleBarBoundsChanged later
// recomputes it without them.
titleOffset = ((int) (iconImage.Width)) + 4;
var topBar = new TitleBar(this, iconImage, logoImage, secondaryLogoImage, menuImage);
titleBar = topBar;
titleBar.WidthRequest = 400;
titleBar.HeightRequest = 525;
var topBarWidgetContainer = new MainWindowTabSelector(this);
TabSelector = topBarWidgetContainer;
titleBar.AddChild(TabSelector);
titleBar.BoundsChanged += OnTitleBarBoundsChanged;
// normalBounds follows screen bounds only while Normal, so a maximize does not overwrite it.
base.BoundsChanged += (sender, e) => { if (base.WindowState == Xwt.WindowState.Normal) normalBounds = base.ScreenBounds; };
if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
{
// Receives raw title-bar mouse events in window coordinates. A press picks the widget under the
// pointer and captures it, and moves and the release go to that widget until the release clears
// it. It returns true when a widget took the event.
var handler= new System.Func<____xx_x_x__x_x___xx_xx, double, double, Xwt.PointerButton, bool>((eventType, x, y, button) => {
if (eventType == ____xx_x_x__x_x___xx_xx.ButtonPressed)
{
var hitWidget = TitleBarLayoutHelper.TitleBarWidgetAt(titleBar, x, y);
pressedWidget = hitWidget;
if (pressedWidget != null)
{
// Coordinates are converted to be relative to the widget's screen bounds before the widget sees
// them.
var widgetBounds = _x_xx__xx__x_xxx___x_xx_.Platform._x__xx_xx_x______x_xx_x_(pressedWidget.__x__x__xxxx_xxx_xxx__x);
x = x - widgetBounds.X;
y = y - widgetBounds.Y;
var pressArgs = new Xwt.ButtonEventArgs();
pressArgs.X = x;
pressArgs.Y = y;
pressArgs.Button = button;
pressedWidget._x__xx_x____xx__xxxxx_x(pressedWidget, pressArgs);
return true;
}
else
{
return false;
}}
else
{
// Moves and releases with no captured widget are not handled, so the system can treat them
// normally.
if (pressedWidget == null)
{
return false;
}
var bounds = _x_xx__xx__x_xxx___x_xx_.Platform._x__xx_xx_x______x_xx_x_(pressedWidget.__x__x__xxxx_xxx_xxx__x);
x = x - bounds.X;
y = y - bounds.Y;
if (eventType == ____xx_x_x__x_x___xx_xx.ButtonReleased)
{
var releaseArgs = new Xwt.ButtonEventArgs();
releaseArgs.X = x;
releaseArgs.Y = y;
releaseArgs.Button = button;
pressedWidget._x_____x_x__xxxx____(pressedWidget, releaseArgs);
pressedWidget = null;
}
else
{
var moveArgs = new Xwt.MouseMovedEventArgs(DateTime.Now.Ticks, x, y);
pressedWidget.___x_xx____xx___xxx_x_x_(pressedWidget, moveArgs);
}return true;
}
});
// The button area is the union of every tab's screen rectangle, made relative to the window origin
// and widened by 25. It starts from Rectangle.Zero, so with no tabs only the offset and widening
// apply.
var getButtonArea= new System.Func<Xwt.Rectangle>(() => {
Xwt.Rectangle area = Xwt.Rectangle.Zero;
for (int index = 0; index < TabSelector.TabBar.TabsCount; index++)
{
var tab = TabSelector.TabBar.GetTab(index);
var tabBounds = _x_xx__xx__x_xxx___x_xx_.Platform._x__xx_xx_x______x_xx_x_(tab);
if (area == Xwt.Rectangle.Zero)
{
area = tabBounds;
}
else
{
area = area.Union(tabBounds);
}}
area.X = area.X - base.ScreenBounds.X;
area.Y = area.Y - base.ScreenBounds.Y;
area.Width += 25;
return (area);
});
_x_xx__xx__x_xxx___x_xx_.Platform.InstallCustomTitleBar(this, titleBar, -1, 5, handler, getButtonArea);
// The native title-bar region is recomputed whenever the tab bar's layout changes.
TabSelector.TabBar.LayoutChanged += (sender, e) => { _x_xx__xx__x_xxx___x_xx_.Platform.UpdateTitleBarRegion(this, getButtonArea); };
TabSelector.TabBar.OnButtonPress = topBar._xxxxxx________x___xx_xx;
// Double clicks are detected by hand: two releases no more than DoubleClickTicks apart, with the
// second above the top inset, while the window is Normal or Maximized. The timestamp and
// KeepOnScreen run on every release.
var lastReleaseTicks = 0L;
titleBar.ButtonReleased += (sender, e) =>
{
if (WindowState == Xwt.WindowState.Normal || WindowState == Xwt.WindowState.Maximized)
{
if (lastReleaseTicks > 0L)
{
if (DateTime.UtcNow.Ticks - lastReleaseTicks <= DesktopConstants.DoubleClickTicks && e.Y < _____x___x_xxxxx____xxxx)
{
OnTitleBarDoubleClick();
}
}}
lastReleaseTicks = DateTime.UtcNow.Ticks;
KeepOnScreen();
};
base.Title = "";
}
else
{
// Off macOS the title bar, with the tab selector inside it, is the window's whole content.
Content = titleBar;
base.Title = DesktopConstants.__xx_xx__x_________xxxx_;
}}

/// <summary>
/// Follows the platform's double-click preference: one action toggles maximize, another minimizes,
/// and any other does nothing.
/// </summary>
public void OnTitleBarDoubleClick()
{
var action = _x_xx__xx__x_xxx___x_xx_.Platform.GetTitleBarDoubleClickAction();
if (action == TitleBarDoubleClickAction._x___xxx____x_xx_x____)
{
ToggleMaximize();
}
else
if (action == TitleBarDoubleClickAction._xxxx_xxx_xx___x_x_xxx)
{
_x__xx__________x_x_xx_x();
}}

/// <summary>
/// Restoring from maximized sets the saved normal bounds directly instead of changing WindowState.
/// </summary>
private void ToggleMaximize()
{
if (WindowState == Xwt.WindowState.Maximized)
{
ScreenBounds = normalBounds;
}
else
{
normalBounds = ScreenBounds;
WindowState = Xwt.WindowState.Maximized;
}}

/// <summary>
/// Same XOR mask as DecodeString but without the length guard, so the key must have at least four
/// characters or indexing throws.
/// </summary>
private static string DecodeName(string text, string key)
{
char seed = ((char) (key[0] + key[1] + key[2] + key[3]));
char[] chars = text.ToCharArray();
for (int index = 0; index < chars.Length; index++)
{
chars[index] = (char) (chars[index] ^ ((seed + index * 7) % 255));
}
return (new string(chars));
}

/// <summary>
/// Starts from the saved settings rectangle, or from the last-closed window's bounds stored in
/// settings. It adjusts them to avoid overlap and stay on screen, then applies them as both screen
/// bounds and normal bounds.
/// </summary>
private void InitBounds(WelreLio.SearchTabs.SearchTabsState settings)
{
Xwt.Rectangle bounds;
if (settings != null)
{
bounds = new Xwt.Rectangle(settings.X, settings.Y, settings.Width, settings.Height);
}
else
{
bounds = _xx_x_x______x____xx__.ParseRectangle(_x_xx__xx__x_xxx___x_xx_.Settings.____x_____x___xxx_x__x_x);
}bounds = _xxxxx_x_x_xxx_x_x_xx__x(bounds, false);
ScreenBounds = bounds;
normalBounds = bounds;
}

/// <summary>
/// Shifts the bounds away from identical windows. If the result lies on no screen it falls back to
/// default bounds, scaled by the primary screen's scale factor when requested, and shifts again.
/// </summary>
public Xwt.Rectangle _xxxxx_x_x_xxx_x_x_xx__x(Xwt.Rectangle bounds, bool scaled)
{
bounds = AvoidOverlap(bounds);
if (!IsOnScreen(bounds, scaled))
{
bounds = GetDefaultBounds();
if (scaled)
{
bounds = TitleBarLayoutHelper.Scale(bounds, Xwt.Desktop.PrimaryScreen.ScaleFactor);
}
bounds = AvoidOverlap(bounds);
}return (bounds);
}

/// <summary>
/// A rectangle counts as on screen only if it fits entirely inside some screen's visible area grown
/// by 10 on each side. On a 0,0,1920,1040 area, x = -5 passes and x = -20 fails, and an empty
/// rectangle never passes.
/// </summary>
private static bool IsOnScreen(Xwt.Rectangle bounds, bool scaled)
{
if (bounds.IsEmpty)
{
return false;
}
foreach (var screen in Xwt.Desktop.Screens)
{
var visible = screen.VisibleBounds;
if (scaled)
{
visible = TitleBarLayoutHelper.Scale(visible, screen.ScaleFactor);
}
if (visible.Inflate(10, 10).Contains(bounds))
{
return true;
}}
return false;
}

/// <summary>
/// Repeats until no other window both starts within 2 units of these bounds (squared distance under
/// 4) and has the same size. Each hit moves the bounds 30 right and 30 down, so the loop ends once
/// it passes every stacked copy.
/// </summary>
private Xwt.Rectangle AvoidOverlap(Xwt.Rectangle bounds)
{
bool overlapping;
do
{
overlapping = false;
foreach (DesktopMainWindow win in allWindows)
{
if (win != this)
{
double dx = bounds.X - win.ScreenBounds.X;
double dy = bounds.Y - win.ScreenBounds.Y;
if (dx * dx + dy * dy < 4)
{
if (win.ScreenBounds.Size == bounds.Size)
{
overlapping = true;
break;
}}
}}
if (overlapping)
{
// For example, (100,100) over an identical window becomes (130,130), and becomes (160,160) if
// another identical window is already there.
bounds.X = bounds.X + 30;
bounds.Y = bounds.Y + 30;
}} while (overlapping);
return (bounds);
}

/// <summary>
/// Uses 80% of the primary screen's visible area, at least 400 by 525, centered. For 1920 by 1040
/// at the origin that gives 1536 by 832 at (192,104), and for 450 by 600 it gives 400 by 525 at
/// (25,37).
/// </summary>
public static Xwt.Rectangle GetDefaultBounds()
{
var visibleBounds = Xwt.Desktop.PrimaryScreen.VisibleBounds;
Xwt.Rectangle result;
result = default;
result.Width = ((int) (Math.Max((visibleBounds.Width * 0.800000011920929), 400)));
result.Height = ((int) (Math.Max((visibleBounds.Height * 0.800000011920929), 525)));
result.X = ((int) (visibleBounds.X + (visibleBounds.Width - result.Width) * 0.5));
result.Y = ((int) (visibleBounds.Y + (visibleBounds.Height - result.Height) * 0.5));
return (result);
}

/// <summary>
/// Keeps the tab selector laid out below the top inset at the full title-bar width, and
/// re-registers the title bar with the platform on each resize.
/// </summary>
private void OnTitleBarBoundsChanged(object sender, System.EventArgs e)
{
// Below a 500-unit width the offset drops to 0; otherwise it equals the icon width.
if (titleBar.Bounds.Width < 500)
{
titleOffset = 0;
}
else
{
titleOffset = ((int) (iconImage.Width));
}
// The selector is positioned only while this window still hosts it.
if (TabSelector.ParentWindow == this)
{
var childBounds = new Xwt.Rectangle(0, _____x___x_xxxxx____xxxx, titleBar.Bounds.Width, titleBar.Bounds.Height - _____x___x_xxxxx____xxxx);
titleBar.SetChildBounds(TabSelector, childBounds);
}
_x_xx__xx__x_xxx___x_xx_.Platform.Register(titleBar);
}

/// <summary>
/// Moves the window back inside the visible area of its screen, or of the primary screen when
/// hidden. It only acts when the screen or its visible area differs from the previous call, and it
/// logs and gives up if reading the screen throws.
/// </summary>
public void KeepOnScreen()
{
var previousScreen = currentScreen;
var previousBounds = currentScreenBounds;
if (base.Visible)
{
currentScreen = base.Screen;
}
else
{
currentScreen = null;
}
Xwt.Rectangle visibleBounds;
try
{
if (currentScreen == null)
{
visibleBounds = Xwt.Desktop.PrimaryScreen.VisibleBounds;
}
else
{
visibleBounds = currentScreen.VisibleBounds;
}
currentScreenBounds = visibleBounds;
if (currentScreen == previousScreen && visibleBounds == previousBounds)
{
return;
}}
catch (System.Exception ex)
{
Logger.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeName("ÈïáùïÍÅÕ\u0099¥¿\u00AD°¬\u0097\u0083\u009E\u0096 n`5JBFX\\^2(\u00032\u000C\r\u001F\0<êùýþÒ\u0092\u008F", "®¾(ë!dv") + string.Format("{0}", (ex)), System.Array.Empty<object>()), 319);
return;
}var x = base.ScreenBounds.X;
var y = base.ScreenBounds.Y;
var width = base.ScreenBounds.Width;
var height = base.ScreenBounds.Height;
// A window larger than the area on either axis is shrunk to it and pinned to its top or left edge.
if (base.ScreenBounds.Height > visibleBounds.Height)
{
y = visibleBounds.Top;
height = visibleBounds.Height;
}
if (base.ScreenBounds.Width > visibleBounds.Width)
{
x = visibleBounds.Left;
width = visibleBounds.Width;
}
// X stays between Left and Right - width. Y must be at least Top and at most Top + 90% of the
// height, so the bottom may hang off while the top stays reachable. For a 0,0,1920,1040 area, an
// 800-wide window at x=1800 moves to 1120, and y=1000 becomes 936.
x = Math.Min(x, (visibleBounds.Right - width));
x = Math.Max(x, visibleBounds.Left);
y = Math.Min(y, (visibleBounds.Top + (visibleBounds.Height * 0.8999999761581421)));
y = Math.Max(y, visibleBounds.Top);
var r = new Xwt.Rectangle(x, y, width, height);
_x_xx__xx__x_xxx___x_xx_.Platform.MoveWindow(this, r);
}

private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Logger = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(DecodeString("ÍÈÂìÇÝª¤ÿ\u009Cº\u0095\u0086\u0080\u0094s$\\yvHz]U&&'", "³ð\u0011ã\u000B·I!/Rz+"));
/// <summary>
/// Open windows in creation order; constructors add to it and OnClosed removes from it.
/// </summary>
private static System.Collections.Generic.List<DesktopMainWindow> allWindows = new System.Collections.Generic.List<DesktopMainWindow>();
/// <summary>
/// True until the first window finishes construction; it gates the one-time work in
/// CheckPendingUpdate.
/// </summary>
private static bool isFirstWindow = true;
/// <summary>
/// Set by CloseWindows for the length of its loop so that OnClosed skips its immediate-save and
/// quit path when closingAll is true.
/// </summary>
private static bool isClosingAll = false;
/// <summary>
/// Every user id that had a tab opened in any window.
/// </summary>
private static System.Collections.Generic.HashSet<System.Guid> openedUserIds = new System.Collections.Generic.HashSet<System.Guid>();
private static Xwt.Drawing.Image iconImage = null;
private static Xwt.Drawing.Image logoImage = null;
private static Xwt.Drawing.Image secondaryLogoImage = null;
private static Xwt.Drawing.Image menuImage = null;
}
}
