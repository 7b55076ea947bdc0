/*
 * Command whose availability check just defers to its base class and which returns false from both
 * of its two overridden flag properties.
 */
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    [__x__x___xxx__xxxx_xx___("Attachment.OpenAttachmentToolbar")]
    public class ____xx__x____xxxx_x_x__x : _x_xx_xx_x__x_xx__x___x
    {
        public override bool __x_xxxx__x__xxx_x_(___xx__x__xxx_xx_xx___xx context)
        {
            return base.__x_xxxx__x__xxx_x_(context);
        }
        public override bool _xxx__x____x_____xx_____ { get { return false; } }
        public override bool _x___x_xxxx_x_xxx_xxx_x_ { get { return false; } }
    }
}
