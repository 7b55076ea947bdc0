/*
 * Immutable outcome of an export, made of a flag and a message. It can only be built through the
 * two static factories, which set the flag to true and false respectively; the exporters pass null
 * as the message on success.
 */
#nullable disable

namespace WelreLio.__xx____x__xx_xxxxx__x_x._x__x_xxxxxxxx_xx__xx_
{
	public sealed class _x___x__x_x___x_x_x
	{
		public bool __xx___xxxx___xxxxx__x_x { get; }
		public string _xxxx__xxx_xxx_xx_x_xxx { get; }

		private _x___x__x_x___x_x_x(bool success, string message)
		{
			__xx___xxxx___xxxxx__x_x = success;
			_xxxx__xxx_xxx_xx_x_xxx = message;
		}

		public static _x___x__x_x___x_x_x _xx_xxx____xxxxx_xxx_xxx(string _xxxx_xxx___x__xx_xx___)
		{ return new _x___x__x_x___x_x_x(true, _xxxx_xxx___x__xx_xx___); }

		public static _x___x__x_x___x_x_x _x_xxx_x__xx__x_x__x_x_x(
			string __xx__x_____x_x____x__x)
		{ return new _x___x__x_x___x_x_x(false, __xx__x_____x_x____x__x); }
	}
}
