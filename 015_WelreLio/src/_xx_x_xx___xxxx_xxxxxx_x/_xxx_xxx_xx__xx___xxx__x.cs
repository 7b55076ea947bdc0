/*
 * Declares the abstract base for named conditions: a boolean property and a test that evaluates
 * the condition against a window object.
 */
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	using _x___x______xx_xxx_x_____x___;

	public abstract class _xxx_xxx_xx__xx___xxx__x
	{
		#region Properties

		public abstract bool ___x_x_x___xx_xxxxx_x___ { get; }

		#endregion

		#region Methods

		public abstract bool _xxxxxxx______________xx(______xxxxx__x____xxxxxx _x___xx_x__xxx__xxxxx_);

		#endregion
	}
}
