/*
 * Immutable record of an index, position, length and orientation, all set once by the constructor
 * and exposed as public readonly fields.
 */
namespace WelreLio.Popups
{
	public class LayoutSlot
	{
		public readonly int Index;
		public readonly float Position;
		public readonly float Length;
		public readonly Ixlerio._x_xxxx___x____x__xx_x__.__x___x____xx______x_x_ Orientation;
		public LayoutSlot(
			int index,
			float position,
			float length,
			Ixlerio._x_xxxx___x____x__xx_x__.__x___x____xx______x_x_ orientation)
		{
			Index = index;
			Position = position;
			Length = length;
			Orientation = orientation;
		}
	}
}
