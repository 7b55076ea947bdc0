using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class LinkMarkerCanvas : garvabex
    {
        public LinkMarkerCanvas()
            : base(__xx____x__x_xxx______xx._xx_x_____xx_x____x____, _xxxxxx_xx_xxxx__xxx__x_._x__xxx_xxx____x_x_xx_x)
        {
            _____xxxxx__xx_xx_xx_xx_ = "";
            _xx_x_xx__xx__xx___xxxx = __xx____x__x_xxx______xx.__xx___xxx_x___x___xxx_x;
        }

        protected override void OnDraw(Context context, Xwt.Rectangle bounds)
        {
            _xx__x______xx___x_xx___(context);

            context.SetColor(_x_x___x_x______x_xx__xx);
            context.SetLineWidth(0.5);

            context.MoveTo(bounds.Left, bounds.Top + bounds.Height / 2);
            context.LineTo(bounds.Right, bounds.Top + bounds.Height / 2);

            context.Stroke();
        }
    }
}
