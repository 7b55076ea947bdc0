/*
 * Moves table rows down in a note, from either the selection or a right-clicked cell. When
 * ContextCell is set, it drives CanExecute, IsVisible and MenuText. Execute uses its position only
 * for context-menu calls, and in every other case uses the selection start.
 */
namespace WelreLio.Notes.TableCommands {
    /// <summary>
    /// Command to move the selected rows down in a table note.
    /// </summary>
    [Command("NotesTable.MoveRowDown")]
    public class MoveRowDownCommand : TableCommand {
        public override bool CanExecute(CommandContext context) {
            if (!base.CanExecute(context))
                return false;
            // A context cell takes priority: the command is enabled only if the paragraph after
            // the cell's is still a table paragraph, and IsInTable is not consulted.
            if (ContextCell != null)
                return NotesPanel.Editor.Document.IsTableParagraph(ContextCell.Position.Paragraph + 1);
            int rowNum = NotesPanel.Editor.Selection.Start.Paragraph;
            // A row is the last one when its paragraph belongs to a table but the next paragraph
            // does not.
            bool isLastRow = NotesPanel.Editor.Document.IsTableParagraph(rowNum) && !NotesPanel.Editor.Document.IsTableParagraph(rowNum + 1);
            return IsInTable && !isLastRow;
        }
        public override bool IsVisible(CommandContext context) {
            // A read-only context cell hides the command rather than only disabling it.
            if (ContextCell != null)
                return !ContextCell.IsReadOnly;
            return base.IsVisible(context);
        }
        public override string MenuText {
            get {
                // Without a context cell the base menu text is used unchanged, and a suffix is
                // added only for the context menu.
                if (ContextCell == null)
                    return base.MenuText;
                return base.MenuText + Decode("?íåöðÎÀ", "");
            }
        }
        public override string ToolTip {
            get {
                return base.ToolTip + Decode("", "");
            }
        }
        public override void Execute(ExecuteContext context, bool fromContextMenu) {
            Ixlerio.Formatting.TextPosition position = context.Editor.Selection.Start;
            // Both conditions are needed, so a ContextCell left set does not redirect calls that
            // come from elsewhere.
            if (fromContextMenu && ContextCell != null)
                position = ContextCell.Position;
            context.Editor.MoveRowDown(position);
        }
        /// <summary>
        /// Character i is XORed with (c + 7i) % 255, where c sums key[0] to key[3].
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
