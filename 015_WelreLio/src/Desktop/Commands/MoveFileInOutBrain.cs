/*
 * Two commands move or copy a thought's attachments between the brain's internal storage and the
 * file system: internal items are transferred out to a folder the user picks, and external ones
 * are transferred in. Each subclass only sets TransferMode, and the shared base decides
 * visibility, title and direction from the selection. A single selection is transferred
 * synchronously and the open list views and previews are refreshed on success. A multi-selection
 * runs on a background task that reports progress through a busy marker and an activity
 * notification.
 */
using System.Linq;

namespace WelreLio.Desktop.Commands {
public abstract class FileInOutBrainCommand : AttachmentCommandBase {
	/// <summary>
	/// Set only by the subclass constructors, and read by the title, the progress texts and every
	/// transfer call.
	/// </summary>
	protected WelreLio.Common.Attachments.FileTransferMode TransferMode;

	private bool AllExternal {
		get {
			return SelectedItems.All(item =>
				item.Attachment.Type == WelreLio.Common.Attachments.AttachmentType.ExternalFile ||
				item.Attachment.Type == WelreLio.Common.Attachments.AttachmentType.ExternalFolder);
		}
	}

	private bool AllInternal {
		get {
			return SelectedItems.All(item =>
				item.Attachment.Type == WelreLio.Common.Attachments.AttachmentType.InternalFile ||
				item.Attachment.Type == WelreLio.Common.Attachments.AttachmentType.InternalFolder);
		}
	}

	/// <summary>
	/// A single selection shows the command only when it has exactly one attachment the user may
	/// modify. A multi-selection defers to IsEnabled, so a mixed internal and external selection
	/// hides the command.
	/// </summary>
	public override bool IsVisible(CommandContext context) {
		if (SelectedItems.Count > 1) {
			return IsEnabled(context);
		}
		return HasAttachment && CanModify && SelectedItems.Count == 1;
	}

	public override bool IsEnabled(CommandContext context) {
		if (SelectedItems.Count > 1) {
			// A batch needs an idle command and a selection that runs in one direction, because
			// TransferAll sends every item in or every item out.
			return PendingOperation == null && (AllExternal || AllInternal);
		}
		return HasAttachment;
	}

	/// <summary>
	/// Uses the base title rather than the mode- and type-specific text built by Title.
	/// </summary>
	public override string ToolTip {
		get { return base.Title; }
	}

	public override string Title {
		get {
			if (SelectedItems.Count == 0) {
				return base.Title;
			}
			// Every non-empty selection starts its title from this prefix plus the mode's enum
			// name, and a suffix for the selection kind follows.
			var str = Decode("", "\u0010ü¤Ú,Ã$¢*U:Î.") + TransferMode.ToString();
			if (SelectedItems.Count > 1) {
				if (AllExternal) {
					return str + Decode("rMCS^0\"=7)\t\u001A\u001A>ñëøö", "Ä\u008E\u0013º");
				}
				if (AllInternal) {
					return str + Decode("", "\u0008TúrO^");
				}
				// Reached only for a multi-selection that mixes internal and external items.
				throw new System.Exception(Decode("", "-¬\u0098fë\u0013"));
			}
			// A single item picks its suffix from its attachment type, and any type outside the
			// four handled here reaches the final throw.
			var item = SelectedItems[0];
			if (item.AttachmentType == WelreLio.Common.Attachments.AttachmentType.InternalFile) {
				return str + Decode("", "\u009CEúNTþñ");
			}
			if (item.AttachmentType == WelreLio.Common.Attachments.AttachmentType.ExternalFile) {
				return str + Decode("", "");
			}
			if (item.AttachmentType == WelreLio.Common.Attachments.AttachmentType.InternalFolder) {
				return str + Decode("", "\u008Bð©´+åÈñ\u0015+Ñ\u009Da%Ó");
			}
			if (item.AttachmentType == WelreLio.Common.Attachments.AttachmentType.ExternalFolder) {
				return str + Decode("", "ãz\u0002ÃM[\u009EÁ±Iå\r");
			}
			throw new System.Exception(Decode("", "È&:/Âpë°ª~?"));
		}
	}

