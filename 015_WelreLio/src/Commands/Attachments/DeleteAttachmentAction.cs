/*
 * Deletes the chosen attachments from a brain and then tidies the UI around them. Execute picks
 * which attachments and which brain to use, and DeleteAttachments does the work: one attachment is
 * deleted at once on the calling thread, while several are deleted on a background task that
 * reports progress. After deletion, Execute collapses the attachment pane once no attachment
 * details remain, and clears the plex view's active attachment if it was one of those deleted.
 */
using System.Collections.Generic;
using WelreLio.AppModel;
using WelreLio.UI;
using WelreLio.Common;
using WelreLio.Common.Attachments;
using Xwt;

namespace WelreLio.Commands.Attachments
{
	[ActionId("Attachment.DeleteAttachment")]
	public class DeleteAttachmentAction : AttachmentAction
	{
		/// <summary>
		/// The localization key depends on how many attachments are selected; index 0 gives the
		/// title and index 1 the tooltip for that key.
		/// </summary>
		public override string GetTitle(DataItem dataItem)
		{
			return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(GetLocalizationKey(SelectedAttachments.Count), 0);
		}

		public override string GetTooltip(DataItem dataItem)
		{
			return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(GetLocalizationKey(SelectedAttachments.Count), 1);
		}

		/// <summary>
		/// Unlike other attachment actions, the only check here is writability; an empty selection
		/// still enables it, and DeleteAttachments then does nothing.
		/// </summary>
		public override bool IsEnabled(DataItem dataItem)
		{
			return IsWritable;
		}

		protected override void Execute(DataItem dataItem)
		{
			// Targets from the current context and its brain are used first; with no context, or
			// with a context that has no targets, the selection and the active brain are used
			// instead.
			System.Collections.Generic.List<WelreLio.Common.AttachmentItem> list = TargetAttachments;
			WelreLio.Data.Brain value = AttachmentAction.CurrentContext?.Brain;
			if (AttachmentAction.CurrentContext == null || TargetAttachments.Count == 0)
			{
				list = SelectedAttachments;
				value = App.ActiveBrain;
			}
			DeleteAttachments(value, list);
			if (AppShell.AttachmentPane != null && AppShell.AttachmentPane.Model.Attachments.GetAttachmentDetails().Count == 0)
			{
				WidgetUtils.Collapse((Box)AppShell.AttachmentPane.View.Content);
			}
			if (App.PlexView?.ActiveAttachment == null)
			{
				return;
			}
			if (list.Find(new System.Predicate<WelreLio.Common.AttachmentItem>((WelreLio.Common.AttachmentItem attachment) => attachment.Id == App.PlexView.ActiveAttachment.AttachmentId.Value)) != null)
			{
				App.PlexView.ActiveAttachment = null;
			}
		}

		private void DeleteAttachments(WelreLio.Data.Brain brain, System.Collections.Generic.List<WelreLio.Common.AttachmentItem> attachments)
		{
			if (attachments.Count == 0)
			{
				return;
			}
			// The watchers and trackers for the file are collected before the delete, and they are
			// released only when the delete reports success.
			if (attachments.Count == 1)
			{
				System.Collections.Generic.List<FileWatcher> list = FileWatcher.GetWatchers(attachments[0].FilePath);
				System.Collections.Generic.List<OpenFileTracker> list2 = OpenFileTracker.GetTrackers(attachments[0].FilePath);
				WelreLio.Common.Results.DeleteResult result = brain.DeleteAttachment(attachments[0].Id, true);
				if (result.IsSuccess())
				{
					// The message shows the first error reported by the delete if there is one,
					// and otherwise a default localized text.
					Services.Notifications.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("±\u0096o|jxirBWNn\u0003+99\u0017\u000F", "®ÇÊ±\u00880\n²-\u000B\u009E\u000E\u00A0"), 1), result.Errors == null || result.Errors.Count == 0 ? global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u000B 8)\u0001\u0005\u0006/éâù»ØÆÆÔÌÚ", "Ï8\u0093¬¸ò\tGl¿\u0096"), 1) : result.Errors[0]);
					foreach (FileWatcher item in list)
					{
						item.Unwatch(attachments[0].FilePath);
					}
					foreach (OpenFileTracker item2 in list2)
					{
						item2.Release(attachments[0].FilePath);
					}
				}
				return;
			}
			// Deleting several attachments runs off the calling thread; exceptions from the task
			// are logged, and the activity begun here is ended once the deletion finishes.
			WelreLio.Diagnostics.TaskLogging.EnableExceptionLogging(System.Threading.Tasks.Task.Run(delegate
			{
				System.Guid guid = Services.Activities.Begin(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("¥\u009F\u0086\u0098b`bssP\u0005v\\,\":<2\u0004+\u0005\u000C\u001EååùþÌÝÃ", "B\u0081¬tRÅoÃn"), 0));
				WelreLio.Common.NotificationCenter progress = Services.Notifications;
				WelreLio.Common.ProgressMessage setProgressMessageWriteRequest = WelreLio.Common.ProgressMessage.Create(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("I{b|GC_\\.3`\u00119\u000F\u000F\u0005\u0011\u0011áÌàïÃÊØÚÛ«¸\u00A0", "+õ>¨\\\u0016.Ý"), 0), brain.Id, brain.Settings.Name, WelreLio.Common.ProgressMessage.MessageState.Started, WelreLio.Common.MessageStyle.Progress);
				progress.Post(setProgressMessageWriteRequest);
				System.Collections.Generic.List<System.Guid> list = new System.Collections.Generic.List<System.Guid>();
				foreach (WelreLio.Common.AttachmentItem attachment in attachments)
				{
					list.Add(attachment.Id);
				}
				// The callback reuses one progress message, setting its Progress to each reported
				// value and posting it again, so listeners see a single message update rather than
				// new ones.
				brain.DeleteAttachments(list, true, delegate(int increment)
				{
					setProgressMessageWriteRequest.Progress = increment;
					Services.Notifications.Post(setProgressMessageWriteRequest);
				});
				// The same message is posted once more as Completed, followed by a separate text
				// message in the Result state.
				setProgressMessageWriteRequest.State = WelreLio.Common.ProgressMessage.MessageState.Completed;
				progress.Post(setProgressMessageWriteRequest);
				string text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("I{b|GC_\\.3`\u0014(\u0017\u000B\u0012\u0010\u0012ããàèæÌÜÒÊ\u00A0¨", "\u000BßÖF|ÅÈå"), 0);
				Services.Notifications.Post(WelreLio.Common.ProgressMessage.Create(text, brain.Id, brain.Settings.Name, WelreLio.Common.ProgressMessage.MessageState.Result, WelreLio.Common.MessageStyle.Text));
				Services.Activities.End(guid);
			}));
		}

		/// <summary>
		/// XORs each character with (sum of the first four key characters + 7 × index) % 255; for
		/// example, a key sum of 300 masks position 0 with 45 and position 1 with 52. The key needs
		/// at least four characters.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = data.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (int)((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
