/*
 * A subclass that passes its wrapper view to the base class, sets two values and calls the view in
 * its constructor, and, when given a width and height, lets the base handle them before applying
 * fixed settings to one object.
 */
using Ixlerio._x_xx__xxxx_x__x__x___;


namespace Ixlerio._xx__xx___x___xx__x_xx_x
{
    public class _xxxxxx__x______x_x_x___ : ___xxx___x__xx___xx_xx_x
    {
        public _xxxxxx__x______x_x_x___(IIxlerioWrapperView wrapperView)
            : base(wrapperView)
        {
            _xx_xxx__xx__x_x_______x = new ____xx___xx_xx__xxxx_x__(__x___xxxx__xxxx_x___x_._x___x_x___x__xxxxx___, true);
            _xx___xx_x__xx_x__xx__x._xxx_xxx___x_xx_x_xxx__x = _xx___xx_x__xx_x__xx__x._x__x_xx_x__xxxx_xxxx__x;
            // Runs only after the two assignments above.
            wrapperView._x_xxx_____xx___xx_x___x();
        }

        public override void _x_x_xxx_xxxxxx_x(int width, int height)
        {
            // Base handling runs first, so the three settings below are applied after it returns.
            base._x_x_xxx_xxxxxx_x(width, height);
            _xxxxxxx__x_xx__xxxxx_x_._x_x_xxxxx_x__xx_x_x(5, 15, 4, 5);
            _xxxxxxx__x_xx__xxxxx_x_._xxx_________xx_xx_____x = true;
            _xxxxxxx__x_xx__xxxxx_x_._xx__x__xxxxx_xx___x_x(0);
        }

        /// <summary>
        /// A plain auto-property override that only stores and returns what is assigned.
        /// </summary>
        public override bool __xx_xx_xx___xx___xxx___ { get; set; }
    }
}
