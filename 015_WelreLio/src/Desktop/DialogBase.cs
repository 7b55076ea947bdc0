// Gap: the base of the desktop's confirm dialogs (Desktop/Dialogs/ConfirmDialog.cs overrides
// IsModal and OnCloseRequested; ConfirmBackupDialog, ConfirmSettingsDialog ... read OkButton), whose callers (Windows/BrainShareWindow.cs, SharingSettingsModal.cs) set Title and
// Content, call SetButtons(okLabel, otherLabels) and Run(parent) for the label of the button pressed; declared nowhere
// in WelreLio.Desktop. The dialog itself is the built WelreLio.Dialogs.DialogBase; the buttons are set the way
// Dialogs/ButtonChoiceDialog.cs sets them.
using System;
using WelreLio.Common;
using Xwt;

namespace WelreLio.Desktop
{
	public class DialogBase : WelreLio.Dialogs.DialogBase
	{
		public virtual bool IsModal => false;

		/// <summary>The button SetButtons made from its first label (confirm dialogs enable it once the user has agreed).</summary>
		protected Button OkButton => primaryButton;

		public void SetButtons(string defaultLabel, params string[] otherLabels)
		{
			primaryButton = new Button(defaultLabel);
			if (PlatformInfo.IsWindows || (PlatformInfo.IsMac && Environment.OSVersion.Version.Major >= 14))
			{
				primaryButton.IsDefault = true;
			}
			acceptAction = delegate
			{
				CloseWith(primaryButton.Label);
			};
			primaryButton.Clicked += delegate
			{
				CloseWith(primaryButton.Label);
			};
			foreach (string label in otherLabels)
			{
				Button button = new Button(label);
				button.Clicked += delegate
				{
					CloseWith(label);
				};
				buttons.Add(button);
			}
		}

		/// <summary>SetButtons as the option dialogs (ExportOptionsDialog, ImportOptionsDialog ...) call it.</summary>
		protected void SetupButtons(string defaultLabel, string[] otherLabels) => SetButtons(defaultLabel, otherLabels);

		/// <summary>SetButtons and OkButton as the Broadcast* confirmation dialogs call them.</summary>
		protected void AddButtons(string defaultLabel, string[] otherLabels) => SetButtons(defaultLabel, otherLabels);

		protected Button _confirmButton => OkButton;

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

		private void CloseWith(string label)
		{
			result = label;
			Close();
		}
	}
}
