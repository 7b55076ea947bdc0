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
			public double GlobalAlpha = 1;
			public double TranslateX, TranslateY, Rotation;
			public State Clone () => (State)MemberwiseClone ();
		}

		State state = new State ();
		readonly Stack<State> saved = new Stack<State> ();

		public Context ()
		{
		}

		public Color CurrentColor => state.Color;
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

		public void Rotate (double angle) => state.Rotation += angle;

		public void Fill () => ClearPath ();
		public void FillPreserve ()
		{
		}
		public void Stroke () => ClearPath ();
		public void Clip () => ClearPath ();

		public void DrawTextLayout (TextLayout layout, double x, double y)
		{
		}

		public void DrawImage (Image img, double x, double y)
		{
		}

		public void DrawImage (Image img, double x, double y, double alpha)
		{
		}

		public void DrawImage (Image img, double x, double y, double width, double height)
		{
		}
		public void DrawImage (Image img, double x, double y, double width, double height, double alpha)
		{
		}
		public void DrawImage (Image img, Rectangle rect, double alpha) => DrawImage (img, rect.X, rect.Y, rect.Width, rect.Height);
		public void DrawImage (Image img, Rectangle srcRect, Rectangle destRect)
		{
		}
	}

	/// <summary>A path being built: keeps the current point and whether it holds any segment.</summary>
	public class DrawingPath : IDisposable
	{
		Point current;
		bool hasPath;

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

		public void Arc (double xc, double yc, double radius, double angle1, double angle2)
			=> MoveTo (xc + radius * Math.Cos (angle2 * Math.PI / 180), yc + radius * Math.Sin (angle2 * Math.PI / 180));

		public void Rectangle (double x, double y, double width, double height) => MoveTo (x, y);
		public void Rectangle (Rectangle rectangle) => Rectangle (rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);

		public void RoundRectangle (double x, double y, double width, double height, double radius) => MoveTo (x, y);
		public void RoundRectangle (Rectangle rectangle, double radius) => RoundRectangle (rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, radius);

		public virtual void Dispose ()
		{
		}
	}
}
