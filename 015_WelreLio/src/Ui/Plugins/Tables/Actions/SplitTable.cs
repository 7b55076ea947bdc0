/*
 * Splits the table at the selection start; the action is enabled only when the base check passes
 * and the caret is inside a table.
 */
using Ixlerio.Actions;
using Ixlerio.Editing;
using Ixlerio.Text;
using WelreLio.Desktop.Commands;
using Xwt;

namespace WelreLio.UI.Plugins.Tables.Actions {
	[ActionId( "NotesTable.SplitTable" )]
	public class SplitTable : EditorAction {
		public override bool IsEnabled( ActionQuery query ) {
			return base.IsEnabled( query ) && IsInTable;
		}

		public override void Execute( ActionContext context, bool fromHeader ) {
			context.Editor.SplitTable( context.Editor.Selection.Start );
		}
	}
}
