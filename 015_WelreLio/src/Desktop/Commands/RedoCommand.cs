/*
 * Redoes the last undone change. When the notes editor has focus it uses that editor's own undo
 * manager, and otherwise the active brain's undo history. The title shows the description of the
 * next redo entry, and the enable state follows whichever stack applies. A brain redo posts a
 * status message naming what was redone.
 */
using WelreLio.Brains;
using WelreLio.Model;

namespace WelreLio.Desktop.Commands
{
    [Command("Edit.Redo")]
    public class RedoCommand : BrainCommand
    {
        public override string GetTitle(CommandContext context)
        {
            if (BrainCommand.IsBrainOpen && BrainCommand.NotesEditor.HasFocus)
                return Localizer.GetText(Decode("i^UR'#0u", "bU\u0010b^") + TitleKeySuffix, new string[] { "" });
            string historyCommandDefinition = "";
            if (BrainCommand.HasBrain)
            {
                // The first enumerated entry of RedoStack is the one redone next; an empty stack
                // leaves the description empty.
                UndoHistory.Entry entry = global::System.Linq.Enumerable.FirstOrDefault<UndoHistory.Entry>((global::System.Collections.Generic.IEnumerable<UndoHistory.Entry>) ((Brain) BrainCommand.ActiveBrain).GetHistory().RedoStack);
                if (entry != null)
                    historyCommandDefinition = entry.Description;
            }
            return Localizer.GetText(Decode("êßÚÓ¤¢·ô", "") + TitleKeySuffix, new string[] { historyCommandDefinition });
        }

        public override bool CanExecute(CommandContext context)
        {
            // Title, enable state and execution all test focus the same way, so they agree on
            // which history is the target.
            if (BrainCommand.IsBrainOpen && BrainCommand.NotesEditor.HasFocus)
                return BrainCommand.NotesEditor.UndoManager.CanRedo;
            return BrainCommand.HasBrain && ((Brain) BrainCommand.ActiveBrain).GetHistory().RedoStack.Count > 0;
        }

        protected override void OnExecute(CommandContext context)
        {
            if (BrainCommand.IsBrainOpen && BrainCommand.NotesEditor.HasFocus)
            {
                BrainCommand.NotesEditor.UndoManager.Redo();
            }
            else
            {
                // The description is read before Redo(1) runs, so the message names the entry
                // being redone. This expects a non-empty stack, as CanExecute checks.
                string historyCommandDefinition = global::System.Linq.Enumerable.FirstOrDefault<UndoHistory.Entry>((global::System.Collections.Generic.IEnumerable<UndoHistory.Entry>) ((Brain) BrainCommand.ActiveBrain).GetHistory().RedoStack).Description;
                ((Brain) BrainCommand.ActiveBrain).Redo(1);
                StatusMessage message = StatusMessage.CreateForBrain(Localizer.GetText(Decode("0áøáøÇÂ\u0080", "") + TitleKeySuffix, new string[] { historyCommandDefinition }), ((Brain) BrainCommand.ActiveBrain).CurrentUser, ((Brain) BrainCommand.ActiveBrain).Identity.BrainId, StatusMessage.MessageKind.Edit, MessagePriority.Normal);
                App.StatusBar.Post(message);
            }
        }

        /// <summary>
        /// Returning false keeps the redo from being recorded as a new undoable step.
        /// </summary>
        public override bool AddsToHistory => false;

        /// <summary>
        /// Works the same as the other Decode routines: it XORs each character with (seed +
        /// index*7) % 255, where the seed is the sum of the key's first four characters.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char ch = (char) ((int) key[0] + (int) key[1] + (int) key[2] + (int) key[3]);
            char[] charArray = value.ToCharArray();
            for (int index = 0; index < charArray.Length; ++index)
                charArray[index] = (char) ((uint) charArray[index] ^ (uint) (((int) ch + index * 7) % (int) byte.MaxValue));
            return new string(charArray);
        }
    }
}
