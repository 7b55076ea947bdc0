// Gap: the user's desktop settings that this folder's preferences window (__xxxx_xx_xxx_xxxx__xx.cs, .2.cs, .3.cs) shows and
// sets through its application class (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx, which its unbuilt own file declares on
// a settings class declared nowhere). Its readable twin Ui/PreferencesWindow.cs
// reads App.Settings at the same place, so the application class hands out the built App.Settings (AppUserSettings) and the
// settings the window reads are stored there, kept for the session as App.Settings keeps its others; none of those stored
// here is one of AppUserSettings's two members (LastImageFolder, NotesLayout). Each stands under the name the window gives it; its type is
// what the window stores in it; each summary gives the name the readable twin Ui/PreferencesWindow.cs has at its place.
// The eight settings whose types no file declares under the window's names: the label alignment's
// (___xxxx_xxxxxx___, which the window names unqualified, importing Ixlerio) is Ixlerio.TextAlignment, the type the readable
// twin casts the same list's index to (joined below); the others' enums are written, in the namespaces the window names
// them in, with no member name, as the window names none: it lists their values by number ((kind)0 ... (kind)3 as items, or
// the selected row's index) and stores the one chosen. The notes layout one (_xx_xxx____x__xx_xxx_x_, whose Tabs and Text
// _x__x_xxxxxx_.cs's unbuilt Notes.ToggleNotesLayout names, at values the window shows as 0 and 3 without saying which) is
// likely NotesLayout (NotesLayoutMode) under another enum; it stays a setting of its own, as the window's list offers other
// values. The link kind __xx____x__x__x_x_xxx_xx has the three members the window names (Unknown, File, Folder; Unknown first,
// as the default); 010's unbuilt DroppedItemCollection.cs names the same kind with Link and Text as well.
// The list of the page-size setting (_____x_xx_xx____x__x_x__, a text) offers the names of the values 1 to 3 of
// __xxx_x_x__xxxxxxxxxx__ (and 4 for some accounts) and stores the chosen one; no name of them is known, so the enum stands
// with none and the list shows and stores their numbers.
// Left out: the toolbar-visibility pair (its command ids are those of the toolbar items, declared nowhere).
// The application class __x_xxx_xx_x_xxxxxxxx_ is the app class Desktop/DesktopServices.cs holds (its built piece
// __x_xxx_xx_x_xxxxxxxx_.3.cs is listed as that file's copy): the name is joined to it, its members stand on it.
global using ___xxxx_xxxxxx___ = Ixlerio.TextAlignment;
global using __x_xxx_xx_x_xxxxxxxx_ = WelreLio.Desktop.DesktopServices;

namespace WelreLio.Desktop
{
    public partial class DesktopServices
    {
        /// <summary>The user's desktop settings (App.Settings).</summary>
        public static WelreLio.Desktop.AppUserSettings __xx_____x_x_x_x__x___xx => global::WelreLio.App.Settings;
    }
}

namespace WelreLio.Desktop
{
    public partial class AppUserSettings
    {
        /// <summary>ProxyProtocol in Ui/PreferencesWindow.cs; this version's Summarize and Rewrite commands read it as the AI
        /// model choice (PreferencesImportsGaps.cs).</summary>
        public WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.AiModelKind ___x__x_x___xx_x__xx_x__ { get; set; }

        /// <summary>SendUsageStatistics in Ui/PreferencesWindow.cs.</summary>
        public bool ________xx_xx___x_x_xxxx { get; set; }

        /// <summary>FollowSystemTheme in Ui/PreferencesWindow.cs.</summary>
        public bool _______x__xxx_x_x_xx___ { get; set; }

        /// <summary>WrapLongLabels in Ui/PreferencesWindow.cs.</summary>
        public bool _______x_x_____x_xxx_x__ { get; set; }

        /// <summary>ShowPreviewPane in Ui/PreferencesWindow.cs.</summary>
        public bool ______xx________x_x_x { get; set; }

        /// <summary>OpenLinksInBrowser in Ui/PreferencesWindow.cs.</summary>
        public bool ______xx___xxxxx_xxxxxxx { get; set; }

        /// <summary>SpellCheck in Ui/PreferencesWindow.cs.</summary>
        public bool ______xxx__x_xxxx___x_x { get; set; }

