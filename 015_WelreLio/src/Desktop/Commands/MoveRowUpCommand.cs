/*
 * Moves the table row at the context cell or at the selection start up by one, and disables itself
 * on a table's first line. The title gets a suffix from Unscramble when a context cell is present,
 * while the description is always extended. Like InsertColumnCommand, it works with ContextCell
 * and CommandTarget. It reads the selection line from NoteEditors.Active.
 */
using Ixlerio.Text;
using WelreLio.Core.Commands;
using WelreLio.Ui.Editor;
using WelreLio.Ui.Notes;
using WelreLio.UI.Windows.NotesTable.Menus;

#pragma warning disable S3776, S1481, S125, S1135

namespace WelreLio.Desktop.Commands
{
    [CommandName("NotesTable.MoveRowUp")]
    public class MoveRowUpCommand : NotesTableCommand
    {
        public override bool IsEnabled(
            CommandContext invocation)
        {
            // A context cell decides on its own and skips the base checks: its line must not be
            // the first line of a table.
            if (ContextCell != null)
                return
                    !IsFirstTableLine(
                        ContextCell.Position
                            .Line);

            // The selection line here comes from NoteEditors.Active, not from Editor.Document as
            // in the base class.
            return (base.IsEnabled(invocation) &&
                    IsInTable &&
                    !IsFirstTableLine(
                        WelreLio.UI.Windows.NotesTable.Menus.NoteEditors.Active.Selection.Start.Line));
        }

        public override bool IsVisible(
            CommandContext invocation)
        {
            if (ContextCell != null)
                return !ContextCell.IsColumn;

            return base.IsVisible(invocation);
        }

        public override string Title
        {
            get
            {
                if (ContextCell == null)
                    return base.Title;

                return base.Title + Unscramble("kYYZ,\"4", "°\u008Cp{à·äL\u0013ª'\u0091\u0095Ù)ÛE");
            }
        }

        /// <summary>
        /// Uses the same XOR routine as the column move commands, with the first four key
        /// characters summed into the seed.
        /// </summary>
        private static string Unscramble(
            string text,
            string key)
        {
            char conv = (char)(
                key[0] +
                key[1] +
                key[2] +
                key[3]);
            char[] src = text.ToCharArray();
            for (int i = 0; i < src.Length; ++i)
                // Xor string and return decryption
                src[i] = (char)(src[i] ^ ((int)(conv + i * 7) % 255));
            return new string(src);
        }

        public override string Description
        {
            get
            {
                return base.Description + Unscramble("", "ØBFö\u0085eò`");
            }
        }

        public override void Execute(CommandTarget context, bool fromContextMenu)
        {
            TextPosition position = context.Editor.Selection.Start;

            if (fromContextMenu && ContextCell != null)
                position =
                    ContextCell.Position;

            context.Editor.MoveRowUp(position);
        }
    }
}
