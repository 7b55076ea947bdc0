/*
 * This command is available when either of two static flags on _xxxxx_____x_xxxx___x is false. It
 * overrides a base flag to false. Running it builds a ___x_valleren_x_x and hands it the current
 * _____xxx__xx_xxxxxxx_xxx.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x {
	[__xx_____xx____x__xx__xx("Application.ActivateOffline")]
	public class __x_x_xx____xx__xx_x : _xxxxxxx_x__xxxx___xx {
		public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ __xx_xx__x_x_x_x_xx_xxxx) {
			// Example: when both flags are true this gives false, and if either flag is false it
			// gives true.
			return !_xxxxx_____x_xxxx___x._x______x_x__xxxx_xxx_x_ || !_xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_;
		}
		public override bool _x____xx_xxx_xxxxx___xx {
			get {
				return false;
			}
		}
		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ __xx_xxx_x_xxx__x__xx_x_) {
			var oa = new ___x_valleren_x_x();
			oa.______x____x_xx___xxx_x(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx);
		}
	}
}
