/*
 * Spinner control that records its start time and passes OnTick to a WindowManager method; each
 * tick only queues a redraw. OnDraw turns elapsed time into a fraction of one revolution and draws
 * SpokeCount spokes of rising opacity rotated by it. Dispose passes the same handler to another
 * WindowManager method.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio;
using WelreLio.Base;
using WelreLio.ClientClasses;

namespace WelreLio.____xxxxx_x_xxx___x__x_;

public class Spinner : Canvas
{
    public double RevolutionSeconds = 3;

    public Color SpokeColor = Xwt.Drawing.Colors.Black;

    public int SpokeCount = 12;

    DateTime startTime;
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        ___x__x___xxx__xxxx_____.WindowManager._xx__x__x_x___xxx_x_xx(OnTick);
    }
    private void OnTick(object sender, EventArgs e)
    {
        QueueDraw();
    }
    public Spinner()
    {
        startTime = DateTime.Now;
        ___x__x___xxx__xxxx_____.WindowManager.__xxxxx__xxx__x_x____x_x(OnTick);

        WidthRequest = 20;
        HeightRequest = 20;
        if (___x__x___xxx__xxxx_____.____xxxxx_____x_xxxx_)
        {
            SpokeColor = Xwt.Drawing.Colors.White;
        }
    }
    protected override void OnDraw(Context ctx, Rectangle dirtyRect)
    {
        // With the default 3-second revolution, 4500 ms elapsed gives 4500 % 3000 = 1500, so
        // progress is 0.5 and the spinner turns 180 degrees.
        var progress = (
      (DateTime.Now - startTime).TotalMilliseconds
      % (RevolutionSeconds * 1000))
      / (RevolutionSeconds * 1000);

        DrawSpinner(ctx, Bounds, progress);
    }
    void DrawSpinner(Context ctx, Rectangle area, double progress)
    {
        var size = Math.Min(area.Height, area.Width);
        ctx.SetLineWidth(size / 10);
        ctx.Translate(area.Center);
        ctx.Rotate(progress * 360);

        for (int i = 0; i < SpokeCount; i++)
        {
            // Rotations add up by 360 / SpokeCount per spoke. With 12 spokes, alpha climbs from
            // 0.25 to 0.25 + 0.0625·11 = 0.9375 around the circle, giving the fading tail.
            ctx.SetColor(SpokeColor.WithAlpha(0.25 + (0.75 / SpokeCount) * i));
            ctx.Rotate(360.0 / SpokeCount);
            ctx.MoveTo(size * 0.20, 0);
            ctx.LineTo(size * 0.45, 0);
            ctx.Stroke();
        }
    }
}
