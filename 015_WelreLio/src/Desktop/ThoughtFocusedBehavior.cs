using static WelreLio.___xx_xxx_________xx_x__.Localization;

namespace WelreLio.Desktop
{
    [WelreLio.MenuEnablements.MenuEnablement("ThoughtFocused")]
    public class ThoughtFocusedBehavior : WelreLio.MenuEnablements.BaseMenuEnablementEvaluator
    {
        public override bool IsTrue => true;
        public override bool Accepts(WelreLioContext context)
        {
            return
                context != null &&
                context.Brain != null &&
                context.Brain.ActiveUser.ActiveHt.ActiveThought != null;
        }
    }
}
