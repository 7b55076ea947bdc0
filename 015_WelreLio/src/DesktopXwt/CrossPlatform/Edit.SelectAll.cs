/*
 * Select-all command that is always enabled. It offers the action to the current window first and
 * falls back to a platform-wide call.
 */
using Ixlerio;
using WelreLio;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.DesktopXwt.CrossPlatform
{
    [_xx__xxx______x_____x_xx("Edit.SelectAll")]
    public class EditSelectAllCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            return true;
        }
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            var window = ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_;
            // The platform call is skipped only if a window exists, its flag is set, and the
            // window-level call returns true.
            if (window != null && window.__xxxxxxx__x_xx_xxxx &&
                window._xxx__xxxxx_xxx___x_x__x._xx___x_xx__xx__x__xxx__())
            {
                return;
            }
            _x_xx__xx__x_xxx___x_xx_.Platform.___x___xxxx___xx___xxx();
        }
    }
}
