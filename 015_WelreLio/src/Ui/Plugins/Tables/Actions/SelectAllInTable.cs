/*
 * Selects the cell contents of the table under the caret, but only when such a table exists and
 * has cells.
 */
using System.Linq;
using Ixlerio.Actions;
using Ixlerio.Tables;
using Ixlerio.Text;
using WelreLio.Desktop.Commands;
using Xwt;

namespace WelreLio.UI.Plugins.Tables.Actions {
	[ActionId( "NotesTable.SelectAllInTable" )]
	public class SelectAllInTable : EditorAction {
		public override bool IsVisible( ActionQuery query ) {
			return CurrentTable != null && CurrentTable.HasCells && IsInTable;
		}

		public override bool IsEnabled( ActionQuery query ) {
			return IsVisible( query );
		}

		public override void Execute( ActionContext context, bool fromHeader ) {
			TableModel table = EditorHost.ActiveEditor.GetTable( EditorHost.ActiveEditor.Selection.Start.Block );
			TextPosition start = table.GetCell( 1, 0 ).ContentStart;
			// The range runs from row 1, column 0 to row RowCount - 2, last column, leaving out
			// the first and last rows; a 5-by-3 table selects (1,0) to (3,2).
			TextPosition end = table.GetCell( table.RowCount - 2, table.ColumnCount - 1 ).ContentEnd;
			EditorHost.ActiveEditor.Select( start, end, true );
		}
	}
}
