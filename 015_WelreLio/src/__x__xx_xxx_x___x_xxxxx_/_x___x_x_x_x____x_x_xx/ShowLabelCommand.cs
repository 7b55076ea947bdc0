/*
 * Toggle command tagged "Notes.ShowLabel": its state is the __xxxxx_x__x__xx_xx_x__x flag,
 * availability adds a Compact check and a second flag to the base test, and running it flips the
 * first flag, then calls _xx__xx__xxxx_x_x_x__xxx() on each view returned for Guid.Empty.
 */
using System;
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
    [____xx___xx_xx_xx_x_xxx_("Notes.ShowLabel")]
    public class ShowLabelCommand : _xxxxxx______x_x_xxxxx__ {

        public override bool ___x_xx__xxxxxx__xx____(__x_xxx____xxx_xx_xx_xx_ target) {
            // Reports true only when the stored flag is set and the availability check also
            // passes, so a set flag still reads false while that check fails.
            return _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_.__xxxxx_x__x__xx_xx_x__x && _x____xxx_xx___x__xx___x(target);
        }

        public override bool _x____xxx_xx___x__xx___x(__x_xxx____xxx_xx_xx_xx_ target) {
            // Returns false when the base check fails or when _x_xx_xx_x_xx_x_____xx equals
            // Compact; the value is reached by casting _xxx_xxxx__x___x_____ to
            // __xx__x__xx____x__xx_x, and a cast to the wrong type throws. Only after both tests
            // pass does the _xx__xx_x__xxx_xx_x__xx flag decide.
            if (!base._x____xxx_xx___x__xx___x(target) || ((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)_x_x_x__xxxx_x_xxxx_x__x._xxx_xxxx__x___x_____).__x_xxx_x__x_x__x_x_._xxxx___x__x_x__x_____x._x_xx_xx_x_xx_x_____xx == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.Compact) return false;
            return _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._xx__xx_x__xxx_xx_x__xx;
        }

        protected override void _xx_xxxx_____xx___x__x_(__x_xxx____xxx_xx_xx_xx_ target) {
            _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_.__xxxxx_x__x__xx_xx_x__x =
            !_xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_.__xxxxx_x__x__xx_xx_x__x;

            foreach (_____x_x__xx______xx view in _x_x_x__xxxx_x_xxxx_x__x._x_x__x_xx_xxx_x___x_x_x(Guid.Empty))
                view.__xx___xxxxxx__xx___xx__._xx__xx__xxxx_x_x_x__xxx();
        }
    }
}
