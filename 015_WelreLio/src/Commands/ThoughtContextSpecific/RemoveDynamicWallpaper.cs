namespace WelreLio.Commands.ThoughtContextSpecific
{
    /// <summary>
    /// Remove the dynamic wallpaper from the selected thought.
    /// </summary>
    [CommandId("Thought.RemoveDynamicWallpaper")]
    public class RemoveDynamicWallpaper : DynamicWallpaperCommand
    {
        /// <inheritdoc/>
        public override bool IsEnabled(CommandContext context)
        {
            return base.IsEnabled(context) && HasDynamicWallpaper();
        }

        /// <inheritdoc/>
        protected override void Execute(CommandContext context)
        {
            // null path removes dynamic wallpaper in backend.
            Brain.SetDynamicWallpaper(ActiveItem.Id, (string?)null);
        }
    }
}
