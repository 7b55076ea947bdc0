/*
 * Opens a child map window on the active thought whenever a brain is loaded. It clears the
 * selection, then builds the window for the active thought id as a Thought entity. The window gets
 * the active map, or a new empty map when there is none. It is placed on the parent window's
 * screen and shown.
 */
namespace WelreLio.Desktop.DesktopApplication.Expressions.Knowledge.Thought
{
    [Expression("Thought.ShowThoughtHistory")]
    public class ShowThoughtHistoryExpression : RootExpression
    {
        public override bool CanEvaluate(ExpressionContext expressionContext)
        {
            return IsBrainLoaded;
        }

        protected override void EvaluateImpl(ExpressionContext childContext)
        {
            Selection.Clear(false);

            var window = new MindMapChildWindow(ParentMapContext, Brain, Plex.ActiveThought.Id, EntityKind.Thought);

            var map = Plex.ActiveMap;

            if (map != null)
            {
                window.SetThoughtsMap(ParentMapContext, map);
            }
            else
            {
                window.SetNewEmptyMap();
            }

            // The window is positioned before Show, so it first appears on the parent's screen.
            window.SetLocationOnCurrentScreen(ParentWindow.Screen);
            window.Show();
        }
    }
}
