// Gaps of Desktop/: names its files use that no file declares, written from their callers with only the members
// they call. WelreLio.Sys.Platform: the themed controls and Colors ask which system they run on (IsMac, IsWindows);
// it answers as the built WelreLio.Common.PlatformInfo does. ColorInverter: Colors.ToDark inverts each light colour
// before blending it (the readable twins DesktopUtil/DesktopHelpers call this InvertColor: 1 - each channel).
// ExposeAppData (ExposeThoughtUiData wraps one): declared nowhere, and its callers read no member of it.
// DesktopPlatform's static side (Native, IsDarkTheme), which the themed controls of Desktop/ call, stands in no copy of
// DesktopPlatform.cs: the host platform's UI services and the dark-theme flag are those the built themed widgets use
// (PlatformServices.UiPlatform).
// ColorHelper.Invert: AppColors.ToDark calls under this name the inversion that Colors.ToDark calls ColorInverter.Invert.
namespace WelreLio.Sys
{
    public static class Platform
    {
        public static bool IsMac => WelreLio.Common.PlatformInfo.IsMac;
        public static bool IsWindows => WelreLio.Common.PlatformInfo.IsWindows;
    }
}

namespace WelreLio.Desktop
{
    public class ExposeAppData
    {
    }

    public partial class DesktopPlatform
    {
        public static PlatformServices.UiPlatform Native => PlatformServices.UiPlatform.Instance;
        public static bool IsDarkTheme => PlatformServices.UiPlatform.IsDarkTheme;
    }

    public static class ColorInverter
    {
        public static Xwt.Drawing.Color Invert(Xwt.Drawing.Color color) =>
            new Xwt.Drawing.Color(1 - color.Red, 1 - color.Green, 1 - color.Blue, color.Alpha);
    }

    public static class ColorHelper
    {
        public static Xwt.Drawing.Color Invert(Xwt.Drawing.Color color) => ColorInverter.Invert(color);
    }
}

// AiAssistant: the assistant BrainAgent keeps; declared nowhere, and BrainAgent reads none of its members.
namespace WelreLio.Desktop
{
    public class AiAssistant
    {
    }
}

// TreeConfig.SingletonLanguagePack.GetString(key, index, useFallback): the text lookup of the Broadcast* confirmation
// dialogs and PublicShareConfigureDialog, declared nowhere; their twin ValviDex/ConfirmationDialog calls
// Localizer.GetText(key, index, useFallback) at the same places.
namespace WelreLio.Desktop
{
    public static class TreeConfig
    {
        public static LanguagePack SingletonLanguagePack { get; } = new LanguagePack();
    }

    public class LanguagePack
    {
        public string GetString(string key, int index, bool useFallback) => Localization.GetText(key, index, useFallback);
    }
}

// DesktopApp.MainWindow: the main window in front (dialogs run over it, popups keep to its Screen), declared nowhere; the
// start (DesktopApp.cs) takes it as MainWindow.Current; the built app facade holds the program's main window as
// App.MainWindow.Window (set once the start has made it).
// DesktopApp.BrainsList: the list of brains that the desktop shows and that View.RefreshBrainsList reloads
// (Commands/RefreshBrainsListCommand.cs), declared nowhere (no copy of DesktopApp holds it). The brain list hands itself
// in while it is shown; none is while no brain list is open. View.SortBrainsByName / ByDate ask it to sort, show and
// keep its order (SortItems, RefreshView, SavePreferences), declared nowhere.
namespace WelreLio.Desktop
{
    public partial class DesktopApp
    {
        public static IBrainsList BrainsList { get; set; }

        public static Xwt.Window MainWindow => global::WelreLio.App.MainWindow.Window;
    }

    public interface IBrainsList
    {
        /// <summary>Reads the list of brains again (the flag as View.RefreshBrainsList passes it: false).</summary>
        void Reload(bool force);

        /// <summary>Puts the brains in the order of the preference BrainsListSort (View.SortBrainsByName / ByDate).</summary>
        void SortItems();

        /// <summary>Shows the list again in its current order.</summary>
        void RefreshView();

        /// <summary>Keeps the list's preferences (its sort order among them).</summary>
        void SavePreferences();
    }
}

// Gap: the translatable texts of LanguageItems.RecurrenceDialog.cs (its items: EmptyText with the English text and its
// translations, AliasText standing for another item, both ITranslatableText, in the context RC), declared nowhere. RC is the
// context the file's items share: the recurrence dialog they are named for (RecurrenceDialog_...).
namespace WelreLio.Desktop
{
    public interface ITranslatableText
    {
    }

    public class EmptyText : ITranslatableText
    {
        public string Context { get; set; }
        public string English { get; set; }
        public string French { get; set; }
        public string ChineseSimplified { get; set; }
        public string ChineseTraditional { get; set; }
        public string Polish { get; set; }
        public string Russian { get; set; }
        public string Spanish { get; set; }
    }

    public class AliasText : ITranslatableText
    {
        public string Context { get; set; }
        public ITranslatableText Alias { get; set; }
    }

    public partial class LanguageItems
    {
        private const string RC = "RecurrenceDialog";
    }
}
