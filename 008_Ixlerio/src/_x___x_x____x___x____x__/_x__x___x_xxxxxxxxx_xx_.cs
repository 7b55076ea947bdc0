/*
 * Subclasses a base that takes a wrapper view: the constructor sets two inherited members and then
 * calls the wrapper view, and the override taking width and height runs the base version before
 * applying fixed settings.
 */
using Ixlerio._x_x_xx__x__x_xxxxx___;

namespace Ixlerio._x___x_x____x___x____x__ {
    public class _x__x___x_xxxxxxxxx_xx_ : __x_xx_xxxxxxxx_xxxxxxx {
        public _x__x___x_xxxxxxxxx_xx_(IIxlerioWrapperView wrapperView)
            : base(wrapperView) {
            __x___garvabex_x = new _xx__xx__x_xx__x___x_xx_(___xx_x___xx_xx___xx___._xxxxx_____x_x___xx__x_x, true);
            __x__x_____xx_xxx__x____._x___x___x_xx______xx_ = __x__x_____xx_xxx__x____.___x_____x_xxxx__x___xxx;
            wrapperView.________xxx_x___x___x_x_();
        }

        public override void _____xx___x_xxxxx___x(int width, int height) {
            // The base version runs first, and the fixed settings below are applied again on every
            // call.
            base._____xx___x_xxxxx___x(width, height);
            __xx_xxxx_x_xxx_x_x_x_x_._____xxxxx_x__xxxxxxx(5, 15, 4, 5);
            __xx_xxxx_x_xxx_x_x_x_x_.____xx_xxxx_xx_xxxxxxx = true;
            __xx_xxxx_x_xxx_x_x_x_x_._xx_xxxx___x__xx(0);
        }

        /// <summary>
        /// Overrides the base property with plain auto-property storage and no extra logic.
        /// </summary>
        public override bool _____xxxxx_x__xx_xxxxxx { get; set; }
    }
}
