/*
 * Registers a command under an attachment action id that is enabled by a single flag on its base
 * class. When run, it passes two properties of a shared attachments object back into a method on
 * that same object.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Attachment.AddAttachment")]
    public class AddAttachmentCommand: _xxxxxxx_x__xxxx___xx
    {
        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ parameter)
        {
            return _xxxxxxx_x__xxxx___xx.______x_x_xxxxxx______xx;
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ parameter)
        {
            _xxxx_x_xx___xx_x_xxx___ attachments = _xxxxxxx_x__xxxx___xx._x__xxxx_x_x__x_x_xx___x._xx_x_xx___x_xx__xxx;
            attachments._x_xxxx__xxx__xxxx__x__x(attachments._x___x__x____x_____x__, attachments._xxxx___x_x_xxx__x___xx_);
        }
    }
}
