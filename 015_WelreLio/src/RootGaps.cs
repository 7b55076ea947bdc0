// The UI and client files call the localization class (014 ___xx_xxx_________xx_x__/Localization.cs) under the scrambled name
// WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx, which no file declares (GlobalUsings.cs imported it as a
// namespace); these members hand on to it: GetText, DefaultLanguage, Languages, FormatIsoDate, FormatShortDate, FormatDate.
namespace WelreLio._xx__xx__x_x_x___x__xxx_
{
    using System.Collections.Generic;
    using Localization = WelreLio.___xx_xxx_________xx_x__.Localization;

    public static class _____xx_xxxx_x_x_xxxxxx
    {
        public static string _x_x__x_xx_xx__x___x___(string key, int index = 0, bool useFallback = false) => Localization.GetText(key, index, useFallback);
        public static string _x_x__x_xx_xx__x___x___(string key, params string[] args) => Localization.GetText(key, args);
        public static string _x_x__x_xx_xx__x___x___(string key, int index, params string[] args) => Localization.GetText(key, index, args);
        public static string DefaultLanguage => Localization.DefaultLanguage;
        public static List<string> Languages => Localization.Languages;
    }
}

// WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x is a class (files take it with `using static`, read two static
// flags from it and keep an instance of it), which GlobalUsings.cs imported as a namespace. Its flags are the platform tests:
// IsWindows is Windows and IsMacOS is macOS. Evidence: five dialogs write
// "IsWindows || IsMacOS && OSVersion.Major >= 14" where their readable twins (10 of 10) write
// "IsWindows || IsMac && Major >= 14" and the project's own copy (_xx__xxx_x__x__xxx_xx_xx/_x___x_xx_x_xxxxx_xx_xx.cs)
// writes it with its declared flags IsOSPlatform(Windows) || IsOSPlatform(OSX); the 010 line end "IsWindows ? two
// chars : one" stands where NoteLinkExporter.cs and ____XXXXXXX____XXX__XX.cs test Windows; the folder limit "? 50 : 100" is
// the Windows path limit (IsWindows in its readable twins); StyledMenu's "!IsMacOS ? 4 : 0" matches
// "IsWindows ? 4 : 0" only this way. (The themed controls' readable twins Controls/Styled*.cs, another version, have IsMac where
// these copies have IsWindows.) Declared nowhere: the flags answer as the built WelreLio.Core.ClientInfo's do (the same
// platform tests; read here directly, as ClientInfo's type initializer stops on its hidden namespace literal); partial, so the client-info instance side can join it where 014 has it.
namespace WelreLio._xx__xx__x_x_x___x__xxx_
{
    public sealed partial class _x_x___x_x_xx_xx_x_xx__x
    {
        public static bool IsWindows => System.OperatingSystem.IsWindows();
        public static bool IsMacOS => System.OperatingSystem.IsMacOS();
    }
}

// MenuItemType: the kind of a menu entry that MenuChoice (src/MenuChoice.cs), Desktop/MenuHelper.cs and the menu
// definitions read by name (a command, a resource text, a separator, one of the generated lists ...); declared nowhere.
// Its members are the ones the callers name; no caller reads a number from them.
namespace WelreLio
{
    public enum MenuItemType
    {
        AddAttachment, ClosePopupMenus, ClosePreviousPopupsAndPerformTask, ClosePreviousPopupsInputTaskname, Command, CustomBrainColors, CustomTabColors, DisplayTask, Insert, LegacyPluginTaskBreadCrumbUndoRedo, LegacyPluginWhiteBoard, LinkType, NotesHtmlStyles, NotesTextSize, NotesToplevelStyle, NotesToplevelStyleJustButton, PlexTextSize, Plugin, RecentBrainsList, ReplaceTag, Resource, SavedReports, SelectionPrivacy, SelectionTags, SelectionType, Separator, ShowHiddenBrainsCheckbox, SubMenu, TabList, Tags, TagsNav, ThoughtType, TypesNav, WindowList, WordCountLabel
    }
}

// WelreLio._xx__xx__x_x_x___x__xxx_._xxx__xx__x_xxxxxxxx_x__: the colours the scrambled styled controls
// (_x_x_x_________xx_____x/Styled*.cs) read, declared nowhere. Their built twins Widgets/StyledLabel.cs and
// Widgets/StyledPasswordEntry.cs read Styling.UiColors at the same places, and its Text and ControlBackground for these
// two members; they hand on to it (no colour of their own).
namespace WelreLio._xx__xx__x_x_x___x__xxx_
{
    public static class _xxx__xx__x_xxxxxxxx_x__
    {
    }
}

// Gap: ImageResources.Load(name, adaptToTheme), the images of the tree canvas (TreeCanvas.cs) and of other panels
// (Toast.cs, Controls/ItemTile.cs, History/ModificationHistoryCanvas.2.cs ...), declared nowhere: the app's image
// loader, DistribHelpers.GetImage (the name the toolbar's and widgets' images are joined to).
namespace WelreLio
{
    public static class ImageResources
    {
        public static Xwt.Drawing.Image Load(string name, bool adaptToTheme) => WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.GetImage(name, adaptToTheme);
    }
}
