/*
 * Enables and runs a move-down of the selected table cells, using a whole-row move in one case.
 * IsEnabled and Execute both read the selection's cell range through GetCellRange, where -1 marks
 * no cell, and Execute applies the move to the host editor at its selection start.
 */
using Ixlerio.Notes;
using WelreLio;
using WelreLio.Data;

namespace WelreLio.Desktop.NotesTableOperations
{
	[OperationId("NotesTable.MoveCellDown")]
	public class MoveCellDownOperation : NotesTableOperationBase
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
			// Needs a table and a row below the range: with RowCount 4, endRow 2 passes (3 < 4)
			// but endRow 3 fails.
			bool canMoveDown = !(table == null) && (endRow + 1 < table.RowCount && !(endRow == -1));
			int paragraph = Workspace.NotesEditor.Selection.Start.Paragraph;
			bool isLastRow = Workspace.NotesEditor.Document.IsTableParagraph(paragraph) && !Workspace.NotesEditor.Document.IsTableParagraph(paragraph + 1);
			return (IsInTable && !isLastRow) || canMoveDown;
		}

		public override string CommandName
		{
			get
			{
				return base.CommandName + Decode("", "Úeü\u00A0Q\u0084\u000BP°þÖZ");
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
			// A single-row range ending at column ColumnCount - 2 (column 3 when ColumnCount is 5)
			// moves the whole row instead of the cells.
			if(startRow == endRow && endColumn == table.ColumnCount - 2)
			{
				host.Editor.MoveTableRowDown(host.Editor.Selection.Start);
				return;
			}
			host.Editor.MoveTableCellDown(host.Editor.Selection.Start);
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++)
			{
				// XORs each character with (seed + 7 × index) % 255, where the seed is the sum of
				// the key's first four characters; seed 300 at index 2 gives 314 % 255 = 59.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
