/*
 * Command that is enabled by one static flag of its base class and, when executed, hands a handler
 * two of its own members.
 */
using System.Runtime.CompilerServices;
using WelreLio._x_x___xxx_xx___xxx__x_;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [___x_________xxxx______x("Attachment\u002eAddAttachment")]
    public class AttachmentAddAttachmentCommand : _x___xx_x_xx__xxx___xx_x
    {
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context)
        {
            return _x___xx_x_xx__xxx___xx_x.____xxxx_____x_xx___xxx_;
        }

        protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            // The handler is fetched from a static member on each run, so its two members are read
            // at call time rather than cached.
            _xx__xxx_xxxx_xxx_ handler = _x___xx_x_xx__xxx___xx_x._x_xx_x_xxx_x__xx_xx____.__xx_xx_x____x___x____x_;
            handler.___xxxxxxxxx_x_____x__x_(handler.__x_xxx_x___xxx_xx_x___x, handler._x_xx____xx___xx__x___);
        }
    }
}
