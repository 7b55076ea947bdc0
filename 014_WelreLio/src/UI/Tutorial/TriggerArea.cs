/*
 * Base type for hit regions: subclasses answer ContainsPoint for a mouse position, button and
 * modifiers, and callers can attach Hollow and Tag.
 */
using CoreFx.System.Drawing;
using CoreFx.System.Windows.Forms;

namespace WelreLio.UI.Tutorial {
	using Keys = global::CoreFx.System.Windows.Forms.Keys; // WelreLio.Keys (015 MenuEnablements imports it) would hide it
	public abstract class TriggerArea {
		public abstract bool ContainsPoint(Vector2 point, MouseButtons button, Keys? modifiers);

		public bool Hollow { get; set; }

		public object Tag { get; set; }

		protected TriggerArea() {
		}
	}
}
