/*
 * Moves table rows up in a note, mirroring the row-down command. A right-clicked ContextCell, when
 * present, decides enablement, visibility and menu text. Execute moves the row at that cell only
 * for context-menu calls, and at the selection start otherwise.
 */
namespace WelreLio.Notes.TableCommands {
    /// <summary>
    /// Command to move the selected rows up in a table note.
    /// </summary>
    [Command("NotesTable.MoveRowUp")]
    public class MoveRowUpCommand : TableCommand {
        public override bool CanExecute(CommandContext context) {
            // With a context cell the result returns before base.CanExecute runs, so only the
            // first-row test decides.
            if (ContextCell != null)
                return !IsFirstRow(ContextCell.Position.Paragraph);
            // `&&` short-circuits, so IsFirstRow runs only after the base check and IsInTable
            // pass.
            return base.CanExecute(context)
                && IsInTable
                && !IsFirstRow(NotesPanel.Editor.Selection.Start.Paragraph);
        }
        public override bool IsVisible(CommandContext context) {
            // Read-only context cells hide the command.
            if (ContextCell != null)
                return !ContextCell.IsReadOnly;
            return base.IsVisible(context);
        }
        public override string MenuText {
            get {
                // The base text is returned as is outside the context menu.
                if (ContextCell == null)
                    return base.MenuText;
                return base.MenuText + Decode("", "-\x90%|$\x86{+\rf");
            }
        }
        public override string ToolTip {
            get {
                return base.ToolTip + Decode("óÑÑ¢¤º¼", "");
            }
        }
        public override void Execute(ExecuteContext context, bool fromContextMenu) {
            Ixlerio.Formatting.TextPosition position = context.Editor.Selection.Start;
            // The context cell's position replaces the selection only for context-menu calls with
            // a cell set.
            if (fromContextMenu && ContextCell != null)
                position = ContextCell.Position;
            context.Editor.MoveRowUp(position);
        }
        /// <summary>
        /// Each character is XORed with (c + 7i) % 255, c being the sum of the key's first four
        /// characters.
        /// </summary>
        private static string Decode(string text, string key) {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++) {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
