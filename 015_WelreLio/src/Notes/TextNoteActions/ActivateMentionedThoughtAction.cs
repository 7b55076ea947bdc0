/*
 * Editor action that activates the thought owning the current note. It is visible only when the
 * note's thought id resolves to an existing thought through the brain client, and its description
 * names that thought. It is hidden from the context menu, and doAction registers the thought
 * through the controller's AsyncUI callback.
 */
using System;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Mentions;

namespace WelreLio.Notes.TextNoteActions
{
  [Injection("Notes.ActivateMentionedThought")]
  public class ActivateMentionedThoughtAction : WithCurrentThoughtAction
  {
    public override bool isActionVisible(ActionSource source)
    {
      // Short-circuits on a null ThoughtOrSystem, so the Guid cast and lookup only run when the
      // note has one.
      return CurrentNote.ThoughtOrSystem != null && ((BrainClient)NoteController.Brain).GetThoughtThatHasThisNote((Guid)CurrentNote.ThoughtOrSystem.ThoughtId).Exists();
    }

    public override bool visibleInContextMenu => false;

    public override string getDynamicDescriptionFor(ActionSource source)
    {
      // Stays empty when the lookup finds nothing, so the localized text is still formatted with
      // one argument.
      string thoughtName = "";
      MentionResult thought = ((BrainClient)NoteController.Brain).GetThoughtThatHasThisNote((Guid)CurrentNote.ThoughtOrSystem.ThoughtId);
      if (thought.Exists())
      {
        thoughtName = thought.Thought.Name;
      }
      return Localization.GetText("" + MENTIONED_THOUGHTS, new string[] { thoughtName });
    }

    public override void doAction(INoteEditControllerAccess notesController)
    {
      // AsyncUI supplies the thought id to the delegate, which registers it as the current thought
      // access with the brain client.
      notesController.AsyncUI(delegate (Guid thoughtId)
      {
        ((BrainClient)NoteController.Brain).RegisterCurrentThoughtAccessAction(thoughtId, true, null);
        return;
      }
      );
    }
  }
}
