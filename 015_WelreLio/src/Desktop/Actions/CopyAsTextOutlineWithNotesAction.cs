/*
 * Reuses CopyAsTextAction's copy logic, calling its Execute overload with true in place of the
 * menu item.
 */
using WelreLio.ViewModels.Menu;

namespace WelreLio.Desktop.Actions {
	[ActionInfo("Edit.CopyAsTextOutlineWithNotes")]
	public class CopyAsTextOutlineWithNotesAction : CopyAsTextAction {
		protected override void Execute(BrainMenuHierarchyItem item) {
			base.Execute(true);
		}
	}
}
