/*
 * Commands that act on the attachments selected in the current brain tab. They can set a thought's
 * icon from a link's cached favicon, put a file attachment's source URL on the clipboard, copy
 * attachments to a thought, cut attachments to the attachment clipboard, or delete from the
 * toolbar. Each class is registered under a command id through ExportCommand and overrides CanShow
 * and CanExecute from its base class. The copy commands run each attachment through GetSource and
 * pass the result to the tab's BrainTabViewModel, setting AttachmentExport.IsExporting to true for
 * the length of each export call.
 */
using System;
using WelreLio.CommandsCore;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.ViewModels;

namespace WelreLio.Gtk.Commands;

[ExportCommand("Attachment.CopyFaviconToIcon")]
public class CopyFaviconCommand : AttachmentCommand {
	/// <summary>
	/// Shown only when a brain is loaded, the command bar is visible and the first selected
	/// attachment is a link.
	/// </summary>
	public override bool CanShow(CommandContext context) {
		if (CurrentTab.Brain == null || !_isCommandBarVisible) return false;
		var attachment = Attachments[0];
		return attachment != null && attachment.AttachmentType == AttachmentType.Link;
	}

	/// <summary>
	/// Hashes the link location into a file name, asks the tab's file store for that file's path
	/// under the active thought's id, and returns null when nothing is stored there, so callers can
	/// treat null as "no cached favicon".
	/// </summary>
	private string GetFaviconCachedPath() {
		var thought = CurrentTab.ActiveThought as Thought;
		var faviconFileName = HashHelper.GetFileName(Attachments[0].Location);
		var faviconCachedPath = ((BrainTabViewModel)CurrentTab.ViewModel).FileStore.GetFilePath(thought.Id, faviconFileName, false);
		return !System.IO.File.Exists(faviconCachedPath) ? null : faviconCachedPath;
	}

	/// <summary>
	/// The type check comes first because GetFaviconCachedPath casts ActiveThought to Thought and
	/// reads its Id.
	/// </summary>
	public override bool CanExecute(CommandContext context) {
		if (!(CurrentTab.ActiveThought is Thought))
			return false;
		return IsCopyFaviconCommandEnabled  && GetFaviconCachedPath() != null;
	}
	/// <summary>
	/// The path is looked up again here rather than reused from CanExecute, so the file's existence
	/// is checked at the moment of execution.
	/// </summary>
	protected override void DoExecute(CommandContext context) {
		var thought = CurrentTab.ActiveThought as Thought;
		var faviconCachedPath = GetFaviconCachedPath();
		((BrainTabViewModel)CurrentTab.ViewModel).SetThoughtIcon(thought.Id, faviconCachedPath);
	}

	/// <summary>
	/// XORs each character with (sum of the first four key characters + 7 × index) mod 255. XOR
	/// undoes itself, so the same routine both encodes and decodes. For example, a key sum of 300
	/// gives a mask of 45 for character 0 and 52 for character 1. The key needs at least four
	/// characters.
	/// </summary>
	static string DecodeSecretUrl(string encoded, string key) {
		var _nibble = (char)(key[0] + key[1] + key[2] + key[3]);
		var _chars = encoded.ToCharArray();
		for (int i = 0; i < _chars.Length; i++) {
			_chars[i] = (char)(_chars[i] ^ ((_nibble + i * 7) % 255));
		}
		return new string(_chars);
	}
	/// <summary>
	/// The logger is created once for the class, from the string this routine returns.
	/// </summary>
	static readonly ILogger _logger = LogFactory.CreateLogger(DecodeSecretUrl("è«¯\u0093ª¾\u008F\u0083Ú¿fyzlpV\u0003wT/$19:\u0016B0\u0015ññÉ÷ëÍÈÝ×\u0094¨\u0087¶³\u008D©\u009E\u0095mf`q", "{áêt-d Í\u001Fcj"));
}

