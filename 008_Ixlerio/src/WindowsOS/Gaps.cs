// Types that the WindowsOS files name and no file declares (no twin under a readable name), with only
// what their callers use.
namespace Ixlerio.WindowsOS
{
    /// <summary>The mode the wrappers are shown in; a wrapper records its own before the view initializes.</summary>
    public static class WrapperSettings
    {
        public const string ExplorerMode = nameof(ExplorerMode);

        public static string ActiveMode { get; set; }
    }

    /// <summary>
    /// A wrapper hosted in a wrapper view: its content (made on the first resize), its margins and its
    /// size; a change of either marks the layout for the next pass.
    /// </summary>
    public abstract class WrapperBase
    {
        protected readonly IIxlerioWrapperView View;

        protected WrapperBase(IIxlerioWrapperView view)
        {
            View = view;
        }

        public WrapperContent Content { get; private set; }

        public bool IsLayoutValid { get; private set; }

        public virtual void OnResize(int width, int height)
        {
            if (Content == null) Content = new WrapperContent();
            Relayout();
        }

        public virtual void SetMargins(int left, int top, int right, int bottom)
        {
            Content?.SetMargins(left, top, right, bottom);
            Relayout();
        }

        protected void Relayout()
        {
            IsLayoutValid = false;
        }
    }

    /// <summary>A wrapper's content: its margins, whether it shows, and the item scrolled to.</summary>
    public class WrapperContent
    {
        public bool Visible { get; set; }
        public int ScrollIndex { get; private set; }
        public (int Left, int Top, int Right, int Bottom) Margins { get; private set; }

        public void ScrollTo(int index)
        {
            ScrollIndex = index;
        }

        public void SetMargins(int left, int top, int right, int bottom)
        {
            Margins = (left, top, right, bottom);
        }
    }
}
