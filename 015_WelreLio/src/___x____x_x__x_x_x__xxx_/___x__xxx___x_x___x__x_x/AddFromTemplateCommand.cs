/*
 * Registers a command that opens the same window type as the brain-box command, with a `false`
 * final flag. It requires one more condition before it is enabled, then centres the window on the
 * mouse pointer and shows it.
 */
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Attachment.AddFromTemplate")]
    public class AddFromTemplateCommand: _xxxxxxx_x__xxxx___xx
    {
        /// <summary>
        /// Enabled only when both the base flag and a second static flag hold; either one being
        /// false disables the command.
        /// </summary>
        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ parameter)
        {
            return _xxxxxxx_x__xxxx___xx.______x_x_xxxxxx______xx && _xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_;
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ parameter)
        {
            // The final `false` argument is the only thing that separates this window from the one
            // the brain-box command opens.
            _x_xxx_____x_________x window = new _x_xxx_____x_________x(_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x, _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx, _xxxxxxx_x__xxxx___xx.____x______x____xx___x, false);
            Point mouse = Xwt.Desktop.MouseLocation;
            window.X = mouse.X - window.Width / 2;
            window.Y = mouse.Y - window.Height / 2;
            window._____xx_x_x___xxxx___xxx(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx.Screen);
            window.Show();
        }
    }
}
