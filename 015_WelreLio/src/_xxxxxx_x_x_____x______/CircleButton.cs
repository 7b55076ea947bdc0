/*
 * Canvas that paints a filled circle with a one-pixel contrasting outline and, when ShowCross is
 * on, a black cross of two diagonal strokes at its centre. Centre and radius are fixed at
 * construction, and setting FillColor or ShowCross queues a redraw.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxx_x_x_____x______;

public class CircleButton : Canvas {
	private Color _fillColor;
	private bool _showCross;
	protected double _centerX;
	protected double _centerY;
	protected double _radius;

	public Color FillColor {
		get => _fillColor;
		set {
			_fillColor = value;
			QueueDraw();
		}
	}

	public bool ShowCross {
		get => _showCross;
		set {
			if (_showCross == value)
				return;
			_showCross = value;
			// Turning the cross on or off also resets the fill to white, replacing any earlier
			// FillColor.
			_fillColor = Colors.White;
			QueueDraw();
		}
	}

	public CircleButton(Color fillColor, double radius, double centerX, double centerY)
	{
		FillColor = fillColor;
		_radius = radius;
		_centerX = centerX;
		_centerY = centerY;
	}

	protected virtual void DrawButton(Context context, Rectangle bounds)
	{
		context.Arc(_centerX, _centerY, _radius, 0, 360);
		context.SetColor(FillColor);
		context.Fill();

		Color outline = WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.GetContrastingColor(FillColor);
		// Half a pixel inside the radius so the one-pixel outline stays within the disc's edge.
		context.Arc(_centerX, _centerY, _radius - 0.5, 0, 360);
		context.SetColor(outline);
		context.Stroke();

		if (ShowCross) {
			// Each arm reaches 2.5 from the centre, so the cross fits a 5 by 5 square.
			double arm = 2.5;
			context.MoveTo(new Point(_centerX - arm, _centerY - arm));
			context.LineTo(_centerX + arm, _centerY + arm);
			context.SetColor(Colors.Black);
			context.Stroke();
			context.MoveTo(new Point(_centerX + arm, _centerY - arm));
			context.LineTo(_centerX - arm, _centerY + arm);
			context.SetColor(Colors.Black);
			context.Stroke();
		}
	}

	protected override void OnDraw(Context context, Rectangle dirtyRect)
	{
		DrawButton(context, dirtyRect);
	}
}
