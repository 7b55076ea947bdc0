using Xwt;
using Ixlerio;

using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using WelreLio._x_xx__xx_____xxx___x__x;

namespace WelreLio.___xxxxx___x____x_______._xx_x_xx__xx_____x_x___
{
    public sealed class ExportResult
    {
        public bool _x___x_x_____x_x_x_xxx__ { get; }
        public string ___xxxx_x__xxxx_x_xx__x_ { get; }

        private ExportResult(bool succeeded, string message)
        {
            _x___x_x_____x_x_x_xxx__ = succeeded;
            ___xxxx_x__xxxx_x_xx__x_ = message;
        }

        public static ExportResult __x_xx_xx_xxx_xxxx_xxxx_(string message)
        {
            return new ExportResult(true, message);
        }

        public static ExportResult ____x_x__x__x__xx_x_x_x(string message)
        {
            return new ExportResult(false, message);
        }
    }
}
