/*
 * Enables and runs a move-left of the selected table cells, switching to a whole-column move when
 * the range is one column ending on the last row. IsEnabled combines the range from GetCellRange
 * with the cell boundary offsets of the selection's paragraph.
 */
using System;
using System.Collections.Generic;
using Ixlerio.Notes;
using WelreLio;
using WelreLio.Data;

namespace WelreLio.Desktop.NotesTableOperations
{
	[OperationId("NotesTable.MoveCellLeft")]
	public class MoveCellLeftOperation : NotesTableOperationBase
	{
		public override bool IsEnabled(OperationContext context)
		{
			if(!base.IsEnabled(context))
			{
				return false;
			}
			int startColumn;
			int startRow;
			int endColumn;
			int endRow;
			Workspace.NotesEditor.GetCellRange(Workspace.NotesEditor.Selection.Start, Workspace.NotesEditor.Selection.End, out startColumn, out startRow, out endColumn, out endRow);
			// canMoveLeft holds only for start columns of 2 or more.
			bool canMoveLeft = startColumn > 1 && !(startColumn == -1);
			List<int> boundaries = GetCellBoundaries(Workspace.NotesEditor.Selection.Start.Paragraph);
			if(boundaries.Count < 3)
			{
				return false;
			}
			// Offsets before the third boundary lie in the first cell, where a left move is
			// refused even inside a table.
			int firstCellEnd = boundaries[2];
			return (IsInTable || canMoveLeft) && !(Workspace.NotesEditor.Selection.Start.Offset < firstCellEnd);
		}

		public override string CommandName
		{
			get
			{
				return base.CommandName + Decode("¿lbwsOO", "Ó\u0018\"ï\u009A+ãW^\u0015Ð5,");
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
			// With RowCount 6, a range in one column ending on row 5 moves the whole column rather
			// than the cells.
			if(startColumn == endColumn && endRow == table.RowCount - 1)
			{
				host.Editor.MoveTableColumnLeft(host.Editor.Selection.Start);
				return;
			}
			host.Editor.MoveTableCellLeft(host.Editor.Selection.Start);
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
