// Types that the Views files name and no file declares (no twin under a readable name), with only
// what their callers use.
namespace Ixlerio.Views
{
    /// <summary>The mode the wrapper pages are shown in; a page records its own before the view is prepared.</summary>
    public static class KzPageState
    {
        public const string PerSessionListMode = nameof(PerSessionListMode);

        public static string CurrentMode { get; set; }
    }

    /// <summary>
    /// A page hosted in a wrapper view: its content list (made on the first layout pass), its margins
    /// and its size; a change of either marks the layout for the next pass.
    /// </summary>
    public abstract class KzWrapperPageBase
    {
        protected readonly IIxlerioWrapperView WrapperView;

        protected KzWrapperPageBase(IIxlerioWrapperView wrapperView)
        {
            WrapperView = wrapperView;
        }

        public KzContentList ContentList { get; protected set; }

        public bool IsLayoutValid { get; private set; }

        public virtual void OnSizeChanged(int width, int height)
        {
            if (ContentList == null) ContentList = new KzContentList();
            InvalidateLayout();
        }

        public virtual void SetMargins(int left, int top, int right, int bottom)
        {
            ContentList?.SetMargins(left, top, right, bottom);
            InvalidateLayout();
        }

        protected void InvalidateLayout()
        {
            IsLayoutValid = false;
        }
    }

    /// <summary>The list a wrapper page shows: its margins, whether it scrolls by itself, and the item scrolled to.</summary>
    public class KzContentList
    {
        public bool AutoScroll { get; set; }
        public int ScrollIndex { get; private set; }
        public (int Left, int Top, int Right, int Bottom) Margins { get; private set; }

        public void ScrollToIndex(int index)
        {
            ScrollIndex = index;
        }

        public void SetMargins(int left, int top, int right, int bottom)
        {
            Margins = (left, top, right, bottom);
        }
    }
}