        /// <summary>AutoSaveNotes in Ui/PreferencesWindow.cs.</summary>
        public bool ______xxxxx________xxxx { get; set; }

        /// <summary>LargeToolbarIcons in Ui/PreferencesWindow.cs.</summary>
        public bool _____x___xxxx___xxx__xxx { get; set; }

        /// <summary>HighlightSearchResults in Ui/PreferencesWindow.cs.</summary>
        public bool _____x_x_x__x___x__x__x_ { get; set; }

        /// <summary>PageSize in Ui/PreferencesWindow.cs.</summary>
        public string _____x_xx_xx____x__x_x__ { get; set; }

        /// <summary>ShowJumps in Ui/PreferencesWindow.cs.</summary>
        public bool _____xxxx____xxx_xx__x__ { get; set; }

        /// <summary>DisableSmoothScrolling in Ui/PreferencesWindow.cs.</summary>
        public bool ____x___x__x__x_x_xx_xx_ { get; set; }

        /// <summary>ShowAttachmentIcons in Ui/PreferencesWindow.cs.</summary>
        public bool ____xx____x_x____xxx_xx { get; set; }

        /// <summary>RoundedCorners in Ui/PreferencesWindow.cs.</summary>
        public bool ____xx_x_______x__xx__ { get; set; }

        /// <summary>OfflineMode in Ui/PreferencesWindow.cs.</summary>
        public bool ____xx_xxx_____xx__x___ { get; set; }

        /// <summary>ShowSiblings in Ui/PreferencesWindow.cs.</summary>
        public bool ____xxxx____x_______x { get; set; }

        /// <summary>ServerAddress in Ui/PreferencesWindow.cs.</summary>
        public string ____xxxx__x_xxxx_____xx_ { get; set; }

        /// <summary>BoldActiveLabel in Ui/PreferencesWindow.cs.</summary>
        public bool ____xxxxx_x_xx__x__x { get; set; }

        /// <summary>Language in Ui/PreferencesWindow.cs.</summary>
        public string ___x___x_x___xxx___xxxx { get; set; }

        /// <summary>PasteAsPlainText in Ui/PreferencesWindow.cs.</summary>
        public bool ___x__xx__x_x_x_xx____xx { get; set; }

        /// <summary>ShowGrid in Ui/PreferencesWindow.cs.</summary>
        public bool ___x__xxxxx__xxx__xxx__x { get; set; }

        /// <summary>SingleClickActivates in Ui/PreferencesWindow.cs.</summary>
        public bool ___x_x___xx_xxx_x_x_xx { get; set; }

        /// <summary>ShowEvents in Ui/PreferencesWindow.cs.</summary>
        public bool ___x_x__x_x_xx_xx_x___x { get; set; }

        /// <summary>CustomBackupPath in Ui/PreferencesWindow.cs.</summary>
        public string ___xx____xx_xx_x__x___x_ { get; set; }

        /// <summary>ScrollWheelZooms in Ui/PreferencesWindow.cs.</summary>
        public bool ___xx__x_x___xx_xxxxx_x_ { get; set; }

        /// <summary>ShowDockIcon in Ui/PreferencesWindow.cs.</summary>
        public bool ___xx__x_x__xx______x { get; set; }

        /// <summary>ShowFullPathInTitle in Ui/PreferencesWindow.cs.</summary>
        public bool ___xxx__xxx__xx____x_ { get; set; }

        /// <summary>ShowJumpLabels in Ui/PreferencesWindow.cs.</summary>
        public bool ___xxx_x__x___xx___x___x { get; set; }

        /// <summary>StartAtLogin in Ui/PreferencesWindow.cs.</summary>
        public bool ___xxxxx__xx_x_x____x_xx { get; set; }

        /// <summary>RestoreWindows in Ui/PreferencesWindow.cs.</summary>
        public bool __x_______xx_xx_xx_ { get; set; }

        /// <summary>ShowSplashScreen in Ui/PreferencesWindow.cs.</summary>
        public bool __x____xx__x___xx__xx___ { get; set; }

        /// <summary>TextScale in Ui/PreferencesWindow.cs.</summary>
        public float __x__xx__x_______xx__xx { get; set; }

        /// <summary>Use24HourClock in Ui/PreferencesWindow.cs.</summary>
        public bool __x__xx__x___x_xxxx_x_x_ { get; set; }

