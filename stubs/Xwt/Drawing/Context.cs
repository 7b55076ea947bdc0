// Stand-in for the Xwt UI toolkit (headless): a drawing context that keeps its state (colour, line, transform, path point) and draws nothing.
using System;
using System.Collections.Generic;

namespace Xwt.Drawing
{
	public class Context : DrawingPath
	{
		sealed class State
		{
			public Color Color = Colors.Black;
			public double LineWidth = 1;
			public double[] Dash = Array.Empty<double> ();
			public double DashOffset;
			public Font Font = Font.SystemFont;
			public double GlobalAlpha = 1;
			public double TranslateX, TranslateY, ScaleX = 1, ScaleY = 1, Rotation;
			public State Clone () => (State)MemberwiseClone ();
		}

		State state = new State ();
		readonly Stack<State> saved = new Stack<State> ();

		public Context ()
		{
		}

		public double ScaleFactor { get; set; } = 1;

		public Color CurrentColor => state.Color;
		public double LineWidth => state.LineWidth;
		public Font Font { get => state.Font; set => state.Font = value; }
		public double GlobalAlpha { get => state.GlobalAlpha; set => state.GlobalAlpha = value; }

		public void Save () => saved.Push (state.Clone ());

		public void Restore ()
		{
			if (saved.Count > 0)
				state = saved.Pop ();
		}

		public void SetColor (Color color) => state.Color = color;
		public void SetLineWidth (double width) => state.LineWidth = width;

		public void SetLineDash (double offset, params double[] pattern)
		{
			state.DashOffset = offset;
			state.Dash = pattern ?? Array.Empty<double> ();
		}

		public void Translate (double tx, double ty)
		{
			state.TranslateX += tx;
			state.TranslateY += ty;
		}

		public void Translate (Point p) => Translate (p.X, p.Y);

		public void Scale (double sx, double sy)
		{
			state.ScaleX *= sx;
			state.ScaleY *= sy;
		}

		public void Rotate (double angle) => state.Rotation += angle;

		public void Fill () => ClearPath ();
		public void FillPreserve ()
		{
		}
		public void Stroke () => ClearPath ();
		public void StrokePreserve ()
		{
		}
		public void Clip () => ClearPath ();

		public void DrawTextLayout (TextLayout layout, double x, double y)
		{
		}

		public void DrawTextLayout (TextLayout layout, Point location) => DrawTextLayout (layout, location.X, location.Y);

		public void DrawImage (Image img, double x, double y)
		{
		}

		public void DrawImage (Image img, double x, double y, double alpha)
		{
		}

		public void DrawImage (Image img, Point location) => DrawImage (img, location.X, location.Y);
		public void DrawImage (Image img, double x, double y, double width, double height)
		{
		}
		public void DrawImage (Image img, double x, double y, double width, double height, double alpha)
		{
		}
		public void DrawImage (Image img, Rectangle rect) => DrawImage (img, rect.X, rect.Y, rect.Width, rect.Height);
		public void DrawImage (Image img, Rectangle rect, double alpha) => DrawImage (img, rect.X, rect.Y, rect.Width, rect.Height);
		public void DrawImage (Image img, Rectangle srcRect, Rectangle destRect)
		{
		}
		public void DrawImage (Image img, Rectangle srcRect, Rectangle destRect, double alpha)
		{
		}
	}

	/// <summary>A path being built: keeps the current point and whether it holds any segment.</summary>
	public class DrawingPath : IDisposable
	{
		Point current;
		bool hasPath;

		public Point CurrentPoint => current;
		public bool HasPath => hasPath;

		internal void ClearPath () => hasPath = false;

		public void ClosePath ()
		{
		}

		public void MoveTo (double x, double y)
		{
			current = new Point (x, y);
			hasPath = true;
		}

		public void MoveTo (Point p) => MoveTo (p.X, p.Y);
		public void LineTo (double x, double y) => MoveTo (x, y);
		public void LineTo (Point p) => MoveTo (p.X, p.Y);
		public void CurveTo (double x1, double y1, double x2, double y2, double x3, double y3) => MoveTo (x3, y3);
		public void CurveTo (Point p1, Point p2, Point p3) => MoveTo (p3.X, p3.Y);

		public void Arc (double xc, double yc, double radius, double angle1, double angle2)
			=> MoveTo (xc + radius * Math.Cos (angle2 * Math.PI / 180), yc + radius * Math.Sin (angle2 * Math.PI / 180));

		public void Rectangle (double x, double y, double width, double height) => MoveTo (x, y);
		public void Rectangle (Rectangle rectangle) => Rectangle (rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
		public void Rectangle (Point p, double width, double height) => Rectangle (p.X, p.Y, width, height);

		public void RoundRectangle (double x, double y, double width, double height, double radius) => MoveTo (x, y);
		public void RoundRectangle (Rectangle rectangle, double radius) => RoundRectangle (rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, radius);
		public void RoundRectangle (Point p, double width, double height, double radius) => RoundRectangle (p.X, p.Y, width, height, radius);

		public virtual void Dispose ()
		{
		}
	}
}
