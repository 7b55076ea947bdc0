/*
 * Moves the selected notes-table cells up by one. CanExecute lets the move proceed when the
 * selection starts below the first row, or when something is selected and the row has no
 * justification. Execute reads the continuous selection and chooses a single-cell or
 * whole-selection move, using the same test as the move-down command.
 */
using System;
using Ixlerio.Notes;
using Ixlerio.Tables;
using KeyAttribute = Ixlerio.String.KeyAttribute;

namespace WelreLio.Desktop.Commands
{
	/// <summary>
	/// Moves the selected cells of a notes table up by one cell.
	/// </summary>
	[Key("NotesTable.MoveCellUp")]
	public class MoveCellUpCommand : NotesTableCommandOnSelection
	{
		/// <inheritdoc />
		public override bool CanExecute (CommandTargetView target)
		{
			if (!(base.CanExecute (target)))
				return false;
			
			int tempNumber, startRow, endRow, endColumn;
			// Outputs are bound by position: the second lands in startRow and the third and fourth
			// in variables named endRow and endColumn. Only startRow is read afterward.
			Workspace.Notes.GetContinuousSelection (Workspace.Notes.View.Data, Workspace.Notes.View.SelectedCells, out tempNumber, out startRow, out endRow, out endColumn);
			// Any start row above zero leaves a row to move into; row 0 does not.
			bool somethingUpIfChange = startRow > 0;
			// A selection alone is enough only when HasJustificationInRow is false for the view
			// data's Index.
			return (base.IsSomethingSelected && !HasJustificationInRow (Workspace.Notes.View.Data.Index)) || somethingUpIfChange;
		}
		
		/// <inheritdoc />
		public override string Description {
			get {
				return base.Description + Decode ("NztEAAQ", "m\u0019ý\u0087T6È");
			}
		}
		/// <inheritdoc />
		public override void Execute (CommandTarget target, bool invert)
		{
			TableCells cells = Workspace.Notes.GetCells (Workspace.Notes.View.Data.Index);
			int startColumn, startRow, endColumn, endRow;
			Workspace.Notes.GetContinuousSelection (Workspace.Notes.View.Data, Workspace.Notes.View.SelectedCells, out startColumn, out startRow, out endColumn, out endRow);
			
			// A one-row selection whose last column is Columns - 2 is moved as a single cell.
			if (startRow == endRow && endColumn == cells.Columns - 2)
			{
				target.Notes.MoveCellUp (target.Notes.View.Data);
				return;
			}
			
			target.Notes.MoveCellUpSelection (target.Notes.View.Data);
		}
		
		/// <summary>
		/// Mask for position i is (sum of key[0..3] + 7*i) % 255, combined with XOR.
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
