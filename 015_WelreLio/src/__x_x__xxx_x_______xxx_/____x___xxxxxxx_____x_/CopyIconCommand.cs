/*
 * Passes a value taken from an element to a single static call, using the shared static object's
 * element when that object exists and the current context element otherwise. The enabled check
 * compares the same property against the same two values in both cases. Without a shared object it
 * also requires a static flag.
 */
using Xwt;
using WelreLio.__x__x_____x_x_x__x__;
using WelreLio;
using WelreLio._x__x__xx_______xxxxx__x;

namespace WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_
{
	[___xxxx___xx_x_xx_x__x("Icon.CopyIcon")]
	public class CopyIconCommand : _x_x_____xx_xxxx__x__xx_
	{
		/// <summary>
		/// When the shared object is present it decides alone, and the flag is not consulted.
		/// </summary>
		public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ context)
		{
			if (____x_xx_xx__xxx___xx__x.___x_xx_xxxxxxx_xxx_xxx != null) {
				return ____x_xx_xx__xxx___xx__x.___x_xx_xxxxxxx_xxx_xxx._x_xxxxx__xxxx___x_xxx__._xxxxx__xxxx__x__x__x_x.__xx_x______x_xxxxxx___ == _x_x_____x_xx_xx___x_x_._x_x_x_xx_xxx_x__x___x_x._xxxx__x_xxxx___xx_x_ || ____x_xx_xx__xxx___xx__x.___x_xx_xxxxxxx_xxx_xxx._x_xxxxx__xxxx___x_xxx__._xxxxx__xxxx__x__x__x_x.__xx_x______x_xxxxxx___ == _x_x_____x_xx_xx___x_x_._x_x_x_xx_xxx_x__x___x_x._x_xxx_xx___x_xx_x_xxxx;
			}
			return _x_x_____xx_xxxx__x__xx_._xxx_xxxxxx__x_xxx_x___x && (((_x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_)_x_x_____xx_xxxx__x__xx_._x__x_xxxx__x___x_xxxx__)._xxxxx__xxxx__x__x__x_x.__xx_x______x_xxxxxx___ == _x_x_____x_xx_xx___x_x_._x_x_x_xx_xxx_x__x___x_x._xxxx__x_xxxx___xx_x_ || ((_x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_)_x_x_____xx_xxxx__x__xx_._x__x_xxxx__x___x_xxxx__)._xxxxx__xxxx__x__x__x_x.__xx_x______x_xxxxxx___ == _x_x_____x_xx_xx___x_x_._x_x_x_xx_xxx_x__x___x_x._x_xxx_xx___x_xx_x_xxxx);
		}

		protected override void _x_x_____x_xx_xxx_x_x_x_(_x____x____xx_x_xx_x_x_ context)
		{
			_x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ element;
			if (____x_xx_xx__xxx___xx__x.___x_xx_xxxxxxx_xxx_xxx != null) {
				element = ____x_xx_xx__xxx___xx__x.___x_xx_xxxxxxx_xxx_xxx._x_xxxxx__xxxx___x_xxx__;
			}
			else {
				element = (_x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_)_x_x_____xx_xxxx__x__xx_._x__x_xxxx__x___x_xxxx__;
			}
			// Both branches yield the same element type, so the same nested member is read
			// whichever source supplied the element.
			_x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.___xxx__x__xxxx_xx_x____(element . _x__xx__xx_xxx_x____x__ . _x__x_x__xx__x______xxx);
		}
	}
}
