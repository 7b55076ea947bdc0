/*
 * Calls two members of a shared class in a fixed order, then the same PreferencesShortcutsPanel
 * member that ImportBindingsCommand calls; both flags are false.
 */
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Application.RevertBindings")]
    public class RevertBindingsCommand : _x__xx__x__xx_x_x____x_
    {
        public override bool ___x__xx_xxxx_x________x => false;

        public override bool __x__xxx_xx__xxx_x__x_x => false;

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
        {
            __xxx___x_x_xxxxxxx_x_x_.___xxxx______xxxxxx__x_x();
            // ImportBindingsCommand calls this member with a file path; here it takes no argument.
            __xxx___x_x_xxxxxxx_x_x_.____x_x___xxx_xxx___x();
            PreferencesShortcutsPanel.___xx_xx_x__xxx___x_xx_x();
        }
    }
}
