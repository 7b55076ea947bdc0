/*
 * Adds four private enums with explicit values counting up from zero, and a constructor for a
 * nested partial class that stores one of those enum kinds together with two integers.
 */
namespace Ixlerio._xx_xxx__x_x____x__xx_xx
{
	public partial class _xxxxx_x_x_x_xxx_____xx_
	{
		private enum ______x_x_x_xx_x_x_x_x_x
		{
			___x___xx__xxx__x_xx_x__ =
				0,
			__xx___xxx___x__x_xx_x =
				1,
			_x_xxxxx_____x__xx_x___x =
				2,
			_xx__xxx__xx__x______xxx
				= 3,
			_x___xxxx_xx_xx___xx__x
				= 4
		}

		private enum __xx_xx__x___xxx_x____xx :
			int
		{
			_xx_xxx____xxx___xxxxxx_ =
				0,
			_xxx___xxxx__xxx_xx_x_x_ =
				1,
			__x_x____xx____xx__x_x_ =
				2,
			__x__xxxxx_____x__x___x_ =
				3,
			_xxxx___x_x__xx__xxx__ =
				4,
			_x______xx_xxxx_xx____ =
				5
		}

		private enum _x_xx___x_x_x__x____x : int
		{
			_xxxx__x___x____xx_xxxx_ =
				0,
			_x___xxx______xx_xxx = 1,
			____xx_x____xxx_x_x__x__ =
				2,
			__x__x___xxxxxx_xxx_x___ =
				3,
			_x__x__xxx__x____xx__ =
				4
		}

		private enum _x_xx__x__x____x__xx__xx :
			int
		{
			_x_x___xxxxx___xxxxx____ =
				0,
			__xxxx____xx____xx_x_x =
				1,
			_xx_x_xxx___x__xx__x_ =
				2,
			__x_x____x__x_x__x_ = 3
		}


		private partial class _x_x_xxxx__xx_xx____
		{
			/// <summary>
			/// Copies kind and both integers into the instance as given; an enum value outside the
			/// named members is stored unchanged.
			/// </summary>
			public _x_x_xxxx__xx_xx____(
				__xx_xx__x___xxx_x____xx kind,
				int first,
				int second)
			{
				_xxxx_xx__xx__x_x____x =
					kind;
				_x__xx_xxxx___x__x__xx__ =
					first;
				__xx__xx_x_____x___xx__ =
					second;
			}
		}
	}
}
