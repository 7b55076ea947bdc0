// Types that the Sheets files name and no file declares (no twin under a readable name), with only what their
// callers use (Sheets/ViewportControl.cs).
namespace Ixlerio.Sheets
{
    /// <summary>
    /// A control hosted in a wrapper view: its renderer (made on the first size change), its bounds and whether its
    /// layout is valid; a change of size or bounds marks the control for the next pass.
    /// </summary>
    public abstract class ViewControlBase
    {
        protected readonly IIxlerioWrapperView WrapperView;

        protected ViewControlBase(IIxlerioWrapperView wrapperView)
        {
            WrapperView = wrapperView;
        }

        /// <summary>The renderer of the control (ViewportControl: flagged for an update, scrolled, given its bounds).</summary>
        public ViewControlRenderer _xxx___xxxxxx_xxx__x__xx { get; private set; }

        public bool IsLayoutValid { get; private set; }

        public virtual void OnSizeChanged(int width, int height)
        {
            if (_xxx___xxxxxx_xxx__x__xx == null) _xxx___xxxxxx_xxx__x__xx = new ViewControlRenderer();
            ___xx__x_xx_xx_x__xxx_();
        }

        public virtual void SetBounds(int left, int top, int width, int height)
        {
            _xxx___xxxxxx_xxx__x__xx?._x_xx_x_x_x_xx_xx__xxxx(left, top, width, height);
            ___xx__x_xx_xx_x__xxx_();
        }

        /// <summary>Marks the control's layout for the next pass.</summary>
        protected void ___xx__x_xx_xx_x__xxx_()
        {
            IsLayoutValid = false;
        }
    }

    /// <summary>
    /// Stand-in for the control's renderer (the drawing engine is not rebuilt): it keeps whether it needs an
    /// update, its scroll offset and its bounds, and draws nothing.
    /// </summary>
    public class ViewControlRenderer
    {
        /// <summary>Whether the renderer needs an update.</summary>
        public bool ___x__xxx_x___xxx_xx { get; set; }

        public int ScrollOffset { get; private set; }

        public (int Left, int Top, int Width, int Height) Bounds { get; private set; }

        /// <summary>Scrolls the renderer to an offset.</summary>
        public void __x___xxxx_x__________(int offset)
        {
            ScrollOffset = offset;
        }

        /// <summary>Sets the renderer's bounds.</summary>
        public void _x_xx_x_x_x_xx_xx__xxxx(int left, int top, int width, int height)
        {
            Bounds = (left, top, width, height);
        }
    }
}

namespace Ixlerio.___xx___xx___xxx_____x_x
{
    /// <summary>Imported by ViewportControl for its members (none of which it uses).</summary>
    public static class ____xx__x___x_x_x__
    {
    }

    /// <summary>The wrapper a viewport is hosted in: the style its controls are shown in, which a control records
    /// before its view is set up.</summary>
    public static class ________xxxx____x___x_
    {
        public static class __xx__xxx____xxx___xx_
        {
            /// <summary>The viewport style.</summary>
            public const string _xxx____x_x_xx____xx___x = nameof(_xxx____x_x_xx____xx___x);

            /// <summary>The style currently set.</summary>
            public static string __x_x_xxx_xx____x__x { get; set; }
        }
    }
}