	protected override void Execute(CommandContext context) {
		if (SelectedItems.Count > 1) {
			// The empty string means "transfer in" to TransferAll. Only the internal branch
			// replaces it with a real folder.
			var targetFolder = "";
			if (AllInternal) {
				targetFolder = ChooseTargetFolder();
				// A null folder means the dialog was cancelled, so nothing is transferred.
				if (targetFolder == null) {
					return;
				}
				foreach (var item in SelectedItems) {
					var listViews = AttachmentListView.FindShowing(item.Thought);
					var previews = AttachmentPreview.FindShowing(item.Thought);
				}
			}
			TransferAll(targetFolder);
		} else {
			var entry = SelectedItems[0].Attachment;
			System.Collections.Generic.List<AttachmentListView> listViews;
			System.Collections.Generic.List<AttachmentPreview> previews;
			WelreLio.Common.Results.Result<string> result;
			if (entry.Type == WelreLio.Common.Attachments.AttachmentType.InternalFile || entry.Type == WelreLio.Common.Attachments.AttachmentType.InternalFolder) {
				var targetFolder = ChooseTargetFolder();
				if (targetFolder == null) {
					return;
				}
				listViews = AttachmentListView.FindShowing(SelectedItems[0].Thought);
				previews = AttachmentPreview.FindShowing(SelectedItems[0].Thought);
				// The attachment keeps its Location as its name or relative path under the chosen
				// folder.
				var targetPath = System.IO.Path.Combine(targetFolder, entry.Location);
				result = Services.AttachmentTransfer.TransferOut(entry, targetPath, TransferMode);
			} else {
				listViews = AttachmentListView.FindShowing(SelectedItems[0].Thought);
				previews = AttachmentPreview.FindShowing(SelectedItems[0].Thought);
				result = Services.AttachmentTransfer.TransferIn(entry, TransferMode);
			}
			// Views showing the thought are refreshed only when the transfer succeeded. On failure
			// they keep their current content.
			if (((WelreLio.Common.Results.IResult<WelreLio.Common.Results.Result<string>>)result).Succeeded()) {
				foreach (var listView in listViews) {
					listView.Refresh(SelectedItems[0].Thought);
				}
				foreach (var preview in previews) {
					preview.Reload(SelectedItems[0].Thought);
				}
			}
		}
	}

	/// <summary>
	/// XORs each character of text with (x + 7·i) mod 255, where x is the sum of the key's first
	/// four character codes truncated to 16 bits. For example, with x = 300 the first character is
	/// XORed with 45 and the second with 52. Running the same text and key through it twice gives
	/// back the original.
	/// </summary>
	private static string Decode(string text, string key) {
		var x = (char) (key[0] + key[1] + key[2] + key[3]);
		var chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++) {
			chars[i] = (char) (chars[i] ^ ((int) ((x + i * 7) % 255)));
		}
		return new string(chars);
	}

