/*
 * Clears the wallpaper of the selected thought by passing null to SetWallpaper. It is enabled only
 * when that thought currently has a wallpaper.
 */
using WelreLio.Client;
using WelreLio.Desktop.Data;

namespace WelreLio.Desktop.MenuActions
{
    [Register("Thought.RemoveDynamicWallpaper")]
    public class RemoveWallpaperThoughtAction : AbstractSetWallpaperThoughtAction
    {
        /// <summary>
        /// Adds HasWallpaper to the base conditions, so a thought with no wallpaper offers nothing
        /// to remove.
        /// </summary>
        public override bool IsEnabled(ActionContext context) =>
            base.IsEnabled(context) && HasWallpaper();

        protected override void Execute(ActionContext context)
        {
            ((LocalBrain)MenuAction.Brain).SetWallpaper(MenuAction.SelectedThought.Id, null);
        }
    }
}
