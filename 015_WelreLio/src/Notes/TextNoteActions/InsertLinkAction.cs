/*
 * Action that inserts a note link or activates the one under the caret. It is visible whenever a
 * note is open. It is enabled only when the editor is writable, GetCurrentWord reports false and
 * content may be inserted. Its description switches between the plain link text and the
 * activate-or-create text, and doAction delegates to AddLink.
 */
using WelreLio.Core;
using Ixlerio;
using static WelreLio.CoreExchange;

namespace WelreLio.Notes.TextNoteActions
{
  [Injection("Notes.InsertLink")]
  public class InsertLinkAction : EditableNoteAction
  {
    public override bool isActionVisible(ActionSource source)
    {
      return CurrentNote != null;
    }

    public override bool isActionEnabled(ActionSource source)
    {
      if (!base.isActionEnabled(source) || NoteController.Editor.IsReadOnly)
      {
        return false;
      }
      // Only the final out flag is used; when GetCurrentWord sets it true the action is disabled.
      CurrentNote.TextEditor.GetCurrentWord(NoteController.Editor.Selection.Start, out string word, out string currentText, out TextModel.TextPosition wordStart, out TextModel.TextPosition wordEnd, out bool result);
      if (result)
      {
        return false;
      }
      return NoteController.CanInsertContent;
    }

    public override string getDynamicDescriptionFor(ActionSource actionSource)
    {
      // Falls through to the activate-or-create text when no note is open or the caret word
      // already lies inside a link.
      if (CurrentNote != null && !CurrentNote.HasCurrentWordInANoteLink(CurrentNote.CaretPosition, out TextModel.TextPosition linkPosition))
      {
        return Localization.GetText(NOTE_LINK, 0, false);
      }
      return Localization.GetText(ACTIVATE_AND_OR_CREATE_LINK, 0, false);
    }

    public override string displayName => base.displayName + PRESS_ENTER_TO_ACTIVATE;

    public override bool visibleInSubMenu => true;

    public override void doAction(INoteEditControllerAccess notesController)
    {
      notesController.AddLink();
    }
  }
}
