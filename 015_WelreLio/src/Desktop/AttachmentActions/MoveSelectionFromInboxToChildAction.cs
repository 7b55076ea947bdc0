/*
 * Lets the user pick one thought, then adds each selected attachment as a file link under it,
 * keeping the existing action-item status and activation data. The action is enabled only when
 * more than one item is selected in the attachments-and-files window.
 */
using System.Collections.Generic;

using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Storage;

namespace WelreLio.Desktop.AttachmentActions;

[DisplayName("Attachment.MoveSelectionFromInboxToChild")]
public class MoveSelectionFromInboxToChildAction : MoveFromInboxActionBase
{
	public override bool CheckVisible(ActionEventArgs e) => CheckEnabled(e) && HasInboxItems;

	public override bool CheckEnabled(ActionEventArgs e) => IsActiveWindowAttachmentsAndFiles && actionData.Count > 1;

	protected override void DoAction(ActionEventArgs e)
	{
		// The list is held in a local before browsing, so the callback uses this list instead of
		// reading actionData again when the pick completes.
		List<ActionDatum> data = actionData;
		ThoughtBrowser.Browse(ItemKind.Thought, PickMode.Single, true, items =>
		{
			// An empty pick list adds nothing.
			Item item = items.Count > 0 ? items[0] : null;
			if (item is not null)
			{
				foreach (ActionDatum sel in data)
				{
					CheckExistingActionItemStatus(sel, true, out string activationData, out ActionStatus status);
					MainForm.CurrentBrain.AddFile(sel.Attachment, item, status, LinkType.Normal, false, activationData);
				}
			}
		});
	}
}
