/*
 * Stores four edge values (left, top, right, bottom) and passes them to a base-class member
 * through ApplyBounds; the constructor sets them to 5, 15, 0, 0 after setting a static value and
 * calling the wrapper view, and each resize runs the base handling and then sets a boolean on that
 * member and calls it with 0.
 */
using CalsaVia;
using CalsaVia.Main;
using CalsaVia.Main.Drawable;
using CalsaVia.Main.Web;
using CalsaVia.Main.Settings;
using Newtonsoft.Json;
using Ixlerio.Desktop;
using Ixlerio.Desktop.Interface;
using Ixlerio.Desktop.Plugin;
using Ixlerio.Desktop.Plugin.Interface;
using Ixlerio.xxx;

namespace Ixlerio._x____x_x_xx_xxxx__xxxx
{
    public class _xxxxx__x_x_____x_x__xx : _x__x_x___x_____xxxx_xx_
    {
        private int _left;
        private int _top;
        private int _right;
        private int _bottom;

        public _xxxxx__x_x_____x_x__xx(IIxlerioWrapperView wrapperView) : base(wrapperView) 
        {
            __xxx_______xxx_x___xx.__xxx_xxxx__x__x_x_x__ = __xxx_______xxx_x___xx._xxx________xxx____x_xx;
            wrapperView.___x_____xxxx_x_x_xxxx_();
            ___xxxxx__x__x__x_xx__xx(5,15,0,0);
        }
        public override void ____xx_x__xxx____x_x_x__(int width, int height)
        { 
            base.____xx_x__xxx____x_x_x__(width, height);

            ___xxx__x__x_x___x_xxx__._xx_xx____x__x_xx_x__xx = true;

            ___xxx__x__x_x___x_xxx__._xxx__x__x__xx_xxx_x____(0);
            
        }
        public override void ___xxxxx__x__x__x_xx__xx(int left, int top, int right, int bottom)
        {
            // The values are kept in fields so that ApplyBounds can push the last bounds again
            // without new arguments.
            _left = left;
            _top = top;
            _right = right;
            _bottom = bottom;
            ApplyBounds();
        }
        /// <summary>
        /// Sets the main boundaries.
        /// </summary>
        private void ApplyBounds()
        {
            // If the member is null, the bounds are not passed on, but the call on the next line
            // still runs.
            ___xxx__x__x_x___x_xxx__?.__x_xxx_x_x____xxx_xx_(_left, _top, _right, _bottom);
            
            ____xx_xxx_xx_xx_x______();
        }
    }
}
