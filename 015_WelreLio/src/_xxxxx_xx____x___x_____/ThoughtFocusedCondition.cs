/*
 * True only when the context has an active panel whose active user's ActiveHt holds an active
 * thought. A null context or null active panel makes it false, and a thought being present makes
 * it true.
 */
using Xwt;
using WelreLio._xxxxx_xx____x___x_____;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio.___xxxx____x___x___xx_x_._x__x_x_x__xx___x_xxxx_x_;
using Ixlerio;

namespace WelreLio._xxxxx_xx____x___x_____
{
    [_x__x_____xxx_x__x__xx_("ThoughtFocused")] 
    public class ThoughtFocusedCondition : _x_____x_x__x_xx_xx_ 
    { 
        public override bool __x_xxxxxxx_xxxx_xxxxx => true;

        public override bool _____xxx_x_x__xxxxxx_xxx(_xx_x___xxx__x_x_x_xx_x_ context) 
        { 
            return context != null && context.ActivePanel != null && context.ActivePanel.ActiveUser.ActiveHt.ActiveThought != null; 
        } 
    }
}
