/*
 * Toggles a boolean in the shared settings object and then calls a method on a helper reached
 * through the base class. The menu entry therefore behaves as a check item whose state is read
 * back from that same setting.
 */
using WelreLio._____x__x__x_xxxxxxxxx;
using WelreLio._____x__x__x__xxx_______;
using ValviDex;
using ValviDex._xxx_xx____xxxx__;
using Xwt;
 
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("Window.ContentTab.AttachmentsAsList")]
    public class AttachmentsAsListCommand : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            return ____xx___x__x__xxxxxxx__._x___xxxx_x_x_xxx____;
        }
 
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            // Flipping the stored value in place makes repeated runs alternate. IsChecked reads
            // this same field, so the checkmark follows without any extra state.
            _x_xx__xx__x_xxx___x_xx_.Settings._xx___xx__x__x_x_______x = !_x_xx__xx__x_xxx___x_xx_.Settings._xx___xx__x__x_x_______x;
            ____xx___x__x__xxxxxxx__._xx_xx_x___x__x_x__xx._x_x_x___xx__x_xx_x_x__();
        }
 
        public override bool IsChecked(___________x_xxxxx_xx_x context)
        {
            return _x_xx__xx__x_xxx___x_xx_.Settings._xx___xx__x__x_x_______x;
        }
 
        public override bool IsVisible(___________x_xxxxx_xx_x context)
        {
            return _x_x_xx_xxxx__x___xx_xx_._x_x____x____xxxx_x_xx;
        }
    }
}
