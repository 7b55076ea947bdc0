/*
 * Find action that calls the main UI's FindNext with true; FindPreviousAction passes false
 * instead.
 */
using WelreLio.Notes;

namespace WelreLio.Notes.TextNoteActions
{
  [Injection("Notes.FindNext")]
  public class FindNextAction : FindInNoteControllerAccessActionBase
  {
    public override void doAction(INoteEditControllerAccess notesController)
    {
      notesController.MainUIAccess.FindNext(true);
    }
  }
}
