using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Ixlerio;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using WelreLio.___x____x_x__x_x_x__xxx_._xxxxxxx_x__xxxx___xx;
using WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x;
using WelreLio.___x____x_x__x_x_x__xxx_._x_xxxxx_x__x_x__x__x__x;
using WelreLio.___x____x_x__x_x_x__xxx_.___x_xxxx___x_x_xxxx__x;
using WelreLio.___x____x_x__x_x_x__xxx_._x____x_xx___xxx____x__;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._xx__xxxx_x_xxxx_x___x__;
using WelreLio.___x____x_x__x_x_x__xxx_._x__xx_x_xx______xxx__xx;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    [___x_xx_x_xxx_x___x_xx__("ThoughtFocused")]

    public class ThoughtFocusedMenuEnablementEvaluator : _xxx__x__x__x_xxx_x_x___
    {
        public override bool ____xxxx_x_xxx__x_x_xx_x { get { return true; } }

        public override bool _xx_xx____x_____x_xxx_x_(__x_xx_x_____xx_x_xxxx_x solutionPart)
        {
            var hasThoughtFocused = solutionPart != null
                                    && solutionPart.Brain != null
                                    && solutionPart.Brain.ActiveUser.ActiveHt.ActiveThought != null;

            return hasThoughtFocused;
        }
    }

}
