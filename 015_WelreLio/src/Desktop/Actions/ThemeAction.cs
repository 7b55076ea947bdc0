/*
 * Opens the brain-scoped theme dialog for the active view when a brain is open and that view
 * allows theme changes.
 */
using WelreLio.Client;
using WelreLio.ViewModels.Menu;
using ValviDex.Dialogs;

namespace WelreLio.Desktop.Actions {
	[ActionInfo("Brain.Theme")]
	public class ThemeAction : ActionBase {
		/// <summary>
		/// Holds the most recent dialog; each Execute replaces it with a new one.
		/// </summary>
		private BrainDialogTheme themeDialog;
		public override bool IsEnabled(BrainMenuHierarchyItem item) {
			return IsBrainOpen && ((BrainView)ActiveView).CanChangeTheme();
		}
		protected override void Execute(BrainMenuHierarchyItem item) {
			themeDialog = new BrainDialogTheme(ActiveView, BrainDialogTheme.ThemeScope.Brain, null);
			themeDialog.Run(ParentWindow);
		}
	}
}
