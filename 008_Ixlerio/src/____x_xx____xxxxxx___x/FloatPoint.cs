/*
 * Mutable pair of float coordinates plus an Enabled flag, true by default.
 */
namespace Ixlerio.____x_xx____xxxxxx___x {
	public class FloatPoint {
		public float X;
		public float Y;
		public bool Enabled = true;

	}
}
