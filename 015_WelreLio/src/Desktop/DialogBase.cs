// Gap: the base of the desktop's confirm dialogs (Desktop/Dialogs/ConfirmDialog.cs overrides
// IsModal and OnCloseRequested; ConfirmBackupDialog, ConfirmSettingsDialog ... read OkButton), whose callers (Windows/BrainShareWindow.cs, SharingSettingsModal.cs) set Title and
// Content, call SetButtons(okLabel, otherLabels) and Run(parent) for the label of the button pressed; declared nowhere
// in WelreLio.Desktop. The dialog itself is the built WelreLio.Dialogs.DialogBase, whose SetButtons and OkButton (the way
// Dialogs/ButtonChoiceDialog.cs sets the buttons) they call.
using Xwt;

namespace WelreLio.Desktop
{
	public class DialogBase : WelreLio.Dialogs.DialogBase
	{
		public virtual bool IsModal => false;

		/// <summary>SetButtons as the option dialogs (ExportOptionsDialog, ImportOptionsDialog ...) call it.</summary>
		protected void SetupButtons(string defaultLabel, string[] otherLabels) => SetButtons(defaultLabel, otherLabels);

		/// <summary>Shows the dialog (modally when IsModal) and answers the label of the button that closed it.</summary>
		public string Run(Window parent)
		{
			if (IsModal)
			{
				return RunModal(parent);
			}
			ShowModeless(parent);
			return null;
		}
	}
}
