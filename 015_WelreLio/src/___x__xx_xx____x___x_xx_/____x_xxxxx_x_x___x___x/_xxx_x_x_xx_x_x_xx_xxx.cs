/*
 * Opens the current thought in a new window by passing its Id and a null rectangle to the window
 * factory. The content-window command calls the same factory with a computed rectangle instead.
 */
using System;

namespace WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x
{
    [___x_x_x__x_xxx__xxxxxx_("Thought.OpenInNewWindow")]
    public class _xxx_x_x_xx_x_x_xx_xxx : __x_xx__xx_x_xx_x_x__xx
    {
        public override bool ______x_xx____xx__x__xx_(______x____x___xxx_x_ modifiers)
        {
            return _xxx_x_xxxxx_____xx_xxx_;
        }

        protected override void _x__x_x___xx___x_x__x_x_(______x____x___xxx_x_ modifiers)
        {
            Guid th = __xx___xx____xxx___xx_xx.Id;
            __x__xxx______x_x_x_____._____x___xxxxxx__xxx__(((___x___________xx_x_xx._x____x_xx_____xx_xx_x_)_xxx__xx____x_______x_)._x__x_x__x___x_______x_x, th, null);
        }
    }
}
