/*
 * Moves the table column at the clicked cell or at the selection start one place left, and is
 * enabled only when a column exists to its left. When there is a context-menu target, the menu
 * title gets a suffix built at runtime by Unscramble; the description always gets one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Text;
using WelreLio.Core.Commands;
using WelreLio.Ui.Editor;
using WelreLio.Ui.Notes;

#pragma warning disable S3776, S1481, S125, S1135

namespace WelreLio.Desktop.Commands
{
    [CommandName("NotesTable.MoveColumnLeft")]
    public class MoveColumnLeftCommand : NotesTableCommand
    {
        public override bool IsEnabled(
            CommandInvocation invocation)
        {
            // Menu targets skip the base checks. ColumnIndex must exceed 1, so a target at column
            // index 1 cannot move left.
            if (MenuTarget != null)
                return (MenuTarget.Cell
                       .ColumnIndex >
                   1);

            if (!base.IsEnabled(invocation))
                return false;

            List<int> columnPositions = GetColumnPositions(
                Editor.Document.Selection.Start.Line);

            // Fewer than three column positions disables the command and also guards the index 2
            // read below.
            if (columnPositions.Count < 3)
                return false;

            int firstColumnEnd = columnPositions[2];

            // The selection start must lie at or beyond columnPositions[2]. For example, a start
            // column of 4 when that position is 6 disables the command.
            return IsSelectionInTable && !(
                Editor.Document.Selection.Start
                .Column < firstColumnEnd);
        }

        public override bool IsVisible(
            CommandInvocation invocation)
        {
            if (MenuTarget != null)
                return MenuTarget.IsColumn;

            return base.IsVisible(invocation);
        }

        public override string MenuTitle
        {
            get
            {
                if (MenuTarget == null)
                    return base.MenuTitle;

                return base.MenuTitle + Unscramble("O}uF@^P", "\u0017]-kûJb2WÜ");
            }
        }

        /// <summary>
        /// Sums the first four key characters into a char, then XORs each text character with (sum
        /// + 7 * index) % 255. With a sum of 100, index 0 uses 100 and index 1 uses 107.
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
                return base.Description + Unscramble(")\u001B\u0017äîàò", "\nI·`\u0018GI");
            }
        }

        public override void ExecuteOnTable(NotesEditorContext context, bool fromContextMenu)
        {
            TextPosition position = context.TableEditor.Selection.Start;

            if (fromContextMenu && MenuTarget != null)
                position =
                    MenuTarget.Position;

            context.TableEditor.MoveColumnLeft(position);
        }
    }
}
