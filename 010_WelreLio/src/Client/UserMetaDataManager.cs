/*
 * Lazily builds, for each user, a private meta brain that stores that user's hidden-brain list and
 * custom pins as JSON text in field instances. It keeps the brain info, brain context and inbox
 * context in three concurrent maps keyed by user id. Most public entry points first run
 * EnsureUserIsInitialized, which seeds the brain database on first use and then registers the map
 * entries. Reads deserialize the stored field. Writes rebuild the whole list, serialize it back,
 * and either insert the field definition and instance or update the existing instance before
 * SaveChanges. UnloadUserMetaBrain tears the brain context down and drops the user's map entries.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelreLio.Client.Connectors;
using WelreLio.Client.Model;
using WelreLio.Client.Sync;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Sys;

namespace WelreLio.Client
{
    public sealed class UserMetaDataManager
    {
        private readonly IDependencyResolver dependencyResolver;
        private readonly IBrainDataConnectionManager brainDataConnectionManager;
        private readonly ClientLogic clientLogic;
        private readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;
        private readonly ClientSyncOrchestrator clientSyncOrchestrator;
        private readonly AttachmentSourceDirectoryVerifier attachmentSourceDirectoryVerifier;
        private readonly INativeClientUtilities nativeClientUtilities;

        /// <summary>
        /// Filled in EnsureUserIsInitialized before any database work, so an entry can already
        /// exist while later initialization steps are still running.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, ExtendedBrainInfo> brains = new ConcurrentDictionary<Guid, ExtendedBrainInfo>();
        private readonly ConcurrentDictionary<Guid, BrainContext> brainContexts = new ConcurrentDictionary<Guid, BrainContext>();
        /// <summary>
        /// A key here is the test for "already initialized". It is written last in
        /// EnsureUserIsInitialized, so a user only counts as initialized once the brain context and
        /// inbox context exist.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, InboxContext> inboxContexts = new ConcurrentDictionary<Guid, InboxContext>();

        public UserMetaDataManager(
            IDependencyResolver dependencyResolver,
            IBrainDataConnectionManager brainDataConnectionManager,
            ClientLogic clientLogic,
            IBrainFilePathResolverFactory brainFilePathResolverFactory,
            ClientSyncOrchestrator clientSyncOrchestrator,
            AttachmentSourceDirectoryVerifier attachmentSourceDirectoryVerifier,
            INativeClientUtilities nativeClientUtilities)
        {
            this.dependencyResolver = dependencyResolver;
            this.brainDataConnectionManager = brainDataConnectionManager;
            this.clientLogic = clientLogic;
            this.brainFilePathResolverFactory = brainFilePathResolverFactory;
            this.clientSyncOrchestrator = clientSyncOrchestrator;
            this.attachmentSourceDirectoryVerifier = attachmentSourceDirectoryVerifier;
            this.nativeClientUtilities = nativeClientUtilities;
        }

        public InboxContext GetInboxContext(Guid userId)
        {
            // The local user gets null and no initialization at all, even though
            // EnsureUserIsInitialized itself handles local users for the other entry points.
            if (userId == Account.LOCAL_USER_ID)
            {
                return null;
            }
            EnsureUserIsInitialized(userId);
            return inboxContexts[userId];
        }

        public void SyncUserMetaBrain(Guid userId)
        {
            EnsureUserIsInitialized(userId);
            var userMetaBrain = brains[userId];
            // Queues the meta brain with the orchestrator using the one-argument overload, not the
            // flagged call used by the delayed sync scheduled during initialization.
            clientSyncOrchestrator.RequestSync(userMetaBrain);
        }

        public ClientPreSyncStatus GetClientPreSyncStatus(Guid userId)
        {
            EnsureUserIsInitialized(userId);
            var userMetaBrain = brains[userId];
            return clientSyncOrchestrator.GetClientPreSyncStatus(userMetaBrain);
        }

        /// <summary>
        /// Does nothing once the user has an inbox context. Otherwise it builds the BrainInfo and
        /// an admin AccessContext for the meta brain, registers the brain, seeds the database if it
        /// is new, initializes a connection, creates the brain and inbox contexts, and queues
        /// attachment verification and a delayed sync.
        /// </summary>
        private void EnsureUserIsInitialized(Guid userId)
        {
            if (inboxContexts.ContainsKey(userId))
            {
                return;
            }
            // The meta brain id and inbox thought id are not stored anywhere; UserMetaBrainHelper
            // derives them from the user id.
            var brainId = UserMetaBrainHelper.GetBrainId(userId);
            var inboxThoughtId = UserMetaBrainHelper.GetInboxThoughtId(userId);
            var accountKey = clientLogic.GetAccountKey(userId);
            var isLocal = userId == Account.LOCAL_USER_ID;

            var localBrainLogicConnector = clientLogic.GetLocalBrainLogicConnector(userId);
            var brainInfo = new BrainInfo
            {
                BrainVisibility = BrainVisibility.Private,
                EmbedLinkedWebPages = EmbedLinkedWebPages.Default,
                HomeThoughtId = GuidUtility.Create(brainId, "HomeThought"),
                Id = brainId,
                Name = "UserMetaBrain",
                ThumbnailDate = DateTime.UtcNow,
            };
            // The local user gets no server connector. This matches the skipped background sync at
            // the end of the method.
            var serverLogicConnector = isLocal ? null : clientLogic.GetServerLogicConnector(userId);
            var accessContext = new AccessContext(userId, accountKey, brainId, "", AccessType.Admin, true);
            var brainFilePathResolver = brainFilePathResolverFactory.CreateWithAccessContext(accessContext);
            var brainUser = clientLogic.GetBrainUser(userId, brainInfo.Id);
            var userMetaBrain = new ExtendedBrainInfo(brainInfo, userId, localBrainLogicConnector, serverLogicConnector, accessContext,
                brainFilePathResolver, BrainStatus.Synced, true, "", brainUser);
            // Registered before the database is touched so that brainContext.Init below receives
            // the same ExtendedBrainInfo instance that later lookups return.
            brains[userId] = userMetaBrain;
            // Seeding runs only for an uninitialized database. The sync point, inbox thought, and
            // hidden-brains field definition and instance go in with one SaveChanges. The
            // custom-pins field is not seeded; ChangeCustomPin creates it on first write.
            if (brainDataConnectionManager.GetBrainDatabaseState(accessContext) == BrainDatabaseState.Uninitialized)
            {
                brainDataConnectionManager.InitializeNewBrain(accessContext);
                using (var conn = brainDataConnectionManager.GetConnection(accessContext))
                {
                    conn.Insert(UserMetaBrainHelper.GetInitialSyncPoint(userId));
                    conn.Insert(UserMetaBrainHelper.GetInboxThought(userId));
                    conn.Insert(UserMetaBrainHelper.GetHiddenBrainsFieldDefinition(userId));
                    conn.Insert(UserMetaBrainHelper.GetHiddenBrainsFieldInstance(userId));
                    conn.SaveChanges();
                }
            }
            // Runs on every initialization, including right after seeding, so it sees any seed
            // rows already saved.
            using (var conn = brainDataConnectionManager.GetConnection(accessContext))
            {
                conn.Initialize();
            }
            // The context is resolved fresh from the dependency resolver and must be Init'd with
            // the meta brain before InboxContext wraps it.
            var brainContext = dependencyResolver.Resolve<BrainContext>();
            brainContext.Init(userMetaBrain);
            brainContexts[userId] = brainContext;
            var inboxContext = new InboxContext(brainFilePathResolverFactory, brainContext, nativeClientUtilities);
            inboxContexts[userId] = inboxContext;
            // Queues the inbox thought with the attachment source directory verifier under the
            // meta brain's access context.
            attachmentSourceDirectoryVerifier.AddWork(inboxThoughtId, EntityType.Thought, accessContext);
            // For signed-in users only, a background task sleeps 3000 ms and then requests a sync
            // with the extra argument true. Initialization returns without waiting for it.
            if (!isLocal)
            {
                Task.Run(() =>
                {
                    System.Threading.Thread.Sleep(3000);
                    clientSyncOrchestrator.RequestSync(userMetaBrain, true);
                });
            }
        }

        /// <summary>
        /// Does nothing for a user that was never initialized, since the inbox context key is the
        /// only check.
        /// </summary>
        public void UnloadUserMetaBrain(Guid userId)
        {
            // Welrelio context is uninitialized before the maps are cleared, while it can still be
            // found by user id.
            if (inboxContexts.ContainsKey(userId))
            {
                brainContexts[userId].Uninitialize(true);
                brains.TryRemove(userId);
                brainContexts.TryRemove(userId);
                inboxContexts.TryRemove(userId);
            }
        }

        public ExtendedBrainInfo GetBrainInfo(Guid userId)
        {
            EnsureUserIsInitialized(userId);
            return brains[userId];
        }

        /// <summary>
        /// Guid.Empty returns an empty list without creating a meta brain. A missing field or empty
        /// TextValue also yields an empty list. Each call returns a newly built list, so callers
        /// may modify it.
        /// </summary>
        public List<Guid> GetHiddenBrains(Guid userId)
        {
            if (userId == Guid.Empty)
            {
                return new List<Guid>();
            }
            EnsureUserIsInitialized(userId);
            var userMetaBrain = brains[userId];
            using (var conn = brainDataConnectionManager.GetConnection(userMetaBrain.AccessContext))
            {
                var fieldId = UserMetaBrainHelper.GetHiddenBrainsFieldInstanceId(userId);
                var field = conn.Get<FieldInstance>(fieldId);
                if (field != null && !string.IsNullOrEmpty(field.TextValue))
                {
                    return JsonConvert.DeserializeObject<List<Guid>>(field.TextValue);
                }
                else
                {
                    return new List<Guid>();
                }
            }
        }

        /// <summary>
        /// Flips one brain's membership and rewrites the whole list. Example: hidden [A]; toggling
        /// A stores [], toggling B stores [A, B]. The current list is read through GetHiddenBrains,
        /// which opens its own connection.
        /// </summary>
        public void ToggleHideBrain(Guid brainId, Guid userId)
        {
            EnsureUserIsInitialized(userId);
            var userMetaBrain = brains[userId];
            using (var conn = brainDataConnectionManager.GetConnection(userMetaBrain.AccessContext))
            {
                var list = GetHiddenBrains(userId);
                if (list.Contains(brainId))
                {
                    list.Remove(brainId);
                }
                else
                {
                    list.Add(brainId);
                }
                var field = conn.Get<FieldInstance>(UserMetaBrainHelper.GetHiddenBrainsFieldInstanceId(userId));
                // If the instance is missing, both the field definition and the instance are
                // inserted before the serialized list is saved.
                if (field == null)
                {
                    conn.Insert(UserMetaBrainHelper.GetHiddenBrainsFieldDefinition(userId));
                    field = UserMetaBrainHelper.GetHiddenBrainsFieldInstance(userId);
                    field.TextValue = JsonConvert.SerializeObject(list);
                    conn.Insert(field);
                }
                else
                {
                    field.TextValue = JsonConvert.SerializeObject(list);
                    conn.UpdateSyncable(field);
                }
                conn.SaveChanges();
            }
        }

        /// <summary>
        /// Returns only the pins whose BrainId matches. With Guid.Empty as the user, or when asking
        /// about the meta brain itself, it returns an empty list without initializing anything.
        /// </summary>
        public List<CustomPin> GetCustomPins(Guid brainId, Guid userId)
        {
            if (userId == Guid.Empty || brainId == UserMetaBrainHelper.GetBrainId(userId))
            {
                return new List<CustomPin>();
            }
            EnsureUserIsInitialized(userId);
            var userMetaBrain = brains[userId];
            using (var conn = brainDataConnectionManager.GetConnection(userMetaBrain.AccessContext))
            {
                var customPins = GetCustomPins(userId, conn);
                return customPins.Where(p => p.BrainId == brainId).ToList();
            }
        }

        /// <summary>
        /// Takes the caller's connection so that the read and the later write in the calling
        /// methods use one connection.
        /// </summary>
        private static List<CustomPin> GetCustomPins(Guid userId, BrainDataConnection conn)
        {
            var fieldId = UserMetaBrainHelper.GetCustomPinsFieldInstanceId(userId);
            var field = conn.Get<FieldInstance>(fieldId);
            if (field != null && !string.IsNullOrEmpty(field.TextValue))
            {
                return JsonConvert.DeserializeObject<List<CustomPin>>(field.TextValue);
            }
            else
            {
                return new List<CustomPin>();
            }
        }

        public void CreateCustomPin(Guid brainId, Guid userId, Guid thoughtId)
        {
            ChangeCustomPin(brainId, userId, thoughtId, false);
        }

        public void RemoveCustomPin(Guid brainId, Guid userId, Guid thoughtId)
        {
            ChangeCustomPin(brainId, userId, thoughtId, true);
        }

        /// <summary>
        /// This method does not call EnsureUserIsInitialized. brains[userId] throws
        /// KeyNotFoundException for a user that was not initialized earlier. The list is written
        /// back only when at least one pin matched and the field instance already exists.
        /// </summary>
        public void ResetCustomPins(Guid brainId, Guid userId)
        {
            var userMetaBrain = brains[userId];
            using (var conn = brainDataConnectionManager.GetConnection(userMetaBrain.AccessContext))
            {
                var customPins = GetCustomPins(userId, conn);
                var count = customPins.RemoveAll(p => p.BrainId == brainId);
                if (count > 0)
                {
                    var field = conn.Get<FieldInstance>(UserMetaBrainHelper.GetCustomPinsFieldInstanceId(userId));
                    if (field != null)
                    {
                        field.TextValue = JsonConvert.SerializeObject(customPins);
                        conn.UpdateSyncable(field);
                        conn.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Entries are matched on (brainId, thoughtId). Remove deletes an existing entry, or else
        /// adds a CustomPin with the flag true. Create adds one with the flag false when none
        /// exists, or else deletes the existing entry. Example: creating a pin that remove had
        /// recorded with true deletes that entry instead of adding a false one.
        /// </summary>
        private void ChangeCustomPin(Guid brainId, Guid userId, Guid thoughtId, bool isRemove)
        {
            EnsureUserIsInitialized(userId);
            var userMetaBrain = brains[userId];
            using (var conn = brainDataConnectionManager.GetConnection(userMetaBrain.AccessContext))
            {
                var customPins = GetCustomPins(userId, conn);
                var customPin = customPins.FirstOrDefault(p => p.BrainId == brainId && p.ThoughtId == thoughtId);
                var hasChanged = false;
                if (isRemove)
                {
                    if (customPin != null)
                    {
                        customPins.Remove(customPin);
                    }
                    else
                    {
                        customPins.Add(new CustomPin(brainId, thoughtId, true));
                    }
                    hasChanged = true;
                }
                if (!isRemove)
                {
                    if (customPin == null)
                    {
                        customPins.Add(new CustomPin(brainId, thoughtId, false));
                    }
                    else
                    {
                        customPins.Remove(customPin);
                    }
                    hasChanged = true;
                }
                if (hasChanged)
                {
                    var field = conn.Get<FieldInstance>(UserMetaBrainHelper.GetCustomPinsFieldInstanceId(userId));
                    // The first write of any pin creates the custom-pins field definition and
                    // instance together.
                    if (field == null)
                    {
                        conn.Insert(UserMetaBrainHelper.GetCustomPinsFieldDefinition(userId));
                        field = UserMetaBrainHelper.GetCustomPinsFieldInstance(userId);
                        field.TextValue = JsonConvert.SerializeObject(customPins);
                        conn.Insert(field);
                    }
                    else
                    {
                        field.TextValue = JsonConvert.SerializeObject(customPins);
                        conn.UpdateSyncable(field);
                    }
                    conn.SaveChanges();
                }
            }
        }
    }
}
