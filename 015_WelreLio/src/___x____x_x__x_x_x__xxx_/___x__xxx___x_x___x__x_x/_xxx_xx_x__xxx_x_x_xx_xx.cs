/*
 * Builds a _xx_xxx___xxxxx__xx____x from two static values and fixed options. It passes the object
 * the Content of _____xxx__xx_xxxxxxx_xxx when that object exists, and calls Show otherwise.
 */
using Xwt;
namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x {
	[__xx_____xx____x__xx__xx("Application.About")]
	public class _xxx_xx_x__xxx_x_x_xx_xx : _xxxxxxx_x__xxxx___xx {
		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ __xx_xxx_x_xxx__x__xx_x_) {
			var about = new _xx_xxx___xxxxx__xx____x(_xxxxx_____x_xxxx___x._xx_x__x_xx_x_x_xx_x_xx_, _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.______xx_x_xxx_xx_xx__, false, null, true);
			if(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx != null) {
				about._x_x____x_xxxx_x_xxx_xxx(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx.Content);
			}else{
				about.Show();
			}
		}
	}
}