	private void TransferAll(string targetFolder) {
		WelreLio.Common.Results.Result<string> result;
		int processed = 0;
		int total = SelectedItems.Count;
		// Snapshots the attachments before starting the task, so the background work does not
		// enumerate SelectedItems.
		System.Collections.Generic.List<WelreLio.Common.Attachments.AttachmentEntry> attachments = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(SelectedItems, item => {
			return item.Attachment;
		}));
		// The whole batch runs off the calling thread. The task is passed to
		// TaskHelper.EnableExceptionLogging, and nothing waits on it.
		WelreLio.Utilities.TaskHelper.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() => {
			string verb = TransferMode == WelreLio.Common.Attachments.FileTransferMode.Copy ? global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0090²\u0083\u0085\u009F\u0090ÐKbb~m[sXN<\n:6\u0004\u001B&\u0018\tëÉàøÉÉ\u0080öÓ³£´¼", "\u00A04½B8kX\u000Ef"), 0, false) : global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("]IFBZ[m\u0007>.:)\u001F7\u0014òðÖþòÀßúÔµ§\u008D¤¼\u008D\u0085Ü´n~jr", ""), 0, false);
			// processed is still 0 here, so the busy text and the first notification show 0 of
			// total.
			var busyId = DesktopApp.BusyTracker.Begin(System.String.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "Ät6\u001F\u0012ª"), 0, false), processed, total, verb));
			var notifications = DesktopApp.Notifications;
			var notification = WelreLio.Common.ActivityNotification.Create(System.String.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ZLM_U&f\u00029+\u0001$\0:ï÷÷ÓõÏÏÂñÑ²¢\u0096©\u0083\u0080\u009EÙ®tbsiGZC", "Î¤ÕÔ'¿"), 0, false), processed, total, verb), Services.AttachmentTransfer.ActivitySource, Services.AttachmentTransfer.ActivityIcon.Files, WelreLio.Common.ActivityNotification.ActivityState.Running, WelreLio.Common.ActivityPriority.Normal);
			notifications.Post(notification);
			if (!System.String.IsNullOrEmpty(targetFolder)) {
				// The callback receives the running count. It rewrites that one notification
				// object and posts it again rather than creating a new one.
				result = Services.AttachmentTransfer.TransferOutMany(attachments, targetFolder, TransferMode, (int count) => {
					processed = count;
					// The float cast avoids integer division, which would report 0 until the end.
					// For example, 3 of 8 gives 0.375·100 = 37.5, truncated to 37.
					notification.Progress = (int) (((float)processed / (float)total) * 100);
					notification.Message = System.String.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false), processed, total, verb);
					notifications.Post(notification);
				});
			} else {
				result = Services.AttachmentTransfer.TransferInMany(attachments, TransferMode, (int count) => {
					processed = count;
					notification.Progress = (int) (((float)processed / (float)total) * 100);
					notification.Message = System.String.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÕñþÊÂÓ\u0095\u008F¦¦²\u0091\u0097¯\u009C\u008A{Oy{{Ve]N.\n=74\nE\"\u000BïàüðïÐ", "\u00AD³jÅ(_\u001Bé\u0006"), 0, false), processed, total, verb);
					notifications.Post(notification);
				});
			}
			// The running notification is marked Finished before the summary is posted.
			notification.State = WelreLio.Common.ActivityNotification.ActivityState.Finished;
			notifications.Post(notification);
			string message = "";
			// Anything the callback never counted is treated as not transferred. For example, with
			// total 5 and a last count of 3, 2 remain and a warning is shown instead of a success
			// notification.
			int remaining = total - processed;
			if (remaining > 0) {
				message = System.String.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "\u007FµNõ|2½î\u000B·"), 0, false), processed, verb) + Decode("ë", "") + System.String.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0008:;\r\u0007\u0008X0ëý÷ÖÒäÁÅÅ\u0085£½½¬¯\u0083\u0080\u0094Axpqq\u0008hFI-;", "\u0016,\u0099päñ"), 0, false), remaining, verb);
				notifications.ShowWarning(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "") + TransferMode.ToString() + Decode("V`d{{", "e5}é?7¬H"), 0, false), message);
			} else {
				message = System.String.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false), processed, verb);
				notifications.Post(WelreLio.Common.ActivityNotification.Create(message, Services.AttachmentTransfer.ActivitySource, Services.AttachmentTransfer.ActivityIcon.Files, WelreLio.Common.ActivityNotification.ActivityState.Succeeded, WelreLio.Common.ActivityPriority.Normal));
			}
			// Busy tracking ends only after the result notification has been posted.
			DesktopApp.BusyTracker.End(busyId);
		}));
	}

	private string ChooseTargetFolder() {
		var folderDialog = new Xwt.SelectFolderDialog(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¦\u0097\u008Arihs3", "") + AttachmentName, 0, false));
		// Falls back to the desktop when no folder is remembered or the remembered one no longer
		// exists. The fallback is stored in settings too.
		if (System.String.IsNullOrEmpty(DesktopApp.Settings.LastAttachmentFolder) || !System.IO.Directory.Exists(DesktopApp.Settings.LastAttachmentFolder)) {
			DesktopApp.Settings.LastAttachmentFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
		}
		folderDialog.CurrentFolder = DesktopApp.Settings.LastAttachmentFolder;
		folderDialog.Multiselect = false;
		folderDialog.CanCreateFolders = true;
		// Only a confirmed dialog updates the remembered folder. Cancelling returns null, which
		// both callers treat as abort.
		if (folderDialog.Run()) {
			DesktopApp.Settings.LastAttachmentFolder = folderDialog.Folder;
			return folderDialog.Folder;
		}
		return null;
	}
}

/// <summary>
/// The move and copy commands differ only in the TransferMode their constructors assign.
/// </summary>
[CommandId("Attachment.MoveFileInOutBrain")]
public class MoveFileInOutBrain : FileInOutBrainCommand {
	public MoveFileInOutBrain() {
		TransferMode = WelreLio.Common.Attachments.FileTransferMode.Move;
	}
}

[CommandId("Attachment.CopyFileInOutBrain")]
public class CopyFileInOutBrain : FileInOutBrainCommand {
	public CopyFileInOutBrain() {
		TransferMode = WelreLio.Common.Attachments.FileTransferMode.Copy;
	}
}
}
