/*
 * Draws a spinner of CellCount radial strokes that fade in from 0.25 opacity. The whole spinner is
 * rotated by a phase taken from the time elapsed since construction. It redraws whenever the
 * window manager reports a thought-type editing status change, and it unsubscribes from that event
 * on disposal. The strokes turn white when dark mode is on at construction.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.XwtTools;

namespace WelreLio.GuiComponents;

public class PolygonButton: Canvas {
    private DateTime _startTime;

    protected override void Dispose(bool disposing) {
        base.Dispose(disposing);
        XwtApp.WindowManager.ThoughtTypeEditingStatusChanged -=new EventHandler(ThoughtTypeChangedStatusChanged);
    }

    private void ThoughtTypeChangedStatusChanged(object sender, EventArgs args) {
        base.QueueDraw();
    }

    public double spinnerInterval = 3.0;
    public Color SpinnerColor = Colors.Black;
    public int CellCount = 12;


    public PolygonButton() {
        _startTime = DateTime.Now;
        XwtApp.WindowManager.ThoughtTypeEditingStatusChanged +=new EventHandler(ThoughtTypeChangedStatusChanged);
        base.WidthRequest = 20.0;
        base.HeightRequest = 20.0;
        if (XwtApp.DarkModeEnabled) {
            SpinnerColor = Colors.White;
        }
    }

    protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
        // Phase in [0, 1) within one spinnerInterval period; e.g. 4500 ms elapsed with a 3 s
        // interval gives 4500 % 3000 = 1500, 1500 / 3000 = 0.5, so a half turn.
        double timeOffset = (DateTime.Now - _startTime).TotalMilliseconds % (spinnerInterval * 1000) / (spinnerInterval * 1000);
        DrawPolygon(ctx, base.Bounds, timeOffset);

    }

    private void DrawPolygon(Context context, Rectangle frame, double timeOffset) {
        double frameMinWidth = Math.Min(frame.Height, frame.Width);
        // Sizes derive from the shorter side, so the spinner stays round in a non-square frame;
        // lines are a tenth of that side.
        context.SetLineWidth(frameMinWidth / 10);
        context.Translate(frame.Center);
        context.Rotate(timeOffset * 360.0);
        for (int i = 0; i < CellCount; i++) {
        
            // Opacity rises by 0.75 / CellCount per stroke; with 12 cells it goes from 0.25 to
            // 0.25 + 11 × 0.0625 = 0.9375.
            context.SetColor(SpinnerColor.WithAlpha(0.25 +  0.75 / CellCount * (double)i));
            // Rotation accumulates on the context, so each stroke sits one cell step further round
            // than the last.
            context.Rotate(360.0 / CellCount);
            // Each stroke spans 20% to 45% of the shorter side out from the centre, leaving a
            // hollow middle.
            context.MoveTo((double) frameMinWidth * 0.2, 0.0);
            context.LineTo((double) frameMinWidth * 0.45, 0.0);
            context.Stroke();
        }
    }
}
