/*
 * Hit-tests a rectangle, with rounded corners when a radius is given, and optionally only for one
 * mouse button.
 */
using System;
using CoreFx.System.ComponentModel;
using CoreFx.System.Windows.Forms;
using CoreFx.System.Drawing;
using WelreLio.Core;
using Rectangle = CoreFx.System.Drawing.Rectangle;

namespace WelreLio.UI.Tutorial {
	using Keys = global::CoreFx.System.Windows.Forms.Keys; // WelreLio.Keys (015 MenuEnablements imports it) would hide it
	public class Box : TriggerArea {
		private float radius;
		private Rectangle box;
		private MouseButtons mask;
		public Box(Rectangle box, float radius) : base() { this.box = box; this.radius = radius; this.mask = MouseButtons.None; }
		public Box(Rectangle box, float radius, MouseButtons mask) : base() { this.box = box; this.radius = radius; this.mask = mask; }

		/// <summary>
		/// Narrows the two doubles to a float Vector2.
		/// </summary>
		public static Vector2 ToVector(double x, double y) {
			return new Vector2((float)x, (float)y);
		}

		public override bool ContainsPoint(Vector2 point, MouseButtons button, Keys? modifiers) {
			// MouseButtons.None, which the two-argument constructor sets, accepts any button; any
			// other mask passes only an exact match.
			if ((mask != MouseButtons.None) && button != mask)
				return false;

			// A zero radius skips the rounded test and uses plain rectangle containment.
			if (radius == 0)
				return box.Contains(point);

			return CoreSys.Geometry.RoundedRectangleContains(box, point, radius, false);
		}

	}
}
