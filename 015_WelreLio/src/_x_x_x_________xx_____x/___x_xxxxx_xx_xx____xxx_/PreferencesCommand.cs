/*
 * Builds a dialog object for the entry type given to the public static ShowPreferences and calls a
 * method on it. Execute calls ShowPreferences with the default argument.
 */
using WelreLio._xx__xx__x_x_x___x__xxx_;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Application.Preferences")]
    public class PreferencesCommand : _x__xx__x__xx_x_x____x_
    {
        public static void ShowPreferences(
            ___x_xx_xx___xx____x_xxx entryType = ___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____)
        {
            // The null-conditional skips focusing when the shared object is null; the dialog is
            // still created afterwards.
            ____x____xxxx_xxxxxxx_xx?.SearchBox.SetFocus();

            __xxxx_xx_xxx_xxxx__xx dialog = new __xxxx_xx_xxx_xxxx__xx(entryType, null);
            dialog.__x____xx_x___x_____xx(_xx_xx___x_x___x__x_x_);
        }

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
            => ShowPreferences();
    }
}
