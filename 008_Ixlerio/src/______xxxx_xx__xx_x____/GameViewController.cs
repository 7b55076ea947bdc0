/*
 * Derives a view controller that, after the base constructor runs with the wrapper view, creates
 * one object, copies one setting into another and then calls the wrapper view; resizing runs base
 * handling first.
 */
using Ixlerio._x_xx_xx__x_x_xxxxx_xx_x;

namespace Ixlerio.______xxxx_xx__xx_x____
{
   public class GameViewController : _xx____xxx__xx__x_x_x
   {
      public GameViewController(IIxlerioWrapperView wrapperView) : base(wrapperView)
      {
         _______x_____x_xx_xxx_x_ = new _xxxxx____x_x_x___xx_xx_(_______x__x__xx_x_x_x___._x__x____x____xxxxx_xxx, true);
         _x_xx_xxxxx_xx__xxx__x_.__xxx__x_xx_x_x_x_xx_x = _x_xx_xxxxx_xx__xxx__x_.___xx__xxxx_____x_x__x__;

         wrapperView._x_xx_x__x_xxxx____xx___();
      }

      public override void _x_xxx__xx_xxxxx_x_xx_xx(int width, int height)
      {
         // Base resize handling runs before the three settings below are applied.
         base._x_xxx__xx_xxxxx_x_xx_xx(width, height);

         _xx_xxx__xxx_xxxxx_x_xx._xx_____x_x___xxx___x(5, 15, 4, 5);
         _xx_xxx__xxx_xxxxx_x_xx._x_xx_______x_x________ = true;
         _xx_xxx__xxx_xxxxx_x_xx.____xx__xx___x_____x_x(0);
      }

      /// <summary>
      /// Auto-implemented override that stores its value without calling the base.
      /// </summary>
      public override bool _xx_x___xxxx____x_xx___ { get; set; }

   }
}
