/*
 * Registered as Thought.ShowThoughtHistory, this command opens a history window for the active
 * brain. It is available only while one static flag of the base class is set. Running it builds
 * the window from the base class's shared state and gives it the current selection if there is
 * one. It then places the window against a screen and shows it.
 */
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Thought.ShowThoughtHistory")]
    public class __xx_xx____x_x____x___xx : ________x__x_x_x_xx__x_
    {
        public override bool CanExecute(CommandContext context) =>
            ________x__x_x_x_xx__x_._x___x__xxxx__xx_xxxxxx_;

        protected override void OnExecute(CommandContext context)
        {
            _x__x__x___x_x__xxxx_x.__xx_x_x_x_x__x__x__xxx(false);
            __x_x_x__xx___xxxx_x_xxx
                historyWindow = new __x_x_x__xx___xxxx_x_xxx(________x__x_x_x_xx__x_._xxx___xxx_x_x____xx_xxx, ________x__x_x_x_xx__x_.ActiveBrain, ________x__x_x_x_xx__x_._x_xxxxx_xxx___xx__._xx___x__x__x____x_xx.Id, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx_xx__x_x_xx___xx_xxxx.IdFriendlyNameAndMaster);

            WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x__x___x_x___x_x_xx_ selection = ________x__x_x_x_xx__x_._x_xxxxx_xxx___xx__._x___xxx_xxx__xx__xxx__x;
            // The window either receives the current selection or falls back to its own default
            // initialisation when nothing is selected, so it always gets exactly one of the two
            // setup calls before Show.
            if (selection != null)
                historyWindow.____xxxx_xxxxxxx_xx_xx_x(________x__x_x_x_xx__x_._xxx___xxx_x_x____xx_xxx, selection);
            else
                historyWindow._x_xxx_xx_xx__x__xxxxx__();

            // The window is positioned relative to a screen before Show, so it appears in place
            // rather than moving after it is visible.
            historyWindow._x__xx_xx_xx__xxxxx_x_xx(________x__x_x_x_xx__x_.__xxx___xx__x__x_xx_____.Screen);
            historyWindow.Show();
        }
    }
}
