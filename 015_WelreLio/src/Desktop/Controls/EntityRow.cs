/*
 * Draws one start-page row for an entity: a horizontal beam across the middle, a tinted rounded
 * label with the title, and an icon at the left edge. The constructor picks the icon from the role
 * and converts the thickness to a beam width once, so drawing only reads stored fields. The
 * drawing steps run between BeginDraw and EndDraw in a fixed back-to-front order.
 */
using WelreLio.Core.Entities;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Controls
{
    public class EntityRow : StartPageRow
    {
        private double _beamWidth;
        private Image _icon;
        private Color _labelColor;

        public EntityRow(int thickness, ItemRole role, Color color, ISearchableEntity entity)
            : base(ItemKind.Entity, role, entity, null, null, null, false)
        {
            // Highlighted rows get the highlight icon, and every other role gets the flag icon,
            // which DrawIcon paints only when the row is flagged.
            if (Role == ItemRole.Highlighted)
            {
                _icon = HighlightIcon;
            }
            else
            {
                _icon = FlagIcon;
            }

            _beamWidth = WelreLio.Core.LineMetrics.WidthFor(thickness);
            // At half alpha the beam shows through the label background.
            color.Alpha = 0.5f;
            _labelColor = color;
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            BeginDraw(ctx);

            // The beam is drawn first so the label box and icon paint over it.
            DrawBeam(ctx);

            DrawLabel(ctx);

            DrawIcon(ctx);

            EndDraw(ctx);
        }

        private void DrawIcon(Context ctx)
        {
            // flag icon
            if (Role == ItemRole.Highlighted || IsFlagged)
            {
                ctx.DrawImage(_icon, 0, (Bounds.Height - _icon.Height) / 2, 1);
            }
        }

        private void DrawBeam(Context ctx)
        {
            // beam (active tab indicator thing)
            ctx.MoveTo(Bounds.Left, Bounds.Top + Bounds.Height / 2);
            ctx.LineTo(Bounds.Right, Bounds.Top + Bounds.Height / 2);
            ctx.SetLineWidth(_beamWidth);
            ctx.SetColor(BeamColor);
            ctx.Stroke();
        }

        private void DrawLabel(Context ctx)
        {
            // text
            TextLayout layout = new TextLayout()
            {
                Font = Font.WithSize(13),
                Text = Title
            };
            Size size = layout.GetSize();
            var x = 21;
            var y = Bounds.Height * 0.5 - size.Height * 0.5;

            ctx.SetColor(_labelColor);
            // The box is padded 2 units on each side and 1 above and below, so a 40 by 16 title
            // gives a 44 by 18 box at x = 19.
            ctx.RoundRectangle(x - 2, y - 1,
                size.Width + 4, size.Height + 2, 4);
            ctx.Fill();

            ctx.SetColor(TextColor);
            ctx.DrawTextLayout(layout, x, y);
            layout.Dispose();
        }
    }
}