        /// <summary>ShowThoughtIcons in Ui/PreferencesWindow.cs.</summary>
        public bool __x_x__x___xx_x_x_xx_x { get; set; }

        /// <summary>UseAccentColor in Ui/PreferencesWindow.cs.</summary>
        public bool __x_x_xxx__xxxx_x__xxxxx { get; set; }

        /// <summary>HardwareAcceleration in Ui/PreferencesWindow.cs.</summary>
        public bool __x_xx__xxxx_____x___x__ { get; set; }

        /// <summary>ProxyHost in Ui/PreferencesWindow.cs.</summary>
        public string __x_xxxxxxx_x_x__xx_x_x { get; set; }

        /// <summary>AutoCapitalize in Ui/PreferencesWindow.cs.</summary>
        public bool __xx_______x___x_x_x_xx { get; set; }

        /// <summary>ShowDistantLabels in Ui/PreferencesWindow.cs.</summary>
        public bool __xx____x__x____________ { get; set; }

        /// <summary>ShowWordCount in Ui/PreferencesWindow.cs.</summary>
        public bool __xx__xx__xx_x_x__x_xx_ { get; set; }

        /// <summary>MaxLabelWidth in Ui/PreferencesWindow.cs.</summary>
        public int __xx__xxxxxx_xxxxx_xxx__ { get; set; }

        /// <summary>ShowShadows in Ui/PreferencesWindow.cs.</summary>
        public bool __xx_x_x_x_x__xx__xxx__x { get; set; }

        /// <summary>ShowTypeIcons in Ui/PreferencesWindow.cs.</summary>
        public bool __xx_x_xxx_____xxxxx_x_ { get; set; }

        /// <summary>ConfirmQuit in Ui/PreferencesWindow.cs.</summary>
        public bool __xx_xx___xx___xxx___x { get; set; }

        /// <summary>LimitHistory in Ui/PreferencesWindow.cs.</summary>
        public bool __xx_xx_xxx____x_x_x_x_x { get; set; }

        /// <summary>AutoHideToolbar in Ui/PreferencesWindow.cs.</summary>
        public bool __xxx_x___x_xx__x_xx_xx_ { get; set; }

        /// <summary>ConfirmOpenLinks in Ui/PreferencesWindow.cs.</summary>
        public bool __xxx_x__xxx_x_x__x__xx { get; set; }

        /// <summary>AutoLinkUrls in Ui/PreferencesWindow.cs.</summary>
        public bool __xxx_x_x_____xxxxx_x_xx { get; set; }

        /// <summary>ProxyPort in Ui/PreferencesWindow.cs.</summary>
        public string __xxx_xx_xx___x_x_x___x { get; set; }

        /// <summary>SyncEnabled in Ui/PreferencesWindow.cs.</summary>
        public bool _x_________xxx_xx_xx_x_x { get; set; }

        /// <summary>ShowLinkLabels in Ui/PreferencesWindow.cs.</summary>
        public bool _x_______xx_xxxxxxxx_x_ { get; set; }

        /// <summary>PreviewPaneFloating in Ui/PreferencesWindow.cs.</summary>
        public bool _x____x__x__x_x_x__x_xxx { get; set; }

        /// <summary>ShowToolTips in Ui/PreferencesWindow.cs.</summary>
        public bool _x____x_xx_x__x_xx_xx_x { get; set; }

        /// <summary>IncludeBetaUpdates in Ui/PreferencesWindow.cs.</summary>
        public bool _x____xx___x____x___x_x { get; set; }

        /// <summary>LabelLineSpacing in Ui/PreferencesWindow.cs.</summary>
        public float _x___xx__xxx_x__xxx__x_x { get; set; }

        /// <summary>AnimationSpeed in Ui/PreferencesWindow.cs.</summary>
        public float _x___xx_x____x__x__x_ { get; set; }

        /// <summary>UnderlineUrls in Ui/PreferencesWindow.cs.</summary>
        public bool _x__x____xxx__xxx_x_x_ { get; set; }

        /// <summary>SelectOnHover in Ui/PreferencesWindow.cs.</summary>
        public bool _x__x__xxx_____x_x_xxxx_ { get; set; }

        /// <summary>ProxyUserName in Ui/PreferencesWindow.cs.</summary>
        public string _x__x_xxxx____xxxx__x_ { get; set; }

