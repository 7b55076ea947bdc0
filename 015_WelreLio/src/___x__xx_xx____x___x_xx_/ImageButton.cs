using System;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
	public class ImageButton : _x__xxx_x_xx_xx____xx_x
    {
		public event EventHandler<_xxxxx__xxxxx____x_x__xx> _xxxxx__x_x_xx_x_xx_xx;

		public ImageButton()
		{
			__x_x_x_______xx____xxx_.__x_xx__xx_____x____xxx_ += _xxxxx_x__xxxx__xx_x__;

			BackgroundColor = ___xx__x_x____x___x_x__._xxx_xxx_xxxx_x_xxx__x__;
			TextColor = ___xx__x_x____x___x_x__.___xx_x____x_xx__xxx_xx;
		}

		public void _xxxxx_x__xxxx__xx_x__(object sender, _xxxxx__xxxxx____x_x__xx e)
		{
            if
                (!_x___x__xx_xx_xxx_x_xx__._x_x_xxx______xx____xx_x(this))
                return;

			foreach (var window in _xx_x_xxxx_xx_x_x___.__xxx_x_xx__xx_xx_xx_x())
				if (window.ScreenBounds.Contains(e._xxxxxxx___xx___xxxx, e._____x___xx__xx___x_xx__))
					return;


			var bounds = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xxx___x_xxxx____xxxx(this);

			if (bounds.Contains(e._xxxxxxx___xx___xxxx, e._____x___xx__xx___x_xx__))
				_xxxxx__x_x_xx_x_xx_xx?.Invoke(null, e);
		}

		protected override void Dispose(bool disposing)
		{
			__x_x_x_______xx____xxx_.__x_xx__xx_____x____xxx_ -= _xxxxx_x__xxxx__xx_x__;

			base.Dispose(disposing);
		}
	}
}
