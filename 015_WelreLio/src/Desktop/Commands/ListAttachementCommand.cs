/*
 * Provides commands that act on attachments selected in the inbox, and commands that export the
 * attachments linked to the bound brain. Each of the three inbox commands loops over
 * SelectedAttachments and gets a URL and a move method for each one through GetAttachmentInfo. It
 * then hands each attachment to Program.AttachmentEditor, which creates a thought under the inbox
 * thought or under a target the user picks in the entry browser. The export base class gathers
 * internal-file attachments for every ID in the brain binding and exports them on a background
 * task, updating a progress notification and a busy indicator as it goes. Its two subclasses only
 * set the export mode in their constructors.
 */
namespace WelreLio.Desktop.Commands
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	using WelreLio.Data;
	using WelreLio.Model;
	using WelreLio.Model.Attachments;
	using WelreLio.Model.Thoughts;
	using WelreLio.Threading;

	[Command("Attachment.MoveFromInboxToActionItem")]
	public class MoveInboxEntryToActionItem : InboxEntryActionAttachementsCommand {

		/// <summary>
		/// For a single selection, the label's placeholder is filled with the inbox thought's name.
		/// </summary>
		public override string GetSingleAttachementMenuConfiguration(Context vContext) {
			return LanguageTools.Translate(GetMenuLabel(SelectedAttachments.Count, null), new string[]{InboxThought.Name});
		}

		public override string GetMultipleAttachementMenuConfiguration(Context vContext) {
			return LanguageTools.Translate(GetMenuLabel(SelectedAttachments.Count, null), 1, false);
		}

		public override bool IsAvailable(Context vContext) {
			return CanRunWhenSelectingThisFile;
		}

		public override bool IsEnabled(Context vContext) {
			return HasValidSelection;
		}

		public override string Category {
			get {
				// Appends a decoded suffix to the inherited category.
				return base.Category + DecodeString("O}uF@^P", "\u0099ïÍµ§");
			}
		}

		protected override void RunCommand(Context vContext) {
			Thought lActionItemsThought = null;
			// Only the thought created for the last attachment is kept, and it is used for the
			// refresh after the loop.
			foreach (XwtAttachement lAttachment in SelectedAttachments) {
				string lUrl;
				MoveMethod lMoveMethod;
				// For file, file-and-URL and URL attachments, the branches below overwrite the
				// values from GetAttachmentInfo. Any other type throws, and attachments handled
				// earlier in the loop have already been turned into thoughts by then.
				GetAttachmentInfo(lAttachment, true, out lUrl, out lMoveMethod);
				// File attachments are moved from FileToPath, while URL-only attachments pass
				// their URL with no file operation.
				if (lAttachment.AttachementType == AttachementType.file || lAttachment.AttachementType == AttachementType.fileAndUrl) {
					lUrl = lAttachment.FileToPath;
					lMoveMethod = MoveMethod.Move;
				} else if (lAttachment.AttachementType == AttachementType.url) {
					lUrl = lAttachment.Url;
					lMoveMethod = MoveMethod.NoOperation;
				} else {
					throw new Exception(DecodeString("", "ç6\u008EÈ\u0092|;8Þ°Ç") + string.Format("{0}", lAttachment.AttachementType));
				}
				lActionItemsThought = Program.AttachmentEditor.CreateAttachmentThought(lAttachment.FileName, InboxThought, lMoveMethod, CreationMode.Default, false, lUrl);
			}
			// The refresh is requested once after the loop, and only if a thought was created and
			// auto-refresh is switched on.
			if (lActionItemsThought != null && App.Settings.AutoRefreshBrain) {
				Program.BrainVisualizer.RequestBrainIdleRefresh(lActionItemsThought);
			}
		}

		/// <summary>
		/// XORs each character with (sum of the first four key characters + 7 × index) % 255. For
		/// example, a key sum of 300 gives 45 at index 0 and 52 at index 1.
		/// </summary>
		private static String DecodeString(String vText, String vKey) {
			char key = (char)(vKey[0] + vKey[1] + vKey[2] + vKey[3]);
			char[] chars = vText.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (key + (i * 7)) % 255);
			return new String(chars);
		}
	}

	[Command("Attachment.MoveFromInboxToChild")]
	public class MoveInboxEntryToChild : InboxEntryActionAttachementsCommand {

		public override string GetSingleAttachementMenuConfiguration(Context vContext) {
			return LanguageTools.Translate(GetMenuLabel(SelectedAttachments.Count, null), 0, false);
		}

		public override string GetMultipleAttachementMenuConfiguration(Context vContext) {
			return LanguageTools.Translate(GetMenuLabel(SelectedAttachments.Count, null), 1, false);
		}

		public override bool IsAvailable(Context vContext) {
			return CanRunWhenSelectingThisFile;
		}

		public override bool IsEnabled(Context vContext) {
			return HasValidSelection;
		}

		protected override void RunCommand(Context vContext) {
			Thought lActionItemsThought = null;
			// Every attachment goes under the inbox thought's ID, and the URL and move method from
			// GetAttachmentInfo are used unchanged.
			Guid lParentId = InboxThought.Id;
			foreach (XwtAttachement lAttachment in SelectedAttachments) {
				string lUrl;
				MoveMethod lMoveMethod;
				GetAttachmentInfo(lAttachment, true, out lUrl, out lMoveMethod);
				lActionItemsThought = Program.AttachmentEditor.AddAttachementToBrain(lMoveMethod, CreationMode.Default, lAttachment.FileName, lUrl, false, lParentId);
			}
			if (lActionItemsThought != null && App.Settings.AutoRefreshBrain) {
				Program.BrainVisualizer.RequestBrainIdleRefresh(lActionItemsThought);
			}
		}
	}

	[Command("Attachment.MoveSelectionFromInboxToChild")]
	public class MoveSelectionFromInboxToChild : InboxEntryActionAttachementsCommand {

		public override bool IsAvailable(Context vContext) {
			// Since availability also requires IsEnabled, the command is offered only when the
			// selection is valid and holds more than one attachment.
			return IsEnabled(vContext) && CanRunWhenSelectingThisFile;
		}

		public override bool IsEnabled(Context vContext) {
			return HasValidSelection && SelectedAttachments.Count > 1;
		}

		protected override void RunCommand(Context vContext) {
			// The list is read once here, so the callback, which runs after the user picks a
			// target, works on what was selected when the command ran.
			List<XwtAttachement> lAttachments = SelectedAttachments;
			EntryBrowserThought.BrowseEntryBrain(BrowseMode.SelectTarget, InformationType.EntryData, true, delegate(List<BrowsedEntry> vtTargetEntries) {
				// Only the first chosen entry is used, and an empty choice does nothing.
				IAttachmentSource lTarget = (vtTargetEntries.Count > 0 ? vtTargetEntries[0] : null);
				if (lTarget != null) {
					foreach (XwtAttachement lAttachment in lAttachments) {
						string lUrl;
						MoveMethod lMoveMethod;
						GetAttachmentInfo(lAttachment, true, out lUrl, out lMoveMethod);
						Program.AttachmentEditor.CreateAttachmentThought(lAttachment.FileName, lTarget, lMoveMethod, CreationMode.Default, false, lUrl);
					}
				}
			});
		}

	}

	/// <summary>
	/// Base for exporting brain-bound internal-file attachments, parameterised by exportMode.
	/// </summary>
	public abstract class ExportAttachmentsToBrainCommand : AttachmentsCommand {

		/// <summary>
		/// Set by the subclass constructors; it selects the action verb, the menu and message
		/// titles, and the mode passed to ExportAttachments.
		/// </summary>
		protected ExportMode exportMode;

		/// <summary>
		/// Rebuilt on every access by querying the attachments for each ID in the brain binding and
		/// keeping only the internalFile and internalFileAndUrl types. RunCommand reads it twice,
		/// once for the total and once for the references.
		/// </summary>
		private List<XwtAttachement> ReferencedAttachments {
			get {
				List<XwtAttachement> lreferencedAttachments = new List<XwtAttachement>();
				foreach(Guid attachmentId in Program.BrainBindingData.AttachementIDs) {
					List<XwtAttachement> lEntryAttachments = Program.AttachmentEditor.SafeGetAttachements(attachmentId, AttachmentReference.SourceType.Entry, false, false).Item;
					lreferencedAttachments.AddRange(lEntryAttachments.FindAll(delegate(XwtAttachement vAttachment) {
						return vAttachment.AttachementType == AttachementType.internalFile || vAttachment.AttachementType == AttachementType.internalFileAndUrl;
					}));
				}
				return lreferencedAttachments;
			}
		}

		public override bool IsAvailable(Context vContext) {
			// Also requires Program.CanExportAttachments on top of the enabled checks.
			return IsEnabled(vContext) && Program.CanExportAttachments;
		}

		public override bool IsEnabled(Context vContext) {
			return Program.HasBrainBinding && ReferencedAttachments.Count > 0;
		}

		public override string Category {
			get {
				// Built from the base MenuTitle plus a decoded suffix.
				return base.MenuTitle + DecodeString("}/#02\u000C\u000E", "³3ávôúA¬");
			}
		}

		public override string MenuTitle {
			get {
				// The export mode's name sits between a decoded prefix and suffix.
				return DecodeString("", "") + exportMode.ToString() + DecodeString("!\u001CìâíáõÌÄðÌË§®¼¶\u0087\u0087\u0084\u0084·hy{YPHYY", "oÉÌl9");
			}
		}

		protected override void RunCommand(Context vContext) {
			// RunCommand returns at once; the export runs through Task.Run, and that task is
			// passed to TaskTools.EnableExceptionLogging.
			TaskTools.EnableExceptionLogging(Task.Run(() => {
				int lStep = 0;

				int lTotalSteps = ReferencedAttachments.Count;

				// Copy gets one translated verb and every other mode gets the second; the verb
				// fills the progress and summary texts.
				string lActionVerb = (exportMode == ExportMode.Copy
					? LanguageTools.Translate(DecodeString("", ""), 0, false)
					: LanguageTools.Translate(DecodeString("ÚÌÍßÕ¦æ\u0082¹«\u0081¤\u0080ºnxvPtHNAp.3!\u0017.\u0002\u0003\u001FV2éûñÿ", "\u0087u\\EoT\u001C"), 0, false));

				// The returned ID is kept so that End, after the final message, closes this same
				// busy entry.
				Guid lBusyId = App.BusyIndicator.Begin(string.Format(LanguageTools.Translate(DecodeString("\u0080¢³µ\u008F\u0080À¸\u0093rn]kcH^Lz*&4+\u0016\u0008\u0019\u001B9ðèùù°õÞÜÝ³\u00AD¼¥", "?fÍQ¦6Ý"), 0, false), lStep, lTotalSteps, lActionVerb));

				INotificationCenter lNotifications = App.Notifications;
				ProgressInfo lProgress = ProgressInfo.Create(string.Format(LanguageTools.Translate(DecodeString("AervNO\u0001{R2.\u001D+#\u0008\u001E\u000C:êæôëÖÈÙÛù°¨¹¹ðµ\u009E\u009C\u009Dplcd", "W©J¹®\u0092"), 0, false), lStep, lTotalSteps, lActionVerb),
					Program.AttachmentEditor.ProgressGroup, Program.AttachmentEditor.ProgressIcons.Export, ProgressInfo.ProgressState.Running, ProgressKind.Background);
				lNotifications.Update(lProgress);

				List<AttachmentReference> lReferences = new List<AttachmentReference>();
				string lSummary;
				int lFailedSteps;
				foreach (XwtAttachement lAttachment in ReferencedAttachments) {
					lReferences.Add(lAttachment.Reference);
				}
				// The callback receives the number of completed steps; with 3 of 8 done, the
				// percentage is 3 / 8 × 100 = 37.5, which truncates to 37.
				Program.AttachmentEditor.ExportAttachments(lReferences, exportMode, delegate(int vCompletedSteps) {
					lStep = vCompletedSteps;
					lProgress.Percent = (int)((float)lStep / (float)lTotalSteps * 100f);
					lProgress.Text = string.Format(LanguageTools.Translate(DecodeString("", "\u0084³6eîê¤"), 0, false), lStep, lTotalSteps, lActionVerb);
					lNotifications.Update(lProgress);
				});
				lProgress.State = ProgressInfo.ProgressState.Complete;
				lNotifications.Update(lProgress);

				lSummary = "";
				// Failures are counted as the gap between the total and the last reported step.
				// For example, 10 total with a last report of 7 gives 3 failed, and the summary
				// joins a success part and a failure part. With no report at all, every step
				// counts as failed.
				lFailedSteps = lTotalSteps - lStep;
				if (lFailedSteps > 0) {
					lSummary = string.Format(LanguageTools.Translate(DecodeString("\u00151>\n\u0002\u0013UÏææòÑ×ïÜÊ¸\u008E¦º¸\u0097¢\u009C\u008DnJ}wtJ\u0005z\\!#+'", ""), 0, false), lStep, lActionVerb)
						+ DecodeString("\0", "Æ4î6|§'C")
						+ string.Format(LanguageTools.Translate(DecodeString("", ""), 0, false), lFailedSteps, lActionVerb);
				} else {
					lSummary = string.Format(LanguageTools.Translate(DecodeString("CgtpLM\u001FuP0(\u001B)!\u0006\0\u000E8ìàöéèÆÛÙÿ¶ª»·Î¯\u008B\u0094\u0098ay", ""), 0, false), lStep, lActionVerb);
				}

				// The title combines decoded text with the mode name, and the body is the summary.
				App.Notifications.ShowMessage(LanguageTools.Translate(DecodeString("\u000F;8\u000C\u0008\t[1ìüô×íåÂÄÂ\u0084\u00A0¼²\u00AD¬\u0082\u0087\u0095@{q~p\u000B", "ä\u000B\u0013H×gL\u0007") + exportMode.ToString() + DecodeString("\u0011%'6\u0004", "xLR.E\u000FÑêú"), 0, false), lSummary);
				App.BusyIndicator.End(lBusyId);
			}));
		}

		public override string GetSingleAttachementMenuConfiguration(Context vContext) {
			// Without a data exchanger, the label is MenuTitle formatted with a translated decoded
			// text instead of the attachment count.
			if (!Program.IsDataExchangerAvailable) {
				return string.Format(LanguageTools.Translate(MenuTitle, 0, false), LanguageTools.Translate(DecodeString("DudmDKV\u0014\u000E*%3>\u0010", ""), 0, false));
			}
			int lCount = ReferencedAttachments.Count;
			// The number of referenced attachments fills the label's placeholder.
			return LanguageTools.Translate(GetMenuLabel(lCount, null), new string[]{lCount.ToString()});
		}

		public override string GetMultipleAttachementMenuConfiguration(Context vContext) {
			int lCount = ReferencedAttachments.Count;
			return LanguageTools.Translate(GetMenuLabel(lCount, null), 1, new string[]{lCount.ToString()});
		}

		private static String DecodeString(String vText, String vKey) {
			char key = (char)(vKey[0] + vKey[1] + vKey[2] + vKey[3]);
			char[] chars = vText.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (key + (i * 7)) % 255);
			return new String(chars);
		}
	}

	[Command("Attachment.MoveSelectionAttachmentsIntoBrain")]
	public class MoveSelectionAttachmentsInboxEntryActionAttachementsCommand : ExportAttachmentsToBrainCommand {

		public MoveSelectionAttachmentsInboxEntryActionAttachementsCommand() {
			exportMode = ExportMode.Move;  // move action
		}
	}

	[Command("Attachment.CopySelectionAttachmentsIntoBrain")]
	public class CopySelectionAttachmentsInboxEntryActionAttachementsCommand : ExportAttachmentsToBrainCommand {

		public CopySelectionAttachmentsInboxEntryActionAttachementsCommand() {
			exportMode = ExportMode.Copy;
		}
	}
}
