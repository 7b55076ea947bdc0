/*
 * Action that opens the table insertion dialog next to the active window. It is disabled when the
 * caret's line is already a table line or when content cannot be inserted.
 */
using Xwt;

namespace WelreLio.Notes.TextNoteActions
{
  [Injection("Notes.InsertTable")]
  public class InsertTableAction : EditableNoteAction
  {
    public override bool isActionEnabled(ActionSource source)
    {
      if (!base.isActionEnabled(source) || NoteController.Editor.Document.IsTableLine(NoteController.Editor.Selection.Start.Line))
      {
        return false;
      }
      return NoteController.CanInsertContent;
    }

    public override void doAction(INoteEditControllerAccess notesController)
    {
      WindowFrame newwindow = new InsertTableDialog(notesController.MainUIAccess.ActiveWindow, notesController);
      Point mainWindowPosition = ScreenHelper.Instance.GetPosition(notesController.MainUIAccess.ActiveWindow);
      // Shifts the dialog's location down by the active window's height from the window's screen
      // position.
      mainWindowPosition.Y += notesController.MainUIAccess.ActiveWindow.ScreenBounds.Height;
      newwindow.Location = mainWindowPosition;
      newwindow.Show();
    }
  }
}
