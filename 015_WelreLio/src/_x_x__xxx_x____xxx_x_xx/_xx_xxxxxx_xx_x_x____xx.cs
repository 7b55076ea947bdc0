namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    [_____xxx__x___x_xxx__x("CursorInTable")]
    public class _xx_xxxxxx_xx_x_x____xx : __xx_xx___xx__xxxxx
    {
        public override bool __xxx_xx__xx___x___x_x__ { get { return true; } }
        public override bool ___x_x___x_xxxx_x_x_x_x_(__x___x_x__xxxx_xx_x___x _x___x__xx_xx__xx__x__xx)
        {
            if (_x___x__xx_xx__xx__x__xx?.__xx_x_xxx__x_x_x_x__xx_?.____xxx_x__xxx___x?._xx__xxx_x_x_x_xx_x__?._xx_xxx_x__xx_x__x_x___x == null) return false;

            var index = _x___x__xx_xx__xx__x__xx.__xx_x_xxx__x_x_x_x__xx_.____xxx_x__xxx___x._xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x___xxx__x____xxx___xxx.__xxx_x___x____x_xxxx;
            var atIndex = _x___x__xx_xx__xx__x__xx.__xx_x_xxx__x_x_x_x__xx_.____xxx_x__xxx___x._xx__xxx_x_x_x_xx_x__.__xx__x_x_x_x_xx__x_x.__xx____xx__xxxx__x___x(index);
            var atNext = !atIndex && _x___x__xx_xx__xx__x__xx.__xx_x_xxx__x_x_x_x__xx_.____xxx_x__xxx___x._xx__xxx_x_x_x_xx_x__.__xx__x_x_x_x_xx__x_x.__xx____xx__xxxx__x___x(index + 1);
            var atPrevious = !atIndex && _x___x__xx_xx__xx__x__xx.__xx_x_xxx__x_x_x_x__xx_.____xxx_x__xxx___x._xx__xxx_x_x_x_xx_x__.__xx__x_x_x_x_xx__x_x.__xx____xx__xxxx__x___x(index - 1);
            return atIndex || atNext || atPrevious;
        }
    }
}
