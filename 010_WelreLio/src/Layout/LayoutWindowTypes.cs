// The window types that DownloadItemEventArgs (using WelreLio.Layout) carries; no file of the tree
// declares them and their callers only hand them on.

namespace WelreLio.Layout
{
    public class XWindow
    {
    }

    public class KnowledgeLayoutXamlWindow
    {
        /// <summary>The layout set that DownloadItemEventArgs.LayoutSet carries.</summary>
        public class Set
        {
        }
    }
}
