/*
 * Runs a NotesBomAdder built on the current brain against the active thought; the action is
 * enabled only while a brain is open and something is selected.
 */
using WelreLio.Core;

namespace WelreLio.Actions.Applications
{
    [BrainActionInfo("Brain.AddNotesBOM")]
    public class AddNotesBOM : ThoughtAction
    {
        protected override void Execute(BrainActionContext context)
        {
            NotesBomAdder adder = new NotesBomAdder(BrainAction.Brain);
            adder.Run(BrainAction.ActiveThought);
        }

        public override bool IsEnabled(BrainActionContext context)
        {
            return BrainAction.HasBrain && HasSelection;
        }
    }
}
