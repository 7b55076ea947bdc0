/*
 * Immutable outcome of an export, holding a success flag and an optional message that are set once
 * through the private constructor.
 */
namespace WelreLio.__x_xxxx____xx_xxx_xx.__x_xxxxx_x__xx__xx_xxx_
{
	public sealed class _xx____xx_x_xx_xx__x_xxx
	{
		public bool ___xxxx_xx__xx___xxxx_x
		{
			get;
		}

		public string _x_x___xx_xx_xx__xxx_
		{
			get;
		}

		private _xx____xx_x_xx_xx__x_xxx(bool isSuccess, string message)
		{
			___xxxx_xx__xx___xxxx_x = isSuccess;
			_x_x___xx_xx_xx__xxx_ = message;
		}

		/// <summary>
		/// Exporters pass null here on success. Failures carry the error text instead.
		/// </summary>
		public static _xx____xx_x_xx_xx__x_xxx _x___xxx__x__x_x_x___xx_(string message)
		{
			return new _xx____xx_x_xx_xx__x_xxx(isSuccess: true, message);
		}

		public static _xx____xx_x_xx_xx__x_xxx _xxx_x_xxx_xxx__xx__x__(string errorMessage)
		{
			return new _xx____xx_x_xx_xx__x_xxx(isSuccess: false, errorMessage);
		}
	}
}
