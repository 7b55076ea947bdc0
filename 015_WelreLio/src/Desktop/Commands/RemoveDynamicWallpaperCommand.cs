/*
 * Clears the active thought's wallpaper by setting its path to null. The command is shown only
 * when the inherited checks pass and a wallpaper is already set.
 */
namespace WelreLio.Desktop.Commands
{
    [Command("Thought.RemoveDynamicWallpaper")]
    public class RemoveDynamicWallpaperCommand : DynamicWallpaperCommandBase
    {
        public override bool IsVisible(CommandContext context)
        {
            // The base check runs first, so HasWallpaper only runs when an active thought exists.
            return base.IsVisible(context) && this.HasWallpaper();
        }

        protected override void ExecuteCore(CommandContext context)
        {
            CommandBase.Brain.SetWallpaper(CommandBase.ActiveThought.Id, null);
        }

        public RemoveDynamicWallpaperCommand()
        {
        }
    }
}
