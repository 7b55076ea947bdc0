/*
 * Action that shows a table-of-contents dialog for the current note. It is enabled only when the
 * note's TOC toggle text is non-empty and differs from the display marker.
 */
using Ixlerio;

namespace WelreLio.Notes.TextNoteActions
{
  [Injection("Notes.PopUpTOC")]
  public class PopUpTOCAction : WithCurrentThoughtAction
  {
    public override bool isActionEnabled(ActionSource source)
    {
      if (!base.isActionEnabled(source))
      {
        return false;
      }
      // The toggle text is computed over the whole note content, starting from offset 0.
      string tocToggleText = CurrentNote.TableOfContents.GetToggleText(CurrentNote.Content.Text, 0);
      return tocToggleText != TextModel.Markup.TEXT_TOC_DISPLAY && tocToggleText.Length > 0;
    }

    public override void doAction(INoteEditControllerAccess notesController)
    {
      PopUpTOCDialog dialog = new PopUpTOCDialog(CurrentNote);
      dialog.Show();
    }
  }
}
