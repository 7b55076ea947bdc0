/*
 * Provides the attachment-list commands for deleting, showing the edit-location widget,
 * encrypting, and decrypting either for now or for good. Each command reads selection state from
 * the Command base, such as the selected attachments, the attachments under the mouse, list focus
 * and the decrypt-operation flags, both to decide availability and to act. Deleting several
 * attachments runs on a background task that sends progress events, while other work runs inline.
 * Encryption writes the encrypted copy next to the original, removes the original only once that
 * copy exists, and then stores the descriptor back in the brain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core.DataExchange.Model;
using WelreLio.Data;
using WelreLio.Model;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.UI.Desktop;
using WelreLio.UI.Desktop.Commands;
using WelreLio.UI.Desktop.Commands.Thought;
using WelreLio.UI.Desktop.DesktopCommands.Thought;
using Xwt;
namespace WelreLio.UI.Desktop.DesktopCommands.Thought;
[Named("Attachment.DeleteAttachment")]
public class DeleteAttachmentCommand : Command
{
	/// <summary>
	/// The short and long texts use the same CountSuffix key, built from the number of selected
	/// attachments, and differ only in the index passed to TT.
	/// </summary>
	public override string TextShort(CommandContext context)
	{
		return Localization.TT(CountSuffix(base.AttachmentsSelected.Count, null), 0, false);
	}

	public override string TextLong(CommandContext context)
	{
		return Localization.TT(CountSuffix(base.AttachmentsSelected.Count, null), 1, false);
	}

	public override bool IsEnabled(CommandContext context)
	{
		return IsAttachmentList;
	}

	protected override void ExecuteInternal(CommandContext context)
	{
		// Uses the attachments under the mouse, in the brain of the open context menu, and falls
		// back to the selection and the app brain when there is no menu or nothing is under the
		// mouse.
		List<WelreLio.Data.Attachment> list = AttachmentsAtMouse;
		Brain brain = Command.MenuContext?.Brain;
		if (Command.MenuContext == null || AttachmentsAtMouse.Count == 0)
		{
			list = base.AttachmentsSelected;
			brain = App.Brain;
		}
		RemoveAttachments(brain, list);
		// Once removal is done, an expanded attachment whose owner has no attachments left has its
		// widget box disposed.
		if (AttachmentsHandler.ExpandedAttachment != null && AttachmentsHandler.ExpandedAttachment.Owner.Attachments.GetItems().Count == 0)
		{
			UIUtils.Dispose((Box)AttachmentsHandler.ExpandedAttachment.View.Widget);
		}
		// Clears the attachment the view is showing when it was among the deleted ones, matched by
		// ID.
		if (App.AttachmentView?.AttachmentToShow != null && list.Find((WelreLio.Data.Attachment x) => x.ID == App.AttachmentView.AttachmentToShow.AttachmentId.Value) != null)
		{
			App.AttachmentView.AttachmentToShow = null;
		}
	}

	/// <summary>
	/// Deletes through the given brain; an empty list returns at once with no effect.
	/// </summary>
	private void RemoveAttachments(Brain brain, List<WelreLio.Data.Attachment> selectedAttachments)
	{
		if (selectedAttachments.Count == 0)
		{
			return;
		}
		// A single attachment is handled inline: its links and notes are looked up by location,
		// and the file lookup decides whether a message is shown and those links and notes are
		// deleted.
		if (selectedAttachments.Count == 1)
		{
			List<LinkSoma> links = LinkSoma.GetLinks(selectedAttachments[0].Location);
			List<NoteSoma> list = NoteSoma.GetNotes(selectedAttachments[0].Location);
			AttachmentFile attachmentFile = brain.FindAttachmentFile(selectedAttachments[0].ID, true);
			if (attachmentFile.HasErrors())
			{
				EventLogger.Instance.ShowMessage(Localization.TT(Decode("i^VK## \r\u000B\u000C\u0007Y:ààöîÄ", ""), 1, false), (attachmentFile.Errors == null || attachmentFile.Errors.Count == 0) ? Localization.TT(Decode("_LDE]Q2\u001B=>\u0015G4\u0012\u0012àøö", "¡ð.[y\\Ç-\\]?C\u0092\u0090"), 1, false) : attachmentFile.Errors[0]);
				foreach (LinkSoma item in links)
				{
					item.Delete(selectedAttachments[0].Location);
				}
				foreach (NoteSoma item2 in list)
				{
					item2.Delete(selectedAttachments[0].Location);
				}
			}
		}
		else
		{
			// With several attachments the work runs on a background task with exception logging
			// enabled, so this method returns before deletion ends.
			DBThreadProxy.EnableExceptionLogging(System.Threading.Tasks.Task.Run(delegate
			{
				Guid id = EventLogger.Activity.Begin(Localization.TT(Decode("ÍçîÀËÇÛØª¿ü\u009D\u0085\u008B\u008B\u0081\u0095jlSmTFM]Q&$%+", ""), 0, false));
				EventDispatcher dispatcher = EventLogger.Instance;
				// One progress event object is reused: it is sent as Running, then resent with
				// each percentage reported by DeleteAttachments, then sent as Finished, followed
				// by a separate Summary event.
				ProgressEvent progressEvent = ProgressEvent.Create(Localization.TT(Decode("JfmADFXY->\u007F\u001C:\n\u0008\0\u0012ìîÑãêÄÏÛ×¤¦»¥", "ð\u0089k%}¿M\u009Fà§"), 0, false), brain.BrainId, brain.Header.Name, ProgressEvent.EventStatus.Running, EventImportance.High);
				dispatcher.Dispatch(progressEvent);
				// The brain deletes by ID, so the IDs are collected in selection order.
				List<Guid> list2 = new List<Guid>();
				foreach (WelreLio.Data.Attachment selectedAttachment in selectedAttachments)
				{
					list2.Add(selectedAttachment.ID);
				}
				brain.DeleteAttachments(list2, true, delegate(int percentDone)
				{
					progressEvent.PercentDone = percentDone;
					EventLogger.Instance.Dispatch(progressEvent);
				});
				progressEvent.Status = ProgressEvent.EventStatus.Finished;
				dispatcher.Dispatch(progressEvent);
				string msg = Localization.TT(Decode("B~ey|N@QU6g\u0011#*\u0004\u000F\u001B\u0017äæûåÙÁÇ×Í¥£", "!Yd$g¹yâ."), 0, false);
				EventLogger.Instance.Dispatch(ProgressEvent.Create(msg, brain.BrainId, brain.Header.Name, ProgressEvent.EventStatus.Summary, EventImportance.Normal));
				EventLogger.Activity.End(id);
			}));
		}
	}

	/// <summary>
	/// Adds the first four key characters into one char value c, then XORs the character at index i
	/// with (c + 7i) mod 255; for example, with c = 100, index 0 uses 100 and index 1 uses 107.
	/// </summary>
	private static string Decode(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			// The % binds tighter than ^, so the mask is reduced before the XOR and always stays
			// below 255.
			array[i] = (char)(array[i] ^ (c + i * 7) % 255);
		}
		return new string(array);
	}
}
/// <summary>
/// The toolbar variant is compatible in every context, enabled only for one selected bitmap in a
/// focused list, and shows an icon with no label or text.
/// </summary>
[Named("Attachment.EditLocationToolbar")]
public class EditLocationCommandToolbar : EditLocationCommand
{
	public override bool IsCompatibleContext(CommandContext context)
	{
		return true;
	}

	public override bool IsEnabled(CommandContext context)
	{
		if (IsAttachmentListFocused && AttachmentsSelected.Count == 1)
		{
			return AttachmentsSelected[0].Type == AttachmentType.ATTACH_BITMAP;
		}
		return false;
	}

	public override bool IsLabelShown => false;

	public override bool IconNeedsText => false;
}
[Named("Attachment.EditLocation")]
public class EditLocationCommand : Command
{
	/// <summary>
	/// Offered only when the focused attachment list has exactly one selection and it is a bitmap.
	/// </summary>
	public override bool IsCompatibleContext(CommandContext context)
	{
		if (IsAttachmentListFocused && AttachmentsSelected.Count == 1)
		{
			return AttachmentsSelected[0].Type == AttachmentType.ATTACH_BITMAP;
		}
		return false;
	}

	protected override void ExecuteInternal(CommandContext context)
	{
		WelreLio.Data.Attachment attachment = AttachmentsSelected[0];
		// A form returned by ShowForm is shown modally over the attachment; otherwise the location
		// widget is anchored to the attachment view or the window.
		EditLocationForm editLocationForm = ShowForm(attachment);
		if (editLocationForm != null)
		{
			WidgetShow.ShowOn(editLocationForm, attachment, WidgetShow.ShowKind.ShowWidgetModally);
		}
		else if (AttachmentsHandler.Current != null && App.AttachmentView != null)
		{
			Point? point = App.AttachmentView.TryGetLocation(attachment.ID);
			if (point.HasValue)
			{
				// The widget is placed next to the attachment's position in the list; a location
				// of (100, 50) gives (110, 38).
				Point pt = new Point(point.Value.X + 10.0, point.Value.Y - 12.0);
				WidgetShow.ShowOn(App.AttachmentView.PageAttachmentList, attachment, WidgetShow.ShowKind.ShowWidgetModally, pt, pointToBounds: false);
			}
			else if (!App.MainWindow.Widget.IsDisposed)
			{
				WidgetShow.ShowOn((Widget)App.MainWindow, attachment, WidgetShow.ShowKind.ShowWidgetModally, Xwt.Desktop.MouseLocation, pointToBounds: true);
			}
			else
			{
				WidgetShow.ShowOn(App.AttachmentView.PageAttachmentList, attachment, WidgetShow.ShowKind.ShowWidgetModally, Xwt.Desktop.MouseLocation, pointToBounds: true);
			}
		}
	}
}
[Named("Attachment.Encrypt")]
public class EncryptAttachmentCommand : Command
{
	private static readonly ILogger _logger = LoggingContext.GetLogger(Decode("", "mFÖ÷"));

	public override bool IsCompatibleContext(CommandContext context)
	{
		if (!IsEncryptionSupported || base.IsDecryptOperation)
		{
			return false;
		}
		return true;
	}

	public override bool IsEnabled(CommandContext context)
	{
		// Disabled during a decrypt operation or outside the attachment list.
		if (base.IsDecryptOperation || !IsAttachmentList)
		{
			return false;
		}
		// Any selected item that is neither a graph nor a text disables the command; after that
		// exactly one item is required, so an empty selection is also disabled.
		foreach (WelreLio.Data.Attachment item in AttachmentsSelected)
		{
			if (item.Soma.Type != AttachmentType.ATTACH_GRAPH && item.Soma.Type != AttachmentType.ATTACH_TEXT)
			{
				return false;
			}
		}
		return AttachmentsSelected.Count == 1;
	}

	protected override void ExecuteInternal(CommandContext context)
	{
		foreach (WelreLio.Data.Attachment item in AttachmentsSelected)
		{
			AttachmentFileFactory attachmentFileFactory = new AttachmentFileFactory(item.Location);
			// Encrypts an item only when the factory's operation text for the user key matches
			// this localized string.
			if (attachmentFileFactory.OperationAsText(App.UserKey) == Localization.TT(Decode("ÎøùóÉÊ\u009Aþ¬ª¢®®\u0091Â¶\u0094a{igj", "îÑ\u0006Ãj\u000C¯<P`n3"), 0, false))
			{
				App.MainWindow.ReconnectIfTimeExceed();
				// The encrypted output path is the original location with the encrypted extension
				// added, and the output is prepared before encrypting.
				string text = item.Location + Crypto.ENCRYPTED_FILE_EXTENSION;
				CryptoFile.PrepareOutput(text);
				Crypto.Encrypt(item.Location, text, attachmentFileFactory.Key, attachmentFileFactory.Salt, 1048576);
				// The original is deleted only when the encrypted file exists, so a run that
				// writes nothing leaves the original in place.
				if (File.Exists(text))
				{
					File.Delete(item.Location);
				}
				App.Brain.SetAttachment(item.ThoughtId, item.Descriptor);
			}
		}
	}

	private static string Decode(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ (c + i * 7) % 255);
		}
		return new string(array);
	}
}
[Named("Attachment.Decrypt")]
public class DecryptAttachmentCommand : Command
{
	public override bool IsCompatibleContext(CommandContext context)
	{
		return base.IsDecryptOperation;
	}

	public override bool IsEnabled(CommandContext context)
	{
		// Temporary decryption needs the decrypt mode without the permanent mode and exactly one
		// selected item.
		return base.IsDecryptOperation && !base.IsDecryptPermanentlyOperation && AttachmentsSelected.Count == 1;
	}

	protected override void ExecuteInternal(CommandContext context)
	{
		foreach (WelreLio.Data.Attachment item in AttachmentsSelected)
		{
			App.MainWindow.DecryptGraphAttach(item.ID);
		}
	}
}
[Named("Attachment.DecryptPermanently")]
public class DecryptAttachmentPermanentlyCommand : Command
{
	public override bool IsCompatibleContext(CommandContext context)
	{
		return base.IsDecryptPermanentlyOperation;
	}

	public override bool IsEnabled(CommandContext context)
	{
		if (base.IsDecryptPermanentlyOperation)
		{
			return IsAttachmentList;
		}
		return false;
	}

	protected override void ExecuteInternal(CommandContext context)
	{
		foreach (WelreLio.Data.Attachment item in AttachmentsSelected)
		{
			// A null result or an unchanged path means the file has no encrypted extension, and
			// the item is skipped.
			string text2 = CryptoFile.RemoveExtension(item.FilePath);
			if (text2 != null && text2 != item.FilePath)
			{
				// The target path is the current path with the extension's length cut off the end;
				// "a.txt" plus the extension gives back "a.txt".
				string text = item.FilePath.Remove(item.FilePath.Length - Crypto.ENCRYPTED_FILE_EXTENSION.Length);
				// When the target already exists, a message is shown and nothing is copied or
				// deleted, but the descriptor is still stored again below.
				if (File.Exists(text))
				{
					EventLogger.Instance.ShowMessage(Localization.TT(Decode("}RM6-4?O,\n\u0015\u000FýûæüÄáÇÙÙ\u0082¦£½¾\u0082\u0094±\u0083jyek", ""), 0, false), Localization.TT(Decode("p!8!8\u0007\u0002@1\u0019àøèèëÃÉòÒ®¬\u0091»¬\u0080\u008D\u0097\u0083GqydjV", ""), 1, false));
				}
				else
				{
					// Copies to the plain path first and deletes the encrypted file only after the
					// copy succeeds.
					File.Copy(text2, text);
					File.Delete(item.FilePath);
				}
				App.Brain.SetAttachment(item.ThoughtId, item.Descriptor);
			}
		}
	}

	private static string Decode(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ (c + i * 7) % 255);
		}
		return new string(array);
	}
}
