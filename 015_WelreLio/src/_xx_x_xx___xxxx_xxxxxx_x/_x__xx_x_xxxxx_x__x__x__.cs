/*
 * A condition tagged "LinkFocused" that holds when the given window and its member are present and
 * the active user's active item has an active link. Its overriding property always returns true.
 */
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	using _x_x_x__x_xx__x_x_xx_xx__;
	using _x___x______xx_xxx_x_____x___;
	using _xxx_xx___xx___xx__xxxx_;
	using _xx_x__xx___xxx__xxx__x_;
	using SkiaSharp;
	using WelreLio._xx_____xxx_xx__x_xxxx_;
	using WelreLio._xx_x__xx___xxx__xxx__x_;
	using WelreLio._xx_x__xx_x___x_x__x_xxxx;
	using WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_;
	using WelreLio._xx_xx_x__xxxxx_x____xx;
	using WelreLio._xxx_x_x___xx__xx__x__x__;
	using Xwt;

	[___xxx_xxxxxxxx___xxx_("LinkFocused")]
	public class _x__xx_x_xxxxx_x__x__x__ : _xxx_xxx_xx__xx___xxx__x
	{
		#region Properties

		public override bool ___x_x_x___xx_xxxxx_x___ => true;

		#endregion

		#region Methods

		/// <summary>
		/// Both null checks short-circuit, so the deeper ActiveUser chain is read only once the
		/// window and its member exist.
		/// </summary>
		public override bool _xxxxxxx______________xx(______xxxxx__x____xxxxxx _x___xx_x__xxx__xxxxx_) => _x___xx_x__xxx__xxxxx_ != null && _x___xx_x__xxx__xxxxx_._xxx_x__x___x_x_________ != null && _x___xx_x__xxx__xxxxx_._xxx_x__x___x_x_________.ActiveUser.ActiveHt.ActiveLink != null;

		#endregion
	}
}
