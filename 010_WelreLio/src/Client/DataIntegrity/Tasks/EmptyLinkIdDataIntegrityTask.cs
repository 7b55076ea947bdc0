/*
 * For links, runs the shared empty-id deletion, then, when the id is empty, also removes the
 * attachments directory kept in the blob store under that id.
 */
using WelreLio.Core.Data;
using WelreLio.Core.Model;

namespace WelreLio.Client.DataIntegrity.Tasks
{
	internal sealed class EmptyLinkIdDataIntegrityTask : EmptyIdDataIntegrityTask<Link>
	{
		private readonly ICoreBlobStore blobStore;

		public EmptyLinkIdDataIntegrityTask(ICoreBlobStore blobStore)
		{
			this.blobStore = blobStore;
		}

		public override void Process(DataIntegrityRunContext runContext, Link entity)
		{
			base.Process(runContext, entity);
			if (entity.Id == System.Guid.Empty)
				blobStore.RemoveAttachmentsDirectory(runContext.AccessContext, entity.Id);
		}
	}
}
