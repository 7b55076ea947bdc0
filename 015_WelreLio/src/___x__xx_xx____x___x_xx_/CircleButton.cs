/*
 * A canvas that draws a filled circle at a fixed centre and radius, outlines it in a contrasting
 * color and can add a black diagonal cross. Changing the fill color or the cross flag redraws it.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x__xx_xx____x___x_xx_;

public class CircleButton : Canvas 
{
	private Color _fillColor;
	public Color FillColor {
		get { return _fillColor; }
		set {
			_fillColor = value;
			QueueDraw();
		}
	}

	private bool _showCross;
	public bool ShowCross
	{
		get { return _showCross; }
		set
		{
			// Any change of the flag, on or off, resets the fill to white.
			if ( _showCross == value)
			{
				return;
			}
			
			_showCross = value;
			_fillColor = Colors.White;
			QueueDraw();
		}
	}


	protected double _centerX;
	protected double _centerY;
	protected double _radius;
	public CircleButton (Color color, double radius, double centerX, double centerY)
	{
		FillColor = color;
		_radius = radius;
		
		_centerX = centerX;
		_centerY = centerY;
	}

	protected virtual void DrawButton (Context context, Rectangle bounds)
	{
		// Xwt measures arc angles in degrees, so this draws a full circle.
		context.Arc(_centerX, _centerY, _radius, 0, 360);
		context.SetColor(FillColor);
		context.Fill();

		Xwt.Drawing.Color borderColor =WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.GetContrastingColor(FillColor);
		// The half-unit smaller radius keeps the one-unit outline inside the filled edge.
		context.Arc(_centerX, _centerY, _radius - 0.5, 0, 360);
		context.SetColor(borderColor);
		context.Stroke();

		if (ShowCross)
		{
			// Each arm reaches 2.5 from the centre in both axes, giving two diagonals 5 units wide
			// and 5 units tall.
			double crossSize = 2.5;
			context.MoveTo(new Xwt.Point(_centerX-crossSize, _centerY-crossSize));
			context.LineTo(_centerX+crossSize, _centerY+crossSize);
			context.SetColor(Colors.Black);
			context.Stroke();

			context.MoveTo(new Xwt.Point(_centerX+crossSize, _centerY-crossSize));
			context.LineTo(_centerX-crossSize, _centerY+crossSize);
			context.SetColor(Colors.Black);
			context.Stroke();
		}
	}
	protected override void OnDraw (Context context, Rectangle dirtyRect)
	{
		// DrawButton ignores the rectangle it is given, so the whole button is painted on every
		// redraw.
		DrawButton (context, dirtyRect);
	}
}
