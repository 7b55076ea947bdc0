/*
 * Command that opens the same dialog type with the same placement as
 * AttachmentAddFromBrainBoxCommand but with false as its last constructor argument, and is enabled
 * only when two static flags both hold.
 */
using System.Runtime.CompilerServices;
using WelreLio.___xx__x___x__xxx__xxx.___xx___xx_x___x_x___xx;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [___x_________xxxx______x("Attachment\u002eAddFromTemplate")]
    public class AttachmentAddFromTemplateCommand : _x___xx_x_xx__xxx___xx_x
    {
        /// <summary>
        /// Both the base-class flag and the second static flag must be true; if either is false the
        /// command is disabled.
        /// </summary>
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context)
        {
            return (_x___xx_x_xx__xxx___xx_x.____xxxx_____x_xx___xxx_)
                   && _xx_____xx_xxxx_xx__xxx_._x__xxx_xx_x_x_xx__x___;
        }

        protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            ______x_xxxxxxx_xxxx_xx_ dialog = new ______x_xxxxxxx_xxxx_xx_(
                _x___xx_x_xx__xxx___xx_x.__________x___xx_xx___x, _x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x,
                _x___xx_x_xx__xxx___xx_x._xxx_x_x__xxxx_x_xxxxxx_, false);
            Point mouseLocation = Desktop.MouseLocation;
            dialog.X = mouseLocation.X - dialog.Width / 2d;
            dialog.Y = mouseLocation.Y - dialog.Height / 2d;
            // Called after X and Y are set and before Show, so the dialog is positioned before it
            // appears.
            dialog.___x_xxx__xx__xx_xxx_x(
                _x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx.Screen);
            dialog.Show();
        }
    }
}
