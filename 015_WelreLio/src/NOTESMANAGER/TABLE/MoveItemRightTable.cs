/*
 * Menu behavior registered as "NotesTable.MoveCellRight" that moves the selected table cell, or
 * the whole column, one step right. IsEnabled checks two things, joined by a non-short-circuit OR.
 * One is whether the end column has room to its right. The other is the inherited click-position
 * flag. Either way, the caret offset must not pass a limit taken from the cell's line bounds.
 * DoMenu reuses the same column and row lookup to choose a column move or a cell move. Text
 * appends an L-built suffix to the base label.
 */
using System;
using System.Collections.Generic;
using Ixlerio;
using Ixlerio.IxlerioHtml;



using WelreLio.Core;
using WelreLio.Core.Behavior;
using WelreLio.Client;
using WelreLio.Core.Messages;
using WelreLio.Core.Shared;
using WelreLio.Core.Shared.CanvasRendering;
using WelreLio.Core.Mindmaps.ICollaboration;
using WelreLio.Core.Mindmaps;
using WelreLio.Core.Mindmaps.Graphical;
using WelreLio.Core.StaticMindmaps;
using Ixlerio.IxlerioXwt;
using CalsaVia;
using WelreLio.Client.Editor;
using WelreLio.Client.Shared;







namespace WelreLio.NOTESMANAGER.TABLE
{
	[WelreLio.Behavior.Attribute("NotesTable.MoveCellRight")]
	public class MoveItemRightTable : SubFormBehavior
	{
		
	public override bool IsEnabled (MenuContext context)
	{
		if (!base.IsEnabled(context))
			return false;
			
		WorkTable table = QCNotesEditor.qcNotesManager.GetTableAtLine(QCNotesEditor.qcNotesManager.Selection.Start.Line);
		int startCol;
		int startRow;
		int endCol;
		int endRow;
		QCNotesEditor.qcNotesManager.CalcTableClickPos(QCNotesEditor.qcNotesManager.Selection.Start, QCNotesEditor.qcNotesManager.Selection.End, out startCol, out startRow, out endCol, out endRow);
			
		// mc needs a table, an end column other than -1 and one below ColumnCount - 2; with
		// ColumnCount 6, endCol 3 passes and endCol 4 does not.
		bool mc = !(table == null) && (endCol < table.ColumnCount - 2 && !(endCol == -1));
		List<int> i = calcCellLineBounds(QCNotesEditor.qcNotesManager.Selection.Start.Line);
		// Guards the i.Count - 3 index below, which would be negative for a list of fewer than
		// three bounds.
		if (i.Count < 3)
			return false;
		// ss is one less than the third-from-last bound; with bounds [0, 5, 10, 15, 20] it is 10 -
		// 1 = 9, and any caret offset above 9 disables the command.
		int ss = i[i.Count - 3] - 1;
		return (validClickPos | mc) && !(QCNotesEditor.qcNotesManager.Selection.Start.Offset > ss);		
		}
		
		public override string Text
		{
			get 
			{
				return base.Text + L("ÄäúÿËÇ×", "^\u008F¤ó\u009CÂ");
			}
		}
		
	
		
		/// <summary>
		/// XORs each character of s with (seed + i * 7) % 255, where seed sums the first four
		/// characters of key.
		/// </summary>
		static string L(string s, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] q = s.ToCharArray();
            for (int i = 0; i < q.Length; i++)
                q[i] = (char)(q[i] ^ ((seed + i * 7) % 255));
            return new string(q);
        }

		
		public override void DoMenu (ITextEditorView view, bool asContext)
		{
			WorkTable table = QCNotesEditor.qcNotesManager.GetTableAtLine(QCNotesEditor.qcNotesManager.Selection.Start.Line);
			int startCol;
			int startRow;
			int endCol;
			int endRow;
			QCNotesEditor.qcNotesManager.CalcTableClickPos(QCNotesEditor.qcNotesManager.Selection.Start, QCNotesEditor.qcNotesManager.Selection.End, out startCol, out startRow, out endCol, out endRow);
			// A single-column selection ending on row RowCount - 1 moves the whole column right;
			// otherwise only the cell moves.
			if (startCol == endCol && endRow == table.RowCount - 1)
			{
				view.Editor.MoveColumnRight (view.Editor.Selection.Start);
				return;
			}
			view.Editor.MoveCellRight (view.Editor.Selection.Start);
		}
		
	}
}
