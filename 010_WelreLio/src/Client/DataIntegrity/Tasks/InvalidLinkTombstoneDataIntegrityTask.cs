/*
 * Supplies the link's content title from BrainLogic, read through the run's AccessContext, as the
 * name shown in the invalid-tombstone issue.
 */
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.Client.DataIntegrity.Tasks
{
	internal sealed class InvalidLinkTombstoneDataIntegrityTask : InvalidTombstoneDataIntegrityTask<Link>
	{
		private readonly BrainLogic brainLogic;

		public InvalidLinkTombstoneDataIntegrityTask(BrainLogic brainLogic)
		{
			this.brainLogic = brainLogic;
		}

		protected override string GetEntityName(DataIntegrityRunContext runContext, Link entity)
		{
			return brainLogic.GetContentTitle(runContext.AccessContext, entity).Item;
		}
	}
}
