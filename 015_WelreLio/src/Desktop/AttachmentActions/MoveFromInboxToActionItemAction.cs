/*
 * Moves each selected inbox attachment under the inbox thought as a file link. The status and
 * activation data for each link are chosen by the attachment's source kind. The action shows only
 * when inbox items exist and is enabled only while the attachments-and-files window is active. Of
 * the links created, only the last is selected afterwards, and only when the post-action dialog
 * setting is on.
 */
using System;

using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Storage;

namespace WelreLio.Desktop.AttachmentActions;

[DisplayName("Attachment.MoveFromInboxToActionItem")]
public class MoveFromInboxToActionItemAction : MoveFromInboxActionBase
{
	public override string GetTitle(ActionEventArgs e) => I18N._(GetResourceKey(actionData.Count, null), new[] { InboxThought.Name });

	public override string GetDescription(ActionEventArgs e) => I18N._(GetResourceKey(actionData.Count, null), 1, false);

	public override bool CheckVisible(ActionEventArgs e) => HasInboxItems;

	public override bool CheckEnabled(ActionEventArgs e) => IsActiveWindowAttachmentsAndFiles;

	public override string Description => base.Description + Decode("aC_\\V(*", "\u0014)qt¹9¢\u0080");

	protected override void DoAction(ActionEventArgs e)
	{
		Link link = null;
		foreach (ActionDatum sel in actionData)
		{
			CheckExistingActionItemStatus(sel, true, out string activationData, out ActionStatus status);
			// Inbox files and links keep their source activation data and get status Next. Notes
			// use their status activation data with no status. Any other source type throws and
			// stops the loop, and items already added stay added.
			if (sel.SourceType == AttachmentSourceType.InboxFile || sel.SourceType == AttachmentSourceType.InboxLink)
			{
				activationData = sel.SourceActivationData;
				status = ActionStatus.Next;
			}
			else if (sel.SourceType == AttachmentSourceType.InboxNote)
			{
				activationData = sel.SourceActionStatusActivationData;
				status = ActionStatus.None;
			}
			else
				throw new Exception($"{I18N._("Data.Attachment.ExceptionNotMetaItem")}{sel.SourceType}");
			link = MainForm.CurrentBrain.AddFile(sel.Attachment, InboxThought, status, LinkType.Normal, false, activationData);
		}
		// Selection happens once, after the loop, so with several attachments only the final link
		// is shown.
		if (link is not null && App.Settings.ShowPostActionDialog)
			MainForm.MineNixWindow.SelectLink(link);
	}

	/// <summary>
	/// Each char is XORed with (seed + 7·i) mod 255, where the seed is the sum of the first four
	/// key chars; a seed of 100 gives masks 100, 107 and 114 for the first three chars.
	/// </summary>
	private static string Decode(string value, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = value.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		return new string(chars);
	}
}
