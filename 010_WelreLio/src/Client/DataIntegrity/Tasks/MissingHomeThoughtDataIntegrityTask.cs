/*
 * Verifies that a brain's HomeId setting points at an existing thought and, when it does not,
 * reports a repairable issue instead of fixing it during the run. A missing setting and a dangling
 * thought id produce the same issue and differ only in the logged warning. The issue carries a
 * nested action that is performed later. It opens its own data connection, creates a new thought,
 * points HomeId at it, refreshes the brain list, raises an alert and saves.
 */
using System;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.DataIntegrity.Tasks
{
	internal sealed class MissingHomeThoughtDataIntegrityTask : BrainDataIntegrityTask
	{
		private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.DataIntegrity.Tasks.MissingHomeThoughtDataIntegrityTask");

		private readonly NotificationManager notificationManager;
		private readonly IBrainDataConnectionManager brainDataConnectionManager;

		public MissingHomeThoughtDataIntegrityTask(NotificationManager notificationManager, IBrainDataConnectionManager brainDataConnectionManager)
		{
			this.notificationManager = notificationManager;
			this.brainDataConnectionManager = brainDataConnectionManager;
		}

		public override void Process(DataIntegrityRunContext runContext)
		{
			// SingleOrDefault yields null when no setting with the computed HomeId id exists, and
			// throws if more than one matches.
			var brainSetting = runContext.DataConnection.GetAllInBrain<BrainSetting>().SingleOrDefault(s => s.Id == BrainSetting.GetId(runContext.AccessContext.BrainId, BrainSettingKey.HomeId));

			if (brainSetting != null)
			{
				// The setting value is parsed as a Guid; a value that is not a valid Guid makes
				// Guid.Parse throw, ending the task before any issue is added.
				var homeThoughtId = Guid.Parse(brainSetting.Value);
				var homeThought = runContext.DataConnection.Get<Thought>(homeThoughtId);
				if (homeThought != null)
				{
					return;
				}
				else
				{
					logger.Warn(LogMessage.Create(string.Format("Could not find home Thought for Brain {0}", runContext.AccessContext.BrainId)));
				}
			}
			else
			{
				logger.Warn(LogMessage.Create(string.Format("Could not find home Thought setting for Brain {0}", runContext.AccessContext.BrainId)));
			}

			// Reached from both failure branches; the access context is captured so the action can
			// open a connection for the same brain later.
			runContext.Issues.Add(new DataIntegrityIssue
			{
				ShortDescription = Localization.GetText("DataIntegrity.MissingHomeThoughtShortDescription"),
				LongDescription = Localization.GetText("DataIntegrity.MissingHomeThoughtLongDescription"),
				Action = new MissingHomeThoughtDataIntegrityTaskAction(notificationManager, brainDataConnectionManager, runContext.AccessContext)
			});
		}

		/// <summary>
		/// Repairs welrelio by creating a new home thought and pointing HomeId at it. It opens its
		/// own connection because it runs later, outside the integrity run.
		/// </summary>
		private sealed class MissingHomeThoughtDataIntegrityTaskAction : DataIntegrityTaskAction
		{
			public override string Title
			{
				get { return Localization.GetText("DataIntegrity.MissingHomeThoughtActionTitle"); }
			}

			private readonly NotificationManager notificationManager;
			private readonly IBrainDataConnectionManager brainDataConnectionManager;
			private readonly AccessContext accessContext;

			/// <summary>
			/// The notification manager is passed to the base and also kept locally for the
			/// completion alert.
			/// </summary>
			public MissingHomeThoughtDataIntegrityTaskAction(NotificationManager notificationManager, IBrainDataConnectionManager brainDataConnectionManager, AccessContext accessContext) : base(notificationManager)
			{
				this.notificationManager = notificationManager;
				this.brainDataConnectionManager = brainDataConnectionManager;
				this.accessContext = accessContext;
			}

			protected override void PerformActionInternal()
			{
				using (var dataConnection = brainDataConnectionManager.GetConnection(accessContext))
				{
					var brainSettings = dataConnection.GetAllInBrain<BrainSetting>();
					var brainOldBrainSetting = brainSettings.SingleOrDefault(s => s.Id == BrainSetting.GetId(accessContext.BrainId, BrainSettingKey.LatestHomeId));
					var homeThoughtName = brainOldBrainSetting != null ? brainOldBrainSetting.Value : string.Empty;

					// The new thought is named from the LatestHomeId setting value, or empty when that
					// setting is missing. The same value is shown in the completion alert.
					var homeThought = Thought.CreateNew(homeThoughtName);
					homeThought.BrainId = accessContext.BrainId;
					homeThought.Kind = ThoughtKind.Normal;
					homeThought.ThoughtIconInfo = new ThoughtIconInfo(ThoughtIconType.None, "", 0, false, false, 0, null);
					dataConnection.Insert(homeThought);

					// Settings were loaded once before the insert, so this searches the same list.
					// An existing HomeId setting is updated in place; otherwise a new one is
					// created, which covers both failure cases the check reports.
					var brainNewBrainSetting = brainSettings.SingleOrDefault(s => s.Id == BrainSetting.GetId(accessContext.BrainId, BrainSettingKey.HomeId));
					if (brainNewBrainSetting != null)
					{
						brainNewBrainSetting.Value = homeThought.Id.ToString();
						dataConnection.UpdateSyncable(brainNewBrainSetting);
					}
					else
					{
						brainNewBrainSetting = BrainSetting.CreateNew(accessContext.BrainId, BrainSettingKey.HomeId);
						brainNewBrainSetting.Value = homeThought.Id.ToString();
						dataConnection.Insert(brainNewBrainSetting);
					}

					// The brain list is refreshed and the alert is raised before SaveChanges runs,
					// so both happen ahead of the commit.
					EventBus.FireUpdatedBrainsList();

					notificationManager.RaiseAlert(Localization.GetText("DataIntegrity.MissingHomeThoughtActionCompletedTitle"), Localization.GetText("DataIntegrity.MissingHomeThoughtActionCompletedDescription", homeThoughtName));

					dataConnection.SaveChanges();
				}
			}
		}
	}
}
