namespace WelreLio._xxx__xx_x_xx__xx___x_x.__xxxx_xx__xx__xxx_x
{
    public sealed class ExportResult
    {
        public bool _xx_xx_x__x____xxxx___ { get; }

        public string _x_x__xxx_xxxx_x_xxx__xx { get; }

        private ExportResult(bool succeeded, string message)
        {
            this._xx_xx_x__x____xxxx___ = succeeded;
            this._x_x__xxx_xxxx_x_xxx__xx = message;
        }

        public static ExportResult __xx_xx___xxx_x___xxxxx_(string message)
        {
            return new ExportResult(true, message);
        }

        public static ExportResult ____x__x__x___x__x___xx_(string message)
        {
            return new ExportResult(false, message);
        }
    }
}
