/*
 * Moves the selected notes-table cells down by one. CanExecute reads the continuous selection
 * bounds from GetContinuousSelection and the table from GetCells, both keyed by the view data's
 * Index. Execute repeats that lookup and picks between a single-cell move and a whole-selection
 * move.
 */
using System;
using Ixlerio.Notes;
using Ixlerio.Tables;
using KeyAttribute = Ixlerio.String.KeyAttribute;

namespace WelreLio.Desktop.Commands
{
	/// <summary>
	/// Moves the selected cells of a notes table down by one cell.
	/// </summary>
	[Key("NotesTable.MoveCellDown")]
	public class MoveCellDownCommand : NotesTableCommandOnSelection
	{
		/// <inheritdoc />
		public override bool CanExecute (CommandTargetView target)
		{
			bool canExec;
			
			if (!(canExec = base.CanExecute (target)))
				return canExec;
			
			// The same Data.Index is used to fetch the cell table here and as the row index for
			// the question check below.
			TableCells cells = Workspace.Notes.GetCells (Workspace.Notes.View.Data.Index);
			int startColumn, startRow, endColumn, endRow;
			Workspace.Notes.GetContinuousSelection (Workspace.Notes.View.Data, Workspace.Notes.View.SelectedCells, out startColumn, out startRow, out endColumn, out endRow);
			// A row must exist below the selection: with 5 rows, endRow 3 passes (4 < 5) but
			// endRow 4 fails; endRow -1 also fails.
			bool somethingDownIfChange = cells != null && endRow + 1 < cells.Rows && endRow != -1;
			int rowIndex = Workspace.Notes.View.Data.Index;
			// Blocks the selection-only path when this row passes OneQuestionPerRowOnly but the
			// next row does not.
			bool sameRowAsQuestion = Workspace.Notes.DataSelectors.OneQuestionPerRowOnly (rowIndex) && !Workspace.Notes.DataSelectors.OneQuestionPerRowOnly (rowIndex + 1);
			
			// Room below the selection enables the command on its own, even when the question
			// check fails.
			return (base.IsSomethingSelected && !sameRowAsQuestion) || somethingDownIfChange;
		}
		
		/// <inheritdoc />
		public override string Description {
			get {
				return base.Description + Decode ("²\u009E\u0090bdz|", "ö¹¤\u009B×^è_V\u000EËÙpfU\u008AÕ»\\õê0");
			}
		}
		/// <inheritdoc />
		public override void Execute (CommandTarget target, bool invert)
		{
			TableCells cells = Workspace.Notes.GetCells (Workspace.Notes.View.Data.Index);
			int startColumn, startRow, endColumn, endRow;
			Workspace.Notes.GetContinuousSelection (Workspace.Notes.View.Data, Workspace.Notes.View.SelectedCells, out startColumn, out startRow, out endColumn, out endRow);
			
			// A one-row selection ending at column Columns - 2 takes the single-cell path; with 6
			// columns, that is endColumn 4.
			if (startRow == endRow && endColumn == cells.Columns - 2)
			{
				target.Notes.MoveCellDown (target.Notes.View.Data);
				return;
			}
			
			target.Notes.MoveCellDownSelection (target.Notes.View.Data);
		}
		
		/// <summary>
		/// XOR mask per position: (sum of the first four key characters + 7 * position) % 255.
		/// </summary>
		private static string Decode (string text, string key)
		{
			char tempType = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] tran = text.ToCharArray ();
			
			for (int index = 0; index < tran.Length; index++)
				tran [index] = (char)(tran [index] ^ (tempType + index*7) % 255);
			
			return new string (tran);
		}
	}
}
