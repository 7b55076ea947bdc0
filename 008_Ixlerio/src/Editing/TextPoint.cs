/*
 * Holds a float X/Y point and whether it is visible, defaulting to visible.
 */
namespace Ixlerio.Editing
{
	public class TextPoint
	{
		public float X;

		public float Y;

		public bool Visible = true;
	}
}
