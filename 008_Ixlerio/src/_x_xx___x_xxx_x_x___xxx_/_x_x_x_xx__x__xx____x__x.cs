/*
 * Sets up a view subclass whose constructor builds its Document, assigns a setting and prepares
 * the wrapper view, and whose resize applies fixed settings after the base resize.
 */
namespace Ixlerio._x_xx___x_xxx_x_x___xxx_
{

    public  class _x_x_x_xx__x__xx____x__x :  __xxxx_x____xxx____x__
    {
        public _x_x_x_xx__x__xx____x__x(IIxlerioWrapperView wrapperView) : base(wrapperView)
        {
            Document = new Ixlerio.___xxx________xx_xxx___._xxx_xx__x_x_xx__x_(Ixlerio.___xxx________xx_xxx___.___xxxxxxx_x_x___x__xx.__x___x_xxxx____xx_xx__x, true);
            _x_x__x_____xxxx_x_x____._xxxxx_x__xx_xxx_x_x = _x_x__x_____xxxx_x_x____._xxxx___xxx___x_x__xxx_;
            wrapperView.PrepareView();
        }
        public override void Resize(int width, int height)
        {
            // The base resize runs first, then the fixed settings below are applied.
            base.Resize(width, height);
            ___x___xx_xx_x_x_x_x_._xxx__xx__x_x__x___x____(5, 15, 4, 5);
            ___x___xx_xx_x_x_x_x_.__x_x_______x___x______ = true;
            ___x___xx_xx_x_x_x_x_.__x___xx___xx___x__x__(0);
        }
        /// <summary>
        /// As a plain auto-property, it starts false and holds whatever callers set.
        /// </summary>
        public override bool _xxx_xxx_xxx_x_x___xx_xx { get ; set ; }

    }
}
