/*
 * Moves the table column at the clicked cell or at the selection start one place right, and is
 * enabled only while another column lies to its right. Unlike the left move, the base checks run
 * even for context-menu targets. The menu title and the description gain a suffix built by an
 * Unscramble helper that matches the left command's.
 */
using System;
using System.Collections.Generic;
using Ixlerio.Text;
using WelreLio.Core.Commands;
using WelreLio.Ui.Editor;
using WelreLio.Ui.Notes;

#pragma warning disable S3776, S1481, S125, S1135

namespace WelreLio.Desktop.Commands
{
    [CommandName("NotesTable.MoveColumnRight")]
    public class MoveColumnRightCommand : NotesTableCommand
    {
        public override bool IsEnabled(
            CommandInvocation invocation)
        {
            if (!base.IsEnabled(invocation))
                return false;

            List<int> columnPositions;

            if (MenuTarget != null)
            {
                columnPositions = GetColumnPositions(
                    MenuTarget.Position
                        .Line);
                // Column positions come from the clicked line, and ColumnIndex must be below Count
                // - 3. For example, with 6 positions only indices 0 to 2 qualify.
                return (MenuTarget.Cell
                       .ColumnIndex <
                   columnPositions.Count - 3);
            }

            columnPositions = GetColumnPositions(
                Editor.Document.Selection.Start.Line);

            // Fewer than three positions disables the command and guards the Count - 3 read.
            if (columnPositions.Count < 3)
                return false;

            // One before the third-from-last position. With positions 0, 5, 10, 15, 20 this is 10
            // - 1 = 9, so a selection start column above 9 disables the command.
            int lastColumnStart = columnPositions[columnPositions.Count - 3] - 1;

            return IsSelectionInTable && !(
                Editor.Document.Selection.Start
                .Column > lastColumnStart);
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

                return base.MenuTitle + Unscramble("ÊæøùÍÅÕ", "");
            }
        }

        public override string Description
        {
            get
            {
                return base.Description + Unscramble("x(&+?3\u0003", "\u009B²°;#&W");
            }
        }

        public override void ExecuteOnTable(NotesEditorContext context, bool fromContextMenu)
        {
            TextPosition position = context.TableEditor.Selection.Start;

            if (fromContextMenu && MenuTarget != null)
                position =
                    MenuTarget.Position;

            context.TableEditor.MoveColumnRight(position);
        }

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
    }
}
