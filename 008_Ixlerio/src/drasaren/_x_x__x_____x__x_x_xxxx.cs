/*
 * Builds a view-backed subclass: the constructor hands the view to the base, sets up its own
 * state, then calls the view; the two-int override lets the base run first and then sets fixed
 * values on one member.
 */
using Ixlerio.drasaren;
using Ixlerio._x_x_xxxx______xx___x__x;

namespace Ixlerio.drasaren
{
    public class _x_x__x_____x__x_x_xxxx : _xxx_xxx__x__xx_xx_x__xx
    {
        public _x_x__x_____x__x_x_xxxx(IIxlerioWrapperView _xxxx__x__x_x____xx__xx)
            : base(_xxxx__x__x_x____xx__xx)
        {
            ___xxx__x_x___xx_xx__x = new _x_____x__xx____x_____xx(_xx_x___xxx_x_____xxxx__.______xxx____xxx_x_xx, true);
            __x____x____xx_x____xxx_._____xx_xx__xxxxx_x___x = __x____x____xx_x____xxx_.__xx_x_xxxx_x___x_x_x__x;
            // Runs only after the base constructor and the two assignments above have finished.
            _xxxx__x__x_x____xx__xx._xx__xx____xxx___x__x___();
        }
        public override void _xxxx_x_x___xx___x(int _x__x____x___xx_x__xxxx_, int _x__x_xxxxxxxxxx__xx_x_x)
        {
            // The base handles both arguments before the fixed settings below are applied.
            base._xxxx_x_x___xx___x(_x__x____x___xx_x__xxxx_, _x__x_xxxxxxxxxx__xx_x_x);
            _xx_____x_xxxx_xx_x____x._xx__xxx_x_x_xxxx_xx___x(5, 15, 4, 5);
            _xx_____x_xxxx_xx_x____x.___x_xx___xxx_xxx_x___ = true;
            _xx_____x_xxxx_xx_x____x.__x_x_x_xx__x_xxx__x___(0);
        }
        /// <summary>
        /// The auto-property replaces the base logic with plain storage that starts as false.
        /// </summary>
        public override bool _x_x_x___xxxxxx_____
        {
            get; set;
        }
    }
}
