namespace WelreLio.Actions.Attachments;

using System.IO;
using WelreLio.ActionLogger;
using WelreLio.Data;
using WelreLio.Storage;
using WelreLio.Utils;

[ActionDescription("Attachment.CutAttachment")]
/// <summary>
/// Represents an action to cut an attachment.
/// Inherits from <see cref="AttachmentAction" />.
/// </summary>
public class CutAttachmentAction: AttachmentAction
{
	/// <summary>
	/// Determines whether the current instance can execute the specified context.
	/// </summary>
	/// <param name="context">The context in which the action is executed.</param>
	/// <returns>true if the action can be executed; otherwise, false.</returns>
	public override bool IsEnabled(ActionContext context)
	{
		return HasSelection && Session.CanEditAttachments;
	}

	/// <summary>
	/// Cuts the selected attachments and shows a notification.
	/// </summary>
	/// <param name="context">The action context to execute.</param>
	protected override void Execute(ActionContext context)
	{
        AttachmentClipboard.Instance.Cut(SelectedAttachments);
        if (SelectedAttachments.Count == 1)
		{
			((BrainStore)Session.Brain).Ui.Notifications.Show(Notification.Create(Loc.Format(Decode("", "î\u0081ÐLCÂÔo"), 0, false), Notification.Severity.Success, NotificationTarget.Main));
		}
		else
		{
			((BrainStore)Session.Brain).Ui.Notifications.Show(Notification.Create(Loc.Format(Decode("§\u0094\u008Bsfip2b^EY\\. 15\u0016\u001A^4\u0012ìüñõÀÚË", "~\u000C\u000ERç²h}ê"), new string[]
			{
				SelectedAttachments.Count.ToString()
			}), Notification.Severity.Success, NotificationTarget.Main));
		}
	}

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
