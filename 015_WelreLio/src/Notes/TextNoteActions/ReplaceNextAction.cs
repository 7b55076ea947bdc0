/*
 * Find action that asks the main UI to replace a match by calling ReplaceNext with true.
 */
using WelreLio.Notes;

namespace WelreLio.Notes.TextNoteActions
{
  [Injection("Notes.ReplaceNext")]
  public class ReplaceNextAction : FindInNoteControllerAccessActionBase
  {
    public override void doAction(INoteEditControllerAccess notesController)
    {
      notesController.MainUIAccess.ReplaceNext(true);
    }
  }
}
