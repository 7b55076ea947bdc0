/*
 * Keeps a control's position and size in four fields and passes them on whenever SetBounds is
 * called; a size change also sets a flag on a held member and calls it with zero.
 */
using DocumentRendering;
using Ixlerio.____xxxx_____xxx_;
using Ixlerio.___xx___xx___xxx_____x_x;
using Ixlerio.___x_x_x_xx____xxxxx;
using Ixlerio.__x_x_x__xxx_____x_xxx_;
using Ixlerio.____xxx_x__xxx__x____;
using Ixlerio.____xxxxxx_x_xxx__x__;
using static Ixlerio.___xx___xx___xxx_____x_x.____xx__x___x_x_x__;
using static Ixlerio.___xx___xx___xxx_____x_x.________xxxx____x___x_;

namespace Ixlerio.Sheets
{
    public class ViewportControl : ViewControlBase
    {
        /// <summary>
        /// The last values given to SetBounds, kept so ApplyBounds can resend all four together.
        /// </summary>
        private int _left;
        private int _top;
        private int _width;
        private int _height;
        
        
        public ViewportControl(IIxlerioWrapperView wrapperView) : base(wrapperView)
        {
            __xx__xxx____xxx___xx_.__x_x_xxx_xx____x__x = __xx__xxx____xxx___xx_._xxx____x_x_xx____xx___x;
            wrapperView.__xxxxxxx_x_x____xx_xx_();
		// Starting bounds are left 5, top 15, width 0 and height 0, pushed at once through
		// ApplyBounds.
		SetBounds(5, 15, 0, 0);
        }

        public override void OnSizeChanged(int width, int height)
        {
            base.OnSizeChanged(width, height);
            _xxx___xxxxxx_xxx__x__xx.___x__xxx_x___xxx_xx = true;
            _xxx___xxxxxx_xxx__x__xx.__x___xxxx_x__________(0);
        }
        
        public override void SetBounds(int left, int top, int width, int height)
        {
            _left = left;
            _top = top;
            _width = width;
            _height = height;
            ApplyBounds();
        }
        private void ApplyBounds()
        {
            // The ?. skips this push while the member is null, but the call below still runs.
            _xxx___xxxxxx_xxx__x__xx?._x_xx_x_x_x_xx_xx__xxxx(_left, _top, _width, _height);
		___xx__x_xx_xx_x__xxx_();
        }
    }
}
