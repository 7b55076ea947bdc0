/*
 * Names an attachment by its Name field in the invalid-tombstone issue text.
 */
using WelreLio.Core.Model;

namespace WelreLio.Client.DataIntegrity.Tasks
{
	internal sealed class InvalidAttachmentTombstoneDataIntegrityTask : InvalidTombstoneDataIntegrityTask<Attachment>
	{
		protected override string GetEntityName(DataIntegrityRunContext runContext, Attachment entity)
		{
			return entity.Name;
		}
	}
}
