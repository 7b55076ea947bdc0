/*
 * Toolbar command that keeps the base visibility check and reports false for both
 * __xx__xx_xxx___xxx_x and _xxx_x_xx__xx_x_xx_x___.
 */
using WelreLio;
namespace WelreLio.___x__xx_xx____x___x_xx_.Attachments
{
    [___x_x_x__x_xxx__xxxxxx_("Attachment.OpenAttachmentToolbar")]
    public class OpenAttachmentToolbar : _xxxxxx_x___x_________x_
    {
        public override bool _xx___xxx___x__x_x_xx(______x____x___xxx_x_ context)
        {
            return base._xx___xxx___x__x_x_xx(context);
        }
        public override bool __xx__xx_xxx___xxx_x { get { return false; } }
        public override bool _xxx_x_xx__xx_x_xx_x___ { get { return false; } }
    }
}
