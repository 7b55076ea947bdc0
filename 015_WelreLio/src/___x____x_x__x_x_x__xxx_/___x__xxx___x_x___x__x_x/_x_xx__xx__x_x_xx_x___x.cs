/*
 * Running this command calls _x_x____xxxx__xx_xx_x_xx on a static member of _xxxxx_____x_xxxx___x.
 * Its guard and its other availability check both return the negation of one static flag, so
 * setting that flag turns both off together.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x {
	[__xx_____xx____x__xx__xx("Application.CheckForUpdate")]
	public class _x_xx__xx__x_x_xx_x___x : _xxxxxxx_x__xxxx___xx {
		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ __xx_xxx_x_xxx__x__xx_x_) {
			_xxxxx_____x_xxxx___x.____xx_xxxxx_xx_xxxx_x__._x_x____xxxx__xx_xx_x_xx();
		}
		public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ __xx_xx__x_x_x_x_xx_xxxx) {
			return !WelreLio.___x____x_x__x_x_x__xxx_.__x__x_____xx_xxx__xx__._____x___xx_x_xxxx_xx__.__xx___x__xxxxxx_x_____x;
		}
		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ ____x_xxx_x______xxxx___) {
			return !WelreLio.___x____x_x__x_x_x__xxx_.__x__x_____xx_xxx__xx__._____x___xx_x_xxxx_xx__.__xx___x__xxxxxx_x_____x;
		}
	}
}
