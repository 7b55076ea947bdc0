/*
 * Provides Redo. The command goes to the notes editor when the notes panel has focus in an active
 * window, and to the current brain's history otherwise. The menu header, IsEnabled and Execute
 * repeat the same focus test, so all three address the same target. For the brain, the first Redos
 * entry supplies the description shown both in the menu and in the pushed Operation.
 */
using System;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.History;

namespace WelreLio.Desktop.Commands
{
    [Plugin("Edit.Redo")]
    public class RedoCommand : MindMapCommand
    {
        public override String GetMenuHeader(MindMap mindMap)
        {
            // The notes-panel header is formatted with an empty description.
            if (MindMapCommand.IsWindowActive && MindMapCommand.NotesPanel.HasFocus)
            {
                return Texts.Get(Decode("ú¯ª£´²\u0087Ä", "Ç°\u00101)\u001B\u0013K") + ResourceSuffix, new String[] { "" });
            }

            string description = "";
            if (MindMapCommand.HasBrain)
            {
                // The first Redos entry is taken as the next step; an empty list leaves the
                // description empty.
                HistoryEntry entry = System.Linq.Enumerable.FirstOrDefault(MindMapCommand.CurrentBrain.GetHistory().Redos);
                if (entry != null)
                {
                    description = entry.Description;
                }
            }
            return Texts.Get(Decode("°\u0095odqyz\u000B", "îâQÐ?4V\u0001o¬jpý>") + ResourceSuffix, new String[] { description });
        }

        public override Boolean IsEnabled(MindMap mindMap)
        {
            if (MindMapCommand.IsWindowActive && MindMapCommand.NotesPanel.HasFocus)
            {
                // Defers to the editor's own redo state.
                return MindMapCommand.NotesPanel.Editor.CanRedo;
            }

            // Enabled only when a brain exists and its Redos list is not empty.
            return (MindMapCommand.HasBrain
                && MindMapCommand.CurrentBrain.GetHistory().Redos.Count > 0);
        }


        protected override void Execute(MindMap mindMap)
        {
            if (MindMapCommand.IsWindowActive && MindMapCommand.NotesPanel.HasFocus)
            {
                MindMapCommand.NotesPanel.Editor.Redo();
            }
            else
            {
                // The description is captured before Redo(1) runs, so it names the entry being
                // redone.
                var description = System.Linq.Enumerable.FirstOrDefault(MindMapCommand.CurrentBrain.GetHistory().Redos).Description;
                // Redoes exactly one step.
                MindMapCommand.CurrentBrain.Redo(1);
                Operation operation = Operation.Create(Texts.Get(Decode("", "ÕÀFæEâ}K") + ResourceSuffix, new String[] { description }), MindMapCommand.CurrentBrain.Document, MindMapCommand.CurrentBrain.Identity.Id, Operation.OperationKind.Edit, OperationFlags.None);
                Services.Operations.Push(operation);
            }
        }

        /// <summary>
        /// Returns false, so this command reports that running it records no history.
        /// </summary>
        public override bool RecordsHistory
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Identical XOR transform: the key's first four characters form the seed, and each
        /// character i is XORed with (seed + 7·i) mod 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
