namespace WelreLio.Actions.Attachments;

using WelreLio.ActionLogger;
using Xwt;

[ActionDescription("Attachment.CopyFilePath")]
/// <summary>
/// Represents an action to copy the file path of an attachment.
/// Inherits from <see cref="AttachmentAction" />.
/// </summary>
/// <remarks>The copy action is only executable if there is one selected attachment.</remarks>
public class CopyFilePathAction: AttachmentAction
{
	/// <summary>
	/// Determines whether the current instance can execute the given context.
	/// </summary>
	/// <param name="context">The context in which the action will be executed.</param>
	/// <returns>True if the current instance can execute the given context; otherwise, false.</returns>
	public override bool IsEnabled(ActionContext context)
	{
		return HasFileAttachments && SelectedAttachments.Count == 1;
	}

	/// <summary>
	/// Determines whether the action is visible in the given context.
	/// </summary>
	/// <param name="context">The context in which the action is being executed.</param>
	/// <returns>True if the action is visible, otherwise false.</returns>
	public override bool IsVisible(ActionContext context)
	{
		return HasFileAttachments;
	}

	/// <summary>
	/// Performs the action of copying the file path to the clipboard.
	/// </summary>
	protected override void Execute(ActionContext context)
	{
		var element = SelectedAttachments[0];
		Clipboard.SetText(element.FullPath);
	}
}
