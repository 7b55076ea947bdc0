/*
 * Routes the type shortcut to whichever surface is active, in a fixed order: an open thought
 * editor first, then a thought panel, and otherwise the shell's types target.
 */
namespace WelreLio.Desktop.Actions
{
    [ActionExport("Navigate.ActivateType")]
    public class ActivateTypeAction : ActionBase
    {
        public override bool CanExecute(ActionContext context) 
        { 
            return UiState.ActiveThoughtEditor != null || UiState.ActiveThoughtPanel != null || IsMainWindowActive;
        }

        protected override void OnExecute(ActionContext context)
        { 
            if (UiState.ActiveThoughtEditor != null)
            {
                ThoughtEditor editor = UiState.ActiveThoughtEditor;
                // The editor is marked to stay open before the focus change, which runs after a
                // 100 ms delay on the captured editor instance.
                editor.KeepOpen = true;
                UiTimer.Schedule(100, () =>
                {
                    editor.FocusTypes(); 
                    return false;
                });
                return;
            }
            if (UiState.ActiveThoughtPanel != null)
            {
                UiState.ActiveThoughtPanel.ActivateType();
                return;
            }
            Shell.ActivateTarget(FocusTargets.Types);
        }
    }
}
