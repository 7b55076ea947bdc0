/*
 * Deletes attachments, taken either from the active container or from the current selection, and
 * then updates the interface around them. Execute picks the list and the brain that owns it and
 * passes both to DeleteAttachments. It then collapses the attachment panel once its list is empty
 * and drops the attachment popup if that popup shows a deleted item. A single attachment is
 * deleted at once on the calling thread, and its open viewers and editors are put back if the
 * deletion fails. Several attachments are deleted on a background task that reports progress
 * through posted notifications.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Results;
using WelreLio.Sys;

namespace WelreLio.Gui.Actions
{
	[Command("Attachment.DeleteAttachment")]
	public class CommandAttachmentDelete : AttachmentCommand
	{
		public override string GetTitle(CommandContext context)
		{
			return Localizer.GetText(GetDeleteLabel(SelectedAttachments.Count, null), 0, false);
		}

		public override string GetMenuTitle(CommandContext context)
		{
			return Localizer.GetText(GetDeleteLabel(SelectedAttachments.Count, null), 1, false);
		}

		public override bool IsEnabled(CommandContext context)
		{
			return HasSelection;
		}

		protected override void Execute(CommandContext context)
		{
			// Container attachments come first. The selection and the application-wide brain are
			// used only when there is no active container or the container holds no attachments.
			List<Attachment> attachments = ContainerAttachments;
			ClientBrain brain = AttachmentCommand.ActiveContainer?.Brain;
			if (AttachmentCommand.ActiveContainer == null || ContainerAttachments.Count == 0)
			{
				attachments = SelectedAttachments;
				brain = (ClientBrain)App.Brain;
			}
			DeleteAttachments(brain, attachments);

			// This check runs after the deletion, so the panel collapses only when nothing is left
			// in it.
			if (Workspace.AttachmentPanel != null && Workspace.AttachmentPanel.List.Model.GetItems().Count == 0)
			{
				LayoutHelper.Collapse((Xwt.Box)Workspace.AttachmentPanel.Container.RootWidget);
			}

			if (App.MainView?.AttachmentPopup != null)
			{
				// The popup is closed only when its attachment id matches one of the deleted
				// items.
				if (attachments.Find(item => item.Id == App.MainView.AttachmentPopup.AttachmentId.Value) != null)
				{
					App.MainView.AttachmentPopup = null;
				}
			}
		}

		private void DeleteAttachments(ClientBrain brain, List<Attachment> attachments)
		{
			if (attachments.Count == 0)
			{
				return;
			}
			if (attachments.Count == 1)
			{
				// Open viewers and editors are collected before the delete, so they can be
				// reopened or restored if it fails.
				List<AttachmentViewer> viewers = AttachmentViewer.FindOpen(attachments[0].Path);
				List<AttachmentEditor> editors = AttachmentEditor.FindOpen(attachments[0].Path);
				OperationResult result = brain.DeleteAttachment(attachments[0].Id, true);
				if (result.IsFailure())
				{
					// The detail text is the first reported error, or a fallback message when
					// Errors is null or empty.
					AppServices.Notifications.ShowError(Localizer.GetText(DecodeText("(\u001D\u0017ôâàáÊÊÏÆ\u0096û£¡±¯\u0087", "\u00A0DµÐPÇçh\t\u0085\""), 1, false), result.Errors == null || result.Errors.Count == 0 ? Localizer.GetText(DecodeText("ÝÊÂÇß¯¼\u0099¿¸\u0093Å¶\u009Cmm{s", ")éàªKOû$\u001F"), 1, false) : result.Errors[0]);
					foreach (AttachmentViewer viewer in viewers)
					{
						viewer.Reopen(attachments[0].Path);
					}
					foreach (AttachmentEditor editor in editors)
					{
						editor.Restore(attachments[0].Path);
					}
				}
				return;
			}

			// Bulk deletion runs off the calling thread, and any exception from the task is handed
			// to TaskLogging.
			TaskLogging.EnableExceptionLogging(Task.Run(() =>
			{
				Guid activityId = AppServices.Activity.Begin(Localizer.GetText(DecodeText("ÐìëÇÎÜÖ§§¤ù\u009A\u0080\u0080\u0096\u008EkgwVjQMPR,-!\".", "À\u0001*¥&"), 0, false));
				NotificationCenter notifications = AppServices.Notifications;
				ProgressNotification progress = ProgressNotification.Create(Localizer.GetText(DecodeText("", "Jíï(\u0092Ï"), 0, false), brain.Id, brain.Info.Name, ProgressNotification.ProgressState.Running, NotificationKind.Progress);
				notifications.Post(progress);
				List<Guid> ids = new List<Guid>();
				foreach (Attachment attachment in attachments)
				{
					ids.Add(attachment.Id);
				}
				// Each percent callback updates the same progress notification and posts it again.
				// Afterwards that notification is marked Finished, and a separate Done message
				// follows.
				brain.DeleteAttachments(ids, true, percent =>
				{
					progress.Progress = percent;
					AppServices.Notifications.Post(progress);
				});
				progress.State = ProgressNotification.ProgressState.Finished;
				notifications.Post(progress);
				string message = Localizer.GetText(DecodeText("\u008B¥¬¾\u0085\u0085\u0099\u009Em~?YkRLWS/,>#-!\t\u001F\u001Fõíë", "\u008D6Ô2I\u001C"), 0, false);
				AppServices.Notifications.Post(ProgressNotification.Create(message, brain.Id, brain.Info.Name, ProgressNotification.ProgressState.Done, NotificationKind.Message));
				AppServices.Activity.End(activityId);
			}));
		}

		/// <summary>
		/// Sums the first four key characters into a seed, then XORs each data character with (seed
		/// + 7 * index) mod 255. For example, with seed 100 the mask at index 3 is 121.
		/// </summary>
		private static string DecodeText(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				int mask = (seed + i * 7) % 255;
				chars[i] = (char)(chars[i] ^ mask);
			}
			return new string(chars);
		}
	}
}
