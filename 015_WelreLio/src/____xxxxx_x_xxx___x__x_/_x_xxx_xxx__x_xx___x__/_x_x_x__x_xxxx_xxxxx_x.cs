namespace WelreLio.____xxxxx_x_xxx___x__x_._x_xxx_xxx__x_xx___x__
{
    public sealed class _x_x_x__x_xxxx_xxxxx_x
    {
        public bool ___x_xxxx___x___xxxx_x { get; }

        public string _xx_____xxx_x_x_____x_x { get; }

        private _x_x_x__x_xxxx_xxxxx_x(bool success, string message)
        {
            this.___x_xxxx___x___xxxx_x = success;
            this._xx_____xxx_x_x_____x_x = message;
        }

        public static _x_x_x__x_xxxx_xxxxx_x ____xxx_x___x___x_xxxxx(string message)
        {
            return new _x_x_x__x_xxxx_xxxxx_x(true, message);
        }

        public static _x_x_x__x_xxxx_xxxxx_x _x_x_x__x__x__x_x_x_xx_(string message)
        {
            return new _x_x_x__x_xxxx_xxxxx_x(false, message);
        }
    }
}
