/*
 * Merges tables in the active editor. The action appears only when the editor reports that a merge
 * is possible, and it is enabled only if the host is also editable.
 */
using System.Collections.Generic;
using Ixlerio.Actions;
using Ixlerio.Tables;
using Ixlerio.Text;
using WelreLio.Desktop.Commands;
using Xwt;

namespace WelreLio.UI.Plugins.Tables.Actions {
	[ActionId( "NotesTable.MergeTables" )]
	public class MergeTables : EditorAction {
		public override bool IsVisible( ActionQuery query ) {
			List<int> first, second;
			// The two out lists are discarded, and only the boolean result is used.
			return EditorHost.ActiveEditor.CanMergeTables( out first, out second );
		}

		public override bool IsEnabled( ActionQuery query ) {
			return IsVisible( query ) && EditorHost.IsEditable;
		}

		public override void Execute( ActionContext context, bool fromHeader ) {
			context.Editor.MergeTables();
		}
	}
}