[ExportCommand("Attachment.CopyFilePath")]
public class CopyAttachmentFilePathCommand : AttachmentCommand {
	/// <summary>
	/// Enabled only when exactly one file attachment is selected, because only Attachments[0] is
	/// copied.
	/// </summary>
	public override bool CanExecute(CommandContext context) {
		return _isFileAttachmentSelected && Attachments.Count == 1;
	}

	public override bool CanShow(CommandContext context) {
		return _isFileAttachmentSelected;
	}

	protected override void DoExecute(CommandContext context) {
		Xwt.Clipboard.SetText(Attachments[0].SourceUrl);
	}
}

[ExportCommand("Attachment.CopyFromInboxToActionItem")]
public class CopyFromInboxToActionItem : CopyToTabBaseCommand {
	/// <summary>
	/// Chooses a plural text key from the attachment count and inserts the target thought's name
	/// into it.
	/// </summary>
	public override string GetMenuText(CommandContext context) {
		return Localization.GetPluralText(GetTextKey(Attachments.Count, null), new string[] { TargetThought.Name });
	}

	public override string GetStatusText(CommandContext context) {
		return Localization.GetPluralText(GetTextKey(Attachments.Count, null), 1, false);
	}

	public override bool CanExecute(CommandContext context) {
		return _canCopyToTab;
	}

	public override bool CanShow(CommandContext context) {
		return _showCopyToTab;
	}

	/// <summary>
	/// Appends the output of the XOR routine below to the base menu text.
	/// </summary>
	public override string MenuText  {
		get { return base.MenuText + GetPluralText("",""); }
	}

	/// <summary>
	/// Uses the same XOR scheme as DecodeSecretUrl: a key-sum mask that grows by 7 per character,
	/// taken mod 255.
	/// </summary>
	static string GetPluralText(string encoded, string key) {
		var pluralType = (char)(key[0] + key[1] + key[2] + key[3]);
		var textChars = encoded.ToCharArray();
		for (int i = 0; i < textChars.Length; i++) {
			textChars[i] = (char)(textChars[i] ^ ((pluralType + i * 7) % 255));
		}
		return new string(textChars);
	}

	/// <summary>
	/// Copies every selected attachment onto TargetThought, one export call per attachment.
	/// </summary>
	protected override void DoExecute(CommandContext context) {
		foreach (var attachment in Attachments) {
			string source;
			ExportAttachmentType exportType;
			GetSource(attachment, false, out source, out exportType);
			// IsExporting is raised just before each export call and lowered just after it.
			AttachmentExport.IsExporting = true;
			((BrainTabViewModel)CurrentTab.ViewModel).ExportAttachment(
				attachment.Title,
				TargetThought,
				exportType,
				ExportAttachmentMovingMode.Copy,
				false,
				source);
			AttachmentExport.IsExporting = false;
		}
	}
}

[ExportCommand("Attachment.CopyFromInboxToChild")]
public class CopyFromInboxToChildCommand : CopyToTabBaseCommand {
	public override string GetMenuText(CommandContext context) {
		return Localization.GetPluralText(GetTextKey(Attachments.Count, null), 0, false);
	}

	public override string GetStatusText(CommandContext context) {
		return Localization.GetPluralText(GetTextKey(Attachments.Count, null), 1, false);
	}

	public override bool CanExecute(CommandContext context) {
		return _canCopyToTab;
	}

	public override bool CanShow(CommandContext context) {
		return _showCopyToTab;
	}

	protected override void DoExecute(CommandContext context) {
		// The target id is read once, so every attachment in the loop goes to the same child
		// target.
		var targetThoughtId = TargetThought.Id;
		foreach (var attachment in Attachments) {
			string source;
			ExportAttachmentType exportType;
			GetSource(attachment, false, out source, out exportType);
			AttachmentExport.IsExporting = true;
			((BrainTabViewModel)CurrentTab.ViewModel).ExportAttachmentAsChild(
				exportType,
				ExportAttachmentMovingMode.Copy,
				attachment.Title,
				source,
				false,
				targetThoughtId);
			AttachmentExport.IsExporting = false;
		}
	}
}

