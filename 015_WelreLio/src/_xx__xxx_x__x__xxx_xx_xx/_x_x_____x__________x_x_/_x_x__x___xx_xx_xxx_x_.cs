/*
 * Command registered as Notes.InsertTable, which opens a separate window anchored beneath an
 * editor control. OnExecute passes the command's own editor field to the editor overload, which
 * builds, positions and shows that window.
 */
using _xxx__xxxxx___x___x_x___x.__xx_x___x__x__x____xx._x___x___x__xx_x__xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using Ixlerio;
using Ixlerio._x_xxx__xxx___x_x;
using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Notes.InsertTable")]
    public class _x_x__x___xx_xx_xxx_x_ : __x__x_xx___xxx___
    {
        public override bool CanExecute(CommandContext context)
        {
            // The command is disabled when the base check fails or the editor's current state
            // matches the tested value. Otherwise availability follows a shared static flag.
            if (!base.CanExecute(context) || ________x__x_x_x_xx__x_._x_____xx_xx_xx__xx_xxxx._x___xxxxxx_xx_xxx_x_x.________x__xx___xxxxx___(________x__x_x_x_xx__x_._x_____xx_xx_xx__xx_xxxx.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_)) {
                return false;
            }

            return ________x__x_x_x_xx__x_.____x_xxx_x_x_x__x_x_x__;
        }

        public override void ___xx_xxx_xx_x_x_x__xx_x(___x_x__xx_x___x_x__xxx_ editor)
        {
            WindowFrame windowFrame = new __x___xx_____xxxx___x_x_(editor.__x_xxx_x_xxxx__x_.___x___x__x__xx__xx_x__x, editor);
            Point position = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.___xx____x__xx____x__(editor.__x_xxx_x_xxxx__x_.___x___x__x__xx__xx_x__x);
            // Adding the control's screen height moves the window's top edge down to the control's
            // bottom edge. For example, a control at Y 200 with a height of 30 places the window
            // at Y 230.
            position.Y += editor.__x_xxx_x_xxxx__x_.___x___x__x__xx__xx_x__x.ScreenBounds.Height;
            windowFrame.Location = position;
            windowFrame.Show();
        }

        protected override void OnExecute(CommandContext context)
        {
            ___xx_xxx_xx_x_x_x__xx_x(_x___xxxx_x___xx_xxxx__x);
        }
    }
}
