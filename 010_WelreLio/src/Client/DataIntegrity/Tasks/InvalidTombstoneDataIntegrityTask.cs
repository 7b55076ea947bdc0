/*
 * Repairs an entity of T that is not marked deleted but still has a Tombstone row with its id. The
 * entity's SyncUpdateDateTime is set to the current UTC time and saved, the tombstone is deleted,
 * and an issue naming the type and entity is added. Subclasses only supply the display name.
 */
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.DataIntegrity.Tasks
{
	internal abstract class InvalidTombstoneDataIntegrityTask<T> : EntityDataIntegrityTask<T> where T : SyncEntityBase
	{
		private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.DataIntegrity.Tasks.InvalidTombstoneDataIntegrityTask");

		protected abstract string GetEntityName(DataIntegrityRunContext runContext, T entity);

		public override void Process(DataIntegrityRunContext runContext, T entity)
		{
			// Entities already marked deleted keep their tombstone.
			if (runContext.DataConnection.IsDeleted<T>(entity.Id))
				return;
			var tombstone = runContext.DataConnection.Get<Tombstone>(entity.Id);
			if (tombstone == null)
				return;
			logger.Warn(LogMessage.Create($"{typeof(T).Name} {entity.Id} has a Tombstone"));
			entity.SyncUpdateDateTime = System.DateTime.UtcNow;
			runContext.DataConnection.UpdateSyncable(entity, false, false, false);
			runContext.DataConnection.Delete(tombstone);
			runContext.Issues.Add(new DataIntegrityIssue()
			{
				ShortDescription = Localization.GetText("DataIntegrity.InvalidTombstoneShortDescription", typeof(T).Name, GetEntityName(runContext, entity)),
				LongDescription = Localization.GetText("DataIntegrity.InvalidTombstoneLongDescription", typeof(T).Name),
				Entity = entity
			});
		}
	}
}
