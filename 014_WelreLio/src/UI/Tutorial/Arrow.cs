/*
 * Hit-tests a ring sector around a location. The sector lies between an inner radius and an outer
 * length and spans a sweep from a start angle. ContainsPoint checks the button, then the distance,
 * then the angle through IsAngleBetween.
 */
using CoreFx.System.Drawing;
using CoreFx.System.ComponentModel;
using CoreFx.System.Windows.Forms;
using WelreLio;

namespace WelreLio.UI.Tutorial {
	using Keys = global::CoreFx.System.Windows.Forms.Keys; // WelreLio.Keys (015 MenuEnablements imports it) would hide it
	public class Arrow : TriggerArea {
		private MouseButtons _mask;
		private float _innerRadius;
		private float _length;
		private float _angle;
		private float _sweep;
		private Vector2 _location;

		public Arrow(Vector2 location, float innerRadius, float length, float angle, float sweep, MouseButtons mask = MouseButtons.None) {
			_innerRadius = innerRadius;
			_length = length;
			_angle = angle;
			// One turn is added to a negative start, so -π/2 becomes 3π/2, the same [0, 2π) range
			// that ContainsPoint gives mouse angles.
			if (_angle < 0)
				_angle += (float)(System.Math.PI * 2);
			_sweep = sweep;
			_location = location;
			_mask = mask;
		}

		public override bool ContainsPoint(Vector2 mouse, MouseButtons button, Keys? modifiers) {
			if ((_mask != MouseButtons.None) && button != _mask)
				return false;

			double dx = mouse.X - _location.X;
			double dy = mouse.Y - _location.Y;
			double distanceSquared = dx * dx + dy * dy;
			if (distanceSquared < _innerRadius * _innerRadius)
				return false;
			if (distanceSquared > _length * _length)
				return false;

			double mouseAngle = System.Math.Atan2(dy, dx);
			if (mouseAngle < 0)
				mouseAngle += System.Math.PI * 2;
			return IsAngleBetween(mouseAngle, _angle, _sweep);
		}

		public static bool IsAngleBetween(double angle, double start, double sweep) {
			// Testing angle+2π as well catches sectors that cross zero. Start 6.0 with sweep 0.6
			// ends at 6.6, so a mouse angle of 0.1 fails directly but its 6.38 passes.
			double wrapped = angle + System.Math.PI * 2;
			double end = start + sweep;
			return start < angle && angle < end || start < wrapped && wrapped < end;
		}
	}
}
