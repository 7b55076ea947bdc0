using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class CircleButton : Canvas
    {
        Color fillColor;
        bool showCross;

        protected double _x_x_x__x_xxxx_____x_x;
        protected double __x__xx_x_xxxxxxx_xxxxxx;
        protected double _x_xx____xx_x___________;

        public Color _x______xx_x__xxx_xx___x
        {
            get => fillColor;
            set
            {
                fillColor = value;
                QueueDraw();
            }
        }

        public bool _xx______xxxx_xxxxx_xx_x
        {
            get => showCross; set
            {
                if (showCross == value)
                    return;
                showCross = value;
                fillColor = Colors.White;
                QueueDraw();
            }
        }

        public CircleButton(Xwt.Drawing.Color color, double radius, double centerX, double centerY)
        {
            _x______xx_x__xxx_xx___x = color;
            _x_xx____xx_x___________ = radius;
            _x_x_x__x_xxxx_____x_x = centerX;
            __x__xx_x_xxxxxxx_xxxxxx = centerY;
        }

        protected virtual void _xxxxxx______x___xx_xxx_(Context context, Xwt.Rectangle bounds)
        {
            context.Arc(_x_x_x__x_xxxx_____x_x, __x__xx_x_xxxxxxx_xxxxxx, _x_xx____xx_x___________, 0, 360);
            context.SetColor(_x______xx_x__xxx_xx___x);
            context.Fill();

            Color borderColor = __x_xxx__xx__xx__x__x__.__x_x____x_xxxx___x_____(_x______xx_x__xxx_xx___x);

            context.Arc(_x_x_x__x_xxxx_____x_x, __x__xx_x_xxxxxxx_xxxxxx, _x_xx____xx_x___________ - 0.5, 0, 360);
            context.SetColor(borderColor);
            context.Stroke();

            if (_xx______xxxx_xxxxx_xx_x)
            {
                double crossSize = 2.5;
                context.MoveTo(new Xwt.Point(_x_x_x__x_xxxx_____x_x - crossSize, __x__xx_x_xxxxxxx_xxxxxx - crossSize));
                context.LineTo(_x_x_x__x_xxxx_____x_x + crossSize, __x__xx_x_xxxxxxx_xxxxxx + crossSize);
                context.SetColor(Colors.Black);
                context.Stroke();

                context.MoveTo(new Xwt.Point(_x_x_x__x_xxxx_____x_x + crossSize, __x__xx_x_xxxxxxx_xxxxxx - crossSize));
                context.LineTo(_x_x_x__x_xxxx_____x_x - crossSize, __x__xx_x_xxxxxxx_xxxxxx + crossSize);
                context.SetColor(Colors.Black);
                context.Stroke();
            }
        }

        protected override void OnDraw(Context context, Xwt.Rectangle bounds)
        {
            _xxxxxx______x___xx_xxx_(context, bounds);
        }
    }
}
