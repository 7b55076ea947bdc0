/*
 * Context-menu action that copies a single right-clicked thought to the clipboard. It exports that
 * thought from the active BrainView, prepares the result, stores it as JSON under the app's
 * thought data type and then shows a notification. Visibility, enablement and the title all follow
 * HasContextThought and ContextThought, and any export failure is logged and reported to the user.
 */
using System;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Logging;
using WelreLio.ViewModels.Menu;
using Xwt;

namespace WelreLio.Desktop.Actions {
	[ActionInfo("Edit.ContextCopyThought")]
	public class ContextCopyThoughtAction : ActionBase {
		public override bool IsEnabled(BrainMenuHierarchyItem item) {
			return HasContextThought;
		}
		public override bool IsVisible(BrainMenuHierarchyItem item) {
			return HasContextThought;
		}
		public override string GetTitle(BrainMenuHierarchyItem item) {
			// With no context thought, the title is still formatted, with an empty name as its
			// argument.
			string name = ContextThought == null ? "" : ContextThought.DisplayName;
			// The localization key is built by appending TitleSuffix to the decoded base key.
			return Localization.GetText(Decode("PuLENXYj", "üÀwÝ:ý¨¨B\u00174Ìv") + TitleSuffix, new string[]{name});
		}
		protected override void Execute(BrainMenuHierarchyItem item) {
			// When there is no active view, nothing is copied and no message appears.
			if (ActiveView != null) {
				try {
					// The export covers just the context thought's Id, with false as the second
					// argument; ContextThought is expected to be non-null here, as IsEnabled
					// ensures.
					ThoughtExport.Result data = ((BrainView)ActiveView).ExportThoughts(new System.Collections.Generic.List<Guid>() {ContextThought.Id}, false).Item;
					ClipboardHelper.PrepareExport(data);
					// PrepareExport runs on the result before it is serialized, so the JSON
					// reflects its changes.
					Clipboard.SetData(BrainApp.ThoughtDataType, data.ToJson(), true);
					// The message uses the thought's Name through IThought, while the menu title
					// uses DisplayName.
					BrainNotification notification = BrainNotification.Create(Localization.GetText(Decode("ñ¦¹¢¹¸\u0083Ã±\u009Fj~?[pHYQC6\n?''1\u0004\u001C\u000Fæàû", "¢é·x|Ö"), new string[]{((IThought)ContextThought).Name}), ((BrainView)ActiveView).BrainId, ((BrainView)ActiveView).BrainInfo.AccountId, BrainNotification.NotificationKind.Information, NotificationPriority.Normal);
					BrainApp.Ui.ShowNotification(notification);
				} catch (Exception e) {
					Logger.Error(StringFormatter.Format(Decode("Jn~A[FP/)n\"4\n\u0006\u0014X\u001CéýíòÌÎ\u008A\u0097Åõ±", "@\u000F\u0001¾¹¢"), new object[]{e}), 42);
					BrainApp.Ui.ShowError(Localization.GetText(Decode("ÙþÑÚÑÐÛë\u0089·³\u0095Æ¬\u0099\u008D|X{uTOGBx69=+", "o|xy|{c`g§ª¢ß³­¿ÄëÈ"), 0, false), e.Message);
				}
			}
		}
		/// <summary>
		/// This property and ShowInToolbar both return false, keeping the action out of the main
		/// menu and the toolbar.
		/// </summary>
		public override bool ShowInMainMenu {
			get {
				return false;
			}
		}
		public override bool ShowInToolbar {
			get {
				return false;
			}
		}
		private static string Decode(string encoded, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
		private static readonly ILogger Logger = WelreLio.Logging.LogManager.GetLogger(Decode("%\u0010\u001AÄÿõòÌ\u0087ôÒÍ®¸¼ªÏ«\u0080\u009B\u0090dbwi\u000Fk@XI!3&\u001A\u000F\u0017\u0017!\u0014ìÿöðëåÂÙÖ£§´",
			   "íÞÅÞ¨:\u00020u"));
	}
}
