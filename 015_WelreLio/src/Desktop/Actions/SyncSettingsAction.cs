/*
 * Opens the sync settings popup for the open brain, anchored to a toolbar button. It commits
 * pending edits, looks up the button, loads the brain's BrainInfo into the popup and places the
 * popup directly under the button's screen bounds.
 */
using WelreLio.Client;
using WelreLio.ViewModels.Menu;
using ValviDex.Dialogs;
using Xwt;

namespace WelreLio.Desktop.Actions {
	[ActionInfo("Brain.SyncSettings")]
	public class SyncSettingsAction : ActionBase {
		protected override void Execute(BrainMenuHierarchyItem item) {
			DesktopShell.CommitEditing(false);
			// GetButton is given a decoded identifier, and the button's widget is used both to
			// measure bounds and as the popup's anchor.
			ToolbarButton button = DesktopShell.Current.Toolbar.GetButton(Decode("\t 8\t\t@&\u0005íé", "~sätGZ\u0016E=\t\u0084."));
			Rectangle bounds = BrainApp.Screen.GetScreenBounds(button.Widget);
			SyncSettingsPopup popup = new SyncSettingsPopup(button.Widget);
			popup.Load(((BrainView)DesktopShell.ActiveView).BrainInfo);
			popup.X = bounds.X;
			// The popup sits just below the button: a button at Y 40 with height 24 puts it at Y
			// 64.
			popup.Y = bounds.Y + bounds.Height;
			popup.Show();
		}
		public override bool IsEnabled(BrainMenuHierarchyItem item) {
			// Settings are unavailable while sync is Paused.
			return IsBrainOpen && !(((BrainView)ActiveView).BrainInfo.SyncMode == SyncType.Paused);
		}
		private static string Decode(string encoded, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
