// Gap: the opener of the note commands' reference links (LinkOpener.Open(url, showInPropertyBrowser) in
// Notes.MarkdownReference); declared nowhere. The property browser is not in the tree: the address goes to the
// system's opener, as WebLauncher does.
namespace WelreLio.Commands.Notes
{
    public static class LinkOpener
    {
        public static bool Open(string url, bool showInPropertyBrowser)
        {
            return WebLauncher.OpenUrl(url, !showInPropertyBrowser);
        }
    }
}

// Gap: the note commands' shared state (AssemblyState.Preferences.ShowWordCount, read by Notes.ToggleShowWordCount for
// its check mark) and the window whose menu asks a command for it (IsChecked(MenuWindow)); declared nowhere.
// AssemblyState is the app facade under this version's name: its preferences are the app's (App.Preferences, the
// client's CoreSettings, which keeps ShowWordCount).
namespace WelreLio.CoreUi
{
    public static class AssemblyState
    {
        public static WelreLio.Client.CoreSettings Preferences => App.Preferences;
    }

    /// <summary>A window showing a menu of the note commands.</summary>
    public class MenuWindow
    {
    }
}
