using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.___xx__x_xx__x_x_x__xxxxx_;
using WelreLio._x__x_xxxxxx____xxx_xx___;
using Core.Common;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    class PanelButton : Canvas
    {
        protected _xx_x_x_______x_xxx_xxxx ___x_xx_xx___xx____x_xx;
        protected bool _xxx__x_x_xx_xxxx__xx;

        private const int CornerRadius = 4;
        private const double IdleAlpha = 0.1;
        private const double HoverAlpha = 0.8;

        public bool _x__x__xxx__x_x______x_
        {
            get { return _xxx__x_x_xx_xxxx__xx; }
            set
            {
                if (_xxx__x_x_xx_xxxx__xx == value)
                    return;
                _xxx__x_x_xx_xxxx__xx = value;
                QueueDraw();
            }
        }

        private void OnMouseExited(object sender, EventArgs e)
        {
            _x__x__xxx__x_x______x_ = false;
        }

        private void OnMouseEntered(object sender, EventArgs e)
        {
            _x__x__xxx__x_x______x_ = true;
        }

        private void OnMouseMoved(object sender, MouseMovedEventArgs e)
        {
            _x__x__xxx__x_x______x_ = true;
        }

        public PanelButton(_xx_x_x_______x_xxx_xxxx owner)
        {
            ___x_xx_xx___xx____x_xx = owner;
            MouseEntered += OnMouseEntered;
            MouseExited += OnMouseExited;
            MouseMoved += OnMouseMoved;

            Cursor = CursorType.Arrow;
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            if (_xxx__x_x_xx_xxxx__xx)
            {
                Rectangle rect = Bounds;
                ctx.RoundRectangle(rect, CornerRadius);
                ctx.SetColor(_x_x_____x____xx___xx_._xxxxx__x_x__x__xxxxx_x.WithAlpha(HoverAlpha));
                ctx.Fill();

                rect = rect.Inflate(-0.5, -0.5);
                ctx.RoundRectangle(rect, CornerRadius);
                ctx.SetColor(_x_x_____x____xx___xx_._x____xxxxxxxxx__x_xxx_x);
                ctx.Stroke();
            }
            else
            {
                Rectangle rect = Bounds;
                if (___x_xx_xx___xx____x_xx._x_x___x_x___xx____xx_ == TabPosition.Left)
                {
                    rect.Width -= 2;
                    rect.X += 1;
                }
                else
                {
                    rect.Height -= 2;
                    rect.Y += 1;
                }
                ctx.RoundRectangle(rect, CornerRadius);
                ctx.SetColor(_x_x_____x____xx___xx_._xxxxx__x_x__x__xxxxx_x.WithAlpha(IdleAlpha));
                ctx.Fill();
            }
        }
    }
}
