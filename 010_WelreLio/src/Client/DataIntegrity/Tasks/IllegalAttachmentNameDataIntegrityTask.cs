/*
 * Handles attachments whose file path is invalid. Process first makes the name match the last
 * segment of Location. Then, if filtering illegal characters would still change the name, it
 * records an issue offering two deferred actions: remove the attachment, or rename it to the
 * filtered name. The actions do not run here; when the user picks one, it opens its own
 * BrainContext on the brain rather than using the run's transaction.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Response;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.DataIntegrity.Tasks
{
	internal sealed class IllegalAttachmentNameDataIntegrityTask : EntityDataIntegrityTask<Attachment>
	{
		private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.DataIntegrity.Tasks.IllegalAttachmentNameDataIntegrityTask");
		private readonly IDependencyResolver dependencyResolver;
		private readonly NotificationManager notificationManager;
		private readonly BrainLogic brainLogic;

		public IllegalAttachmentNameDataIntegrityTask(IDependencyResolver dependencyResolver, NotificationManager notificationManager, BrainLogic brainLogic)
		{
			this.dependencyResolver = dependencyResolver;
			this.notificationManager = notificationManager;
			this.brainLogic = brainLogic;
		}

		public override void Process(DataIntegrityRunContext runContext, Attachment attachment)
		{
			if (attachment.HasInvalidFilePath())
			{
				logger.Warn(LogMessage.Create($"File for Attachment {attachment.Id} has illegal characters in its name: {attachment.Location}"));
				CheckAndFixNameLocationDiscrepancy(runContext, attachment);
				// Compares against the already-aligned name, since
				// CheckAndFixNameLocationDiscrepancy may have changed it.
				if (attachment.Name != Utils.FilterIllegalFilenameCharacters(attachment.Name, false, true))
				{
					var newName = Utils.FilterIllegalFilenameCharacters(attachment.Name, false, true);
					// Action passes an empty name, which selects removal; Action2 passes the
					// filtered name, which selects renaming. If filtering left an empty string,
					// Action2 would take the removal branch too.
					runContext.Issues.Add(new DataIntegrityIssue()
					{
						ShortDescription = Localization.GetText("DataIntegrity.IllegalCharactersInAttachmentShort", attachment.Name),
						LongDescription = Localization.GetText("DataIntegrity.IllegalCharactersInAttachmentLong", attachment.Name, newName),
						Entity = attachment,
						Action = new IllegalAttachmentNameDataIntegrityTaskAction(notificationManager, dependencyResolver, runContext.Brain, attachment.Id, ""),
						Action2 = new IllegalAttachmentNameDataIntegrityTaskAction(notificationManager, dependencyResolver, runContext.Brain, attachment.Id, newName)
					});
				}
			}
		}

		private void CheckAndFixNameLocationDiscrepancy(DataIntegrityRunContext runContext, Attachment attachment)
		{
			// With no slash, LastIndexOf gives -1, so the whole Location becomes the name;
			// "docs/a:b.txt" gives "a:b.txt".
			var nameStart = attachment.Location.LastIndexOf('/');
			var nameFromLocation = attachment.Location.Substring(nameStart + 1);
			if (attachment.Name == nameFromLocation)
				return; // no discrepancy
			logger.Warn(LogMessage.Create($"Attachment {attachment.Id} has a name/location discrepancy. Changing name from \"{attachment.Name}\" to \"{nameFromLocation}\""));
			// The name is saved through the run's transaction, and the in-memory copy is updated
			// too, so the checks after this call see the new name.
			brainLogic.SetAttachmentName(runContext.BrainTransaction, attachment.Id, nameFromLocation);
			attachment.Name = nameFromLocation;
		}

		private sealed class IllegalAttachmentNameDataIntegrityTaskAction : DataIntegrityTaskAction
		{
			public override string Title
			{
				get
				{
					// An empty new name marks the removal action, so it gets the plain title text.
					if (String.IsNullOrEmpty(newAttachmentName))
						return Localization.GetText("DataIntegrity.IllegalAttachmentNameActionTitle");
					return Localization.GetText("DataIntegrity.IllegalAttachmentNameActionTitle", 1, false);
				}
			}
			private readonly NotificationManager notificationManager;
			private readonly IDependencyResolver dependencyResolver;
			private readonly ExtendedBrainInfo brain;
			private readonly Guid attachmentId;
			/// <summary>
			/// The initializer is always overwritten by the constructor.
			/// </summary>
			private readonly string newAttachmentName = "";

			public IllegalAttachmentNameDataIntegrityTaskAction(NotificationManager notificationManager, IDependencyResolver dependencyResolver, ExtendedBrainInfo brain, Guid attachmentId, string newAttachmentName) : base(notificationManager)
			{
				this.notificationManager = notificationManager;
				this.dependencyResolver = dependencyResolver;
				this.brain = brain;
				this.attachmentId = attachmentId;
				this.newAttachmentName = newAttachmentName;
			}

			protected override void PerformActionInternal()
			{
				// Each action resolves and initializes a fresh BrainContext for the stored brain,
				// acts by attachment id, and uninitializes the context before alerting the user.
				var brainContext = dependencyResolver.Resolve<BrainContext>();
				brainContext.Init(brain);
				if (string.IsNullOrEmpty(newAttachmentName))
				{
					brainContext.RemoveAttachment(attachmentId, true);
					brainContext.Uninitialize(true);
					notificationManager.RaiseAlert(Localization.GetText("DataIntegrity.IllegalAttachmentNameActionCompletedTitle"), Localization.GetText("DataIntegrity.IllegalAttachmentNameActionCompletedDescription"));
				}
				else
				{
					brainContext.SetAttachmentName(newAttachmentName, attachmentId);
					brainContext.Uninitialize(true);
					notificationManager.RaiseAlert(Localization.GetText("DataIntegrity.IllegalAttachmentNameActionCompletedTitle", 1, false), Localization.GetText("DataIntegrity.IllegalAttachmentNameActionCompletedDescription", 1, false));
				}
			}
		}
	}
}
