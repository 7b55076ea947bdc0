/*
 * Scrolls the active brain canvas so its current selection is centred, using only the height of
 * the viewport's visible area.
 */
using WelreLio.Logging;
using WelreLio.ViewModels.Menu;

namespace WelreLio.Desktop.Actions {
	[ActionInfo("Edit.CenterSelectionInVisibleArea")]
	public class CenterSelectionInVisibleAreaAction : ActionBase {
		public override bool IsEnabled(BrainMenuHierarchyItem item) {
			// The checks short-circuit left to right, so Canvas is never touched while there is no
			// control or it is not ready; an empty selection disables the action.
			if (ActiveBrainControl != null && ActiveBrainControl.IsReady && ActiveBrainControl.Canvas.Layout.Selection.HasItems) {
				return true;
			}
			return false;
		}
		protected override void Execute(BrainMenuHierarchyItem item) {
			// Execute relies on IsEnabled having already confirmed a ready control with a
			// selection.
			ActiveBrainControl.Canvas.Layout.CenterSelection(ActiveBrainControl.Canvas.Viewport.GetVisibleArea().Height);
		}
		/// <summary>
		/// Each character is XORed with (seed + 7i) % 255; the mask stays below 255, so only the
		/// low byte of a character ever changes.
		/// </summary>
		private static string Decode(string encoded, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
		private static readonly ILogger Logger = WelreLio.Logging.LogManager.GetLogger(Decode("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\tmZQ.+?<,H.\u0011\u0015öìâÄûÉÉÐÎ¨§¡\u009F³²\u0082\u0081\u0090cdjWoAJ",
			  "öÄ©\"-@#-%-/!#\u008F1Ú\u0086õÿ\u0099÷¡"));
	}
}
