/*
 * Paints a RoundedTextButton's face: a rounded box filled and outlined in the button's colours,
 * with the text centred at size 12. The box is sized from the button's own bounds rather than the
 * image bounds. When UI testing is enabled, the box sits at the origin, 2 pixels smaller than the
 * platform-reported bounds. Otherwise the button's screen size is centred in the bounds and inset.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio._x_xxx__xx_xxx___;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    internal class RoundedTextButtonImage : DrawingImage
    {
        private string text;
        private Xwt.Size Size;
        private RoundedTextButton button;
        public RoundedTextButtonImage(string text, RoundedTextButton button)
        {
            this.text = text;
            this.button = button;
            // GetDefaultSize returns this fixed 500 by 50.
            Size = new Xwt.Size(500, 50);
        }

        protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle bounds)
        {
            Xwt.Rectangle boxRect;

            if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled)
            {
                var buttonBounds = __x__x_xx__x_x_xx___x_x.Platform.___xx__xxx__xx__xxxx__xx(button);
                boxRect = new Xwt.Rectangle(0, 0, buttonBounds.Width - 2, buttonBounds.Height - 2);
            }
            else
            {
                var buttonSize = button.ScreenBounds.Size;
                boxRect = new Xwt.Rectangle(bounds.Left + bounds.Width / 2 - buttonSize.Width / 2, bounds.Top + bounds.Height / 2 - buttonSize.Height / 2, buttonSize.Width, buttonSize.Height);
                // Inflate(-6,-2) shrinks each side, so a 100x30 button gives an 88x26 box.
                boxRect = boxRect.Inflate(-6, -2);
            }
            ctx.SetColor(button.FillColor);

            ctx.RoundRectangle(boxRect, 3);
            // FillPreserve keeps the rounded path, so the following Stroke outlines the same
            // shape.
            ctx.FillPreserve();

            ctx.SetColor(button.BorderColor);
            ctx.Stroke();

            ctx.SetColor(button.TextColor);
            __x__x___x_xx_x__xxx__x_.DrawCenteredText(ctx, null, boxRect, text, 12);
        }

        protected override Size GetDefaultSize()
        {
            return Size;
        }
    }
}
