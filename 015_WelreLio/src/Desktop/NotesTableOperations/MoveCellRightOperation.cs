/*
 * Enables and runs a move-right of the selected table cells, moving the whole column when the
 * range is one column ending on the last row. IsEnabled checks the range from GetCellRange against
 * the column count and the selection offset against the paragraph's cell boundaries, and Decode
 * builds the suffix added to the base command name.
 */
using System;
using System.Collections.Generic;
using Ixlerio.Notes;
using WelreLio;
using WelreLio.Data;

namespace WelreLio.Desktop.NotesTableOperations
{
	[OperationId("NotesTable.MoveCellRight")]
	public class MoveCellRightOperation : NotesTableOperationBase
	{
		public override bool IsEnabled(OperationContext context)
		{
			if(!base.IsEnabled(context))
			{
				return false;
			}
			NoteTable table = Workspace.NotesEditor.GetTable(Workspace.NotesEditor.Selection.Start.Paragraph);
			int startColumn;
			int startRow;
			int endColumn;
			int endRow;
			Workspace.NotesEditor.GetCellRange(Workspace.NotesEditor.Selection.Start, Workspace.NotesEditor.Selection.End, out startColumn, out startRow, out endColumn, out endRow);
			// Needs a table and an end column below ColumnCount - 2: with ColumnCount 5, end
			// columns 0 to 2 pass.
			bool canMoveRight = !(table == null) && (endColumn < table.ColumnCount - 2 && !(endColumn == -1));
			List<int> boundaries = GetCellBoundaries(Workspace.NotesEditor.Selection.Start.Paragraph);
			if(boundaries.Count < 3)
			{
				return false;
			}
			// The third boundary from the end, less one, is the last offset still allowed; with
			// seven boundaries that is boundaries[4] - 1.
			int lastCellStart = boundaries[boundaries.Count - 3] - 1;
			return (IsInTable || canMoveRight) && !(Workspace.NotesEditor.Selection.Start.Offset > lastCellStart);
		}

		public override string CommandName
		{
			get
			{
				return base.CommandName + Decode("qS/,&8:", "Ds\u000Co9\u0082Ø\u0094f");
			}
		}

		public override void Execute(EditorHost host, bool fromContextMenu)
		{
			NoteTable table = Workspace.NotesEditor.GetTable(Workspace.NotesEditor.Selection.Start.Paragraph);
			int startColumn;
			int startRow;
			int endColumn;
			int endRow;
			Workspace.NotesEditor.GetCellRange(Workspace.NotesEditor.Selection.Start, Workspace.NotesEditor.Selection.End, out startColumn, out startRow, out endColumn, out endRow);
			// Same single-column, last-row test as the left move, here choosing
			// MoveTableColumnRight.
			if(startColumn == endColumn && endRow == table.RowCount - 1)
			{
				host.Editor.MoveTableColumnRight(host.Editor.Selection.Start);
				return;
			}
			host.Editor.MoveTableCellRight(host.Editor.Selection.Start);
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
