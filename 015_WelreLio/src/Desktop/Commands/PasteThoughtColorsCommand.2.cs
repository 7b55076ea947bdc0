/*
 * Applies a foreground and background colour pair taken from the clipboard to thoughts. The
 * command is visible only when the window is active, thoughts may be edited and colours are on the
 * clipboard, and enablement mirrors visibility. Execute deserializes the clipboard bytes, targets
 * either the selection or the active thought, sets the colours in one call and then pushes an edit
 * Operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Colors;
using WelreLio.Core.Colors.Serialization;
using WelreLio.Data;

namespace WelreLio.Desktop.Commands
{
    [Plugin("Edit.PasteThoughtColors")]
    public class PasteThoughtColorsCommand : ThoughtColorsCommandBase
    {
        public override bool IsVisible(MindMap mindMap)
        {
            return MindMapCommand.IsWindowActive && MindMapCommand.CanEditThoughts && HasColorsInClipboard();
        }

        public override bool IsEnabled(MindMap mindMap)
        {
            // Mirrors IsVisible, so whenever the command shows it is also enabled.
            return IsVisible(mindMap);
        }

        public override string GetMenuHeader(MindMap mindMap)
        {
            return Texts.Get(Decode("\u000C90\t\n\u001C\u001D®", "R\u0007=¸¶\u0003") + ResourceSuffix, 0, false);
        }

        public override string GetMenuDescription(MindMap mindMap)
        {
            return Texts.Get(Decode("", ""), 1, false);
        }

        protected override void Execute(MindMap mindMap)
        {
            Brain brain = Workspace.Current.Brain;
            // Only the first set of the first Colors entry is used; any further sets on the
            // clipboard are ignored.
            ThoughtColorSet colors = ColorSerializer.Deserialize((byte[])PlatformHelper.GetClipboardData(Services.ThoughtColorsFormat)).Colors[0].FirstOrDefault();

            // The ids are copied into a new list, so SetThoughtColors receives its own collection
            // rather than the selection's.
            List<Guid> thoughtIds = new List<Guid>();

            // With a non-empty selection every selected thought is recoloured; otherwise only the
            // active thought is.
            if (MindMapCommand.Selection.ThoughtIds != null && MindMapCommand.Selection.ThoughtIds.Count > 0)
            {
                foreach (Guid id in MindMapCommand.Selection.ThoughtIds)
                {
                    thoughtIds.Add(id);
                }
            }
            else
            {
                thoughtIds.Add(MindMapCommand.ActiveThought.Id);
            }

            // One call recolours all targets together, in the brain's document.
            brain.SetThoughtColors(brain.Document, thoughtIds, colors.Foreground, colors.Background);
            // The Operation ties the edit to the current brain's document and identity id.
            Operation operation = Operation.Create(Texts.Get(Decode("JPDFDQNC", "%$#&&'#!"), 0, false), MindMapCommand.CurrentBrain.Document, MindMapCommand.CurrentBrain.Identity.Id, Operation.OperationKind.Edit, OperationFlags.None);

            Services.Operations.Push(operation);
        }

        /// <summary>
        /// Same XOR transform as in the other commands: the seed is the sum of the first four key
        /// characters, and index i uses (seed + 7·i) mod 255.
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
