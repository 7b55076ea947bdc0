/*
 * Scrolls the active document's selection into view, passing the viewport's visible height to the
 * move call. The command is enabled only while a loaded document has at least one selected item.
 */
using WelreLio.Logging;

namespace WelreLio.Commands
{
    [Handle("Edit.CenterSelectionInVisibleArea")]
    public class CenterSelectionInVisibleArea : AbstractCommand
    {
        private static readonly ILogger _log = LogManager.GetLogger(Resources.CenterSelectionInVisibleArea);

        public override bool CanExecute(CommandContext commandContext)
        {
            // The null check comes first because && short-circuits, so IsLoaded and DocumentView
            // are never read when no document is active.
            if (ActiveDocument != null
                && ActiveDocument.IsLoaded
                && ActiveDocument.DocumentView.Selection.Items.HasItems)
            {
                return true;
            }
            return false;
        }

        protected override void DoExecute(CommandContext context)
        {
            ActiveDocument.DocumentView.Selection.MoveSelectionIntoView(ActiveDocument.DocumentView.Viewport.GetVisibleRectangle().Height);
        }
    }
}
