/*
 * Hit-tests a circle of radius size around a point, optionally limited to one mouse button and one
 * modifier combination.
 */
using CoreFx.System.ComponentModel;
using CoreFx.System.Windows.Forms;
using CoreFx.System.Drawing;

namespace WelreLio.UI.Tutorial {
	using Keys = global::CoreFx.System.Windows.Forms.Keys; // WelreLio.Keys (015 MenuEnablements imports it) would hide it
	public class Cross : TriggerArea {
		private Vector2 _location;
		private float _size;
		private MouseButtons _mask;
		private Keys? _modifiers;

		public Cross(Vector2 location, float size, MouseButtons mask = MouseButtons.None, Keys? modifiers = null) {
			_location = location;
			_size = size;
			_mask = mask;
			_modifiers = modifiers;
		}

		public override bool ContainsPoint(Vector2 mouse, MouseButtons button, Keys? modifiers) {
			// When a modifier is set, the caller's value must equal it exactly, so a null argument
			// or extra keys reject the point.
			if (_modifiers.HasValue && _modifiers != modifiers)
				return false;
			if ((_mask != MouseButtons.None) && button != _mask)
				return false;
			float dx = mouse.X - _location.X;
			float dy = mouse.Y - _location.Y;
			return dx * dx + dy * dy < _size * _size;
		}
	}
}
