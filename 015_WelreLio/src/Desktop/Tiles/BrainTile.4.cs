/*
 * Draws the small round colour marker shown in a tile's corner. It fills a circle in DotColor and
 * outlines it with a 1-pixel line in the theme's button foreground colour. Setting DotColor queues
 * a redraw, so the new colour shows right away.
 */
using WelreLio.Controls;
using WelreLio.Ui;
using WelreLio.Sys;
using WelreLio.Desktop;
using WelreLio.Rendering;
using WelreLio.Model;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Tiles {
    public partial class BrainTile : Xwt.Canvas {

        private class ColorDot : Canvas {
            Color dotColor;

            public ColorDot() {
            }

            public Color DotColor {
                get {
                    return dotColor;
                }
                set {
                    dotColor = value;
                    QueueDraw();
                }
            }

            protected override void OnDraw(Context context, Rectangle dirtyRect) {
                // Shrinks the bounds by 4 on each side. The 25×25 bounds the tile gives it leave a
                // 17×17 area and a radius of 8.5.
                var area = Bounds.Inflate(-4, -4);
                context.Arc(area.Center.X, area.Center.Y, area.Width / 2, 0, 360);
                context.SetColor(DotColor);
                // FillPreserve keeps the arc path, so the Stroke below outlines the same circle
                // that was filled.
                context.FillPreserve();
                context.SetColor(Theme.ButtonForeground);

                context.SetLineWidth(1);
                context.Stroke();
            }
        }

    }
}
