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
