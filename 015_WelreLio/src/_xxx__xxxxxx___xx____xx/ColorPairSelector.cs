/*
 * Shows a 32x32 canvas with a foreground square overlapping an optional background square, and a
 * swap arrow in the top-right corner when CanSwap is set. A click on a square opens a
 * ColorPickerPopup. OpenColorPicker records which side is being picked, and OnColorPicked writes
 * the picked value to that side and raises its change callback. Each side's displayed colour comes
 * from its explicit colour, else its fallback, else its default. SwapColors resolves both sides
 * the same way, exchanges them, and clears any side equal to its default back to null.
 */
using Xwt;
using WelreLio._x__x_xxxxx__xxx_xx;
using Xwt.Drawing;
using System;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    internal class ColorPairSelector : Canvas
    {

        /// <summary>
        /// Controls both whether the arrow is drawn and whether a click on it swaps. Assigning it
        /// does not redraw, so call Redraw afterwards.
        /// </summary>
        public bool CanSwap;

        private ColorPickerPopup
            colorPicker;

        private bool showBackground = true;
        /// <summary>
        /// Set by OpenColorPicker and read by OnColorPicked to choose which colour the popup's
        /// result replaces.
        /// </summary>
        private bool pickingForeground;

        public bool ShowBackground
        {
            get => showBackground;
            set
            {
                showBackground = value;
                // With the background hidden, the foreground square grows to 30, filling 1.5 to
                // 31.5 of the 32-pixel control.
                foregroundRect.Height = showBackground ? 20 : 30; ;
                foregroundRect.Width = showBackground ? 20 : 30;
                QueueDraw();
            }
        }

        public ColorPairSelector()
        {
            // The foreground spans 1.5 to 21.5 and the background 11.5 to 31.5, so they overlap in
            // a 10x10 square where the foreground is drawn on top.
            backgroundRect.Left =11.5; backgroundRect.Top= 11.5; backgroundRect.Height= 20; backgroundRect.Width= 20; foregroundRect.Left= 1.5; foregroundRect.Top = 1.5; foregroundRect.Height= 20; foregroundRect.Width = 20;
            this.HeightRequest = 32; this.WidthRequest = 32;

            // Spans x 22 to 32 and y 0 to 10, outside both colour squares, so it never competes
            // with them in hit testing.
            swapRect = new Rectangle(22, 0, 10, 10);

            ButtonReleased += (sender, e) =>
            {
                if (!Sensitive) return;
                // A click is ignored while an earlier picker exists and its flag is set.
                if (colorPicker != null && colorPicker._____x__xx_xxx_x___x_xx_) return;

                // The foreground is tested first, so clicks in the overlap go to the square that
                // is drawn on top.
                if (foregroundRect.Contains(e.Position))
                {
                    OpenColorPicker(true);
                }
                else if (backgroundRect.Contains(e.Position))
                {
                    // A click on the hidden background area does nothing.
                    if (ShowBackground) OpenColorPicker(false);
                }
                else if (swapRect.Contains(e.Position) && CanSwap) SwapColors();
            };
        }

        /// <summary>
        /// Public fields such as the colours and CanSwap do not redraw when assigned; callers use
        /// this to refresh.
        /// </summary>
        public void Redraw()
        {
            QueueDraw();
        }

        protected override void OnDraw(Xwt.Drawing.Context ctx, Rectangle dirtyRect)
        {
            // The background is drawn first so that the foreground square covers it where they
            // overlap.
            if (ShowBackground)
            {
                ctx.Rectangle(backgroundRect);
                ctx.SetColor(backgroundFill);
                ctx.Fill();

                ctx.Rectangle(backgroundRect);
                ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.__xx_x__x_xx__xx_x_x__x_);
                ctx.SetLineWidth(1);
                ctx.Stroke();
            }

            ctx.Rectangle(foregroundRect);
            ctx.SetColor(foregroundFill);
            ctx.Fill();

            ctx.Rectangle(foregroundRect);
            ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.__xx_x__x_xx__xx_x_x__x_);
            ctx.SetLineWidth(1);
            ctx.Stroke();

            if (CanSwap)
            {
                ctx.SetColor(Colors.Black);

                // With swapRect (22,0,10,10), this draws a curve from (23,2) to (30,9) bending
                // through the corner (30,2), then two short strokes at each end as arrowheads.
                ctx.MoveTo(swapRect.Right - 2 - 7, swapRect.Top + 2);
                var corner = new Point(swapRect.Right - 2, swapRect.Top + 2);
                var arrowEnd = new Point(swapRect.Right - 2, swapRect.Top + 7 + 2);
                ctx.CurveTo(corner, corner, arrowEnd);
                ctx.Stroke();

                ctx.MoveTo(swapRect.Right - 2 - 7, swapRect.Top + 2);
                ctx.LineTo(swapRect.Right - 2 - 7 + 3, swapRect.Top + 2 + 1.5);
                ctx.Stroke();

                ctx.MoveTo(swapRect.Right - 2 - 7, swapRect.Top + 2);
                ctx.LineTo(swapRect.Right - 2 - 7 + 3, swapRect.Top + 2 - 1.5);
                ctx.Stroke();


                ctx.MoveTo(swapRect.Right - 2, swapRect.Top + 7 + 2);
                ctx.LineTo(swapRect.Right - 2 - 1.5, swapRect.Top + 7 + 2 - 3);
                ctx.Stroke();

                ctx.MoveTo(swapRect.Right - 2, swapRect.Top + 7 + 2);
                ctx.LineTo(swapRect.Right - 2 + 1.5, swapRect.Top + 7 + 2 - 3);
                ctx.Stroke();
            }
        }
        /// <summary>
        /// True when no picker has been opened yet, or when the latest one reports its flag.
        /// </summary>
        public bool IsPickerClosed => colorPicker == null || colorPicker.___x___x_x__x______xx_x_;
        void OnColorPicked()
        {
            // The picked value is applied to the side that was recorded when the popup was opened.
            var picked = colorPicker._x__x_x_x___xxxx_xx__x__;
            if (pickingForeground)
            {
                ForegroundColor = picked;
                QueueDraw();
                ForegroundChanged?.Invoke(picked);
            }
            else
            {
                BackgroundColor = picked;
                QueueDraw();
                BackgroundChanged?.Invoke(picked);
            }
        }

        private void OpenColorPicker(bool foreground)
        {
            // The current colour may be null; the fallback always resolves to a concrete colour
            // via the side's default.
            WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___? current;
            WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ fallback;
            if (foreground)
            {
                current = ForegroundColor;
                fallback = ForegroundFallback ?? DefaultForeground;
            }
            else
            {
                current = BackgroundColor;
                fallback = BackgroundFallback ?? DefaultBackground;
            }

            // A new popup is created for every open, and the field keeps only the latest one. The
            // last two arguments differ per side.
            colorPicker = new ColorPickerPopup(this, current, fallback, true, foreground ? -5 : 5, foreground ? -15 : -5);
            colorPicker._xxx___x____xxx__xxxx___ += OnColorPicked;
            colorPicker.Show();
            pickingForeground = foreground;
        }

        /// <summary>
        /// SwapColors passes null to these when a side ends up equal to its default.
        /// </summary>
        public System.Action<WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___?> ForegroundChanged;
        public System.Action<WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___?> BackgroundChanged;

        private void SwapColors()
        {
            if (CanSwap)
            {


                // Unset colours swap as their fallbacks or defaults so the other side gets the
                // concrete colour shown.
                var oldForeground = ForegroundColor ?? ForegroundFallback ?? DefaultForeground;
                var oldBackground = BackgroundColor ?? BackgroundFallback ?? DefaultBackground;

                ForegroundColor = oldBackground;
                BackgroundColor = oldForeground;

                // Example: foreground unset with default black, background red with default white.
                // After the swap the foreground is red and the background black, and neither is
                // cleared because neither equals its own default.
                if (ForegroundColor == DefaultForeground) ForegroundColor = null;
                if (BackgroundColor == DefaultBackground) BackgroundColor = null;

                QueueDraw();
                ForegroundChanged?.Invoke(ForegroundColor);
                BackgroundChanged?.Invoke(BackgroundColor);
            }
        }

        public WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___? ForegroundColor;
        public WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___? ForegroundFallback;
        public WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___? BackgroundColor;

        /// <summary>
        /// Resolves the colour to paint: the explicit value, then the fallback, then
        /// DefaultForeground, each converted for drawing.
        /// </summary>
        private Color foregroundFill
        {
            get
            {
                if (ForegroundColor.HasValue) return _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(ForegroundColor.Value);
                if (ForegroundFallback.HasValue) return _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(ForegroundFallback.Value);
                return _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(DefaultForeground);
            }
        }
        public WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___? BackgroundFallback;
        /// <summary>
        /// These defaults are non-nullable, so fill resolution and SwapColors always end with a
        /// concrete colour.
        /// </summary>
        public WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ DefaultForeground;
        public WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ DefaultBackground;
        private Color backgroundFill
        {
            get
            {
                if (BackgroundColor.HasValue) return _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(BackgroundColor.Value);
                if (BackgroundFallback.HasValue) return _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(BackgroundFallback.Value);
                return _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(DefaultBackground);
            }
        }

        private Xwt.Rectangle backgroundRect;
        private Xwt.Rectangle foregroundRect;
        private Xwt.Rectangle swapRect;
    }
}
