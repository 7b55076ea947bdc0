// Types that the Wrappers files name and no file declares (no twin under a readable name), with only
// what their callers use.
namespace Ixlerio.Wrappers
{
    /// <summary>The style the wrapper layouts are shown in; a layout records its own before the view is prepared.</summary>
    public static class WrapperSettings
    {
        public const string DefaultStyle = nameof(DefaultStyle);

        public static string ActiveStyle { get; set; }
    }

    /// <summary>
    /// A layout hosted in a wrapper view: its content view (made on the first resize), its margins and
    /// its size; a change of either marks the layout for the next pass.
    /// </summary>
    public abstract class WrapperLayoutBase
    {
        protected readonly IIxlerioWrapperView View;

        protected WrapperLayoutBase(IIxlerioWrapperView view)
        {
            View = view;
        }

        public WrapperContentView ContentView { get; private set; }

        public bool IsLayoutValid { get; private set; }

        public virtual void Resize(int width, int height)
        {
            if (ContentView == null) ContentView = new WrapperContentView();
            RefreshLayout();
        }

        public virtual void SetMargins(int left, int top, int right, int bottom)
        {
            ContentView?.SetMargins(left, top, right, bottom);
            RefreshLayout();
        }

        protected void RefreshLayout()
        {
            IsLayoutValid = false;
        }
    }

    /// <summary>A layout's content view: its margins, whether it is stretched, and its offset.</summary>
    public class WrapperContentView
    {
        public bool IsStretched { get; set; }
        public int Offset { get; private set; }
        public (int Left, int Top, int Right, int Bottom) Margins { get; private set; }

        public void SetOffset(int offset)
        {
            Offset = offset;
        }

        public void SetMargins(int left, int top, int right, int bottom)
        {
            Margins = (left, top, right, bottom);
        }
    }
}
