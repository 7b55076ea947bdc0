/*
 * Opens the properties window for the active thought, with only one such window open at a time. It
 * first checks whether the active map's wallpaper is dynamic and passes that flag to the window.
 * The window then gets the active map or a new empty one, is placed on the parent window's screen
 * and is shown.
 */
namespace WelreLio.Desktop.DesktopApplication.Expressions.Knowledge.Thought
{
    [Expression("Thought.ShowThoughtProperties")]
    public class ShowThoughtPropertiesExpression : RootExpression
    {
        public override bool CanEvaluate(ExpressionContext expressionContext)
        {
            return IsBrainLoaded;
        }

        public override string Title
        {
            get => Strings.___thought;
        }

        protected override void EvaluateImpl(ExpressionContext childContext)
        {
            // A non-null Instance means a properties window is already open, so the command does
            // nothing rather than open a second one.
            if (ThoughtPropertiesWindow.Instance != null)
            {
                return;
            }

            var hasDynamicWallpaper = false;

            var map = Plex.ActiveMap;

            if (map != null)
            {
                // Without an active map the flag stays false.
                hasDynamicWallpaper = Plex.GetWallpaperKind(map.Wallpaper) == WallpaperKind.Dynamic;
            }

            var window = new ThoughtPropertiesWindow(ParentMapContext, Brain, Plex.ActiveThought.Id, hasDynamicWallpaper);

            if (map != null)
            {
                window.SetThoughtMap(ParentMapContext, map);
            }
            else
            {
                window.SetNewEmptyMap();
            }

            window.SetLocationOnCurrentScreen(ParentWindow.Screen);
            window.Show();
        }
    }
}
