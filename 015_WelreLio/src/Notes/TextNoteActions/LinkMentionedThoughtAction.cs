/*
 * Action that opens or creates the link at the caret. It is visible when the caret is on a note
 * link whose thought exists, or when the note has a thought. It is enabled only for a single-line
 * selection that is not only spaces. The description names the linked thought, falls back to a
 * hint for regular thoughts and throws for other kinds, and the action is hidden from the main
 * menu.
 */
using System;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Mentions;
using Ixlerio;
using static WelreLio.CoreExchange;

namespace WelreLio.Notes.TextNoteActions
{
  [Injection("Notes.LinkMentionedThought")]
  public class LinkMentionedThoughtAction : WithCurrentNoteAction
  {
    public override bool isActionVisible(ActionSource source)
    {
      Links.NoteLinkInfo noteLink = NoteController.Editor.GetNoteLinkAt(NoteController.Editor.Selection.Start);

      // && binds tighter than ||, so a note that has a thought makes the action visible even with
      // no link at the caret.
      return noteLink != null && ((BrainClient)NoteController.Brain).GetThoughtThatHasThisNote((Guid)noteLink.ThoughtId).Exists() || CurrentNote.Thought != null;
    }

    public override string displayName => base.displayName + LINKED_THOUGHTS;

    public override bool isActionEnabled(ActionSource source)
    {
      if (!base.isActionEnabled(source))
      {
        return false;
      }
      NoteController.Editor.GetNoteLinkAt(NoteController.Editor.Selection.Start);
      // One call yields both the line span and the content checked on the next line.
      NoteController.Editor.Lines.GetSelectionInfo(NoteController.Editor.Selection, out TextModel.LineSpan lineSpan, out TextModel.TextContent content);
      return !content.IsOnlySpaces && !lineSpan.IsMultiLine;
    }

    public override string getDynamicDescriptionFor(ActionSource actionSource)
    {
      Links.NoteLinkInfo noteLink = NoteController.Editor.GetNoteLinkAt(NoteController.Editor.Selection.Start);

      if (noteLink != null)
      {
        // Stays empty when no thought is found, so the template still receives one argument.
        string thoughtName = "";
        Guid thoughtId = (Guid)noteLink.ThoughtId;
        MentionResult mentionedThought = ((BrainClient)NoteController.Brain).GetThoughtThatHasThisNote(thoughtId);
        if (mentionedThought.Exists())
        {
          thoughtName = mentionedThought.Thought.Name;
        }
        return Localization.GetText(NOTE_LINK_TITLE_TEMPLATE + MENTIONED_THOUGHTS, new string[] { thoughtName });
      }
      // Reached only when there is no link at the caret; any thought kind other than a regular
      // thought ends in an exception that names the kind.
      if (CurrentNote.Thought.Kind == Thoughts.ThoughtKind.RegularThought)
      {
        return Localization.GetText(NOTE_LINK_HINT, 0, false);
      }
      throw new Exception(TEXT_THIS_ACTION_CAN_BE_PERFORMED_ON_REGULAR_NOTES + $"{CurrentNote.Thought.Kind}");
    }

    public override bool visibleInMainMenu => false;

    public override void doAction(INoteEditControllerAccess notesController)
    {
      notesController.OpenOrCreateCurrentLink();
    }
  }
}
