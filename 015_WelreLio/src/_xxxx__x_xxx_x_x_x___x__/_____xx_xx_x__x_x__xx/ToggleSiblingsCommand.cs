/*
 * Inverts a settings flag. Then, for every brain view returned for Guid.Empty, it calls a method
 * chain on the selection and activates a thought by its Id. Every view thus runs these two steps
 * after the setting has changed.
 */
using System;
using WelreLio.__._x_xx___x__xx_xxxxxxx__x;
using WelreLio._____x__x__x_xxxxxxxxx;
using WelreLio._____x__x__x__xxx_______;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("View.ToggleSiblings")]
    public class ToggleSiblingsCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            return ____xx___x__x__xxxxxxx__.HasPlex;
        }
 
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            // The if/else has the same effect as negating the flag: true becomes false and false
            // becomes true.
            if (_x_xx__xx__x_xxx___x_xx_.Settings._xxx___x___xx_____x_xxxx)
            {
                _x_xx__xx__x_xxx___x_xx_.Settings._xxx___x___xx_____x_xxxx = false;
            }
            else
            {
                _x_xx__xx__x_xxx___x_xx_.Settings._xxx___x___xx_____x_xxxx = true;
            }
            foreach (_x___xxx_xxx_x_xx_x___xx view in DesktopMainWindow.GetBrainViews(Guid.Empty))
            {
                view.Brain.Selection._x_xxxx_______xx__xx_xxx.__x____x__xxx__xx_x__x_.__x___xx_xxx__xx_xx__xx_();
                // The cast is used only to read the thought's Id. The false and null arguments are
                // passed straight to ActivateThought.
                view.Brain.ActivateThought(((__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)view.Brain._xxxx_xx____x_xxx_xx).Id, false, null);
            }
        }
    }
}