        /// <summary>AutoExpandNotes in Ui/PreferencesWindow.cs.</summary>
        public bool _x__xxx_x__xx_xxx_xx_ { get; set; }

        /// <summary>ShowLineNumbers in Ui/PreferencesWindow.cs.</summary>
        public bool _x__xxxx__xx_______x____ { get; set; }

        /// <summary>GlobalHotkey in Ui/PreferencesWindow.cs.</summary>
        public string _x_x___xx______xxxx__xx_ { get; set; }

        /// <summary>AnimateTransitions in Ui/PreferencesWindow.cs.</summary>
        public bool _x_x___xxx____xxx____xxx { get; set; }

        /// <summary>OpenLastBrain in Ui/PreferencesWindow.cs.</summary>
        public bool _x_x__xx_x__xxx_xx__xx__ { get; set; }

        /// <summary>SearchInAttachments in Ui/PreferencesWindow.cs.</summary>
        public bool _x_x_x_x___xx__xxxxx__xx { get; set; }

        /// <summary>UseCustomServer in Ui/PreferencesWindow.cs.</summary>
        public bool _x_x_xx_x_x___x___xx_x { get; set; }

        /// <summary>GlobalHotkeyEnabled in Ui/PreferencesWindow.cs.</summary>
        public bool _x_x_xxx__xx___xx_x___ { get; set; }

        /// <summary>UseProxy in Ui/PreferencesWindow.cs.</summary>
        public bool _x_xx__x_xxxxx__x_x__x__ { get; set; }

        /// <summary>CheckForUpdates in Ui/PreferencesWindow.cs.</summary>
        public bool _x_xxx___xxxx___xxx { get; set; }

        /// <summary>SearchInNotes in Ui/PreferencesWindow.cs.</summary>
        public bool _x_xxx_xx___xx_xx_x___ { get; set; }

        /// <summary>ConfirmDelete in Ui/PreferencesWindow.cs.</summary>
        public bool _x_xxxx____xx_xx___xx_x_ { get; set; }

        /// <summary>KeepHistory in Ui/PreferencesWindow.cs.</summary>
        public bool _x_xxxx__x___x__xxxxxx__ { get; set; }

        /// <summary>FontFamily in Ui/PreferencesWindow.cs.</summary>
        public string _x_xxxx_xx_x___x_x_x_x_ { get; set; }

        /// <summary>UseNativeFileDialogs in Ui/PreferencesWindow.cs.</summary>
        public bool _xx___x_xx__x___xx___x { get; set; }

        /// <summary>AlwaysOnTop in Ui/PreferencesWindow.cs.</summary>
        public bool _xx__x______xx_x_xxxx__x { get; set; }

        /// <summary>ProxyRequiresAuthentication in Ui/PreferencesWindow.cs.</summary>
        public bool _xx__x__xx_xx_xx___x___ { get; set; }

        /// <summary>ShowNotesIndicator in Ui/PreferencesWindow.cs.</summary>
        public bool _xx__xx____xxxx__x_xxx_x { get; set; }

        /// <summary>ShowPins in Ui/PreferencesWindow.cs.</summary>
        public bool _xx__xxxxxxxx__x_____xx_ { get; set; }

        /// <summary>ShowDistantThoughts in Ui/PreferencesWindow.cs.</summary>
        public bool _xx_x___xx__x__xx_x__xx { get; set; }

        /// <summary>SpellingLanguage in Ui/PreferencesWindow.cs.</summary>
        public string _xx_x__x_x___xxx_xxxx_x { get; set; }

        /// <summary>AutoComplete in Ui/PreferencesWindow.cs.</summary>
        public bool _xx_xx__xxx_x_xx_xx__xx { get; set; }

        /// <summary>AutoSave in Ui/PreferencesWindow.cs.</summary>
        public bool _xx_xxx_xx__x__x_x__xx__ { get; set; }

        /// <summary>UseGpuRendering in Ui/PreferencesWindow.cs.</summary>
        public bool _xx_xxxx_x____x__xxx__ { get; set; }

        /// <summary>FontSize in Ui/PreferencesWindow.cs.</summary>
        public int _xxx____xxx____xx___ { get; set; }

