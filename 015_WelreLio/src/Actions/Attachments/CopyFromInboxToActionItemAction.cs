/*
 * Copies each selected inbox attachment onto the thought held in Target. The action shows only
 * while the inbox is selected and is enabled only when a target exists. For each attachment,
 * PrepareCopy yields a name and location that go to BrainStore.CopyAttachmentTo in copy mode, with
 * the shared AttachmentCopyState.IsCopying flag raised around each call.
 */
namespace WelreLio.Actions.Attachments;

using WelreLio.ActionLogger;
using WelreLio.Data;
using WelreLio.Data.Model;
using WelreLio.Storage;


/// <summary>
/// Represents an action to copy an attachment from the inbox to an action item.
/// Inherits from <see cref="InboxAttachmentAction" />
/// </summary>
[ActionDescription("Attachment.CopyFromInboxToActionItem")]
public class CopyFromInboxToActionItemAction: InboxAttachmentAction
{
    public override string GetMenuText(ActionContext context)
    {
        // The menu text comes from a key chosen by the selection count, with the target's name as
        // its only argument.
        return Loc.Format(GetTextKey(SelectedAttachments.Count, null), new string[]
        {
    Target.Name
        });
    }

    public override string GetToolTip(ActionContext context)
    {
        return Loc.Format(GetTextKey(SelectedAttachments.Count, null), 1, false);
    }

    public override bool IsEnabled(ActionContext context)
    {
        return HasTarget;
    }

    public override bool IsVisible(ActionContext context)
    {
        return IsInboxSelected;
    }


    public override string IconName
    {
        get
        {
            return base.IconName + Decode("", "v'\u0088\u009E");
        }
    }

    protected override void Execute(ActionContext context)
    {
        foreach (Attachment a in SelectedAttachments)
        {
            string value;
            AttachmentLocation b;
            PrepareCopy(a, false, out value, out b);
            AttachmentCopyState.IsCopying = true;
            ((BrainStore)Session.Brain).CopyAttachmentTo(a.Type, Target, b, CopyMode.Copy, false, value);
            AttachmentCopyState.IsCopying = false;
        }
    }

    /// <summary>
    /// The key must have at least four characters; each character is XORed with (sum of the first
    /// four key characters + 7 × its index) mod 255.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
        }
        return new string(array);
    }
}
