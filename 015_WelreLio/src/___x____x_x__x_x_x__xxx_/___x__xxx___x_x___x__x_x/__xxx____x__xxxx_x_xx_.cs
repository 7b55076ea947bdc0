/*
 * This command runs only when _____xxx__xx_xxxxxxx_xxx exists, its _x____x__xxx_x_xx__ has a
 * value, and that value differs from one fixed constant. Running it converts the value through a
 * static helper into a new view model's argument, then hands that model the same object.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x {
	[__xx_____xx____x__xx__xx("Application.BrainBoxDataIntegrityScan")]
	public class __xxx____x__xxxx_x_xx_ : _xxxxxxx_x__xxxx___xx {
		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ ____x_xxx_x______xxxx___) {
			return __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx?._x____x__xxx_x_xx__ != null && __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx?._x____x__xxx_x_xx__ != WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___._x_xx__xx_xx__xxxxxx_x__;
		}
		/// <summary>
		/// This reads .Value unchecked because callers reach it only through
		/// __xxxx___xxx_x____xxxx_, which runs the guard above first.
		/// </summary>
		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ __xx_xxx_x_xxx__x__xx_x_) {
			var vm = new WelreLio.___x____x_x__x_x_x__xxx_._xxx____x___xxxxxx_xx_x_._____xx_xx_x_x___x___x_(_xxxxx_____x_xxxx___x._x_x_x_x__x_x___xxxxx_xx.__xx___xx__x__x__xx_xx(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx._x____x__xxx_x_xx__.Value));
			vm.__xxx_x_xx_xxx_x____x___(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx);
		}
	}
}
