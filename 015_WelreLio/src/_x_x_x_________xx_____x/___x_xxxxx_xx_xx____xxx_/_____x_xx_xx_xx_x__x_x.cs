/*
 * Command registered as "Timeline.DeleteEvents" whose run step builds a separate command object
 * and passes it a value read from the shared static object.
 */
using WelreLio.__x__x_xx____x______x_x_;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Timeline.DeleteEvents")]
    public class _____x_xx_xx_xx_x__x_x : _xx_x____xxx_x_xx___x_xx
    {
        public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context) => _x__xx__x__xx_x_x____x_.____xxx___x_x_xx_x___x_;

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
        {
            // A new instance is built on every run rather than reused.
            var command = new _xxxx__x_xxxx__x_xx__();
            command.___xx_x_xxx_xx_x___x_xxx(_x__xx__x__xx_x_x____x_._xx_xx___x_x___x__x_x_);
        }
    }
}
