/*
 * Find action that does nothing but ask the main UI to show its find-and-replace bar.
 */
using WelreLio.Notes;

namespace WelreLio.Notes.TextNoteActions
{
  [Injection("Notes.FindReplace")]
  public class FindReplaceAction : FindInNoteControllerAccessActionBase
  {
    public override void doAction(INoteEditControllerAccess notesController)
    {
      notesController.MainUIAccess.ShowFindReplaceBar();
    }
  }
}
