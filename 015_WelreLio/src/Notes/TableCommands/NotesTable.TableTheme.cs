/*
 * Lets the user pick a theme for the table at the selection and stores it as a style block in the
 * table's last paragraph. Execute selects the table and shows TableThemeDialog. It finds any
 * existing block in that paragraph with StyleBlockParser.Find, then replaces the block or appends
 * a new one before refreshing the editor.
 */
namespace WelreLio.Notes.TableCommands {
    /// <summary>
    /// Command to change the current table theme (in the UI).
    /// </summary>
    [Command("NotesTable.TableTheme")]
    public class TableThemeCommand : TableCommand {
        public override bool CanExecute(CommandContext context) {
            // The command is enabled no matter where the selection is.
            return true;
        }
        public override string ToolTip {
            get {
                return base.ToolTip + Decode("", "Xb,ø\bþtR");
            }
        }
        public override void Execute(ExecuteContext context, bool fromContextMenu) {
            var table = NotesPanel.Editor.GetTable(NotesPanel.Editor.Selection.Start.Paragraph);
            // The table is selected before the dialog opens.
            table.Select();
            Ixlerio.Formatting.TableTheme response = TableThemeDialog.ShowDialog(out bool switchedTheme);
            // Find scans the text of the table's last paragraph and reports where a style block
            // starts and how long it is; start and end below span exactly that text.
            Ixlerio.Formatting.StyleBlock styleBlock = Ixlerio.Formatting.StyleBlockParser.Find(NotesPanel.Editor.Document.GetParagraphText(table.EndParagraph), out int styleStart, out int styleLength);
            var start = new Ixlerio.Formatting.TextPosition(table.EndParagraph, styleStart);
            var end = new Ixlerio.Formatting.TextPosition(table.EndParagraph, styleStart + styleLength);

            // A null response leaves the document untouched and skips the refresh.
            if (response != null) {
                // A switched theme only overwrites an existing block; with no block found, nothing
                // is inserted and the editor is not refreshed.
                if (switchedTheme) {
                    if (styleBlock != null) {
                        var switchedBlock = new Ixlerio.Formatting.StyleBlock();
                        response.WriteTo(switchedBlock, true);
                        NotesPanel.Editor.ReplaceText(switchedBlock.ToString(), start, end, out _, false);
                        NotesPanel.Editor.Refresh();
                        return;
                    }
                    return;
                }
                // Otherwise the chosen theme is written into a fresh block, which replaces any
                // existing block or is appended.
                var themeBlock = new Ixlerio.Formatting.StyleBlock();
                response.WriteTo(themeBlock, true);
                if (styleBlock != null) {
                    NotesPanel.Editor.ReplaceText(themeBlock.ToString(), start, end, out _, false);
                } else {
                    // Using the paragraph's length as the offset puts the block after all existing
                    // text; with 40 characters it goes in at offset 40.
                    var append = new Ixlerio.Formatting.TextPosition(table.EndParagraph, NotesPanel.Editor.Document.GetParagraphText(table.EndParagraph).Length);
                    NotesPanel.Editor.Document.InsertText(append, themeBlock.ToString(), NotesPanel.Editor.Selection, out _, out _, false);
                }
                // One refresh covers both the replace and the append branch.
                NotesPanel.Editor.Refresh();
            }
        }
        /// <summary>
        /// Decode XORs character i with (c + 7i) % 255, where c is the sum of key[0] to key[3].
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
