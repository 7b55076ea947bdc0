/*
 * Builds an export folder for a data exchange job by copying the job's queue file, rewriting ten
 * entity files and then moving the job's subdirectories across. For each entity type, GetEntities
 * reads that type's file from the job directory, flags each entity as new or already known to the
 * brain data store, and optionally restamps its sync fields. IOHelper.WriteEntities then writes
 * the result under the same file name in the export directory. Because GetEntities is a lazy
 * iterator, its file reads and database lookups run only when WriteEntities enumerates it, so each
 * type is read and written before the next begins.
 */
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Data;
using WelreLio.Core.Entities;
using WelreLio.Core.IO;

namespace WelreLio.Core.EntityMappers
{
    public sealed class BrainDataEntityMapper
    {
        /// <summary>
        /// Resolves the job and export directory paths from a job id.
        /// </summary>
        private readonly IFileSystem FileSystem;
        /// <summary>
        /// Opens connections to the brain data store at the job's folder path to find which entity
        /// ids already exist there.
        /// </summary>
        private readonly IBrainDataConnectionManager BrainDataConnectionManager;

        public BrainDataEntityMapper(IFileSystem fileSystem, IBrainDataConnectionManager brainDataConnectionManager)
        {
            FileSystem = fileSystem;
            BrainDataConnectionManager = brainDataConnectionManager;
        }

        /// <summary>
        /// The ten entity files are written in a fixed order, each one streamed from the job
        /// directory file of the same name; checkExistingEntities and resetSyncReceivedContext are
        /// passed unchanged to every call.
        /// </summary>
        public void MapEntitiesWithoutNotes(IDataExchangeJob job, bool checkExistingEntities, bool resetSyncReceivedContext)
        {
            var dataExchangeJobFileDirectory = FileSystem.GetDataExchangeJobDirectory(job.Id);
            var exportFileDirectory = FileSystem.GetExportDirectory(job.Id);

            // CreateDirectory does nothing if the folder already exists, but File.Copy below is
            // called without overwrite and throws if the export folder already holds a queue file.
            System.IO.Directory.CreateDirectory(exportFileDirectory);

            System.IO.File.Copy(
                System.IO.Path.Combine(dataExchangeJobFileDirectory, DataExchangeConstants.QueueFileName),
                System.IO.Path.Combine(exportFileDirectory, DataExchangeConstants.QueueFileName));

            IOHelper.WriteEntities(
                GetEntities<BrainEntity>(job, DataExchangeConstants.BrainsFileName, checkExistingEntities, resetSyncReceivedContext),
                System.IO.Path.Combine(exportFileDirectory, DataExchangeConstants.BrainsFileName));

            IOHelper.WriteEntities(
                GetEntities<AttachmentEntity>(job, DataExchangeConstants.AttachmentsFileName, checkExistingEntities, resetSyncReceivedContext),
                System.IO.Path.Combine(exportFileDirectory, DataExchangeConstants.AttachmentsFileName));

            IOHelper.WriteEntities(
                GetEntities<TagEntity>(job, DataExchangeConstants.TagsFileName, checkExistingEntities, resetSyncReceivedContext),
                System.IO.Path.Combine(exportFileDirectory, DataExchangeConstants.TagsFileName));

            IOHelper.WriteEntities(
                GetEntities<PeerEntity>(job, DataExchangeConstants.PeersFileName, checkExistingEntities, resetSyncReceivedContext),
                System.IO.Path.Combine(exportFileDirectory, DataExchangeConstants.PeersFileName));

            IOHelper.WriteEntities(
                GetEntities<SecurityEntity>(job, DataExchangeConstants.SecuritiesFileName, checkExistingEntities, resetSyncReceivedContext),
                System.IO.Path.Combine(exportFileDirectory, DataExchangeConstants.SecuritiesFileName));

            IOHelper.WriteEntities(
                GetEntities<ThoughtEntity>(job, DataExchangeConstants.ThoughtsFileName, checkExistingEntities, resetSyncReceivedContext),
                System.IO.Path.Combine(exportFileDirectory, DataExchangeConstants.ThoughtsFileName));

            IOHelper.WriteEntities(
                GetEntities<TagNoteLinkEntity>(job, DataExchangeConstants.TagNoteLinksFileName, checkExistingEntities, resetSyncReceivedContext),
                System.IO.Path.Combine(exportFileDirectory, DataExchangeConstants.TagNoteLinksFileName));

            IOHelper.WriteEntities(
                GetEntities<BelleRenEntity>(job, DataExchangeConstants.BelleRensFileName, checkExistingEntities, resetSyncReceivedContext),
                System.IO.Path.Combine(exportFileDirectory, DataExchangeConstants.BelleRensFileName));

            IOHelper.WriteEntities(
                GetEntities<SettingEntity>(job, DataExchangeConstants.SettingsFileName, checkExistingEntities, resetSyncReceivedContext),
                System.IO.Path.Combine(exportFileDirectory, DataExchangeConstants.SettingsFileName));

            IOHelper.WriteEntities(
                GetEntities<ModificationEntity>(job, DataExchangeConstants.ModificationsFileName, checkExistingEntities, resetSyncReceivedContext),
                System.IO.Path.Combine(exportFileDirectory, DataExchangeConstants.ModificationsFileName));

            // Remaining directories are moved as they are
            foreach (var subDirectory in System.IO.Directory.GetDirectories(dataExchangeJobFileDirectory))
            {
                // Strips the job directory prefix plus its separator to leave the relative name,
                // so "/jobs/7/files" under "/jobs/7" becomes "files"; Directory.Move throws if
                // that name already exists in the export folder.
                var destinationDirectory = subDirectory.Substring(dataExchangeJobFileDirectory.Length + 1);
                var destinationDirectoryWithPrefix = System.IO.Path.Combine(exportFileDirectory, destinationDirectory);
                System.IO.Directory.Move(subDirectory, destinationDirectoryWithPrefix);
            }
        }

