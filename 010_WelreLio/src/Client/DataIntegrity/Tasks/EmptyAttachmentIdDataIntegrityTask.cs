/*
 * Extends the empty-id check for attachments. After the base may delete a row with an empty id, an
 * attachment with an empty SourceId is removed through BrainLogic in the run's BrainTransaction. A
 * failed removal is only logged, so the run goes on.
 */
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.DataIntegrity.Tasks
{
	internal sealed class EmptyAttachmentIdDataIntegrityTask : EmptyIdDataIntegrityTask<Attachment>
	{
		private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.DataIntegrity.Tasks.EmptyAttachmentIdDataIntegrityTask");
		private readonly BrainLogic brainLogic;

		public EmptyAttachmentIdDataIntegrityTask(BrainLogic brainLogic)
		{
			this.brainLogic = brainLogic;
		}

		public override void Process(DataIntegrityRunContext runContext, Attachment entity)
		{
			base.Process(runContext, entity);
			if (entity.SourceId == System.Guid.Empty)
			{
				var result = brainLogic.RemoveAttachment(runContext.BrainTransaction, entity.Id, true);
				if (!result.IsSuccess())
					logger.Error(LogMessage.Create($"Failed to remove attachment {entity.Id}. Error: {string.Join(" | ", result.Errors)}"));
			}
		}
	}
}
