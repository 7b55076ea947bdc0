/*
 * Editable-note action that toggles image markup code through the controller's shortcut method.
 */
namespace WelreLio.Notes.TextNoteActions
{
  [Injection("Notes.InsertImage")]
  public class InsertImageAction : EditableNoteAction
  {
    public override void doAction(INoteEditControllerAccess notesController)
    {
      notesController.Shortcut_ToggleImageCode();
    }
  }
}
