/*
 * Find action that calls the main UI's ReplaceNext with false, the opposite of ReplaceNextAction's
 * argument.
 */
using WelreLio.Notes;

namespace WelreLio.Notes.TextNoteActions
{
  [Injection("Notes.ReplacePrevious")]
  public class ReplacePreviousAction : FindInNoteControllerAccessActionBase
  {
    public override void doAction(INoteEditControllerAccess notesController)
    {
      notesController.MainUIAccess.ReplaceNext(false);
    }
  }
}