        /// <summary>ThoughtSpacing in Ui/PreferencesWindow.cs.</summary>
        public double _xxx___xx_x_x_x_xxxx____ { get; set; }

        /// <summary>ShowBackgroundImage in Ui/PreferencesWindow.cs.</summary>
        public bool _xxx__x_x____x___x_xx_ { get; set; }

        /// <summary>EnableMarkdownShortcuts in Ui/PreferencesWindow.cs.</summary>
        public bool _xxx__xx___xx_______x__x { get; set; }

        /// <summary>DarkTheme in Ui/PreferencesWindow.cs.</summary>
        public bool _xxx__xxx_xxxxxx__x_x__ { get; set; }

        /// <summary>ShowTags in Ui/PreferencesWindow.cs.</summary>
        public bool _xxx_x_x_x_xx_xx_xxxxx { get; set; }

        /// <summary>SmartPaste in Ui/PreferencesWindow.cs.</summary>
        public bool _xxx_xxx__xxxxxxx_x__xx { get; set; }

        /// <summary>LineThickness in Ui/PreferencesWindow.cs.</summary>
        public float _xxxx__x_x____xx__xxx_ { get; set; }

        /// <summary>MinimizeToTray in Ui/PreferencesWindow.cs.</summary>
        public bool _xxxx__xxxx____x__xx_x { get; set; }

        /// <summary>RememberSearches in Ui/PreferencesWindow.cs.</summary>
        public bool _xxxx_x_xxxxxx_xxx__xx_x { get; set; }

        /// <summary>PlaySounds in Ui/PreferencesWindow.cs.</summary>
        public bool _xxxxx___xx___x_x_____x_ { get; set; }

        /// <summary>ProxyPassword in Ui/PreferencesWindow.cs.</summary>
        public string _xxxxx_x__xx___x_xx_x___ { get; set; }

        /// <summary>ShowTypes in Ui/PreferencesWindow.cs.</summary>
        public bool _xxxxxxx_x_x_xx_x_xxx__ { get; set; }

        /// <summary>LinkStyle in Ui/PreferencesWindow.cs.</summary>
        public WelreLio.__x__x_xx____x______x_x_.LinkCurveStyle __x__xxx_xxx_x____x_xxx { get; set; }

        /// <summary>LabelAlignment in Ui/PreferencesWindow.cs.</summary>
        public Ixlerio.TextAlignment _x__x_xxxxx__xxxxx__ { get; set; }

        /// <summary>ThoughtShape in Ui/PreferencesWindow.cs.</summary>
        public WelreLio.__x__x_xx____x______x_x_._x___x__xx___x__xx___xxx _x_x_x_x_xxxx_________x_ { get; set; }

        /// <summary>ParentLabelVisibility in Ui/PreferencesWindow.cs.</summary>
        public WelreLio.__x__x_xx____x______x_x_.LabelVisibility _xx_xx_x__xx_xxx_x____xx { get; set; }

        /// <summary>ChildLabelVisibility in Ui/PreferencesWindow.cs.</summary>
        public WelreLio.__x__x_xx____x______x_x_.LabelVisibility _xxxx_xx_x__xx__xxx___ { get; set; }

        /// <summary>ChildExpansion in Ui/PreferencesWindow.cs.</summary>
        public WelreLio.__x__x_xx____x______x_x_.ExpansionMode _____x__x_x__x_x_x___x { get; set; }

        /// <summary>The notes layout (see above).</summary>
        public Ixlerio.___xx_x_x___xxxx______xx _xx_xxx____x__xx_xxx_x_ { get; set; }

        /// <summary>The link kind chosen in the window's list of three.</summary>
        public WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx____x__x__x_x_xxx_xx __xxxx_xxxx_xxxx__xx__ { get; set; }
    }
}

namespace WelreLio.__x__x_xx____x______x_x_
{
    public enum LinkCurveStyle
    {
    }

    public enum _x___x__xx___x__xx___xxx
    {
    }

    public enum LabelVisibility
    {
    }

    public enum ExpansionMode
    {
    }
}

namespace Ixlerio
{
    public enum ___xx_x_x___xxxx______xx
    {
    }
}

namespace WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx
{
    public enum __xxx_x_x__xxxxxxxxxx__
    {
    }

    public enum __xx____x__x__x_x_xxx_xx
    {
        Unknown,
        File,
        Folder
    }
}
