/*
 * Draws a link marker as the base marker background with a thin horizontal line across its
 * vertical middle, using the marker highlight colour and an empty caption.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    public class LinkMarkerCanvas : MarkerCanvas
    {
        public LinkMarkerCanvas() : base(ThemeColors.MarkerBackground, MarkerStyle.Link, null, null, null, false)
        {
            Caption = "";

            HighlightColor = ThemeColors.MarkerHighlight;
        }

        protected override void OnDraw(Context context, Rectangle bounds)
        {
            DrawBackground(context);
            context.SetColor(LineColor);
            context.SetLineWidth(0.5);
            // With height 20 and top 0, the line runs at y = 10 across the full width.
            context.MoveTo(bounds.Left, bounds.Top + bounds.Height / 2);
            context.LineTo(bounds.Right, bounds.Top + bounds.Height / 2);
            context.Stroke();
        }
    }
}
