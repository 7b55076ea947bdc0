/*
 * Opens the current thought in a new tab. It creates the tab from the brain with no source, reads
 * the tab's view, and tells that view's brain to go to the thought. A final call is then made on
 * the view, once the move has been requested.
 */
using System;

namespace WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x
{
    [___x_x_x__x_xxx__xxxxxx_("Thought.OpenInNewTab")]
    public class _xx___xx_xxxxxx___x_x_ : __x_xx__xx_x_xx_x_x__xx
    {
        public override bool ______x_xx____xx__x__xx_(______x____x___xxx_x_ modifiers)
        {
            return _xxx_x_xxxxx_____xx_xxx_;
        }

        protected override void _x__x_x___xx___x_x__x_x_(______x____x___xxx_x_ modifiers)
        {
            Guid th = __xx___xx____xxx___xx_xx.Id;
            ___x___________xx_x_xx._x____x_xx_____xx_xx_x_ brain = (___x___________xx_x_xx._x____x_xx_____xx_xx_x_)_xxx__xx____x_______x_;
            // The null is cast so the call resolves to the overload that takes this parameter
            // type.
            _xx__xxxxxxxx_____xx_x_ tab = __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._xx__xx____x__xx_x_xx_(brain._x__x_x__x___x_______x_x, (___x___________xx_x_xx.______xxx_xx_x____x_._xx___x_xxxxx___xxx__x_x)null, brain._x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_._x__x_x__x__xx___xx_x_, false);
            // The cast goes through object, so it compiles regardless of the declared type and
            // throws at runtime if the view is some other type.
            __xxx_xxx__xx_x_x__ view = (__xxx_xxx__xx_x_x__)(object)tab._xx__x_x_x___xxx_xx_xxxx;
            ((___x___________xx_x_xx._x____x_xx_____xx_xx_x_)view.__x_xxx_x_xx_x_________.__xxx_xxxx_________x_)._xxx____x_x____xx___x__x(th, true, (___x___________xx_x_xx.______xxx_xx_x____x_._x__xxx______xx__x_xxx__)null);
            view.__xx_xxxx_x__xx_x_xxxx();
        }
    }
}
