/*
 * Hit-tests a segment widened by a tolerance distance. The constructor precomputes a padded
 * bounding box, so far points are rejected cheaply before isPointNearLine does the exact check.
 * Poly also calls isPointNearLine for each edge.
 */
using CoreFx.System.Drawing;
using CoreFx.System.ComponentModel;
using System.Linq;
using CoreFx.System.Windows.Forms;
using WelreLio;

namespace WelreLio.UI.Tutorial {
	using Keys = global::CoreFx.System.Windows.Forms.Keys; // WelreLio.Keys (015 MenuEnablements imports it) would hide it
	public class Line : TriggerArea {
		private Vector2 from, to;
		private float distance;
		private float minX, maxX, minY, maxY;
		private MouseButtons mask;
		public Line(Vector2 from, Vector2 to, float distance, MouseButtons mask = MouseButtons.None) {
			this.from = from;
			this.to = to;
			maxX = System.Math.Max(from.X, to.X) + distance;
			minX = System.Math.Min(from.X, to.X) - distance;
			maxY = System.Math.Max(from.Y, to.Y) + distance;
			minY = System.Math.Min(from.Y, to.Y) - distance;
			this.distance = distance;
			this.mask = mask;
		}
		public bool isPointNearLineInBounds(float line_start_x, float line_start_y, float line_end_x, float line_end_y, float point_x, float point_y, float distance) {
			// The stored box from the constructor is used, not the line arguments, so this fits
			// only the segment this instance was built with.
			if (point_x < minX || point_x > maxX || point_y < minY || point_y > maxY)
				// outside of the line rectangle, return false
				return false;

			return isPointNearLine(line_start_x, line_start_y, line_end_x, line_end_y, point_x, point_y, distance);
		}
		public static bool isPointNearLine(float x1, float y1, float x2, float y2, float px, float py, float distance) {
			float line_a, line_b, line_c;
			float line_length = (float)System.Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
			// Segments whose x values differ by 0.01 or less count as vertical, which avoids a
			// huge or infinite slope; the line is kept as a·x + b·y = c.
			if (x1 - x2 > 0.0100 || x1 - x2 < -0.0100) {
				// Not a straight vertical line
				line_a = (y1 - y2) / (x1 - x2);
				line_b = -1;
				line_c = line_a * x1 - y1;
			} else {
				// Is a straight vertical line
				line_a = 1;
				line_b = 0;
				line_c = x1;
			}

			// Distance from the point to the infinite line
			if (System.Math.Abs((float)((line_a * px + line_b * py - line_c) / System.Math.Sqrt(line_a * line_a + line_b * line_b))) <= distance) {
				// Close enough. Now check whether the point lies between the line end points.
				float perpendicular_point_x1_dist = (float)System.Math.Sqrt((px - x1) * (px - x1) + (py - y1) * (py - y1));
				float perpendicular_point_x2_dist = (float)System.Math.Sqrt((px - x2) * (px - x2) + (py - y2) * (py - y2));
				if ((perpendicular_point_x1_dist > line_length) || (perpendicular_point_x2_dist > line_length)) {
					return false;
				} else {
					return true;
				}
			} else {
				return false;
			}
		}
		public override bool ContainsPoint(Vector2 mouse, MouseButtons button, Keys? modifiers) {
			if ((mask != MouseButtons.None) && button != mask)
				return false;

			return isPointNearLineInBounds(from.X, from.Y, to.X, to.Y, mouse.X, mouse.Y, distance);
		}
	}
}
