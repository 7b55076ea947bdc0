/*
 * Applies a foreground and background color pair from the clipboard to the selected thoughts, or
 * to the active thought when nothing is selected, and then shows an info notification for the
 * current brain. Visibility and enablement share the same conditions, which include having
 * clipboard customization data.
 */
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Exchange;
using WelreLio.Model;
using Xwt;

namespace WelreLio.Desktop.MenuActions
{
	/// <summary>
	/// Paste Thought Colors.
	/// </summary>
	[ActionKey("Edit.PasteThoughtColors")]
	public class PasteThoughtColorsAction : ActionWithCustomization
	{
		public override bool IsVisible(ActionContext context) => BaseAction.IsInitialized && BaseAction.IsEditable && HasCustomization();

		public override bool IsEnabled(ActionContext context) => IsVisible(context);

		public override string GetTitle(ActionContext context) => Strings.Get(DecodeString("ïÜ×¬©¡²ó", "") + KeySuffix, 0, false);

		public override string GetDescription(ActionContext context) => Strings.Get(DecodeString("", ""), 1, false);

		/// <summary>
		/// Runs the action.
		/// </summary>
		protected override void Execute(ActionContext context)
		{
			// The colors are set through the map panel's brain, while the feedback notification
			// names BaseAction.CurrentBrain.
			var brain = MapPanel.Current.Brain;

			// Use the first
			var thoughtColors = ThoughtTransfer.Package.Deserialize((byte[])ClipboardHelper.GetData(App.ThoughtColorsFormat))
				.ColorSets[0].FirstOrDefault();

			// The ids are copied into a new list, so the call below gets its own collection and
			// not the live selection.
			var thoughtIds = new System.Collections.Generic.List<System.Guid>();
			// A null or empty selection falls back to the active thought, so at least one id is
			// always passed.
			if (BaseAction.Selection.SelectedIds != null && BaseAction.Selection.SelectedIds.Count > 0)
			{
				foreach (var id in BaseAction.Selection.SelectedIds)
				{
					thoughtIds.Add(id);
				}
			}
			else
			{
				thoughtIds.Add(BaseAction.ActiveThought.Id);
			}

			// A single call applies both colors to every collected id.
			brain.SetThoughtColors(brain.Id, thoughtIds, thoughtColors.ForegroundColor, thoughtColors.BackgroundColor);

			// Feedback
			var currentBrain = (Brain)BaseAction.CurrentBrain;
			var notification = Notification.ForBrain(Strings.Get(DecodeString("", "ºÑåj¤"), 0, false), currentBrain.Id, currentBrain.Info.Name, Notification.Style.Info, NotificationFlags.None);
			App.Notifications.Show(notification);
		}

		/// <summary>
		/// Computes a seed from the first four key characters and XORs each data character with
		/// (seed + i * 7) % 255.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var result = new char[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				result[i] = (char)(data[i] ^ (seed + i * 7) % 255);
			}
			return new string(result);
		}
	}
}
