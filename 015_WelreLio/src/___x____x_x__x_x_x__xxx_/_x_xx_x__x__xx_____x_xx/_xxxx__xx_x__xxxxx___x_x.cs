/*
 * Immutable outcome value that holds a success flag and a message. The constructor is private, so
 * instances come only from the two static factories: the first sets the flag true and the second
 * sets it false.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_._x_xx_x__x__xx_____x_xx
{
	public sealed class _xxxx__xx_x__xxxxx___x_x
	{
		public bool _x_x__x_x_xx__xxx_xxx_
		{
			get;
		}

		public string _xx___x__x_____x____xxx_
		{
			get;
		}

		private _xxxx__xx_x__xxxxx___x_x(bool success, string message)
		{
			_x_x__x_x_xx__xxx_xxx_ = success;
			_xx___x__x_____x____xxx_ = message;
		}

		public static _xxxx__xx_x__xxxxx___x_x __xx__xx_x_xx_xx___x_x_(string message)
		{
            return new _xxxx__xx_x__xxxxx___x_x(success: true, message: message);
		}

		public static _xxxx__xx_x__xxxxx___x_x ___x___x_xx__x_x_x_x__x(string message)
		{
			return new _xxxx__xx_x__xxxxx___x_x(success: false, message: message);
		}
	}
}
