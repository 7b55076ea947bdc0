/*
 * Running this command calls _xx_x____xxx_x__x__x___x with five true arguments. It ties two base
 * flags, both true by default, to ClientInfo.IsWindows, so they are false on other platforms.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x {
	[__xx_____xx____x__xx__xx("Application.Exit")]
	public class _x____x_x_____xxx__x___ : _xxxxxxx_x__xxxx___xx {
		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ __xxxx_x___xx___x_xx____) {
			_xxxxx_____x_xxxx___x._xx_x____xxx_x__x__x___x(true, true, true, true, true);
		}
		public override bool _x____xx_xxx_xxxxx___xx { get { return WelreLio.Common.ClientInfo.IsWindows; } }
		public override bool __xx_xx_____x_x_xxxx__x { get { return WelreLio.Common.ClientInfo.IsWindows; } }
	}
}
