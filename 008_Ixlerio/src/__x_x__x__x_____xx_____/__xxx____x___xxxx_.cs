/*
 * Specializes its base class: the constructor passes the wrapper view to the base, sets up state,
 * then calls the view; the override runs the base step before setting a member's values.
 */
namespace Ixlerio.__x_x__x__x_____xx_____ {
	public class __xxx____x___xxxx_ : _xx_____x__x_xx____x {

		public __xxx____x___xxxx_(IIxlerioWrapperView _xxxx__xxxx___x_xxx__x__) : base(_xxxx__xxxx___x_xxx__x__) {
			___xxx__xx_xx_x__xx_xx = new Ixlerio.____x_xx____xxxxxx___x.__________x____x__xx__x(Ixlerio.____x_xx____xxxxxx___x.___x__x_____x_xx_xx___._xx_xx___x_xx___xxxxx_x, true);
			__x_x__x___xx_xx_x_xxxx_._x_xx_x_x_x_x_xxx__x_xx_ = __x_x__x___xx_xx_x_xxxx_._xx_xxxx_x__xx_x__x__x_;
			_xxxx__xxxx___x_xxx__x__.__x__xxxxxx_____xxx__x_x();
		}

		public override void _x_xxxxxxxxx_xx_x_x(int _xxxx_x__xxxxxx_x_______, int _x_xx_x_xx__xx_xx_x_x_xx) {
			// The base step runs first, so the settings on the next lines are applied after it.
			base._x_xxxxxxxxx_xx_x_x(_xxxx_x__xxxxxx_x_______, _x_xx_x_xx__xx_xx_x_x_xx);
			_x_xx__x_x__xx___xx_.__x_x____x_x__xxx____(5, 15, 4, 5);
			_x_xx__x_x__xx___xx_.______x_____xxxx_xxx____ = true;
			_x_xx__x_x__xx___xx_._xx_xxx_xx__xxxxxx_xxxx_(0);
		}

	/// <summary>
	/// An auto-property that replaces the base member's accessors and starts as false.
	/// </summary>
	public override bool __xxx___x_xx_x_xxx__ { get; set; }

	}
}
