namespace WelreLio.____xxxxx_x_xxx___x__x_._x_xxx_xxx__x_xx___x__
{
    public sealed class ExportResult
    {
        public bool ___x_xxxx___x___xxxx_x { get; }

        public string _xx_____xxx_x_x_____x_x { get; }

        private ExportResult(bool success, string message)
        {
            this.___x_xxxx___x___xxxx_x = success;
            this._xx_____xxx_x_x_____x_x = message;
        }

        public static ExportResult ____xxx_x___x___x_xxxxx(string message)
        {
            return new ExportResult(true, message);
        }

        public static ExportResult _x_x_x__x__x__x_x_x_xx_(string message)
        {
            return new ExportResult(false, message);
        }
    }
}
