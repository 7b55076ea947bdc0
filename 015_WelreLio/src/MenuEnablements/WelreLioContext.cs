// Gap: the menu enablement evaluators (MenuEnablements/, and their scrambled copies in ValviDex/Keyboard and chunk C,
// which name it _x__x__x___x_x__xxxx_x) are asked whether they accept a WelreLioContext; declared nowhere in the tree.
// The evaluators that compile read nothing of it yet, so it holds no members.
global using _x__x__x___x_x__xxxx_x = WelreLio.WelreLioContext;

namespace WelreLio
{
    /// <summary>What a menu enablement evaluator looks at.</summary>
    public class WelreLioContext
    {
    }
}
