namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [WelreLio.Command("Thought.RemoveDynamicWallpaper")]
    public class RemoveDynamicWallpaperCommand : WelreLio.Desktop.Commands.DynamicWallpaperCommandBase
    {
        public override bool IsVisible(WelreLio.CommandContext context) =>
            base.IsVisible(context) && HasWallpaper();

        protected override void ExecuteCore(WelreLio.CommandContext context)
        {
            WelreLio.Desktop.Commands.AppCommand.Brain.SetWallpaper(WelreLio.Desktop.Commands.AppCommand.ActiveThought.Id, (string)null);
        }
    }
}
