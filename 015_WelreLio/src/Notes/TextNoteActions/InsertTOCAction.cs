/*
 * Editable-note action that toggles table-of-contents markup through the controller's shortcut
 * method.
 */
namespace WelreLio.Notes.TextNoteActions
{
  [Injection("Notes.InsertTOC")]
  public class InsertTOCAction : EditableNoteAction
  {
    public override void doAction(INoteEditControllerAccess notesController)
    {
      notesController.Shortcut_ToggleTableOfContentsCode();
    }
  }
}
