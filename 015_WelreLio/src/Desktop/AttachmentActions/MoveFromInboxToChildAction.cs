/*
 * Adds each selected attachment as a child file of the inbox thought, reusing the status and
 * activation data found for any existing action item. Afterwards, the last link created is
 * selected when the post-action dialog setting is enabled.
 */
using System;

using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Storage;

namespace WelreLio.Desktop.AttachmentActions;

[DisplayName("Attachment.MoveFromInboxToChild")]
public class MoveFromInboxToChildAction : MoveFromInboxActionBase
{
	public override string GetTitle(ActionEventArgs e) => I18N._(GetResourceKey(actionData.Count, null), 0, false);
	
	public override string GetDescription(ActionEventArgs e) => I18N._(GetResourceKey(actionData.Count, null), 1, false);

	public override bool CheckVisible(ActionEventArgs e) => HasInboxItems;

	public override bool CheckEnabled(ActionEventArgs e) => IsActiveWindowAttachmentsAndFiles;

	protected override void DoAction(ActionEventArgs e)
	{
		Link link = null;
		// The parent is read once before the loop, so every attachment lands under the same inbox
		// thought.
		Guid parent = InboxThought.Id;
		foreach (ActionDatum sel in actionData)
		{
			CheckExistingActionItemStatus(sel, true, out string activationData, out ActionStatus status);
			link = MainForm.CurrentBrain.AddChildFile(status, LinkType.Normal, sel.Attachment, activationData, false, new Guid?(parent));
		}
		if (link is not null && App.Settings.ShowPostActionDialog)
			MainForm.MineNixWindow.SelectLink(link);
	}
}
