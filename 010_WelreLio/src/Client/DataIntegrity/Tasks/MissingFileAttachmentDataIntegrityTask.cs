/*
 * Checks each attachment whose file should exist on this device. When that file is absent from
 * disk, it asks ClientLogic to record the attachment for reverting. Mobile platforms test the
 * light-transferrable flag and others test the full transferrable flag, so which attachments are
 * checked depends on the OS.
 */
using System.IO;
using WelreLio.Core;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.DataIntegrity.Tasks
{
	internal sealed class MissingFileAttachmentDataIntegrityTask : EntityDataIntegrityTask<Attachment>
	{
		private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.DataIntegrity.Tasks.MissingFileAttachmentDataIntegrityTask");

		private readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;
		private readonly ClientLogic clientLogic;
		private readonly PlatformInfo platformInfo;

		public MissingFileAttachmentDataIntegrityTask(IBrainFilePathResolverFactory brainFilePathResolverFactory, ClientLogic clientLogic, PlatformInfo platformInfo)
		{
			this.brainFilePathResolverFactory = brainFilePathResolverFactory;
			this.clientLogic = clientLogic;
			this.platformInfo = platformInfo;
		}

		public override void Process(DataIntegrityRunContext runContext, Attachment attachment)
		{
			bool isTransferrableFile = platformInfo.IsMobileOs ? attachment.IsLightTransferrableFile : attachment.IsTransferrableFile;
			if (isTransferrableFile)
			{
				// A resolver is created for each attachment from the run's access context and used
				// to compute the full file location.
				string filePath = brainFilePathResolverFactory.CreateWithAccessContext(runContext.AccessContext).ResolveFullAttachmentLocation(attachment);
				if (!File.Exists(filePath))
				{
					logger.Warn(LogMessage.Create(string.Format("File for Attachment {0} not found at location {1}", attachment.Id, filePath)));
					// Nothing is deleted or changed here; the user, brain and attachment ids are
					// handed to ClientLogic.SaveAttachmentToRevert.
					clientLogic.SaveAttachmentToRevert(runContext.AccessContext.UserId, attachment.BrainId, attachment.Id);
				}
			}
		}
	}
}
