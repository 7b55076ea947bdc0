/*
 * Two application-level actions live here: one asks the Updater to check for an upgrade, and its
 * menu title changes while App.IsUpgradeAvailable is true; the other opens an integrity-check
 * window on either the active brain view or the current brain, showing it over the main window.
 */
using WelreLio.Desktop.Dialogs;

namespace WelreLio.Desktop.Actions
{
	[ActionIdentifier("Application.Upgrade")]
	public class UpgradeAction : BrainAction
	{
		/// <summary>
		/// The alternate title is built only while an upgrade is available; otherwise the base
		/// title is kept.
		/// </summary>
		public override string Title => App.IsUpgradeAvailable ? DecodeString("öÓ®§°¶»È¬\u0084\u008BocrykOBZ\u0015\u001797%?\u0001\t \u001Fóþæõø×", ",Ö\u000E¤º¢\u0008ò") : base.Title;

		protected override void Execute(ActionContext context)
		{
			Updater.CheckForUpgrade();
		}

		private static string DecodeString(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}


	[ActionIdentifier("Application.VerifyDataIntegrity")]
	public class VerifyDataIntegrityAction : DataAction
	{
		public override bool CanExecute(ActionContext context)
		{
			return Workspace.ActiveBrainView != null || (IsBrainOpen && !CurrentBrain.IsReadOnly && IsLocalBrain);
		}
		protected override void Execute(ActionContext context)
		{
			IntegrityCheckWindow window;
			// When a brain view is active it takes precedence over CurrentBrain, even if both
			// exist.
			if (Workspace.ActiveBrainView != null)
			{
				window = new IntegrityCheckWindow(Workspace.ActiveBrainView);
			}
			else
			{
				window = new IntegrityCheckWindow(CurrentBrain);
			}
			window.ShowWithOwner(Workspace.MainWindow);
		}
	}
}
