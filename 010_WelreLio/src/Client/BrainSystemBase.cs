/*
 * Reconciles paths detected by PathManager with local client state, and hands setting, log-stream
 * and registry requests to PathManager. CheckArrival detects arrivals inside a commit scope of the
 * file-system event processor. It then sorts the thinker and thought paths by event kind into one
 * DeleteOrRejectThought, writes that thought only if something was recorded, and afterwards
 * materializes newly added thinkers the host is not already interested in. The setting and
 * log-stream methods load settings, delegate to PathManager, then publish the session through
 * Host.Changes.
 */
namespace WelreLio.Client
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using WelreLio.Data;
    using WelreLio.Data.Arrivals;
    using WelreLio.Data.Entities;
    using WelreLio.Data.Paths;
    using WelreLio.Data.Results;

    public abstract partial class BrainSystemBase
    {

        public void CheckArrival(int timeOutSeconds)
        {
            Result<ArrivalResult> result;
            // The scope is disposed before the result is examined, so only the detection call runs
            // inside it.
            using (_fileSystemEventProcessor.OperateCommitScope(null))
            {
                result = PathManager.DetectArrivals(Options.BrainIdentifier, timeOutSeconds);
            }

            // A failed detection returns early, so no thought is created and no thinker is
            // materialized.
            if (!((IResult<Result<ArrivalResult>>)result).IsSuccess())
            {
                return;
            }
            var arrivedPaths = result.Item;
            var deleteThought = DeleteOrRejectThought.Create(ThinkerId);
            var push = false;
            // These become deferred LINQ queries, so each Any or Where below enumerates the
            // arrived paths again.
            IEnumerable<ThinkerPath> thinkerPaths;
            IEnumerable<ThoughtPath> thoughtPaths;
            // A negative timeout keeps only paths with IsComplete set; zero or any positive value
            // keeps paths with IsArrived set. For example, -1 selects complete paths and 30
            // selects arrived ones.
            if (timeOutSeconds < 0)
            {
                thinkerPaths = arrivedPaths.ThinkerPaths.Where(p => p.IsComplete);
                thoughtPaths = arrivedPaths.ThoughtPaths.Where(p => p.IsComplete);
            }
            else
            {
                thinkerPaths = arrivedPaths.ThinkerPaths.Where(p => p.IsArrived);
                thoughtPaths = arrivedPaths.ThoughtPaths.Where(p => p.IsArrived);
            }

            // Replaced thinkers have their text read and appended here, before the same ids are
            // queued for deletion below.
            foreach (var entry in thinkerPaths.Where(x => x.EventOfPath == PathEventType.Replaced))
            {
                var thinkerText = ReadText(entry.Id);
                AppendText(thinkerText);
            }
            if (thinkerPaths.Any(x => x.EventOfPath == PathEventType.Invalid))
            {
                deleteThought.RejectThinkers(thinkerPaths.Where(x => x.EventOfPath == PathEventType.Invalid).Select(x => x.Id).ToArray());
                push = true;
            }
            // Replaced thinkers are deleted together with Deleted ones, after their text was
            // captured above.
            if (thinkerPaths.Any(x => x.EventOfPath == PathEventType.Deleted || x.EventOfPath == PathEventType.Replaced))
            {
                deleteThought.DeleteThinkers(thinkerPaths.Where(x => x.EventOfPath == PathEventType.Deleted || x.EventOfPath == PathEventType.Replaced).Select(x => x.Id).ToArray());
                push = true;
            }
            // Expired and orphan paths come straight from the detection result and are not
            // filtered by the timeout rule.
            if (arrivedPaths.ExpiredPaths.Any())
            {
                deleteThought.RemoveExpired(arrivedPaths.ExpiredPaths.Select(p => p.Id).ToArray());
                push = true;
            }
            if (arrivedPaths.OrphanPaths.Any())
            {
                deleteThought.RemoveOrphans(arrivedPaths.OrphanPaths.Select(p => p.Id).ToArray());
                push = true;
            }
            if (thoughtPaths.Any(x => x.EventOfThought == ThoughtPathEvent.Invalid))
            {
                deleteThought.RejectThoughts(thoughtPaths.Where(p => p.EventOfThought == ThoughtPathEvent.Invalid).Select(p => p.Id).ToArray());
                push = true;
            }
            if (thoughtPaths.Any(x => x.EventOfThought == ThoughtPathEvent.Deleted))
            {
                deleteThought.DeleteThoughts(thoughtPaths.Where(p => p.EventOfThought == ThoughtPathEvent.Deleted).Select(p => p.Id).ToArray());
                push = true;
            }
            // Each changed flag adds one reset to the same thought rather than producing a
            // separate thought.
            if (arrivedPaths.RegistryChanged)
            {
                deleteThought.ResetRegistry();
                push = true;
            }
            if (arrivedPaths.SettingsChanged)
            {
                deleteThought.ResetSettings();
                push = true;
            }
            if (arrivedPaths.EventsChanged)
            {
                deleteThought.ResetEvents();
                push = true;
            }
            if (arrivedPaths.TokenChanged)
            {
                deleteThought.ResetToken(null, false);
                push = true;
            }
            if (arrivedPaths.JobsChanged)
            {
                deleteThought.ResetJobs();
                push = true;
            }
            if (arrivedPaths.StreamsChanged)
            {
                deleteThought.ResetStreams();
                push = true;
            }
            // Added thinkers the host is already interested in are deleted in this thought. The
            // later loop applies the same test with the opposite outcome and materializes the
            // rest.
            foreach (var thinker in thinkerPaths.Where(x => x.EventOfPath == PathEventType.Added))
            {
                if (Host.IsThinkerOfInterest(thinker.Id, false))
                {
                    deleteThought.DeleteThinkers(new[] { thinker.Id });
                    push = true;
                }
            }

            // One envelope carries every queued action, and it is created only when at least one
            // action was recorded.
            if (push)
            {
                FileSystemManager.CreateThought(new ThoughtEnvelope(deleteThought));
            }

            // Materialization runs after the thought is created, so the queued deletions are
            // written first.
            foreach (var thinker in thinkerPaths.Where(x => x.EventOfPath == PathEventType.Added))
            {
                if (!Host.IsThinkerOfInterest(thinker.Id, false))
                {
                    MaterializeThinker(thinker.Id, false, false);
                }
            }
        }

        /// <summary>
        /// Returns null when the storage settings lookup fails or holds no Stream setting.
        /// Otherwise it returns the first matching setting.
        /// </summary>
        public BrainSetting GetStreamSetting(Guid thinkerId)
        {
            var result = GetBrainSettings(thinkerId, BrainSetting.BrainSettingType.Storage, true);
            if (!((IResult<Result<List<BrainSetting>>>)result).IsSuccess())
            {
                return null;
            }
            return result.Item.FirstOrDefault(setting => setting.Type == SettingKind.Stream);
        }

        /// <summary>
        /// The status text is appended and the session published whatever the returned result
        /// holds.
        /// </summary>
        public OperationResult OpenLogWriteStream(RelationPath registryRelationPath, FileStream stream)
        {
            var settings = LoadSettings().Entities;
            var log = PathManager.OpenWriteBuffer(Options.BrainIdentifier, settings, registryRelationPath, stream);
            AppendText(ReadStatusText(false));
            Host.Changes.Publish(Session);
            return log;
        }

        /// <summary>
        /// The session is published whether or not the setting was applied.
        /// </summary>
        public OperationResult SetBrainSetting(BrainSettingKey key, string value)
        {
            var settings = LoadSettings().Entities;
            var setting = PathManager.SetSetting(Options.BrainIdentifier, settings, key, value);
            Host.Changes.Publish(Session);
            return setting;
        }

        public Result<RegistryResult> GetRegistryResult(Guid registryId, RegistryItem.QueryFilter registry, bool useCache = false, bool fromPlayback = false)
        {
            using (_fileSystemEventProcessor.OperateCommitScope(null))
            {
                // Returning inside the using block disposes the scope only after retrieval has
                // finished.
                return PathManager.RetrieveRegistry(ThinkerId, registryId, registry, useCache, fromPlayback);
            }
        }
    }
}
