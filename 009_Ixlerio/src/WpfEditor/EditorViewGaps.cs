// Gap: the names the Windows editor view (IxlerioView.cs beside this file) calls, joined to the editor contract
// (008 Gaps/EditorContract.cs) that the macOS editor view calls under its names: the same document kinds, caret moves,
// copy and drop modes, event arguments, print exporter and clipboard, and the same organizer with its document and
// selection (the members only this view calls are added there). The view's canvas view is 009's PrintSKElement, its
// cursor Ixlerio.CursorKind (Finger its Hand), its text position Ixlerio.TextModel.TextPosition (its line index the Line), its
// clipboard helper and items 009's ClipboardHelper and FileRetriever (the same calls in the same order as the macOS view's
// ClipboardHelper), the PDF engine's key holder the PDF viewer's (006 PdfViewerControlGaps.cs: no key), and its logger the
// program's. Written: the editor view in its own scroll viewer (as the desktop utilities make it), the focus tracker, the
// Windows spell checker (the word-list checker with the view's suggestions, learned and ignored words), the rect scaling,
// the image loader's fallback for the formats SkiaSharp does not read, and the menu texts (the engine's text, which no file
// holds: declared with no value).
global using __xxxx_xx_xxx__xx_xxx__ = Ixlerio.DocumentKind;
global using _xxx___x_____x__xx__x__x = Ixlerio.DocumentKind;
global using _x__x_x_xxx_x_xxxx__x_xx = Ixlerio.CaretNavigation;
global using ___x__xx_x__xx__xxxx_ = Ixlerio.ClipboardCopyMode;
global using __x___xxxxx_xxxxxx__xxx = Ixlerio.DropEffect;
global using __xx_x___xxxxxxxxxxx___ = Ixlerio.___xx_____x_x_xx___x_xx_;
global using _x__xxxxxxx_xxxx_x_xx_x_ = Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorResizeEventArgs;
global using _x_x__x_x__xx_xxxx__x_xx = Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorMouseEventArgs;
global using _xxxx___x_xxxxxxx__ = Ixlerio._x_xx___x_xxx_x_x___xxx_.ModifierKeysEventArgs;
global using __xx____xxx__xx___xxx___ = Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorKeyEventArgs;
global using _____xxx_x___x___x______ = Ixlerio._x_xx___x_xxx_x_x___xxx_.LinkEventArgs;
global using ___xx___x__x_xx_xxxx____ = Ixlerio._x_xx___x_xxx_x_x___xxx_.MagnifyEventArgs;
global using _xxxx___x_xx__xx______x_ = Ixlerio._x_xx___x_xxx_x_x___xxx_.WordClickEventArgs;
global using ___xx__x_____xxx__x = Ixlerio._x_xx___x_xxx_x_x___xxx_._xx__xxx__x___xxx_x__;
global using ClickHandler = Ixlerio._x_xx___x_xxx_x_x___xxx_.ClickHandler;
global using _xxx_x_xx__x__xx__xx____ = Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorClipboard;
global using __x_x__xx___x____xx_xx__ = Ixlerio._x_xx___x_xxx_x_x___xxx_.PrintExporter;
global using _xx__x_xx_xx__x_xx_x_x__ = Ixlerio.EditorDrawingSettings;
global using __x_xxxxxx_x__x_______xx = Ixlerio.CursorKind;
global using IIxlerioCanvasView = Ixlerio.Views.IIxlerioCanvasView;
global using ___x_xxx__x___xxxx_xxxxx = Ixlerio.WinCommon.PrintSKElement;
global using ___x____xxxxxxxxx_x_x__x = Ixlerio.WpfEditor.WindowsSpellChecker;
global using _____xx__x__xx__xxxxxx = Ixlerio.Retrieval.FileRetriever;
global using _x_xx___x___x_x__xxx__ = Ixlerio.ClipboardTools.ClipboardHelper;
global using _x_xx_____xxx___x__xx_x_ = Ixlerio._x_xx___x_xxx_x_x___xxx_.IPrintSheet;
global using _x___xxx___x__xx_____xxx = Ixlerio._x_xx___x_xxx_x_x___xxx_.__xxxx_x____xxx____x__;

namespace Ixlerio.WpfEditor
{
    /// <summary>The wrapper-view contract as this view implements it: the built one and the view's height.</summary>
    public interface IIxlerioWrapperView : Ixlerio.IIxlerioWrapperView
    {
        float Height { get; }
    }

    public partial class IxlerioView : Ixlerio._x_xx___x_xxx_x_x___xxx_.IIxlerioClipboardView
    {
        void Ixlerio.IIxlerioWrapperView.PrepareView() => ______x__x____x_xx__x_x_();

