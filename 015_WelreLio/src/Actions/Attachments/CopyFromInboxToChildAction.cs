/*
 * Copies each selected inbox attachment as a new child of the thought held in Target, shown only
 * with the inbox selected and enabled only when a target exists. Target's id is read once before
 * the loop. Each attachment's name and location from PrepareCopy go to
 * BrainStore.AddChildFromAttachment in copy mode, with AttachmentCopyState.IsCopying raised around
 * the call.
 */
namespace WelreLio.Actions.Attachments;

using System;
using WelreLio.ActionLogger;
using WelreLio.Data;
using WelreLio.Data.Model;
using WelreLio.Storage;

/// <summary>
/// Represents an action to copy an attachment from the inbox to a child thought.
/// Inherits from <see cref="InboxAttachmentAction" />
/// 
/// </summary>
[ActionDescription("Attachment.CopyFromInboxToChild")]
public class CopyFromInboxToChildAction: InboxAttachmentAction
{


    public override string GetMenuText(ActionContext context)
    {
        // The menu text and tool tip share the count-based key and differ only in the second
        // argument, 0 here and 1 there.
        return
            Loc.Format(GetTextKey(SelectedAttachments.Count, null), 0, false);
    }

    public override string GetToolTip(ActionContext context)
    {
        return
            Loc.Format(GetTextKey(SelectedAttachments.Count, null), 1, false);
    }

    public override bool IsEnabled(ActionContext context)
    {
        return HasTarget;
    }

    public override bool IsVisible(ActionContext context)
    {
        return IsInboxSelected;
    }

    protected override void Execute(ActionContext context)
    {
        Guid id = Target.Id;
        foreach (Attachment attachment in SelectedAttachments)
        {
            string name;
            AttachmentLocation id2;
            PrepareCopy(attachment, false, out name, out id2);
            AttachmentCopyState.IsCopying = true;
            ((BrainStore)Session.Brain).AddChildFromAttachment(id2, CopyMode.Copy, attachment.Type, name, false, new Guid?(id));
            AttachmentCopyState.IsCopying = false;
        }
    }
}
