/*
 * Flips the ShowTableToolbar setting each time it runs; visibility and the enabled state come from
 * the base action.
 */
using Ixlerio.Actions;
using Ixlerio.Tables;
using Ixlerio.Text;
using WelreLio.Desktop.Commands;
using Xwt;

namespace WelreLio.UI.Plugins.Tables.Actions {
	[ActionId( "NotesTable.ToggleTableToolbar" )]
	public class ToggleTableToolbar : EditorAction {
		public override void Execute( ActionContext context, bool fromHeader ) {
			context.Settings.ShowTableToolbar = !context.Settings.ShowTableToolbar;
		}
	}
}
