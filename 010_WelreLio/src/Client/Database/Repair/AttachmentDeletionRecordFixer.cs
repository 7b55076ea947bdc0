/*
 * Supplies an attachment's Name as its description when the shared deletion repair restores an
 * Attachment record.
 */
using WelreLio.Core.Model;

namespace WelreLio.Client.Database.Repair
{
	internal sealed class AttachmentDeletionRecordFixer : DeletionRecordFixer<Attachment>
	{
		protected override string DescribeEntity(RepairContext context, Attachment entity)
		{
			return entity.Name;
		}

		public AttachmentDeletionRecordFixer()
		{
		}
	}
}
