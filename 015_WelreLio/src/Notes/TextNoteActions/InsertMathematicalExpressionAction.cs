/*
 * Editable-note action that toggles formula code through the controller shortcut and adds no
 * enabling rules of its own.
 */
using WelreLio.Notes;

namespace WelreLio.Notes.TextNoteActions
{
  [Injection("Notes.InsertMathematicalExpression")]
  public class InsertMathematicalExpressionAction : EditableNoteAction
  {
    public override void doAction(INoteEditControllerAccess notesController)
    {
      notesController.Shortcut_ToggleFormulaCode();
    }
  }
}