        void Ixlerio.IIxlerioWrapperView.Initialize() => ______x__x____x_xx__x_x_();

        Ixlerio._x_xx___x_xxx_x_x___xxx_.IIxlerioOrganizer Ixlerio._x_xx___x_xxx_x_x___xxx_.IIxlerioClipboardView.Organizer => Organizer;

        void Ixlerio._x_xx___x_xxx_x_x___xxx_.IIxlerioClipboardView._x_x_xx_x___xx_____x_xxx(string text) => CopyTextToClipboard(text);

        string Ixlerio._x_xx___x_xxx_x_x___xxx_.IIxlerioClipboardView.__x____x__xx_x____xx_() => ReadClipboardText();
    }

    /// <summary>
    /// The editor view in its own scroll viewer (the desktop utilities' native editor widget, 013 NativeDesktopUtilities.cs,
    /// and 006's copy make it with a document kind and take its view): the view follows the scroll viewer it is given.
    /// </summary>
    public class WpfIxlerioWrapper : System.Windows.Controls.ContentControl
    {
        public WpfIxlerioWrapper(__xxxx_xx_xxx__xx_xxx__ kind)
        {
            var scrollViewer = new System.Windows.Controls.ScrollViewer
            {
                VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled,
            };
            __xx__x_x__xxxx_x_xx_x_x = new IxlerioView(kind, scrollViewer);
            scrollViewer.Content = __xx__x_x__xxxx_x_xx_x_x;
            Content = scrollViewer;
        }

        public IxlerioView __xx__x_x__xxxx_x_xx_x_x { get; }
    }

    /// <summary>
    /// The view's focus tracker: while the view holds the keyboard focus, the organizer's focus flag follows the activation
    /// of the view's window (the macOS view follows its window's key state the same way).
    /// </summary>
    internal sealed class ViewFocusTracker
    {
        private readonly IxlerioView view;
        private System.Windows.Window window;

        public ViewFocusTracker(IxlerioView view)
        {
            this.view = view;
        }

        public void __x_xx___xxx__xxxxx_xx__(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            ____x_x___xxx_xxxxx_x_x_(e);
            window = System.Windows.Window.GetWindow(view);
            if (window == null)
                return;
            window.Activated += OnWindowActivated;
            window.Deactivated += OnWindowDeactivated;
        }

        public void ____x_x___xxx_xxxxx_x_x_(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            if (window == null)
                return;
            window.Activated -= OnWindowActivated;
            window.Deactivated -= OnWindowDeactivated;
            window = null;
        }

        private void OnWindowActivated(object sender, System.EventArgs e) => view.Organizer._x__xxx_xx_xx______xxx_x = true;

        private void OnWindowDeactivated(object sender, System.EventArgs e) => view.Organizer._x__xxx_xx_xx______xxx_x = false;
    }
}

namespace Ixlerio.WinCommon
{
    /// <summary>The print element as the editor view's canvas view: the view sets its sheet and frame and reads its bounds
    /// under its names; as the built canvas contract, its status text is the label it draws and its viewport its frame.</summary>
    internal partial class PrintSKElement
    {
        public IIxlerioSheet __x__x____x___x___x____
        {
            set => Sheet = value;
        }

        public void Invalidate(SkiaSharp.SKRect rect) => InvalidateRect(rect);

        public string StatusText
        {
            get => Label;
            set => Label = value;
        }

        public SkiaSharp.SKRect Viewport
        {
            get => Frame;
            set => Frame = value;
        }
    }

}

namespace Ixlerio.WpfEditor
{
    internal static class CanvasViewNames
    {
        extension(Ixlerio.Views.IIxlerioCanvasView view)
        {
            public SkiaSharp.SKRect ___x_xx_xx_x_______x_x__ => view.Bounds;

            public SkiaSharp.SKRect ___xxx____x__xxx_____x_
            {
                get => view.Viewport;
                set => view.Viewport = value;
            }
        }
    }
}

namespace Ixlerio.WpfEditor
{
    using ClipboardHelper = Ixlerio.ClipboardTools.ClipboardHelper;

    /// <summary>The clipboard helper under the names the editor view calls it, in the order of its twin in the macOS view.</summary>
    internal static class ClipboardHelperNames
    {
        extension(ClipboardHelper)
        {
            public static void SetText(string text) => ClipboardHelper.SetText(text);

            public static void SetClipboardData(System.Collections.Generic.List<Ixlerio.Retrieval.FileRetriever> items, string text, string html, string filePath, SkiaSharp.SKBitmap image) =>
                ClipboardHelper.SetClipboardData(items, text, html, filePath, image);

            public static System.Collections.Generic.List<Ixlerio.Retrieval.FileRetriever> GetRetrievers() => ClipboardHelper.GetRetrievers();

