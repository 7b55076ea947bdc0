// Gap: what the preferences window __xxxx_xx_xxx_xxxx__xx (.cs, .2.cs, .3.cs) asks of the main window and the application
// class under names nobody declares; each is joined to the built thing that holds it.
// - The brain views: the window walks `__x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty)` as _x____xxx_x____xx___xxx
//   items, and so do _x__x_xxxxxx_.cs (Notes.ToggleNotesLayout, "view") and _xx__x_x_x__xx__xxx___xx.cs (with a brain's id).
//   The same Notes.ToggleNotesLayout command under the main window's names (DesktopXwt/CrossPlatform/Notes.ToggleNotesLayout.cs)
//   walks the built main window's GetBrainViews(Guid.Empty), the brain views of the brain with that id (all for
//   Guid.Empty; GetBrainViews in its readable copy Desktop/BrainWindow.cs), so the item is WelreLio.BrainView and the list
//   that method. `__x_xx__xxxx_x___xxxx__` stands for WelreLioContext (MainWindowGaps.cs); the statics the window reads on
//   it are the main window's, handed on here: the brain view in front (.cs line 133; CurrentBrainView, ___x___xxxxxx_x_xxx_xx__)
//   and the main window (the parent of the folder dialog, .cs line 560; MainWindow, Current). What the
//   window and Notes.ToggleNotesLayout call on each view after the notes layout changed (_x__xx_____x_x_x____xx) is the
//   brain view's RefreshLayout, which the main window's twin of that command calls there (__x__xx__x_xx_____xx_xx_).
// - The application class's native desktop utilities (NativeUtilities, INativeDesktopUtilities in its unbuilt
//   file __x_xxx_xx_x_xxxxxxxx_.cs) are the ones the UI's start resolved (DesktopApp.NativeUtilities).
// - Their screen bounds of a widget (GetWidgetScreenBounds: the anchor of .2's popups, DateEntry.cs, PurchaseReminderWindow.cs)
//   is GetWidgetScreenBounds of the contract: the macOS utilities hold the same body under both names
//   (005 _____xxxx_x_x_xxxx_x_xxx.cs, 005 NativeDesktopUtilities.cs).
// - The application class's client logic (___x_xxx_x_x_x____x_xx_x, WelreLio.Client.IClientLogic in the same unbuilt file) is
//   the one the UI's start resolved (DesktopApp.ClientLogic), as the app model's is (AppControllerGaps.cs).
// - Its data folder (GetDataFolder, the label of the folder page) and the move of it to the folder the user chose
//   (ChangeDataFolderAsync): the readable twins put App.GetDataFolder() and App.MoveDataFolder(folder, false)
//   (Views/PreferencesWindow.cs: App.ChangeDataFolder) there, the UI start's GetDataFolder and ChangeDataFolderAsync
//   (Desktop/DesktopApp.DataFolder.cs, which the scrambled copy __x_x__xxx_x_______xxx_/_x_x__x_xx_xx_xx__xx.3.cs repeats).
// - The help links of the window's pages open their address with ___x_xx___xxxxxxx__x_x_.OpenUrl(url, true),
//   UrlLauncher.Open(url, true) in the readable twin Desktop/PreferencesWindow.4.cs; that helper class (this folder's
//   attachment rows and file links call it too) is declared nowhere: written here with that one call, which hands on to the
//   built WebLauncher.OpenUrl (the system's opener).
// - The colours of .2's proxy rows and of the highlight of a searched setting: the readable twin Windows/PreferencesWindow.cs
//   (UpdateProxyControls, DrawHighlight) reads ThemeColors.Text and ThemeColors.DisabledText at the places of
//   Text and DisabledText, and the highlight colour through UiHelper.WithAlpha at the place of
//   _xx_x_xxx___xx____xx.WithAlphaValue(Highlight, alpha): the built ThemeColors, the styled widgets'
//   Highlight (UiColors) and WidgetExtensions.WithAlphaValue (the colour with that alpha).
global using _x____xxx_x____xx___xxx = WelreLio.BrainView;
using System;
using System.Collections.Generic;
using WelreLio.Design;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x
{
    public static class PreferencesMainWindowNames
    {
        extension(WelreLio.WelreLioContext)
        {
            /// <summary>The brain views showing the brain with this id, all of them for Guid.Empty.</summary>
            public static List<WelreLio.BrainView> GetBrainViews(Guid brainId) => WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.GetBrainViews(brainId);

            /// <summary>The brain view of the main window in front.</summary>
            public static WelreLio.BrainView __x____x__xx_xxx_xx___x => WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.___x___xxxxxx_x_xxx_xx__;

            /// <summary>The main window in front.</summary>
            public static WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow Current => WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.Current;
        }

        extension(WelreLio.BrainView view)
        {
            public void _x__xx_____x_x_x____xx() => view.RefreshLayout();
        }

        extension(INativeDesktopUtilities utilities)
        {
            public Rectangle GetWidgetScreenBounds(Widget widget) => utilities.GetWidgetScreenBounds(widget);
        }
    }
}

// The application class's members stand on the app class it is (Desktop/DesktopServices.cs; PreferencesSettingsGaps.cs joins the name).
namespace WelreLio.Desktop
{
    public partial class DesktopServices
    {
        /// <summary>The native desktop utilities the start resolved.</summary>
        public static INativeDesktopUtilities NativeUtilities => WelreLio.Desktop.DesktopApp.NativeUtilities;

        /// <summary>The data folder.</summary>
        public static string GetDataFolder() => WelreLio.Desktop.DesktopApp.GetDataFolder();

        /// <summary>Moves the data folder to the given one.</summary>
        public static System.Threading.Tasks.Task ChangeDataFolderAsync(string folder, bool ignoreOpenBrains) => WelreLio.Desktop.DesktopApp.ChangeDataFolderAsync(folder, ignoreOpenBrains);

        /// <summary>The client logic the start resolved.</summary>
        public static WelreLio.Client.IClientLogic ___x_xxx_x_x_x____x_xx_x => WelreLio.Desktop.DesktopApp.ClientLogic;
    }

}

namespace WelreLio._x_x_x_________xx_____x
{
    public static partial class ___x_xx___xxxxxxx__x_x_
    {
        /// <summary>Opens the address with the system's opener; answers whether one could be started.</summary>
        public static bool OpenUrl(string url, bool external) => WelreLio.WebLauncher.OpenUrl(url, external);
    }

    public static partial class _xx_x_xxx___xx____xx
    {
        /// <summary>The colour with the given alpha.</summary>
        public static Xwt.Drawing.Color WithAlphaValue(Xwt.Drawing.Color color, double alpha) => WelreLio.Ui.WidgetExtensions.WithAlphaValue(color, alpha);
    }
}

namespace WelreLio._xx__xx__x_x_x___x__xxx_
{
    public static class PreferencesThemeColorNames
    {
        extension(_xxx__xx__x_xxxxxxxx_x__)
        {
            /// <summary>Text.</summary>
            public static Xwt.Drawing.Color Text => WelreLio.ThemeColors.Text;

            /// <summary>DisabledText.</summary>
            public static Xwt.Drawing.Color DisabledText => WelreLio.ThemeColors.DisabledText;

            /// <summary>Highlight.</summary>
            public static Xwt.Drawing.Color Highlight => global::Styling.UiColors.Highlight;
        }
    }
}
