/*
 * Action that turns selected text in a text note into a child thought link. It is visible only for
 * a selection that crosses a line boundary: a real one, or an embedded line-return mark within a
 * single document line. It is enabled only for a writable editor. doAction widens the selection to
 * whole linked segments or whole lines, builds the link name from the covered text, and passes the
 * range and name to HighlightAndPutTer.
 */
using System;
using System.Linq;
using WelreLio.Core;
using Ixlerio;

namespace WelreLio.Notes.TextNoteActions
{
  [Injection("Notes.ExtractChildThought")]
  public class ExtractChildThoughtAction : WithCurrentNoteAction
  {
    public override bool isActionEnabled(ActionSource source)
    {
      return base.isActionEnabled(source) && !NoteController.Editor.IsReadOnly;
    }

    public override bool isActionVisible(ActionSource source)
    {
      bool spansLines;
      // One document line can stand for several visual lines when it contains the line-return
      // mark, so that case is checked on the selected text rather than on line numbers.
      if (NoteController.Editor.Document.IsOnOneLine(NoteController.Editor.Selection.Start, NoteController.Editor.Selection.End))
      {
        spansLines = NoteController.Editor.Document.GetText(NoteController.Editor.Selection.Start, NoteController.Editor.Selection.End, false).Contains(TextModel.NoteLink.MarkForLineReturn);
      }
      else
      {
        spansLines = CurrentNote.TextEditor.Selection.Start.Line != CurrentNote.TextEditor.Selection.End.Line;
      }
      return spansLines && CurrentNote.Kind == NoteModel.Editing.NoteKind.Text && CurrentNote.CanAddThoughts();
    }

    public override void doAction(INoteEditControllerAccess notesController)
    {
      TextModel.TextPosition start;
      TextModel.TextPosition end;
      string linkName;
      if (NoteController.Editor.Document.IsOnOneLine(NoteController.Editor.Selection.Start, NoteController.Editor.Selection.End))
      {
        start = NoteController.Editor.Selection.Start;
        end = NoteController.Editor.Selection.End;
        string text = NoteController.Editor.Document.GetLine(start.Line);
        // The range starts at the selection's own columns and only grows outward below.
        int newStartIdx = start.Column;
        int newEndIdx = end.Column;
        foreach (string linkedText in TextModel.NoteLink.FindLinkedTexts(text, false).ToList())
        {
          // Picks the first linked text whose span touches the selection, measured at its first
          // IndexOf occurrence in the line. Example: a 6-character link at column 4 with selection
          // columns 8 to 12 matches because 4+6 >= 8 and 4 <= 12.
          if ((text.IndexOf(linkedText) + linkedText.Length >= start.Column) && (text.IndexOf(linkedText) <= end.Column))
          {
            // Each line-return-separated piece of the matched link that overlaps the selection
            // widens the range to cover that whole piece.
            foreach (string matchedLinkedText in linkedText.Split(new string[] { TextModel.NoteLink.MarkForLineReturn }, StringSplitOptions.None).ToList())
            {
              if ((text.IndexOf(matchedLinkedText) + matchedLinkedText.Length >= start.Column) && (text.IndexOf(matchedLinkedText) <= end.Column))
              {
                newStartIdx = Math.Min(newStartIdx, text.IndexOf(matchedLinkedText));
                newEndIdx = Math.Max(newEndIdx, text.IndexOf(matchedLinkedText) + matchedLinkedText.Length);
              }
            }
            // Only the first overlapping link is used.
            break;
          }
        }
        start = new TextModel.TextPosition(start.Line, newStartIdx);
        end = new TextModel.TextPosition(end.Line, newEndIdx);
        linkName = NoteController.Editor.Document.GetText(start, end, true);
        // The marks become real newlines so the link name keeps its line breaks.
        linkName = linkName.Replace(TextModel.NoteLink.MarkForLineReturn, "\n");
      }
      else
      {
        // A multi-line selection is stretched from column 0 of its first line to the end of its
        // last line.
        int lastLine = NoteController.Editor.Selection.End.Line;
        start = new TextModel.TextPosition(NoteController.Editor.Selection.Start.Line, 0);
        end = new TextModel.TextPosition(lastLine, NoteController.Editor.Document.GetLine(lastLine).Length);
        linkName = NoteController.Editor.Document.GetText(start, end, true);
      }
      notesController.HighlightAndPutTer(start, end, linkName);
    }
  }
}
