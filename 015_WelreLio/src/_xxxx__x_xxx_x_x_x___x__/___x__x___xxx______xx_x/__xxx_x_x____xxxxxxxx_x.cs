namespace WelreLio._xxxx__x_xxx_x_x_x___x__.___x__x___xxx______xx_x
{
	public sealed class __xxx_x_x____xxxxxxxx_x
	{
		public bool _xxx_xxxx___xx__x_xxxx { get; }

		public string _____xx_xx_____xxx_xx__ { get; }

		private __xxx_x_x____xxxxxxxx_x(bool succeeded, string message)
		{
			this._xxx_xxxx___xx__x_xxxx = succeeded;
			this._____xx_xx_____xxx_xx__ = message;
		}

		public static __xxx_x_x____xxxxxxxx_x ______xxx_xxxxxxxx_x_xx(string message)
		{
			return new __xxx_x_x____xxxxxxxx_x(true, message);
		}

		public static __xxx_x_x____xxxxxxxx_x ___xx__x___xxx__x___xxx_(string message)
		{
			return new __xxx_x_x____xxxxxxxx_x(false, message);
		}
	}
}
