/*
 * Draws a plain text row with the same mid-height beam as entity rows, and the text right-aligned
 * against a fixed column on a half-transparent rounded box. It has no entity, role or icon, so
 * everything it draws comes from the constructor arguments.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Controls
{
    public class LabelRow : StartPageRow
    {
        private const double FontSize = 11;
        private const int TextRight = 35;

        private double _beamWidth;
        private string _text;
        private Color _labelColor;

        public LabelRow(string text, int thickness, Color color)
            : base(ItemKind.Label, ItemRole.None, null, null, null, null, false)
        {
            _beamWidth = WelreLio.Core.LineMetrics.WidthFor(thickness);
            _text = text;
            color.Alpha = 0.5f;
            _labelColor = color;
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            BeginDraw(ctx);

            // beam (active tab indicator thing)
            ctx.MoveTo(Bounds.Left, Bounds.Top + Bounds.Height / 2);
            ctx.LineTo(Bounds.Right, Bounds.Top + Bounds.Height / 2);
            ctx.SetLineWidth(_beamWidth);
            ctx.SetColor(BeamColor);
            ctx.Stroke();

            // text
            TextLayout layout = new TextLayout();
            layout.Font = layout.Font.WithSize(FontSize);
            layout.Text = _text;
            Size size = layout.GetSize();
            // The text ends 5 units left of TextRight: a 20-wide text gets x = 35 - 25 = 10 and
            // spans 10 to 30, and text wider than 30 starts at a negative x.
            var x = TextRight - (size.Width + 5);
            var y = Bounds.Height * 0.5 - size.Height * 0.5;

            ctx.SetColor(_labelColor);
            ctx.RoundRectangle(x - 2, y - 1, size.Width + 4,
                size.Height + 2, 4);
            ctx.Fill();

            ctx.SetColor(TextColor);
            ctx.DrawTextLayout(layout, x, y);
            layout.Dispose();

            EndDraw(ctx);
        }
    }
}
