/*
 * Declares a verification of an attached thought's source location within a brain.
 */
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.Client
{
	public interface IAttachmentSourceDirectoryVerifier
	{
		void Verify(
			Guid attachedThoughtId,
			Attachment.LocationType sourceType,
			Brain brain
		);
	}
}
