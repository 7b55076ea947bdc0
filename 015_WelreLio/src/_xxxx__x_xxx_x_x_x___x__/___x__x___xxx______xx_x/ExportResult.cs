namespace WelreLio._xxxx__x_xxx_x_x_x___x__.___x__x___xxx______xx_x
{
	public sealed class ExportResult
	{
		public bool _xxx_xxxx___xx__x_xxxx { get; }

		public string _____xx_xx_____xxx_xx__ { get; }

		private ExportResult(bool succeeded, string message)
		{
			this._xxx_xxxx___xx__x_xxxx = succeeded;
			this._____xx_xx_____xxx_xx__ = message;
		}

		public static ExportResult ______xxx_xxxxxxxx_x_xx(string message)
		{
			return new ExportResult(true, message);
		}

		public static ExportResult ___xx__x___xxx__x___xxx_(string message)
		{
			return new ExportResult(false, message);
		}
	}
}
