/*
 * Constructs a view-bound object on top of the base class, then overrides one method taking two
 * ints and one bool property. The constructor stores a new object in a field, copies one static
 * member into another and calls a method on the wrapper view; the overridden method runs the base
 * version and then applies fixed settings.
 */
using Ixlerio._x__xxxxxx__x__x_xxxx__;
using Ixlerio._x_xx_xxxxx_x_x_x____xxx;
using Ixlerio._____x__x_xxxxxx_xxxxx;
using Ixlerio._______x________x_x_x_____;
using Ixlerio.______________x_x_x_x_____;

namespace Ixlerio._x_xx_xxxxx_x_x_x____xxx
{
    public class _xx______x_x___x____ : __xxx_x___x______xx_xx_x
    {
        public _xx______x_x___x____(IIxlerioWrapperView wrapperView)
            : base(wrapperView)
        {
            // Runs after the base constructor, so this replaces any value the base constructor
            // left in the field.
            _xxxxx_x__x__xxx__x___x_ = new Ixlerio._x__xxxxxx__x__x_xxxx__.___x_xxxx___x_____xx__xx(Ixlerio._x__xxxxxx__x__x_xxxx__._xxx__xxx_x_____xx__xx_._x___xx_x_xx__xxxx_x___x, true);
            _xx_x__xx_xx__x____xxxx.__x_____x__xx__x_x_xxx = _xx_x__xx_xx__x____xxxx._____x_xx_x___xxx__xx___;

            wrapperView._x___x_x_x___x_______xx_();

        }

        public override void _xx__xxxxxxx_x_xx__x__xx(int firstValue, int secondValue)
        {
            // The base runs first, so the fixed settings below are applied after its own work.
            base._xx__xxxxxxx_x_xx__x__xx(firstValue, secondValue);

            _xx__xxxx_x_x_xx_x_x_x_x._x___xx__xx_x___xx_xx__(5, 15, 4, 5);
            _xx__xxxx_x_x_xx_x_x_x_x._xx_____xxx_x_x_xxxxxxxx = true;
            _xx__xxxx_x_x_xx_x_x_x_x.___x__x_x_xx_x_xxxx_x(0);

        }

        /// <summary>
        /// An auto-property override keeps its own backing value rather than using the base class's
        /// implementation.
        /// </summary>
        public override bool _x_x_x__xxx__xx__x__
        {
            get;
            set;
        }
    }


}