            public static string GetHtml() => ClipboardHelper.GetHtml();

            public static string GetText() => ClipboardHelper.GetText();

            public static string[] GetFileDropList() => ClipboardHelper.GetFileDropList();

            public static SkiaSharp.SKBitmap GetImage() => ClipboardHelper.GetImage();

            public static bool ContainsRetrievers() => ClipboardHelper.ContainsRetrievers();

            public static bool ContainsFileDropList() => ClipboardHelper.ContainsFileDropList();

            public static bool ContainsImage() => ClipboardHelper.ContainsImage();

            public static bool HasText() => ClipboardHelper.HasText();

            public static bool ContainsHtml() => ClipboardHelper.ContainsHtml();
        }
    }
}

namespace Ixlerio.WpfEditor
{
    /// <summary>
    /// The Windows spell checker (the Windows registration and this view make it; 008 Gaps/WordListSpellChecker.cs): the word
    /// list of the language, with the words the user learned or ignored, and as guesses the known words one edit away.
    /// </summary>
    public class WindowsSpellChecker : Ixlerio.WordListSpellChecker
    {
        private readonly System.Collections.Generic.HashSet<string> accepted = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

        public void Initialize(string language, string applicationDataDirectory, string dictionaryLocation, System.Action<System.Action> invoker) =>
            Init(language, applicationDataDirectory, dictionaryLocation);

        public override bool IsKnownWord(string word) => accepted.Contains(word) || base.IsKnownWord(word);

        public System.Collections.Generic.List<string> GetGuesses(string word)
        {
            var guesses = new System.Collections.Generic.List<string>();
            const string letters = "abcdefghijklmnopqrstuvwxyz";
            void Try(string candidate)
            {
                if (candidate.Length > 0 && !guesses.Contains(candidate) && IsKnownWord(candidate))
                    guesses.Add(candidate);
            }
            for (int i = 0; i <= word.Length; i++)
            {
                if (i < word.Length)
                    Try(word.Remove(i, 1));
                if (i + 1 < word.Length)
                    Try(word.Substring(0, i) + word[i + 1] + word[i] + word.Substring(i + 2));
                foreach (char letter in letters)
                {
                    if (i < word.Length)
                        Try(word.Substring(0, i) + letter + word.Substring(i + 1));
                    Try(word.Insert(i, letter.ToString()));
                }
            }
            return guesses;
        }

        public void __x_x___x_xx___x_x____xx(string word) => accepted.Add(word);

        public void __xxxxx__xxxxx_xx__xx_xx(string word) => accepted.Add(word);
    }

    /// <summary>The texts of the view's context menu: the engine's text, which no file holds.</summary>
    internal static class EditorMenuTexts
    {
        public static readonly string __xx_xx____xxxxx_xxxxx_;
        public static readonly string _x___x_x__xx_xx_xx___xx;
        public static readonly string _x__xxxxxxxx_xx_____xxxx;
        public static readonly string _____xx______x__xx___x_;
        public static readonly string _x__x_x_x_xx__x_xx__xxxx;
        public static readonly string _x__x_xxxxxxx_xxx_x_;
    }

    internal static class TextPositionNames
    {
        extension(Ixlerio.TextModel.TextPosition position)
        {
            public int ___xxxxxxxx__xx__xx__x__ => position.Line;
        }
    }
}

namespace WelreLio.__xxxxxxx_xx_x_x_xxx_x__
{
    /// <summary>The rectangle helpers: a rectangle scaled by a factor.</summary>
    public static class _xxx__xx_x_x__xxx______
    {
        public static SkiaSharp.SKRect Scale(SkiaSharp.SKRect rect, float factor) =>
            new SkiaSharp.SKRect(rect.Left * factor, rect.Top * factor, rect.Right * factor, rect.Bottom * factor);
    }

    /// <summary>The editor's image loading: the loader the platform gives for the images SkiaSharp does not decode.</summary>
    public static class EditorImageLoading
    {
        public delegate SkiaSharp.SKBitmap FallbackImageLoaderDelegate(System.IO.Stream stream);

        public static FallbackImageLoaderDelegate _xxxxx__x_xxx__xx____x_;
    }
}

namespace WelreLio._x__x_xx___x___xxx__xxx_
{
    /// <summary>The PDF engine's licence-key holder under the editor view's name: the PDF viewer's, which holds no key.</summary>
    public static class _x_xxx__xx__x___x_xxxxx
    {
        public static string _x_x__xxxx__xx_xx_xxxx_ => WelreLio._____x__x__x_xx___x_x_._xxxx_xxxxxxxx______x___.______x_x_x___xx_xx_x_x_;
    }
}
