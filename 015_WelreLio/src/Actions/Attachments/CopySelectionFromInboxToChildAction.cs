namespace WelreLio.Actions.Attachments;

using System;
using System.Collections.Generic;
using WelreLio.ActionLogger;
using WelreLio.Data;
using WelreLio.Data.Model;
using WelreLio.Storage;

[ActionDescription("Attachment.CopySelectionFromInboxToChild")]
/// <summary>
/// This action copies the user selected attachments from the inbox to a thought chosen by the user. Inherits from <see cref="InboxAttachmentAction" />.
/// </summary>
public class CopySelectionFromInboxToChildAction: InboxAttachmentAction
{
	/// <summary>
	/// Determines if the action is visible and a target is available.
	/// </summary>
	/// <param name="context">The context in which the action is being performed.</param>
	/// <returns>Returns true if the action can be executed, false otherwise.</returns>
	public override bool IsEnabled(ActionContext context)
	{
		return IsVisible(context) && HasTarget;
	}

	/// <summary>
	/// Determines if the action is visible.
	/// </summary>
	/// <param name="context">The context in which the action is being performed.</param>
	/// <returns>True if the action is visible, false otherwise.</returns>
	/// <remarks>The action is visible only if the inbox is selected and there are multiple selected attachments.</remarks>
	public override bool IsVisible(ActionContext context)
	{
		return IsInboxSelected && SelectedAttachments.Count > 1;
	}

	/// <summary>
	/// Lets the user choose a thought and copies the selected attachments to it.
	/// </summary>
	/// <param name="context">The context in which the action is being performed.</param>
	protected override void Execute(ActionContext context)
	{
		List<Attachment> copyM = SelectedAttachments;
		ThoughtChooser.Show(ThoughtChooserMode.Single, ThoughtChooserOptions.AllowCreate, true, delegate(List<Thought> chosen)
		{
			Thought bookmarkForUniqueId = ((chosen.Count > 0) ? chosen[0] : null);
			if (bookmarkForUniqueId != null)
			{
				foreach (Attachment attachment in copyM)
				{
					string name;
					AttachmentLocation id;
					PrepareCopy(attachment, false, out name, out id);
					AttachmentCopyState.IsCopying = true;
					((BrainStore)Session.Brain).CopyAttachmentTo(attachment.Type, bookmarkForUniqueId, id, CopyMode.Copy, false, name);
					AttachmentCopyState.IsCopying = false;
				}
			}
		});
	}
}
