/*
 * Clears the wallpaper of the current page thought by setting it to null, and is shown only when
 * the base page check passes and the thought already carries a wallpaper id.
 */
namespace WelreLio.Desktop.ThoughtActions
{
    [ATransmitTag("Thought.RemoveDynamicWallpaper")]
    public class RemoveDynamicWallpaper : _BaseThoughtThoughtAction
    {
        public override bool IsVisible(ThoughtActionContext context)
        {
            return base.IsVisible(context) && this.HasWallpaper();
        }

        protected override void Execute(ThoughtActionContext context)
        {
            BaseThoughtAction.Brain.SetWallpaper(BaseThoughtAction.CurrentThought.Id, null);
        }
    }
}
