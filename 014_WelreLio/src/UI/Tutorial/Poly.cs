/*
 * Hit-tests the outline of a four-point polygon. A bounding box padded by Margin rejects far
 * points first, and then a point hits when it is within 3 units of an edge.
 */
using CoreFx.System.Drawing;
using System.Collections.Generic;
using System.Linq;
using CoreFx.System.Windows.Forms;
using WelreLio.Core;
using Rectangle = CoreFx.System.Drawing.Rectangle;

namespace WelreLio.UI.Tutorial {
	using Keys = global::CoreFx.System.Windows.Forms.Keys; // WelreLio.Keys (015 MenuEnablements imports it) would hide it
	public class Poly : TriggerArea {
		public List<Vector2> Points;
		private Rectangle bounds;
		private const float Margin = 4f;
		public Poly(Vector2[] poly) {
			// Only the first four points are read, so the array must hold at least four.
			float minX = Core.MathHelper.Min(poly[0].X, poly[1].X, poly[2].X, poly[3].X);
			float maxX = Core.MathHelper.Max(poly[0].X, poly[1].X, poly[2].X, poly[3].X);
			float minY = Core.MathHelper.Min(poly[0].Y, poly[1].Y, poly[2].Y, poly[3].Y);
			float maxY = Core.MathHelper.Max(poly[0].Y, poly[1].Y, poly[2].Y, poly[3].Y);
			bounds = new Rectangle(minX - Margin, minY - Margin, maxX - minX + 2 * Margin, maxY - minY + 2 * Margin);
			Points = CoreSys.Geometry.PoligonCw(poly).ToList();
		}
		public override bool ContainsPoint(Vector2 mouse, MouseButtons button, Keys? modifiers) {
			if (!bounds.Contains(mouse))
				return false;
			// Consecutive entries are paired, so a closing edge from the last point to the first
			// is tested only if the list from PoligonCw ends with the first point again.
			for (int i = 0; i < Points.Count - 1; i++) {
				Vector2 start = Points[i];
				Vector2 end = Points[i + 1];
				if (Line.isPointNearLine(start.X, start.Y, end.X, end.Y, mouse.X, mouse.Y, 3))
					return true;
			}
			return false;
		}
	}
}
