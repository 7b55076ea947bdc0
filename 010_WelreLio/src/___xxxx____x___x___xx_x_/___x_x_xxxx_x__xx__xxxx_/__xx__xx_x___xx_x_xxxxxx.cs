/*
 * Holds shared static values for a partial class: two-float values built from 100 by 100 and 32 by
 * 32, two float constants, two preselected members of another type, a string decoded at static
 * initialization, and a default object built from those values. Two nested enums each fix three
 * members at 0, 1 and 2.
 */
namespace WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_
{
	public partial class __xx__xx_x___xx_x_xxxxxx
	{
	    /// <summary>
	    /// Hands both arguments to EncodedStringTable.Decode, and runs when the field initializer
	    /// below first initializes the class.
	    /// </summary>
	    private static string _xxx_x_x_xx_x_xxxxxx__x(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		private
		static WelreLio._x_xxxx___xx_xx_xx_x_.SystemServices __x__xxxxxxx_x_x__x_x_x = null;
		public
		static readonly CoreFx.System.Drawing._xx_x_x___x_x_xx_xxx_x_x _x_xxx___xx__x_xxxxx___ = new CoreFx.System.Drawing._xx_x_x___x_x_xx_xxx_x_x(100f, 100f);
		public
		static readonly CoreFx.System.Drawing._xx_x_x___x_x_xx_xxx_x_x _xxx___xxxxx_x_xxxx_xx = new CoreFx.System.Drawing._xx_x_x___x_x_xx_xxx_x_x(32f, 32f);
		public
		static readonly float _xx__xxxx_x____xx___xx = 32f;
		public
		static readonly WelreLio.___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ _x_xx_x__x__x____x_x_xx = WelreLio.___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._x_____xxxxx____x_;
		public
		static readonly WelreLio.___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ _xxx_x______xx_x_x____ = WelreLio.___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__.___x_x_x__x__xx_____x_;
		public
		static readonly float ___xx____xx_x___xxx_xxxx = 3f;
		private
		static readonly string ____x__x__x_x___x_xx_x_ = _xxx_x_x_xx_x_xxxxxx__x("´¿", "¢qà£\u0098î3\u0004´");
		public
		static readonly WelreLio.___x_x____xxx_x_____xx__.__x_xx_____x_xx_xxx__x_x.__x__x__x_x_x__xx__x__x_ _xxxxx______xx_xxxx___xx = new WelreLio.___x_x____xxx_x_____xx__.__x_xx_____x_xx_xxx__x_x.__x__x__x_x_x__xx__x__x_(){_xxxx_xx___xx_xxx___ = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xx_x_x_____xxx___x_._x___x___xx_xxx__xxx_xx_, __x__xxxxxxx_xx_xx_x___ = _xxx___xxxxx_x_xxxx_xx, ______xx_xx____xx___xx_ = System.Guid.Empty, __xxx_x_x_x_x_xx__x__x_x = (WelreLio.___x_x____xxx_x_____xx__.__x_xx_____x_xx_xxx__x_x._xx_x_x_xxxxxx___x_x__x_)1}; 

		public
		enum __xxxxxxxx_x__xx__xxx_x
		{
			_xxxx_xxxx_xx___x__x_xx = 0,
			__x_xxxxx_x_x_x__xx_xx_x = 1,
			_______x_xxxx_x_xxxx__ = 2,
		}

		public
		enum _xxx_x_xx_____x__x_x_xx
		{
			_x_x_x__xx__x__xxx__xxxx = 0,
			_____xx_x__xxxx_xxx____ = 1,
			_x__valleren__x_ = 2,
		}

	}
}
