/*
 * Describes a Link for the deletion repair log by asking ThoughtService for its display name
 * within the context's brain and taking the Item of the returned result.
 */
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.Client.Database.Repair
{
	internal sealed class LinkDeletionRecordFixer : DeletionRecordFixer<Link>
	{
		private readonly ThoughtService thoughtService;

		public LinkDeletionRecordFixer(ThoughtService thoughtService)
		{
			this.thoughtService = thoughtService;
		}

		protected override string DescribeEntity(RepairContext context, Link entity)
		{
			return this.thoughtService.GetDisplayName(context.Brain, (IAttachmentSource)entity).Item;
		}
	}
}
