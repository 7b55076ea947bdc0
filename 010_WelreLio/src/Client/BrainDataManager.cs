/*
 * Holds the client's shared per-brain state: open BrainContext instances keyed by context id, one
 * BrainGraph per access context keyed by its CombinedKey, and the last successful sync time per
 * access context. Graphs are created lazily by EnsureBrainGraph and shared by every context with
 * the same combined key. When the last context for a brain and user is unregistered, it may be
 * asked for a sync point. Then that access context's undo/redo stack and trash directory are
 * cleared, and its graph is removed and disposed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Undo;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public class BrainDataManager
    {
        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.BrainDataManager");
        private readonly IDependencyResolver dependencyResolver;
        private readonly UndoRedoManager undoRedoManager;
        private readonly FileManager fileManager;
        /// <summary>
        /// Keyed by BrainContext.ContextId; several contexts may point at the same brain and share
        /// one graph.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, BrainContext> brainContexts = new ConcurrentDictionary<Guid, BrainContext>();
        private readonly ConcurrentDictionary<string, BrainGraph> brainGraphs = new ConcurrentDictionary<string, BrainGraph>();
        private readonly ConcurrentDictionary<string, DateTime> lastSuccessfulSyncTimes = new ConcurrentDictionary<string, DateTime>();

        public BrainDataManager(IDependencyResolver dependencyResolver, UndoRedoManager undoRedoManager, FileManager fileManager)
        {
            this.dependencyResolver = dependencyResolver;
            this.undoRedoManager = undoRedoManager;
            this.fileManager = fileManager;
        }

        public void RegisterBrainContext(BrainContext brainContext)
        {
            // If the id is already registered, the existing entry stays and TryAdd just returns
            // false.
            brainContexts.TryAdd(brainContext.ContextId, brainContext);
        }

        public void UnregisterBrainContext(BrainContext brainContext, bool shouldCreateSyncPoint)
        {
            if (brainContext == null )
            {
                logger.Debug(LogMessage.Create("UnregisterBrainContext -- brainContext is null, nothing to do"));
                return;
            }

            // Reuses the parameter as the out value: if the id was not registered it becomes null
            // and the next check returns early, so cleanup runs at most once per registration.
            brainContexts.TryRemove(brainContext.ContextId, out brainContext);
            if (brainContext == null)
            {
                logger.Debug(LogMessage.Create("UnregisterBrainContext -- brainContext is null, coming back from TryRemove"));
                return;
            }

            // The removed context is no longer in the dictionary, so zero means it was the last
            // one for this brain id and user id.
            if (GetBrainContexts(brainContext.Brain.AccessContext).Count() == 0)
            {
                logger.Debug(LogMessage.Create("Removing unused BrainGraph for BrainId: {0}, UserId: {1}", 
                    brainContext.Brain.Id, brainContext.Brain.UserId));

                // Remote-only brains never get a sync point here.
                if (shouldCreateSyncPoint && !brainContext.Brain.IsRemoteOnly)
                {
                    brainContext.CreateSyncPointIfNeeded();
                }

                //remove UndoRedo stack for brain or context
                this.undoRedoManager.ClearStack(brainContext.Brain.AccessContext);
                this.fileManager.DeleteBrainTrashDir(brainContext.Brain.AccessContext);

                if (brainGraphs.ContainsKey(brainContext.Brain.AccessContext.CombinedKey))
                {
                    BrainGraph brainGraph;
                    if (brainGraphs.TryRemove(brainContext.Brain.AccessContext.CombinedKey, out brainGraph))
                    {
                        brainGraph.Dispose();
                    }
                }
            }
            else
            {
                logger.Debug(LogMessage.Create("Keeping BrainGraph for BrainId: {0}, UserId: {1}",
                    brainContext.Brain.Id, brainContext.Brain.UserId));
            }
        }

        public BrainGraph EnsureBrainGraph(ExtendedBrainInfo extendedBrainInfo)
        {
            if (!brainGraphs.ContainsKey(extendedBrainInfo.AccessContext.CombinedKey))
            {
                // The graph is initialized and has its settings and pins loaded before it is
                // published in the dictionary.
                var brainGraph = dependencyResolver.Resolve<BrainGraph>();
                brainGraph.Init(extendedBrainInfo);
                brainGraph.LoadBrainSettings();
                brainGraph.LoadPins();

                brainGraphs.TryAdd(extendedBrainInfo.AccessContext.CombinedKey, brainGraph);
            }

            // The indexer returns whatever graph is stored under the key, which may be one added
            // by another caller between the check and TryAdd.
            return brainGraphs[extendedBrainInfo.AccessContext.CombinedKey];
        }

        public IEnumerable<BrainContext> GetBrainContexts(AccessContext accessContext)
        {
            return brainContexts.Select(p => p.Value).Where(c => c.BrainId == accessContext.BrainId && c.BrainGraph.AccessContext.UserId == accessContext.UserId);
        }

        public void FlushBrainGraph(ExtendedBrainInfo extendedBrainInfo)
        {
            // Does nothing when no graph has been ensured for this key.
            if (brainGraphs.ContainsKey(extendedBrainInfo.AccessContext.CombinedKey))
            {
                var brainGraph = brainGraphs[extendedBrainInfo.AccessContext.CombinedKey];
                brainGraph.Flush();
                // The same graph instance is kept, so contexts holding it see the reloaded
                // settings and pins.
                brainGraph.LoadBrainSettings();
                brainGraph.LoadPins();
            }
        }

        public void SetLastSuccessfulSyncTime(AccessContext accessContext)
        {
            // Stored in UTC and overwrites any earlier time for the same key.
            lastSuccessfulSyncTimes[accessContext.CombinedKey] = DateTime.UtcNow;
        }

        public DateTime? GetLastSuccessfulSyncTime(AccessContext accessContext)
        {
            // Returns null when no sync has been recorded for this access context during this
            // manager's lifetime.
            if (lastSuccessfulSyncTimes.ContainsKey(accessContext.CombinedKey))
            {
                return lastSuccessfulSyncTimes[accessContext.CombinedKey];
            }

            return null;
        }
    }

}
