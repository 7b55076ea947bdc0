/*
 * Menu behavior registered as "NotesTable.MoveCellDown" that moves the selected table cell, or its
 * whole row, down. IsEnabled combines two tests. One is whether a row exists below the selection's
 * last row. The other is whether the click position is allowed and the start line is not the last
 * valid cell line in its run. DoMenu recomputes the selection's column and row range and chooses
 * between a row move and a cell move. Text appends a suffix built by L to the base label.
 */
using System;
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
	[WelreLio.Behavior.Attribute("NotesTable.MoveCellDown")]
	public class MoveItemDown : SubFormBehavior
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
			
			// cu needs a table at the start line, an end row other than -1 and a row below it;
			// with RowCount 4, endRow 2 gives true and endRow 3 gives false.
			bool cu = !(table == null) && (endRow + 1 < table.RowCount && !(endRow == -1));
			int rrr = QCNotesEditor.qcNotesManager.Selection.Start.Line;
			// d is true when the start line passes IsValidCellIndex but the line after it does
			// not.
			bool d = QCNotesEditor.qcNotesManager.textFlexDoc.IsValidCellIndex(rrr) && !QCNotesEditor.qcNotesManager.textFlexDoc.IsValidCellIndex(rrr + 1);
			// && binds tighter than |, so either an allowed click position off that last cell line
			// or cu enables the command.
			return (validClickPos && !d) | cu;		
		}
		
		public override string Text
		{
			get 
			{
				return base.Text + L(")ÂRÞtõRÅ", "");
			}
		}
		
		

		/// <summary>
		/// XORs each character of s with (seed + i * 7) % 255, with seed the sum of key's first
		/// four characters; for i = 2 the mask is (seed + 14) % 255.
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
			// A single-row selection ending in column ColumnCount - 2 moves the whole row down;
			// every other selection moves only the cell at the editor's selection start.
			if (startRow == endRow && endCol == table.ColumnCount - 2)
			{
				view.Editor.MoveRowDown (view.Editor.Selection.Start);
				return;
			}
			view.Editor.MoveCellDown (view.Editor.Selection.Start);
		}	
	}
}
