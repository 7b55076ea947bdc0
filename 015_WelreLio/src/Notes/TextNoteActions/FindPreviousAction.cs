/*
 * Find action that calls the main UI's FindNext with false, the reverse of FindNextAction's true
 * argument.
 */
using WelreLio.Notes;

namespace WelreLio.Notes.TextNoteActions
{
  [Injection("Notes.FindPrevious")]
  public class FindPreviousAction : FindInNoteControllerAccessActionBase
  {
    public override void doAction(INoteEditControllerAccess notesController)
    {
      notesController.MainUIAccess.FindNext(false);
    }
  }
}
