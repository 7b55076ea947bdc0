// Types that the Desktop files name and no file declares (no twin under a readable name), with only
// what their callers use.
namespace Ixlerio.Desktop
{
    /// <summary>The platform mode the main page runs in; a page records its own before the view initializes.</summary>
    public static class PlatformMode
    {
        public const string Desktop = nameof(Desktop);

        public static string Current { get; set; }
    }

    /// <summary>
    /// The main page hosted in a wrapper view: its layout settings and its toolbar (made on the first
    /// resize).
    /// </summary>
    public abstract class PrismMainBase
    {
        protected readonly IIxlerioWrapperView WrapperView;

        protected PrismMainBase(IIxlerioWrapperView wrapperView)
        {
            WrapperView = wrapperView;
        }

        public Ixlerio.Layout.LayoutSettings LayoutSettings { get; protected set; }

        public PrismToolbar Toolbar { get; private set; }

        public abstract bool IsDesktop { get; set; }

        public virtual void OnResize(int width, int height)
        {
            if (Toolbar == null) Toolbar = new PrismToolbar();
        }
    }

    /// <summary>The main page's toolbar: its padding, whether it is compact, and the item selected.</summary>
    public class PrismToolbar
    {
        public bool IsCompact { get; set; }
        public int SelectedIndex { get; private set; } = -1;
        public (int Left, int Top, int Right, int Bottom) Padding { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            Padding = (left, top, right, bottom);
        }

        public void SelectIndex(int index)
        {
            SelectedIndex = index;
        }
    }
}

namespace Ixlerio.Layout
{
    /// <summary>The kinds of layout a page is set up for.</summary>
    public enum LayoutKind
    {
        Desktop
    }

    /// <summary>A page's layout: its kind and the option the page passes with it.</summary>
    // The page's scrambled copy (_x_xx___x_xxx_x_x___xxx_/_x_x_x_xx__x__xx____x__x.cs) sets here the organizer's document
    // Document (new _xxx_xx__x_x_xx__x_(kind, true), 008 ___xxx________xx_xxx___, mostly unbuilt), the
    // document the macOS editor view (002 IxlerioEditorView.cs) reads 14 members of.
    public class LayoutSettings
    {
        public readonly LayoutKind Kind;
        public readonly bool Option;

        public LayoutSettings(LayoutKind kind, bool option)
        {
            Kind = kind;
            Option = option;
        }
    }
}