[ExportCommand("Attachment.CopySelectionFromInboxToChild")]
public class CopySelectionFromInboxToChildCommand : CopyToTabBaseCommand {
	public override bool CanExecute(CommandContext context) {
		return CanShow(context) && _canCopyToTab;
	}

	/// <summary>
	/// Shown only for multi-selections; the user picks the target thought in the chooser dialog.
	/// </summary>
	public override bool CanShow(CommandContext context) {
		return _showCopyToTab && Attachments.Count > 1;
	}

	protected override void DoExecute(CommandContext context) {
		// The list is captured before the dialog opens, so the callback exports the attachments
		// that were selected when the command ran.
		var attachments = Attachments;
		ThoughtChooser.Show(
			ThoughtChoiceMode.AddCopyToChild,
			ThoughtChoiceOption.Loading,
			true,
			selections=>
			{ 
				// Only the first chosen thought is used. An empty choice does nothing.
				var brainItem = selections.Count > 0 ? selections[0] : null;
				if (brainItem != null)
				{
					foreach (var attachment in attachments) {
						string source;
						ExportAttachmentType exportType;
						GetSource(attachment, false, out source, out exportType);
						AttachmentExport.IsExporting = true;
						((BrainTabViewModel)CurrentTab.ViewModel).ExportAttachment(
							attachment.Title,
							brainItem,
							exportType,
							ExportAttachmentMovingMode.Copy,
							false,
							source);
						AttachmentExport.IsExporting = false;
					}
				}
			});
	}
}

[ExportCommand("Attachment.CutAttachment")]
public class CutAttachmentCommand : AttachmentCommand {
	public override bool CanExecute(CommandContext context) {
		return _isCommandBarVisible && CurrentTab.IsTransferable;
	}

	/// <summary>
	/// Places the attachments in the shared AttachmentClipboard, then shows one notice for a single
	/// attachment or a count-based plural notice for several.
	/// </summary>
	protected override void DoExecute(CommandContext context) {
		AttachmentClipboard.Instance.SetAttachments(Attachments);
		if (Attachments.Count == 1) {
			((BrainTabViewModel)CurrentTab.ViewModel).AttachmentViewModel.Notifications.Show(Notice.Create(Localization.GetPluralText(DecodeText("y^1:10;K-\u0007\u000EàëçûøÊß\u009Cú¬®¾·³\u0082\u0098\u0095", "g¹±a¶Éj"), 0, false), Notice.ButtonSet.Ok, NoticeAlignment.Left));
		} else {
			((BrainTabViewModel)CurrentTab.ViewModel).AttachmentViewModel.Notifications.Show(Notice.Create(Localization.GetPluralText(DecodeText("", "\u0082\u0099Õã\\"), new string[] { Attachments.Count.ToString() }), Notice.ButtonSet.Ok, NoticeAlignment.Left));
		}
	}
	/// <summary>
	/// Uses the same XOR scheme as the other decode helpers in this file.
	/// </summary>
	static string DecodeText(string encoded, string key) {
		var keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
		var chars = encoded.ToCharArray();
		for (int i = 0; i < chars.Length; i++) {
			chars[i] = (char)(chars[i] ^ ((keyChar + i * 7) % 255));
		}
		return new string(chars);
	}
}

[ExportCommand("Attachment.DeleteAttachmentToolbar")]
public class DeleteAttachmentToolbarCommand : DeleteAttachmentCommand {
	/// <summary>
	/// The toolbar variant is always shown, but it opts out of display both when help cheats are
	/// enabled and when a data transfer has finished.
	/// </summary>
	public override bool CanShow(CommandContext context) {
		return true;
	}

	public override bool ShowWhenHelpCheatEnabled {
		get { return false; }
	}

	public override bool ShowWhenDataTransferFinished {
		get { return false; }
	}
}
