/*
 * A condition tagged "BrainVisible" that holds when the given window and its member are both
 * non-null; it overrides the base property to always return true.
 */
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	using _x___x______xx_xxx_x_____x___;
	using _xx_x__xx___xxx__xxx__x_;
	using WelreLio._xx_x__xx___xxx__xxx__x_;
	using WelreLio._xx_xx_x__xxxxx_x____xx;
	using WelreLio._xxx_x_x___xx__xx__x__x__;

	[___xxx_xxxxxxxx___xxx_("BrainVisible")]
	public class _x_x_xx_xxx_xxx_x_____xx : _xxx_xxx_xx__xx___xxx__x
	{
		#region Properties

		public override bool ___x_x_x___xx_xxxxx_x___ => true;

		#endregion

		#region Methods

		public override bool _xxxxxxx______________xx(______xxxxx__x____xxxxxx _x___xx_x__xxx__xxxxx_) => _x___xx_x__xxx__xxxxx_ != null && _x___xx_x__xxx__xxxxx_._xxx_x__x___x_x_________ != null;

		#endregion
	}
}
