/*
 * Sets up the main screen: construction applies a default style, sets the current mode to the main
 * mode and requests a view refresh, and every resize reapplies fixed margins before rearranging.
 */
namespace Ixlerio.Screens
{
    public class MainScreen : ScreenBase
    {
        public MainScreen(IIxlerioWrapperView view) : base(view)
        {
            Style = new Ixlerio.Styling.ScreenStyle(Ixlerio.Styling.StyleKind.Default, true);
            ScreenSettings.CurrentMode = ScreenSettings.MainMode;
            view.RequestRefresh();
        }

        public override void OnResize(int width, int height)
        {
            base.OnResize(width, height);
            // These settings follow the base resize and come before Arrange, so the arrangement
            // uses them.
            Layout.SetMargins(5, 15, 4, 5);
            Layout.AutoSize = true;
            Layout.Arrange(0);
        }

        public override bool IsMainScreen { get; set; }
    }
}
