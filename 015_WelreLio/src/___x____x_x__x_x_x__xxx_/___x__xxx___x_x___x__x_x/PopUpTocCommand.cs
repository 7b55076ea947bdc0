/*
 * Enabled only when the base check passes and the text read from the window at index 0 is
 * non-empty and differs from a library constant. Running it builds a new SearchTooltip on the same
 * window and calls one method on it.
 */
using WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Ixlerio._x_x_xx__x__x_xxxxx___;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Notes.PopUpTOC")]
    public class PopUpTocCommand : __x__xxxx___x
    {
        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context)
        {
            if (!base.__x__x_x_____x____x_xxx_(context))
                return false;

            string notes = ______xx___x_xx___x__x._xxxxxx_x____x_x__xx._xx_xx_xx__x_x_x_xxxxxx(______xx___x_xx___x__x._x_____x_x__xx_xxx.__x__x__xx__x_xx_xxx___x, 0);
            return notes != Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_._xxxx_x_xxxx_xx__x_x__xx && notes.Length > 0;
        }

        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx commandContext)
        {
            SearchTooltip tocWindow = new SearchTooltip(______xx___x_xx___x__x);
            tocWindow.__x_xx__xx__xxxxxxx_x___();
        }
    }
}
