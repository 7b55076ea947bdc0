/*
 * Gives attachment commands a default enable rule of a selected thought, plus a HasAttachments
 * check that asks the active brain for the selected source's attachments.
 */
using System.Collections.Generic;

namespace WelreLio.Desktop.Commands
{
	public abstract partial class AttachmentCommandBase : SelectionCommandBase
	{
		public override bool CanExecute(CommandContext context)
		{
			return CommandBase.IsThoughtSelected;
		}

		/// <summary>
		/// Returns false when no source or brain is set, or when the lookup fails; otherwise it
		/// returns true only if at least one attachment comes back. The brain is cast to
		/// LocalBrain, so another brain type throws InvalidCastException.
		/// </summary>
		protected bool HasAttachments
		{
			get
			{
				if (CommandBase.SelectedAttachmentSource == null || CommandBase.ActiveBrain == null)
				{
					return false;
				}

				WelreLio.Core.Results.Result<System.Collections.Generic.List<WelreLio.Core.Attachments.AttachmentInfo>> attachments = ((WelreLio.Storage.LocalBrain)CommandBase.ActiveBrain).GetAttachments(CommandBase.SelectedAttachmentSource.Id, CommandBase.SelectedAttachmentSource.SourceType, false);

				return ((WelreLio.Core.Results.IResult<WelreLio.Core.Results.Result<System.Collections.Generic.List<WelreLio.Core.Attachments.AttachmentInfo>>>)attachments).IsSuccess() && attachments.Item.Count > 0;
			}
		}
	}
}
