namespace WelreLio.Actions.Attachments;

using WelreLio.ActionLogger;
using WelreLio.Data;
using WelreLio.Utils;

[ActionDescription("Attachment.DeleteAttachmentToolbar")]
/// <summary>
/// Represents an action to delete an attachment using the tool bar.
/// Inherits from <see cref="DeleteAttachmentAction" />.
/// </summary>
public class DeleteAttachmentToolbarAction: DeleteAttachmentAction
{
	/// <summary>
	/// Determines whether the action is visible in the specified context.
	/// </summary>
	/// <param name="context">The context in which the action will be executed.</param>
	/// <returns>Always true.</returns>
	public override bool IsVisible(ActionContext context)
	{
		return true;
	}

	/// <summary>
	/// Always false for the tool bar variant.
	/// </summary>
	public override bool RequiresConfirmation
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// Always false for the tool bar variant.
	/// </summary>
	public override bool IsContextMenuItem
	{
		get
		{
			return false;
		}
	}
}
