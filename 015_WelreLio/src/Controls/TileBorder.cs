/*
 * Draws a tile outline in four steps: a 2-unit rectangle around the bounds in the corner color;
 * filled pieces in that color at the bottom-left, top-left and top-right corners, covering the
 * area outside each rounded corner; then a rounded outline inset by half a line width. That
 * outline is stroked solid in the border color, or dashed in the selected color when the tile is
 * selected. Its bottom-right corner is square, because ClosePath joins the top-right arc straight
 * back to the start point. Colors, radius and selection are fixed at construction.
 */
using WelreLio.Common;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Controls
{
	public class TileBorder : Canvas
	{
		private double _cornerRadius;
		private Color _cornerColor;
		private Color _borderColor;
		private Color _selectedBorderColor;
		private bool _isSelected;

		public TileBorder(double cornerRadius, Color cornerColor, Color borderColor, Color selectedBorderColor, bool isSelected)
		{
			_cornerRadius = cornerRadius;
			_cornerColor = cornerColor;
			_borderColor = borderColor;
			_selectedBorderColor = selectedBorderColor;
			_isSelected = isSelected;
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			double lineWidth = 1.0;
			double outerLineWidth = 2.0;
			double halfLine = lineWidth * 0.5;
			_ = AppSettings.DisplayScale;
			ctx.SetColor(_cornerColor);
			ctx.SetLineWidth(outerLineWidth);
			ctx.Rectangle(base.Bounds);
			ctx.Stroke();
			ctx.SetColor(_cornerColor);
			ctx.SetLineWidth(lineWidth);
			// Each corner piece runs from the bounds corner along one edge, around a quarter arc
			// of _cornerRadius and back to the corner; FillPreserve keeps the path so the same
			// shape is also stroked.
			ctx.MoveTo(0.0, base.Bounds.Height);
			ctx.LineTo(_cornerRadius, base.Bounds.Height);
			ctx.Arc(_cornerRadius, base.Bounds.Height - _cornerRadius, _cornerRadius, 90.0, 180.0);
			ctx.LineTo(0.0, base.Bounds.Height - _cornerRadius);
			ctx.ClosePath();
			ctx.FillPreserve();
			ctx.Stroke();
			ctx.MoveTo(0.0, 0.0);
			ctx.LineTo(0.0, _cornerRadius);
			ctx.Arc(_cornerRadius, _cornerRadius, _cornerRadius, 180.0, 270.0);
			ctx.LineTo(_cornerRadius, 0.0);
			ctx.ClosePath();
			ctx.FillPreserve();
			ctx.Stroke();
			ctx.MoveTo(base.Bounds.Width, 0.0);
			ctx.LineTo(base.Bounds.Width - _cornerRadius, 0.0);
			ctx.Arc(base.Bounds.Width - _cornerRadius, _cornerRadius, _cornerRadius, 270.0, 0.0);
			ctx.LineTo(base.Bounds.Width, _cornerRadius);
			ctx.ClosePath();
			ctx.FillPreserve();
			ctx.Stroke();
			// Starting at the bottom-right, the path goes left, up and right through three quarter
			// arcs; the half-line inset keeps the 1-unit stroke inside the bounds.
			ctx.MoveTo(base.Bounds.Width - halfLine, base.Bounds.Height - halfLine);
			ctx.LineTo(_cornerRadius + halfLine, base.Bounds.Height - halfLine);
			ctx.Arc(_cornerRadius + halfLine, base.Bounds.Height - halfLine - _cornerRadius, _cornerRadius, 90.0, 180.0);
			ctx.LineTo(halfLine, _cornerRadius + halfLine);
			ctx.Arc(_cornerRadius + halfLine, _cornerRadius + halfLine, _cornerRadius, 180.0, 270.0);
			ctx.LineTo(base.Bounds.Width - halfLine - _cornerRadius, halfLine);
			ctx.Arc(base.Bounds.Width - halfLine - _cornerRadius, _cornerRadius + halfLine, _cornerRadius, 270.0, 0.0);
			ctx.ClosePath();
			if (_isSelected)
			{
				ctx.SetColor(_selectedBorderColor);
				ctx.SetLineWidth(lineWidth);
				// Dashes of 5 units on and 5 units off; the empty array in the other branch gives
				// a solid line.
				ctx.SetLineDash(0.0, new double[2] { 5.0, 5.0 });
			}
			else
			{
				ctx.SetColor(_borderColor);
				ctx.SetLineWidth(lineWidth);
				ctx.SetLineDash(0.0, new double[0]);
			}
			ctx.Stroke();
		}
	}
}