        /// <summary>
        /// When checkExistingEntities is true the file is read twice, first to collect ids for a
        /// single store query and then to stream the entities, and the connection is disposed
        /// before any entity is yielded.
        /// </summary>
        private IEnumerable<EntityBag<T>> GetEntities<T>(IDataExchangeJob job, string fileName, bool checkExistingEntities, bool resetSyncReceivedContext)
            where T : IEntity, new()
        {
            var filePath = System.IO.Path.Combine(FileSystem.GetDataExchangeJobDirectory(job.Id), fileName);
            List<System.Guid> existingIds;

            if (checkExistingEntities)
            {
                // The HashSet collapses duplicate ids in the file, so each id is sent to the store
                // once.
                var readerEntityIds = new HashSet<System.Guid>(IOHelper.ReadEntities<T>(filePath).Select(pn => pn.Id));
                using (var brainDataConnection = BrainDataConnectionManager.OpenConnection(job.BrainDataFolderPath))
                {
                    existingIds = brainDataConnection.GetExistingIds<T>(readerEntityIds);
                }
            }
            else
            {
                // With no lookup, the empty list makes every entity come out with IsNew set to
                // true.
                existingIds = new List<System.Guid>();
            }

            foreach (var outboundEntity in IOHelper.ReadEntities<T>(filePath))
            {
                // Overwrites each entity's sync timestamp and received id with the job's new sync
                // point and id before the entity is written out.
                if (resetSyncReceivedContext)
                {
                    outboundEntity.SyncUpdateDateTime = job.SyncPoint.NewSyncPointDateTime;
                    outboundEntity.SyncReceivedId = job.Id;
                }

                // IsNew is true only when the store query did not return this entity's id;
                // List.Contains scans linearly once per entity.
                var entityBag = new EntityBag<T>
                {
                    IsNew = !existingIds.Contains(outboundEntity.Id),
                    Entity = outboundEntity
                };
                yield return entityBag;
            }
        }
    }
}
